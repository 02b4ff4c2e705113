/*
 * Runs a drag-and-drop round in which the top row holds five bottles named 1 to 5, one of them
 * shown only as a full slot, and the player drags one of three bottom-row candidates onto that
 * slot. InitGameVariables draws the target and the candidates for all seven tests up front, and
 * BuildSectionUI lays out the current test under a single parent object. While a bottle is grabbed
 * by MouseEnter, Update drags it with the pointer, and release calls MouseDown, which either snaps
 * it into the slot or sends it back. A snap starts StartAnimation, which judges the answer and
 * calls Finish to report it; NewTest then tears down the parent and rebuilds the same or the next
 * test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountingOnTo5DotsManager : SectionManager
{
    /// <summary>
    /// Root of every object built for one test, so that NewTest can remove the whole layout with
    /// one Destroy.
    /// </summary>
    private GameObject parentGo;
    private GameObject groundGo;
    private bool isMove;
    private GameObject moveGo;
    /// <summary>
    /// World position of the target slot in the top row, set by BuildSectionUI and used as the snap
    /// point in MouseDown.
    /// </summary>
    private Vector3 right_p;
    /// <summary>
    /// Where the grabbed bottle sat before the drag, so a miss can put it back.
    /// </summary>
    private Vector3 original_p;

    /// <summary>
    /// One triple of candidate bottle numbers per test, indexed by m_currentTest; numArr holds the
    /// matching target number.
    /// </summary>
    private List<int[]> numList;
    private int[] numArr;

    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private int m_maxTest = 7;
    private bool m_duringAnimation;

    private int m_currentLevel;
    /// <summary>
    /// True from the moment MouseEnter grabs a bottle until MouseExit or StartAnimation clears it;
    /// Update and the "up" handlers only act while it is set.
    /// </summary>
    private bool m_isDown;
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;

    // Use this for initialization
    void Start()
    {
        // The order matters: Section_Prefab must be loaded and numList filled before
        // BuildSectionUI reads them.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
        // The bottle follows the pointer only while it is inside x -7..7 and y -5..4, so it stays
        // frozen at the last point inside that box, and releasing the button anywhere ends the
        // drag through MouseDown.
        if (!p_blocked) {
            if (m_isDown && Input.GetMouseButton (0)) {
                Vector2 v = Camera.main.ScreenToWorldPoint (Input.mousePosition);
                float x = v.x;
                float y = v.y;
                if (x > -7 && x < 7 && y > -5 && y < 4) {
                    moveGo.transform.position = new Vector3 (x, y, 0);
                    isMove = true;
                }
            }
            if (m_isDown && !Input.GetMouseButton (0) && isMove && moveGo) {
                MouseDown (moveGo);
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section5_Prefab");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        numList = new List<int[]> ();
        numArr = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++) {
            // Random.Range with integers excludes the upper bound, so each target is 1 to 5.
            numArr[i] = UnityEngine.Random.Range(1, 6);
            int[] iArr = { 1, 2, 3, 4, 5 };
            // Swaps the target into the last slot so that indices 0 to 3 hold the four other
            // numbers; for target 2 the array becomes {1,5,3,4,2}.
            if (numArr[i] != 5) {
                iArr[numArr[i] - 1] = 5;
                iArr[4] = numArr[i];
            }

            int[] iaArr = new int[3];
            // A partial Fisher-Yates shuffle over indices 0..3 draws three distinct non-target
            // numbers; for example, with N = 1, 0, 1 the array {1,5,3,4,2} yields 5, 1, 4.
            for (int ii = 0; ii < 3; ii++) {
                int N = UnityEngine.Random.Range (0, 4 - ii);
                iaArr [ii] = iArr [N];
                int a = iArr [3 - ii];
                iArr [3 - ii] = iaArr [ii];
                iArr [N] = a;
            }
            // One random draw is then overwritten by the target, so every triple holds the answer
            // once plus two different wrong numbers, such as {5,2,4}.
            iaArr [UnityEngine.Random.Range (0, 3)] = numArr[i];
            numList.Add(iaArr);
        }
    }

    private void InitAllfont()
    {
        Font f = ResourceManager.Instance.defaultChineseFont;
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        // Every call resets the drag and animation flags, and since NewTest calls this,
        // m_duringAnimation only goes back to false when the next layout is built.
        p_player.transform.position = new Vector3 (-9, -3.75f, 0);
        GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section5_Bg");

        m_duringAnimation = false;
        isMove = false;
        m_isDown = false;

        parentGo = new GameObject("Parent");
        groundGo = Instantiate (Section_Prefab.transform.Find ("Ground").gameObject);
        groundGo.transform.parent = parentGo.transform;
        int[] iArr = numList [m_currentTest];

        int itemNum = 5;
        // Spreads the items evenly over 14 units starting at x = -7: five bottles sit 2.33 apart,
        // from about -4.67 to 4.67, and the three candidates later sit at -3.5, 0 and 3.5.
        float space = 14.0f / (itemNum + 1);
        GameObject upBottle = new GameObject("Up_Bottle");
        upBottle.transform.parent = parentGo.transform;
        for (int i = 1; i <= itemNum; ++i) {
            GameObject bottleGo = Instantiate (Section_Prefab.transform.Find ("Bottle/" + (i).ToString ()).gameObject);
            // Level 0 shows dots (Star), while other levels show the numeral (Num).
            if (m_currentLevel == 0) {
                bottleGo.transform.Find ("Num").gameObject.SetActive (false);
            } else {
                bottleGo.transform.Find ("Star").gameObject.SetActive (false);
            }
            bottleGo.name = i.ToString ();
            bottleGo.transform.parent = upBottle.transform;
            bottleGo.transform.position = new Vector3 (-7 + space * i, 0.6f, 0);
            // The target's slot shows only its Full child, with the bottle sprite hidden, and its
            // position becomes the snap point.
            if (i == numArr[m_currentTest]) {
                bottleGo.transform.Find ("Star").gameObject.SetActive (false);
                bottleGo.transform.Find ("Num").gameObject.SetActive (false);
                bottleGo.transform.Find ("Full").gameObject.SetActive (true);
                bottleGo.GetComponent<SpriteRenderer> ().enabled = false;
                right_p = bottleGo.transform.position;
            }
        }

        itemNum = 3;
        space = 14.0f / (itemNum + 1);
        GameObject dnBottle = new GameObject("Down_Bottle");
        dnBottle.transform.parent = parentGo.transform;
        for (int i = 1; i <= itemNum; ++i) {
            GameObject bottleGo = Instantiate (Section_Prefab.transform.Find ("Bottle/" + (iArr[i - 1]).ToString ()).gameObject);
            if (m_currentLevel == 0) {
                bottleGo.transform.Find ("Num").gameObject.SetActive (false);
            } else {
                bottleGo.transform.Find ("Star").gameObject.SetActive (false);
            }
            bottleGo.transform.parent = dnBottle.transform;
            bottleGo.transform.position = new Vector3 (-7 + space * i, -4f, 0);
            // Candidates are named by their number, and StartAnimation compares this name against
            // the target to judge the answer.
            bottleGo.name = iArr[i - 1].ToString();
            // Only the bottom-row bottles get a collider and mouse handler, so they are the only
            // ones that can be grabbed.
            bottleGo.AddComponent<BoxCollider2D> ();
            bottleGo.AddComponent<OnMouseAction> ();
        }
    }

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // On tablets a touch "down" grabs, because there is no hover "enter" event.
        if (eventString == "down") {
            MouseEnter (sender);
        }
        if (eventString == "up" && m_isDown) {
            MouseDown (sender);
        }
        if (eventString == "exit") {
            MouseExit (sender);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input, including the status bar and redo, is ignored while an answer animation runs.
        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        if (sender == p_redo) {
            if (eventString == "down") {
                RedoCurrentTest ();
            }
        }

        // Status bar children are handled by the base class and must not be treated as draggable
        // bottles.
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions (sender, eventString);
        } else {
            if (eventString == "enter") {
                MouseEnter (sender);
            }
            if (eventString == "up" && m_isDown) {
                MouseDown (sender);
            }
            if (eventString == "exit") {
                MouseExit (sender);
            }
        }
    }

    private void MouseDown(GameObject sender)
    {
        isMove = false;
        // The drop counts as a hit when the bottle is within one sprite width and one sprite
        // height of the slot centre in each axis.
        if (Mathf.Abs (moveGo.transform.position.x - right_p.x) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x
            && Mathf.Abs (moveGo.transform.position.y - right_p.y) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y) {
            moveGo.transform.position = right_p;
            sender.transform.Find ("Enter").gameObject.SetActive (false);
            StartCoroutine (StartAnimation (sender));
        } else {
            sender.transform.Find ("Enter").gameObject.SetActive (false);
            moveGo.transform.position = original_p;
        }
        // isMove is already false and sender is moveGo, so MouseExit restores the sorting orders
        // and clears m_isDown before moveGo is cleared.
        MouseExit (moveGo);
        moveGo = null;
    }

    private void MouseExit(GameObject sender)
    {
        // Only the grabbed bottle, once it is no longer dragging, gets its layers dropped back to
        // the resting orders 3, 4 and 5.
        if (isMove == false && sender == moveGo) {
            sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 3;
            sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 5;
            foreach (Transform starTransform in sender.transform.Find("Star")) {
                starTransform.transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
            }
            // The SetSortingOrder component on Num is replaced rather than edited, so that the new
            // order is applied when the component is added.
            Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
            SetSortingOrder s = sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>();
            s.sortingOrder = 4;
            m_isDown = false;
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }

    }

    private void MouseEnter(GameObject sender)
    {
        if (isMove == false) {
            // Raises the grabbed bottle's layers to 6, 7 and 8 so it draws above the resting
            // bottles, which use 3 to 5.
            sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
            sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 8;
            foreach (Transform starTransform in sender.transform.Find("Star")) {
                starTransform.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
            }
            Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
            SetSortingOrder s = sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>();
            s.sortingOrder = 7;
            m_isDown = true;
            moveGo = sender;
            original_p = sender.transform.position;
            sender.transform.Find ("Enter").gameObject.SetActive (true);
        }
        
    }

    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        m_isDown = false;
        // Freezes the round: no candidate can be grabbed again, and only the dropped bottle stays
        // visible.
        foreach (Transform child in parentGo.transform.Find("Down_Bottle")) {
            child.GetComponent<BoxCollider2D> ().enabled = false;
            if (child.gameObject != sender) {
                child.gameObject.SetActive (false);
            }
        }
        if (sender.name == numArr [m_currentTest].ToString ()) {
            m_currentTestIsCorrect = true;
            // On a correct answer the top-row slot object is hidden, and the dropped bottle,
            // already snapped to right_p, takes its place.
            parentGo.transform.Find ("Up_Bottle/" + numArr [m_currentTest].ToString ()).gameObject.SetActive (false);
        } else {
            // A pivot at the bottom edge of the dropped bottle makes it wobble and tip over around
            // its base rather than its centre.
            GameObject go = new GameObject("Go");
            go.transform.position = new Vector3 (sender.transform.position.x,
                sender.transform.position.y - sender.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2,
                0);
            go.transform.parent = parentGo.transform;
            sender.transform.parent = go.transform;
            iTween.RotateTo (go, iTween.Hash ("z", -7, "easeType", "Linear", "time", 0.8f));
            yield return new WaitForSeconds (0.8f);
            iTween.RotateTo (go, iTween.Hash ("z", 15, "easeType", "Linear", "time", 0.8f));
            yield return new WaitForSeconds (0.8f);
            iTween.RotateTo (go, iTween.Hash ("z", -70, "easeType", "Linear", "time", 1.0f));
            // Only 0.4 s of the 1 s tilt tween is waited for, so the drop to the ground's "Up"
            // height starts while the bottle is still tipping.
            yield return new WaitForSeconds (0.4f);
            iTween.MoveTo (go, iTween.Hash ("y", groundGo.transform.Find ("Up").position.y, "easeType", "Linear", "time", 0.7f));
            yield return new WaitForSeconds (0.7f);
            iTween.RotateTo (go, iTween.Hash ("z", -90, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds (0.3f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3 (sender.transform.position.x - 0.5f, 0, 0);
        }
        yield return new WaitForSeconds (0.3f);
        Finish ();
        yield return new WaitForSeconds(0.5f);
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            // Progress is the fraction of tests passed, for example 3 / 7 ≈ 0.43 after the third
            // correct answer.
            float p = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess ();
            UpdateStatusBarOnSuccess (p);
        } else {
            UpdatePlayerOnFailure ();
            UpdateStatusBarOnFailure ();
        }
    }

    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        // Waits one second before signalling the end of the test.
        OnTestFinished ();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying the parent removes both rows, the ground and any tipping pivot; the rebuild
        // uses m_currentTest, so it shows the next test after a success and the same one after a
        // failure.
        Destroy (parentGo);
        BuildSectionUI ();
    }

    private void RedoCurrentTest()
    {
        // A redo during the answer animation is ignored, because the round is already being
        // judged.
        if (m_duringAnimation) {
            return;
        }
        if (m_confirmedResult) {
            MouseExit (m_confirmedResult);
        }
        ChangeiOSConfirmButton (false);
        m_currentTestIsCorrect = false;
        NewTest ();
    }

    private void InitBarrier()
    {
    }
}
