/*
 * Runs a round of seven tests in which a blue finger pattern is shown in a cloud and the player
 * picks which of five fingers on the ground matches its count. Start loads prefabs, draws all
 * seven target counts once, then BuildSectionUI builds the scene for m_currentTest; NewTest
 * destroys that scene and rebuilds it. Input enters through MouseActions, which routes to
 * MouseEnter, MouseExit and MouseDown. MouseDown starts CorrectAnimation or ErrorAnimation (on
 * levels other than 0, after TurnBackCard), and both end in Finish, which reports the result to
 * the base class. m_duringAnimation and m_controlRodo gate input while coroutines run, and a
 * tutorial path (level 0, first test, prompt level, grade 0) shows a bouncing hint over the
 * correct finger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SubitizingFingerPatternsManager : SectionManager {
    #region Private Variables
    private GameObject m_greenGround;
    private GameObject m_finger;
    /// <summary>
    /// Instance holding the target pattern. On levels other than 0 it is parented to the cloud so
    /// that it turns with the card.
    /// </summary>
    private GameObject m_blueFinger;
    private GameObject m_greenSquare;
    private GameObject m_cloud;
    private GameObject m_parent;
    private GameObject m_fingerParent;
    private GameObject m_squareParent;
    private GameObject m_bgForMenu;
    /// <summary>
    /// On tablets, the finger that received "down" and has not yet received "exit". An "up" event
    /// only confirms a choice while this is non-null.
    /// </summary>
    private GameObject m_iosObj;
    /// <summary>
    /// Hint marker for the tutorial. It rests at (100,100) whenever it is not pointing at the
    /// correct finger.
    /// </summary>
    private GameObject m_down;
    /// <summary>
    /// Set once the tutorial's correct finger is confirmed, so that MouseExit stops restarting the
    /// hint.
    /// </summary>
    private bool m_enter = false;

    private List<GameObject> m_fingerList = new List<GameObject>();
    /// <summary>
    /// One entry per finger, in order 1..5: the pattern variant made visible on that finger. Index
    /// k-1 belongs to the finger named k, and it is the same object that later arrives as the click
    /// sender.
    /// </summary>
    private List<GameObject> m_showFingerList = new List<GameObject>();
    /// <summary>
    /// Squares revealed on the chosen finger, in reveal order. Index i is moved onto blue slot i.
    /// </summary>
    private List<GameObject> m_squareList = new List<GameObject>();
    private List<GameObject> m_greenSquareList = new List<GameObject>();
    private List<GameObject> m_birdList = new List<GameObject>();

    private GameObject m_greenGroundPrefab;
    private GameObject m_fingerPrefab;
    private GameObject m_blueFingerPrefab;
    private GameObject m_cloudPrefab;
    private GameObject m_cloud1Prefab;
    private GameObject m_greenSquarePrefab;
    private Sprite m_BGPrefab;
    private GameObject m_bgForMenuPrefab;
    private GameObject m_downPrefabs;

    /// <summary>
    /// Number of tests per round. It also sizes both per-test arrays.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Target count for each test, from 1 to 5. The finger whose name equals this value is the
    /// correct answer.
    /// </summary>
    private int[] m_blueFingerNum;
    /// <summary>
    /// For each test, the index of the blue pattern variant under the child named by that test's
    /// count.
    /// </summary>
    private int[] m_randomNumForBlue;
    private int m_fingerNum;
    private GameObject m_confirmedResult;
    private int m_confirmTemp;
    /// <summary>
    /// True while the intro animation runs or after a choice has been confirmed. It blocks the
    /// return, info and gold buttons and also blocks redo.
    /// </summary>
    private bool m_controlRodo = false;
    #endregion

    #region Built-in Methods
    void Start() {
        BuildCommonUI();
        // Must run before InitGameVariables, which reads child counts from m_blueFingerPrefab.
        LoadAssetBundle();
        LoadFont();

        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }
    void Update() {
    }
    #endregion

    #region Private Methods
    protected override void LoadAssetBundle() {
        m_greenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("GreenGround");
        m_fingerPrefab = p_assetBundle.LoadAsset<GameObject>("Finger");
        m_blueFingerPrefab = p_assetBundle.LoadAsset<GameObject>("BlueFinger");
        m_cloudPrefab = p_assetBundle.LoadAsset<GameObject>("Cloud");
        m_cloud1Prefab = p_assetBundle.LoadAsset<GameObject>("Cloud1");
        m_greenSquarePrefab = p_assetBundle.LoadAsset<GameObject>("GreenSquare");
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_Section1");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("Bg_ForMenu");
        m_downPrefabs = p_assetBundle.LoadAsset<GameObject>("section_down");
    }
    protected void LoadFont() {
        var font = ResourceManager.Instance.defaultChineseFont;
    }
    /// <summary>
    /// Fixes the targets for the whole round up front, so a redo or rebuild of the same test index
    /// shows the same pattern.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        m_blueFingerNum = new int[m_maxTest];
        m_randomNumForBlue = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++) {
            // The integer overload of Random.Range excludes its upper bound, so this yields 1 to
            // 5.
            m_blueFingerNum[i] = Random.Range(1, 6);
            m_randomNumForBlue[i] = Random.Range(0, m_blueFingerPrefab.transform.Find(m_blueFingerNum[i].ToString()).childCount);
            if (i != 0) {
                // A repeat of the previous count steps i back, so the slot is drawn again. No two
                // consecutive tests share a count, for example 3, 3 becomes 3 followed by a
                // redraw.
                if (m_blueFingerNum[i] == m_blueFingerNum[i - 1]) {
                    i--;
                }
            }
        }
    }
    protected override void BuildSectionUI() {
        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        // Relies on a scene object named "Background" with a SpriteRenderer.
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Copies of the background at x = -16 and x = 16 extend it on both sides. The right copy
        // is mirrored through its negative x scale.
        GameObject LeftCover = new GameObject("LeftCover");
        LeftCover.AddComponent<SpriteRenderer>().sprite = m_BGPrefab;
        LeftCover.transform.position = new Vector3(-16, 0, 0);

        GameObject RightCover = new GameObject("RightCover");
        RightCover.AddComponent<SpriteRenderer>().sprite = m_BGPrefab;
        RightCover.transform.position = new Vector3(16, 0, 0);
        RightCover.transform.localScale = new Vector3(-1, 1, 1);

        ChangeiOSConfirmButton(false);

        m_down = Instantiate(m_downPrefabs, new Vector2(100, 100), Quaternion.identity);

        m_greenGround = Instantiate(m_greenGroundPrefab);
        m_greenGround.name = "GreenGround";

        p_player.transform.position = new Vector3(-7f, -3.2f, 0f);

        m_parent = new GameObject("Parent");
        // Builds fingers named "1" to "5", each 2.5 units right of the previous one and 1.8 lower
        // than the prefab position. They stay hidden until the intro coroutine shows them.
        for (int k = 1; k < 6; k++) {
            m_finger = Instantiate(m_fingerPrefab);
            m_finger.name = k.ToString();
            m_finger.transform.position = new Vector3(m_finger.transform.position.x + 2.5f * (k - 1), m_finger.transform.position.y - 1.8f, 0f);
            m_finger.transform.SetParent(m_parent.transform);
            m_finger.SetActive(false);
            if (k == 5) {
                m_fingerNum = 0;
            } else {
                // The integer overload of Random.Range(0, 1) returns only 0, so every finger other
                // than the target shows variant "0".
                m_fingerNum = Random.Range(0, 1);
            }
            // The correct finger shows the same variant index as the blue pattern, so its square
            // layout matches the target.
            if (k == m_blueFingerNum[m_currentTest]) {
                m_finger.transform.Find(k.ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).gameObject.SetActive(true);
                m_showFingerList.Add(m_finger.transform.Find(k.ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).gameObject);
            } else {
                m_finger.transform.Find(k.ToString()).Find(m_fingerNum.ToString()).gameObject.SetActive(true);
                m_showFingerList.Add(m_finger.transform.Find(k.ToString()).Find(m_fingerNum.ToString()).gameObject);
            }

            m_fingerList.Add(m_finger);
        }
        // Centres the row by shifting the parent left by half of (last shown x + half its width -
        // half the first one's width). For example, if the first is at x=0 and the last at x=10
        // with equal widths, the parent moves left by 5.
        m_parent.transform.position = new Vector3(m_parent.transform.position.x - (m_showFingerList[m_fingerList.Count - 1].transform.position.x + m_showFingerList[m_fingerList.Count - 1].GetComponent<Renderer>().bounds.size.x * .5f - m_showFingerList[0].GetComponent<Renderer>().bounds.size.x * .5f) * .5f, m_parent.transform.position.y, 0f);

        m_blueFinger = Instantiate(m_blueFingerPrefab);
        m_blueFinger.name = "bluefinger";
        // Shows only the variant chosen for this test under the child named by its count.
        m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).gameObject.SetActive(true);
        m_blueFinger.transform.position = new Vector3(m_blueFinger.transform.position.x, m_blueFinger.transform.position.y + 2f, 0f);

        if (m_currentLevel == 0) {
            m_cloud = Instantiate(m_cloudPrefab);
        } else {
            m_cloud = Instantiate(m_cloud1Prefab);
        }
        m_cloud.name = "Cloud";
        m_cloud.transform.position = new Vector3(m_blueFinger.transform.position.x, m_blueFinger.transform.position.y, 0f);

        // Held true until ChangeCloudColor or TurnCard finishes, so navigation and redo cannot
        // interrupt the intro.
        m_controlRodo = true;
        if (m_currentLevel == 0) {
            // Level 0 starts with a fully transparent cloud, which ChangeCloudColor fades in over
            // the visible pattern.
            m_cloud.GetComponent<SpriteRenderer>().material.color = new Vector4(m_cloud.GetComponent<SpriteRenderer>().material.color.r, m_cloud.GetComponent<SpriteRenderer>().material.color.g, m_cloud.GetComponent<SpriteRenderer>().material.color.b, 0);
            StartCoroutine(ChangeCloudColor());
        } else {
            // On other levels the pattern rides on the cloud, so TurnCard can flip both together.
            m_blueFinger.transform.SetParent(m_cloud.transform);
            StartCoroutine(TurnCard());
        }
    }
    /// <summary>
    /// After one second, fades the cloud to full alpha over one second. The fingers appear halfway
    /// through that fade. In the tutorial case the hint starts here, and input is released at the
    /// end.
    /// </summary>
    IEnumerator ChangeCloudColor() {
        yield return new WaitForSeconds(1.0f);
        iTween.ColorTo(m_cloud, iTween.Hash("a", 1, "time", 1.0f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < m_fingerList.Count; i++) {
            m_fingerList[i].gameObject.SetActive(true);
        }
        if (m_currentTest == 0 && ResourceManager.Instance.p_promptLevel && ResourceManager.Instance.grade == 0) {
            StartCoroutine(Move());
        }
        m_controlRodo = false;
    }
    /// <summary>
    /// Shows the pattern for one second, then flips the cloud in two half turns. At -90 degrees
    /// (edge on) it hides the pattern and shows the cloud's "Bg" child, so the player must answer
    /// from memory.
    /// </summary>
    IEnumerator TurnCard() {
        yield return new WaitForSeconds(1.0f);
        iTween.RotateTo(m_cloud, iTween.Hash("y", -90, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        m_blueFinger.SetActive(false);
        m_cloud.transform.Find("Bg").gameObject.SetActive(true);
        iTween.RotateTo(m_cloud, iTween.Hash("y", -180, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < m_fingerList.Count; i++) {
            m_fingerList[i].gameObject.SetActive(true);
        }
        m_controlRodo = false;
    }
    /// <summary>
    /// Places the hint on the correct finger and scales it up from zero over 0.5 s, while
    /// m_duringAnimation blocks input. It then rocks it 20 degrees about x every 0.8 s.
    /// </summary>
    IEnumerator Move() {
        yield return new WaitForSeconds(0.1f);
        m_duringAnimation = true;
        m_down.transform.position = GameObject.Find("Parent").transform.Find(m_blueFingerNum[m_currentTest].ToString()).transform.position;
        m_down.transform.localScale = new Vector2(0, 0);
        iTween.ScaleTo(m_down, iTween.Hash("x", 1, "y", 1, "time", .5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        m_duringAnimation = false;
        // Resetting i at 999 keeps the loop going until StopAllCoroutines ends it in MouseEnter or
        // MouseDown.
        for (int i = 0; i < 1000; i++) {
            m_down.transform.Rotate(20, 0, 0);
            yield return new WaitForSeconds(0.2f);
            m_down.transform.Rotate(-20, 0, 0);
            yield return new WaitForSeconds(.6f);
            if (i == 999) {
                i = 0;
            }
        }
    }
    /// <summary>
    /// Restarts the hint after the pointer leaves the correct finger in the tutorial. It skips the
    /// scale-in and only clears the rotation left by an interrupted rock.
    /// </summary>
    IEnumerator Move1() {
        yield return new WaitForSeconds(0.1f);
        m_down.transform.position = GameObject.Find("Parent").transform.Find(m_blueFingerNum[m_currentTest].ToString()).transform.position;
        m_down.transform.rotation = Quaternion.Euler(0, 0, 0);
        yield return new WaitForSeconds(0.5f);
        m_duringAnimation = false;
        for (int i = 0; i < 1000; i++) {
            m_down.transform.Rotate(20, 0, 0);
            yield return new WaitForSeconds(0.2f);
            m_down.transform.Rotate(-20, 0, 0);
            yield return new WaitForSeconds(.6f);
            if (i == 999) {
                i = 0;
            }
        }
    }
    /// <summary>
    /// Filters every pointer event. It then forwards to the base class and handles only events
    /// whose sender sits three levels below m_parent, that is, a visible finger variant.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        // While an animation holds the lock, every event, including those for the base class, is
        // dropped.
        if (m_duringAnimation) {
            return;
        }

        if (m_controlRodo) {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
                return;
            }
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        if (sender == p_redo) {
            if (eventString == "down") {
                if (!m_controlRodo) {
                    RedoCurrentTest();
                }
            }
        }

        // Status bar buttons are fully handled by the base call above.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        if (sender.transform.parent.parent.parent == m_parent.transform) {
            // The name of the finger's root object gives its number k, from 1 to 5.
            int temp = int.Parse(sender.transform.parent.parent.name);
            if (eventString == "enter") {
                // Tablets ignore "enter" and "exit" for highlighting. A highlight is shown on
                // "down" and the choice is confirmed on "up".
                if (!ResourceManager.Instance.isTablet) {
                    MouseEnter(sender);
                }
            }
            if (eventString == "exit") {

                MouseExit(sender);

                if (ResourceManager.Instance.isTablet) {
                    if (sender == m_iosObj) {
                        m_iosObj = null;
                    }
                }
            }

            if (ResourceManager.Instance.isTablet) {
                if (eventString == "down") {
                    MouseEnter(sender);
                    m_iosObj = sender;
                }
                if (eventString == "up" && m_iosObj) {
                    // Confirming a choice sets m_controlRodo, which locks redo and navigation
                    // until NewTest clears it.
                    m_controlRodo = true;
                    MouseExit(sender);
                    MouseDown(sender, temp);
                }
            } else {
                if (eventString == "down") {
                    m_controlRodo = true;
                    MouseDown(sender, temp);
                }
            }


        }
    }
    /// <summary>
    /// temp is the chosen finger's number. Outside the tutorial it locks input, removes the
    /// highlight and hides every other finger before judging the choice.
    /// </summary>
    void MouseDown(GameObject sender, int temp) {
        if (m_currentLevel == 0 && m_currentTest == 0 && ResourceManager.Instance.p_promptLevel && ResourceManager.Instance.grade == 0) {

        } else {
            m_duringAnimation = true;
            sender.transform.Find("Blue").gameObject.SetActive(false);
            sender.GetComponent<SpriteRenderer>().enabled = true;
            for (int k = 0; k < m_fingerList.Count; k++) {
                if (k != temp - 1) {
                    m_fingerList[k].SetActive(false);
                }
            }
        }
        if (m_currentLevel == 0) {
            if (m_currentLevel == 0 && m_currentTest == 0 && ResourceManager.Instance.p_promptLevel && ResourceManager.Instance.grade == 0) {
                // In the tutorial only the correct finger reacts. A tap elsewhere starts no
                // animation.
                if (sender.transform.parent.parent.gameObject == GameObject.Find("Parent").transform.Find(m_blueFingerNum[m_currentTest].ToString()).gameObject) {
                    m_duringAnimation = true;
                    sender.transform.Find("Blue").gameObject.SetActive(false);
                    sender.GetComponent<SpriteRenderer>().enabled = true;
                    for (int k = 0; k < m_fingerList.Count; k++) {
                        if (k != temp - 1) {
                            m_fingerList[k].SetActive(false);
                        }
                    }
                    m_enter = true;
                    // Stops the hint loop and any running tween on the marker, then moves the
                    // marker back to (100,100).
                    StopAllCoroutines();
                    if (m_down.GetComponent<iTween>() != null) {
                        iTween.Stop(m_down);
                    }
                    m_down.transform.position = new Vector2(100, 100);
                    StartCoroutine(CorrectAnimation(sender));
                }
            } else if (int.Parse(sender.transform.parent.name) == m_blueFingerNum[m_currentTest]) {
                StartCoroutine(CorrectAnimation(sender));
            } else {
                StartCoroutine(ErrorAnimation(sender));
            }
        } else {
            // Other levels first turn the card back so the hidden pattern is visible again before
            // judging.
            StartCoroutine(TurnBackCard(sender));
        }
    }
    /// <summary>
    /// A highlight enables the sender's "Blue" child and hides its own sprite. In the tutorial only
    /// the correct finger highlights, and doing so stops the hint.
    /// </summary>
    void MouseEnter(GameObject sender) {
        if (m_currentLevel == 0 && m_currentTest == 0 && ResourceManager.Instance.p_promptLevel && ResourceManager.Instance.grade == 0) {
            if (sender.transform.parent.parent.gameObject == GameObject.Find("Parent").transform.Find(m_blueFingerNum[m_currentTest].ToString()).gameObject) {
                sender.transform.Find("Blue").gameObject.SetActive(true);
                sender.GetComponent<SpriteRenderer>().enabled = false;
                StopAllCoroutines();
                if (m_down.GetComponent<iTween>() != null) {
                    iTween.Stop(m_down);
                }
                m_down.transform.position = new Vector2(100, 100);
            }
        } else {
            sender.transform.Find("Blue").gameObject.SetActive(true);
            sender.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    void MouseExit(GameObject sender) {
        sender.transform.Find("Blue").gameObject.SetActive(false);
        sender.GetComponent<SpriteRenderer>().enabled = true;
        // Brings the hint back only in the tutorial, before the correct finger is confirmed, and
        // only when leaving that finger.
        if (m_currentLevel == 0 && m_currentTest == 0 && ResourceManager.Instance.p_promptLevel && !m_enter && ResourceManager.Instance.grade == 0) {
            if (sender.transform.parent.parent.gameObject == GameObject.Find("Parent").transform.Find(m_blueFingerNum[m_currentTest].ToString()).gameObject) {
                StartCoroutine(Move1());
            }
        }
    }
    /// <summary>
    /// Destroys every object built for the current test, resets the flags and rebuilds the scene
    /// for the current m_currentTest.
    /// </summary>
    protected override void NewTest() {
        Destroy(m_greenGround);
        Destroy(m_cloud);
        Destroy(m_parent);
        Destroy(m_fingerParent);
        Destroy(m_squareParent);
        Destroy(m_blueFinger);
        Destroy(m_down);
        Destroy(m_bgForMenu);

        // Clears the global prompt flag, so the tutorial path runs only until the first rebuild.
        ResourceManager.Instance.p_promptLevel = false;
        m_enter = false;
        for (int i = 0; i < m_fingerList.Count; i++) {
            Destroy(m_fingerList[i]);
        }
        for (int i = 0; i < m_showFingerList.Count; i++) {
            Destroy(m_showFingerList[i]);
        }
        for (int i = 0; i < m_squareList.Count; i++) {
            Destroy(m_squareList[i]);
        }
        for (int i = 0; i < m_greenSquareList.Count; i++) {
            Destroy(m_greenSquareList[i]);
        }
        for (int i = 0; i < m_birdList.Count; i++) {
            Destroy(m_birdList[i]);
        }
        m_fingerList.Clear();
        m_showFingerList.Clear();
        m_squareList.Clear();
        m_greenSquareList.Clear();
        m_birdList.Clear();

        m_duringAnimation = false;
        m_controlRodo = false;

        BuildSectionUI();
    }
    /// <summary>
    /// Rebuilds the same test index, which shows the same count and variant because the per-test
    /// arrays are not redrawn.
    /// </summary>
    void RedoCurrentTest() {
        m_currentTestIsCorrect = false;

        NewTest();
    }
    void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }
    /// <summary>
    /// The tutorial round does not advance m_currentTest, so the next build reuses index 0's
    /// pattern.
    /// </summary>
    void Finish() {
        if (m_currentTestIsCorrect) {
            if (ResourceManager.Instance.p_promptLevel && m_currentLevel == 0 && m_currentTest == 0 && ResourceManager.Instance.grade == 0) {
            } else {
                m_currentTest++;
            }

            // For example, after the third success this is 3/7, about 0.43.
            float progress = (float)(m_currentTest) / (float)(m_maxTest);

            //Update progress and stars over section icon
            UpdatePlayerOnSuccess();

            //Update game progress on status bar
            UpdateStatusBarOnSuccess(progress);
        }
        //Finish current test on failure
        else {
            UpdatePlayerOnFailure();

            //Update Lives on level icon and player
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Waits one second, then calls the base class's OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }
    /// <summary>
    /// Reverses TurnCard: at -90 degrees it shows the pattern again and hides "Bg", then it returns
    /// to 0.
    /// </summary>
    IEnumerator TurnBackCard(GameObject sender) {
        iTween.RotateTo(m_cloud, iTween.Hash("y", -90, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        m_blueFinger.SetActive(true);
        m_cloud.transform.Find("Bg").gameObject.SetActive(false);
        iTween.RotateTo(m_cloud, iTween.Hash("y", 0, "time", 0.5f, "EaseType", "linear"));
        // Waits slightly longer than the 0.5 s tween before detaching the pattern from the cloud.
        yield return new WaitForSeconds(0.51f);
        m_blueFinger.transform.parent = null;
        if (int.Parse(sender.transform.parent.name) == m_blueFingerNum[m_currentTest]) {
            StartCoroutine(CorrectAnimation(sender));
        } else {
            StartCoroutine(ErrorAnimation(sender));
        }
    }
    /// <summary>
    /// Reveals the chosen finger's squares one every 0.3 s. The loop stops at childCount - 1,
    /// leaving one child out of the count (the "Blue" highlight), and the squares are named "0"
    /// upwards. Each square then slides onto the blue slot with the same index, the finger's sprite
    /// is hidden and the cloud fades before Finish.
    /// </summary>
    IEnumerator CorrectAnimation(GameObject m_sender) {
        for (int i = 0; i < m_sender.transform.childCount - 1; i++) {
            m_sender.transform.Find(i.ToString()).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            m_squareList.Add(m_sender.transform.Find(i.ToString()).gameObject);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < m_squareList.Count; i++) {
            iTween.MoveTo(m_squareList[i], iTween.Hash("position", m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.5f);
        m_showFingerList[int.Parse(m_sender.transform.parent.parent.name) - 1].GetComponent<SpriteRenderer>().enabled = false;
        iTween.ColorTo(m_cloud, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.6f);
        m_currentTestIsCorrect = true;
        Finish();
    }
    IEnumerator ErrorAnimation(GameObject m_sender) {
        // A chosen count above the target has surplus squares. A count below it leaves blue slots
        // empty.
        if (int.Parse(m_sender.transform.parent.name) > m_blueFingerNum[m_currentTest]) {
            for (int i = 0; i < m_sender.transform.childCount - 1; i++) {
                m_sender.transform.Find(i.ToString()).gameObject.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                m_squareList.Add(m_sender.transform.Find(i.ToString()).gameObject);
            }
            yield return new WaitForSeconds(0.3f);
            // Bounded by the blue pattern's child count n. Only squares 0..n-1 get a slot, and the
            // rest are handled below.
            for (int i = 0; i < m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++) {
                iTween.MoveTo(m_squareList[i], iTween.Hash("position", m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            m_showFingerList[int.Parse(m_sender.transform.parent.parent.name) - 1].GetComponent<SpriteRenderer>().enabled = false;
            iTween.ColorTo(m_cloud, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.6f);
            // Surplus squares drop to y = -4.5. For example, choosing 4 against a target of 2
            // drops squares 2 and 3.
            for (int i = m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i < m_squareList.Count; i++) {
                iTween.MoveTo(m_squareList[i], iTween.Hash("y", -4.5f, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = false;
            // Marks the first surplus square, index n, with the beacon, offset 0.25 to the right.
            p_beaconMiddle.transform.position = new Vector3(m_squareList[m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount].transform.position.x + 0.25f, 0f, 0f);
            Finish();
        } else {
            for (int i = 0; i < m_sender.transform.childCount - 1; i++) {
                m_sender.transform.Find(i.ToString()).gameObject.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                m_squareList.Add(m_sender.transform.Find(i.ToString()).gameObject);
            }
            yield return new WaitForSeconds(0.3f);
            float m_squareLength = m_sender.transform.Find(0.ToString()).GetComponent<Renderer>().bounds.size.x / .3f - .05f;
            for (int i = 0; i < m_squareList.Count; i++) {
                iTween.MoveTo(m_squareList[i], iTween.Hash("position", m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_squareList.Count > 0) {
                yield return new WaitForSeconds(0.55f);
            }
            m_showFingerList[int.Parse(m_sender.transform.parent.parent.name) - 1].GetComponent<SpriteRenderer>().enabled = false;
            // Blue slots from the chosen count up to n have no square. They are toggled on, off
            // and on again at 0.3 s intervals to flag the shortfall.
            for (int i = m_squareList.Count; i < m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++) {
                m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_squareList.Count; i < m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++) {
                m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_squareList.Count; i < m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++) {
                m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            iTween.ColorTo(m_cloud, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
            // The unmatched slots fall to y = -4.5 over 0.8 s while the cloud fades.
            for (int i = m_squareList.Count; i < m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).childCount; i++) {
                iTween.MoveTo(m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(i.ToString()).gameObject, iTween.Hash("y", -4.5f, "time", 0.8f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.8f);
            m_currentTestIsCorrect = false;
            // Marks the first unmatched slot with the beacon. For example, choosing 2 against a
            // target of 4 places it at slot "2".
            p_beaconMiddle.transform.position = new Vector3(m_blueFinger.transform.Find(m_blueFingerNum[m_currentTest].ToString()).Find(m_randomNumForBlue[m_currentTest].ToString()).Find(m_squareList.Count.ToString()).position.x + 0.25f, 0f, 0f);
            Finish();
        }
    }
    #endregion
}
