/*
 * Runs one puzzle section in which notes stand on platforms, the player swaps neighbouring notes,
 * then confirms, and the order of the note values decides whether the m_spike object can climb
 * across. Start loads the prefabs, draws the notes for all six rounds and builds the layout.
 * MouseActions sends presses either to ChangeMoney, which swaps two notes between holders, or to
 * MoveFragment (two platforms, level 0) or MoveFragment1 (three platforms), which read the values
 * from the note names and play a scripted run. Each run ends in PassTrouble or Failing, which
 * record the result and call Finish. The holders in m_listempty are the shared state, with the
 * platform as child 0 and the current note as child 1, and m_duringAnimation blocks input from the
 * press that starts an action until ChangeMoney or NewTest releases it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from SectionManager and uses its members p_assetBundle, p_player, p_redo, p_statusBar,
/// p_blocked and p_beaconMiddle, along with inherited helpers such as BuildCommonUI,
/// ChangeiOSConfirmButton, the status-bar updates and OnTestFinished. The five methods marked
/// override replace the base versions of LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest.
/// </summary>
public class MoneySwapperManager : SectionManager
{
    /// <summary>
    /// Scene clones made by BuildSectionUI. m_spike, m_ground and m_ok are placed in view. m_bj,
    /// m_fragment, m_change and m_money are parked at (100,100) and serve as templates, or as a
    /// sprite source in the case of m_bj. NewTest destroys all seven and BuildSectionUI makes new
    /// ones.
    /// </summary>
    private GameObject m_bj;
    private GameObject m_spike;
    private GameObject m_fragment;
    private GameObject m_ground;
    private GameObject m_change;
    private GameObject m_ok;
    private GameObject m_money;

    /// <summary>
    /// Prefabs loaded once by LoadAssetBundle and never destroyed here, so each rebuild in NewTest
    /// clones them again without going back to the asset bundle.
    /// </summary>
    private GameObject m_bjPrefabs;
    private GameObject m_spikePrefabs;
    private GameObject m_fragmentPrefabs;
    private GameObject m_groundPrefabs;
    private GameObject m_changePrefabs;
    private GameObject m_okPrefabs;
    private GameObject m_moneyPrefabs;

    /// <summary>
    /// Every note clone made by InitMoney is recorded in m_listMoney1, whichever holder it later
    /// moves to. NewTest destroys and clears all three of these lists.
    /// </summary>
    private List<GameObject> m_listMoney1 = new List<GameObject>();
    private List<GameObject> m_listMoney2 = new List<GameObject>();
    private List<GameObject> m_listMoney3 = new List<GameObject>();
    /// <summary>
    /// Platform clones in left-to-right order. Platform j is parented to holder j for the whole
    /// round, because swaps move only the notes, so m_listfragemnt[j] and
    /// m_listempty[j].GetChild(0) are the same object.
    /// </summary>
    private List<GameObject> m_listfragemnt = new List<GameObject>();
    /// <summary>
    /// Swap-button clones named CC1 and CC2 in creation order, with index 0 the leftmost button.
    /// Each button's child 0 and child 1 carry sprites that the input code and the run coroutines
    /// switch on and off.
    /// </summary>
    private List<GameObject> m_listchange = new List<GameObject>();
    /// <summary>
    /// Empty holder objects, one per platform and in the same order. A note is judged by the holder
    /// it is under, so after swaps the values are read by holder, not by spawn order.
    /// </summary>
    private List<GameObject> m_listempty = new List<GameObject>();
    /// <summary>
    /// Flat list of note indices, three per round, filled once by InitGameVariables. NewTest does
    /// not clear it, so a rebuild for the same m_currentTest shows the same notes.
    /// </summary>
    private List<int> m_listmoneynumber = new List<int>();

    /// <summary>
    /// Width and height of the platform sprite, measured from the m_fragment template in
    /// BuildSectionUI. NewTest zeroes them, and the rebuild measures them again before any note is
    /// placed.
    /// </summary>
    private float m_fragW;
    private float m_fragH;
    /// <summary>
    /// Set when a swap button (m_enter) or the confirm button (m_enter1) is pressed on a tablet,
    /// and cleared on that button's exit and by NewTest.
    /// </summary>
    private bool m_enter;
    private bool m_enter1;
    /// <summary>
    /// m_obj is the object pressed on a tablet or hovered on desktop, and the tablet "up" handler
    /// acts only if it still matches the sender. m_obj2 is the desktop object last entered or
    /// pressed. m_gameobj is the object a tablet release acted on.
    /// </summary>
    private GameObject m_obj;
    private GameObject m_obj2;
    private GameObject m_gameobj;

    /// <summary>
    /// Number of rounds. InitGameVariables draws this many triples, and Finish divides the pass
    /// count by it to get progress.
    /// </summary>
    private int m_maxTest = 6;
    /// <summary>
    /// Zero-based index of the current round. It selects the triple that InitMoney reads and grows
    /// only when Finish sees a pass.
    /// </summary>
    private int m_currentTest;

    /// <summary>
    /// Result of the last run, written by PassTrouble, Failing and RedoCurrentTest and read by
    /// Finish.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock checked at the top of MouseActions. It is set by the press that starts a swap or
    /// a run, and cleared by ChangeMoney after a swap and by NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Copied from GameController once. Level 0 selects the two-platform layout and MoveFragment,
    /// and any other value selects three platforms and MoveFragment1.
    /// </summary>
    private int m_currentLevel;

    // Use this for initialization
    void Start()
    {
        BuildCommonUI();
        // These calls must stay in this order. LoadAssetBundle fills the prefab fields before
        // BuildSectionUI clones them, and InitGameVariables sets m_currentLevel and draws the note
        // triples before BuildSectionUI picks a layout and calls InitMoney.
        LoadAssetBundle();
        InitGameVariables();
        // The round index is zeroed before BuildSectionUI, so the first layout reads entries 0, 1
        // and 2 of m_listmoneynumber.
        m_currentTest = 0;
        BuildSectionUI();
        InitAllfont();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Looks up each prefab by its asset name in p_assetBundle. A name that is not in the bundle
    /// leaves its field null, and BuildSectionUI then fails when it instantiates that field.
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

    protected override void InitGameVariables()
    {
        // The level is read only here, so every round of this section, including rebuilds by
        // NewTest, keeps the layout chosen at start.
        m_currentLevel = GameController.Instance.currentLevel;
        // Draws all six rounds up front, three indices per round, giving 18 entries. This stays
        // the same when level 0 uses only two notes per round.
        for (int i = 0; i < m_maxTest; i++)
        {
            // Each call appends three entries, so round k's notes sit at entries 3k to 3k+2. With
            // m_maxTest = 6 these run from entry 0 to entry 17.
            InitMoneyNumber();
        }
    }

    /// <summary>
    /// Appends one round's three distinct note indices. It must run before InitMoney reads them by
    /// m_currentTest.
    /// </summary>
    void InitMoneyNumber()
    {
        var a = 0;
        var b = 0;
        var c = 0;
        // Redraws all three values whenever any two match. One pass gives three distinct values
        // with probability 21*20*19 / 21^3 = 7980/9261, about 0.86, so the loop seldom repeats.
        do
        {
            // Range with int arguments excludes the upper bound, so each value lies in 0..20. The
            // indices must stay within the money prefab's child count.
            a = UnityEngine.Random.Range(0, 21);
            b = UnityEngine.Random.Range(0, 21);
            c = UnityEngine.Random.Range(0, 21);
        }
        while ((a == b) || (a == c) || (b == c));
        // Stored in draw order, so a, b and c become the notes for holders 0, 1 and 2 of that
        // round. A draw such as (4, 4, 9) fails the check on a == b and is redrawn in full, not
        // just the repeated value.
        m_listmoneynumber.Add(a);
        m_listmoneynumber.Add(b);
        m_listmoneynumber.Add(c);
    }

    /// <summary>
    /// Clones the platform template a times. With no position argument, each clone starts where the
    /// template is, at (100,100), until BuildSectionUI places it. An argument of zero adds nothing.
    /// </summary>
    void InitFragment(int a)
    {
        for (int i = 0; i < a; i++)
        {
            GameObject go = Instantiate(m_fragment);
            // Appending keeps creation order, which BuildSectionUI then uses as left-to-right
            // order.
            m_listfragemnt.Add(go);
        }
    }

    /// <summary>
    /// Clones the swap-button template a times and gives each clone a name that encodes its place.
    /// </summary>
    void InitChange(int a)
    {
        for (int i = 0; i < a; i++)
        {
            GameObject go = Instantiate(m_change);
            // For i = 0 this gives CC1 and for i = 1 CC2. The input code recognises a swap button
            // by the first two characters, and ChangeMoney reads the third to know which pair of
            // holders to swap.
            go.name = "CC" + (i + 1);
            m_listchange.Add(go);
        }
    }

    /// <summary>
    /// Needs m_listfragemnt and m_listempty to hold at least a entries each, so BuildSectionUI
    /// calls it only after the platform loop. Each note is cloned from a child of the m_money
    /// template, so its name is that child's name followed by Unity's "(Clone)" suffix. The value
    /// parse in MoveFragment and MoveFragment1 depends on that name.
    /// </summary>
    void InitMoney(int a)
    {
        for (int i = 0; i < a; i++)
        {
            // Picks this round's note by value: round k uses entries 3k, 3k+1 and 3k+2 of
            // m_listmoneynumber, each an index into the children of the money prefab. With
            // m_currentTest = 2 and i = 1 that is entry 7. Level 0 reads only the first two of
            // each triple, so the third value is drawn but never shown.
            GameObject go = Instantiate(m_money.transform.GetChild(m_listmoneynumber[m_currentTest * 3 + i]).gameObject);
            // Places the note two platform-widths right of the platform's origin, with its centre
            // half its own height above the platform top. Because bounds are taken from the fresh
            // instance, notes of different heights all rest on the platform.
            go.transform.position = new Vector2(m_listfragemnt[i].transform.position.x + m_fragW * 2, m_listfragemnt[i].transform.position.y + go.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_fragH);
            // Parents the note to the same holder as its platform, so the platform is child 0 and
            // the note is child 1. ChangeMoney and every animation reach the note through
            // GetChild(1), so this order must hold.
            go.transform.parent = m_listempty[i].transform;
            // Recording each clone here lets NewTest destroy it even after ChangeMoney has moved
            // it to another holder.
            m_listMoney1.Add(go);
        }
    }

    /// <summary>
    /// Builds one round's scene and is called from Start and from NewTest. It appends to
    /// m_listfragemnt, m_listchange and m_listempty and loops over their whole Count, so those
    /// lists must be empty on entry, as NewTest leaves them.
    /// </summary>
    protected override void BuildSectionUI()
    {

        // Moves the player back to its start spot each time the section UI is built, including
        // every rebuild from NewTest.
        p_player.transform.position = new Vector2(-9, -3.21f);
        // The templates are created off-screen at (100,100). Only their clones are placed, and the
        // background clone is used only to copy its sprite onto the scene's Background.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
        // GameObject.Find needs an active object named Background in the scene, or GetComponent is
        // called on null. Only the sprite is copied; the clone itself stays at (100,100).
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        // m_spike starts at (-7.34, -4.68) each round. Because NewTest destroys it and this line
        // makes a new one, its position, scale and the sprite states changed by a run all start
        // fresh.
        m_spike = Instantiate(m_spikePrefabs, new Vector2(-7.34f, -4.68f), Quaternion.identity);
        m_fragment = Instantiate(m_fragmentPrefabs, new Vector2(100, 100), Quaternion.identity);
        // Overrides the world position of both ground children right after cloning, so the offsets
        // they have in the prefab do not matter.
        m_ground = Instantiate(m_groundPrefabs, new Vector2(0, -5.15f), Quaternion.identity);
        m_ground.transform.GetChild(0).transform.position = new Vector2(-1.629f, -5.15f);
        m_ground.transform.GetChild(1).transform.position = new Vector2(1.61f, -5.15f);
        m_change = Instantiate(m_changePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_ok = Instantiate(m_okPrefabs, new Vector2(7.34f, -4.37f), Quaternion.identity);
        // The clone name would otherwise end in "(Clone)". The input handlers match its first two
        // characters against OK.
        m_ok.name = "OK";
        // Each child of this template is one note, and InitMoney picks children by index from
        // m_listmoneynumber.
        m_money = Instantiate(m_moneyPrefabs, new Vector2(100, 100), Quaternion.identity);

        // Platform size comes from its first child's sprite bounds. Note placement and every later
        // animation target are offset by these values.
        m_fragW = m_fragment.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
        m_fragH = m_fragment.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;

        // Level 0 uses two platforms and one swap button. Higher levels use three platforms with a
        // swap button between each pair.
        if (m_currentLevel == 0)
        {
            InitFragment(2);
            InitChange(1);
            // Runs once for each platform just created, so this branch adds exactly two holders.
            for (int j = 0; j < m_listfragemnt.Count; j++)
            {
                // Each platform gets its own empty holder at the origin, so the platform keeps its
                // world position after being parented. Notes are swapped by moving them between
                // these holders.
                GameObject go = new GameObject();
                go.transform.position = Vector2.zero;
                m_listempty.Add(go);

                // Level 0 platforms sit at x = -5 and x = 1. Three platforms sit at -7.5, -1.5 and
                // 4.5, six units apart.
                m_listfragemnt[j].transform.position = new Vector2(-5 + j * 6, -2);
                m_listfragemnt[j].transform.parent = go.transform;
            }
            // The only swap button, CC1, sits at x = -0.41 between the two platforms and swaps
            // holders 0 and 1.
            m_listchange[0].transform.position = new Vector2(-0.41f, -2);
            // Reads entries 3k and 3k+1 for round k.
            InitMoney(2);
        }
        else
        {
            // Builds three platforms with one holder each, in the same way as the level 0 branch.
            InitFragment(3);
            InitChange(2);
            for (int j = 0; j < m_listfragemnt.Count; j++)
            {
                GameObject go = new GameObject();
                go.transform.position = Vector2.zero;
                m_listempty.Add(go);

                m_listfragemnt[j].transform.position = new Vector2(-7.5f + j * 6, -2);
                m_listfragemnt[j].transform.parent = go.transform;
            }
            // CC1 sits at x = -2.97 between platforms 0 and 1, and CC2 at x = 2.97 between
            // platforms 1 and 2, matching the holder pairs ChangeMoney swaps.
            m_listchange[0].transform.position = new Vector2(-2.97f, -2);
            m_listchange[1].transform.position = new Vector2(2.97f, -2);
            // Reads entries 3k to 3k+2 for round k.
            InitMoney(3);
        }



    }
    /// <summary>
    /// Marks the result as a failure and rebuilds the round. m_currentTest is unchanged, so the
    /// same notes return in their starting order on their starting platforms.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet input. A press records the button and lights it, a release on the same object runs
    /// the action, and leaving the object cancels it. MouseActions calls it only after its lock,
    /// block and status-bar checks.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Buttons are told apart by the first two characters of their name: "CC" for swap buttons
        // and "OK" for confirm. Any name shorter than two characters would throw here.
        var name = sender.name.Substring(0, 2);
        if (name == "CC")
        {
            if (eventString == "down")
            {
                m_enter = true;
                // Child 1 of a swap button is the sprite shown while the button is held.
                m_obj = sender; m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
            if (eventString == "up")
            {
                // On a touch device, an action fires only if the finger lifts on the same object
                // it went down on. A drag that leaves the object clears m_obj through "exit".
                if (sender == m_obj)
                {
                    m_gameobj = m_obj;
                    // Locks input before the coroutine starts, so MouseActions drops any further
                    // tap until ChangeMoney finishes the swap.
                    m_duringAnimation = true;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    // The button reference is evaluated at this call, so later changes to m_obj do
                    // not change which button ChangeMoney reads.
                    StartCoroutine(ChangeMoney(m_obj));
                }
            }
            if (eventString == "exit")
            {
                if (sender == m_obj)
                {
                    m_enter = false;
                    // Turns off child 1 on every swap button, not only the sender, so no button
                    // stays lit.
                    for (int i = 0; i < m_listchange.Count; i++)
                    {
                        m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    // With m_obj cleared, a later "up" on this button no longer matches and does
                    // nothing.
                    m_obj = null;
                }
            }
        }
        if (name == "OK")
        {
            // Follows the same press pattern as the swap buttons, but the confirm button's held
            // sprite is its child 0.
            if (eventString == "down")
            {
                m_enter1 = true;
                m_obj = sender; m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            if (eventString == "up")
            {
                if (sender == m_obj)
                {
                    m_gameobj = m_obj;
                    m_duringAnimation = true;
                    // Turns off the confirm and swap colliders so nothing can be pressed again
                    // during the climb. NewTest rebuilds them for the next round.
                    m_obj.GetComponent<BoxCollider2D>().enabled = false;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    for (int i = 0; i < m_listchange.Count; i++)
                    {
                        m_listchange[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                    // The level read at start selects the two-platform or the three-platform run.
                    if (m_currentLevel == 0)
                    {
                        StartCoroutine(MoveFragment(m_obj));
                    }
                    else
                    {
                        StartCoroutine(MoveFragment1(m_obj));
                    }
                }
            }
            if (eventString == "exit")
            {
                if (sender == m_obj)
                {
                    m_enter1 = false;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_obj = null;
                }
            }
        }
    }

    /// <summary>
    /// Entry point for every input event. The checks run in a fixed order: animation lock, base
    /// handler, block flag, redo button, status-bar children, and then the tablet or desktop
    /// handling of swap and confirm.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every input is ignored while an animation runs. ChangeMoney clears the flag itself, but
        // after a confirm only NewTest clears it, because PassTrouble and Failing keep it set.
        if (m_duringAnimation)
            return;

        // The base handler runs even when this method then returns because p_blocked is set.
        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        // Redo is handled before the status-bar filter because the redo button may sit under the
        // status bar, which would return early below.
        if (sender == p_redo && eventString == "down") {
          RedoCurrentTest ();
		  base.ChangeiOSConfirmButton (false);
		}

        // Clicks on status-bar children stop here, so their names never reach the Substring checks
        // below.
        if (sender.transform.parent == p_statusBar.transform)
            return; 

        // On tablets the action fires on release over the same object. On desktop it fires on
        // press, and hover only drives the lit state.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop uses the same name prefixes, so every clickable object that reaches this
            // line needs a name of at least two characters.
            var name = sender.name.Substring(0, 2);
            if (name == "CC")
            {
                if (eventString == "enter")
                {
                    // Hovering lights the button's child 1 and records the button in both m_obj
                    // and m_obj2.
                    m_obj = sender; m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
                }
                // On desktop the action runs on press, not release. Hover alone only turns on the
                // highlight.
                if (eventString == "down")
                {
                    // Sets the lock first, so no other press is handled until ChangeMoney clears
                    // it 0.1 + 0.7 + 0.1 = 0.9 s later.
                    m_duringAnimation = true;
                    m_obj2 = sender;
                    m_obj2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    StartCoroutine(ChangeMoney(m_obj2));
                }
                if (eventString == "exit")
                {
                    // Leaving a swap button turns off the lit sprite on all swap buttons.
                    for (int i = 0; i < m_listchange.Count; i++)
                    {
                        m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
            }
            if (name == "OK")
            {
                if (eventString == "enter")
                {
                    m_obj = sender; m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
                }
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    m_obj2 = sender;
                    // Applies the same lock-down as the tablet release: the confirm collider and
                    // then every swap collider are turned off before the run starts.
                    m_obj2.GetComponent<BoxCollider2D>().enabled = false;
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    for (int i = 0; i < m_listchange.Count; i++)
                    {
                        m_listchange[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                    if (m_currentLevel == 0)
                    {
                        StartCoroutine(MoveFragment(m_obj2));
                    }
                    else
                    {
                        StartCoroutine(MoveFragment1(m_obj2));
                    }
                }
                if (eventString == "exit")
                {
                    // m_obj2 normally holds this button from its own "enter", so this turns off
                    // the confirm button's child 0 sprite.
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }

    }


    /// <summary>
    /// Swaps the notes of two neighbouring holders. Both notes slide horizontally, and each is then
    /// re-parented to the holder it now stands over. The platforms do not move.
    /// </summary>
    IEnumerator ChangeMoney(GameObject gameobj)
    {
        // The short delay lets the press highlight clear before the notes begin to move.
        yield return new WaitForSeconds(0.1f);
        // The third character of the button name, set in InitChange as "CC1" or "CC2", picks which
        // pair of neighbouring holders to swap: 1 and 2, or 2 and 3.
        var name = gameobj.name.Substring(2, 1);
        // This is the only branch reachable on level 0, where CC1 is the single swap button.
        if (name == "1")
        {
            // The two notes trade x positions at the same time. Both targets are read before
            // either tween starts, so each moves to the other's old place.
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[1].transform.GetChild(1).transform.position.x, "time", 0.7, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[0].transform.GetChild(1).transform.position.x, "time", 0.7, "easetype", iTween.EaseType.linear));
            // The wait matches the 0.7 s tween, so re-parenting happens once both notes have
            // arrived.
            yield return new WaitForSeconds(0.7f);

            // After the tween, the notes move to the other holder's list of children. Unity puts a
            // reparented child last, and each holder has just the platform at index 0, so the new
            // note becomes child 1 again. The first line must finish before the second reads
            // GetChild(1) of the other holder, or the same note would move twice.
            m_listempty[0].transform.GetChild(1).gameObject.transform.parent = m_listempty[1].transform;
            // Trace: if holder 0 holds note A and holder 1 holds note B, the line above leaves
            // holder 1 with platform, B and A at indices 0, 1 and 2. This line moves B to holder
            // 0, where it becomes child 1, and A drops to index 1 in holder 1.
            m_listempty[1].transform.GetChild(1).gameObject.transform.parent = m_listempty[0].transform;
            // The time from press to unlock is 0.1 + 0.7 + 0.1 = 0.9 s.
            yield return new WaitForSeconds(0.1f);
            // Input stays locked through the 0.8 s swap. A second swap that started before
            // re-parenting would read the wrong GetChild(1).
            m_duringAnimation = false;
        }
        // Swaps holders 1 and 2. Only the three-platform layout has CC2.
        if (name == "2")
        {
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[2].transform.GetChild(1).transform.position.x, "time", 0.7, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[1].transform.GetChild(1).transform.position.x, "time", 0.7, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.7f);

            m_listempty[1].transform.GetChild(1).gameObject.transform.parent = m_listempty[2].transform;
            m_listempty[2].transform.GetChild(1).gameObject.transform.parent = m_listempty[1].transform;
            yield return new WaitForSeconds(0.1f);
            m_duringAnimation = false;
        }
    }

    /// <summary>
    /// Level 0 run. It reads the two note values by holder, moves the platforms to heights that
    /// follow their order, and plays a scripted path for m_spike that ends in PassTrouble or
    /// Failing.
    /// </summary>
    IEnumerator MoveFragment(GameObject gameobj)
    {
        for (int i = 0; i < m_listchange.Count; i++)
        {
            // Hides both sprites of every swap button, so the buttons stay invisible until NewTest
            // replaces them.
            m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listchange[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
        // A short pause before the values are read and the platforms start to move.
        yield return new WaitForSeconds(0.1f);
        // Reads the note's value from the first four characters of its clone name. Every money
        // child needs a name that starts with four digits. A shorter name throws in Substring, and
        // non-digits throw in Parse.
        var a = System.Int32.Parse(m_listempty[0].transform.GetChild(1).name.Substring(0, 4));
        // Example: a note cloned from a child named 1234 is itself named 1234(Clone), so
        // Substring(0, 4) gives "1234" and Parse gives 1234.
        var b = System.Int32.Parse(m_listempty[1].transform.GetChild(1).name.Substring(0, 4));

        // On level 0 the left note lower than the right one counts as a pass. Both platforms then
        // become steps the creature climbs.
        if (a < b)
        {
            // Platform 0 drops to y = -4.09 and platform 1 to -2.22, so the left platform becomes
            // the lower step.
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", -4.09f, "time", 0.5, "easetype", iTween.EaseType.linear));
            // Keeps the note resting on its platform by the same rule as InitMoney: platform y
            // plus m_fragH plus half the note height. With m_fragH = 0.5 and a note 1.0 high, the
            // target is -4.09 + 0.5 + 0.5 = -3.09.
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y", -4.09f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", -2.22f, "time", 0.5, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y", -2.22f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
            // The 0.55 s wait outlasts the 0.5 s platform tweens, so m_spike starts moving only
            // after the steps have settled.
            yield return new WaitForSeconds(0.55f);
            //Spike movement
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.53f, "time", 0.6, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.65f);
            // After walking 1.81 units from x = -7.34 to -5.53, m_spike is still at y = -4.68, so
            // this relative target is -4.88.
            iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.2f);
            // Two short moves carry m_spike up to (-5.05, -3.36) and then on to (-4.73, -3.76).
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.05f, "y", -3.36f, "time", 0.3, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.35f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -4.73f, "y", -3.76f, "time", 0.2, "easetype", iTween.EaseType.linear));
            // The note flies to the position of m_spike's first grandchild at the moment this line
            // runs. m_spike's 0.2 s move has only just started, so the target is taken while
            // m_spike is still at (-5.05, -3.36), and it lies 0.2 below that child.
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.35f);
            // The note is scaled to zero instead of destroyed, so NewTest can still find and
            // destroy it through m_listMoney1.
            iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            // ScaleTo sets an absolute scale, so m_spike grows to 1.5 here and to 2.5 after the
            // second note, not by a factor.
            iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.52f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -2.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            // Once empty, the platform is sent upward and off-screen at a fixed speed, while the
            // creature goes on to the next one.
            iTween.MoveTo(m_listfragemnt[0], iTween.Hash("y", 2.55f, "speed", 4, "easetype", iTween.EaseType.linear));
            //second spike movement
            iTween.MoveTo(m_spike, iTween.Hash("x", 0.98f, "y", -1.245f, "time", 0.5f));
            // Platform 0, sent off at speed 4 just above, needs about 1.66 s to climb the 6.64
            // units from -4.09 to 2.55, so it is still rising while m_spike moves on. The m_spike
            // move just started gives no ease type, so iTween's default easing applies.
            yield return new WaitForSeconds(0.50f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 1.378f, "y", -1.905f, "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            // This note's target has no -0.2 offset, unlike the first note's target.
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.35f);
            iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            iTween.ScaleTo(m_spike, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 5.71f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            // At speed 5, the 4.77-unit climb from -2.22 to 2.55 takes about 0.95 s. The coroutine
            // does not wait for it.
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
            //Final spike movement
            iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.7, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.75f);
            // m_spike is back at y = -4.68, its starting ground height. It now crosses to x = 0
            // and then drops to -9.14.
            iTween.MoveTo(m_spike, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.85f);
            iTween.MoveTo(m_spike, iTween.Hash("y", -9.14f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.75f);
            //Complete
            m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            // Grandchild 2 of m_spike's child 1 has just been hidden. Passing runs show grandchild
            // 0, while failing runs show grandchild 1 instead.
            m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(0.1f);
            // Called 0.1 s after the sprite change, so the new sprite has frames to show before
            // Finish reacts.
            PassTrouble();
        }
        // The left note higher than the right one is the only failing order on level 0. The
        // creature walks under the steps and drops off the bottom.
        if (a > b)
        {
            // The heights are the reverse of the a < b branch: platform 0 rises to -2.22 and
            // platform 1 drops to -4.09.
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", -2.22f, "time", 0.5, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y", -2.22f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", -4.09f, "time", 0.5, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y", -4.09f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            //Spike movement
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.53f, "time", 0.6, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.65f);
            iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.2f);
            // This hop uses iTween's default easing and ends lower than in the passing branch, at
            // y = -4.32 and then -4.69.
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.07f, "y", -4.32f, "time", 0.2));
            yield return new WaitForSeconds(0.25f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -4.74f, "y", -4.69f, "time", 0.3, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.35f);
            // Platform 0 and its note leave together. Both rise 4.77 units at speed 4, taking the
            // same 1.19 s, so the note stays on the platform.
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", 2.55f, "speed", 4, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y", 2.55f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "speed", 4, "easetype", iTween.EaseType.linear));
            // While that platform rises, m_spike walks on along the ground to x = -0.979.
            iTween.MoveTo(m_spike, iTween.Hash("x", -0.979f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.85f);
            // It then drops to y = -6.45 before the failing sprite is shown.
            iTween.MoveTo(m_spike, iTween.Hash("y", -6.45f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.85f);
            m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(0.1f);
            // On level 0, Failing is reached only through this branch.
            Failing();
        }
        // Equal values also end in PassTrouble. The notes are drawn distinct, but the comparison
        // is on names, so this branch covers any two children whose names share the same
        // four-digit prefix.
        if (a == b)
        {
            // Both platforms go to -4.09, so the two steps are level.
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", -4.09f, "time", 0.5, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y", -4.09f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", -4.09f, "time", 0.5, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y", -4.09f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            //Spike movement
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.53f, "time", 0.6, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.65f);
            iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.05f, "y", -3.36f, "time", 0.3, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.35f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -4.73f, "y", -3.76f, "time", 0.2, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.35f);
            iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.52f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -2.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", 2.55f, "speed", 4, "easetype", iTween.EaseType.linear));
            //second spike movement
            iTween.MoveTo(m_spike, iTween.Hash("x", -0.25f, "y", -2.23f, "time", 0.6f));
            yield return new WaitForSeconds(0.60f);
            // In this branch platform 1 stays at -4.09, and the hop runs through (-0.25, -2.23) to
            // (1.378, -3.74), lower than the second hop of the a < b branch.
            iTween.MoveTo(m_spike, iTween.Hash("x", 1.378f, "y", -3.74f, "time", 0.6f));
            yield return new WaitForSeconds(0.65f);
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.35f);
            iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            iTween.ScaleTo(m_spike, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 5.71f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
            //Final spike movement
            iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.4, "easetype", iTween.EaseType.linear));
            // The descent lasts 0.4 s but the wait is 0.75 s, so m_spike pauses at the ground line
            // before it crosses.
            yield return new WaitForSeconds(0.75f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.85f);
            iTween.MoveTo(m_spike, iTween.Hash("y", -9.14f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.75f);
            //Complete
            m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(0.1f);
            PassTrouble();
        }
    }

    /// <summary>
    /// Three-platform run. It hides the swap buttons, reads the three values by holder, and hands
    /// the animation to one Move coroutine. This coroutine itself ends right after starting that
    /// one.
    /// </summary>
    IEnumerator MoveFragment1(GameObject gameobj)
    {
        for (int i = 0; i < m_listchange.Count; i++)
        {
            m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listchange[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
        yield return new WaitForSeconds(0.1f);
        // The three notes are read left to right by holder, not by original order, because
        // ChangeMoney re-parents swapped notes between holders.
        var a1 = System.Int32.Parse(m_listempty[0].transform.GetChild(1).name.Substring(0, 4));
        var b1 = System.Int32.Parse(m_listempty[1].transform.GetChild(1).name.Substring(0, 4));
        var c1 = System.Int32.Parse(m_listempty[2].transform.GetChild(1).name.Substring(0, 4));

        // The thirteen cases cover every weak ordering of three values, so exactly one coroutine
        // starts. Move1 to Move4 end in PassTrouble and the rest in Failing. Equal neighbours
        // count as climbable.
        if (a1 == b1 && b1 == c1)
            StartCoroutine(Move1());
        // The passing cases are those where the values never fall from left to right: all equal
        // (Move1), strictly rising (Move2), or rising with one tie (Move3 and Move4).
        if (a1 < b1 && b1 < c1)
            StartCoroutine(Move2());
        if (a1 == b1 && b1 < c1)
            StartCoroutine(Move3());
        if (a1 < b1 && b1 == c1)
            StartCoroutine(Move4());
        if (a1 == c1 && c1 < b1)
            StartCoroutine(Move5());
        if (a1 < c1 && c1 < b1)
            StartCoroutine(Move6());
        if (b1 < a1 && a1 < c1)
            StartCoroutine(Move7());
        if (b1 < a1 && b1 == c1)
            StartCoroutine(Move8());
        // Worked example: values 300, 100 and 200 on holders 0, 1 and 2 fail every earlier test
        // and match b1 < c1 < a1 here, so Move9 runs. Values 100, 100 and 200 would start Move3
        // instead.
        if (b1 < c1 && c1 < a1)
            StartCoroutine(Move9());
        if (b1 < c1 && c1 == a1)
            StartCoroutine(Move10());
        if (c1 < a1 && a1 < b1)
            StartCoroutine(Move11());
        if (c1 < b1 && b1 < a1)
            StartCoroutine(Move12());
        if (c1 < a1 && a1 == b1)
            StartCoroutine(Move13());
    }
    /// <summary>
    /// All three values equal. Every platform moves to y = -4.04 at x = -5.52, -2.52 and 0.49,
    /// three units apart. m_spike takes the three notes in turn at ground level, each note being
    /// drawn to it and shrunk to zero, and then leaves the screen.
    /// </summary>
    IEnumerator Move1()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        // Each note goes to its platform's new x plus 2 * m_fragW and stays on top by the
        // InitMoney height rule. With m_fragW = 0.5, the first note lands at x = -4.52.
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -6.12f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        // m_spike is still at y = -4.68 after its horizontal walk, so this target is -4.88.
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.67f, "y", -3.29f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.29f, "y", -3.71f, "time", 0.2, "easetype", iTween.EaseType.linear));
        // The target is read while m_spike's 0.2 s hop is just starting, so the note heads for
        // where that grandchild is at this moment.
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        // On this path m_spike grows in three steps, to 1.2, 1.5 and 2.5, one after each note.
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.22f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        // With all platforms level, m_spike needs no hop. The note on holder 1 is pulled to it in
        // the same frame that platform 0 is sent away.
        iTween.MoveTo(m_listfragemnt[0], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //second spike movement
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.81f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_listfragemnt[1], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 5.31f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_listfragemnt[2], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //Final spike movement
        iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        // After returning to the ground line, m_spike crosses to x = 0 and then leaves below at y
        // = -9.12.
        iTween.MoveTo(m_spike, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);

        iTween.MoveTo(m_spike, iTween.Hash("y", -9.12f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        PassTrouble();
    }
    /// <summary>
    /// Values strictly rising. The platforms step up at y = -4.04, -2.19 and 0.25, m_spike hops up
    /// each step and takes the notes in turn, and the round passes.
    /// </summary>
    IEnumerator Move2()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -2.19f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -2.19f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -6.12f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.67f, "y", -3.29f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.29f, "y", -3.71f, "time", 0.2, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        // m_spike walks to x = -3.36, then hops through (-2.66, -1.13) to (-2.21, -1.85), one step
        // higher than the first platform.
        iTween.MoveTo(m_spike, iTween.Hash("x", -3.36f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.66f, "y", -1.13f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.21f, "y", -1.85f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(m_listfragemnt[0], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //second spike movement
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.65f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        // These two hops use iTween's default easing rather than linear motion.
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.30f, "y", 0.99f, "time", 0.2f));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.85f, "y", 0.57f, "time", 0.2f));
        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(m_listfragemnt[1], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 5.31f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_listfragemnt[2], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //Final spike movement
        iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);
        iTween.MoveTo(m_spike, iTween.Hash("y", -9.12f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        PassTrouble();
    }
    /// <summary>
    /// The first two values are equal and the third is larger. Platforms 0 and 1 stay level at
    /// -4.04, and platform 2 rises to -1.2, lower than the top step in Move2. The coroutine opens
    /// with two 0.1 s waits, 0.2 s in all.
    /// </summary>
    IEnumerator Move3()
    {
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -1.2f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -1.2f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -6.12f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.67f, "y", -3.29f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.29f, "y", -3.71f, "time", 0.2, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        // Platform 1 is level with platform 0, so m_spike only walks to x = -2.08 before the
        // second note is pulled to it.
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.08f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        iTween.MoveTo(m_listfragemnt[0], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //second spike movement
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.65f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        // The hop to the third step ends at (0.85, -0.87), lower than in Move2, because the third
        // platform here is at -1.2 rather than 0.25.
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.30f, "y", -0.31f, "time", 0.2f));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.85f, "y", -0.87f, "time", 0.2f));
        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(m_listfragemnt[1], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 5.31f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_listfragemnt[2], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //Final spike movement
        iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);
        iTween.MoveTo(m_spike, iTween.Hash("y", -9.12f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        PassTrouble();
    }
    /// <summary>
    /// The first value is the smallest and the last two are equal. Platform 0 sits at -4.04 and
    /// platforms 1 and 2 are level at -2.19. m_spike hops up once, then walks across to the third
    /// note.
    /// </summary>
    IEnumerator Move4()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -2.19f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -2.19f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -2.19f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -2.19f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -6.12f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.67f, "y", -3.29f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.29f, "y", -3.71f, "time", 0.2, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -3.36f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.66f, "y", -1.13f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.21f, "y", -1.85f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(m_listfragemnt[0], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //second spike movement
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        // Platforms 1 and 2 are level, so m_spike walks to x = 0.9 without a hop.
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.9f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        iTween.MoveTo(m_listfragemnt[1], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 5.31f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_listfragemnt[2], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //Final spike movement
        iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // The descent to the ground takes 0.5 s here, followed by a 0.55 s wait.
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);
        iTween.MoveTo(m_spike, iTween.Hash("y", -9.12f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        PassTrouble();
    }
    /// <summary>
    /// The first and last values are equal and the middle one is larger. The platforms sit at
    /// -4.04, 0.25 and -4.04. m_spike takes the first note, hops toward the high middle platform
    /// and then falls, so the round fails and the third note is never reached.
    /// </summary>
    IEnumerator Move5()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -6.12f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.67f, "y", -3.29f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.29f, "y", -3.71f, "time", 0.2, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -3.36f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        // This hop ends at y = -2.20, below the middle platform's 0.25.
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.66f, "y", -2.20f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        // The creature slides off its route and falls below the ground line, which shows the step
        // it could not climb.
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.84f, "y", -6.81f, "time", 0.6f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.65f);
        // Platform 0 leaves once the fall has ended. The other two platforms and their notes stay
        // where they are until NewTest.
        iTween.MoveTo(m_listfragemnt[0], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        // Waits 0.5 s after switching to the failing sprite before calling Failing.
        yield return new WaitForSeconds(0.5f);
        Failing();
    }
    /// <summary>
    /// The values rise and then fall (a1 &lt; c1 &lt; b1), with platforms at -4.04, 0.25 and -2.19.
    /// From the hop onward the m_spike path is identical to Move5's, since in both cases the middle
    /// platform is the highest.
    /// </summary>
    IEnumerator Move6()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -2.19f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -2.19f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -6.12f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.67f, "y", -3.29f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -5.29f, "y", -3.71f, "time", 0.2, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -3.36f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.66f, "y", -2.20f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.84f, "y", -6.81f, "time", 0.6f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.65f);
        iTween.MoveTo(m_listfragemnt[0], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        Failing();

    }
    /// <summary>
    /// The middle value is the smallest (b1 &lt; a1 &lt; c1). The platforms sit at -2.19, -4.04 and
    /// 0.25, so the first step is higher than the second. m_spike walks to x = -3.12 and stops near
    /// y = -4.67 without taking a note, and the round fails.
    /// </summary>
    IEnumerator Move7()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", -2.19f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", -2.19f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -3.12f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        // The walk covers 4.22 units, from x = -7.34 to -3.12, in 0.8 s.
        yield return new WaitForSeconds(0.85f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        // The creature first moves 0.2 units lower, relative to where it is now, before it jumps
        // onto the first platform.
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.86f, "y", -4.26f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.76f, "y", -4.67f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        // Moves the marker to where the creature stopped, before Failing, so the failure feedback
        // appears at that x.
        p_beaconMiddle.transform.position = new Vector2(-5.02f, 0);
        // Unlike Move5 and Move6, there is no wait between the sprite change and Failing.
        Failing();
    }
    /// <summary>
    /// The middle and last values are equal and lower than the first. The platforms sit at 0.25,
    /// -4.04 and -4.04. m_spike takes the level notes on holders 1 and 2, skips the high first
    /// platform, and after crossing falls at x = 0.63, so the round fails.
    /// </summary>
    IEnumerator Move8()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -3.12f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.62f, "y", -3.62f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.29f, "y", -3.7f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        // In this case the first note taken is on holder 1, the lowest platform, not on holder 0.
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.81f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_listfragemnt[1], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        // m_spike walks 3.74 units, from x = 0.81 to 4.55, in 0.7 s.
        iTween.MoveTo(m_spike, iTween.Hash("x", 4.55f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        iTween.MoveTo(m_listfragemnt[2], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //Final spike movement
        iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.4, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.45f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.63f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);
        // The fall ends at -7.33 here, compared with -9.12 on the passing paths.
        iTween.MoveTo(m_spike, iTween.Hash("y", -7.33f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        p_beaconMiddle.transform.position = new Vector2(-1.11f, 0);
        Failing();
    }
    /// <summary>
    /// b1 &lt; c1 &lt; a1, with platforms at 0.25, -4.04 and -2.19. m_spike takes the note on
    /// holder 1, hops up to the note on holder 2, then ends as in Move8 and fails.
    /// </summary>
    IEnumerator Move9()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -2.19f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -2.19f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -3.12f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.54f, "y", -3.27f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.26f, "y", -3.7f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.48f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        // The hop onto platform 2, which sits at -2.19, runs through (0.43, -1.37) to (0.8,
        // -1.85).
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.43f, "y", -1.37f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.8f, "y", -1.85f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_listfragemnt[1], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 4.55f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        iTween.MoveTo(m_listfragemnt[2], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));
        //Final spike movement
        iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.6, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.65f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 0.63f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);
        iTween.MoveTo(m_spike, iTween.Hash("y", -7.33f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        p_beaconMiddle.transform.position = new Vector2(-1.11f, 0);
        Failing();
    }
    /// <summary>
    /// b1 &lt; c1 = a1, with platforms at 0.25, -4.04 and 0.25. m_spike takes only the note on
    /// holder 1. It does not reach the high third platform; it moves down to y = -4.68 and falls at
    /// x = 0.84.
    /// </summary>
    IEnumerator Move10()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -3.12f, "time", 1f, "easetype", iTween.EaseType.linear));
        // The walk here lasts 1 s with a 1.05 s wait, longer than the 0.8 s that Move7 to Move9
        // use for the same target x.
        yield return new WaitForSeconds(1.05f);
        iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.51f, "y", -3.37f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -2.28f, "y", -3.72f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.35f);
        iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.ScaleTo(m_spike, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.52f);
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.07f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.MoveTo(m_spike, iTween.Hash("x", 1.34f, "y", -2.81f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        // m_spike comes back down to the ground line, y = -4.68, at x = 2.43.
        iTween.MoveTo(m_spike, iTween.Hash("x", 2.43f, "y", -4.68f, "time", 0.2, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_listfragemnt[1], iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_spike, iTween.Hash("x", 0.84f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.85f);
        //Final spike movement
        iTween.MoveTo(m_spike, iTween.Hash("y", -6.79f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        // The fall ends at -6.79.
        yield return new WaitForSeconds(0.75f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        p_beaconMiddle.transform.position = new Vector2(-1.13f, 0);
        Failing();
    }
    /// <summary>
    /// c1 &lt; a1 &lt; b1, with platforms at -2.19, 0.25 and -4.04. m_spike takes no note: it walks
    /// along the ground and drops to -6.45.
    /// </summary>
    IEnumerator Move11()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", -2.19f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", -2.19f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.97f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        // The walk covers 6.37 units, from x = -7.34 to -0.97, in 1.5 s, about 4.25 units per
        // second.
        yield return new WaitForSeconds(1.55f);
        iTween.MoveTo(m_spike, iTween.Hash("y", -6.45f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        p_beaconMiddle.transform.position = new Vector2(-5.01f, 0);
        Failing();
    }
    /// <summary>
    /// Falling values, c1 &lt; b1 &lt; a1, with platforms at 0.25, -2.19 and -4.04. The m_spike
    /// path matches Move11's; only the marker x differs, at -2.
    /// </summary>
    IEnumerator Move12()
    {
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", -2.19f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", -2.19f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.97f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.55f);
        iTween.MoveTo(m_spike, iTween.Hash("y", -6.45f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        p_beaconMiddle.transform.position = new Vector2(-2, 0);
        Failing();
    }
    /// <summary>
    /// c1 &lt; a1 = b1, with platforms at 0.25, 0.25 and -4.04. After a 0.2 s opening wait, m_spike
    /// makes the same ground walk and drop as in Move11, and the marker goes to x = 0.18.
    /// </summary>
    IEnumerator Move13()
    {
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("x", -5.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", -5.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("x", -2.52f, "y", 0.25f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", -2.52f + m_fragW * 2, "y", 0.25f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listfragemnt[2].gameObject, iTween.Hash("x", 0.49f, "y", -4.04f, "time", 0.5, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", 0.49f + m_fragW * 2, "y", -4.04f + m_fragH + m_listempty[2].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Spike movement
        iTween.MoveTo(m_spike, iTween.Hash("x", -0.97f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.55f);
        iTween.MoveTo(m_spike, iTween.Hash("y", -6.45f, "time", 0.5, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        //Complete
        m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        p_beaconMiddle.transform.position = new Vector2(0.18f, 0);
        Failing();
    }


    /// <summary>
    /// Keeps input locked, so the result cannot be triggered twice while the base class reacts.
    /// </summary>
    void PassTrouble()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }
    /// <summary>
    /// Like PassTrouble, keeps input locked, but records a failure before calling Finish.
    /// </summary>
    void Failing()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }

    void InitAllfont()
    {

    }

    /// <summary>
    /// Rebuilds the whole round from scratch by destroying every spawned object and template and
    /// making them again with BuildSectionUI. Which notes appear depends on m_currentTest, so a
    /// redo shows the same notes again.
    /// </summary>
    protected override void NewTest()
    {
        // Notes are destroyed through m_listMoney1 because, after swaps, a note can sit under any
        // holder.
        DesstroyList(m_listMoney1);
        DesstroyList(m_listMoney2);
        DesstroyList(m_listMoney3);
        DesstroyList(m_listfragemnt);
        DesstroyList(m_listchange);
        // Destroying a holder also removes any platform or note still parented to it.
        DesstroyList(m_listempty);

        // The seven scene objects, templates included, are destroyed so that BuildSectionUI clones
        // fresh ones. m_spike therefore returns to its start position, scale and sprites.
        GameObject.Destroy(m_bj);
        GameObject.Destroy(m_spike);
        GameObject.Destroy(m_fragment);
        GameObject.Destroy(m_ground);
        GameObject.Destroy(m_change);
        GameObject.Destroy(m_ok);
        GameObject.Destroy(m_money);
        // Zeroed here and measured again by BuildSectionUI before any note is placed.
        m_fragW = 0;
        m_fragH = 0;
        m_enter = false;
        m_enter1 = false;

        // Input is unlocked before the rebuild so the new round accepts presses. m_listmoneynumber
        // and m_currentTest are kept, so the notes shown depend only on m_currentTest.
        m_duringAnimation = false;
        BuildSectionUI();

        ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame. The list is cleared at once, so it never keeps
    /// references to objects that are about to be destroyed.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            GameObject.Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Forwards to the base version, and Finish's call binds to this method.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {
    }
    /// <summary>
    /// Only a correct answer advances the round counter. After the fourth pass of six, progress is
    /// 4/6, about 0.67. A failure leaves m_currentTest unchanged.
    /// </summary>
    private void Finish()
    {

        if (m_currentTestIsCorrect)
        {
            // The counter is incremented before progress is computed, so the first pass reports
            // 1/6, about 0.17, and the sixth reports 1.0.
            m_currentTest++;
            // Both casts to float keep this from being an integer division, which would give 0 for
            // every round before the last.
            var progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            // A failure updates the player and the status bar without any progress value.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Waits one second of scaled game time, then calls the inherited OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }
}
