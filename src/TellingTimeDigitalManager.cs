/*
 * Runs one digital-to-analog telling-time section: each test shows a target time, either as digits
 * or as a number plus a label, beside an empty clock face. The player commits the hour with a
 * first click on a numbered collider and the minute with a second. Start builds the common UI,
 * loads prefabs, generates all seven target times, then builds the first scene under a single root
 * object, "rect", which NewTest destroys and rebuilds. After the second click, MouseDown checks
 * the answer and SetTime animates copies of the correct hands onto the player's clock. Wrong hands
 * turn red and drop away before Finish reports success or failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TellingTimeDigitalManager : SectionManager
{
    /// <summary>
    /// Numbered click targets laid over the clock face; destroyed on the second click so no further
    /// clicks reach MouseDown.
    /// </summary>
    private GameObject Colliderboxs;

    /// <summary>
    /// Root of every per-test object; destroying it in NewTest removes the clock, hands, digits and
    /// labels together.
    /// </summary>
    private GameObject rect;
    private GameObject Player;

    private GameObject Time2;
    private GameObject InputTime;
    /// <summary>
    /// The player's own hour and minute hands on the clock face; the minute hand exists only after
    /// the first click.
    /// </summary>
    private GameObject hours;
    private GameObject minutes;
    private GameObject m_dot;
    /// <summary>
    /// Copies of the correct hands and centre dot, built by SetTime at the target display and then
    /// moved onto the player's clock.
    /// </summary>
    private GameObject m_hours;
    private GameObject m_minutes;

    private GameObject InputBoxD;
    private GameObject InputBoxX;

    private GameObject FButton;
    private GameObject HButton;
    private GameObject moveNumH;
    private GameObject moveNumM;
    private GameObject RLabel;

    /// <summary>
    /// Tablet only: the collider last touched, held until the confirm button commits it through
    /// MouseDown.
    /// </summary>
    private GameObject m_iosClickObj;

    /// <summary>
    /// Index into hour, minute and m_lv; it advances only on a correct Finish, so a failed test
    /// repeats the same time.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 7;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input, including the status bar.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;

    /// <summary>
    /// Digit instances placed by ReplaceTheDigital; clearing the lists does not destroy the
    /// objects, which go with rect.
    /// </summary>
    private List<GameObject> hourArray = new List<GameObject> { };
    private List<GameObject> minuteArray = new List<GameObject> { };
    /// <summary>
    /// Indices 0 to 9 hold the digit children of "Num2", and index 10 holds its "f" child.
    /// </summary>
    private List<GameObject> NumPrefab = new List<GameObject> { };
    private int[] hour;
    private int[] minute;
    /// <summary>
    /// Number of committed clicks in the current test: 0 before the hour is chosen, 1 after, 2 once
    /// the answer is locked.
    /// </summary>
    private int clicks;
    /// <summary>
    /// clicksNum1 is the chosen hour in 1 to 12, and clicksNum2 is the chosen minute, a multiple of
    /// 5 from 0 to 55.
    /// </summary>
    private int clicksNum2;
    private int clicksNum1;
    /// <summary>
    /// Per-test display mode: 0 shows the target as digits, and any other value shows a number with
    /// a text label.
    /// </summary>
    private int[] m_lv;

    /// <summary>
    /// Selects which label suffix CreateScene shows in label mode.
    /// </summary>
    private Pointer pointer;
    private enum Pointer
    {
        clock = 0,
        half = 1,
        past = 2,
        till = 3
    }

    private GameObject Time2Perfab;
    private GameObject InputTimePrefab;
    private GameObject hoursPrefab, minutesPrefab;
    private GameObject ColliderboxsPrefab;

    private GameObject m_BK;

    private GameObject RLabelPrefab;

    /// <summary>
    /// Order matters: the prefabs must be loaded before InitGameVariables reads m_BK, and the
    /// target times must exist before CreateScene reads them.
    /// </summary>
    private void Start()
    {
        base.BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {

    }

    protected override void LoadAssetBundle()
    {
        Font customChineseFont = ResourceManager.Instance.defaultChineseFont;
        Time2Perfab = p_assetBundle.LoadAsset<GameObject>("time2");
        // Sets the font on the prefab asset's twelve numeral children, so every clock instantiated
        // later already uses it.
        for (int i = 1; i <= 12; i++)
        {
            Time2Perfab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = customChineseFont;
            Time2Perfab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = customChineseFont.material;
        }

        InputTimePrefab = p_assetBundle.LoadAsset<GameObject>("InputTime");
        hoursPrefab = p_assetBundle.LoadAsset<GameObject>("hours");
        minutesPrefab = p_assetBundle.LoadAsset<GameObject>("minutes");
        ColliderboxsPrefab = p_assetBundle.LoadAsset<GameObject>("Colliderboxs");
        // Loads "Num2" again on each pass and keeps one child per digit, so NumPrefab[d] draws
        // digit d.
        for (int i = 0; i < 10; i++)
        {
            NumPrefab.Add(p_assetBundle.LoadAsset<GameObject>("Num2").transform.Find(i.ToString()).gameObject);
        }
        NumPrefab.Add(p_assetBundle.LoadAsset<GameObject>("Num2").transform.Find("f").gameObject);

        m_BK = p_assetBundle.LoadAsset<GameObject>("1_2bj");

        RLabelPrefab = p_assetBundle.LoadAsset<GameObject>("Rlabel");
        RLabelPrefab.GetComponent<TextMesh>().font = customChineseFont;
        RLabelPrefab.GetComponent<MeshRenderer>().material = customChineseFont.material;
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTestIsCorrect = true;
        hour = new int[m_maxTest];
        minute = new int[m_maxTest];
        m_lv = new int[m_maxTest];
        pointer = Pointer.clock;

        // Generates a target time for each test; the minute is rounded down to a step that depends
        // on the level.
        for (int i = 0; i < m_maxTest; i++)
        {
            // The integer overload excludes the upper bound, so hours fall in 1 to 12.
            hour[i] = Random.Range(1, 13);
            m_lv[i] = 0;
            if (hour[i] == 13)
            {
                hour[i] = 12;
            }
            // Integer division rounds down: 47 becomes 30 on level 1, 45 on level 2, 40 on level 3
            // and 45 on higher levels; level 0 always uses 0.
            minute[i] = Random.Range(0, 60);
            if (m_currentLevel == 0)
            {
                minute[i] = 0;
            }
            else if (m_currentLevel == 1)
            {
                minute[i] = (minute[i] / 30) * 30;
            }
            else if (m_currentLevel == 2)
            {
                minute[i] = (minute[i] / 15) * 15;
            }
            else if (m_currentLevel == 3)
            {
                minute[i] = (minute[i] / 10) * 10;
            }
            else
            {
                minute[i] = (minute[i] / 5) * 5;
            }
            if (minute[i] == 60)
            {
                minute[i] = 0;
            }
            // A time equal to the previous one is regenerated by repeating the same index. Only
            // adjacent tests are compared, so a time can recur later.
            if (i > 0)
            {
                if (hour[i] == hour[i - 1] && minute[i] == minute[i - 1])
                {
                    i--;
                }
            }
        }
        // Swaps the scene's "Background" sprite for the one from the asset bundle.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Hides the tablet confirm button so no stale selection from a previous test can be committed.
    /// </summary>
    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);
        CreateScene();
        p_player.transform.position = new Vector3(-9.0f, -4.0f, 0);
    }
    // mouseActions
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped during the answer animation, before the base class or redo handling
        // sees it.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        // Redo rebuilds the scene and then falls through to the checks below.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status-bar controls stop here; every sender past this point has its name parsed as an
        // integer.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // eventString:
        // enter: mouse enter, 
        // exit: mouse exit
        // down: mouse down
        // up: mouse up

        if (ResourceManager.Instance.isTablet)
        {
            // On tablets, enter or down only previews and records a choice; the separate confirm
            // button commits it.
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter" || eventString == "down")
                {
                    // Collider names are positions where "1" sits at 12 o'clock, so the hand angle
                    // is -(position-1)*30 degrees clockwise, and position 4 gives -90.
                    int position = int.Parse(sender.name);
                    if (clicks == 0)
                    {
                        hours.transform.eulerAngles = new Vector3(0, 0, -(position - 1) * 30);
                    }
                    else
                    {
                        minutes.transform.eulerAngles = new Vector3(0, 0, -(position - 1) * 30);
                        // While the minute is being chosen, the hour hand also advances 2.5
                        // degrees per 5-minute step: hour 3 at position 7 gives -90-15 = -105.
                        hours.transform.eulerAngles = new Vector3(0, 0, -clicksNum1 * 30 - (position - 1) * 2.5f);
                    }

                    //iOS follows this path
                    m_iosClickObj = sender; //record the clicked one
                    // Showing the confirm button now lets the recorded collider be committed.
                    ChangeiOSConfirmButton(true);
                }
            }
            // Commits only if something was selected, then clears the selection so a second press
            // does nothing.
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                if (m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    ChangeiOSConfirmButton(false);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // On desktop, hovering previews the hand and pressing commits the click at once.
            int position = int.Parse(sender.name);
            if (eventString == "enter")
            {
                if (clicks == 0)
                {
                    hours.transform.eulerAngles = new Vector3(0, 0, -(position - 1) * 30);
                }
                else
                {
                    minutes.transform.eulerAngles = new Vector3(0, 0, -(position - 1) * 30);
                    hours.transform.eulerAngles = new Vector3(0, 0, -clicksNum1 * 30 - (position - 1) * 2.5f);
                }
            }
            else if (eventString == "exit")
            {
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Resets the animation lock and rebuilds the scene for the current m_currentTest index.
    /// </summary>
    protected override void NewTest()
    {
        if (rect)
        {
            Destroy(rect);
        }
        m_duringAnimation = false;
        BuildSectionUI();
    }

    /// <summary>
    /// Marks the test as not correct and rebuilds the same time from the first click.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();

    }

    /// <summary>
    /// On success the test index advances before the progress fraction is taken, so the third
    /// correct answer reports 3/7, about 0.43.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            // The float casts prevent integer division, which would give 0 until the last test.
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

    /// <summary>
    /// Called once per committed click; clicks decides whether the click sets the hour or the
    /// minute.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        int position = int.Parse(sender.name);
        clicks += 1;
        if (clicks == 1)
        {
            // Position 1 maps to 0, which is shown as 12 because target hours run from 1 to 12.
            clicksNum1 = position - 1;
            if (clicksNum1 == 0)
            {
                clicksNum1 = 12;
            }
            // The minute hand appears only now, starting at the same angle as the chosen hour.
            minutes = Instantiate(minutesPrefab);
            minutes.transform.position = Time2.transform.position;
            minutes.transform.SetParent(rect.transform);
            minutes.transform.eulerAngles = new Vector3(0, 0, -(position - 1) * 30);
        }
        else if (clicks == 2)
        {
            // From here until NewTest, MouseActions ignores input.
            m_duringAnimation = true;

            // Each position is five minutes: position 1 gives 0 and position 12 gives 55.
            clicksNum2 = (position - 1) * 5;
            // Removing the colliders stops any further selection in this test.
            Destroy(Colliderboxs);
            if (clicksNum1 == hour[m_currentTest] && clicksNum2 == minute[m_currentTest])
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            SetTime(clicksNum1, clicksNum2);
        }
    }

    /// <summary>
    /// Resets the click count and rebuilds every object of the current test under a fresh rect.
    /// </summary>
    private void CreateScene()
    {
        clicks = 0;
        rect = new GameObject("rect");

        Time2 = Instantiate(Time2Perfab);
        Time2.transform.position = new Vector3(-2.9999998f, 1.65f, 0);
        Time2.transform.SetParent(rect.transform);
        hours = Instantiate(hoursPrefab);
        hours.transform.position = Time2.transform.position;
        hours.transform.SetParent(rect.transform);
        hours.transform.eulerAngles = new Vector3(0, 0, 0);

        // The colliders are parented to the clock face at its origin, so they track the numerals.
        Colliderboxs = Instantiate(ColliderboxsPrefab);
        Colliderboxs.transform.SetParent(Time2.transform);
        Colliderboxs.transform.localPosition = Vector3.zero;

        // Digit mode hides the FRect and HRect sub-slots and the Rect child, then fills in digits
        // for the target.
        if (m_lv[m_currentTest] == 0)
        {
            InputTime = Instantiate(InputTimePrefab);
            InputTime.transform.position = new Vector3(4.3f, 3.75f, 0);
            InputTime.transform.Find("FRect").Find("FRect1").gameObject.SetActive(false);
            InputTime.transform.Find("FRect").Find("FRect2").gameObject.SetActive(false);
            InputTime.transform.Find("FRect").Find("FRect3").gameObject.SetActive(false);
            InputTime.transform.Find("Rect").gameObject.SetActive(false);
            InputTime.transform.Find("HRect").gameObject.SetActive(true);
            InputTime.transform.Find("HRect").Find("HRect1").gameObject.SetActive(false);
            InputTime.transform.Find("HRect").Find("HRect2").gameObject.SetActive(false);
            InputTime.transform.SetParent(rect.transform);
            ReplaceTheDigital();
        }
        else
        {
            // Label mode shows the target hour as a number and a suffix chosen by pointer, in the
            // same colour.
            RLabel = Instantiate(RLabelPrefab);
            RLabel.GetComponent<MeshRenderer>().enabled = true;
            RLabel.transform.Find("H").gameObject.SetActive(false);
            RLabel.transform.Find("M").gameObject.SetActive(false);
            RLabel.transform.position = new Vector3(4.3f, 3.5f, 0);
            RLabel.transform.SetParent(rect.transform);
            RLabel.GetComponent<TextMesh>().color = new Color32(123, 216, 236, 255);
            if (pointer == Pointer.till)
            {
                RLabel.GetComponent<TextMesh>().text = " 点四十五";
            }
            if (pointer == Pointer.past)
            {
                RLabel.GetComponent<TextMesh>().text = " 点三十";
            }
            if (pointer == Pointer.clock)
            {
                RLabel.GetComponent<TextMesh>().text = " 点";
            }
            if (pointer == Pointer.half)
            {
                RLabel.GetComponent<TextMesh>().text = " 点半";
            }
            moveNumH = Instantiate(RLabelPrefab);
            moveNumH.GetComponent<MeshRenderer>().enabled = true;
            moveNumH.transform.Find("H").gameObject.SetActive(false);
            moveNumH.transform.Find("M").gameObject.SetActive(false);
            moveNumH.transform.SetParent(rect.transform);
            moveNumH.GetComponent<TextMesh>().color = new Color32(123, 216, 236, 255);
            moveNumH.GetComponent<TextMesh>().text = hour[m_currentTest].ToString();
            // The number sits 0.8 left of a short label, or 1.5 left with the label moved to 5.1
            // when the text is longer.
            if (pointer == Pointer.clock)
            {
                RLabel.transform.position = new Vector3(4.7f, 3.5f, 0);
                moveNumH.transform.position = new Vector3(RLabel.transform.position.x - 0.8f, RLabel.transform.position.y, 0);
            }
            else
            {
                RLabel.transform.position = new Vector3(5.1f, 3.5f, 0);
                moveNumH.transform.position = new Vector3(RLabel.transform.position.x - 1.5f, RLabel.transform.position.y, 0);
            }

        }
    }

    /// <summary>
    /// Writes the target as digits at fixed local slots under FRect and HRect.
    /// </summary>
    private void ReplaceTheDigital()
    {
        hourArray.Clear();
        minuteArray.Clear();
        GameObject tep;
        // A one-digit hour takes only the right slot at 0.6; for 11 the digits are NumPrefab[1] at
        // -0.35 and 0.6.
        if (hour[m_currentTest] < 10)
        {
            tep = Instantiate(NumPrefab[hour[m_currentTest]]);
            tep.transform.SetParent(InputTime.transform.Find("FRect"));
            tep.transform.localPosition = new Vector3(0.6f, 0, 0);
            SpriteRenderer sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            // Each digit's "t" child sprite is drawn one sorting step lower.
            sr.sortingOrder -= 1;
            hourArray.Add(tep);
        }
        else
        {
            tep = Instantiate(NumPrefab[hour[m_currentTest] / 10]);
            tep.transform.SetParent(InputTime.transform.Find("FRect"));
            tep.transform.localPosition = new Vector3(-0.35f, 0, 0);
            SpriteRenderer sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            hourArray.Add(tep);

            tep = Instantiate(NumPrefab[hour[m_currentTest] % 10]);
            tep.transform.SetParent(InputTime.transform.Find("FRect"));
            tep.transform.localPosition = new Vector3(0.6f, 0, 0);
            sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            hourArray.Add(tep);

        }
        // Minutes are always two digits: 5 becomes "0" and "5", and 45 becomes "4" and "5".
        if (minute[m_currentTest] < 10)
        {
            tep = Instantiate(NumPrefab[0]);
            tep.transform.SetParent(InputTime.transform.Find("HRect"));
            tep.transform.localPosition = new Vector3(-0.6f, 0, 0);
            SpriteRenderer sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            minuteArray.Add(tep);

            tep = Instantiate(NumPrefab[minute[m_currentTest]]);
            tep.transform.SetParent(InputTime.transform.Find("HRect"));
            tep.transform.localPosition = new Vector3(0.45f, 0, 0);
            sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            minuteArray.Add(tep);
        }
        else
        {
            tep = Instantiate(NumPrefab[minute[m_currentTest] / 10]);
            tep.transform.SetParent(InputTime.transform.Find("HRect"));
            tep.transform.localPosition = new Vector3(-0.6f, 0, 0);
            SpriteRenderer sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            minuteArray.Add(tep);

            tep = Instantiate(NumPrefab[minute[m_currentTest] % 10]);
            tep.transform.SetParent(InputTime.transform.Find("HRect"));
            tep.transform.localPosition = new Vector3(0.45f, 0, 0);
            sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            minuteArray.Add(tep);
        }
    }

    /// <summary>
    /// Half-scale variant that places the digits at world positions around two given centres
    /// instead of fixed local slots.
    /// </summary>
    private void ReplaceTheDigital(Vector3 tepH, Vector3 tepM)
    {
        hourArray.Clear();
        minuteArray.Clear();
        GameObject tep;
        if (hour[m_currentTest] < 10)
        {
            tep = Instantiate(NumPrefab[hour[m_currentTest]]);
            tep.transform.SetParent(InputTime.transform.Find("FRect"));
            tep.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            // A single hour digit is centred on tepH; two digits sit at tepH.x - 0.25 and tepH.x +
            // 0.25.
            tep.transform.position = new Vector3(tepH.x, tepH.y, 0);
            SpriteRenderer sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            hourArray.Add(tep);
        }
        else
        {
            tep = Instantiate(NumPrefab[hour[m_currentTest] / 10]);
            tep.transform.SetParent(InputTime.transform.Find("FRect"));
            tep.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            tep.transform.position = new Vector3(tepH.x - 0.25f, tepH.y, 0);
            SpriteRenderer sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            hourArray.Add(tep);
            tep = Instantiate(NumPrefab[hour[m_currentTest] % 10]);
            tep.transform.SetParent(InputTime.transform.Find("FRect"));
            tep.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            tep.transform.position = new Vector3(tepH.x + 0.25f, tepH.y, 0);
            sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            hourArray.Add(tep);
        }
        // The minute row begins with the "f" element at tepM.x - 0.6, followed by two zero-padded
        // digits at -0.2 and +0.3.
        tep = Instantiate(NumPrefab[10]);
        tep.transform.SetParent(InputTime.transform.Find("HRect"));
        tep.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        tep.transform.position = new Vector3(tepM.x - 0.6f, tepM.y, 0);
        SpriteRenderer sr1 = tep.transform.Find("t").GetComponent<SpriteRenderer>();
        sr1.sortingOrder -= 1;
        minuteArray.Add(tep);


        if (minute[m_currentTest] < 10)
        {
            tep = Instantiate(NumPrefab[0]);
            tep.transform.SetParent(InputTime.transform.Find("HRect"));
            tep.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            tep.transform.position = new Vector3(tepM.x - 0.2f, tepM.y, 0);
            SpriteRenderer sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            minuteArray.Add(tep);

            tep = Instantiate(NumPrefab[minute[m_currentTest]]);
            tep.transform.SetParent(InputTime.transform.Find("HRect"));
            tep.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            tep.transform.position = new Vector3(tepM.x + 0.3f, tepM.y, 0);
            sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            minuteArray.Add(tep);
        }
        else
        {
            tep = Instantiate(NumPrefab[minute[m_currentTest] / 10]);
            tep.transform.SetParent(InputTime.transform.Find("HRect"));
            tep.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            tep.transform.position = new Vector3(tepM.x - 0.2f, tepM.y, 0);
            SpriteRenderer sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            minuteArray.Add(tep);

            tep = Instantiate(NumPrefab[minute[m_currentTest] % 10]);
            tep.transform.SetParent(InputTime.transform.Find("HRect"));
            tep.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            tep.transform.position = new Vector3(tepM.x + 0.3f, tepM.y, 0);
            sr = tep.transform.Find("t").GetComponent<SpriteRenderer>();
            sr.sortingOrder -= 1;
            minuteArray.Add(tep);
        }
    }

    /// <summary>
    /// H and M are the player's answer; the copies are built from the stored target time, not from
    /// the answer.
    /// </summary>
    private void SetTime(int H, int M)
    {
        // Cloning the player's hour hand copies its look; its angle is then replaced by the
        // correct one.
        m_hours = Instantiate(hours);
        m_hours.transform.SetParent(rect.transform);
        m_hours.transform.position = new Vector3(4.3f, 1.0f);
        // The hour hand moves 30 degrees per hour plus 0.5 per minute: 3:30 gives 360-90-15 = 255,
        // the same as the -105 preview.
        m_hours.transform.eulerAngles = new Vector3(0, 0, 360 - hour[m_currentTest] * 30 - minute[m_currentTest] * (0.5f));

        m_minutes = Instantiate(minutes);
        m_minutes.transform.SetParent(rect.transform);
        m_minutes.transform.position = new Vector3(4.3f, 1.0f);
        // Six degrees per minute: 30 minutes gives 180.
        m_minutes.transform.eulerAngles = new Vector3(0, 0, 360 - minute[m_currentTest] * 6);

        // The dot is copied from the clock face so the moved hands keep a centre cap.
        m_dot = Instantiate(Time2.transform.Find("dot").gameObject);
        m_dot.transform.SetParent(rect.transform);
        m_dot.transform.position = new Vector3(4.3f, 1.0f);

        // The rest runs as a coroutine, so the answer feedback plays over several seconds without
        // blocking.
        StartCoroutine(MoveTime(H, M));

    }

    private IEnumerator MoveTime(int H, int M)
    {
        yield return new WaitForSeconds(0.5f);
        // All three copies travel in one second to the player's clock centre, the shared position
        // of both player hands.
        iTween.MoveTo(m_hours, iTween.Hash("x", hours.transform.position.x, "y", hours.transform.position.y, "easeType", "linear", "time", 1.0f));
        iTween.MoveTo(m_minutes, iTween.Hash("x", minutes.transform.position.x, "y", minutes.transform.position.y, "easeType", "linear", "time", 1.0f));
        iTween.MoveTo(m_dot, iTween.Hash("x", minutes.transform.position.x, "y", minutes.transform.position.y, "easeType", "linear", "time", 1.0f));
        // Waits slightly longer than the one-second move so the copies have arrived before any
        // feedback starts.
        yield return new WaitForSeconds(1.1f);
        // Each player hand that differs from the target is tinted red separately, so a right hour
        // with a wrong minute marks only the minute hand.
        if (H != hour[m_currentTest] || M != minute[m_currentTest])
        {
            m_currentTestIsCorrect = false;
            if (H != hour[m_currentTest])
            {
                hours.transform.Find("enter").GetComponent<SpriteRenderer>().color = Color.red;
            }
            if (M != minute[m_currentTest])
            {
                minutes.transform.Find("enter").GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.5f);
            // Moves the middle beacon beside the player's hour hand.
            p_beaconMiddle.transform.position = new Vector3(hours.transform.position.x - 0.5f, 0, 0);
            // Wrong hands slide to y -5.2 while turning to -90 degrees over one second.
            if (H != hour[m_currentTest])
            {
                iTween.MoveTo(hours, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(hours, iTween.Hash("z", -90.0f, "easeType", "linear", "time", 1));
            }
            if (M != minute[m_currentTest])
            {
                iTween.MoveTo(minutes, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
                iTween.RotateTo(minutes, iTween.Hash("z", -90.0f, "easeType", "linear", "time", 1));
            }
        }
        // A correct answer finishes at once; otherwise the extra second lets the dropped hands
        // finish moving first.
        if (m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            yield return new WaitForSeconds(1.0f);
            Finish();
        }
    }
}
