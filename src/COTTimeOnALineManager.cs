/*
 * Runs a clock-reading quiz of seven tests: each test sets the hands of a shared clock face to a
 * stored time and offers four buttons labelled with candidate times, exactly one matching. Start
 * builds the common UI, loads prefabs, generates every test's answer and button values up front,
 * then builds test 0. A click goes from MouseActions to MouseDown, which freezes and trims the
 * buttons, then to SetTime and the MoveTime coroutine, which fly copies of the hands from the
 * chosen button onto the clock, judge them and call Finish. m_currentTest indexes all per-test
 * arrays, m_parent owns every per-test object, and m_duringAnimation blocks input from a click
 * until NewTest clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


// manager class for COT game section 1
public class COTTimeOnALineManager : SectionManager
{
    /// <summary>
    /// Fresh container per test; NewTest destroys it, taking the buttons and the flying hand copies
    /// with it.
    /// </summary>
    GameObject m_parent;

    // walking path
	GameObject m_walkingPath;

    GameObject m_Time;
    GameObject m_dot;
    GameObject m_Hours;
    GameObject m_Minutes;
    GameObject m_iosClickObj;
    GameObject m_clickObj;

    /// <summary>
    /// Emptied by MouseDown and NewTest so BuildSectionUI can index the four new buttons as 0 to 3.
    /// </summary>
    List<GameObject> m_button = new List<GameObject>();


    // now which test are we at
    int m_currentTest;

    /// <summary>
    /// Sizes every per-test array and is the reward denominator in Finish.
    /// </summary>
    int m_maxTest = 7;

    // is currect test correct
    bool m_currentTestIsCorrect;

    /// <summary>
    /// Set by MouseDown and cleared only in NewTest, so all input is ignored from a click until the
    /// next build.
    /// </summary>
    bool m_duringAnimation;

    // which level are we at
    int m_currentLevel;

    /// <summary>
    /// Correct hour (1 to 12) and minute for each test, indexed by m_currentTest.
    /// </summary>
    int[] m_hour;
    int[] m_minute;

    /// <summary>
    /// Button values indexed [test][button]; the hour and minute at the same index form one button
    /// label.
    /// </summary>
    int[][] m_hourButtonNun;
    int[][] m_minuteButtonNun;

    // walking path prefab
	GameObject m_walkingPathPrefab;

    GameObject m_TimePerfab;
    GameObject m_buttonPrefab;

    // background image
    GameObject m_BK;

    void Start()
    {
        // load and build common ui stuffs
        BuildCommonUI();
        // grab local assets from prefabs
        LoadAssetBundle();
        // init local variables
        InitGameVariables();
        // init current test number
        m_currentTest = 0;
        // build ui for current test
        BuildSectionUI();
    }

    // load local assets from prefab bundle
    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;

        // get walking path prefab
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");

        m_TimePerfab = p_assetBundle.LoadAsset<GameObject>("TimeLine");
        for (int i = 1; i <= 12; i++)
        {
            // Sets the font on the prefab asset itself, so each instance made later from it
            // already carries the font; Find needs children named "1" to "12" and would return
            // null otherwise.
            m_TimePerfab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = font;
            m_TimePerfab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;


        m_BK = p_assetBundle.LoadAsset<GameObject>("BGx");
    }

    // init game variables here
    protected override void InitGameVariables()
    {
        // Only level 0 is special: it asks whole hours, and any other level keeps the hour and
        // varies minutes in tens.
        m_currentLevel = GameController.Instance.currentLevel;

        m_hour = new int[m_maxTest];
        m_minute = new int[m_maxTest];

        m_hourButtonNun = new int[m_maxTest][];
        m_minuteButtonNun = new int[m_maxTest][];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int bounds excludes the maximum, so this yields 1 to 12 and the
            // minute line below yields 0, 10, ... 50.
            m_hour[i] = Random.Range(1, 13);
            if (m_currentLevel == 0)
            {
                m_minute[i] = 0;
            }
            else
            {
                m_minute[i] = Random.Range(0, 6) * 10;
            }

            m_hourButtonNun[i] = new int[4];
            m_minuteButtonNun[i] = new int[4];


            // Slot that is overwritten with the correct value after the four values are filled.
            int answerPos = Random.Range(0, 4);
            // Level 0 buttons differ only by hour with minute 0; other levels keep the correct
            // hour on every button and differ only by minute.
            for (int j = 0; j < 4; j++)
            {
                if (m_currentLevel == 0)
                {
                    m_hourButtonNun[i][j] = Random.Range(1, 13);
                    for (int k = 0; k < j; k++)
                    {
                        if (m_hourButtonNun[i][k] == m_hourButtonNun[i][j] || m_hourButtonNun[i][j] == m_hour[i])
                        {
                            // Stepping j back makes the outer loop redraw this slot when the value
                            // repeats an earlier slot or equals the answer.
                            j--;
                        }
                    }

                    m_minuteButtonNun[i][j] = 0;
                }
                else
                {
                    m_minuteButtonNun[i][j] = Random.Range(0, 6) * 10;
                    for (int k = 0; k < j; k++)
                    {
                        if (m_minuteButtonNun[i][k] == m_minuteButtonNun[i][j] || m_minuteButtonNun[i][j] == m_minute[i])
                        {
                            j--;
                        }
                    }
                    m_hourButtonNun[i][j] = m_hour[i];
                }
            }

            // Writes the answer into the chosen slot, so the value drawn there is lost.
            if (answerPos == 0)
            {
                if (m_currentLevel == 0)
                {
                    m_hourButtonNun[i][0] = m_hour[i];
                }
                else
                {
                    m_minuteButtonNun[i][0] = m_minute[i];
                }
            }
            else if (answerPos == 1)
            {
                if (m_currentLevel == 0)
                {
                    m_hourButtonNun[i][1] = m_hour[i];
                }
                else
                {
                    m_minuteButtonNun[i][1] = m_minute[i];
                }
            }
            else if (answerPos == 2)
            {
                if (m_currentLevel == 0)
                {
                    m_hourButtonNun[i][2] = m_hour[i];
                }
                else
                {
                    m_minuteButtonNun[i][2] = m_minute[i];
                }
            }
            else
            {
                if (m_currentLevel == 0)
                {
                    m_hourButtonNun[i][3] = m_hour[i];
                }
                else
                {
                    m_minuteButtonNun[i][3] = m_minute[i];
                }
            }

            // Counts buttons whose full time equals the answer; slot 0 is drawn with no earlier
            // slot to compare against, so it can hold the answer too. Example: level 0, answer 3,
            // slot 0 draws 3 and answerPos is 2, giving a count of 2.
            int m_sameNun = 0;
            for (int k = 0; k < 4; k++)
            {
                if (m_hourButtonNun[i][k] == m_hour[i] && m_minuteButtonNun[i][k] == m_minute[i])
                {
                    m_sameNun++;
                }
            }

            // Stepping i back regenerates this whole test when two buttons are correct or it
            // repeats the previous test's time.
            if ((i > 0 && m_hour[i] == m_hour[i - 1] && m_minute[i] == m_minute[i - 1]) || m_sameNun > 1)
            {
                i--;
            }
        }

        // Copies the sprite from the BGx prefab onto the scene object named "Background"; Find
        // returns null if no such object exists.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    // build ui here
    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);

        // The walking path and the clock survive between tests and are made once; only m_parent's
        // contents are rebuilt.
        if (!m_walkingPath)
        {
            // create new walking path
            m_walkingPath = Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.position = new Vector3(0f, -5.5f, 0f);
        }

        // MoveTime only ever sets this to false, so it stays true unless a wrong answer or a redo
        // clears it.
        m_currentTestIsCorrect = true;

        m_parent = new GameObject("parent");

        if (!m_Time)
        {
            m_Time = Instantiate(m_TimePerfab);
            m_Time.transform.position = new Vector3(0f, 2f);
        }

        // The minute hand turns 6 degrees per minute and the hour hand 30 per hour plus 0.5 per
        // minute. Example 3:20: minutes 360 - 120 = 240, hours 360 - 90 - 10 = 260.
        m_Time.transform.Find("minutes").localEulerAngles = new Vector3(0, 0, 360 - m_minute[m_currentTest] * 6);
        m_Time.transform.Find("hours").localEulerAngles = new Vector3(0, 0, 360 - m_hour[m_currentTest] * 30 - ((float)m_minute[m_currentTest] * 0.5f));


        for (int i = 0; i < 4; i++)
        {
            m_button.Add(Instantiate(m_buttonPrefab));
            // Buttons sit at x = -4.5, -1.5, 1.5 and 4.5.
            m_button[i].transform.position = new Vector3(-4.5f + (float)i * 3f, -2.5f);
			m_button[i].transform.SetParent(m_parent.transform);
            m_button[i].transform.Find("text").GetComponent<TextMesh>().text = m_hourButtonNun[m_currentTest][i].ToString() + ":" + 
                (m_minuteButtonNun[m_currentTest][i] < 10 ? "0" + m_minuteButtonNun[m_currentTest][i].ToString() : m_minuteButtonNun[m_currentTest][i].ToString());

            // The name repeats the label because SetTime parses the chosen time back out of it;
            // minutes below 10 (only 0 here) are padded, giving names like "7:00".
            m_button[i].name = m_hourButtonNun[m_currentTest][i].ToString() + ":" + (m_minuteButtonNun[m_currentTest][i] < 10 ? "0" + m_minuteButtonNun[m_currentTest][i].ToString() : m_minuteButtonNun[m_currentTest][i].ToString());
        }

        p_player.transform.position = new Vector3(-9f, -3.7f, 0f);
    }

    // mouse action here
    protected override void MouseActions(GameObject sender, string eventString) {
        // Ignores all input, the redo button included, while an answer is animating.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // No return follows, so a redo press also runs the code below with the same sender.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar children get no hover or click handling.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }



        if (p_blocked)
        {
            return;
        }

        // Tablets have no hover: a press highlights a button and remembers it, sliding off
        // un-highlights, and release commits. Other devices highlight on enter and commit on
        // press.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }

                    m_iosClickObj = sender;
                    MouseEnetr(sender);
                }

                if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                // Commits the remembered button even when the release comes from another object.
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

    // private method for handling mouse enter
    private void MouseEnetr(GameObject sender)
    {
        // Every sender reaching here needs a child named "enter", or Find returns null and this
        // line throws.
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    // private method for handling mouse exit
    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    // private method for handling mouse down
    private void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;
        for (int i = 0; i < m_button.Count; i++)
        {
            // Removing the collider and input script from all four buttons stops further clicks;
            // the chosen one stays as the origin of the flying hands.
            Destroy(m_button[i].GetComponent<BoxCollider2D>());
            Destroy(m_button[i].GetComponent<OnMouseAction>());
            if (m_button[i] != sender)
            {
                Destroy(m_button[i]);
            }
        }
        m_button.Clear();

        m_clickObj = sender;
        SetTime();
    }

    // new test method
    protected override void NewTest()
    {
        // Destroying the container removes the previous test's buttons and hand copies.
        if (m_parent)
        {
            Destroy(m_parent);
        }

        m_button.Clear();

        m_duringAnimation = false;

        // build specific section ui for current test
        BuildSectionUI();
    }

    // redo curr test
    private void RedoCurrentTest() {
        // rebuild current test
        NewTest();
        // update the flag after the rebuild, because BuildSectionUI sets it to true
        m_currentTestIsCorrect = false;
    }

    // common method after currect answer is made
    private void Finish()
    {
        // Example: after the first correct answer m_currentTest is 1 and the reward is 1/7 (about
        // 0.14); after the seventh it is 7/7 = 1. A failure leaves m_currentTest unchanged.
        if (m_currentTestIsCorrect)
        {
            // deal with correct answer
            m_currentTest++;

            // calculate reward for player
            float reward = (float)m_currentTest / (float)m_maxTest;

            // update player
            UpdatePlayerOnSuccess();

            // update status bar
            UpdateStatusBarOnSuccess(reward);
        }
        else
        {
            // deal with incorrect answer

            // update player
            UpdatePlayerOnFailure();

            // update status bar
            UpdateStatusBarOnFailure();
        }
    }

    private void SetTime()
    {
        // Recovers the chosen time from the "H:MM" name set in BuildSectionUI.
        string[] m_time = m_clickObj.name.Split(':');

        int H = int.Parse(m_time[0]);
        int M = int.Parse(m_time[1]);


        // Copies of the clock's own hands and centre start at the button with the button's time,
        // parented to m_parent so NewTest removes them.
        m_Hours = Instantiate(m_Time.transform.Find("hours").gameObject);
        m_Hours.transform.position = m_clickObj.transform.position;
        m_Hours.transform.eulerAngles = new Vector3(0, 0, 360 - H * 30 - ((float)M * 0.5f));
        m_Hours.transform.parent = m_parent.transform;


        m_Minutes = Instantiate(m_Time.transform.Find("minutes").gameObject);
        m_Minutes.transform.position = m_clickObj.transform.position;
        m_Minutes.transform.eulerAngles = new Vector3(0, 0, 360 - M * 6);
        m_Minutes.transform.parent = m_parent.transform;


        m_dot = Instantiate(m_Time.transform.Find("center").gameObject);
        m_dot.transform.position = m_clickObj.transform.position;
        m_dot.transform.parent = m_parent.transform;

        // Fades the button out over 0.5 s, matching the first wait in MoveTime.
        iTween.ColorTo(m_clickObj, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));

        StartCoroutine(MoveTime(H, M));
    }

    private IEnumerator MoveTime(int H,int M)
    {
        // Waits out the button fade before the hands start moving.
        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(m_Hours, iTween.Hash("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.MoveTo(m_Minutes, iTween.Hash("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.MoveTo(m_dot, iTween.Hash("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));

        // Waits a little past the 1 s move so the hands are in place before judging.
        yield return new WaitForSeconds(1.1f);

        // Each hand is judged alone: wrong parts turn red and fall, while a correct hand stays on
        // the clock.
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

            // Places the beacon just left of the clock's centre, where the hands now sit.
            p_beaconMiddle.transform.position = new Vector3(m_Hours.transform.position.x - 0.5f, 0, 0);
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

        // A correct answer finishes at once; a wrong one waits for the 1 s fall first. After a
        // redo the flag is already false, so even a correct time takes Finish's failure branch.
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
