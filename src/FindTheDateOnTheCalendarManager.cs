/*
 * Runs a calendar quiz of m_maxTest rounds, in one of two modes chosen by the game level. At level
 * 0 each round shows all twelve months of a year; the player types a two-digit month count, the
 * months are animated one by one into a counter, and the answer is right only if it matches the
 * final count of 12. At other levels the player is given a 2017 date, clicks its month (which then
 * zooms in), then clicks the day, and a pointer flies to that choice. Start must run
 * LoadAssetBundle before InitGameVariables, because the latter reads the background prefabs.
 * Everything built for a round sits under m_parent, so NewTest can destroy it in one call and
 * rebuild through BuildSectionUI, with Finish reporting each result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FindTheDateOnTheCalendarManager : SectionManager
{
    #region Private Variables

    /// <summary>
    /// Root container for one round's objects; destroying it in NewTest removes the calendars, the
    /// input panel and the counter together.
    /// </summary>
    GameObject m_parent;
    GameObject m_input;
    GameObject m_up;
    GameObject m_moveMonth;
    GameObject m_index;

    /// <summary>
    /// On tablets, the object that has been pressed but not yet released; its action fires on "up".
    /// </summary>
    GameObject m_iosClickObj;

    /// <summary>
    /// Index into the per-round arrays; only Finish advances it, and only after a correct round.
    /// </summary>
    int m_currentTest;
    int m_maxTest = 7;
    /// <summary>
    /// Starts each round true; it is cleared by a wrong answer or a redo and read by Finish.
    /// </summary>
    bool m_currentTestIsCorrect;

    /// <summary>
    /// While true, MouseActions ignores all input, including redo.
    /// </summary>
    bool m_duringAnimation;

    int m_currentLevel;
    /// <summary>
    /// Per-round year: a distinct random year at level 0, always 2017 otherwise.
    /// </summary>
    int[] m_Num;
    /// <summary>
    /// Target month (1–12), target day (1–28) and which numbered child of the index prefab to show
    /// (1–6), used only when the level is not 0.
    /// </summary>
    int[] m_Num1;
    int[] m_Num2;
    int[] m_type;
    /// <summary>
    /// Click stage, reset to 2 per round: 2 waits for the first pick (tens digit or month), 1 waits
    /// for the second (units digit or day).
    /// </summary>
    int m_clickNum;

    GameObject m_BK;
    GameObject m_BK_1;

    GameObject m_monthPrefab;
    GameObject m_inputPrefab;
    GameObject m_upPrefab;
    GameObject m_moveMonthPrefab;
    GameObject m_endPrefab;
    GameObject m_indexPrefab;
    GameObject m_enterPrefab;
    GameObject m_enter1Prefab;

    /// <summary>
    /// The twelve calendar instances in month order; index 0 is January.
    /// </summary>
    List<GameObject> m_month = new List<GameObject>();

    #endregion

    #region Initialization

    void Start () {
        base.BuildCommonUI();

        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update () {

    }

    /// <summary>
    /// Loads every prefab from the section's bundle and puts the default Chinese font on each
    /// TextMesh child that the scenes later write text into.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_bg_0");
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section1_bg_1");
        m_monthPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_month");
        foreach (Transform T2 in m_monthPrefab.transform)
        {
            SetFont(T2, font);
        }
        m_inputPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_input");
        SetFont(m_inputPrefab.transform.Find("text"), font);
        SetFont(m_inputPrefab.transform.Find("text1"), font);
        SetFont(m_inputPrefab.transform.Find("text2"), font);
        SetFont(m_inputPrefab.transform.Find("one").Find("text"), font);
        SetFont(m_inputPrefab.transform.Find("ten").Find("text"), font);
        SetFont(m_inputPrefab.transform.Find("input").Find("text"), font);
        // Digit keys are children of "input" named "0" to "9"; MouseDown later reads the key name
        // as the typed digit.
        for (int i = 0; i < 10;i++)
        {
            SetFont(m_inputPrefab.transform.Find("input").Find(i.ToString()).Find("text"),font);
        }

        m_upPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_up");
        SetFont(m_upPrefab.transform.Find("text"), font);

        m_moveMonthPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_MoveMonth");
        SetFont(m_moveMonthPrefab.transform.Find("text"), font);

        m_endPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_end");
        SetFont(m_endPrefab.transform.Find("text"), font);

        m_indexPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_index");
        SetFont(m_indexPrefab.transform.Find("text"), font);

        m_enterPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_enter");
        m_enter1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_enter1");
    }

    /// <summary>
    /// A TextMesh needs both the font and the font's material on its renderer, or the glyphs draw
    /// with the wrong texture.
    /// </summary>
    void SetFont(Transform T,Font font)
    {
        T.GetComponent<TextMesh>().font = font;
        T.GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// Draws all rounds' questions up front, so a redo replays the same question, and sets up the
    /// backgrounds.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new int[m_maxTest];
        m_Num1 = new int[m_maxTest];
        m_Num2 = new int[m_maxTest];
        m_type = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                // Random.Range with ints excludes the upper bound, so years run from 1990 to 2017.
                m_Num[i] = Random.Range(1990,2018);
                for (int j = 0; j < i; j++)
                {
                    if (m_Num[i]  == m_Num[j])
                    {
                        // When a year repeats an earlier one, i is stepped back so the outer loop
                        // draws that slot again, which keeps the years distinct.
                        i--;
                    }
                }
            }
            else
            {
                m_Num[i] = 2017;
                m_Num1[i] = Random.Range(1, 13);
                // Days stop at 28, so each drawn date exists in every month of 2017.
                m_Num2[i] = Random.Range(1,29);
                m_type[i] = Random.Range(1, 7);
                // Only the previous round is checked, so a date cannot repeat back-to-back but may
                // repeat later.
                if (i>0&&m_Num1[i] == m_Num1[i-1] && m_Num2[i] == m_Num2[i-1])
                {
                    i--;
                }
            }
        }
        // Copies the sprite of the loaded background prefab onto the scene's existing Background
        // object; the second layer is spawned at y 5.6.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        GameObject go = Instantiate(m_BK_1);
        go.transform.position = new Vector3(0,5.6f);
    }

    protected override void BuildSectionUI()
    {

        m_parent = new GameObject("Parent");
        // Both modes take two clicks per round, counting down from 2.
        m_clickNum = 2;

        if (m_currentLevel == 0)
        {
            SetScene1();
        }
        else
        {
            // Input stays blocked until SetScene2 has made the months clickable.
            m_duringAnimation = true;
            m_index = Instantiate(m_indexPrefab);
            m_index.transform.Find(m_type[m_currentTest].ToString()).gameObject.SetActive(true);
            // Builds the prompt as month + "月" + day + "号", e.g. month 3, day 15 gives "3月15号".
            m_index.transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString() + "月" + m_Num2[m_currentTest].ToString() + "号";
            // This tween sets no target position; it is used for its 2-second completion, which
            // calls MoveIndex on this object.
            iTween.MoveTo(m_parent,iTween.Hash("time",2,"oncomplete", "MoveIndex","onCompleteTarget", gameObject));
        }
            

        m_currentTestIsCorrect = true;

        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        p_player.transform.position = new Vector3(-9f, -4.2f, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }


    #endregion

    #region Public Methods

    /// <summary>
    /// Routes raw pointer events. Tablets have no hover, so "down" only highlights the object, and
    /// the action fires on "up" if the finger has not left it. Desktop maps enter, exit and down
    /// directly.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo is handled before the status-bar filter below, because the redo button may itself
        // belong to the status bar.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet) {
            if (eventString == "down") {
                // A new press clears the highlight of any earlier unreleased press, so only one
                // object stays highlighted.
                if (m_iosClickObj) {
                    MouseExit(m_iosClickObj);
                }

                m_iosClickObj = sender;
                MouseEnter(m_iosClickObj);
            }

            if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
                MouseExit(sender);
                m_iosClickObj = null;
            }

            // The action goes to the object stored at "down", not to the one under the "up" event.
            if (eventString == "up" && m_iosClickObj) {
                MouseExit(m_iosClickObj);
                MouseDown(m_iosClickObj);
                m_iosClickObj = null;
            }
        } else {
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

    void MouseEnter(GameObject sender)
    {
        // Each clickable object needs a child named "enter" that serves as its highlight.
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    /// <summary>
    /// At level 0 this drives the two-digit entry: the first digit key fills the tens place and
    /// moves the cursor to units, "brek" goes back to tens, and the second digit completes the
    /// answer and starts the counting animation. At other levels every click goes to Judge.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        if (m_currentLevel == 0)
        {
            if(sender.name == "brek")
            {
                m_input.transform.Find("input").Find("text").GetComponent<TextMesh>().text = string.Empty;
                m_input.transform.Find("input").Find("text").GetComponent<TextMesh>().text = "十位";
                m_input.transform.Find("input").Find("index").position = new Vector3(m_input.transform.Find("ten").position.x, m_input.transform.Find("input").Find("index").position.y);
                m_input.transform.Find("input").Find("brek").gameObject.SetActive(false);
                m_input.transform.Find("one").Find("line").gameObject.SetActive(false);
                m_input.transform.Find("one").Find("enter").gameObject.SetActive(false);
                m_input.transform.Find("ten").Find("line").gameObject.SetActive(true);
                // Returns the stage to 2 so the next digit again fills the tens place.
                m_clickNum = m_clickNum + 1;
            }
            else
            {
                if (m_clickNum == 2)
                {
                    m_clickNum = m_clickNum - 1;
                    m_input.transform.Find("input").Find("text").GetComponent<TextMesh>().text = "个位";
                    m_input.transform.Find("input").Find("index").position = new Vector3(m_input.transform.Find("one").position.x, m_input.transform.Find("input").Find("index").position.y);
                    m_input.transform.Find("input").Find("brek").gameObject.SetActive(true);
                    m_input.transform.Find("input").Find("brek").Find("enter").gameObject.SetActive(false);
                    // The key's object name is the digit; for example, pressing "1" then "2" gives
                    // tens "1" and a final answer of "12".
                    m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
                    m_input.transform.Find("ten").Find("line").gameObject.SetActive(false);
                    m_input.transform.Find("one").Find("line").gameObject.SetActive(true);
                    m_input.transform.Find("one").Find("enter").gameObject.SetActive(true);
                }
                else
                {
                    // The answer is string concatenation, so a leading zero is kept, e.g. "0" and
                    // "9" give "09". This matches the counter's two-digit format.
                    m_input.transform.Find("text2").GetComponent<TextMesh>().text = m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text + sender.name;
                    m_input.transform.Find("input").gameObject.SetActive(false);
                    m_input.transform.Find("ten").gameObject.SetActive(false);
                    m_input.transform.Find("one").gameObject.SetActive(false);
                    m_up.transform.Find("bk").gameObject.SetActive(false);

                    // The counter starts at "00" and receives each month as MoveMonth flies it
                    // over.
                    m_moveMonth = Instantiate(m_moveMonthPrefab);
                    m_moveMonth.transform.SetParent(m_parent.transform);
                    m_moveMonth.transform.position = new Vector3(-5.5f, -2f);
                    m_moveMonth.transform.Find("text").GetComponent<TextMesh>().text = "00";

                    StartCoroutine(MoveMonth());
                }
            }
        }
        else
        {
            StartCoroutine(Judge(sender));
        }
    }

    protected override void NewTest()
    {
        // Destroying m_parent removes all the objects that were instantiated under it. m_month
        // only holds references, so it must be cleared, or SetScene1/SetScene2 would index the
        // stale entries.
        Destroy(m_parent);
        m_month.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }

    void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }

        // m_index is only parented under m_parent at the end of Judge, so during a round it has to
        // be destroyed on its own.
        if (m_index)
            Destroy(m_index);

        // Finish is not called here; the flag only keeps this round from counting as correct, and
        // m_currentTest stays the same, so the same question is rebuilt.
        m_currentTestIsCorrect = false;

        NewTest();
    }

    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // The progress fraction is the number of completed rounds over the total, e.g. 3 of 7
            // gives about 0.43.
            float barPercent = (float)m_currentTest/(float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(barPercent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Builds the level-0 scene: the year header, the answer panel with the cursor on the tens
    /// place, and a 4×3 grid of month calendars whose days are placed by weekday.
    /// </summary>
    void SetScene1()
    {
        m_up = Instantiate(m_upPrefab);
        m_up.transform.position = new Vector3(2.5f, 3f);
        m_up.transform.SetParent(m_parent.transform);

        m_input = Instantiate(m_inputPrefab);
        m_input.transform.position = new Vector3(-4.8f, 2f);
        m_input.transform.SetParent(m_parent.transform);
        m_input.transform.Find("input").Find("index").position = new Vector3(m_input.transform.Find("ten").position.x, m_input.transform.Find("input").Find("index").position.y);
        m_input.transform.Find("input").Find("brek").gameObject.SetActive(false);

        m_input.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
        m_up.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();

        // One column step (day 1 to day 2) and one row step (day 1 to day 8) measured on the
        // prefab; placement assumes day 1 sits in the first column.
        float width = m_monthPrefab.transform.Find("2").position.x - m_monthPrefab.transform.Find("1").position.x;
        float height = m_monthPrefab.transform.Find("1").position.y - m_monthPrefab.transform.Find("8").position.y;

        // Running day-of-year counter shared across all twelve months, so each month continues the
        // weekday sequence of the last.
        int temp = 0;
        for (int i = 1; i <= 12; i++)
        {
            m_month.Add(Instantiate(m_monthPrefab));
            m_month[i-1].name = i.ToString();
            // Column is (i−1)%4 and row is (i−1)/4; for June (i=6) that gives x = −1.25+2.5 = 1.25
            // and y = 1.5−2.2 = −0.7.
            m_month[i-1].transform.position = new Vector3(-1.25f+((i-1)%4)*2.5f,1.5f-((i-1)/4)*2.2f);
            m_month[i-1].transform.SetParent(m_parent.transform);
            m_month[i-1].transform.Find("y").GetComponent<TextMesh>().text = i.ToString() + "月";

            int day = 31;
            if (i != 1 && i != 3 && i != 5 && i != 7 && i != 8 && i != 10 && i != 12)
            {
                if (i == 2)
                {
                    // Years divisible by 4 get a 29-day February, e.g. 2016 gives 29 and 2017
                    // gives 28; the unused day objects are hidden.
                    if (m_Num[m_currentTest] % 4 == 0)
                    {
                        day = 29;
                        m_month[i-1].transform.Find("30").gameObject.SetActive(false);
                        m_month[i-1].transform.Find("31").gameObject.SetActive(false);
                    }
                    else
                    {
                        day = 28;
                        m_month[i-1].transform.Find("29").gameObject.SetActive(false);
                        m_month[i-1].transform.Find("30").gameObject.SetActive(false);
                        m_month[i-1].transform.Find("31").gameObject.SetActive(false);
                    }
                }
                else
                {
                    day = 30;
                    m_month[i-1].transform.Find("31").gameObject.SetActive(false);
                }
            }
            // Captured before the loop moves day 1, so it stays the grid origin for the whole
            // month.
            Vector3 t1 = m_month[i-1].transform.Find("1").position;
            int weekPos = 0;
            for (int j = 0; j < day; j++)
            {
                temp++;
                // Weekday of the temp-th day of the year, 0 = Sunday to 6 = Saturday. For 2017 the
                // year term is 2016+504−20+5 = 2505, so January 1 gives (2505+1)%7 = 0, Sunday,
                // and February 1 (temp 32) gives 2537%7 = 3, Wednesday.
                int t = ((m_Num[m_currentTest] - 1) + (m_Num[m_currentTest] - 1) / 4 - (m_Num[m_currentTest] - 1) / 100 + (m_Num[m_currentTest] - 1) / 400 + temp) % 7;
                // A Sunday starts a new row, except on day 1, which stays in the first row
                // wherever it falls.
                if(j!=0&&t==0)
                {
                    weekPos++;
                }
                m_month[i-1].transform.Find((j+1).ToString()).position = new Vector3(t1.x + t * width, t1.y - weekPos * height);
                // Sundays and Saturdays take the colour of the "x7" header, and other days that of
                // "x1".
                if(t==0 || t == 6)
                {
                    m_month[i-1].transform.Find((j+1).ToString()).GetComponent<TextMesh>().color = m_month[i-1].transform.Find("x7").GetComponent<TextMesh>().color;
                }
                else
                {
                    m_month[i-1].transform.Find((j+1).ToString()).GetComponent<TextMesh>().color = m_month[i-1].transform.Find("x1").GetComponent<TextMesh>().color;
                }
            }
        }
    }

    /// <summary>
    /// Flies a copy of each month in turn onto the counter and ticks the count from "01" to "12".
    /// It then moves the count onto the typed answer and compares the two strings. A match
    /// collapses the scene into a year/month row at the top, and after the last round it stacks all
    /// the years. Both paths end in Finish.
    /// </summary>
    IEnumerator MoveMonth()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        GameObject Temp = null;
        GameObject Temp1 = null;
        for (int i = 0; i < m_month.Count; i++)
        {
            Temp = Instantiate(m_month[i]);
            Temp.transform.SetParent(m_parent.transform);
            Temp.transform.position = m_month[i].transform.position;
            // The flying copy is drawn at orders 5 and 6, above the original, which is dimmed to
            // half alpha to mark it as counted.
            Temp.GetComponent<SpriteRenderer>().sortingOrder = 5;
            foreach (Transform T1 in Temp.transform)
            {
                T1.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;
            }
            SpriteRenderer r = m_month[i].GetComponent<SpriteRenderer>();
            r.color = new Color(m_month[i].GetComponent<SpriteRenderer>().color.r, m_month[i].GetComponent<SpriteRenderer>().color.g, m_month[i].GetComponent<SpriteRenderer>().color.b,0.5f);
            foreach (Transform T1 in m_month[i].transform)
            {
                TextMesh w = T1.GetComponent<TextMesh>();
                w.color = new Color(T1.GetComponent<TextMesh>().color.r, T1.GetComponent<TextMesh>().color.g, T1.GetComponent<TextMesh>().color.b, 0.5f);
            }

            iTween.MoveTo(Temp, iTween.Hash("position", m_moveMonth.transform.Find("test").position, "easeType", "linear","time", 1));
            // Waits a little longer than the 1-second tween so the copy has arrived before the
            // counter updates.
            yield return new WaitForSeconds(1.1f);
            // Only the latest copy stays on the counter; the earlier one is destroyed when the
            // next arrives.
            if (Temp1)
            {
                Destroy(Temp1);
            }
            Temp1 = Temp;
            Temp1.transform.SetParent(m_moveMonth.transform);
            // Two-digit count: for i=8 this gives "0"+"9" = "09", and for i=11 it gives "12".
            m_moveMonth.transform.Find("text").GetComponent<TextMesh>().text = ((i + 1) / 10).ToString() + ((i + 1) % 10).ToString();
        }
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(m_moveMonth.transform.Find("text").gameObject, iTween.Hash("position",m_input.transform.Find("text2").position, "easeType", "linear", "time", 1));
        yield return new WaitForSeconds(1f);
        // The counter always ends at "12", so only a typed "12" passes.
        if(m_moveMonth.transform.Find("text").GetComponent<TextMesh>().text != m_input.transform.Find("text2").GetComponent<TextMesh>().text) {
            m_currentTestIsCorrect = false;
        }else {
            m_currentTestIsCorrect = true;
        }

        if (!m_currentTestIsCorrect)
        {
            m_input.transform.Find("text2").GetComponent<TextMesh>().color = Color.red;

            // A wrong answer turns red and drops, and the middle beacon is placed at its x
            // position.
            iTween.MoveTo(m_input.transform.Find("text2").gameObject, iTween.Hash("y", -4.9f, "easeType", "linear", "time", 1));
            p_beaconMiddle.transform.position = new Vector3(m_input.transform.Find("text2").position.x, 0f);
            yield return new WaitForSeconds(1f);
        }
        else
        {
            for (int i = 0; i < m_month.Count; i++)
            {
                m_month[i].SetActive(false);
            }
            m_up.SetActive(false);
            m_moveMonth.transform.Find("dot").gameObject.SetActive(true);
            GameObject text = m_input.transform.Find("text2").gameObject;
            // The answer field is reused as the year label: it is moved into the counter at the
            // counter text's local position and then given the year.
            text.transform.SetParent(m_moveMonth.transform);
            text.transform.localPosition = m_moveMonthPrefab.transform.Find("text").localPosition;
            text.GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
            m_moveMonth.transform.SetParent(m_input.transform);
            m_moveMonth.transform.Find("text").gameObject.name = "month";
            // Renamed before reparenting so the panel ends up with a "month" child beside the year
            // text, and then the whole panel rises to the top.
            m_moveMonth.transform.Find("month").SetParent(m_input.transform);

            iTween.MoveTo(m_input, iTween.Hash("x", 0.55f, "y", 4f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1f);

            // Only after the final round does the summary list appear.
            if (m_currentTest + 1 == m_maxTest)
            {
                yield return new WaitForSeconds(0.2f);
                m_moveMonth.SetActive(false);
                GameObject[] month = new GameObject[m_maxTest];
                month[0] = m_input;
                for (int i = 1; i < m_maxTest; i++)
                {
                    month[i] = Instantiate(Instantiate(m_input));
                    month[i].transform.SetParent(m_parent.transform);
                    // Copies run from the second-last year back to the first, e.g. i=1 shows
                    // m_Num[5] and i=6 shows m_Num[0]; the original panel at the top keeps the
                    // current year.
                    month[i].transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_maxTest-1-i].ToString();
                    // Each copy is shifted down by 0.8 per step from its starting position, giving
                    // a column of years, and the end banner goes 1.5 below the last.
                    month[i].transform.position = new Vector3(month[i].transform.position.x,month[i].transform.position.y-i*0.8f);
                    yield return new WaitForSeconds(0.25f);
                }
                GameObject end = Instantiate(m_endPrefab);
                end.transform.SetParent(m_parent.transform);
                end.transform.position = new Vector3(0, month[month.Length-1].transform.position.y - 1.5f);
            }
        }
        Finish();
    }

    /// <summary>
    /// Shrinks the date prompt to half size and parks it at (4.5, 1); when the move completes it
    /// builds the clickable calendar.
    /// </summary>
    void MoveIndex()
    {
        iTween.ScaleTo(m_index, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "linear", "time", 1));
        iTween.MoveTo(m_index, iTween.Hash("x", 4.5f, "y", 1f, "easeType", "linear", "time", 1, "oncomplete", "SetScene2", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Builds the same weekday-placed 12-month grid as SetScene1 at a shifted origin, and makes
    /// each month clickable with a hidden "enter" highlight, a collider and a mouse handler.
    /// </summary>
    void SetScene2()
    {
        m_up = Instantiate(m_upPrefab);
        m_up.transform.position = new Vector3(-1f, 3.5f);
        m_up.transform.SetParent(m_parent.transform);
        m_up.transform.Find("bk").gameObject.SetActive(false);

        float width = m_monthPrefab.transform.Find("2").position.x - m_monthPrefab.transform.Find("1").position.x;
        float height = m_monthPrefab.transform.Find("1").position.y - m_monthPrefab.transform.Find("8").position.y;

        int temp = 0;
        for (int i = 1; i <= 12; i++)
        {
            m_month.Add(Instantiate(m_monthPrefab));
            m_month[i - 1].name = i.ToString();
            m_month[i - 1].transform.position = new Vector3(-4.75f + ((i - 1) % 4) * 2.5f, 2f - ((i - 1) / 4) * 2.2f);
            m_month[i - 1].transform.SetParent(m_parent.transform);
            m_month[i - 1].transform.Find("y").GetComponent<TextMesh>().text = i.ToString() + "月";

            int day = 31;
            if (i != 1 && i != 3 && i != 5 && i != 7 && i != 8 && i != 10 && i != 12)
            {
                if (i == 2)
                {
                    if (m_Num[m_currentTest] % 4 == 0)
                    {
                        day = 29;
                        m_month[i - 1].transform.Find("30").gameObject.SetActive(false);
                        m_month[i - 1].transform.Find("31").gameObject.SetActive(false);
                    }
                    else
                    {
                        day = 28;
                        m_month[i - 1].transform.Find("29").gameObject.SetActive(false);
                        m_month[i - 1].transform.Find("30").gameObject.SetActive(false);
                        m_month[i - 1].transform.Find("31").gameObject.SetActive(false);
                    }
                }
                else
                {
                    day = 30;
                    m_month[i - 1].transform.Find("31").gameObject.SetActive(false);
                }
            }
            Vector3 t1 = m_month[i - 1].transform.Find("1").position;
            int weekPos = 0;
            for (int j = 0; j < day; j++)
            {
                temp++;
                int t = ((m_Num[m_currentTest] - 1) + (m_Num[m_currentTest] - 1) / 4 - (m_Num[m_currentTest] - 1) / 100 + (m_Num[m_currentTest] - 1) / 400 + temp) % 7;
                if (j != 0 && t == 0)
                {
                    weekPos++;
                }
                m_month[i - 1].transform.Find((j + 1).ToString()).position = new Vector3(t1.x + t * width, t1.y - weekPos * height);
                if (t == 0 || t == 6)
                {
                    m_month[i - 1].transform.Find((j + 1).ToString()).GetComponent<TextMesh>().color = m_month[i - 1].transform.Find("x7").GetComponent<TextMesh>().color;
                }
                else
                {
                    m_month[i - 1].transform.Find((j + 1).ToString()).GetComponent<TextMesh>().color = m_month[i - 1].transform.Find("x1").GetComponent<TextMesh>().color;
                }

            }
            GameObject go = Instantiate(m_enterPrefab);
            go.name = "enter";
            go.transform.SetParent(m_month[i-1].transform);
            go.transform.position = m_month[i-1].transform.position;
            go.gameObject.SetActive(false);
            // The collider and OnMouseAction make the month a click target that reports to
            // MouseActions; Judge removes them after the first pick.
            m_month[i-1].AddComponent<BoxCollider2D>();
            m_month[i-1].AddComponent<OnMouseAction>();
            // Input is unblocked once the months have been built.
            m_duringAnimation = false;
        }
    }

    /// <summary>
    /// Handles both picks of a date round. The first click keeps the chosen month, moves
    /// clickability from the months to its days and zooms in, and a wrong month marks the round
    /// wrong but still allows a day pick. The second click marks the chosen day and moves the
    /// pointer beside it; if either pick was wrong, the pointer then falls away. Finish is then
    /// called.
    /// </summary>
    IEnumerator Judge(GameObject sender)
    {
        m_duringAnimation = true;
        if (m_clickNum == 2)
        {
            m_clickNum = m_clickNum - 1;
            for (int i = 0; i < m_month.Count; i++)
            {
                if (m_month[i] != sender)
                {
                    m_month[i].SetActive(false);
                }
                // The chosen month also loses its collider, so further clicks can only hit its
                // days.
                Destroy(m_month[i].GetComponent<BoxCollider2D>());
                Destroy(m_month[i].GetComponent<OnMouseAction>());
            }
            // All 31 day objects get highlights and colliders; in months that hide days 29–31
            // those stay inactive and cannot be clicked.
            for (int i = 1; i <= 31; i++)
            {
                GameObject temp = Instantiate(m_enter1Prefab);
                temp.name = "enter";
                temp.transform.SetParent(sender.transform.Find(i.ToString()));
                temp.transform.position = sender.transform.Find(i.ToString()).position;
                temp.transform.localScale = new Vector3(0.35f, 0.35f);
                temp.gameObject.SetActive(false);
                sender.transform.Find(i.ToString()).gameObject.AddComponent<SetSortingOrder>().sortingOrder = 5;
                sender.transform.Find(i.ToString()).gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.22f, 0.22f);
                sender.transform.Find(i.ToString()).gameObject.AddComponent<OnMouseAction>();
            }
            // The month grows to 4.3× at (−1, −1.2); after that, the whole parent shrinks to 0.8
            // and moves up to y 1.5 so the enlarged month fits.
            iTween.ScaleTo(sender, iTween.Hash("x", 4.3f,"y",4.3f, "easeType", "linear", "time", 1));
            iTween.MoveTo(sender, iTween.Hash("x", -1f, "y", -1.2f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1.1f);
            iTween.ScaleTo(m_parent, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType", "linear", "time", 1));
            iTween.MoveTo(m_parent, iTween.Hash("y", 1.5f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1.1f);
            // Months are named "1" to "12", so the name is compared with the target month as text.
            if(sender.name != m_Num1[m_currentTest].ToString())
            {
                m_currentTestIsCorrect = false;
            }

            // Input is released only after both zoom tweens have finished, ready for the day pick.
            m_duringAnimation = false;
        }
        else
        {
            // Turns on the day's highlight and the nested "enter" object of the enter1 prefab, so
            // the picked day stays marked.
            sender.transform.Find("enter").gameObject.SetActive(true);
            sender.transform.Find("enter").Find("enter").gameObject.SetActive(true);
            if(sender.name != m_Num2[m_currentTest].ToString())
            {
                m_currentTestIsCorrect = false;
            }
            // The pointer stops 0.3 to the right of the picked day.
            iTween.MoveTo(m_index, iTween.Hash("x", sender.transform.position.x+0.3f, "y", sender.transform.position.y, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1.1f);

            if (!m_currentTestIsCorrect)
            {
                iTween.MoveTo(m_index, iTween.Hash("y", -4f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_index, iTween.Hash("z", -10f, "easeType", "linear", "time", 1));
                yield return new WaitForSeconds(1f);
                p_beaconMiddle.transform.position = new Vector3(m_index.transform.position.x + 0.5f, 0f, 0f);
            }

            // Parenting the pointer under m_parent lets NewTest remove it with the rest of the
            // round. m_duringAnimation stays true until NewTest resets it.
            m_index.transform.SetParent(m_parent.transform);
            Finish();
        }
    }

    #endregion

}
