/*
 * A clock-reading quiz. Seven questions are generated up front, each a random time shown on a
 * clock with four "h:mm" buttons, of which exactly one matches. Start runs the shared UI setup,
 * loads and re-fonts the prefabs, generates the questions, then builds the first one;
 * BuildSectionUI must come after InitGameVariables because it reads the arrays at m_currentTest. A
 * click, routed through MouseActions, locks input and keeps only the chosen button. SetTime clones
 * the clock's hands at that button, MoveTime flies them onto the clock, marks and drops the wrong
 * ones, then Finish reports the result. NewTest tears down everything under m_parent and rebuilds
 * for the current question.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class TimeOnALineManager : SectionManager
{
    /// <summary>
    /// Holds this question's buttons and cloned hands, so destroying it in NewTest clears them in
    /// one call; the walking path and clock live outside it and persist.
    /// </summary>
    private GameObject m_parent;

    private GameObject m_walkingPath;
    private GameObject m_Time;                //時鐘
    private GameObject m_dot;                //時鐘上的點
    private GameObject m_Hours;
    private GameObject m_Minutes;
    /// <summary>
    /// Tablet only: the button pressed but not yet released; the answer is committed on "up".
    /// </summary>
    private GameObject m_iosClickObj;
    /// <summary>
    /// The chosen button; its name is parsed back into a time in SetTime.
    /// </summary>
    private GameObject m_clickObj;

    /// <summary>
    /// Index into the question arrays; it advances only in Finish on success.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set true on every build and cleared by a wrong answer or a redo; Finish reads it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from a click until NewTest, so MouseActions ignores input while the hands animate.
    /// </summary>
    private bool m_duringAnimation;

    private int[] m_hour;                                        //時
    private int[] m_minute;                                        //分
    private int m_currentLevel;
    /// <summary>
    /// Per question, four options; entry [i][j] together with m_minuteButtonNun[i][j] forms the
    /// label of button j.
    /// </summary>
    private int[][] m_hourButtonNun;
    private int[][] m_minuteButtonNun;

    private GameObject m_walkingPathPrefab;
    private GameObject m_TimePerfab;
    private GameObject m_buttonPrefab;

    /// <summary>
    /// Number of questions generated and the denominator of progress.
    /// </summary>
    private readonly int m_maxTest = 7;
    private List<GameObject> m_button = new List<GameObject>();

    private GameObject m_BK;

    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    #region override
    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");
        m_TimePerfab = p_assetBundle.LoadAsset<GameObject>("TimeLine");
        // Gives the numeral children "1".."12" the default font and its material, since a TextMesh
        // renders its glyphs through the font's material; the edits go to the loaded prefab, so
        // every later instance inherits them.
        for (int i = 1; i <= 12; i++)
        {
            m_TimePerfab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = font;
            m_TimePerfab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

        m_BK = p_assetBundle.LoadAsset<GameObject>("BGx");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        //題目設定
        m_hour = new int[m_maxTest];
        m_minute = new int[m_maxTest];

        m_hourButtonNun = new int[m_maxTest][];
        m_minuteButtonNun = new int[m_maxTest][];

        for (int i = 0; i < m_maxTest; i++)
        {
            //時 分生成
            m_hour[i] = Random.Range(1, 13);
            if (m_currentLevel == 0)
            {
                m_minute[i] = 0;
            }
            else if (m_currentLevel == 1)
            {
                // Random.Range(0, 60) gives 0..59; integer division by 30 then times 30 maps 0..29
                // to 0 and 30..59 to 30.
                m_minute[i] = Random.Range(0, 60) / 30 * 30;
            }
            else if (m_currentLevel == 2 || m_currentLevel == 3)
            {
                // 0..5 times 10 gives 0, 10, ... 50.
                m_minute[i] = Random.Range(0, 6) * 10;
            }
            else
            {
                // 0..5 times 5 gives 0, 5, ... 25.
                m_minute[i] = Random.Range(0, 6) * 5;
            }

            //按鈕選項生成
            m_hourButtonNun[i] = new int[4];
            m_minuteButtonNun[i] = new int[4];
            // Slot that receives the correct time after the distractors are filled.
            int whichBtnIsCorrect = Random.Range(0, 4);

            // Decides which part varies across the buttons: below 5 the hour, otherwise the
            // minute. Levels 0-2 force 0 (hour), level 3 forces 10 (minute), and higher levels
            // draw 0..9.
            int whichHour = m_currentLevel < 3 ? 0 : Random.Range(0, 10);
            if (m_currentLevel == 3) { whichHour = 10; }
            // Each pass draws a distractor; when it repeats an earlier option or equals the
            // correct value, j-- makes the loop draw that slot again.
            for (int j = 0; j < 4; j++)
            {

                if (m_currentLevel == 0)
                {
                    m_hourButtonNun[i][j] = Random.Range(1, 13);
                    for (int a = 0; a < j; a++)
                    {
                        if (m_hourButtonNun[i][a] == m_hourButtonNun[i][j] || m_hourButtonNun[i][j] == m_hour[i])
                        {
                            j--;
                        }
                    }
                    m_minuteButtonNun[i][j] = 0;
                }
                else if (m_currentLevel == 1)
                {
                    m_hourButtonNun[i][j] = Random.Range(1, 13);
                    for (int a = 0; a < j; a++)
                    {
                        if (m_hourButtonNun[i][a] == m_hourButtonNun[i][j] || m_hourButtonNun[i][j] == m_hour[i])
                        {
                            j--;
                        }
                    }
                    m_minuteButtonNun[i][j] = m_minute[i];
                }
                else if (m_currentLevel == 2)
                {
                    m_hourButtonNun[i][j] = Random.Range(1, 13);
                    for (int a = 0; a < j; a++)
                    {
                        if (m_hourButtonNun[i][a] == m_hourButtonNun[i][j] || m_hourButtonNun[i][j] == m_hour[i])
                        {
                            j--;
                        }
                    }
                    m_minuteButtonNun[i][j] = m_minute[i];
                }
                else if (m_currentLevel == 3)
                {
                    // Level 3 keeps the hour fixed and varies minutes in steps of 10, the same set
                    // the question's minute comes from.
                    m_minuteButtonNun[i][j] = Random.Range(0, 6) * 10;
                    for (int a = 0; a < j; a++)
                    {
                        if (m_minuteButtonNun[i][a] == m_minuteButtonNun[i][j] || m_minuteButtonNun[i][j] == m_minute[i])
                        {
                            j--;
                        }
                    }
                    m_hourButtonNun[i][j] = m_hour[i];
                }
                else if (whichHour < 5)
                {
                    m_hourButtonNun[i][j] = Random.Range(1, 13);
                    for (int a = 0; a < j; a++)
                    {
                        if (m_hourButtonNun[i][a] == m_hourButtonNun[i][j] || m_hourButtonNun[i][j] == m_hour[i])
                        {
                            j--;
                        }
                    }
                    m_minuteButtonNun[i][j] = m_minute[i];
                }
                else
                {
                    m_minuteButtonNun[i][j] = Random.Range(0, 6) * 5;
                    for (int a = 0; a < j; a++)
                    {
                        if (m_minuteButtonNun[i][a] == m_minuteButtonNun[i][j] || m_minuteButtonNun[i][j] == m_minute[i])
                        {
                            j--;
                        }
                    }
                    m_hourButtonNun[i][j] = m_hour[i];
                }
            }

            //把正確答案塞進去
            if (whichBtnIsCorrect == 0)
            {
                if (whichHour < 5){
                    m_hourButtonNun[i][0] = m_hour[i];
                }
                else{
                    m_minuteButtonNun[i][0] = m_minute[i];
                }
            }
            else if (whichBtnIsCorrect == 1)
            {
                if (whichHour < 5){
                    m_hourButtonNun[i][1] = m_hour[i];
                }
                else{
                    m_minuteButtonNun[i][1] =m_minute[i];
                }

            }
            else if (whichBtnIsCorrect == 2) {
                if (whichHour < 5){
                    m_hourButtonNun[i][2] = m_hour[i];
                }
                else{
                    m_minuteButtonNun[i][2] = m_minute[i];
                }
            }
            else{
                if (whichHour < 5){
                    m_hourButtonNun[i][3] = m_hour[i];
                }
                else{
                    m_minuteButtonNun[i][3] = m_minute[i];
                }
            }

            //確認是否全部生出來的是一樣的
            int same = 0;

            for (int j = 0; j < 4; j++)
            {
                if (m_hourButtonNun[i][j] == m_hour[i] && m_minuteButtonNun[i][j] == m_minute[i])
                {
                    same++;
                }
            }
            // Redraws the whole question when it repeats the previous question's time or when more
            // than one button is correct; && binds tighter than ||, so i > 0 only guards the
            // previous-question check.
            if (i > 0 && m_hour[i] == m_hour[i - 1] && m_minute[i] == m_minute[i - 1] || same > 1)
            {
                i--;
            }
        }

        // Swaps the sprite of the scene object named "Background" for the bundle's sprite.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {

        ChangeiOSConfirmButton(false);

        // The path and clock are made once and reused across questions; only what sits under
        // m_parent is rebuilt.
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.position = new Vector3(0, -5.5f, 0);
        }

        m_currentTestIsCorrect = true;
        m_parent = new GameObject("parent");
        if (!m_Time)
        {
            m_Time = Instantiate(m_TimePerfab);
            m_Time.transform.position = new Vector3(0, 2);
        }

        // Negative z turns clockwise: the minute hand moves 6 degrees per minute, the hour hand 30
        // per hour plus 0.5 per minute. For 3:30 the minute hand is at 360-180=180 and the hour
        // hand at 360-90-15=255.
        m_Time.transform.Find("minutes").localEulerAngles = new Vector3(0, 0, 360 - m_minute[m_currentTest] * 6);
        m_Time.transform.Find("hours").localEulerAngles = new Vector3(0, 0, 360 - m_hour[m_currentTest] * 30 - m_minute[m_currentTest] * 0.5f);

        //按鈕初始化
        for (int i = 0; i < 4; i++)
        {
            m_button.Add(Instantiate(m_buttonPrefab));
            // Buttons sit at x = -4.5, -1.5, 1.5 and 4.5.
            m_button[i].transform.position = new Vector3(-4.5f + i * 3f, -2.5f);
            m_button[i].transform.SetParent(m_parent.transform);
            // Minutes below 10 get a leading zero, so hour 7 with minute 5 reads "7:05".
            m_button[i].transform.Find("text").GetComponent<TextMesh>().text =
                m_hourButtonNun[m_currentTest][i].ToString() + ":" +
                    (m_minuteButtonNun[m_currentTest][i] < 10 ? "0" +
                      m_minuteButtonNun[m_currentTest][i].ToString() : m_minuteButtonNun[m_currentTest][i].ToString());
            // The name carries the same label so SetTime can read the chosen time back from the
            // object.
            m_button[i].name = m_hourButtonNun[m_currentTest][i].ToString() + ":" +
                (m_minuteButtonNun[m_currentTest][i] < 10 ?
                    "0" + m_minuteButtonNun[m_currentTest][i].ToString() :
                       m_minuteButtonNun[m_currentTest][i].ToString());

        }

        p_player.transform.position = new Vector3(-9f, -3.7f, 0);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Blocks input while the chosen answer is animating.
        if (m_duringAnimation) { return; }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar items are handled by the base call and the redo check above and must not
        // reach the answer handling.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Tablets have no hover, so a press highlights a button and a release commits whatever is
        // highlighted; the PC branch uses hover enter and exit and commits on press.
        if (ResourceManager.Instance.isTablet)
        { //處理Tablet 和 PC 的按鈕處理行為差異
            if (sender != p_iOSConfirmButton)
            { //排除掉ios確認鈕之外的物件

                if (eventString == "down")
                {
                    // Clears the previous highlight so only one button is highlighted at a time.
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }

                    m_iosClickObj = sender;
                    MouseEnetr(sender);
                }

                // Dragging off the pressed button cancels it.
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
        { //處理 PC上按鈕的自身行為

            if (eventString == "enter")
            {
                MouseEnetr(sender);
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
    #endregion
    /// <summary>
    /// Shows the button's "enter" child as its highlight; MouseExit hides it.
    /// </summary>
    void MouseEnetr(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
    }
    void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }
    void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;
        // Strips colliders and mouse handlers from every button so no second answer can be given,
        // and destroys the three unchosen buttons; the chosen one stays under m_parent.
        for (int i = 0; i < m_button.Count; i++)
        {
            Destroy(m_button[i].GetComponent<BoxCollider2D>());
            Destroy(m_button[i].GetComponent<OnMouseAction>());
            if (m_button[i] != sender)
            {
                Destroy(m_button[i]);
            }
        }
        // After this, the surviving button is reached only through m_clickObj and m_parent.
        m_button.Clear();
        m_clickObj = sender;
        SetTime();
    }

    protected override void NewTest()
    {
        if (m_parent)
        {
            // Destroying m_parent also removes the chosen button and the cloned hands from the
            // last answer.
            Destroy(m_parent);
        }
        m_button.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }
    //重玩
    private void RedoCurrentTest()
    {
        // A redo counts as a failed attempt and rebuilds the same question. The flag is cleared
        // after the rebuild, because BuildSectionUI sets it to true.
        NewTest();
        m_currentTestIsCorrect = false;
    }

    //收尾做判斷
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // m_currentTest advances only here, so a failure leaves the same question for the next
            // build. Progress after the third success is 3/7, about 0.43; the float casts avoid
            // integer division giving 0.
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    //設定時鐘
    private void SetTime()
    {
        // int.Parse reads "05" as 5, so the label format round-trips to numbers.
        string[] str = m_clickObj.name.Split(':');
        int f0 = int.Parse(str[0]);
        int f1 = int.Parse(str[1]);

        // Clones of the clock's hands and center start at the button, turned to the chosen time
        // with the same angle formula as BuildSectionUI; they sit under m_parent so NewTest
        // removes them.
        m_Hours = Instantiate(m_Time.transform.Find("hours").gameObject);
        m_Hours.transform.position = m_clickObj.transform.position;
        m_Hours.transform.eulerAngles = new Vector3(0, 0, 360 - (f0 * 30) - (f1 * 0.5f));
        m_Hours.transform.SetParent(m_parent.transform);

        m_Minutes = Instantiate(m_Time.transform.Find("minutes").gameObject);
        m_Minutes.transform.position = m_clickObj.transform.position;
        m_Minutes.transform.eulerAngles = new Vector3(0, 0, 360 - (f1 * 6f));
        m_Minutes.transform.SetParent(m_parent.transform);

        m_dot = Instantiate(m_Time.transform.Find("center").gameObject);
        m_dot.transform.position = m_clickObj.transform.position;
        m_dot.transform.SetParent(m_parent.transform);

        // Fades the button over 0.5 s, which MoveTime waits out before moving the hands.
        iTween.ColorTo(m_clickObj, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
        StartCoroutine(MoveTime(f0, f1));
    }
    IEnumerator MoveTime(int H, int M)
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(m_Hours, iTween.Hash("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.MoveTo(m_Minutes, iTween.Hash("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.MoveTo(m_dot, iTween.Hash("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));

        // Waits slightly longer than the 1 s move so the hands have arrived before the answer is
        // judged.
        yield return new WaitForSeconds(1.1f);

        // Each wrong hand turns red, then drops to y -5.2 while turning to -90; a correct hand
        // stays on the clock.
        if (H != m_hour[m_currentTest] || M != m_minute[m_currentTest])
        {
            m_currentTestIsCorrect = false;
            if (H != m_hour[m_currentTest])
            {
                m_Hours.GetComponent<SpriteRenderer>().color = Color.red;
            }

            if (M != m_minute[m_currentTest])
            {
                m_Minutes.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.5f);

            p_beaconMiddle.transform.position = new Vector3(m_Hours.transform.position.x - 0.5f, 0);

            if (H != m_hour[m_currentTest])
            {
                iTween.MoveTo(m_Hours, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_Hours, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
            }

            if (M != m_minute[m_currentTest])
            {
                iTween.MoveTo(m_Minutes, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(m_Minutes, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
            }
        }
        // A right answer finishes at once; a wrong one waits another 1 s so the drop completes
        // first. A flag already false from a redo also takes this failure path even when H and M
        // match.
        if (m_currentTestIsCorrect) {
            Finish();
        }
        else {
            yield return new WaitForSeconds(1f);
            Finish();
        }
    }
}
