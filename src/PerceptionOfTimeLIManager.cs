/*
 * Runs a clock-arithmetic game: each round shows a start clock and a target clock, and the player
 * picks how many hours, and how many five-minute and five-second steps, to add to the start clock.
 * Start calls LoadAssetBundle, InitGameVariables and BuildSectionUI in that order. Each round's
 * start and target times are generated up front, indexed by m_currentTest. Input reaches
 * MouseActions, which goes to MouseEnter/MouseExit/MouseDown on desktop, or to IosMouseEnter plus
 * a confirm button and IosMouseDown on tablets. Once every ruler built for the level has been
 * used, RotationTime animates the picked steps onto the start clock, compares its hands with the
 * target, and calls Finish to score the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/*
 * The manager classes are the main logic for each section. On start, the instance of the section's manager (which extends
 * SectionManager) runs the BuildCommonUI method, which builds off the base UI that all sections share, and applies necessary
 * detail across all levels.
 */

public class PerceptionOfTimeLIManager : SectionManager {

    /// <summary>
    /// Root object for everything built in a round: both clocks, the rulers, the flying tokens and
    /// the tips. NewTest destroys the whole round by destroying this object.
    /// </summary>
    GameObject m_parent;
    /// <summary>
    /// Start clock on the left; its hands are turned by the player's choices and it is finally slid
    /// onto m_time2 for comparison.
    /// </summary>
    GameObject m_time1;
    GameObject m_time2;
    GameObject m_time1Hour;
    GameObject m_time1Minute;
    GameObject m_time1Second;
    GameObject m_time2Hour;
    GameObject m_time2Minute;
    GameObject m_time2Second;
    /// <summary>
    /// Tokens spawned from the picked ruler segments, one per step; RotationTime turns the matching
    /// hand 30 degrees for each token.
    /// </summary>
    List<GameObject> m_hoursIndex = new List<GameObject>();
    List<GameObject> m_minutesIndex = new List<GameObject>();
    List<GameObject> m_secondIndex = new List<GameObject>();
    /// <summary>
    /// Pickers for hours, five-minute steps and five-second steps. Each is destroyed and set to
    /// null once used, so a non-null field means that choice is still open. The hour and minute
    /// pickers exist only when the level is not 0.
    /// </summary>
    GameObject m_mouseHour;
    GameObject m_mouseMinute;
    GameObject m_mouseSecond;
    /// <summary>
    /// Tip label used on desktop; the tablet path uses m_tip, m_tip1 and m_tip2, one per ruler, so
    /// all three choices can stay visible at once.
    /// </summary>
    GameObject m_tip;
    GameObject m_tip1;
    GameObject m_tip2;
    /// <summary>
    /// Segment last touched on each ruler in tablet mode; the confirm button is enabled from these
    /// and IosMouseDown reads them.
    /// </summary>
    GameObject m_iosClickObj = null;
    GameObject m_iosClickObj1 = null;
    GameObject m_iosClickObj2 = null;
    int m_currentTest;
    /// <summary>
    /// Number of rounds; it sizes the pre-generated time arrays and is the denominator for the
    /// status bar percentage.
    /// </summary>
    int m_maxTest = 7;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock: MouseActions ignores all events while this is set, from the final pick until the
    /// round is rebuilt.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;

    /// <summary>
    /// Unsuffixed arrays hold each round's start clock (m_time1); arrays ending in 1 hold the
    /// target clock (m_time2).
    /// </summary>
    int[] m_hours;
    int[] m_hours1;
    int[] m_minutes;
    int[] m_minutes1;
    int[] m_second;
    int[] m_second1;

    GameObject m_BK;
    GameObject m_hourPrefab;
    GameObject m_minutePrefab;
    GameObject m_secondPrefab;
    GameObject m_MouseHourPrefab;
    GameObject m_MouseMinutePrefab;
    GameObject m_MouseSeconfPrefab;
    GameObject m_timePrefab;
    GameObject m_tipPrefab;
    


    // Use this for initialization
    void Start()
    {
        // The order matters: InitGameVariables reads m_BK, which LoadAssetBundle loads, and
        // BuildSectionUI indexes the time arrays with m_currentTest, so both must be set first.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();  
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Loads the prefabs and assigns the default Chinese font to every TextMesh in them. Because
    /// the font is set on the prefab assets, every later Instantiate inherits it.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK");
        m_hourPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_hour");
        m_minutePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_minute");
        // The second hand prefab and all three ruler prefabs are taken from Section2 asset names,
        // while the hour and minute hands come from Section1 names.
        m_secondPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_second");

        m_timePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Time");
        // Clock faces carry numeral children named "1" to "12".
        for (int SI = 1; SI < 13; SI++)
        {
            SetFont(m_timePrefab.transform.Find(SI.ToString()).gameObject, font);
        }
        m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_tip");
        SetFont(m_tipPrefab.transform.Find("text").gameObject, font);

        m_MouseHourPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_MousHour");
        SetFont(m_MouseHourPrefab.transform.Find("text").gameObject, font);

        m_MouseMinutePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_MousMinute");
        SetFont(m_MouseMinutePrefab.transform.Find("text").gameObject, font);

        m_MouseSeconfPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_MousSecond");
        SetFont(m_MouseSeconfPrefab.transform.Find("text").gameObject, font);

        // Every ruler has segment children named "0" to "12", and each has its own text child. The
        // segment's name is later parsed as its step count.
        for (int i = 0; i < 13; i++)
        {
            SetFont(m_MouseHourPrefab.transform.Find(i.ToString()).Find("text").gameObject, font);
            SetFont(m_MouseMinutePrefab.transform.Find(i.ToString()).Find("text").gameObject, font);
            SetFont(m_MouseSeconfPrefab.transform.Find(i.ToString()).Find("text").gameObject, font);
        }
    }

    /// <summary>
    /// TextMesh renders with its MeshRenderer's material, so the renderer must get the font's
    /// material along with the font, or the glyphs will not match the font atlas.
    /// </summary>
    void SetFont(GameObject Temp, Font font)
    {
        Temp.GetComponent<TextMesh>().font = font;
        Temp.GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// Pre-generates the start and target time for every round, so rebuilding after a redo shows
    /// the same times for the same m_currentTest.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_hours = new int[m_maxTest];
        m_hours1 = new int[m_maxTest];
        m_minutes = new int[m_maxTest];
        m_minutes1 = new int[m_maxTest];
        m_second = new int[m_maxTest];
        m_second1 = new int[m_maxTest];

        for (int Y = 0; Y < m_maxTest; Y++)
        {
            // Random.Range with ints excludes the upper bound, so hours fall in 1..12.
            m_hours[Y] = UnityEngine.Random.Range(1, 13);
            m_hours1[Y] = UnityEngine.Random.Range(1, 13);

            // Integer division rounds down to a multiple of five: 37 / 5 * 5 = 35. The range
            // becomes 0..55 in steps of 5, matching the rulers' five-minute and five-second steps.
            m_minutes[Y] = UnityEngine.Random.Range(0, 60) / 5 * 5;
            m_minutes1[Y] = UnityEngine.Random.Range(0, 60) / 5 * 5;

            m_second[Y] = UnityEngine.Random.Range(0, 60) / 5 * 5;
            m_second1[Y] = UnityEngine.Random.Range(0, 60) / 5 * 5;

        }
        m_currentTestIsCorrect = true;
        // Copies the background sprite from the loaded m_BK prefab onto the scene's existing
        // "Background" object.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Builds one round from the times at m_currentTest. Clockwise is negative z, so a hand's angle
    /// is minus its value times its degrees per unit.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");

        #region Time Generator
        m_time1 = Instantiate(m_timePrefab);
        m_time1.transform.parent = m_parent.transform;
        m_time1.transform.position = new Vector3(-4, 2.5f, 0);
        // The start clock's own sprite is hidden and its "enter" child is shown instead, marking
        // it apart from the target clock.
        m_time1.transform.Find("enter").gameObject.SetActive(true);
        m_time1.GetComponent<SpriteRenderer>().enabled = false;
        
        m_time2 = Instantiate(m_timePrefab);
        m_time2.transform.position = new Vector3(4, 2.5f, 0);
        m_time2.transform.parent = m_parent.transform;
    
        m_time1Second = Instantiate(m_secondPrefab);
        m_time1Second.transform.position = m_time1.transform.position;
        // 6 degrees per second: s = 15 gives -90, pointing at 3.
        m_time1Second.transform.eulerAngles = new Vector3(0, 0, -m_second[m_currentTest] * 6);
        m_time1Second.transform.SetParent(m_time1.transform);
        m_time1Second.transform.Find("enter").gameObject.SetActive(false);
        
        m_time2Second = Instantiate(m_secondPrefab);
        m_time2Second.transform.position = m_time2.transform.position;
        m_time2Second.transform.eulerAngles = new Vector3(0, 0, -m_second1[m_currentTest] * 6);
        m_time2Second.transform.SetParent(m_time2.transform);
        m_time2Second.transform.Find("enter").gameObject.SetActive(true);

        // Levels other than 0 add hour and minute hands; level 0 is seconds only.
        if (m_currentLevel != 0)
        {
            m_time1Minute = Instantiate(m_minutePrefab);
            m_time1Minute.transform.position = m_time1.transform.position;
            m_time1Minute.transform.eulerAngles = new Vector3(0, 0, -m_minutes[m_currentTest] * 6);
            m_time1Minute.transform.SetParent(m_time1.transform);

            m_time2Minute = Instantiate(m_minutePrefab);
            m_time2Minute.transform.position = m_time2.transform.position;
            m_time2Minute.transform.eulerAngles = new Vector3(0, 0, -m_minutes1[m_currentTest] * 6);
            m_time2Minute.transform.SetParent(m_time2.transform);
            m_time2Minute.transform.Find("enter").gameObject.SetActive(true);


            m_time1Hour = Instantiate(m_hourPrefab);
            m_time1Hour.transform.position = m_time1.transform.position;
            // 30 degrees per hour, before the minute correction below: h = 4 gives -120.
            m_time1Hour.transform.eulerAngles = new Vector3(0, 0, -m_hours[m_currentTest] * 30);
            m_time1Hour.transform.SetParent(m_time1.transform);

            m_time2Hour = Instantiate(m_hourPrefab);
            m_time2Hour.transform.position = m_time2.transform.position;
            m_time2Hour.transform.eulerAngles = new Vector3(0, 0, -m_hours1[m_currentTest] * 30);
            m_time2Hour.transform.SetParent(m_time2.transform);
            m_time2Hour.transform.Find("enter").gameObject.SetActive(true);

            // Hour hands also advance 0.5 degrees per minute, as on a real clock: h = 4, m = 20
            // gives -120 - 10 = -130. eulerAngles reads back normalised, so -130 is read as 230;
            // the subtraction still lands on the same direction.
            m_time1Hour.transform.eulerAngles = new Vector3(0, 0, m_time1Hour.transform.eulerAngles.z - m_minutes[m_currentTest] * 0.5f);
            m_time2Hour.transform.eulerAngles = new Vector3(0, 0, m_time2Hour.transform.eulerAngles.z - m_minutes1[m_currentTest] * 0.5f);

            // Minute hands advance 0.1 degrees per second, matching RotationTime, where each
            // five-second token turns the minute hand 0.5 degrees.
            m_time1Minute.transform.eulerAngles = new Vector3(0, 0, m_time1Minute.transform.eulerAngles.z - m_second[m_currentTest] * 0.1f);
            m_time2Minute.transform.eulerAngles = new Vector3(0, 0, m_time2Minute.transform.eulerAngles.z - m_second1[m_currentTest] * 0.1f);
            // If the target seconds are lower than the start seconds, reaching them wraps the
            // second hand past 12, which costs an extra minute. Example with equal minutes, s =
            // 50, s1 = 10: the start minute hand is at -5, the target at -1 - 6 = -7. The 2-degree
            // gap equals four second tokens at 0.5 each.
            if (m_second[m_currentTest] > m_second1[m_currentTest])
            {
                m_time2Minute.transform.eulerAngles = new Vector3(0, 0, m_time2Minute.transform.eulerAngles.z - 6);
            }
        }
            
        #endregion

        // Ruler positions: in level 0 the single seconds ruler sits at y -2.5. Otherwise the
        // rulers are stacked seconds, minutes, hours from top to bottom by the block below, which
        // only runs when all three exist.
        if (m_currentLevel != 0)
        {
            m_mouseHour = Instantiate(m_MouseHourPrefab);
            m_mouseHour.transform.position = new Vector3(0.25f, -2.5f);
            m_mouseHour.transform.parent = m_parent.transform;
        }
        if (m_currentLevel != 0)
        {
            m_mouseMinute = Instantiate(m_MouseMinutePrefab);
            m_mouseMinute.transform.position = new Vector3(0.25f, -2.5f);
            m_mouseMinute.transform.SetParent(m_parent.transform);
        }
        m_mouseSecond = Instantiate(m_MouseSeconfPrefab);
        m_mouseSecond.transform.SetParent(m_parent.transform);
        m_mouseSecond.transform.position = new Vector3(0.25f, -2.5f);
        if (m_currentLevel > 0)
        {
            m_mouseSecond.transform.position = new Vector3(0.25f, -0.8f);
            m_mouseHour.transform.position = new Vector3(0.25f, -4.2f);
            m_mouseMinute.transform.position = new Vector3(0.25f, -2.5f);
        }

        // On tablets the confirm button starts disabled until a choice has been made.
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        // Each rebuild starts the round as correct; RedoCurrentTest clears this afterwards, and
        // RotationTime clears it on a mismatch.
        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-9f, -3.8f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Entry point for input events. Animation, blocking and status bar clicks are filtered out
    /// first; the rest is routed to the tablet or the desktop handlers.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        // Redo rebuilds the round but does not return, so the event still passes through the
        // checks below.
        if (sender == p_redo && eventString == "down" && m_duringAnimation == false)
        {
            RedoCurrentTest();
        }

        // Status bar buttons are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter" || eventString == "down")
                {
                    IosMouseEnter(sender);
                    
                    // The segment's parent tells which ruler was touched; the latest touch on each
                    // ruler replaces the earlier one.
                    if (m_mouseHour && sender.transform.parent == m_mouseHour.transform)
                    {
                        m_iosClickObj = sender;
                    }
                    if (m_mouseMinute && sender.transform.parent == m_mouseMinute.transform)
                    {
                        m_iosClickObj1 = sender;
                    }
                    if (m_mouseSecond && sender.transform.parent == m_mouseSecond.transform)
                    {
                        m_iosClickObj2 = sender;
                    }
                    // Confirm is offered when all three rulers have a choice, or in level 0 when
                    // any has one, since only the seconds ruler exists there.
                    if ((m_iosClickObj && m_iosClickObj1 && m_iosClickObj2) || (m_currentLevel == 0 && (m_iosClickObj || m_iosClickObj1 || m_iosClickObj2)))
                    {
                        ChangeiOSConfirmButton(true);
                    }
                }
            }

            // Confirming locks input, applies the remembered choices, then clears them so the next
            // round starts with no selection.
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                m_duringAnimation = true;
                IosMouseDown();
                m_iosClickObj = null;
                m_iosClickObj1 = null;
                m_iosClickObj2 = null;
                ChangeiOSConfirmButton(false);                    
            }
        }
        else
        {
            if (eventString == "enter")
                MouseEnter(sender);
            if (eventString == "exit")
                MouseExit(sender);
            if (eventString == "down")
                MouseDown(sender);
        }

            
        
    }

    /// <summary>
    /// Desktop hover preview: lights the frame of the hovered ruler and its segments 1 through N,
    /// where N is the hovered segment's name, and shows N in the shared tip above it. Other rulers
    /// are first reset to their plain look.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        // A destroyed tip compares as false in Unity, so after NewTest destroys m_parent a new tip
        // is instantiated here.
        if (!m_tip)
        {
            m_tip = Instantiate(m_tipPrefab);
            m_tip.transform.parent = m_parent.transform;
        }
        else
            m_tip.SetActive(true);

        if (m_mouseHour)
        {
            m_mouseHour.transform.Find("enter").gameObject.SetActive(false);
            m_mouseHour.GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (m_mouseMinute)
        {
            m_mouseMinute.transform.Find("enter").gameObject.SetActive(false);
            m_mouseMinute.GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (m_mouseSecond)
        {
            m_mouseSecond.transform.Find("enter").gameObject.SetActive(false);
            m_mouseSecond.GetComponent<SpriteRenderer>().color = Color.white;
        }

        if (m_mouseHour && sender.transform.parent == m_mouseHour.transform)
        {
            m_mouseHour.transform.Find("enter").gameObject.SetActive(true);
            m_mouseHour.GetComponent<SpriteRenderer>().color = new Color32(211, 224, 181, 255);
            // Hovering segment "0" lights no segments; the loop runs only from 1.
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_mouseHour.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(true);
            }
            m_tip.transform.Find("text").GetComponent<TextMesh>().text = sender.name;
        }
        if (m_mouseMinute && sender.transform.parent == m_mouseMinute.transform)
        {
            m_mouseMinute.transform.Find("enter").gameObject.SetActive(true);
            m_mouseMinute.GetComponent<SpriteRenderer>().color = new Color32(211, 224, 181, 255);
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_mouseMinute.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(true);
            }
            // Minutes and seconds rulers count in fives: hovering "7" shows "35".
            m_tip.transform.Find("text").GetComponent<TextMesh>().text = (int.Parse(sender.name) * 5).ToString();
        }
        if (m_mouseSecond && sender.transform.parent == m_mouseSecond.transform)
        {
            m_mouseSecond.transform.Find("enter").gameObject.SetActive(true);
            m_mouseSecond.GetComponent<SpriteRenderer>().color = new Color32(211, 224, 181, 255);
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_mouseSecond.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(true);
            }
            m_tip.transform.Find("text").GetComponent<TextMesh>().text = (int.Parse(sender.name) * 5).ToString();
        }

        // The tip floats 0.6 units above the hovered segment.
        m_tip.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + 0.6f, 0);
    }

    /// <summary>
    /// Undoes MouseEnter: resets all ruler frames, unlights the exited ruler's segments, clears and
    /// hides the tip. The hour ruler clears all twelve segments, while the minute and second rulers
    /// clear only 1..N of the exited segment.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        if (m_mouseHour)
        {
            m_mouseHour.transform.Find("enter").gameObject.SetActive(false);
            m_mouseHour.GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (m_mouseMinute)
        {
            m_mouseMinute.transform.Find("enter").gameObject.SetActive(false);
            m_mouseMinute.GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (m_mouseSecond)
        {
            m_mouseSecond.transform.Find("enter").gameObject.SetActive(false);
            m_mouseSecond.GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (m_mouseHour && sender.transform.parent == m_mouseHour.transform)
        {
            for (int i = 1; i <= 12; i++)
            {
                m_mouseHour.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(false);
            }
            m_tip.transform.Find("text").GetComponent<TextMesh>().text = "";
        }
        if (m_mouseMinute && sender.transform.parent == m_mouseMinute.transform)
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_mouseMinute.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(false);
            }
            m_tip.transform.Find("text").GetComponent<TextMesh>().text = "";
        }
        if (m_mouseSecond && sender.transform.parent == m_mouseSecond.transform)
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_mouseSecond.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(false);
            }
            m_tip.transform.Find("text").GetComponent<TextMesh>().text = "";
        }
        m_tip.SetActive(false);
    }

    /// <summary>
    /// Desktop click: turns the clicked segment's count into tokens, then consumes that ruler. The
    /// animation starts only when no ruler is left; otherwise input is unlocked again for the
    /// remaining picks.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        m_tip.SetActive(false);
        m_duringAnimation = true;
        if (m_mouseHour && sender.transform.parent == m_mouseHour.transform)
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                // Each token is a copy of the start clock's "H", "M" or "S" child, placed under
                // the lit segment it stands for. The different y offsets per ruler set how far
                // below the segment it appears.
                m_hoursIndex.Add(Instantiate(m_time1.transform.Find("H").gameObject));
                m_hoursIndex[m_hoursIndex.Count - 1].transform.position = m_mouseHour.transform.Find(i.ToString()).Find("enter").position;
                m_hoursIndex[m_hoursIndex.Count - 1].transform.position = new Vector3(m_hoursIndex[m_hoursIndex.Count - 1].transform.position.x, m_hoursIndex[m_hoursIndex.Count - 1].transform.position.y - 1.15f);
                m_hoursIndex[m_hoursIndex.Count - 1].transform.parent = m_parent.transform;
                m_hoursIndex[m_hoursIndex.Count - 1].SetActive(true);

            }
            // Clicking "0" spawns no tokens but still consumes the ruler, which leaves that hand
            // unchanged.
            Destroy(m_mouseHour);
            m_mouseHour = null;
        }

        if (m_mouseMinute && sender.transform.parent == m_mouseMinute.transform)
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_minutesIndex.Add(Instantiate(m_time1.transform.Find("M").gameObject));
                m_minutesIndex[m_minutesIndex.Count - 1].transform.position = m_mouseMinute.transform.Find(i.ToString()).Find("enter").position;
                m_minutesIndex[m_minutesIndex.Count - 1].transform.position = new Vector3(m_minutesIndex[m_minutesIndex.Count - 1].transform.position.x, m_minutesIndex[m_minutesIndex.Count - 1].transform.position.y - 1.55f);
                m_minutesIndex[m_minutesIndex.Count - 1].transform.parent = m_parent.transform;
                m_minutesIndex[m_minutesIndex.Count - 1].SetActive(true);
            }
            Destroy(m_mouseMinute);
            m_mouseMinute = null;
        }

        if (m_mouseSecond && sender.transform.parent == m_mouseSecond.transform)
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_secondIndex.Add(Instantiate(m_time1.transform.Find("S").gameObject));
                m_secondIndex[m_secondIndex.Count - 1].transform.position = m_mouseSecond.transform.Find(i.ToString()).Find("enter").position;
                m_secondIndex[m_secondIndex.Count - 1].transform.position = new Vector3(m_secondIndex[m_secondIndex.Count - 1].transform.position.x, m_secondIndex[m_secondIndex.Count - 1].transform.position.y - 1.95f);
                m_secondIndex[m_secondIndex.Count - 1].transform.parent = m_parent.transform;
                m_secondIndex[m_secondIndex.Count - 1].SetActive(true);
            }
            Destroy(m_mouseSecond);
            m_mouseSecond = null;
        }
        // Any ruler still present means the player has more to pick, so the lock set above is
        // released.
        if (m_mouseHour)
        {
            m_duringAnimation = false;
        }
        if (m_mouseMinute) 
        {
            m_duringAnimation = false;
        }
        if (m_mouseSecond) 
        {
            m_duringAnimation = false;
        }
        if (m_duringAnimation)
        {
            StartCoroutine(RotationTime());  
        }
    }

    /// <summary>
    /// Rebuilds the current round from scratch. Destroying m_parent removes clocks, rulers, tokens
    /// and tips together. The token lists are cleared because they would otherwise hold destroyed
    /// objects and add turns in RotationTime.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        m_hoursIndex.Clear();
        m_minutesIndex.Clear();
        m_secondIndex.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the current round; the confirm button is disabled first because BuildSectionUI only
    /// resets it on tablets at build time.
    /// </summary>
    void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        NewTest();        
        // A redo counts the round as failed, so Finish will not advance the test count. It is
        // set after NewTest, because BuildSectionUI resets the flag.
        m_currentTestIsCorrect = false;
    }

    /// <summary>
    /// Scores the round. On success m_currentTest advances and the bar fills to m_currentTest /
    /// m_maxTest, for example 3 / 7 ≈ 0.43 after the third correct round. On failure m_currentTest
    /// stays, so the same round's times are used again.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float statusBarPercent = ((float)m_currentTest / (float)(m_maxTest));
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(statusBarPercent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Animates the player's picks in order: hours, then minutes, then seconds. Afterwards it
    /// slides the start clock onto the target clock, compares each hand and calls Finish.
    /// </summary>
    IEnumerator RotationTime()
    {
        
        yield return new WaitForSeconds(0.5f);
        if (m_hoursIndex.Count > 0)
        {
            for (int i = 0; i < m_hoursIndex.Count; i++)
            {
                iTween.MoveTo(m_hoursIndex[i], iTween.Hash("position", m_time1.transform.position, "easeType", "linear", "time", 0.5f));
                // Tokens fan out around the clock centre: token i lands at hand angle - 15 - 30i,
                // the middle of the i-th 30-degree sector the hand is about to sweep.
                iTween.RotateTo(m_hoursIndex[i], iTween.Hash("z", m_time1Hour.transform.eulerAngles.z - 15 - i * 30, "easeType", "linear", "time", 0.5f));

            }

            // Waits past the 0.5 second fly-in before turning the hand.
            yield return new WaitForSeconds(0.6f);
            for (int i = 0; i < m_hoursIndex.Count; i++)
            {
                // eulerAngles is read again on every step, and the 0.275 second wait outlasts the
                // 0.25 second tween. Each turn therefore starts where the last one ended and the
                // 30-degree steps add up: three tokens move the hand 90 degrees.
                iTween.RotateTo(m_time1Hour, iTween.Hash("z", m_time1Hour.transform.eulerAngles.z - 30, "easeType", "linear", "time", 0.25f));
                yield return new WaitForSeconds(0.275f);
                m_hoursIndex[i].SetActive(false);
            }

            m_time1Hour.transform.Find("enter").gameObject.SetActive(true);
        }
        else if (m_time1Hour)
        {
            m_time1Hour.transform.Find("enter").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }


        if (m_minutesIndex.Count > 0)
        {
            for (int i = 0; i < m_minutesIndex.Count; i++)
            {
                iTween.MoveTo(m_minutesIndex[i], iTween.Hash("position", m_time1.transform.position, "easeType", "linear", "time", 0.5f));
                iTween.RotateTo(m_minutesIndex[i], iTween.Hash("z", m_time1Minute.transform.eulerAngles.z - 15 - i * 30 , "easeType", "linear", "time", 0.5f));
            }

            yield return new WaitForSeconds(0.6f);
            for (int i = 0; i < m_minutesIndex.Count; i++)
            {
                // Each minute token is 5 minutes: 30 degrees on the minute hand and 5 × 0.5 = 2.5
                // degrees on the hour hand, so twelve tokens move the hour hand one full hour.
                iTween.RotateTo(m_time1Minute, iTween.Hash("z", m_time1Minute.transform.eulerAngles.z - 30, "easeType", "linear", "time", 0.25f));
                if (m_time1Hour)
                    iTween.RotateTo(m_time1Hour, iTween.Hash("z", m_time1Hour.transform.eulerAngles.z - 2.5f, "easeType", "linear", "time", 0.25f));
                yield return new WaitForSeconds(0.275f);
                m_minutesIndex[i].SetActive(false);
            }

            m_time1Minute.transform.Find("enter").gameObject.SetActive(true);
        }
        else if (m_time1Minute)
        {
            m_time1Minute.transform.Find("enter").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }


        if (m_secondIndex.Count > 0)
        {
            for (int i = 0; i < m_secondIndex.Count; i++)
            {
                iTween.MoveTo(m_secondIndex[i], iTween.Hash("position", m_time1.transform.position, "easeType", "linear", "time", 0.5f));
                iTween.RotateTo(m_secondIndex[i], iTween.Hash("z", m_time1Second.transform.eulerAngles.z - 15 - i * 30 , "easeType", "linear", "time", 0.5f));
            }

            yield return new WaitForSeconds(0.6f);
            for (int i = 0; i < m_secondIndex.Count; i++)
            {
                iTween.RotateTo(m_time1Second, iTween.Hash("z", m_time1Second.transform.eulerAngles.z - 30, "easeType", "linear", "time", 0.25f));
                // Each second token is 5 seconds: 30 degrees on the second hand and 5 × 0.1 = 0.5
                // degrees on the minute hand, matching the per-second rate used in BuildSectionUI.
                if (m_time1Minute)
                    iTween.RotateTo(m_time1Minute, iTween.Hash("z", m_time1Minute.transform.eulerAngles.z - 0.5f, "easeType", "linear", "time", 0.25f));
                yield return new WaitForSeconds(0.275f);
                m_secondIndex[i].SetActive(false);
            }

            m_time1Second.transform.Find("enter").gameObject.SetActive(true);
        }
        else if (m_time1Second)
        {
            m_time1Second.transform.Find("enter").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
            


        yield return new WaitForSeconds(0.5f);
        // Slides the start clock onto the target clock over one second, so its hands lie over the
        // target's hands before the check.
        iTween.MoveTo(m_time1, iTween.Hash("position", m_time2.transform.position, "easeType", "linear", "time", 1f));

        yield return new WaitForSeconds(1.5f);
        m_time1.transform.Find("enter").gameObject.SetActive(false);
        // Holds the x position, minus 0.5, of the last mismatched hand; checks run hour, minute,
        // second, so a later mismatch overwrites an earlier one.
        float MindX = 0;
        if (m_time1Hour)
        {

            // eulerAngles returns z normalised to 0–360, so hands are compared by the shortest angle between them.
            // Any gap over one degree marks the round as wrong.
            if (Mathf.Abs(Mathf.DeltaAngle(m_time1Hour.transform.eulerAngles.z, m_time2Hour.transform.eulerAngles.z)) > 1)
            {
                m_currentTestIsCorrect = false;
                MindX = m_time1Hour.transform.position.x - 0.5f;
                // A wrong hand drops to y -4.5 and lies flat, showing the player which hand
                // missed; a matching hand is destroyed so only misses remain visible.
                iTween.MoveTo(m_time1Hour, iTween.Hash("y", -4.5f, "easeType", "linear", "time", 0.5f));
                iTween.RotateTo(m_time1Hour, iTween.Hash("z", -90, "easeType", "linear", "time", 0.5f));
            }
            else
            {
                Destroy(m_time1Hour);
            }
        }

        if (m_time1Minute)
        {
            // Same shortest-angle test as the hour hand, with the same one-degree tolerance.
            if (Mathf.Abs(Mathf.DeltaAngle(m_time1Minute.transform.eulerAngles.z, m_time2Minute.transform.eulerAngles.z)) > 1)
            {
                m_currentTestIsCorrect = false;
                MindX = m_time1Minute.transform.position.x - 0.5f;
                iTween.MoveTo(m_time1Minute, iTween.Hash("y", -4.5f, "easeType", "linear", "time", 0.5f));
                iTween.RotateTo(m_time1Minute, iTween.Hash("z", -90, "easeType", "linear", "time", 0.5f));
            }
            else
            {
                Destroy(m_time1Minute);
            }
        }

        if (m_time1Second)
        {
            if (Mathf.Abs(Mathf.DeltaAngle(m_time1Second.transform.eulerAngles.z, m_time2Second.transform.eulerAngles.z)) > 1)
            {
                m_currentTestIsCorrect = false;
                MindX = m_time1Second.transform.position.x - 0.5f;
                iTween.MoveTo(m_time1Second, iTween.Hash("y", -4.5f, "easeType", "linear", "time", 0.5f));
                iTween.RotateTo(m_time1Second, iTween.Hash("z", -90, "easeType", "linear", "time", 0.5f));
            }
            else
            {
                Destroy(m_time1Second);
            }

        }

        // The beacon is moved only on failure, to the x of the last wrong hand; the +0.5 undoes
        // the offset stored in MindX.
        if (!m_currentTestIsCorrect)
            p_beaconMiddle.transform.position = new Vector3(MindX + 0.5f, 0f, 0f);
        // Gives the drop animation its 0.5 seconds to finish before scoring.
        yield return new WaitForSeconds(0.5f);
        Finish();

    }

    /// <summary>
    /// Tablet selection preview: clears the touched ruler's segments, then lights 1..N and shows
    /// the value in that ruler's own tip. A newer touch on the same ruler replaces the earlier one,
    /// and choices on different rulers stay shown side by side.
    /// </summary>
    void IosMouseEnter(GameObject sender)
    {
        if (m_mouseHour && sender.transform.parent == m_mouseHour.transform)
        {
            for (int i = 1; i <= 12; i++)
            {
                m_mouseHour.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(false);
            }
            if (!m_tip)
            {
                m_tip = Instantiate(m_tipPrefab);
                m_tip.transform.parent = m_parent.transform;
            }
            else
                m_tip.SetActive(true);
            m_mouseHour.transform.Find("enter").gameObject.SetActive(true);
            m_mouseHour.GetComponent<SpriteRenderer>().color = new Color32(211, 224, 181, 255);
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_mouseHour.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(true);
            }
            m_tip.transform.Find("text").GetComponent<TextMesh>().text = sender.name;
            m_tip.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + 0.6f, 0);
        }
        if (m_mouseMinute && sender.transform.parent == m_mouseMinute.transform)
        {
            for (int i = 1; i <= 12; i++)
            {
                m_mouseMinute.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(false);
            }

            if (!m_tip1)
            {
                m_tip1 = Instantiate(m_tipPrefab);
                m_tip1.transform.parent = m_parent.transform;
            }
            else
                m_tip1.SetActive(true);
            m_mouseMinute.transform.Find("enter").gameObject.SetActive(true);
            m_mouseMinute.GetComponent<SpriteRenderer>().color = new Color32(211, 224, 181, 255);
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_mouseMinute.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(true);
            }
            m_tip1.transform.Find("text").GetComponent<TextMesh>().text = (int.Parse(sender.name) * 5).ToString();
            m_tip1.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + 0.6f, 0);
        }
        if (m_mouseSecond && sender.transform.parent == m_mouseSecond.transform)
        {
            for (int i = 1; i <= 12; i++)
            {
                m_mouseSecond.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(false);
            }
            if (!m_tip2)
            {
                m_tip2 = Instantiate(m_tipPrefab);
                m_tip2.transform.parent = m_parent.transform;
            }
            else
                m_tip2.SetActive(true);
            m_mouseSecond.transform.Find("enter").gameObject.SetActive(true);
            m_mouseSecond.GetComponent<SpriteRenderer>().color = new Color32(211, 224, 181, 255);
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                m_mouseSecond.transform.Find(i.ToString()).Find("enter").gameObject.SetActive(true);
            }
            m_tip2.transform.Find("text").GetComponent<TextMesh>().text = (int.Parse(sender.name) * 5).ToString();
            m_tip2.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + 0.6f, 0);
        }
    }

    /// <summary>
    /// Tablet version of MouseDown, driven by the remembered segments instead of the event sender.
    /// It runs only after confirm, whose enabling rule ensures every existing ruler has a
    /// remembered segment. In level 0 the null hour and minute rulers short-circuit the checks
    /// before their empty selections are touched.
    /// </summary>
    void IosMouseDown()
    {
        m_duringAnimation = true;
        if (m_mouseHour && m_iosClickObj.transform.parent == m_mouseHour.transform)
        {
            for (int i = 1; i <= int.Parse(m_iosClickObj.name); i++)
            {
                m_hoursIndex.Add(Instantiate(m_time1.transform.Find("H").gameObject));
                m_hoursIndex[m_hoursIndex.Count - 1].transform.position = m_mouseHour.transform.Find(i.ToString()).Find("enter").position;
                m_hoursIndex[m_hoursIndex.Count - 1].transform.position = new Vector3(m_hoursIndex[m_hoursIndex.Count - 1].transform.position.x, m_hoursIndex[m_hoursIndex.Count - 1].transform.position.y - 1.15f);
                m_hoursIndex[m_hoursIndex.Count - 1].transform.parent = m_parent.transform;
                m_hoursIndex[m_hoursIndex.Count - 1].SetActive(true);

            }
            // Each ruler's own tip is hidden along with the ruler it belongs to.
            m_tip.SetActive(false);
            Destroy(m_mouseHour);
            m_mouseHour = null;
        }

        if (m_mouseMinute && m_iosClickObj1.transform.parent == m_mouseMinute.transform)
        {
            for (int i = 1; i <= int.Parse(m_iosClickObj1.name); i++)
            {
                m_minutesIndex.Add(Instantiate(m_time1.transform.Find("M").gameObject));
                m_minutesIndex[m_minutesIndex.Count - 1].transform.position = m_mouseMinute.transform.Find(i.ToString()).Find("enter").position;
                m_minutesIndex[m_minutesIndex.Count - 1].transform.position = new Vector3(m_minutesIndex[m_minutesIndex.Count - 1].transform.position.x, m_minutesIndex[m_minutesIndex.Count - 1].transform.position.y - 1.55f);
                m_minutesIndex[m_minutesIndex.Count - 1].transform.parent = m_parent.transform;
                m_minutesIndex[m_minutesIndex.Count - 1].SetActive(true);
            }
            m_tip1.SetActive(false);
            Destroy(m_mouseMinute);
            m_mouseMinute = null;
        }

        if (m_mouseSecond && m_iosClickObj2.transform.parent == m_mouseSecond.transform)
        {
            for (int i = 1; i <= int.Parse(m_iosClickObj2.name); i++)
            {
                m_secondIndex.Add(Instantiate(m_time1.transform.Find("S").gameObject));
                m_secondIndex[m_secondIndex.Count - 1].transform.position = m_mouseSecond.transform.Find(i.ToString()).Find("enter").position;
                m_secondIndex[m_secondIndex.Count - 1].transform.position = new Vector3(m_secondIndex[m_secondIndex.Count - 1].transform.position.x, m_secondIndex[m_secondIndex.Count - 1].transform.position.y - 1.95f);
                m_secondIndex[m_secondIndex.Count - 1].transform.parent = m_parent.transform;
                m_secondIndex[m_secondIndex.Count - 1].SetActive(true);
            }
             m_tip2.SetActive(false);
             Destroy(m_mouseSecond);
             m_mouseSecond = null;
        }
        // After a tablet confirm every ruler has been consumed in the blocks above, so the lock
        // normally stays set and the animation starts.
        if (m_mouseHour)
        {
            m_duringAnimation = false;
        }
        if (m_mouseMinute)
        {
            m_duringAnimation = false;
        }
        if (m_mouseSecond)
        {
            m_duringAnimation = false;
        }
        if (m_duringAnimation)
        {
            StartCoroutine(RotationTime());
        }
    }
}
