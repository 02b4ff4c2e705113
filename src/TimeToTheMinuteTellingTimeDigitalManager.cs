/*
 * Runs a seven-round clock-reading exercise. Each round shows a target time, usually as digits,
 * and the player sets an analog clock by picking an hour position and then a minute position
 * around the face. Start loads the prefabs, generates all seven target times at once and builds
 * the first round's scene. Every object in a round hangs under one root, so NewTest can destroy it
 * and rebuild in one step. MouseActions turns hover and click events into hand previews and calls
 * into MouseDown, which counts clicks; the second click locks input and passes to SetTime and the
 * MoveTime coroutine, which overlay the correct hands and call Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeToTheMinuteTellingTimeDigitalManager : SectionManager {
    /// <summary>
    /// Clickable boxes placed around the clock face, one per hour mark; their names are parsed as
    /// integers to tell which mark was hit. They are destroyed on the second click so no further
    /// input reaches the clock.
    /// </summary>
    private GameObject Colliderboxs;
    /// <summary>
    /// Hold the digit objects spawned for the target hour and minute; both ReplaceTheDigital
    /// overloads clear and refill them for every round.
    /// </summary>
    private List<GameObject> hourArray = new List<GameObject>();
    private List<GameObject> minuteArray = new List<GameObject>();

    private GameObject rect;
    private GameObject Player;
    private GameObject Time2;
    private GameObject InputTime;
    private GameObject hours;
    private GameObject minutes;
    private GameObject m_dot;
    private GameObject m_hours;
    private GameObject m_minutes;
    private GameObject InputBoxD;
    private GameObject InputBoxX;
    private GameObject FButton;
    private GameObject HButton;
    private GameObject moveNumH;
    private GameObject moveNumM;
    private GameObject RLabel;
    private GameObject m_iosClickObj;

    /// <summary>
    /// Index of the current target in hour/minute/m_lv. It only advances in Finish after a correct
    /// answer, so a wrong round repeats the same time.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Sets the number of rounds, the length of the target arrays and the denominator of the
    /// progress value.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Set afresh on each second click, and also cleared by RedoCurrentTest and by a mismatch in
    /// MoveTime.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input; it is set on the second click and cleared in
    /// NewTest.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;
    private int[] hour;
    private int[] minute;
    /// <summary>
    /// Count of committed clicks in this round: 0 means the hour is being chosen, 1 means the
    /// minute, and 2 means the answer is submitted. CreateScene resets it.
    /// </summary>
    private int clicks;
    /// <summary>
    /// Chosen minute, 0 to 55 in steps of 5.
    /// </summary>
    private int clicksNum2;
    /// <summary>
    /// Chosen hour, 1 to 12, where the first box maps to 12.
    /// </summary>
    private int clicksNum1;
    /// <summary>
    /// Per-round display mode: 0 shows the target as digits, anything else as a text label.
    /// InitGameVariables sets every entry to 0.
    /// </summary>
    private int[] m_lv;
    /// <summary>
    /// Chooses the suffix text in the label display; InitGameVariables sets it to clock.
    /// </summary>
    private Pointer pointer;

    private enum Pointer
    {
        clock,
        half,
        past,
        till
    }

    /// <summary>
    /// Indices 0 to 9 hold the digit sprites with matching names from "Num2", and index 10 holds
    /// its "f" child.
    /// </summary>
    private List<GameObject> NumPrefab = new List<GameObject>();
    private GameObject Time2Perfab;
    private GameObject InputTimePrefab;
    private GameObject hoursPrefab;
    private GameObject minutesPrefab;
    private GameObject ColliderboxsPrefab;
    private GameObject m_BK;
    private GameObject RLabelPrefab;

    private void Start() {
        // Common UI must exist before BuildSectionUI, since that step positions p_player and
        // toggles the iOS confirm button.
        BuildCommonUI();

        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update() {
    }

    protected override void LoadAssetBundle() {
        Font digitalFont = ResourceManager.Instance.defaultChineseFont;

        Time2Perfab = p_assetBundle.LoadAsset<GameObject>("time2");
        // Points the twelve hour labels of the clock-face prefab, named "1" to "12", at the shared
        // font and its material, so every later Instantiate inherits them.
        for(int i = 1; i <= 12; i++){
            Time2Perfab.transform.Find(i.ToString()).
                GetComponent<TextMesh>().font = digitalFont;

            Time2Perfab.transform.Find(i.ToString()).
                GetComponent<MeshRenderer>().material = digitalFont.material;
        }

        InputTimePrefab = p_assetBundle.LoadAsset<GameObject> ("InputTime");
        hoursPrefab = p_assetBundle.LoadAsset<GameObject> ("hours");
        minutesPrefab = p_assetBundle.LoadAsset<GameObject> ("minutes");
        ColliderboxsPrefab = p_assetBundle.LoadAsset<GameObject>("Colliderboxs");

        // Loads "Num2" once per child so that list index equals digit value; this lets
        // ReplaceTheDigital index NumPrefab directly with a digit.
        for (int i = 0; i < 10; i++) {
            NumPrefab.Add (p_assetBundle.LoadAsset<GameObject> ("Num2").transform.Find (i.ToString ()).gameObject);
        }
        NumPrefab.Add (p_assetBundle.LoadAsset<GameObject> ("Num2").transform.Find ("f").gameObject);

        m_BK = p_assetBundle.LoadAsset<GameObject>("1_2bj");
        RLabelPrefab = p_assetBundle.LoadAsset<GameObject>("Rlabel");

        RLabelPrefab.GetComponent<TextMesh>().font = digitalFont;
        RLabelPrefab.GetComponent<MeshRenderer>().material = digitalFont.material;
    }

    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTestIsCorrect = true;

        hour = new int[m_maxTest];
        minute = new int[m_maxTest];
        m_lv = new int[m_maxTest];
        pointer = Pointer.clock;

        for (int i = 0; i < m_maxTest; i++) {
            // Random.Range with int arguments excludes the upper bound, so this yields hours 1 to
            // 12.
            hour [i] = Random.Range (1, 13);
            m_lv [i] = 0;
            if (hour [i] == 13) {
                hour [i] = 12;
            }
            // Draws a minute of 0 to 59, then rounds it down to the step for the level. For
            // example, 47 becomes 0 at level 0, 30 at level 1, 45 at level 2, 40 at level 3 and 45
            // at level 4 or higher. Every result is a multiple of 5, so the 5-minute click grid
            // can always reach it.
            minute [i] = Random.Range (0, 60);


            if (m_currentLevel == 0) {
                minute [i] = 0;
            }  else if(m_currentLevel == 1){
                minute [i] = minute [i] / 30 * 30;
            } else if(m_currentLevel == 2){
                minute [i] = minute [i] / 15 * 15;
            } else if(m_currentLevel == 3){
                minute [i] = minute [i] / 10 * 10;
            }else{
                minute [i] = minute [i] / 5 * 5;
            }
            if (minute [i] == 60) {
                minute [i] = 0;
            }

            // If this time repeats the previous round's time, stepping i back makes the loop
            // regenerate the same slot. Only neighbouring rounds are compared, so a time may still
            // recur later in the list.
            if (i > 0) {
                if (hour [i] == hour [i - 1] && minute [i] == minute [i - 1]) {
                    i--;
                }
            }
        }
        GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite 
            = m_BK.GetComponent<SpriteRenderer> ().sprite;
    }

    protected override void BuildSectionUI() {
        // Hides the confirm button until a tablet player has picked a mark.
        ChangeiOSConfirmButton(false);
        CreateScene ();
        p_player.transform.position = new Vector3(-9, -4, 0);
    }

    // OVERRIDDEN FUNCTIONS
    protected override void MouseActions(GameObject sender, string eventString) {
        // Blocks every event, including redo, while the answer animation runs.
        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }

        // Status-bar controls are handled by the base class; returning here keeps their names from
        // reaching int.Parse.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // On tablets a tap only previews the choice and remembers the box; a separate tap on the
        // confirm button commits it. On other platforms hover previews and a press commits
        // directly.
        if(ResourceManager.Instance.isTablet){
            if(sender != p_iOSConfirmButton){
                if (eventString == "enter" || eventString == "down"){
                    int clicksNum = int.Parse (sender.name);
                    if (clicks == 0) {
                        // Box n maps to hour n-1 at 30 degrees per mark, with negative Z turning
                        // clockwise. Box 1 gives 0 degrees and box 4 gives -90.
                        hours.transform.eulerAngles = new Vector3 (0, 0, -(clicksNum - 1) * 30);
                    } else {
                        minutes.transform.eulerAngles = new Vector3 (0, 0, -(clicksNum - 1) * 30);
                        // Holds the hour hand at the chosen hour and adds 2.5 degrees per 5-minute
                        // mark. For hour 3 at box 7 (30 minutes) that is -90 - 15 = -105.
                        hours.transform.eulerAngles = new Vector3 (0, 0, -clicksNum1 * 30 - (clicksNum - 1) * 2.5f);
                    }
                    m_iosClickObj = sender;
                    ChangeiOSConfirmButton(true);
                }
            }

            // Commits the remembered box through the same MouseDown path as a desktop press, then
            // hides the button and forgets the box.
            if(sender == p_iOSConfirmButton && eventString == "down" && m_iosClickObj){
                MouseDown(m_iosClickObj);
                ChangeiOSConfirmButton(false);
                m_iosClickObj = null;
            }
        }else{
            // Every other sender reaching this point is parsed as a box number.
            int clicksNum = int.Parse (sender.name);
            if (eventString == "enter") {
                if (clicks == 0) {
                    hours.transform.eulerAngles = new Vector3 (0, 0, -(clicksNum - 1) * 30);
                } else {
                    minutes.transform.eulerAngles = new Vector3 (0, 0, -(clicksNum - 1) * 30);
                    hours.transform.eulerAngles = new Vector3 (0, 0, -clicksNum1 * 30 - (clicksNum - 1) * 2.5f);
                }
            } else if (eventString == "down") {
                MouseDown (sender);
            }
        }
    }

    protected override void NewTest() {
        // Destroying the root also removes the clock, hands, digits and any clones made by
        // SetTime, because they are all parented under it.
        if (rect) {
            Destroy (rect);
        }

        m_duringAnimation = false;

        BuildSectionUI();
    }

    private void RedoCurrentTest() {
        // Marks the round as failed and rebuilds it with the same m_currentTest, so the same
        // target time comes back.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest += 1;
            // Fraction of rounds completed. After the third correct answer this is 3/7, about
            // 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private void MouseDown(GameObject sender) {
        int clicksNum = int.Parse (sender.name);
        // The first call fixes the hour and spawns the minute hand; the second call fixes the
        // minute and submits the answer.
        clicks++;
        if (clicks == 1) {
            // Box n stands for hour n-1, and box 1 wraps to 12 so hours stay in 1 to 12 like the
            // targets.
            clicksNum1 = clicksNum - 1;
            if (clicksNum1 == 0) {
                clicksNum1 = 12;
            }
            minutes = Instantiate (minutesPrefab);
            // The minute hand is created only now, at the clock centre, and starts pointing at the
            // box just clicked.
            minutes.transform.position = Time2.transform.position;
            minutes.transform.SetParent (rect.transform);
            minutes.transform.eulerAngles = new Vector3 (0, 0, -(clicksNum - 1) * 30);
        }else if(clicks == 2) {
            m_duringAnimation = true;
            // Box n stands for minute (n-1)*5; box 1 gives 0 and box 4 gives 15.
            clicksNum2 = (clicksNum - 1) * 5;
            Destroy (Colliderboxs);

            if (clicksNum1 == hour [m_currentTest] && clicksNum2 == minute [m_currentTest]) {
                m_currentTestIsCorrect = true;
            } else {
                m_currentTestIsCorrect = false;
            }

            SetTime (clicksNum1, clicksNum2);
        }
    }

    private void CreateScene() {
        // Resets the click count so the next click picks the hour again.
        clicks = 0;
        // Empty root that owns every object of this round; NewTest destroys it as a unit.
        rect = new GameObject ();
        rect.name = "rect";

        Time2 = Instantiate (Time2Perfab);
        Time2.transform.position = new Vector3 (-2.9999998f, 1.65f, 0f);
        Time2.transform.SetParent (rect.transform);

        // The hour hand starts pointing straight up at 0 degrees, sharing the clock's centre.
        hours = Instantiate (hoursPrefab);
        hours.transform.position = Time2.transform.position;
        hours.transform.SetParent (rect.transform);
        hours.transform.eulerAngles = new Vector3 (0, 0, 0);

        Colliderboxs = Instantiate(ColliderboxsPrefab);
        // Parented under the clock face at zero local offset so the boxes line up with its hour
        // marks.
        Colliderboxs.transform.SetParent(Time2.transform);
        Colliderboxs.transform.localPosition = Vector3.zero;

        if (m_lv [m_currentTest] == 0) {//digital time
            // Digit display: hides the FRect1-3, Rect, HRect1 and HRect2 children of the prefab
            // and keeps HRect shown. ReplaceTheDigital then puts the hour digits under FRect and
            // the minute digits under HRect.
            InputTime = Instantiate (InputTimePrefab);
            InputTime.transform.position = new Vector3 (4.3f, 3.75f, 0);
            InputTime.transform.Find ("FRect").Find ("FRect1").gameObject.SetActive (false);
            InputTime.transform.Find ("FRect").Find ("FRect2").gameObject.SetActive (false);
            InputTime.transform.Find ("FRect").Find ("FRect3").gameObject.SetActive (false);
            InputTime.transform.Find ("Rect").gameObject.SetActive (false);
            InputTime.transform.Find ("HRect").gameObject.SetActive (true);
            InputTime.transform.Find ("HRect").Find ("HRect1").gameObject.SetActive (false);
            InputTime.transform.Find ("HRect").Find ("HRect2").gameObject.SetActive (false);

            InputTime.transform.SetParent (rect.transform);
            ReplaceTheDigital ();
        }else {//R-time
            RLabel = Instantiate (RLabelPrefab);
            RLabel.GetComponent<MeshRenderer> ().enabled = true;
            RLabel.transform.Find ("H").gameObject.SetActive (false);
            RLabel.transform.Find ("M").gameObject.SetActive (false);

            RLabel.transform.position = new Vector3 (4.3f, 3.5f, 0);
            RLabel.transform.SetParent (rect.transform);
            RLabel.GetComponent<TextMesh> ().color = new Color32 (123, 216, 236, 255);

            // Label display: the text suffix is chosen by pointer.
            if (pointer == Pointer.till) {
                RLabel.GetComponent<TextMesh> ().text = " 点四十五";
            }
            if (pointer == Pointer.past) {
                RLabel.GetComponent<TextMesh> ().text = " 点三十";
            }
            if (pointer == Pointer.clock) {
                RLabel.GetComponent<TextMesh> ().text = " 点";
            }
            if (pointer == Pointer.half) {
                RLabel.GetComponent<TextMesh> ().text = " 点半";
            }
            // A second copy of the label prefab carries the hour number to the left of the suffix.
            moveNumH = Instantiate (RLabelPrefab);
            moveNumH.GetComponent<MeshRenderer> ().enabled = true;
            moveNumH.transform.Find ("H").gameObject.SetActive (false);
            moveNumH.transform.Find ("M").gameObject.SetActive (false);
            moveNumH.transform.SetParent (rect.transform);
            moveNumH.GetComponent<TextMesh> ().color = new Color32 (123, 216, 236, 255);

            moveNumH.GetComponent<TextMesh> ().text = hour [m_currentTest].ToString ();

            // The clock suffix sits further left with a 0.8 gap; the other suffixes shift right
            // and use a 1.5 gap.
            if (pointer == Pointer.clock) {
                RLabel.transform.position = new Vector3 (4.7f, 3.5f, 0);
                moveNumH.transform.position = new Vector3 (RLabel.transform.position.x - 0.8f, RLabel.transform.position.y, 0);
            } else {
                RLabel.transform.position = new Vector3 (5.1f, 3.5f, 0);
                moveNumH.transform.position = new Vector3 (RLabel.transform.position.x - 1.5f, RLabel.transform.position.y, 0);
            }
        }
    }

    private void ReplaceTheDigital()
    {
        hourArray.Clear ();
        minuteArray.Clear ();
        GameObject firstText;
        // Hours below 10 use one digit at x 0.6, and other hours split into tens at -0.35 and ones
        // at 0.6. For example, 12 places NumPrefab[1] and NumPrefab[2].
        if (hour [m_currentTest] < 10) {

            firstText = Instantiate (NumPrefab [hour [m_currentTest]]);
            firstText.transform.SetParent (InputTime.transform.Find("FRect"));
            firstText.transform.localPosition = new Vector3 (0.6f, 0, 0);
            // Lowers the sort order of each digit's "t" sprite by one relative to the prefab's
            // value.
            firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            hourArray.Add (firstText);
        }else{
            firstText = Instantiate (NumPrefab [hour [m_currentTest] / 10]);
            firstText.transform.SetParent (InputTime.transform.Find("FRect"));
            firstText.transform.localPosition = new Vector3 (-0.35f, 0, 0);
            firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            hourArray.Add (firstText);

            firstText = Instantiate (NumPrefab [hour [m_currentTest] % 10]);
            firstText.transform.SetParent (InputTime.transform.Find("FRect"));
            firstText.transform.localPosition = new Vector3 (0.6f, 0, 0);
            firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            hourArray.Add (firstText);
        }

        // Minutes always show two digits, tens at -0.6 and ones at 0.45, with a leading 0 below
        // 10. For example, 5 shows "0" and "5".
        if (minute[m_currentTest] < 10) {

            firstText = Instantiate (NumPrefab [0]);
            firstText.transform.SetParent (InputTime.transform.Find("HRect"));
            firstText.transform.localPosition = new Vector3 (-0.6f, 0, 0);
            firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            minuteArray.Add (firstText);

            firstText = Instantiate (NumPrefab [minute [m_currentTest]]);
            firstText.transform.SetParent (InputTime.transform.Find("HRect"));
            firstText.transform.localPosition = new Vector3 (0.45f, 0, 0);
            firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            minuteArray.Add (firstText);
        }else{
            firstText = Instantiate (NumPrefab [minute [m_currentTest] / 10]);
            firstText.transform.SetParent (InputTime.transform.Find("HRect"));
            firstText.transform.localPosition = new Vector3 (-0.6f, 0, 0);
            firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            minuteArray.Add (firstText);

            firstText = Instantiate (NumPrefab [minute [m_currentTest] % 10]);
            firstText.transform.SetParent (InputTime.transform.Find("HRect"));
            firstText.transform.localPosition = new Vector3 (0.45f, 0, 0);
            firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            minuteArray.Add (firstText);
        }
    }

    /// <summary>
    /// Half-scale version of the layout above. It places digits at world positions around the given
    /// points instead of at local offsets: hour digits sit 0.25 either side of tepH, and the minute
    /// row starts with the "f" sprite (index 10) at tepM.x - 0.6, then two digits at -0.2 and +0.3.
    /// </summary>
    private void ReplaceTheDigital(Vector3 tepH,Vector3 tepM)
    {
        hourArray.Clear ();
        minuteArray.Clear ();
        GameObject firstText;
        if (hour [m_currentTest] < 10) {

            firstText = Instantiate (NumPrefab [hour [m_currentTest]]);
            firstText.transform.SetParent (InputTime.transform.Find("FRect"));
            firstText.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
            firstText.transform.position = new Vector3(tepH.x, tepH.y, 0);
                        firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            hourArray.Add (firstText);
        }else{
            firstText = Instantiate (NumPrefab [hour [m_currentTest] / 10]);
            firstText.transform.SetParent (InputTime.transform.Find("FRect"));
            firstText.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
            firstText.transform.position = new Vector3(tepH.x - 0.25f, tepH.y, 0);
                        firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            hourArray.Add (firstText);

            firstText = Instantiate (NumPrefab [hour [m_currentTest] % 10]);
            firstText.transform.SetParent (InputTime.transform.Find("FRect"));
            firstText.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
            firstText.transform.position = new Vector3(tepH.x + 0.25f, tepH.y, 0);
                        firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            hourArray.Add (firstText);
        }

        firstText = Instantiate (NumPrefab [10]);
        firstText.transform.SetParent (InputTime.transform.Find("HRect"));
        firstText.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
        firstText.transform.position = new Vector3(tepM.x - 0.6f, tepM.y, 0);
                firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
        minuteArray.Add (firstText);

        if (minute[m_currentTest] < 10) {

            firstText = Instantiate (NumPrefab [0]);
            firstText.transform.SetParent (InputTime.transform.Find("HRect"));
            firstText.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
            firstText.transform.position = new Vector3(tepM.x - 0.2f, tepM.y, 0);
                        firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            minuteArray.Add (firstText);

            firstText = Instantiate (NumPrefab [minute [m_currentTest]]);
            firstText.transform.SetParent (InputTime.transform.Find("HRect"));
            firstText.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
            firstText.transform.position = new Vector3(tepM.x + 0.3f, tepM.y, 0);
                        firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            minuteArray.Add (firstText);
        }else{
            firstText = Instantiate (NumPrefab [minute [m_currentTest] / 10]);
            firstText.transform.SetParent (InputTime.transform.Find("HRect"));
            firstText.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
            firstText.transform.position = new Vector3(tepM.x - 0.2f, tepM.y, 0);
                        firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            minuteArray.Add (firstText);

            firstText = Instantiate (NumPrefab [minute [m_currentTest] % 10]);
            firstText.transform.SetParent (InputTime.transform.Find("HRect"));
            firstText.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
            firstText.transform.position = new Vector3(tepM.x + 0.3f, tepM.y, 0);
            firstText.transform.Find ("t").GetComponent<SpriteRenderer> ().sortingOrder -= 1;
            minuteArray.Add (firstText);
        }
    }

    /// <summary>
    /// Clones the player's hands and the clock's centre dot and places them at (4.3, 1), under the
    /// target display, turned to the correct time. The clones inherit each hand's current sprites
    /// and children.
    /// </summary>
    private void SetTime(int H, int M)
    {
        m_hours = Instantiate (hours);
        m_hours.transform.SetParent (rect.transform);
        m_hours.transform.position = new Vector3 (4.3f, 1);
        // The hour angle is 360 - 30 per hour - 0.5 per minute. For 3:30 that is 360 - 90 - 15 =
        // 255, the same direction as the -105 that the preview formula gives for that answer.
        m_hours.transform.eulerAngles = new Vector3 (0, 0, (360 - hour [m_currentTest] * 30 - minute [m_currentTest] * 0.5f));

        m_minutes = Instantiate (minutes);
        m_minutes.transform.SetParent (rect.transform);
        m_minutes.transform.position = new Vector3 (4.3f, 1);
        // 6 degrees per minute, so 30 minutes gives 180, pointing down.
        m_minutes.transform.eulerAngles = new Vector3 (0, 0, (360 - minute [m_currentTest] * 6));

        m_dot = Instantiate (Time2.transform.Find("dot").gameObject);
        m_dot.transform.SetParent (rect.transform);
        m_dot.transform.position = new Vector3 (4.3f, 1);

        StartCoroutine (MoveTime (H, M));
    }

    /// <summary>
    /// H and M are the player's answer. Waits half a second, then glides the correct-time clones
    /// over the player's hands so the two can be compared.
    /// </summary>
    IEnumerator MoveTime(int H, int M){
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo (m_hours, iTween.Hash ("x", hours.transform.position.x,
            "y", hours.transform.position.y,"easeType", "linear","time",1f));
        iTween.MoveTo (m_minutes, iTween.Hash ("x", minutes.transform.position.x,
            "y", minutes.transform.position.y,"easeType", "linear","time",1f));
        // The dot moves to the minute hand's position; both hands were placed at the clock centre
        // in CreateScene and MouseDown.
        iTween.MoveTo (m_dot, iTween.Hash ("x", minutes.transform.position.x,
            "y", minutes.transform.position.y,"easeType", "linear","time",1f));

        // Waits 1.1 s, just longer than the 1 s tweens, so the overlay has landed before judging.
        yield return new WaitForSeconds(1.1f);

        if (H != hour[m_currentTest] || M != minute[m_currentTest]) {
            m_currentTestIsCorrect = false;
            if (H != hour[m_currentTest]) {
                // Tints the "enter" child of each wrong hand red; a correct hand keeps its colour.
                hours.transform.Find ("enter").GetComponent<SpriteRenderer> ().color = Color.red;

            }
            if (M != minute[m_currentTest]) {
                minutes.transform.Find("enter").GetComponent<SpriteRenderer> ().color = Color.red;
            }
            yield return new WaitForSeconds(0.5f);
            // Moves the beacon to 0.5 to the left of the clock centre on the y = 0 line.
            p_beaconMiddle.transform.position = new Vector3 (hours.transform.position.x - 0.5f, 0, 0);

            if (H != hour[m_currentTest]) {
                // Each wrong hand drops to y -5.2 while turning to -90 degrees over 1 s.
                iTween.MoveTo (hours, iTween.Hash ("y", -5.2f,"easeType", "linear", "time", 1));
                iTween.RotateTo (hours,iTween.Hash("z",-90f,"easeType","linear","time",1));
            }
            if (M != minute[m_currentTest]) {
                iTween.MoveTo (minutes, iTween.Hash ("y", -5.2f,"easeType", "linear", "time", 1));
                iTween.RotateTo (minutes,iTween.Hash("z",-90f,"easeType","linear","time",1));
            }
        }
        // A correct answer finishes at once; a wrong one first waits 1 s so the falling hands
        // finish their tween.
        if (m_currentTestIsCorrect) {
            Finish ();
            yield break;
        }
        yield return new WaitForSeconds(1f);
        Finish ();
    }
}
