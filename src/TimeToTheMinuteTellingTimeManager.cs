/*
 * Runs a clock-reading exercise: a clock face shows a random time and the player links one hour
 * button to one minute button, after which copies of the hands built from that choice fly onto the
 * clock and are checked. Start loads assets, pre-generates seven distinct consecutive times whose
 * minute precision depends on the level, and lays out the first test. Input arrives through
 * MouseActions, which maps tablet and desktop events onto MouseEnter, MouseExit and MouseDown.
 * MouseDown's two clicks drive a chain of SetTime, MoveTime and Finish. Per-test objects hang
 * under one parent that NewTest destroys and rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeToTheMinuteTellingTimeManager : SectionManager {
    /// <summary>
    /// Index 0 holds the header label and indices 1..6 the choices; after a click only the header
    /// and the chosen button stay, so index 1 is the answer.
    /// </summary>
    List<GameObject> m_leftButton = new List<GameObject>();
    /// <summary>
    /// Same layout as m_leftButton, for the minute column.
    /// </summary>
    List<GameObject> m_rButton = new List<GameObject>();
    /// <summary>
    /// Parent of every object made for one test (buttons, line, answer text, hand copies);
    /// destroying it in NewTest clears the whole test at once.
    /// </summary>
    GameObject m_paret;


    /// <summary>
    /// Created once in BuildSectionUI and not parented under m_paret, so it survives NewTest, like
    /// m_time.
    /// </summary>
    GameObject m_walkingPath;
    GameObject m_time;
    /// <summary>
    /// Connector drawn from the chosen hour button toward a minute button; exists only after the
    /// first click.
    /// </summary>
    GameObject m_line;
    GameObject m_walkingPathPrefab;
    GameObject m_TimePerfab;
    GameObject m_BK;
    GameObject m_buttonPrefab;
    GameObject m_linePrefab;

    GameObject m_hours;
    GameObject m_minutes;

    /// <summary>
    /// On tablets, the button pressed but not yet released; it is committed on "up" and cleared on
    /// "exit".
    /// </summary>
    GameObject m_iosClickObj;

    // Game Variable
    int m_maxTest = 7;
    /// <summary>
    /// Index into hour and minute; it advances only when Finish sees a correct answer.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// True from the second click until NewTest, so input is ignored while the answer animates.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Target hours (1..12) and minutes per test, filled once in InitGameVariables.
    /// </summary>
    int[] hour;
    int[] minute;
    /// <summary>
    /// Counts clicks in the current pair: 1 after choosing an hour, reset to 0 once a minute is
    /// chosen.
    /// </summary>
    int clicks;
    int clicksNum2;
    int clicksNum1;

    // < Mono Methods > --------------------------------------------------
    void Start()
    {
        // Order matters: InitGameVariables reads m_BK loaded by LoadAssetBundle, and
        // BuildSectionUI reads the hour and minute arrays made by InitGameVariables.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        this.m_currentTest = 0;
        BuildSectionUI();
    }

    protected override void LoadAssetBundle()
    {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;

        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");
        m_TimePerfab = p_assetBundle.LoadAsset<GameObject>("Section1_SC");
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BGx1");

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
        // The font and its material are set on the prefab itself, so every button cloned from it
        // later renders with that font.
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_line");
    }

    protected override void InitGameVariables()
    {
        ChangeiOSConfirmButton(false);
        this.m_currentLevel = GameController.Instance.currentLevel;
        this.m_currentTestIsCorrect = true;

        // Each test gets an hour in 1..12 and a minute rounded down to the level's step: level 0
        // keeps only 0, level 1 uses 30, level 2 uses 15, level 3 uses 10, level 4 uses 5, and
        // higher levels keep the exact minute. For example 47 at level 2 becomes 47 / 15 * 15 =
        // 45.
        this.hour = new int[m_maxTest];
        this.minute = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            this.hour[i] = Random.Range(1, 13);
            if (hour[i]==13)
            {
                this.hour[i]=12;
            }

            this.minute[i] = Random.Range(0, 60);

            if (m_currentLevel == 0)
            {
                this.minute[i] =0;
            }
            else if(m_currentLevel == 1){
                this.minute[i] = this.minute [i] / 30 * 30;
            }
            else if (m_currentLevel == 2){
                this.minute[i] = this.minute[i] / 15 * 15;
            }
            else if (m_currentLevel == 3)
            {
                this.minute[i] = this.minute[i] / 10 * 10;
            }
            else if (m_currentLevel == 4)
            {
                this.minute[i] = this.minute[i] / 5 * 5;
            }
            else
            {
                this.minute[i] = this.minute[i];
            }
            // If a time equals the previous one, i is stepped back so the same slot is drawn
            // again; only neighbouring tests are compared, so a time can still repeat further
            // apart.
            if (i>0 && this.hour[i] == hour[i - 1] && this.minute[i] == minute[i - 1])
            {
                i--;
            }
        }

        // Swaps the scene background for the sprite taken from the loaded background asset.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    // < Overridden Methods > --------------------------------------------
    protected override void BuildSectionUI()
    {
        // The path and clock are built only on the first call; later calls just reset the per-test
        // state and rebuild the buttons.
        if (!m_walkingPath)
        {
            m_walkingPath = GameObject.Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.position = new Vector3(0, -5.5f, 0);
        }
        this.clicks = 0;
        this.m_currentTestIsCorrect = true;
        m_paret = new GameObject("parent");
        if (!m_time)
        {
            m_time = GameObject.Instantiate(m_TimePerfab);
            this.m_time.transform.position = new Vector3(-4, 1);
            this.m_time.transform.Find("hours").localScale=new Vector3(1, 1, 1);
            this.m_time.transform.Find("hours/tip").gameObject.SetActive(false);
            this.m_time.transform.Find("minutes").localScale = new Vector3(1, 1, 1);
            this.m_time.transform.Find("minutes/tip").gameObject.SetActive(false);
        }
        // Each minute is 6 degrees and the negative direction makes the hands turn clockwise. The
        // hour hand moves 30 degrees per hour plus 0.5 per minute, so 3:30 gives 360 - 90 - 15 =
        // 255.
        this.m_time.transform.Find("minutes").localEulerAngles = new Vector3(0, 0,360-minute[m_currentTest]*6);
        this.m_time.transform.Find("hours").localEulerAngles = new Vector3(0, 0, 360-hour[m_currentTest] * 30-minute[m_currentTest] *0.5f);

        // Row 0 clones only the text child as a non-clickable header at y 4.5; rows 1..6 are full
        // buttons, each 1.25 below the previous one.
        for (int i = 0; i < 7; i++)
        {
            if (i==0)
            {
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
                // Hours after 6 show the buttons 7..12, others show 1..6, so the right hour is
                // always among the six choices. The button name holds the value that SetTime
                // parses later.
                if (hour[m_currentTest]>6)
                {
                    m_leftButton[i].transform.Find("text").GetComponent<TextMesh>().text = (i+6).ToString();
                    m_leftButton[i].name = (i+6).ToString();
                }
                else
                {
                    m_leftButton[i].transform.Find("text").GetComponent<TextMesh>().text =i.ToString();
                    m_leftButton[i].name = i.ToString();
                }
                
                // Only hour buttons become clickable now; minute buttons get their collider and
                // handler in MouseDown after an hour is picked.
                m_leftButton[i].AddComponent<BoxCollider2D>();
                m_leftButton[i].AddComponent<OnMouseAction>();

                m_rButton.Add(Instantiate(m_buttonPrefab));
                m_rButton[i].transform.position = new Vector3(5, m_rButton[i - 1].transform.position.y - 1.25f);
                m_rButton[i].transform.SetParent(m_paret.transform);
                // Levels 0 and 1 offer 0, 10, ... 50; adding the string "0" when the value is zero
                // makes the label read "00".
                if (m_currentLevel < 2)
                {
                    m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = (i-1) *10+((i-1) *10==0?"0":string.Empty);
                    m_rButton[i].name = ((i - 1) * 10).ToString();
                }
                else if (m_currentLevel > 4)
                {
                    // From level 5 on, the choices are six consecutive minutes starting at the
                    // minute rounded down to 5, e.g. 37 gives 35..40. Values under 10 get a
                    // leading zero.
                    m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ( minute[m_currentTest]/5*5+(i - 1) <10 ?"0":string.Empty)+(minute[m_currentTest] / 5 * 5 + (i - 1));
                    m_rButton[i].name = (minute[m_currentTest] / 5 * 5 + (i - 1)).ToString();
                    this.m_time.transform.Find("time").gameObject.SetActive(true);
                }
                else
                {
                    // Levels 2 to 4 show a window of six multiples of 5 that holds the target: up
                    // to 25 gives 0..25, up to 50 gives 25..50, and above that 30..55.
                    if (minute[m_currentTest]<=25)
                    {
                        m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i - 1) * 5 <9 ? "0" : string.Empty) + ((i - 1) * 5);
                        m_rButton[i].name = ((i - 1) * 5).ToString();
                    }
                    else if(minute[m_currentTest] <= 50)
                    {
                        m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i +4) * 5 < 9 ? "0" : string.Empty) + ((i+ 4) * 5);
                        m_rButton[i].name = ((i + 4) * 5).ToString();
                    }
                    else
                    {
                        m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i + 5) * 5 < 9 ? "0" : string.Empty) + ((i + 5) * 5);
                        m_rButton[i].name = ((i+ 5) * 5).ToString();
                    }
                }
                
                
            }
        }

        this.p_player.transform.position = new Vector3(-9f, -4f, 0f);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Nothing reacts, not even redo, while the chosen answer is animating.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked == true)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Other status bar items are left to the base handling so they don't get the button
        // highlight.
        if (sender.transform.parent==p_statusBar.transform)
        {
            return;
        }
        // Tablets have no hover, so a press highlights the button and the release picks it; moving
        // off the button before release cancels the pick.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender!=p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    if (m_iosClickObj) MouseExit(m_iosClickObj);
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }
                if (eventString == "exit" && m_iosClickObj == sender)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                if (eventString == "up" && m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "exit")
            {
                MouseExit(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    private void MouseEnter(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
        // Once an hour is chosen, hovering a minute button turns the line toward it and stretches
        // it. Scale x is distance divided by the sprite's width, so the line spans exactly from
        // the hour button to the hovered one.
        if (clicks==1)
        {
            Vector3 point = sender.transform.position-m_line.transform.position;
            point.Normalize();
            float rot_z = Mathf.Atan2(point.y, point.x) * Mathf.Rad2Deg;
            m_line.transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
            float lineDistance = Vector3.Distance(m_line.transform.position, sender.transform.position);
            m_line.transform.localScale = new Vector3(Mathf.Abs(lineDistance) / m_linePrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.x, 1, 1);
        }
        
    }

    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    private void MouseDown(GameObject sender)
    {
        clicks++;
        if (clicks == 1)
        {
            // Defaults to row 1 and becomes the clicked hour's row, so the first line points
            // straight across to the minute button at the same height.
            int rButtonFirstClick = 1;
            for (int i = 1; i < m_rButton.Count; i++)
            {
                m_rButton[i].AddComponent<BoxCollider2D>();
                m_rButton[i].AddComponent<OnMouseAction>();

                if (m_leftButton[i] == sender)
                {
                    rButtonFirstClick = i;
                }
            }
            // Every button other than the clicked hour is destroyed and removed; i-- makes up for
            // the list shifting down, so afterwards the list is just the header and the chosen
            // hour at index 1.
            for (int i = 1; i < m_leftButton.Count; i++)
            {
                Destroy(m_leftButton[i].GetComponent<BoxCollider2D>());
                Destroy(m_leftButton[i].GetComponent<OnMouseAction>());
                if (m_leftButton[i] != sender)
                {
                    Destroy(m_leftButton[i]);
                    m_leftButton.Remove(m_leftButton[i]);
                    i--;
                }
            }
            m_line = GameObject.Instantiate(m_linePrefab);
            m_line.transform.position = sender.transform.position;
            m_line.transform.SetParent(m_paret.transform);

            Vector3 point = m_rButton[rButtonFirstClick].transform.position - m_line.transform.position;
            point.Normalize();
            float rot_z = Mathf.Atan2(point.y, point.x) * Mathf.Rad2Deg;
            m_line.transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
            float lineDistance = Vector3.Distance(m_line.transform.position, m_rButton[rButtonFirstClick].transform.position);
            // Uses the instance's renderer bounds, which include its current scale, whereas
            // MouseEnter divides by the unscaled prefab sprite width.
            m_line.transform.localScale = new Vector3(Mathf.Abs(lineDistance) / m_line.GetComponent<Renderer>().bounds.size.x, 1, 1);
        }
        // The second click picks the minute: leftover minute buttons are removed in the same way,
        // so m_rButton[1] is the chosen minute.
        if (clicks == 2)
        {
            clicks = 0;
            m_duringAnimation = true;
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
            // Moves the chosen pair into the row under the headers and flattens the line between
            // them over half a second.
            iTween.MoveTo(m_leftButton[1], iTween.Hash("y", m_leftButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_rButton[1], iTween.Hash("y", m_rButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_line, iTween.Hash("y", m_leftButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(m_line, iTween.Hash("x", 1.35f, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_line, iTween.Hash("z", 0, "easeType", "linear", "time", 0.5f));
            // A move on this object that gives only a time, used to call SetTime after one second,
            // once the 0.5 second tweens are done.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "SetTime", "onCompleteTarget", gameObject));
        }
    }

    protected override void NewTest()
    {
        // Destroying the parent removes all per-test objects; the lists are cleared as well
        // because they still hold references to the destroyed objects.
        Destroy(m_paret);   
        m_leftButton.Clear();
        m_rButton.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the same test from scratch. The flag is cleared after BuildSectionUI, which sets it
    /// back to true, so a redo counts this test as failed.
    /// </summary>
    private void RedoCurrentTest()
    {
        NewTest();
        m_currentTestIsCorrect = false;
    }

    private void Finish()
    {
        // Only a correct answer moves on to the next time; progress is the share of tests done,
        // e.g. 3 / 7 ≈ 0.43. On failure m_currentTest stays the same.
        if (m_currentTestIsCorrect)
        {
            this.m_currentTest++;
            float progress = (float)m_currentTest / (float)this.m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private void SetTime()
    {
        GameObject timeText = Instantiate(m_leftButton[0]);
        // Shows the answer as "H : MM", adding a "0" when the minute name has one character, e.g.
        // 7 and "5" give "7 : 05".
        timeText.GetComponent<TextMesh>().text = m_leftButton[1].name + " : " +(((m_rButton[1].name.Length<2))?"0":string.Empty) + m_rButton[1].name;
        timeText.transform.SetParent(m_paret.transform);
        timeText.transform.position = new Vector3(3, 3.25f);
        // The button names hold the plain numbers written in BuildSectionUI, so they parse as the
        // chosen hour and minute.
        int H = int.Parse(m_leftButton[1].name), M = int.Parse(m_rButton[1].name);
        m_hours = Instantiate(m_time.transform.Find("hours").gameObject);
        m_hours.transform.SetParent(m_paret.transform);
        m_hours.transform.position = new Vector3(3, 1.25f);
        // Hand copies are angled with the same formula as the clock, so a correct answer lands
        // exactly on top of the shown hands.
        m_hours.transform.eulerAngles = new Vector3(0, 0, 360 - H * 30-M*0.5f);

        m_minutes = Instantiate(m_time.transform.Find("minutes").gameObject);
        m_minutes.transform.SetParent(m_paret.transform);
        m_minutes.transform.position = new Vector3(3, 1.25f);
        m_minutes.transform.eulerAngles = new Vector3(0, 0, 360 - M * 6);
        m_leftButton[0].SetActive(false);
        m_leftButton[1].SetActive(false);
        m_rButton[0].SetActive(false);
        m_rButton[1].SetActive(false);
        m_line.SetActive(false);
        StartCoroutine(MoveTime(H, M));
    }

    /// <summary>
    /// Waits, then slides the answer hands over the clock for one second; the 1.1 second wait lets
    /// that tween finish before the result is judged.
    /// </summary>
    IEnumerator MoveTime(int H, int M)
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(m_hours, iTween.Hash("x", m_time.transform.position.x, "y", m_time.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.MoveTo(m_minutes, iTween.Hash("x", m_time.transform.position.x, "y", m_time.transform.position.y, "easeType", "linear", "time", 1f));
        yield return new WaitForSeconds(1.1f);
        // Each wrong hand is judged on its own: it turns red and then drops below the clock while
        // rotating to -90 degrees, so only the wrong part of the answer is marked.
        if (H!=hour[m_currentTest] || M!=minute[m_currentTest])
        {
            m_currentTestIsCorrect = false;
            if (H != hour[m_currentTest])
            {
                m_hours.GetComponent<SpriteRenderer>().color = Color.red;
            }
            if (M != minute[m_currentTest])
            {
                m_minutes.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.5f);
            // Places the middle beacon just left of where the answer hands now sit, on the clock.
            p_beaconMiddle.transform.position = new Vector3(m_hours.transform.position.x - 0.5f, 0);
            if (H != hour[m_currentTest])
            {
                iTween.MoveTo(m_hours, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_hours, iTween.Hash("z",-90f, "easeType", "linear", "time", 1));
            }
            if (M != minute[m_currentTest])
            {
                iTween.MoveTo(m_minutes, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_minutes, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
            }
        }
        // --------------------------------- == Test for success or failure == --------------------------
        if (m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            // A wrong answer waits one more second so the falling hands can be seen before Finish
            // reports the failure.
            yield return new WaitForSeconds(1f);
            Finish();
        }
    }
}
