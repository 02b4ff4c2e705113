/*
 * Runs a telling-time exercise: each test shows a clock set to a random time beside two columns of
 * number buttons, and the player links an hour button to a minute button. Start loads the prefabs,
 * generates the times for the current level and builds the first test. MouseActions sends pointer
 * events to MouseEnter, MouseExit and MouseDown; on tablets a press takes effect only on release.
 * MouseDown counts clicks, first for the hour and then for the minute, and then SetTime and the
 * MoveTime coroutine slide copies of the chosen hands onto the clock, compare them with the target
 * and call Finish. Every object made for a test hangs under m_paret, so NewTest can discard them
 * all with one Destroy before it rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;

public class GTTTellingTimeManager : SectionManager {

    GameObject m_walkingPathPrefab = null;
    GameObject m_TimePerfab = null;
    GameObject m_BK = null;
    GameObject m_buttonPrefab = null;
    GameObject m_linePrefab = null;
    /// <summary>
    /// Container for everything created for one test; destroying it removes the buttons, the line
    /// and the cloned hands together.
    /// </summary>
    GameObject m_paret = null;
    GameObject m_walkingPath = null;
    GameObject m_time = null;
    GameObject m_line = null;
    GameObject m_hours = null;
    GameObject m_minutes = null;
    /// <summary>
    /// Button pressed on a tablet and still held; it is committed as a click on "up" and cleared on
    /// "exit".
    /// </summary>
    GameObject m_iosClickObj = null;
    /// <summary>
    /// Index into hour and minute of the test being shown; it advances only in Finish after a
    /// correct answer.
    /// </summary>
    int m_currentTest = 0;
    bool m_currentTestIsCorrect = false;
    /// <summary>
    /// Number of tests, which is also the length of the hour and minute arrays.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Set while the answer animates, so MouseActions ignores all input until NewTest clears it.
    /// </summary>
    bool m_duringAnimation = false;
    int m_currentLevel = 0;
    int[] hour;
    int[] minute;
    /// <summary>
    /// Selection stage: 0 means no hour chosen yet, 1 means an hour is chosen and the line follows
    /// the pointer; the second click resets it to 0.
    /// </summary>
    int clicks = 0;
    int clicksNum2 = 0;
    int clicksNum1 = 0;

    /// <summary>
    /// Index 0 holds the column's header text and indexes 1 to 6 hold the choices; after a
    /// selection only the header and the chosen button remain.
    /// </summary>
    List<GameObject> m_leftButton = new List<GameObject>();
    List<GameObject> m_rButton = new List<GameObject>();
    // Use this for initialization
    void Start() {
        // LoadAssetBundle must run before InitGameVariables, which reads the background sprite
        // from m_BK, and InitGameVariables must run before BuildSectionUI, which indexes hour and
        // minute.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    //1. 加载AssetBundle
    protected override void LoadAssetBundle() {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");
        m_TimePerfab = p_assetBundle.LoadAsset<GameObject>("Section1_SC");
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BGx1");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
        // The font is set on the prefab itself, so every button instantiated later inherits it.
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_line");

    }

    //2. 初始化各种变量
    protected override void InitGameVariables() {

        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTestIsCorrect = true;
        hour = new int[m_maxTest];
        minute = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // The integer overload excludes the upper bound, so hours fall in 1 to 12.
            hour[i] = Random.Range(1, 13);
            if (hour[i] == 13)
            {
                hour[i] = 12;
            }
            minute[i] = Random.Range(0, 60);
            // Integer division rounds the minute down to the level's step, e.g. 47 becomes 30 on
            // level 1, 40 on level 2 and 45 on level 3 or higher; level 0 uses whole hours only.
            if (m_currentLevel == 0)
            {
                minute[i] = 0;
            }

            else if (m_currentLevel == 1)
            {
                minute[i] = minute[i] / 30 * 30;
            }
            else if (m_currentLevel == 2)
            {
                minute[i] = minute[i] / 10 * 10;
            }
            else
            {
                minute[i] = minute[i] / 5 * 5;
            }
            // If a time repeats the previous one, i-- makes the loop regenerate the same slot, so
            // two consecutive tests never show the same time.
            if (i > 0)
            {
                if (hour[i] == hour[i - 1] && minute[i] == minute[i - 1])
                {
                    i--;
                }
            }
        }
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    //3. 注册按钮事件
    protected override void BuildSectionUI() {

        ChangeiOSConfirmButton(false);
        // The walking path and the clock persist across tests; only the objects under m_paret are
        // rebuilt each time.
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.position = new Vector3(0f, -5.5f, 0f);
        }

        // Resets correctness for the new test; RedoCurrentTest sets it back to false after this
        // method runs.
        m_currentTestIsCorrect = true;
        m_paret = new GameObject("parent");
        if (!m_time)
        {
            m_time = Instantiate(m_TimePerfab);
            m_time.transform.position = new Vector3(-4f, 1f);
            m_time.transform.Find("hours").localScale = new Vector3(1f, 1f, 1f);
            m_time.transform.Find("hours").Find("tip").gameObject.SetActive(false);
            m_time.transform.Find("minutes").localScale = new Vector3(1f, 1f, 1f);
            m_time.transform.Find("minutes").Find("tip").gameObject.SetActive(false);
        }
        // Each minute turns the hand 6 degrees clockwise (negative z), e.g. 30 minutes gives 180.
        m_time.transform.Find("minutes").localEulerAngles = new Vector3(0f, 0f, 360 - minute[m_currentTest] * 6);
        // The hour hand turns 30 degrees per hour plus 0.5 degrees per minute, e.g. 3:30 gives 360
        // - 90 - 15 = 255.
        m_time.transform.Find("hours").localEulerAngles = new Vector3(0f, 0f, 360 - hour[m_currentTest] * 30 - minute[m_currentTest] * 0.5f);
        for (int i = 0; i < 7; i++)
        {
            // Row 0 holds only the text child of the button prefab, used as a header; it gets no
            // collider, so it cannot be clicked.
            if (i == 0)
            {
                m_leftButton.Add(Instantiate(m_buttonPrefab.transform.Find("text").gameObject));
                m_leftButton[i].transform.position = new Vector3(1f, 4.5f);
                m_leftButton[i].GetComponent<TextMesh>().text = "小时";
                m_leftButton[i].transform.SetParent(m_paret.transform);

                m_rButton.Add(Instantiate(m_buttonPrefab.transform.Find("text").gameObject));
                m_rButton[i].transform.position = new Vector3(5f, 4.5f);
                m_rButton[i].GetComponent<TextMesh>().text = "分钟";
                m_rButton[i].transform.SetParent(m_paret.transform);
            }
            else
            {
                m_leftButton.Add(Instantiate(m_buttonPrefab));
                // Each row sits 1.25 units below the previous one, so rows 1 to 6 run from y 3.25
                // down to -3.
                m_leftButton[i].transform.position = new Vector3(1f, m_leftButton[i - 1].transform.position.y - 1.25f);
                m_leftButton[i].transform.SetParent(m_paret.transform);
                // The hour column shows 7 to 12 when the target hour is above 6 and 1 to 6
                // otherwise, so the correct hour is always offered; the name stores the number
                // that SetTime parses later.
                if (hour[m_currentTest] > 6)
                {
                    m_leftButton[i].transform.Find("text").GetComponent<TextMesh>().text = (i + 6).ToString();
                    m_leftButton[i].name = (i + 6).ToString();
                }
                else
                {
                    m_leftButton[i].transform.Find("text").GetComponent<TextMesh>().text = (i).ToString();
                    m_leftButton[i].name = (i).ToString();
                }
                m_leftButton[i].AddComponent<BoxCollider2D>();
                m_leftButton[i].AddComponent<OnMouseAction>();

                // Minute buttons get no collider yet; MouseDown adds colliders once an hour has
                // been chosen, so the hour must be picked first.
                m_rButton.Add(Instantiate(m_buttonPrefab));
                m_rButton[i].transform.position = new Vector3(5f, m_rButton[i - 1].transform.position.y - 1.25f);
                m_rButton[i].transform.SetParent(m_paret.transform);
                // Levels 0 and 1 show 00 to 50 in tens, which covers minutes 0 and 30. Higher
                // levels show a window of six fives: 00 to 25 for minutes up to 25, 25 to 50 for
                // minutes up to 50, and 30 to 55 for 55. The "< 9" test pads 0 and 5 as "00" and
                // "05".
                if (m_currentLevel < 2)
                {
                    m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i - 1) * 10 < 9 ? "0" : string.Empty) + ((i - 1) * 10).ToString();
                    m_rButton[i].name = ((i - 1) * 10).ToString();
                }
                else
                {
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
        clicks = 0;
        // The player restarts at the left end of the path for each test.
        p_player.transform.position = new Vector3(-9f, -4f, 0f);
    }

    //点击事件
    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        // Redo
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status bar controls are handled by the base class and by the redo check above, so they
        // never reach the button logic.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        //1. iOS
        if (ResourceManager.Instance.isTablet)
        {

            // On a tablet there is no hover, so "down" shows the highlight and records the object,
            // and "up" turns that record into a click; this lets a player slide off a button to
            // cancel.
            if (sender != p_iOSConfirmButton)
            {
                //Button pressed
                if (eventString == "down")
                {
                    //If not nil, change color of previous one (the second click will miss the .done data because of the order of sendMessage)
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }

                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }
                else if (eventString == "exit" && m_iosClickObj == sender)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                else if (eventString == "up")
                {
                    if (m_iosClickObj)
                    {
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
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
    void MouseEnter(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
        // While an hour is chosen, hovering over a minute button points the line at it and
        // stretches it to reach the button.
        if (clicks == 1)
        {
            Vector3 dir = sender.transform.position - m_line.transform.position;
            dir.Normalize();
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            m_line.transform.rotation = Quaternion.Euler(0f, 0f, angle);
            float linedis = Vector3.Distance(m_line.transform.position, sender.transform.position);
            // The line's x scale is the wanted length divided by the line sprite's width, so the sprite
            // spans exactly from hour to minute button.
            m_line.transform.localScale = new Vector3(Mathf.Abs(linedis) / m_linePrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.x, 1f, 1f);
        }
    }
    void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }
    void MouseDown(GameObject sender)
    {
        clicks++;
        // First click: the sender must be an hour button, because only those have colliders at
        // this point. Enable the minute column, remember the sender's row n and remove the other
        // hour buttons.
        if (clicks == 1)
        {
            int n = 1;
            for (int i = 1; i < m_rButton.Count; i++)
            {
                m_rButton[i].AddComponent<BoxCollider2D>();
                m_rButton[i].AddComponent<OnMouseAction>();
                // Both columns have the same count here, so index i also walks m_leftButton to
                // find the row of the clicked hour.
                if (m_leftButton[i] == sender)
                {
                    n = i;
                }
            }
            for (int i = 1; i < m_leftButton.Count; i++)
            {
                Destroy(m_leftButton[i].GetComponent<BoxCollider2D>());
                Destroy(m_leftButton[i].GetComponent<OnMouseAction>());
                if (m_leftButton[i] != sender)
                {
                    // After Remove the next element shifts into slot i, so i-- checks that slot
                    // again; when the loop ends the list holds only the header and the sender.
                    Destroy(m_leftButton[i]);
                    m_leftButton.Remove(m_leftButton[i]);
                    i--;
                }
            }
            m_line = Instantiate(m_linePrefab);
            m_line.transform.position = sender.transform.position;
            m_line.transform.SetParent(m_paret.transform);

            // The line first points at the minute button in the same row n, which makes it
            // horizontal until MouseEnter redirects it.
            Vector3 dir = m_rButton[n].transform.position - m_line.transform.position;
            dir.Normalize();
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            m_line.transform.rotation = Quaternion.Euler(0f, 0f, angle);
            float linedis = Vector3.Distance(m_line.transform.position, m_rButton[n].transform.position);
            m_line.transform.localScale = new Vector3(Mathf.Abs(linedis) / m_line.GetComponent<Renderer>().bounds.size.x, 1f, 1f);
        }
        // Second click: the sender is a minute button, since the hour colliders were removed. Keep
        // only that minute button, then tween both chosen buttons and the line to the row below
        // the headers.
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
            iTween.MoveTo(m_leftButton[1], iTween.Hash("y", m_leftButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_rButton[1], iTween.Hash("y", m_rButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_line, iTween.Hash("y", m_leftButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(m_line, iTween.Hash("x", 1.35f, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_line, iTween.Hash("z", 0, "easeType", "linear", "time", 0.5f));

            // A 1-second iTween on this object is used only for its oncomplete callback, so
            // SetTime runs after the 0.5-second tweens have finished.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "SetTime", "onCompleteTarget", gameObject));
        }
    }
    //Override
    protected override void NewTest() {
        // Destroying the container removes every per-test child, so the lists are cleared to drop
        // the references they still hold.
        Destroy(m_paret);
        m_leftButton.Clear();
        m_rButton.Clear();
        m_duringAnimation = false;

        BuildSectionUI();
    }

    void RedoCurrentTest() {
        NewTest();
        // Set after NewTest because BuildSectionUI resets the flag to true; a redone test
        // therefore counts as a failure.
        m_currentTestIsCorrect = false;
    }

    void Finish() {
        if (m_currentTestIsCorrect)
        {
            // Progress is the count of passed tests over the total, e.g. after the third success 3
            // / 7 ≈ 0.43.
            m_currentTest++;
            float percent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    void SetTime()
    {
        GameObject newButton = Instantiate(m_leftButton[0]);
        // The answer label is cloned from the hour header and shows the chosen names, padding a
        // one-digit minute, e.g. "7 : 05".
        newButton.GetComponent<TextMesh>().text = m_leftButton[1].name + " : " + (m_rButton[1].name.Length < 2 ? "0" : string.Empty) + m_rButton[1].name;
        newButton.transform.SetParent(m_paret.transform);
        newButton.transform.position = new Vector3(3f, 3.25f);
        int H = int.Parse(m_leftButton[1].name);
        int M = int.Parse(m_rButton[1].name);
        m_hours = Instantiate(m_time.transform.Find("hours").gameObject);
        m_hours.transform.SetParent(m_paret.transform);
        m_hours.transform.position = new Vector3(3f, 1.25f);
        // The copies use the same angle formulas as the clock, so a correct answer lands exactly
        // on top of the clock's hands.
        m_hours.transform.eulerAngles = new Vector3(0f, 0f, 360f - H * 30 - M * 0.5f);
        m_minutes = Instantiate(m_time.transform.Find("minutes").gameObject);
        m_minutes.transform.SetParent(m_paret.transform);
        m_minutes.transform.position = new Vector3(3f, 1.25f);
        m_minutes.transform.eulerAngles = new Vector3(0f, 0f, 360f - M * 6);
        m_leftButton[0].SetActive(false);
        m_leftButton[1].SetActive(false);
        m_rButton[0].SetActive(false);
        m_rButton[1].SetActive(false);
        m_line.SetActive(false);
        // The chosen buttons and the line are hidden; the label and the new hands under m_paret
        // stay visible until the next rebuild.
        StartCoroutine(MoveTime(H, M));
    }
    System.Collections.IEnumerator MoveTime(int H, int M)
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(m_hours, iTween.Hash("x", m_time.transform.position.x, "y", m_time.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.MoveTo(m_minutes, iTween.Hash("x", m_time.transform.position.x, "y", m_time.transform.position.y, "easeType", "linear", "time", 1f));
        // Waits slightly longer than the 1-second tween so the hands are in place before they are
        // judged.
        yield return new WaitForSeconds(1.1f);
        if (H != hour[m_currentTest] || M != minute[m_currentTest])
        {
            m_currentTestIsCorrect = false;
            // Each wrong hand turns red on its own, so a player with the right hour but the wrong
            // minute sees only the minute hand marked.
            if (H != hour[m_currentTest])
            {
                m_hours.GetComponent<SpriteRenderer>().color = Color.red;
            }
            if (M != minute[m_currentTest])
            {
                m_minutes.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.5f);
            p_beaconMiddle.transform.position = new Vector3(m_hours.transform.position.x - 0.5f, 0f, 0f);
            if (H != hour[m_currentTest])
            {
                // Wrong hands then fall to y -5.2 and rotate to -90 degrees over one second; the
                // 1-second wait below lets this finish before Finish runs.
                iTween.MoveTo(m_hours, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_hours, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
            }
            if (M != minute[m_currentTest])
            {
                iTween.MoveTo(m_minutes, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_minutes, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
            }
        }
        if (m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            yield return new WaitForSeconds(1f);
            Finish();
        }

    }
}
