/*
 * Runs a clock-reading quiz with two layouts. In the analog clock layout the player picks the
 * hour-hand or minute-hand button matching the hand shown as a question mark. In the digital
 * display layout the player clicks the hours or minutes digits named by a tip. Start loads the
 * prefabs, and BuildSectionUI then draws a new random puzzle or redraws the current one after a
 * miss. A choice in MouseActions records whether it was right and starts a chain of iTween
 * oncomplete callbacks (setText, MoveText, playerGo, ToFinsh) that animates the answer and ends in
 * Finish. Fields such as pointer, m_setScene, rect and m_currentTestIsCorrect carry state along
 * that chain, and m_duringAnimation blocks input while it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills SectionManager's hooks for loading, setup, UI building, input and test reset; every object
/// a puzzle creates is parented under rect so that NewTest can remove it in one call.
/// </summary>
public class COTHoursAndMinutesManager : SectionManager
{
    /// <summary>
    /// Which time field the current question asks for; newPuzzle assigns only H or M.
    /// </summary>
    private enum Pointers
    {
        H,
        M,
        S
    }

    private GameObject m_walkingPath;

    private GameObject NumLable;

    /// <summary>
    /// Digit objects made by ReplaceTheDigital for the hours field; their l children are switched
    /// on as the highlight while the hours field is hovered or selected. minuteArray plays the same
    /// part for minutes.
    /// </summary>
    private List<GameObject> hourArray = new List<GameObject>();

    private List<GameObject> minuteArray = new List<GameObject>();

    private List<GameObject> secondArray = new List<GameObject>();

    /// <summary>
    /// Clock instance for the analog layout; its hands are detached into Hours and Minutes, and its
    /// position is where the chosen hand flies to.
    /// </summary>
    private GameObject Timecalibration;

    /// <summary>
    /// Hand object taken from the clock; besides being shown, it is cloned as the moving answer
    /// piece when its button is chosen.
    /// </summary>
    private GameObject Hours;

    private GameObject Minutes;

    private GameObject Seconds;

    private GameObject RLable;

    private GameObject TextLable;

    /// <summary>
    /// Root container for everything one puzzle builds; NewTest destroys it before the next puzzle
    /// is drawn.
    /// </summary>
    private GameObject rect;

    /// <summary>
    /// Hour-hand button; after an analog answer it is reassigned to the cloned hand, so setText and
    /// MoveText move that clone.
    /// </summary>
    private GameObject m_hourButton;

    private GameObject m_minuteButton;

    private GameObject Times;

    private GameObject m_tip;

    /// <summary>
    /// Tablet-only pending choice: set on touch down, cleared on exit, committed on touch up.
    /// </summary>
    private GameObject m_iosClickObj;

    /// <summary>
    /// Correct answers that fill the status bar; progress is m_currentTest / 7, so three correct
    /// answers give about 0.43.
    /// </summary>
    private int m_maxTest = 7;

    private int m_currentTest;

    /// <summary>
    /// Result of the last answer, and also the switch BuildSectionUI uses: true draws a new puzzle,
    /// false rebuilds the same one for a retry.
    /// </summary>
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// While true, MouseActions ignores all input; set when a tutorial or answer animation starts,
    /// cleared by addRectManager2 or NewTest.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// Puzzle time: hour 0–11, minute and second 0–59; these values stay unchanged when a missed
    /// puzzle is rebuilt.
    /// </summary>
    private int hour;

    private int minute;

    private int second;

    /// <summary>
    /// Chosen layout, "Scene1" for the analog clock or "Scene2" for the digital display; most
    /// methods branch on it.
    /// </summary>
    private string m_setScene;

    private Pointers pointer;

    /// <summary>
    /// Digit templates, where index i holds the object for digit i.
    /// </summary>
    private List<GameObject> NumsArray = new List<GameObject>();

    private Vector2 mouse;

    private GameObject m_walkingPathPrefab;

    private GameObject RLablePrefab;

    private GameObject m_buttonPrefab;

    private GameObject TimecalibrationPrefab;

    private GameObject m_BK1;

    private GameObject m_BK2;

    private GameObject TextLable1Prefab;

    private GameObject TimeXPrefab;

    private GameObject m_tipPrefab;

    /// <summary>
    /// LoadAssetBundle must run before InitGameVariables, which reads m_tipPrefab; m_currentTest
    /// starts at zero, so the first success reports 1/7.
    /// </summary>
    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    protected override void LoadAssetBundle()
    {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Button");
        // Text meshes in the loaded prefabs get the shared font and its material, so every
        // instance made later renders that text.
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
        TimecalibrationPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_SC");
        // The seconds hand is recoloured only when the clock prefab has one.
        if ((bool)TimecalibrationPrefab.transform.Find("seconds"))
        {
            TimecalibrationPrefab.transform.Find("seconds").GetComponent<SpriteRenderer>().color = new Color32(255, 120, 167, byte.MaxValue);
        }
        m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section1_BGx1");
        m_BK2 = p_assetBundle.LoadAsset<GameObject>("Section1_1bj");
        TextLable1Prefab = p_assetBundle.LoadAsset<GameObject>("labelUp");
        TextLable1Prefab.transform.Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
        TextLable1Prefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
        RLablePrefab = p_assetBundle.LoadAsset<GameObject>("Rlabel");
        RLablePrefab.GetComponent<TextMesh>().font = defaultChineseFont;
        RLablePrefab.GetComponent<MeshRenderer>().material = defaultChineseFont.material;
        TimeXPrefab = p_assetBundle.LoadAsset<GameObject>("TimeX");
        // Each pass loads Num4 and takes its child named after i, so NumsArray[7] is the object
        // for digit 7.
        for (int i = 0; i < 10; i++)
        {
            NumsArray.Add(p_assetBundle.LoadAsset<GameObject>("Num4").transform.Find(i.ToString()).gameObject);
        }
        m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("tips");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Starting as true makes the first BuildSectionUI draw a new puzzle rather than rebuild
        // one.
        m_currentTestIsCorrect = true;
        // For a non-male player the tip's car sprite is replaced with the car1 variant when the
        // prefab has one; this edits the prefab, so every tip made afterwards shows it.
        if (!ResourceManager.Instance.p_isMale && (bool)m_tipPrefab.transform.Find("car1"))
        {
            m_tipPrefab.transform.Find("car").GetComponent<SpriteRenderer>().sprite = m_tipPrefab.transform.Find("car1").GetComponent<SpriteRenderer>().sprite;
        }
    }

    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);
        // After a correct answer a fresh random puzzle is drawn; after a miss or a redo the same
        // hour, minute and pointer are drawn again in the current layout.
        if (m_currentTestIsCorrect)
        {
            newPuzzle();
        }
        else if (m_setScene == "Scene1")
        {
            CreateScene();
        }
        else
        {
            CreateScene1();
        }
    }

    /// <summary>
    /// Hover (enter/exit) highlights a choice on desktop and a press commits it; on tablets, touch
    /// down selects, exit cancels and touch up commits.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped during animations before even the base handler sees it.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Clicks on status bar items are left to the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (p_blocked)
        {
            return;
        }
        if (ResourceManager.Instance.isTablet)
        {
            if (sender == p_iOSConfirmButton)
            {
                return;
            }
            if (eventString == "down")
            {
                // Any earlier selection loses its highlight before the new one is taken, so at
                // most one choice is highlighted.
                if ((bool)m_iosClickObj)
                {
                    if (m_setScene == "Scene1")
                    {
                        m_iosClickObj.transform.Find("enter").gameObject.SetActive(value: false);
                    }
                    else
                    {
                        if (m_iosClickObj.name == "hours")
                        {
                            for (int i = 0; i < hourArray.Count; i++)
                            {
                                hourArray[i].transform.Find("l").gameObject.SetActive(value: false);
                            }
                        }
                        if (m_iosClickObj.name == "minutes")
                        {
                            for (int j = 0; j < minuteArray.Count; j++)
                            {
                                minuteArray[j].transform.Find("l").gameObject.SetActive(value: false);
                            }
                        }
                        m_iosClickObj.transform.GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                m_iosClickObj = sender;
                if (m_setScene == "Scene1")
                {
                    sender.transform.Find("enter").gameObject.SetActive(value: true);
                }
                else
                {
                    if (sender.name == "hours")
                    {
                        for (int k = 0; k < hourArray.Count; k++)
                        {
                            hourArray[k].transform.Find("l").gameObject.SetActive(value: true);
                        }
                    }
                    if (sender.name == "minutes")
                    {
                        for (int l = 0; l < minuteArray.Count; l++)
                        {
                            minuteArray[l].transform.Find("l").gameObject.SetActive(value: true);
                        }
                    }
                    sender.transform.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            // Dragging off the selected choice cancels it, so the next touch up commits nothing.
            if (eventString == "exit" && (bool)m_iosClickObj && sender == m_iosClickObj)
            {
                if (m_setScene == "Scene1")
                {
                    m_iosClickObj.transform.Find("enter").gameObject.SetActive(value: false);
                }
                else
                {
                    if (m_iosClickObj.name == "hours")
                    {
                        for (int m = 0; m < hourArray.Count; m++)
                        {
                            hourArray[m].transform.Find("l").gameObject.SetActive(value: false);
                        }
                    }
                    if (m_iosClickObj.name == "minutes")
                    {
                        for (int n = 0; n < minuteArray.Count; n++)
                        {
                            minuteArray[n].transform.Find("l").gameObject.SetActive(value: false);
                        }
                    }
                    m_iosClickObj.transform.GetComponent<SpriteRenderer>().enabled = false;
                }
                m_iosClickObj = null;
            }
            // A commit needs a touch up with a choice still selected; the answer is judged from
            // m_iosClickObj, not from the object the touch up arrived on.
            if (!(eventString == "up") || !m_iosClickObj)
            {
                return;
            }
            // The answer is correct when the chosen name matches the asked field, e.g. pointer M
            // and a tap on the minutes button or the minutes digits.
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
            // Input stays blocked until NewTest clears this flag after the answer animation.
            m_duringAnimation = true;
            if (m_setScene == "Scene1")
            {
                GameObject gameObject = null;
                // The chosen hand is cloned at its button, lying at −90 degrees, and both buttons
                // are destroyed; the clone then lives in m_hourButton for the later steps.
                if (sender == m_hourButton)
                {
                    gameObject = UnityEngine.Object.Instantiate(Hours);
                    gameObject.transform.position = sender.transform.position;
                    gameObject.transform.eulerAngles = new Vector3(0f, 0f, -90f);
                    UnityEngine.Object.Destroy(m_hourButton);
                    UnityEngine.Object.Destroy(m_minuteButton);
                }
                if (sender == m_minuteButton)
                {
                    gameObject = UnityEngine.Object.Instantiate(Minutes);
                    gameObject.transform.position = sender.transform.position;
                    gameObject.transform.eulerAngles = new Vector3(0f, 0f, -90f);
                    UnityEngine.Object.Destroy(m_hourButton);
                    UnityEngine.Object.Destroy(m_minuteButton);
                }
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
                gameObject.transform.Find("tip").gameObject.SetActive(value: false);
                // The question-mark tips on both original hands are hidden as the answer comes in.
                Hours.transform.Find("tip").gameObject.SetActive(value: false);
                Minutes.transform.Find("tip").gameObject.SetActive(value: false);
                m_hourButton = gameObject;
                m_hourButton.transform.SetParent(rect.transform);
                m_hourButton.SetActive(value: true);
                // No target position is given, so this MoveTo acts as a 0.25 second wait before
                // setText.
                iTween.MoveTo(m_hourButton, iTween.Hash("easeType", "linear", "time", 0.25, "oncomplete", "setText", "onCompleteTarget", base.gameObject));
            }
            else
            {
                // Digital layout: a label naming the chosen field appears one unit below it, and
                // setText runs after 0.5 seconds.
                TextLable = UnityEngine.Object.Instantiate(TextLable1Prefab);
                if (m_iosClickObj.name == "hours")
                {
                    TextLable.transform.Find("text").Find("hours").gameObject.SetActive(value: true);
                }
                else
                {
                    TextLable.transform.Find("text").Find("minutes").gameObject.SetActive(value: true);
                }
                TextLable.transform.position = new Vector3(m_iosClickObj.transform.position.x, m_iosClickObj.transform.position.y - 1f, 0f);
                TextLable.transform.SetParent(rect.transform);
                iTween.MoveTo(TextLable, iTween.Hash("easeType", "linear", "time", 0.5, "oncomplete", "setText", "onCompleteTarget", base.gameObject));
                m_iosClickObj.transform.GetComponent<SpriteRenderer>().enabled = true;
            }
            ChangeiOSConfirmButton(false);
            m_iosClickObj = null;
        }
        else if (eventString == "enter")
        {
            // Desktop hover: in the analog layout the button's enter highlight shows; in the
            // digital layout the field's digits light their l child and the field's own sprite
            // turns on.
            if (m_setScene == "Scene1")
            {
                sender.transform.Find("enter").gameObject.SetActive(value: true);
                return;
            }
            if (sender.name == "hours")
            {
                for (int num = 0; num < hourArray.Count; num++)
                {
                    hourArray[num].transform.Find("l").gameObject.SetActive(value: true);
                }
            }
            if (sender.name == "minutes")
            {
                for (int num2 = 0; num2 < minuteArray.Count; num2++)
                {
                    minuteArray[num2].transform.Find("l").gameObject.SetActive(value: true);
                }
            }
            sender.transform.GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (eventString == "exit")
        {
            // Leaving the choice reverses the hover highlight.
            if (m_setScene == "Scene1")
            {
                sender.transform.Find("enter").gameObject.SetActive(value: false);
                return;
            }
            if (sender.name == "hours")
            {
                for (int num3 = 0; num3 < hourArray.Count; num3++)
                {
                    hourArray[num3].transform.Find("l").gameObject.SetActive(value: false);
                }
            }
            if (sender.name == "minutes")
            {
                for (int num4 = 0; num4 < minuteArray.Count; num4++)
                {
                    minuteArray[num4].transform.Find("l").gameObject.SetActive(value: false);
                }
            }
            sender.transform.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            // On desktop a press commits at once; other events end here.
            if (eventString != "down")
            {
                return;
            }
            // The judgement and animation match the tablet commit, but they use sender directly.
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
            if (m_setScene == "Scene1")
            {
                GameObject gameObject2 = null;
                if (sender == m_hourButton)
                {
                    gameObject2 = UnityEngine.Object.Instantiate(Hours);
                    gameObject2.transform.position = sender.transform.position;
                    gameObject2.transform.eulerAngles = new Vector3(0f, 0f, -90f);
                    UnityEngine.Object.Destroy(m_hourButton);
                    UnityEngine.Object.Destroy(m_minuteButton);
                }
                if (sender == m_minuteButton)
                {
                    gameObject2 = UnityEngine.Object.Instantiate(Minutes);
                    gameObject2.transform.position = sender.transform.position;
                    gameObject2.transform.eulerAngles = new Vector3(0f, 0f, -90f);
                    UnityEngine.Object.Destroy(m_hourButton);
                    UnityEngine.Object.Destroy(m_minuteButton);
                }
                gameObject2.GetComponent<SpriteRenderer>().enabled = true;
                gameObject2.transform.Find("tip").gameObject.SetActive(value: false);
                Hours.transform.Find("tip").gameObject.SetActive(value: false);
                Minutes.transform.Find("tip").gameObject.SetActive(value: false);
                m_hourButton = gameObject2;
                m_hourButton.transform.SetParent(rect.transform);
                m_hourButton.SetActive(value: true);
                iTween.MoveTo(m_hourButton, iTween.Hash("easeType", "linear", "time", 0.25, "oncomplete", "setText", "onCompleteTarget", base.gameObject));
            }
            else
            {
                TextLable = UnityEngine.Object.Instantiate(TextLable1Prefab);
                if (sender.name == "hours")
                {
                    TextLable.transform.Find("text").Find("hours").gameObject.SetActive(value: true);
                }
                else
                {
                    TextLable.transform.Find("text").Find("minutes").gameObject.SetActive(value: true);
                }
                TextLable.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y - 1f, 0f);
                TextLable.transform.SetParent(rect.transform);
                iTween.MoveTo(TextLable, iTween.Hash("easeType", "linear", "time", 0.5, "oncomplete", "setText", "onCompleteTarget", base.gameObject));
                sender.transform.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Destroys rect with all its children, unlocks input, then lets BuildSectionUI choose between
    /// a new puzzle and a rebuild.
    /// </summary>
    protected override void NewTest()
    {
        if ((bool)rect)
        {
            UnityEngine.Object.Destroy(rect);
        }
        m_duringAnimation = false;
        BuildSectionUI();
    }

    /// <summary>
    /// Marking the test as missed makes NewTest rebuild the same puzzle instead of drawing a new
    /// one.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Finish calls this version: the digital layout hides the player and ends the test after a
    /// second, and the analog layout defers to the base class.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        if (m_setScene == "Scene2")
        {
            p_player.SetActive(value: false);
            StartCoroutine(newTest());
        }
        else
        {
            base.UpdatePlayerOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then reports the test finished through the base class.
    /// </summary>
    private IEnumerator newTest()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// End of every answer chain. The digital layout skips the status bar here because MoveText
    /// already reported both success and failure there; a correct analog answer advances
    /// m_currentTest before updating the bar.
    /// </summary>
    private void Finish()
    {
        if (m_setScene == "Scene2")
        {
            p_player.transform.position = new Vector3(9f, p_player.transform.position.y, 0f);
        }
        if (m_currentTestIsCorrect)
        {
            if (m_setScene != "Scene2")
            {
                m_currentTest++;
                // For example, the fourth correct answer gives 4 / 7 ≈ 0.57.
                float percentage = (float)m_currentTest / (float)m_maxTest;
                UpdateStatusBarOnSuccess(percentage);
            }
            UpdatePlayerOnSuccess();
        }
        else
        {
            UpdatePlayerOnFailure();
            if (m_setScene != "Scene2")
            {
                UpdateStatusBarOnFailure();
            }
        }
    }

    private void newPuzzle()
    {
        // Random.Range with int arguments excludes the upper bound, giving hour 0–11, minute and
        // second 0–59, and num 0–9.
        hour = UnityEngine.Random.Range(0, 12);
        minute = UnityEngine.Random.Range(0, 60);
        second = UnityEngine.Random.Range(0, 60);
        int num = UnityEngine.Random.Range(0, 10);
        // On the second test the field is chosen at random (num below 5 picks hours); otherwise it
        // alternates, and because pointer starts at H, the very first test asks for minutes.
        if (m_currentTest == 1)
        {
            if (num < 5)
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
            if (pointer == Pointers.H)
            {
                pointer = Pointers.M;
            }
            else
            {
                pointer = Pointers.H;
            }
        }
        // Level 0 always uses the analog clock and level 1 the digital display; higher levels pick
        // either with equal chance.
        if (m_currentLevel == 0)
        {
            m_setScene = "Scene1";
        }
        else if (m_currentLevel == 1)
        {
            m_setScene = "Scene2";
        }
        else if (UnityEngine.Random.Range(0, 10) < 5)
        {
            m_setScene = "Scene1";
        }
        else
        {
            m_setScene = "Scene2";
        }
        if (m_setScene == "Scene1")
        {
            CreateScene();
        }
        else
        {
            CreateScene1();
        }
    }

    /// <summary>
    /// Builds the digital layout under a new rect: background, a tip naming the asked field, and
    /// the TimeX display filled with the puzzle's hours and minutes.
    /// </summary>
    private void CreateScene1()
    {
        p_player.transform.position = new Vector3(-9f, -3.7f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK2.GetComponent<SpriteRenderer>().sprite;
        rect = new GameObject("Rect");
        m_tip = UnityEngine.Object.Instantiate(m_tipPrefab);
        m_tip.transform.transform.SetParent(rect.transform);
        // RLable and m_tip refer to the same tip object; later steps read positions through RLable
        // and take the car from m_tip.
        RLable = m_tip;
        if (pointer == Pointers.H)
        {
            RLable.transform.Find("hours").gameObject.SetActive(value: true);
        }
        if (pointer == Pointers.M)
        {
            RLable.transform.Find("minutes").gameObject.SetActive(value: true);
        }
        Times = UnityEngine.Object.Instantiate(TimeXPrefab);
        Times.transform.position = new Vector3(-5f, -1.65f, 0f);
        Times.transform.SetParent(rect.transform);
        // Tutorial for the first three tests of level 1: input stays locked while a label points
        // at the hours, then addRectManager moves it to the minutes, and addRectManager2 makes the
        // fields clickable.
        if (m_currentLevel == 1 && m_currentTest < 3)
        {
            m_duringAnimation = true;
            // The digit lists are emptied because every rebuild creates new digit objects.
            hourArray.Clear();
            minuteArray.Clear();
            secondArray.Clear();
            ReplaceTheDigital(Times.transform.Find("hours").gameObject, hour);
            ReplaceTheDigital(Times.transform.Find("minutes").gameObject, minute);
            TextLable = UnityEngine.Object.Instantiate(TextLable1Prefab);
            TextLable.transform.Find("text").Find("hours").gameObject.SetActive(value: true);
            TextLable.transform.position = new Vector3(Times.transform.Find("hours").position.x, Times.transform.Find("hours").position.y - 1f, 0f);
            TextLable.transform.SetParent(rect.transform);
            iTween.MoveTo(base.gameObject, iTween.Hash("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager", "onCompleteTarget", base.gameObject));
        }
        else
        {
            hourArray.Clear();
            minuteArray.Clear();
            secondArray.Clear();
            ReplaceTheDigital(Times.transform.Find("hours").gameObject, hour);
            ReplaceTheDigital(Times.transform.Find("minutes").gameObject, minute);
            // Outside the tutorial both fields get OnMouseAction right away; in the tutorial,
            // addRectManager2 adds it later.
            Times.transform.Find("hours").gameObject.AddComponent<OnMouseAction>();
            Times.transform.Find("minutes").gameObject.AddComponent<OnMouseAction>();
        }
    }

    /// <summary>
    /// Builds the analog layout: path, clock and two answer buttons, then detaches the clock's
    /// hands and turns them to the puzzle time.
    /// </summary>
    private void CreateScene()
    {
        rect = new GameObject("Rect");
        p_player.transform.position = new Vector3(-7f, -4f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK1.GetComponent<SpriteRenderer>().sprite;
        m_walkingPath = UnityEngine.Object.Instantiate(m_walkingPathPrefab);
        m_walkingPath.transform.position = new Vector3(0f, -5.5f, 0f);
        m_walkingPath.transform.SetParent(rect.transform);
        Timecalibration = UnityEngine.Object.Instantiate(TimecalibrationPrefab);
        Timecalibration.transform.position = new Vector3(-3f, 1.65f, 0f);
        Timecalibration.transform.SetParent(rect.transform);
        m_hourButton = UnityEngine.Object.Instantiate(m_buttonPrefab);
        m_hourButton.name = "hours";
        m_hourButton.transform.SetParent(rect.transform);
        m_hourButton.transform.position = new Vector3(4f, 2.5f);
        m_hourButton.transform.Find("text").GetComponent<TextMesh>().text = "时针";
        m_minuteButton = UnityEngine.Object.Instantiate(m_buttonPrefab);
        m_minuteButton.name = "minutes";
        m_minuteButton.transform.SetParent(rect.transform);
        m_minuteButton.transform.position = new Vector3(4f, 0.5f);
        m_minuteButton.transform.Find("text").GetComponent<TextMesh>().text = "分针";
        // Tutorial for the first three tests of level 0: the buttons stay hidden and input stays
        // locked while addRectManager and addRectManager2 move the tips, 1.5 seconds apart.
        if (m_currentTest < 3 && m_currentLevel == 0)
        {
            m_duringAnimation = true;
            Minutes = Timecalibration.transform.Find("minutes").gameObject;
            Minutes.name = "minutes";
            Minutes.transform.position = Timecalibration.transform.position;
            // The angle counts down from 360 at 6 degrees per minute plus 0.1 per second, e.g.
            // minute 15 and second 30 give 360 − 90 − 3 = 267.
            Minutes.transform.localEulerAngles = new Vector3(0f, 0f, 360f - (float)minute * 6f - (float)second * 0.1f);
            Minutes.transform.SetParent(rect.transform);
            Minutes.transform.Find("tip").gameObject.SetActive(value: false);
            Hours = Timecalibration.transform.Find("hours").gameObject;
            Hours.name = "hours";
            Hours.transform.position = Timecalibration.transform.position;
            // The hour hand turns 30 degrees per hour plus 0.5 per minute, e.g. 3:30 gives 360 −
            // 90 − 15 = 255.
            Hours.transform.localEulerAngles = new Vector3(0f, 0f, 360f - (float)hour * 30f - (float)minute * 0.5f);
            Hours.transform.SetParent(rect.transform);
            m_hourButton.SetActive(value: false);
            m_minuteButton.SetActive(value: false);
            // MoveTo with no target position acts as a 1.5 second timer before addRectManager.
            iTween.MoveTo(Hours, iTween.Hash("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager", "onCompleteTarget", base.gameObject));
            return;
        }
        Minutes = Timecalibration.transform.Find("minutes").gameObject;
        Minutes.name = "minutes";
        Minutes.transform.position = Timecalibration.transform.position;
        Minutes.transform.localEulerAngles = new Vector3(0f, 0f, 360f - (float)minute * 6f - (float)second * 0.1f);
        Minutes.transform.SetParent(rect.transform);
        Minutes.transform.Find("tip").gameObject.SetActive(value: false);
        Hours = Timecalibration.transform.Find("hours").gameObject;
        Hours.name = "hours";
        Hours.transform.position = Timecalibration.transform.position;
        Hours.transform.localEulerAngles = new Vector3(0f, 0f, 360f - (float)hour * 30f - (float)minute * 0.5f);
        Hours.transform.SetParent(rect.transform);
        Hours.transform.Find("tip").gameObject.SetActive(value: false);
        // The asked hand's sprite is hidden and its tip shows a question mark in its place.
        if (pointer == Pointers.H)
        {
            Hours.GetComponent<SpriteRenderer>().enabled = false;
            Hours.transform.Find("tip").gameObject.SetActive(value: true);
            Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
        }
        if (pointer == Pointers.M)
        {
            Minutes.GetComponent<SpriteRenderer>().enabled = false;
            Minutes.transform.Find("tip").gameObject.SetActive(value: true);
            Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
        }
    }

    /// <summary>
    /// Second tutorial step, run 1.5 seconds after the scene is built. The analog layout moves the
    /// tip from the hour hand to the minute hand, and the digital layout moves the label from the
    /// hours to the minutes digits. It then waits another 1.5 seconds for addRectManager2.
    /// </summary>
    private void addRectManager()
    {
        if (m_setScene == "Scene1")
        {
            Minutes.transform.Find("tip").gameObject.SetActive(value: true);
            Hours.transform.Find("tip").gameObject.SetActive(value: false);
        }
        else
        {
            TextLable.transform.Find("text").Find("hours").gameObject.SetActive(value: false);
            TextLable.transform.Find("text").Find("minutes").gameObject.SetActive(value: true);
            TextLable.transform.position = new Vector3(Times.transform.Find("minutes").position.x, Times.transform.Find("minutes").position.y - 1f, 0f);
        }
        iTween.MoveTo(base.gameObject, iTween.Hash("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager2", "onCompleteTarget", base.gameObject));
    }

    /// <summary>
    /// Last tutorial step: unlocks input, then either puts the question on the asked hand and shows
    /// the buttons, or removes the label and makes both digit fields clickable.
    /// </summary>
    private void addRectManager2()
    {
        m_duringAnimation = false;
        if (m_setScene == "Scene1")
        {
            Minutes.transform.Find("tip").gameObject.SetActive(value: false);
            if (pointer == Pointers.H)
            {
                Hours.transform.Find("tip").gameObject.SetActive(value: true);
                Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                Hours.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (pointer == Pointers.M)
            {
                Minutes.transform.Find("tip").gameObject.SetActive(value: true);
                Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                Minutes.GetComponent<SpriteRenderer>().enabled = false;
            }
            m_hourButton.SetActive(value: true);
            m_minuteButton.SetActive(value: true);
        }
        else
        {
            UnityEngine.Object.Destroy(TextLable);
            Times.transform.Find("hours").gameObject.AddComponent<OnMouseAction>();
            Times.transform.Find("minutes").gameObject.AddComponent<OnMouseAction>();
        }
    }

    /// <summary>
    /// Analog layout: the cloned hand turns to the angle of the asked hand, not the chosen one, and
    /// moves onto the clock centre over one second; MoveText follows after 1.1 seconds.
    /// </summary>
    private void setText()
    {
        if (m_setScene == "Scene1")
        {
            if (pointer == Pointers.H)
            {
                iTween.RotateTo(m_hourButton, iTween.Hash("z", Hours.transform.eulerAngles.z, "easeType", "linear", "time", 1));
            }
            if (pointer == Pointers.M)
            {
                iTween.RotateTo(m_hourButton, iTween.Hash("z", Minutes.transform.eulerAngles.z, "easeType", "linear", "time", 1));
            }
            iTween.MoveTo(m_hourButton, iTween.Hash("x", Timecalibration.transform.position.x, "y", Timecalibration.transform.position.y, "easeType", "linear", "time", 1));
            iTween.MoveTo(base.gameObject, iTween.Hash("time", 1.1f, "oncomplete", "MoveText", "onCompleteTarget", base.gameObject));
        }
        else
        {
            // Digital layout: the label's backing is hidden and TextLable is re-pointed to its
            // text child, which doubles in size and flies just under the tip's hours slot. The
            // tip's car is moved onto Times so that it travels with the display.
            TextLable.transform.Find("lab").gameObject.SetActive(value: false);
            TextLable = TextLable.transform.Find("text").gameObject;
            m_tip.transform.Find("car").SetParent(Times.transform);
            iTween.ScaleTo(TextLable, iTween.Hash("x", 2f, "y", 2f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(TextLable, iTween.Hash("x", RLable.transform.Find("hours").position.x, "y", RLable.transform.Find("hours").position.y - 1.1f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.75, "oncomplete", "MoveText", "onCompleteTarget", base.gameObject));
        }
    }

    /// <summary>
    /// Resolves the answer. A correct analog answer finishes at once; a correct digital one reports
    /// progress, settles the text into the tip and slides the display to x = 11 before playerGo. A
    /// wrong analog answer turns the hand red and drops it to the player's feet; a wrong digital
    /// one reports failure, reddens, shakes and drops the text.
    /// </summary>
    private IEnumerator MoveText()
    {
        if (m_currentTestIsCorrect)
        {
            if (m_setScene == "Scene1")
            {
                Finish();
            }
            else
            {
                m_currentTest++;
                float percentage = (float)m_currentTest / (float)m_maxTest;
                UpdateStatusBarOnSuccess(percentage);
                iTween.MoveTo(TextLable, iTween.Hash("y", RLable.transform.Find("hours").position.y, "easeType", "linear", "time", 0.2));
                iTween.MoveTo(Times, iTween.Hash("x", 11f, "easeType", "linear", "time", 2f, "oncomplete", "playerGo", "onCompleteTarget", base.gameObject));
            }
            yield break;
        }
        if (m_setScene == "Scene1")
        {
            m_hourButton.GetComponent<SpriteRenderer>().color = Color.red;
            p_beaconMiddle.transform.position = new Vector3(m_hourButton.transform.position.x - 0.2f, 0f, 0f);
            iTween.RotateTo(m_hourButton, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
            // The target y is the bottom of the player's renderer bounds, its centre minus half
            // its height.
            iTween.MoveTo(m_hourButton, iTween.Hash("y", p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y / 2f, "easeType", "linear", "time", 1, "oncomplete", "playerGo", "onCompleteTarget", base.gameObject));
            yield break;
        }
        UpdateStatusBarOnFailure();
        TextLable.transform.Find("hours").GetComponent<SpriteRenderer>().color = Color.red;
        TextLable.transform.Find("minutes").GetComponent<SpriteRenderer>().color = Color.red;
        yield return new WaitForSeconds(0.25f);
        iTween.MoveBy(TextLable, iTween.Hash("y", 0.5f, "easeType", "linear", "time", 0.2));
        yield return new WaitForSeconds(0.2f);
        // After the first lift, four moves alternating +0.5 and −0.5, 0.21 seconds apart, leave
        // the text 0.5 above where it started.
        for (int i = 0; i < 4; i++)
        {
            if (i % 2 == 0)
            {
                iTween.MoveBy(TextLable, iTween.Hash("y", 0.5f, "easeType", "linear", "time", 0.2));
            }
            else
            {
                iTween.MoveBy(TextLable, iTween.Hash("y", -0.5f, "easeType", "linear", "time", 0.2));
            }
            yield return new WaitForSeconds(0.21f);
        }
        // The extra 0.43 stops the text slightly above the bottom of the player's bounds before
        // playerGo.
        iTween.MoveTo(TextLable, iTween.Hash("y", p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y / 2f + 0.43f, "easeType", "linear", "time", 0.5, "oncomplete", "playerGo", "onCompleteTarget", base.gameObject));
    }

    /// <summary>
    /// Analog answers and correct digital answers go straight to Finish; a wrong digital answer
    /// first slides the display back to x = −0.85, then finishes through ToFinsh.
    /// </summary>
    private void playerGo()
    {
        if (m_setScene == "Scene1" || m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(-4.7f, 0f, 0f);
            iTween.MoveTo(Times, iTween.Hash("x", -0.85f, "easeType", "linear", "time", 1f, "oncomplete", "ToFinsh", "onCompleteTarget", base.gameObject));
        }
    }

    /// <summary>
    /// Named oncomplete target for the slide in playerGo.
    /// </summary>
    private void ToFinsh()
    {
        Finish();
    }

    /// <summary>
    /// Draws num as digit objects under obj, tens at local x −0.3 and units at +0.3, and records
    /// them in the list for obj's name so the hover highlight reaches them; 42 gives a 4 then a 2.
    /// </summary>
    private void ReplaceTheDigital(GameObject obj, int num)
    {
        GameObject gameObject;
        // A single digit goes in the units slot; for minutes a 0 is also placed in the tens slot,
        // so 7 reads 07 as minutes but 7 as hours.
        if (num < 10)
        {
            gameObject = UnityEngine.Object.Instantiate(NumsArray[num]);
            gameObject.transform.SetParent(obj.transform);
            gameObject.transform.localPosition = new Vector3(0.3f, 0f, 0f);
            if (obj.name == "hours")
            {
                hourArray.Add(gameObject);
            }
            if (obj.name == "minutes")
            {
                minuteArray.Add(gameObject);
                gameObject = UnityEngine.Object.Instantiate(NumsArray[0]);
                gameObject.transform.SetParent(obj.transform);
                gameObject.transform.localPosition = new Vector3(-0.3f, 0f, 0f);
                minuteArray.Add(gameObject);
            }
            if (obj.name == "seconds")
            {
                secondArray.Add(gameObject);
                gameObject = UnityEngine.Object.Instantiate(NumsArray[0]);
                gameObject.transform.SetParent(obj.transform);
                gameObject.transform.localPosition = new Vector3(-0.3f, 0f, 0f);
                minuteArray.Add(gameObject);
            }
            return;
        }
        gameObject = UnityEngine.Object.Instantiate(NumsArray[num / 10]);
        gameObject.transform.SetParent(obj.transform);
        gameObject.transform.localPosition = new Vector3(-0.3f, 0f, 0f);
        if (obj.name == "hours")
        {
            hourArray.Add(gameObject);
        }
        if (obj.name == "minutes")
        {
            minuteArray.Add(gameObject);
        }
        if (obj.name == "seconds")
        {
            secondArray.Add(gameObject);
        }
        gameObject = UnityEngine.Object.Instantiate(NumsArray[num % 10]);
        gameObject.transform.SetParent(obj.transform);
        gameObject.transform.localPosition = new Vector3(0.3f, 0f, 0f);
        if (obj.name == "hours")
        {
            hourArray.Add(gameObject);
        }
        if (obj.name == "minutes")
        {
            minuteArray.Add(gameObject);
        }
        if (obj.name == "seconds")
        {
            secondArray.Add(gameObject);
        }
    }
}
