/*
 * Runs a clock-reading exercise: Start builds seven random times whose minute step depends on the
 * level, and each time is shown on an analog clock. The player picks an hour label and then a
 * minute label. MouseActions sends mouse events to MouseEnter, MouseExit and MouseDown, and the
 * clicks counter tracks whether the hour or the minute is being picked. The second pick starts
 * tweens that end in SetTime; its MoveTime coroutine lays copies of the chosen hands over the
 * clock, flags wrong ones and calls Finish. Per-test objects share one parent so NewTest can
 * discard them together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TellingTimeManager : SectionManager {

    /// <summary>
    /// Per-test parent for the buttons, the line, the answer label and the cloned hands; NewTest
    /// destroys it, which removes all of them at once.
    /// </summary>
    private GameObject m_paret;

    // WalkingPath
    private GameObject m_walkingPathPrefab;
    /// <summary>
    /// Created once and kept across tests, because it is not parented to m_paret.
    /// </summary>
    private GameObject m_walkingPath;

    // Clock
    private GameObject m_TimePerfab;
    /// <summary>
    /// The question clock; it is reused across tests and only its hand rotations change per test.
    /// </summary>
    private GameObject m_time;

    //bk
    private GameObject m_BK;


    //button
    private List<GameObject> m_leftButton = new List<GameObject>();
    /// <summary>
    /// Index 0 holds the header label and indexes 1 to 6 hold the choices; after a pick, each list
    /// shrinks to just the header and the chosen button.
    /// </summary>
    private List<GameObject> m_rButton = new List<GameObject>();
    private GameObject m_buttonPrefab;

    //line
    private GameObject m_line;
    /// <summary>
    /// Prefab of the connector drawn from the chosen hour to the hovered minute; its sprite width
    /// is used to turn a distance into an X scale.
    /// </summary>
    private GameObject m_linePrefab;

    private GameObject m_hours;
    /// <summary>
    /// Clones of the clock hands that show the player's answer before it is compared with the real
    /// time.
    /// </summary>
    private GameObject m_minutes;

    // Confirm Button (for ipad)
    private GameObject m_iosClickObj;

    // Test data
    private int m_currentTest;
    /// <summary>
    /// Number of times generated per session; m_currentTest indexes hour and minute and must stay
    /// below this.
    /// </summary>
    private int m_maxTest = 7;

    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set on the second pick and cleared by NewTest; while it is true, MouseActions ignores all
    /// input.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel; // Hours / 30 / 10 / 5
    private int[] hour;
    /// <summary>
    /// Parallel arrays of the answers, indexed by m_currentTest.
    /// </summary>
    private int[] minute;

    /// <summary>
    /// Selection stage: 0 means nothing is picked and 1 means an hour is picked; it returns to 0 on
    /// the second pick.
    /// </summary>
    private int clicks;
    private int clicksNum2,clicksNum1;


	// Use this for initialization
	void Start () {

        // Order matters: the prefabs and the times must exist before BuildSectionUI reads
        // minute[0] and instantiates buttons.
        BuildCommonUI();

        LoadAssetBundle();
        
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();

    }

    protected override void LoadAssetBundle()
    {
        // Load Font

        Font chineseFont = ResourceManager.Instance.defaultChineseFont;

        // walkingPath
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");
        // Clock
        m_TimePerfab = p_assetBundle.LoadAsset<GameObject>("Section1_SC");
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BGx1");

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");

        // Load & Setup common items
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
        // The prefab itself is changed, so every button instantiated later inherits the font and
        // its material.
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_line");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTestIsCorrect = true;
       
        hour = new int[m_maxTest];
        minute = new int[m_maxTest];

        // Each minute is rounded down to the level's step by integer division; for example, a
        // random 47 becomes 0 at level 0, 30 at level 1, 40 at level 2 and 45 at any higher level.
        for(int i=0;i<m_maxTest;i++)
        {
            hour[i] = Random.Range(1,13);
            if (hour[i] == 13)
            {
                hour[i] = 12;
            }
            minute[i] = Random.Range(0, 60);
            if (m_currentLevel == 0)
            {

                minute[i] = 0;
            }
            else if(m_currentLevel == 1)
            {
                minute[i] = (minute[i] / 30) * 30;
            }
            else if(m_currentLevel == 2)
            {
                minute[i] = (minute[i] / 10) * 10;
            }
            else{
                minute[i] = (minute[i] / 5) * 5;
            }
            // If a time matches the previous one, i-- makes the loop regenerate that slot; only
            // adjacent times are compared, so a time can still repeat further apart.
            if (i > 0 && hour[i]==hour[i-1] && minute[i]==minute[i-1])   
            {
                i--;
            }
        }
        //BK
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
                
    }


	/// <summary>
	/// Builds one test: it aims the clock hands at the current answer, lays out seven rows of hour
	/// and minute labels under a fresh m_paret, and resets the pick state.
	/// </summary>
	protected override void BuildSectionUI()
	{
        ChangeiOSConfirmButton(false);

        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.position = new Vector3(0, -5.5f, 0);
        }

        clicks = 0;
        m_currentTestIsCorrect = true;

        m_paret = new GameObject("parent");

        if(!m_time)
        {
            m_time = Instantiate(m_TimePerfab);
            m_time.transform.position = new Vector3(-4, 1);
            m_time.transform.Find("hours").localScale = new Vector3(1, 1, 1);
            m_time.transform.Find("hours").Find("tip").gameObject.SetActive(false);
            m_time.transform.Find("minutes").localScale = new Vector3(1, 1, 1);
            m_time.transform.Find("minutes").Find("tip").gameObject.SetActive(false);
        }
        // Hands turn clockwise by negative Z. The minute hand moves 6 degrees per minute; the hour
        // hand moves 30 degrees per hour plus 0.5 per minute. At 3:30 that gives 180 for the
        // minute hand and 255 for the hour hand.
        m_time.transform.Find("minutes").localEulerAngles = new Vector3(0, 0, 360 - minute[m_currentTest] * 6);
        m_time.transform.Find("hours").localEulerAngles = new Vector3(0, 0, 360 - hour[m_currentTest] * 30 - (minute[m_currentTest])*0.5f);
        // Seven rows: a header and six choices, stacked 1.25 units apart from y 4.5 down to y -3.
        // This count is a literal and is not tied to m_maxTest.
        for(int i=0;i<7;i++)   
        {
            if(i==0)
            {
                // Headers are copies of the prefab's text child only and get no collider or
                // OnMouseAction, so they are not clickable.
                m_leftButton.Add(Instantiate(m_buttonPrefab.transform.Find("text").gameObject));
                m_leftButton[i].transform.position = new Vector3(1, 4.5f);
                m_leftButton[i].GetComponent<TextMesh>().text = "小时";
                m_leftButton[i].transform.SetParent(m_paret.transform);


                m_rButton.Add(Instantiate(m_buttonPrefab.transform.Find("text").gameObject));
                m_rButton[i].transform.position = new Vector3(5, 4.5f);
                m_rButton[i].GetComponent<TextMesh>().text = "分钟";
                m_rButton[i].transform.SetParent(m_paret.transform);
            }

            else
            {
                m_leftButton.Add(Instantiate(m_buttonPrefab));
                m_leftButton[i].transform.position = new Vector3(1, m_leftButton[i - 1].transform.position.y - 1.25f);
                m_leftButton[i].transform.SetParent(m_paret.transform);
                // The six hour choices always cover the answer's half of the dial: hour 9 gives 7
                // to 12, and hour 4 gives 1 to 6.
                if(hour[m_currentTest]>6)
                {
                    m_leftButton[i].transform.Find("text").GetComponent<TextMesh>().text = (i + 6).ToString();
                    m_leftButton[i].name = (i + 6).ToString();
                }
                else
                {
                    m_leftButton[i].transform.Find("text").GetComponent<TextMesh>().text = i.ToString();
                    m_leftButton[i].name = i.ToString();
                }
                
                // Only hour buttons are clickable at first; minute buttons get their collider and
                // handler in MouseDown after an hour is picked.
                m_leftButton[i].AddComponent<BoxCollider2D>();
                m_leftButton[i].AddComponent<OnMouseAction>();


                m_rButton.Add(Instantiate(m_buttonPrefab));
                m_rButton[i].transform.position = new Vector3(5, m_rButton[i - 1].transform.position.y - 1.25f);
                m_rButton[i].transform.SetParent(m_paret.transform);
                // Levels 0 and 1 show 0 to 50 in steps of 10, which covers the answers 0 and 30.
                // Each name holds the bare number, which SetTime later parses.
                if (m_currentLevel < 2)
                {
                    m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i - 1) * 10 < 9 ? "0" : string.Empty) + ((i - 1) * 10).ToString();
                    m_rButton[i].name = ((i-1) * 10).ToString();
                }
                else 
                {
                    // For five-minute levels, the window slides so it contains the answer: 40
                    // falls in the 25 to 50 set, and 55 falls in the 30 to 55 set. The "0" prefix
                    // turns 0 into "00" and 5 into "05".
                    if (minute[m_currentTest] <= 25)
                    {
                        m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i - 1) * 5 < 9 ? "0" : string.Empty) + ((i - 1) * 5).ToString();
                        m_rButton[i].name = ((i - 1) * 5).ToString();
                    }
                    else if (minute[m_currentTest] <= 50)
                    {
                        m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i + 4) * 5 < 9 ? "0" : string.Empty) + ((i + 4) * 5).ToString();
                        m_rButton[i].name = ((i + 4) * 5).ToString();
                    }
                    else
                    {
                        m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i + 5) * 5 < 9 ? "0" : string.Empty) + ((i + 5) * 5).ToString();
                        m_rButton[i].name = ((i + 5) * 5).ToString();
                    }
                }
            }
        }
        p_player.transform.position = new Vector3(-9, -4, 0);
    }

    /// <summary>
    /// Filters input before acting on it. Input is ignored during the answer animation or while the
    /// base class has blocked it. Redo is handled on press, and status-bar objects are left to the
    /// base class.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }
        // check if it's in statusbar
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Handle ipad and window
        if (ResourceManager.Instance.isTablet)
        {

            // On tablets, a press only highlights and remembers the object, and a drag off it
            // cancels. The release then commits by calling MouseDown on the remembered object,
            // wherever the finger ends.
            if (sender != p_iOSConfirmButton)
            {
             // iOS UI button
                if (eventString == "down")
                {
                    // Set the original button to initial state
                    if (m_iosClickObj)
                    {
                        this.MouseExit(m_iosClickObj);
                    }
                    this.MouseEnter(sender);
                    m_iosClickObj = sender;
                }
                if (eventString == "exit" && m_iosClickObj == sender)
                {
                    this.MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                if (eventString == "up" && m_iosClickObj)
                {
                    this.MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }                              
            }
        }
        else
        {
            if (eventString == "enter")
            {
                this.MouseEnter(sender);
            }
            if (eventString == "exit")
            {
                this.MouseExit(sender);
            }
            if (eventString == "down")
            {
                this.MouseDown(sender);
            }
        }      
    }

    /// <summary>
    /// Besides the hover highlight, once an hour is picked the line follows the hovered object. The
    /// line is rotated toward it using atan2 of the normalised offset and stretched to the
    /// distance.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
        if (clicks == 1)
        {
            Vector3 diff = sender.transform.position - m_line.transform.position;
            diff.Normalize();

            float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            m_line.transform.rotation = Quaternion.Euler(0f, 0f, rot_z);

            float distance = Vector3.Distance(m_line.transform.position, sender.transform.position);
            // The X scale is the distance divided by the line sprite's width, so the line's length
            // matches the gap exactly.
            m_line.transform.localScale = new Vector3(Mathf.Abs(distance) / m_linePrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.x, 1, 1);
        }
    }

    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    /// <summary>
    /// The first call handles the hour pick and the second handles the minute pick. Which one runs
    /// depends only on the clicks counter.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        clicks++;
        
        if (clicks == 1)
        {
            int num = 1;
            m_line = Instantiate(m_linePrefab);
            m_line.transform.position = sender.transform.position;
            m_line.transform.SetParent(m_paret.transform);
            // The sender's row index must be found before the removal loop below, because removal
            // shifts the left list's indexes.
            for (int i = 1; i < m_rButton.Count; i++)
            {
                m_rButton[i].AddComponent<BoxCollider2D>();
                m_rButton[i].AddComponent<OnMouseAction>();
                if (m_leftButton[i] == sender)
                    num = i;
            }
            for (int i = 1; i < m_leftButton.Count; i++)
            {
                Destroy(m_leftButton[i].GetComponent<BoxCollider2D>());
                Destroy(m_leftButton[i].GetComponent<OnMouseAction>());
                if (m_leftButton[i] != sender)
                {
                    Destroy(m_leftButton[i]);
                    // Removing an element shifts later ones down, so i-- rechecks the same index;
                    // the loop leaves [header, chosen hour].
                    m_leftButton.Remove(m_leftButton[i]);
                    i--;
                }
            }
            // The line first points at the minute on the chosen hour's row, which lies straight
            // across, so the angle is 0 and the length is 4 units.
            Vector3 diff = m_rButton[num].transform.position - m_line.transform.position;
            diff.Normalize();

            float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            m_line.transform.rotation = Quaternion.Euler(0f, 0f, rot_z);

            float distance = Vector3.Distance(m_line.transform.position, m_rButton[num].transform.position);
            m_line.transform.localScale = new Vector3(Mathf.Abs(distance) / m_line.GetComponent<Renderer>().bounds.size.x, 1, 1);
        }
        if (clicks == 2)
        {
            clicks = 0;
            m_duringAnimation = true;            
            // Strips every minute button of its input and destroys the unpicked ones, leaving
            // [header, chosen minute] for SetTime.
            for (int i = 1; i < m_rButton.Count; i++)
            {
                Destroy(m_rButton[i].GetComponent<BoxCollider2D>());
                Destroy(m_rButton[i].GetComponent<OnMouseAction>());
                if (m_rButton[i] != sender)
                {
                    Destroy(m_rButton[i]);
                    m_rButton.Remove(m_rButton[i]);
                    i--;
                }
            }
            // The chosen pair and the line slide to the first row (y 3.25), and the line is
            // straightened and shortened over 0.5 seconds.
            iTween.MoveTo(m_leftButton[1], iTween.Hash("y", m_leftButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_rButton[1], iTween.Hash("y", m_rButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_line, iTween.Hash("y", m_leftButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(m_line, iTween.Hash("x", 1.35f, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_line, iTween.Hash("z", 0, "easeType", "linear", "time", 0.5f));
            // This tween has only a duration and a callback, and it serves to call SetTime once a
            // second has passed.
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f, "oncomplete", "SetTime", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Destroying m_paret removes the old buttons, but the lists still hold their references, so
    /// they are cleared before BuildSectionUI adds new rows.
    /// </summary>
    protected override void NewTest()
	{
        Destroy(m_paret);
        m_leftButton.Clear();
        m_rButton.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
	}

    private void RedoCurrentTest()
    {
        // Reset answer-checking variables and regenerate test
        // Marks the test as failed after rebuilding it (BuildSectionUI resets the flag), so that
        // Finish treats a redone test as not correct.
        NewTest();
        m_currentTestIsCorrect = false;
    }

    /// <summary>
    /// m_currentTest advances only on a correct answer, so after a failure, hour and minute are
    /// still read at the same index. The progress value is a fraction; for example, after the third
    /// correct test it is 3/7, about 0.43.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float audio = ((float)m_currentTest / m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(audio);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }


    private void SetTime()
    {
        // Clones the header text object and sets it to the picked time, such as "9 : 05"; the zero
        // is added because the minute button's name holds the bare number.
        GameObject clock = Instantiate(m_leftButton[0]);
        clock.GetComponent<TextMesh>().text = m_leftButton[1].name + " : " + (m_rButton[1].name.Length < 2 ? "0" : string.Empty) + m_rButton[1].name;
        clock.transform.SetParent(m_paret.transform);
        clock.transform.position = new Vector3(3, 3.25f);
        int H = int.Parse(m_leftButton[1].name);
        int M = int.Parse(m_rButton[1].name);

        m_hours = Instantiate(m_time.transform.Find("hours").gameObject);
        m_hours.transform.SetParent(m_paret.transform);
        m_hours.transform.position = new Vector3(3, 1.25f);
        // Uses the same angle formula as the question clock, so a correct answer lines up exactly
        // with the clock's own hands once moved there.
        m_hours.transform.eulerAngles = new Vector3(0, 0, 360 - H * 30 - M * 0.5f);

        m_minutes = Instantiate(m_time.transform.Find("minutes").gameObject);
        m_minutes.transform.SetParent(m_paret.transform);
        m_minutes.transform.position = new Vector3(3, 1.25f);
        m_minutes.transform.eulerAngles = new Vector3(0, 0, 360 - M * 6);

        // Hides the used labels and the line so only the time label and the hand copies remain.
        m_leftButton[0].SetActive(false);
        m_leftButton[1].SetActive(false);
        m_rButton[0].SetActive(false);
        m_rButton[1].SetActive(false);
        m_line.SetActive(false);

        StartCoroutine(MoveTime(H, M));
    }

    IEnumerator MoveTime(int H, int M)
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(m_hours, iTween.Hash("x", m_time.transform.position.x, "y", m_time.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.MoveTo(m_minutes, iTween.Hash("x", m_time.transform.position.x, "y", m_time.transform.position.y, "easeType", "linear", "time", 1f));
        // Waits slightly longer than the one-second move so the hands have arrived before they are
        // judged.
        yield return new WaitForSeconds(1.1f);
        // The hour and the minute are judged separately: only a mismatched hand turns red and
        // drops away, and either mismatch makes the whole test fail.
        if (H != hour[m_currentTest] || M != minute[m_currentTest])
        {
            m_currentTestIsCorrect = false;
            if (H != hour[m_currentTest])
                m_hours.GetComponent<SpriteRenderer>().color = Color.red;
            if (M != minute[m_currentTest])
            {
                m_minutes.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.5f);
            p_beaconMiddle.transform.position = new Vector3(m_hours.transform.position.x - 0.5f, 0, 0);
            if (H != hour[m_currentTest])
            {
                iTween.MoveTo(m_hours, iTween.Hash("y",-5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_hours, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
            }           
            if (M != minute[m_currentTest])
            {
                iTween.MoveTo(m_minutes, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_minutes, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));

            }
        }
        // A wrong answer waits one more second so the falling hands finish before Finish updates
        // the player and the status bar.
        if (m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            yield return new WaitForSeconds(1);
            Finish();
        }
    }
}
