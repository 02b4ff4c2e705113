/*
 * Runs a clock-reading exercise. Each round draws a random time on an analog clock, hides one hand
 * behind a "?" tip, and asks the player to pick the matching hand button. Start loads assets and
 * builds the first round. After the player picks, a clone of the picked hand replaces the buttons,
 * and iTween callbacks named by string (setText, then MoveText, and playerGo after a wrong pick)
 * carry it onto the clock before Finish scores the round. All round objects sit under rect, so
 * NewTest clears a round by destroying rect, and BuildSectionUI draws a fresh time after a correct
 * answer or replays the same one otherwise.
 */
using UnityEngine;
using System.Collections;
using System;

public class TimeToTheMinuteHoursAndMinutesManager : SectionManager
{
    private GameObject m_walkingPath;
    private GameObject NumLable;
    private GameObject Timecalibration;
    /// <summary>
    /// Hours, Minutes and Seconds hold the hand objects taken out of the current clock instance and
    /// reparented under rect; their "tip" children carry the demo highlights and the "?" prompt.
    /// </summary>
    private GameObject Hours;
    private GameObject Minutes;
    private GameObject Seconds;
    private GameObject RLable;
    private GameObject TextLable;
    /// <summary>
    /// Root container for every object of one round; destroying it in NewTest removes the clock,
    /// path, buttons and the moving hand clone together.
    /// </summary>
    private GameObject rect;
    /// <summary>
    /// Holds the hour button until an answer is given, then is reassigned to the hand clone that
    /// animates onto the clock, so setText and MoveText act on that clone through this field.
    /// </summary>
    private GameObject m_hourButton;
    private GameObject m_minuteButton;
    private GameObject m_secondButton;
    private GameObject Times;

    private GameObject m_tip;
    //iOS专用选择目标
    private GameObject m_iosClickObj;

    /// <summary>
    /// Count of rounds passed; it only rises on a correct answer outside prompt mode, so it drives
    /// both the progress bar and the demo check m_currentTest &lt; 3 in CreateScene.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Denominator for progress: after 3 passed rounds the status bar gets 3 / 7 ≈ 0.43, and 7 / 7
    /// = 1.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Result of the last answer, and also the switch BuildSectionUI reads to choose between a new
    /// random time and a replay of the current one.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Input gate: MouseActions returns at once while this is true, covering the demo tip sequence
    /// and the hand-clone animation; NewTest, Lv2 and addRectManager2 clear it.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// Kept across rounds, so a replay after a wrong answer or redo shows exactly the same time.
    /// </summary>
    private int hour, minute, second;
    private string m_setScene;
    /// <summary>
    /// Which hand the current question hides; an answer is correct only when the picked button's
    /// name matches it.
    /// </summary>
    private Pointers pointer;
    private Vector2 mouse;
    //Prefabs
    private GameObject m_walkingPathPrefab;
    private GameObject m_buttonPrefab;
    private GameObject TimecalibrationPrefab;
    private GameObject m_BK1;
    private GameObject m_jinshouziPrefab;
    /// <summary>
    /// Pulsing hint object placed on the correct button in prompt mode; setjinshouzhi loops while
    /// it exists, and answering destroys it.
    /// </summary>
    private GameObject m_jinshouzi;

    /// <summary>
    /// H, M and S name the hour, minute and second hand that a round can hide.
    /// </summary>
    private enum Pointers
    {
        H, M, S
    }

    private void Start()
    {
        // LoadAssetBundle must run before InitGameVariables, which reads the background sprite
        // from m_BK1 loaded there.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {
    }


    /// <summary>
    /// 加载素材
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font _displayFont = ResourceManager.Instance.defaultChineseFont;

        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Button");
        // The font and its material are set on the prefab asset itself, so every button
        // instantiated from it in CreateScene shows the text in this font.
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = _displayFont;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = _displayFont.material;

        TimecalibrationPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_SC");

        if(TimecalibrationPrefab.transform.Find("seconds"))
        {
            //时钟预制件会由于图片的关系导致秒无法正常显示，所以进行一定的特殊处理
            TimecalibrationPrefab.transform.Find("seconds").GetComponent<SpriteRenderer>().color = new Color32(0xFF, 0x78, 0xA7, 0xFF);
        }
        
        m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section1_BGx1");
        m_jinshouziPrefab = p_assetBundle.LoadAsset<GameObject>("jinshouzi");
    }
    /// <summary>
    /// 初始化游戏变量
    /// </summary>
    protected override void InitGameVariables()
    {
        // The level picks the variant: level 0 asks only for the hour or minute hand with two
        // buttons, and any higher level adds the second hand and a third button.
        m_currentLevel = GameController.Instance.currentLevel;
        //暂时就不区分每个section难度，直接统一不同的场景作为section的难度区分了
        m_currentTestIsCorrect = true;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK1.GetComponent<SpriteRenderer>().sprite;
    }
    /// <summary>
    /// 初始化section操作
    /// </summary>
    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);
        // A replay goes straight to CreateScene with the stored hour, minute, second and pointer
        // unchanged.
        if (m_currentTestIsCorrect)
        {
            newPuzzle();
        }
        else
        {
            CreateScene();
        }
    }


    /// <summary>
    /// 闪烁
    /// </summary>
    /// <returns>The jinshouzhi.</returns>
    private IEnumerator setjinshouzhi()
    {
        // Destroyed Unity objects test as false, so the loop ends once m_jinshouzi is destroyed.
        // The inner checks skip the next tween if it was destroyed during a wait. Each cycle
        // shrinks it to 0.9 over 0.5 s, waits 0.6 s, grows it back to 1 and waits again, about 1.2
        // s per pulse.
        while (m_jinshouzi)
        {
            if(m_jinshouzi)
            {
                iTween.ScaleTo(m_jinshouzi, iTween.Hash("x", 0.9f, "y", 0.9f, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.6f);
            }

            if (m_jinshouzi)
            {
                iTween.ScaleTo(m_jinshouzi, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.6f);
            }
        }
    }
    /// <summary>
    /// 鼠标点击的监听函数
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Drops every event while a demo or answer animation runs, so a second pick cannot spawn
        // another clone.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // A press on the redo button rebuilds the round with the same time; the checks below still
        // see the event afterwards.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status bar children are handled only by the base class and never count as answers.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (p_blocked)
        {
            return;
        }

        // On tablets an answer takes two steps. A press selects and highlights a button, and
        // lifting the finger while it is still selected commits it. Sliding off (exit) clears the
        // selection, so lifting elsewhere does nothing.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // Only one button stays highlighted: the previous selection's "enter" child is
                    // turned off before the new one is lit.
                    if (m_iosClickObj)
                    {
                        m_iosClickObj.transform.Find("enter").gameObject.SetActive(false);
                    }
                    m_iosClickObj = sender;
                    sender.transform.Find("enter").gameObject.SetActive(true);
                }

                if (eventString == "exit" && m_iosClickObj && m_iosClickObj == sender)
                {
                    m_iosClickObj.transform.Find("enter").gameObject.SetActive(false);
                    m_iosClickObj = null;
                }

                // m_iosClickObj is non-null here only if the press started on a button and no exit
                // cleared it.
                if (eventString == "up" && m_iosClickObj)
                {
                    //鼠标点击选定之后才可以将指针移动
                    if (pointer == Pointers.H && m_iosClickObj.name == "hours")
                    {
                        m_currentTestIsCorrect = true;
                    }
                    else if (pointer == Pointers.M && m_iosClickObj.name == "minutes")
                    {
                        m_currentTestIsCorrect = true;
                    }
                    else if (pointer == Pointers.S && m_iosClickObj.name == "seconds")
                    {
                        m_currentTestIsCorrect = true;
                    }
                    else
                    {
                        m_currentTestIsCorrect = false;
                    }
                    // The commit below expects m_iosClickObj to be one of the answer buttons,
                    // since History is only created for those three and is used right away.
                    m_duringAnimation = true;
                    GameObject History = null;

                    // The clone is taken from the hand that matches the picked button, not the
                    // asked one. Picking "minutes" while the hour hand is hidden sends a
                    // minute-hand copy toward the clock, and it ends up turned to the hidden
                    // hand's angle in setText.
                    if (m_iosClickObj == m_hourButton)
                    {
                        History = Instantiate(Hours);
                    }
                    if (m_iosClickObj == m_minuteButton)
                    {
                        History = Instantiate(Minutes);
                    }
                    if (m_iosClickObj == m_secondButton)
                    {
                        History = Instantiate(Seconds);
                    }
                    // The clone starts at the button's place, lying at -90° so it matches the way
                    // MoveText lays it back down after a wrong pick.
                    History.transform.position = sender.transform.position;
                    History.transform.eulerAngles = new Vector3(0, 0, -90);
                    // Every answer button goes away once one is picked, and each tip, including
                    // the "?", is hidden so only the travelling clone draws attention.
                    Destroy(m_hourButton);
                    Destroy(m_minuteButton);
                    if (m_secondButton)
                    {
                        Destroy(m_secondButton);
                        Seconds.transform.Find("tip").gameObject.SetActive(false);
                    }
                    History.GetComponent<SpriteRenderer>().enabled = true;
                    History.transform.Find("tip").gameObject.SetActive(false);

                    Hours.transform.Find("tip").gameObject.SetActive(false);
                    Minutes.transform.Find("tip").gameObject.SetActive(false);

                    // From here m_hourButton names the clone, which is parented to rect so NewTest
                    // destroys it with the round.
                    m_hourButton = History;
                    m_hourButton.transform.SetParent(rect.transform);
                    m_hourButton.SetActive(true);
                    if (m_jinshouzi)
                    {
                        Destroy(m_jinshouzi);
                    }

                    // No target position is passed; the 0.25 s tween is used for its oncomplete
                    // call to setText on this object.
                    iTween.MoveTo(m_hourButton, iTween.Hash("easeType", "linear", "time", 0.25, "oncomplete", "setText", "onCompleteTarget", this.gameObject));

                    ChangeiOSConfirmButton(false);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // With a mouse, hovering lights a button's "enter" child and leaving turns it off, and
            // both events end here without answering.
            if (eventString == "enter")
            {
                sender.transform.Find("enter").gameObject.SetActive(true);
                return;
            }
            if (eventString == "exit")
            {
                sender.transform.Find("enter").gameObject.SetActive(false);
                return;
            }

            // With a mouse, a single press commits the answer; the steps below match the tablet
            // commit path.
            if (eventString == "down")
            {
                //点击之后才可以将指针移动
                if (pointer == Pointers.H && sender.name == "hours")
                {
                    m_currentTestIsCorrect = true;
                }
                else if (pointer == Pointers.M && sender.name == "minutes")
                {
                    m_currentTestIsCorrect = true;
                }
                else if (pointer == Pointers.S && sender.name == "seconds")
                {
                    m_currentTestIsCorrect = true;
                }
                else
                {
                    m_currentTestIsCorrect = false;
                }
                m_duringAnimation = true;
                GameObject History = null;

                if (sender == m_hourButton)
                {
                    History = Instantiate(Hours);
                    Destroy(m_minuteButton);
                }
                if (sender == m_minuteButton)
                {
                    History = Instantiate(Minutes);
                }
                if (sender == m_secondButton)
                {
                    History = Instantiate(Seconds);
                }
                History.transform.position = sender.transform.position;
                History.transform.eulerAngles = new Vector3(0, 0, -90);
                Destroy(m_hourButton);
                Destroy(m_minuteButton);
                if (m_secondButton)
                {
                    Destroy(m_secondButton);
                    Seconds.transform.Find("tip").gameObject.SetActive(false);
                }
                History.GetComponent<SpriteRenderer>().enabled = true;
                History.transform.Find("tip").gameObject.SetActive(false);

                Hours.transform.Find("tip").gameObject.SetActive(false);
                Minutes.transform.Find("tip").gameObject.SetActive(false);

                m_hourButton = History;
                m_hourButton.transform.SetParent(rect.transform);
                m_hourButton.SetActive(true);
                if (m_jinshouzi)
                {
                    Destroy(m_jinshouzi);
                }

                iTween.MoveTo(m_hourButton, iTween.Hash("easeType", "linear", "time", 0.25, "oncomplete", "setText", "onCompleteTarget", this.gameObject));

            }
        }
    }
    protected override void NewTest()
    {
        // rect can be missing if NewTest runs before any scene was built; the Unity object check
        // covers that.
        if (rect)
        {
            Destroy(rect);
        }

        // Cleared before rebuilding because a demo branch in CreateScene may set it again straight
        // away.
        m_duringAnimation = false;
        BuildSectionUI();
    }
    private void RedoCurrentTest()
    {
        // In prompt mode on level 0, a redo turns the prompt off, so the replayed round has no
        // pulsing hint and no locked button.
        if(ResourceManager.Instance.p_promptLevel && m_currentLevel == 0)
        {
            ResourceManager.Instance.p_promptLevel = false;
        }
        // Marking the round as failed makes BuildSectionUI replay the same time and hand rather
        // than draw a new one.
        m_currentTestIsCorrect = false;
        NewTest();
    }
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // The first correct answer in prompt mode only ends prompt mode and does not add to
            // m_currentTest, so the guided round does not count toward progress.
            if (ResourceManager.Instance.p_promptLevel && m_currentLevel == 0)
            {
                ResourceManager.Instance.p_promptLevel = false;
            }
            else
            {
                m_currentTest++;
            }
            // The cast keeps the division in floating point; integer division would give 0 for
            // every count below 7.
            float _playerPosition = (float)m_currentTest / m_maxTest;
            base.UpdateStatusBarOnSuccess(_playerPosition);
            base.UpdatePlayerOnSuccess();
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }
    private void newPuzzle()
    {
        // UnityEngine.Random.Range with ints excludes the upper bound: hour is 0–11, minute and
        // second 0–59, and _tmp 1–15.
        hour = UnityEngine.Random.Range(0, 12);
        minute = UnityEngine.Random.Range(0, 60);
        second = UnityEngine.Random.Range(0, 60);
        // Level 0 splits the 15 values 8 to 7: 1–8 ask for the hour hand and 9–15 the minute hand.
        // Higher levels split them 5/5/5 among hour (1–5), minute (6–10) and second (11–15), so
        // the second hand is asked only when a seconds button exists.
        int _tmp = UnityEngine.Random.Range(1, 16);
        if (m_currentLevel < 1)
        {
            if (_tmp < 9)
            {
                pointer = Pointers.H;
            }
            else
            {
                pointer = Pointers.M;

            }
        }
        else
        {
            if (_tmp < 6)
            {
                pointer = Pointers.H;
            }
            else if (_tmp < 11)
            {
                pointer = Pointers.M;

            }
            else
            {
                pointer = Pointers.S;

            }
        }
        CreateScene();
    }
    private void CreateScene()
    {
        rect = new GameObject("Rect");
        // The player is put back at its start point each round, since a wrong answer may have
        // moved it along the path.
        p_player.transform.position = new Vector3(-7f, -4f, 0f);

        m_walkingPath = Instantiate(m_walkingPathPrefab);
        m_walkingPath.transform.position = new Vector3(0, -5.5f, 0f);
        m_walkingPath.transform.SetParent(rect.transform);
        Timecalibration = Instantiate(TimecalibrationPrefab);
        Timecalibration.transform.position = new Vector3(-3f, 1.65f, 0f);
        Timecalibration.transform.SetParent(rect.transform);

        m_hourButton = Instantiate(m_buttonPrefab);
        m_hourButton.name = "hours";
        m_hourButton.transform.SetParent(rect.transform);
        m_hourButton.transform.position = new Vector3(4, 2.5f);
        m_hourButton.transform.Find("text").GetComponent<TextMesh>().text = "时针";
        m_minuteButton = Instantiate(m_buttonPrefab);
        m_minuteButton.name = "minutes";
        m_minuteButton.transform.SetParent(rect.transform);
        m_minuteButton.transform.position = new Vector3(4, 0.5f);
        m_minuteButton.transform.Find("text").GetComponent<TextMesh>().text = "分针";
        // Only levels above 0 get a seconds button; at level 0 m_secondButton stays null or names
        // an object already destroyed, which the checks in MouseActions allow for.
        if (m_currentLevel > 0)
        {
            m_secondButton = Instantiate(m_buttonPrefab);
            m_secondButton.name = "seconds";
            m_secondButton.transform.SetParent(rect.transform);
            m_secondButton.transform.position = new Vector3(4, -1.5f);
            m_secondButton.transform.Find("text").GetComponent<TextMesh>().text = "秒针";
        }

        if (m_currentLevel < 1)
        {
            // Demo round: while fewer than three rounds are passed on level 0, the buttons are
            // hidden and the hands' tips light one after another before the question appears.
            // Unlike the other branches, the hour tip is left as the prefab has it here;
            // addRectManager switches it off when moving the highlight to the minute tip.
            if (m_currentTest < 3 && m_currentLevel == 0)
            {
                m_duringAnimation = true;
                Minutes = Timecalibration.transform.Find("minutes").gameObject;
                Minutes.name = "minutes";
                Minutes.transform.position = Timecalibration.transform.position;
                // Rotation is counter-clockwise for positive z, so 360 minus the clockwise angle
                // is used. The minute hand moves 6° per minute plus 0.1° per second: 15 min 30 s
                // gives 360 − 90 − 3 = 267.
                Minutes.transform.localEulerAngles = new Vector3(0, 0, 360 - minute * 6 - second * 0.1f);
                Minutes.transform.SetParent(rect.transform);

                Minutes.transform.Find("tip").gameObject.SetActive(false);

                Hours = Timecalibration.transform.Find("hours").gameObject;
                Hours.name = "hours";
                Hours.transform.position = Timecalibration.transform.position;
                // The hour hand moves 30° per hour plus 0.5° per minute: 3 h 30 min gives 360 − 90
                // − 15 = 255.
                Hours.transform.localEulerAngles = new Vector3(0, 0, 360 - hour * 30 - minute * 0.5f);
                Hours.transform.SetParent(rect.transform);

                m_hourButton.SetActive(false);
                m_minuteButton.SetActive(false);

                // No target position is passed; the 1.5 s tween is used for its oncomplete call to
                // addRectManager.
                iTween.MoveTo(Hours, iTween.Hash("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager", "onCompleteTarget", this.gameObject));
            }
            else
            {
                Minutes = Timecalibration.transform.Find("minutes").gameObject;
                Minutes.name = "minutes";
                Minutes.transform.position = Timecalibration.transform.position;
                Minutes.transform.localEulerAngles = new Vector3(0, 0, 360 - minute * 6 - second * 0.1f);
                Minutes.transform.SetParent(rect.transform);

                Minutes.transform.Find("tip").gameObject.SetActive(false);

                Hours = Timecalibration.transform.Find("hours").gameObject;
                Hours.name = "hours";
                Hours.transform.position = Timecalibration.transform.position;
                Hours.transform.localEulerAngles = new Vector3(0, 0, 360 - hour * 30 - minute * 0.5f);
                Hours.transform.SetParent(rect.transform);

                Hours.transform.Find("tip").gameObject.SetActive(false);
                // The asked hand's sprite is hidden and its tip shows "?", which marks the hand
                // the player must name. pointer is never S at level 0, since newPuzzle only picks
                // H or M there.
                if (pointer == Pointers.H)
                {
                    Hours.GetComponent<SpriteRenderer>().enabled = false;
                    Hours.transform.Find("tip").gameObject.SetActive(true);
                    Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                }
                if (pointer == Pointers.M)
                {
                    Minutes.GetComponent<SpriteRenderer>().enabled = false;
                    Minutes.transform.Find("tip").gameObject.SetActive(true);
                    Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                }
                if (pointer == Pointers.S)
                {
                    Seconds.GetComponent<SpriteRenderer>().enabled = false;
                    Seconds.transform.Find("tip").gameObject.SetActive(true);
                    Seconds.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                }
            }
        }
        else
        {
            // The level-1 demo matches the level-0 one but adds the seconds hand and ends in Lv2
            // instead of addRectManager.
            if (m_currentTest < 3 && m_currentLevel == 1)
            {
                m_duringAnimation = true;
                Seconds = Timecalibration.transform.Find("seconds").gameObject;
                // The seconds hand is switched on explicitly here; the level-0 branches never use
                // it.
                Seconds.SetActive(true);
                Seconds.name = "seconds";
                Seconds.transform.position = Timecalibration.transform.position;
                // The second hand moves 6° per second: 45 s gives 360 − 270 = 90.
                Seconds.transform.localEulerAngles = new Vector3(0, 0, 360 - second * 6.0f);
                Seconds.transform.SetParent(rect.transform);

                Seconds.transform.Find("tip").gameObject.SetActive(false);

                Minutes = Timecalibration.transform.Find("minutes").gameObject;
                Minutes.name = "minutes";
                Minutes.transform.position = Timecalibration.transform.position;
                Minutes.transform.localEulerAngles = new Vector3(0, 0, 360 - minute * 6 - second * 0.1f);
                Minutes.transform.SetParent(rect.transform);

                Minutes.transform.Find("tip").gameObject.SetActive(false);

                Hours = Timecalibration.transform.Find("hours").gameObject;
                Hours.name = "hours";
                Hours.transform.position = Timecalibration.transform.position;
                Hours.transform.localEulerAngles = new Vector3(0, 0, 360 - hour * 30 - minute * 0.5f);
                Hours.transform.SetParent(rect.transform);

                m_hourButton.SetActive(false);
                m_minuteButton.SetActive(false);
                m_secondButton.SetActive(false);

                iTween.MoveTo(Hours, iTween.Hash("easeType", "linear", "time", 1.5f, "oncomplete", "Lv2", "onCompleteTarget", this.gameObject));
            }
            else
            {
                Seconds = Timecalibration.transform.Find("seconds").gameObject;
                Seconds.SetActive(true);
                Seconds.name = "seconds";
                Seconds.transform.position = Timecalibration.transform.position;
                Seconds.transform.localEulerAngles = new Vector3(0, 0, 360 - second * 6.0f);
                Seconds.transform.SetParent(rect.transform);

                Seconds.transform.Find("tip").gameObject.SetActive(false);

                Minutes = Timecalibration.transform.Find("minutes").gameObject;
                Minutes.name = "minutes";
                Minutes.transform.position = Timecalibration.transform.position;
                Minutes.transform.localEulerAngles = new Vector3(0, 0, 360 - minute * 6 - second * 0.1f);
                Minutes.transform.SetParent(rect.transform);

                Minutes.transform.Find("tip").gameObject.SetActive(false);

                Hours = Timecalibration.transform.Find("hours").gameObject;
                Hours.name = "hours";
                Hours.transform.position = Timecalibration.transform.position;
                Hours.transform.localEulerAngles = new Vector3(0, 0, 360 - hour * 30 - minute * 0.5f);
                Hours.transform.SetParent(rect.transform);

                Hours.transform.Find("tip").gameObject.SetActive(false);
                if (pointer == Pointers.H)
                {
                    Hours.GetComponent<SpriteRenderer>().enabled = false;
                    Hours.transform.Find("tip").gameObject.SetActive(true);
                    Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                }
                if (pointer == Pointers.M)
                {
                    Minutes.GetComponent<SpriteRenderer>().enabled = false;
                    Minutes.transform.Find("tip").gameObject.SetActive(true);
                    Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                }
                if (pointer == Pointers.S)
                {
                    Seconds.GetComponent<SpriteRenderer>().enabled = false;
                    Seconds.transform.Find("tip").gameObject.SetActive(true);
                    Seconds.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                }
            }
        }
    }
    /// <summary>
    /// Walks the highlight from the hour tip to the minute tip and then to the second tip, 1.5 s
    /// each. It then unlocks input, puts the "?" on the asked hand and shows all three buttons.
    /// </summary>
    private IEnumerator Lv2()
    {
        Minutes.transform.Find("tip").gameObject.SetActive(true);
        Hours.transform.Find("tip").gameObject.SetActive(false);

        yield return new WaitForSeconds(1.5f);
        Minutes.transform.Find("tip").gameObject.SetActive(false);
        Seconds.transform.Find("tip").gameObject.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        m_duringAnimation = false;
        Seconds.transform.Find("tip").gameObject.SetActive(false);

        if (pointer == Pointers.H)
        {
            Hours.transform.Find("tip").gameObject.SetActive(true);
            Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            Hours.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (pointer == Pointers.M)
        {
            Minutes.transform.Find("tip").gameObject.SetActive(true);
            Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            Minutes.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (pointer == Pointers.S)
        {
            Seconds.transform.Find("tip").gameObject.SetActive(true);
            Seconds.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            Seconds.GetComponent<SpriteRenderer>().enabled = false;
        }

        m_hourButton.SetActive(true);
        m_minuteButton.SetActive(true);
        m_secondButton.SetActive(true);
    }

    /// <summary>
    /// First step of the level-0 demo: the highlight moves from the hour tip to the minute tip. An
    /// empty tween on this object then waits 1.5 s before calling addRectManager2.
    /// </summary>
    private void addRectManager()
    {
        Minutes.transform.Find("tip").gameObject.SetActive(true);
        Hours.transform.Find("tip").gameObject.SetActive(false);
        iTween.MoveTo(this.gameObject, iTween.Hash("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager2", "onCompleteTarget", this.gameObject));
    }
    /// <summary>
    /// Ends the level-0 demo: input is unlocked, the "?" goes on the asked hand and the two buttons
    /// appear.
    /// </summary>
    private void addRectManager2()
    {
        m_duringAnimation = false;
        Minutes.transform.Find("tip").gameObject.SetActive(false);

        if (pointer == Pointers.H)
        {
            Hours.transform.Find("tip").gameObject.SetActive(true);
            Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            Hours.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (pointer == Pointers.M)
        {
            Minutes.transform.Find("tip").gameObject.SetActive(true);
            Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            Minutes.GetComponent<SpriteRenderer>().enabled = false;
        }

        m_hourButton.SetActive(true);
        m_minuteButton.SetActive(true);

        // In prompt mode the pulsing hint sits on the correct button, and the other button's
        // collider is turned off so it cannot be picked. Prompt mode ends through Finish or a
        // redo.
        if (ResourceManager.Instance.p_promptLevel && m_currentLevel == 0)
        {
            m_jinshouzi = Instantiate(m_jinshouziPrefab);
            m_jinshouzi.transform.parent = rect.transform;
            if (pointer == Pointers.H)
            {
                m_jinshouzi.transform.position = m_hourButton.transform.position;
                m_minuteButton.GetComponent<BoxCollider2D>().enabled = false;
            }
            if (pointer == Pointers.M)
            {
                m_jinshouzi.transform.position = m_minuteButton.transform.position;
                m_hourButton.GetComponent<BoxCollider2D>().enabled = false;
            }
            StartCoroutine(setjinshouzhi());
        }
    }
    /// <summary>
    /// Turns the clone to the asked hand's current angle, whichever hand was picked, and moves it
    /// onto the clock centre over 1 s. A wrong pick therefore shows a differently shaped hand in
    /// the right place.
    /// </summary>
    private void setText()
    {
        if (pointer == Pointers.H)
        {
            iTween.RotateTo(m_hourButton, iTween.Hash("z", Hours.transform.eulerAngles.z, "easeType", "linear", "time", 1));
        }
        if (pointer == Pointers.M)
        {
            iTween.RotateTo(m_hourButton, iTween.Hash("z", Minutes.transform.eulerAngles.z, "easeType", "linear", "time", 1));
        }
        if (pointer == Pointers.S)
        {
            iTween.RotateTo(m_hourButton, iTween.Hash("z", Seconds.transform.eulerAngles.z, "easeType", "linear", "time", 1));
        }

        iTween.MoveTo(m_hourButton, iTween.Hash("x", Timecalibration.transform.position.x , "y", Timecalibration.transform.position.y, "easeType", "linear", "time", 1));
        // Empty tween on this object, used as a 1.1 s timer so MoveText runs just after the 1 s
        // rotate and move finish.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.1f, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
    }
    /// <summary>
    /// A correct pick goes straight to scoring. A wrong one turns the clone red, lays it back to
    /// -90° and drops it to the player's foot level before playerGo scores the round.
    /// </summary>
    private void MoveText()
    {
        if (m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            m_hourButton.GetComponent<SpriteRenderer>().color = Color.red;
            // The middle beacon is placed 0.2 units left of where the clone falls.
            p_beaconMiddle.transform.position = new Vector3(m_hourButton.transform.position.x - 0.2f, 0f, 0f);
            iTween.RotateTo(m_hourButton, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
            // The drop target is the player's centre minus half its rendered height, the bottom
            // edge of the player's bounds.
            iTween.MoveTo(m_hourButton, iTween.Hash("y", p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y / 2f, "easeType", "linear", "time", 1, "oncomplete", "playerGo", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Callback from the wrong-answer drop; m_currentTestIsCorrect is still false, so Finish takes
    /// its failure branch.
    /// </summary>
    private void playerGo()
    {
        Finish();
    }

}
