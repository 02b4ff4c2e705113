/*
 * Runs a seven-round time-of-day quiz on a horizontal timeline from x = -8 to 8, where the left
 * half is am, the right half is pm, and each hour takes 8/12 units. Start loads prefabs, draws a
 * random hour and half-hour minute with am or pm for each round, then builds the first round.
 * Update slides a pointer with clock hands under the mouse. A click sends the time label to the
 * target spot, and when that tween ends, judge compares the pointer with the target to pick the
 * success or failure path. Finish then leads through a coroutine to OnTestFinished, and NewTest
 * tears down the round's objects and rebuilds them for the current index.
 */
using UnityEngine;
using System.Collections;


public class GDTTimeOfDayEarthManager : SectionManager
{
    /// <summary>
    /// Picks which half of the timeline a round uses: am maps to x from -8 to 0, pm to x from 0 to
    /// 8.
    /// </summary>
    private enum timeFrame
    {
        am = 0,
        pm = 1,
    }

    /// <summary>
    /// Everything built per round is parented under m_parent, so destroying it clears the label,
    /// line, pointer, target and scroller at once; m_BKText is not under it and survives. Resetting
    /// m_duringAnimation here is what re-enables input after a click.
    /// </summary>
    protected override void NewTest()
    {
        if (m_parent)
        {
            Destroy(m_parent);
        }

        m_isPlayLang = false;
        m_duringAnimation = false;

        BuildSectionUI();
    }

    /// <summary>
    /// Repeats the same round: m_currentTest is not advanced, only the flag is cleared before
    /// rebuilding.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Success and failure both go through WaitOnFailure; only the failure branch also updates the
    /// status bar, since the success branch already did so in judge.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            UpdatePlayerOnSuccess();
        }
        else
        {
            UpdatePlayerOnFailure();

            UpdateStatusBarOnFailure();
        }
    }

    private void UpdatePlayerOnFailure()
    {
        StartCoroutine(WaitOnFailure());
    }

    /// <summary>
    /// Branches on m_currentTestIsCorrect: a correct round calls OnTestFinished at once, a wrong
    /// one only after a two-second pause.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        if (m_currentTestIsCorrect)
        {
            OnTestFinished();
        }
        else
        {
            yield return new WaitForSeconds(2.0f);
            OnTestFinished();
        }
    }

    private void UpdatePlayerOnSuccess()
    {
        StartCoroutine(WaitOnFailure());
    }

    /// <summary>
    /// Invoked by name through the iTween oncomplete set in MouseDown. Raising m_parent by one unit
    /// moves the pointer and target together, so only their x gap decides the answer.
    /// </summary>
    IEnumerator judge()
    {
        m_isPlayLang = true;
        //移动展示区
        iTween.MoveBy(m_parent, iTween.Hash("y", 1.0f, "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);

        GameObject m_palyer = m_index.transform.Find("player").gameObject;

        // The tolerance is 0.65 units; at 8/12 units per hour this is 0.65 / (8/12) * 60 = 58.5
        // minutes either side of the target time.
        if (m_palyer.transform.position.x - m_shu.transform.position.x < 0.65f && m_palyer.transform.position.x - m_shu.transform.position.x > -0.65f)
        {
            m_currentTestIsCorrect = true;
            iTween.MoveTo(m_palyer, iTween.Hash("y", m_shu.transform.position.y, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            
            //将Player对象挂载到书下,展示书:
            m_palyer.transform.SetParent(m_shu.transform);
            // With the pointer now a child of m_shu, Update's move of m_shu carries it along and
            // calls Finish once x passes 10.
            m_isPlayShu = true;
            //开启和兔子右下角气泡Enter
            m_palyer.transform.Find("enter").gameObject.SetActive(true);
            //关闭红色指针
            m_palyer.GetComponent<SpriteRenderer>().enabled = false;

            // Only a success advances the round; for example, after the third success the bar gets
            // 3 / 7 ≈ 0.43.
            m_currentTest++;

            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            //指针全部离开区域
            iTween.MoveTo(m_palyer, iTween.Hash("y", -6.5f, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);

            //指针L晃动
            m_palyer.transform.Find("L").gameObject.SetActive(true);

            // Rocks the time label twice, each swing being 0.25 s of rotation followed by a 0.3 s
            // wait, before Finish.
            for (int i = 0; i < 2; i++)
			{
                //左晃
                iTween.RotateTo(m_tips, iTween.Hash("z", 7.0f, "easeType", "linear", "time", 0.25f));
                yield return new WaitForSeconds(0.3f);
                //右晃
                iTween.RotateTo(m_tips, iTween.Hash("z", -7.0f, "easeType", "linear", "time", 0.25f));
                yield return new WaitForSeconds(0.3f);
			}

            m_currentTestIsCorrect = false;
            Finish();
        }
    }

    /// <summary>
    /// Root of the per-round objects; BuildSectionUI creates it and NewTest destroys it.
    /// </summary>
    private GameObject m_parent;

    private GameObject m_line;
    private GameObject m_index;
    private GameObject m_tips;
    private GameObject m_shu;
    private GameObject m_lang;
    //大板子贴图
    private GameObject m_BKText;

    /// <summary>
    /// Round count; it also sizes m_hour, m_minute and m_TF, which are all indexed by
    /// m_currentTest.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from a click until NewTest; it blocks both MouseActions and pointer following in
    /// Update.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel = 0;
    private int[] m_hour;
    private int[] m_minute;
    private timeFrame[] m_TF;
    /// <summary>
    /// m_isPlayLang drives the m_lang scroll in Update, and m_isPlayShu drives the target's exit
    /// move.
    /// </summary>
    private bool m_isPlayLang = false;
    private bool m_isPlayShu = false;

    //For Animation
    Vector3 v3 = Vector3.zero;

    //完整时间模板
    private GameObject m_linePrefab, m_indexPrefan, m_tipsPrefab, m_shuPrefab, m_langPrefab;
    //整个背景图
    private GameObject m_BK, m_BK_1, m_BKTextPrefab;
    //主角兔子贴图
    private GameObject m_tuziLan;

    /// <summary>
    /// Order matters: prefabs must be loaded before InitGameVariables edits them, and the arrays
    /// must exist before BuildSectionUI reads m_TF, m_hour and m_minute.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    void Update()
    {
        if (p_blocked)
        {
            return;
        }

        // Moves by a fixed 0.015 per frame, not per second, and wraps back to x = 0 once past
        // 15.8.
        if (m_isPlayLang && m_lang)
        {
            m_lang.transform.Translate(Vector3.right * 0.015f);
            if (m_lang.transform.position.x > 15.8f)
            {
                m_lang.transform.position = new Vector3(0, m_lang.transform.position.y);
            }
        }
        if (m_isPlayShu && m_shu)
        {
            m_shu.transform.Translate(Vector3.right * 0.03f);
            if (m_shu.transform.position.x > 10.0f)
            {
                m_isPlayShu = false;
                Finish();
            }
        }

        //指针跟随鼠标
        if (!m_duringAnimation)
        {
            // The pointer follows the mouse only while it is below world y = 0, with x clamped to
            // the timeline's -8..8.
            v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (v3.y < 0.0f)
            {
                if (v3.x > 8.0f)
                {
                    v3.x = 8.0f;
                }
                if (v3.x < -8.0f)
                {
                    v3.x = -8.0f;
                }
                m_index.transform.position = new Vector3(v3.x, -4.0f);

                //时针，分针
                int hour = (int)((v3.x + 8.0f) / (8.0f / 12.0f)) % 12;
                int minute = (int)((v3.x + 8.0f) % (8.0f / 12.0f) / (8.0f / 12.0f / 60.0f));
                m_index.transform.Find("H").eulerAngles = new Vector3(0, 0, -hour * 30.0f - minute * 0.5f);
                m_index.transform.Find("M").eulerAngles = new Vector3(0, 0, -minute * 6.0f);

                // Outside the middle half of the line (x beyond ±4), enter/Y shows instead of
                // enter/T. The enter dial turns from 0° at x = -8 to -90° at x = 0 and -180° at x
                // = 8.
                if (v3.x < -4.0f || v3.x > 4.0f)
                {
                    m_line.transform.Find("enter/T").gameObject.SetActive(false);
                    m_line.transform.Find("enter/Y").gameObject.SetActive(true);
                }
                else
                {
                    m_line.transform.Find("enter/T").gameObject.SetActive(true);
                    m_line.transform.Find("enter/Y").gameObject.SetActive(false);
                }
                m_line.transform.Find("enter").eulerAngles = new Vector3(0, 0, -180.0f * ((v3.x + 8.0f) / 16.0f));
            }
        }
    }

    /// <summary>
    /// Fonts are assigned onto the loaded prefab assets, so every later Instantiate of the label
    /// and board text inherits them.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        //完整模板
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Z");
        m_indexPrefan = p_assetBundle.LoadAsset<GameObject>("Section5_index");
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_tips");
        m_tipsPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_tipsPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

        m_shuPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Shu");
        m_langPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_lang");

        //整个背景图
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_BG");
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section5_BG1");
        m_BKTextPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_BKtext");

        m_BKTextPrefab.GetComponent<TextMesh>().font = font;
        m_BKTextPrefab.GetComponent<MeshRenderer>().material = font.material;

        //主角兔子贴图
        m_tuziLan = p_assetBundle.LoadAsset<GameObject>("Section5_player");
    }

    /// <summary>
    /// Random.Range with int arguments excludes the maximum, so hours fall in 1..12 and minutes in
    /// 0..59 before rounding.
    /// </summary>
    protected override void InitGameVariables()
    {
        //Get current level from GameController
        m_currentLevel = GameController.Instance.currentLevel;

        m_currentTestIsCorrect = true;

        
        m_hour = new int[m_maxTest];
        m_minute = new int[m_maxTest];
        m_TF = new timeFrame[m_maxTest];

        //Generate random numbers for hour and minute hands
        for (int i = 0; i < m_maxTest; i++)
        {
            //Hour
            m_hour[i] = Random.Range(1, 13);

            //Adjust hour if we're using 12-hour clock
            if (m_hour[i] == 13) { m_hour[i] = 12; }

            //Minute, rounded to 0 or 30
            m_minute[i] = Random.Range(0, 60);
            // Minutes collapse to a half hour: 0..29 becomes 0, and 30..59 becomes 30.
            if (m_minute[i] >= 30)
            {
                m_minute[i] = 30;
            }
            else
            {
                m_minute[i] = 0;
            }
            
            //Check if we need to adjust numbers for easy mode
            if (m_currentLevel == 0)
            {
                // Level 0 keeps only 6 and 12 as hours; for example, 4 becomes 6 and 9 becomes 12.
                if (m_hour[i] > 6)
                {
                    m_hour[i] = 12;
                }
                else
                {
                    m_hour[i] = 6;
                }
            }
            //时间轴
            //Set "am" or "pm"
            if (Random.Range(0, 10) < 5)
            {
                // Values 0..4 out of 0..9 give am, so each half is equally likely.
                m_TF[i] = timeFrame.am;
            }
            else
            {
                m_TF[i] = timeFrame.pm;
            }

            //Check if we need to adjust numbers to avoid reoccurring time combination "i--"
            if (i > 0 && m_hour[i] == m_hour[i-1] && m_minute[i] == m_minute[i-1])
            {
                // Redraws slot i when it repeats the previous round's hour and minute. Am/pm is
                // not compared, and rounds before the previous one are not checked.
                i--;
            }
        }
        
        //Generate new background
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

        // Background pieces are set once here rather than per round, so NewTest does not destroy
        // them.
        GameObject bk1 = Instantiate(m_BK_1);
        bk1.transform.position = new Vector3(0.0f, 5.6f, 0.0f);


        //Double-check giving new sprites to GameObjects
        if (ResourceManager.Instance.p_isMale && m_tuziLan)
        {
            // Writes onto the pointer prefab itself, so each m_index instantiated later shows
            // these sprites.
            m_indexPrefan.transform.Find("player").GetComponent<SpriteRenderer>().sprite = m_tuziLan.GetComponent<SpriteRenderer>().sprite;
            //Child
            m_indexPrefan.transform.Find("player").Find("enter").GetComponent<SpriteRenderer>().sprite = m_tuziLan.transform.Find("enter").GetComponent<SpriteRenderer>().sprite;
        }
    }

    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);

        p_player.SetActive(false);
        v3 = Vector3.zero;
        // A fresh root is made each round; NewTest destroys the previous one before calling here.
        m_parent = new GameObject("Parent");

        //大板子上面文本,只需要实例化一次
        if (!m_BKText)
        {
            m_BKText = Instantiate(m_BKTextPrefab);
            m_BKText.transform.position = new Vector3(6.0f, 1.5f);
        }

        //时间文本
        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.position = new Vector3(m_BKText.transform.position.x, m_BKText.transform.position.y + 0.4f);
        m_tips.transform.SetParent(m_parent.transform);

        if (m_TF[m_currentTest] == timeFrame.am)
        {
            // Pads a zero minute, so 6 and 0 show as 6:00 am; 30 is shown as is, for example 3:30
            // pm.
            m_tips.transform.Find("text").GetComponent<TextMesh>().text = m_hour[m_currentTest] + ":" + m_minute[m_currentTest] + (m_minute[m_currentTest] == 0 ? "0" : string.Empty) + " am";
        }
        else
        {
            m_tips.transform.Find("text").GetComponent<TextMesh>().text = m_hour[m_currentTest] + ":" + m_minute[m_currentTest] + (m_minute[m_currentTest] == 0 ? "0" : string.Empty) + " pm";
        }

        m_line = Instantiate(m_linePrefab);
        m_line.transform.position = new Vector3(0f, -4f);
        m_line.transform.SetParent(m_parent.transform);
        m_line.transform.Find("enter/T").gameObject.SetActive(true);

        //index为指针
        m_index = Instantiate(m_indexPrefan);
        m_index.transform.position = new Vector3(0f, -4f);
        m_index.transform.SetParent(m_parent.transform);

        //设置期望结果，用于书本移动，只要Player指针与书本有相交则判题正确
        int h = m_hour[m_currentTest] == 12 ? 0 : m_hour[m_currentTest];//时针重叠问题
        int min = m_minute[m_currentTest];
        float x = 0;
        if (m_TF[m_currentTest] == timeFrame.am)
        {
            // For the target x, 12 counts as 0, so 12:00 am lands at -8 and 12:00 pm at 0. For
            // example, 3:30 pm gives 3 * 2/3 + 30 * (2/3) / 60 ≈ 2.33. This must match the formula
            // in MouseDown, or the label and target would part.
            x = -8.0f + h * (8.0f / 12.0f) + min * (8.0f / 12.0f / 60.0f);
        }
        else
        {
            x = h * (8.0f / 12.0f) + min * (8.0f / 12.0f / 60.0f);
        }
        m_shu = Instantiate(m_shuPrefab);
        m_shu.transform.position = new Vector3(x, -6.3f);
        m_shu.transform.SetParent(m_parent.transform);

        m_lang = Instantiate(m_langPrefab);
        m_lang.transform.position = new Vector3(0, -6.95f);
        m_lang.transform.SetParent(m_parent.transform);

        // The confirm button is hidden at the start of the build and shown again only on tablets.
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(true);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Ignores all input, base handling included, while a click's animation runs.
        if (m_duringAnimation)
        {
            return;
        }

        //Before handling any game logic, call base mouse functions 
        base.MouseActions(sender, eventString);

        //After calling base functions, check if we can accept any user actions
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        //Preclude statusBar/seaweed from being used to move the slider
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On tablets, only a down on the confirm button submits, and it hides the button first.
        // Elsewhere, any down on an object outside the status bar submits, while enter and exit
        // are ignored.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                ChangeiOSConfirmButton(false);
                MouseDown(sender);
            }
        }
        else//点击时间轴对象
        {
            if (eventString == "enter" || eventString == "exit")
            { }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Locks input, then flies the time label to the round's target point on the line in one
    /// second; judge runs when the tween completes. The x values repeat the am and pm formulas from
    /// BuildSectionUI.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;

        int h = m_hour[m_currentTest] == 12 ? 0 : m_hour[m_currentTest];
        int min = m_minute[m_currentTest];
        if (m_TF[m_currentTest] == timeFrame.am)
        {
            iTween.MoveTo(m_tips, iTween.Hash("x", -8.0f + h * (8.0f / 12.0f) + min * (8.0f / 12.0f / 60.0f), "y", -4.0f, "easeType", "linear", "time", 1, "oncomplete", "judge", "onCompleteTarget", gameObject));
        }
        else
        {
            iTween.MoveTo(m_tips, iTween.Hash("x", h * (8.0f / 12.0f) + min * (8.0f / 12.0f / 60.0f), "y", -4.0f, "easeType", "linear", "time", 1, "oncomplete", "judge", "onCompleteTarget", gameObject));
        }
    }
}
