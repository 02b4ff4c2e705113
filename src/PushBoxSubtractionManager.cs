/*
 * Runs a five-round subtraction exercise with fish. InitGameVariables draws a minuend (left fish)
 * and a subtrahend (nets) for each round. BuildSectionUI lays out the current round under one
 * parent object. A click, or on tablets a tap followed by the confirm button, starts
 * StartAnimation, which sends each left fish either into a net or into an answer slot and then
 * grades the choice. In "middle" rounds the player picks how many of five nets to use; in "side"
 * rounds the nets are fixed and the player picks how many of ten slots to fill. Finish reports the
 * result, and NewTest or RedoCurrentTest destroys the parent and rebuilds the round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushBoxSubtractionManager : SectionManager
{
    private GameObject parentGo;
    private GameObject borderGo;
    private GameObject buttonGo;
    /// <summary>
    /// Wobble angle in degrees that Update applies to the fish in flight; it swings between -7.5
    /// and 7.5.
    /// </summary>
    private float move_z;
    /// <summary>
    /// Direction of the wobble, either "up" or "down"; Update flips it at each end of the range.
    /// </summary>
    private string moveType;
    /// <summary>
    /// True only while StartAnimation has a fish travelling, so Update rocks it only during that
    /// time.
    /// </summary>
    private bool isMove;
    /// <summary>
    /// Counts MouseDown calls; BuildSectionUI resets it to zero for each round.
    /// </summary>
    private int clickNum;

    private int addNum;
    private int subNum;

    /// <summary>
    /// The left fish that StartAnimation is moving at the moment; Update rotates it while isMove is
    /// set.
    /// </summary>
    private GameObject leftMoveGo;
    private GameObject rightMoveGo;

    /// <summary>
    /// Per-round data indexed by m_currentTest: the left fish count, the net count and the layout
    /// type ("side" or "middle").
    /// </summary>
    private int[] leftNumArr;
    private int[] rightNumArr;
    private string[] typeArr;

    /// <summary>
    /// Index of the round being played; it also serves as the numerator of the progress value in
    /// Finish.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 5;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a click starts StartAnimation and cleared only by BuildSectionUI, so input stays
    /// locked from the click until the round is rebuilt.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// Set by MouseEnter and cleared by MouseExit.
    /// </summary>
    private bool m_isDown;

    /// <summary>
    /// Template holder loaded from the asset bundle; Border, Fish, RedFish and Fishnet are cloned
    /// or read from its children.
    /// </summary>
    private GameObject Section_Prefab;

    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet only: the object last entered or pressed, held until the confirm button applies it.
    /// </summary>
    private GameObject m_confirmedResult;

    /// <summary>
    /// The order matters: Section_Prefab must be loaded and the round arrays filled before
    /// BuildSectionUI reads them.
    /// </summary>
    void Start ()
    {
        BuildCommonUI ();

        LoadAssetBundle ();
        InitAllfont ();
        InitGameVariables ();

        m_currentTest = 0;

        BuildSectionUI ();
    }

    void Update ()
    {
        // Runs once per frame in steps of 1.5. Starting at 0 going "up", the angle reaches 7.5
        // after five frames and turns, then reaches -7.5 ten frames later, so a full swing takes
        // 20 frames.
        if (isMove && !p_blocked) {
            if (moveType == "up") {
                move_z += 1.5f;
            } else {
                move_z -= 1.5f;
            }
            if (move_z >= 7.5f) { moveType = "down"; }
            if (move_z <= -7.5f) { moveType = "up"; }

            if (leftMoveGo) {
                leftMoveGo.transform.eulerAngles = new Vector3 (0f, 0f, move_z);
            }
            if (rightMoveGo) {
                // The 180-degree Y rotation mirrors the sprite, matching the mirrored nets.
                rightMoveGo.transform.eulerAngles = new Vector3 (0f, 180f, move_z);
            }
        }
    }

    protected override void LoadAssetBundle ()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section4_Prefab");
    }

    protected override void InitGameVariables ()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        leftNumArr = new int[m_maxTest];
        rightNumArr = new int[m_maxTest];
        typeArr = new string[m_maxTest];

        // Random.Range with ints excludes the upper bound. The right count is therefore 1–5, and
        // the left count is 6–10 when right is 5 and 5–10 otherwise. Left always exceeds right, so
        // the difference is 1–9, which fits both the 15 middle slots and the 10 side slots.
        for (int i = 0; i < m_maxTest; i++) {
            if (m_currentLevel == 0) {
                rightNumArr [i] = Random.Range (1, 6);
                if (rightNumArr [i] == 5) {
                    leftNumArr [i] = Random.Range (rightNumArr [i] + 1, 11);
                } else {
                    leftNumArr [i] = Random.Range (5, 11);
                }
                typeArr [i] = "side";
            } else if (m_currentLevel == 1) {
                rightNumArr [i] = Random.Range (1, 6);
                if (rightNumArr [i] == 5) {
                    leftNumArr [i] = Random.Range (rightNumArr [i] + 1, 11);
                } else {
                    leftNumArr [i] = Random.Range (5, 11);
                }
                typeArr [i] = "middle";
            } else {
                // Levels other than 0 and 1 flip a coin for each round between the "side" and
                // "middle" layouts; the numbers are drawn the same way either way.
                int temp = Random.Range (0, 2);
                if (temp == 0) {
                    rightNumArr [i] = Random.Range (1, 6);
                    if (rightNumArr [i] == 5) {
                        leftNumArr [i] = Random.Range (rightNumArr [i] + 1, 11);
                    } else {
                        leftNumArr [i] = Random.Range (5, 11);
                    }
                    typeArr [i] = "side";
                } else {
                    rightNumArr [i] = Random.Range (1, 6);
                    if (rightNumArr [i] == 5) {
                        leftNumArr [i] = Random.Range (rightNumArr [i] + 1, 11);
                    } else {
                        leftNumArr [i] = Random.Range (5, 11);
                    }
                    typeArr [i] = "middle";
                }
            }
        }
    }

    private void InitAllfont ()
    {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
    }

    private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI ()
    {
        // Everything below resets per-round state, so a rebuild through NewTest starts the round
        // fresh and also unlocks input again.
        p_player.transform.position = new Vector3 (-9, -3.04f, 0f);
        GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section4_Bg");

        m_duringAnimation = false;
        move_z = 0;
        clickNum = 0;
        moveType = "up";
        isMove = false;

        // Every object of the round is parented here, so NewTest can remove the whole round with
        // one Destroy.
        parentGo = new GameObject ("Parent");
        if (typeArr [m_currentTest] == "middle") {
            #region Border
            borderGo = Instantiate (Section_Prefab.transform.Find ("Border").gameObject);
            borderGo.name = "Border";
            borderGo.transform.parent = parentGo.transform;
            borderGo.transform.position = new Vector3 (-3f, 0, 0);
            #endregion
            #region LeftFish
            GameObject leftFish = new GameObject ("LeftFish");
            leftFish.transform.parent = parentGo.transform;
            // Left fish fill columns of three that grow leftwards. For example, i = 4 gives x =
            // -1.5 - 1*0.9 = -2.4 and y = 0.9 - 1*0.9 = 0, the middle of the second column. The
            // names "1".."n" are used later by Find.
            for (int i = 0; i < leftNumArr [m_currentTest]; i++) {
                GameObject fish = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                // Raised by one so the left fish draw above the other clones of the same template.
                fish.GetComponent<SpriteRenderer> ().sortingOrder = fish.GetComponent<SpriteRenderer> ().sortingOrder + 1;
                fish.name = (i + 1).ToString ();
                fish.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
                fish.transform.position = new Vector3 (-1.5f - i / 3 * 0.9f, 0.9f - i % 3 * 0.9f, 0);
                fish.transform.parent = leftFish.transform;
            }
            #endregion
            #region RightFish
            GameObject rightFish = new GameObject ("RightFish");
            rightFish.transform.parent = parentGo.transform;
            // In middle rounds all five nets are shown and clickable; the player chooses the
            // subtrahend by picking net n.
            for (int i = 0; i < 5; i++) {
                GameObject fish = Instantiate (Section_Prefab.transform.Find ("Fishnet").gameObject);
                fish.name = (i + 1).ToString ();
                fish.AddComponent<BoxCollider2D> ();
                fish.AddComponent<OnMouseAction> ();
                fish.transform.eulerAngles = new Vector3 (0f, 180f, 0f);
                // Two columns of nets: i = 3 gives x = 0.5 + 1.5 = 2 and y = -1.1 - 0.9 = -2.
                fish.transform.position = new Vector3 (0.5f + i % 2 * 1.5f, -1.1f - i / 2 * 0.9f, 0);
                fish.transform.parent = rightFish.transform;
            }
            #endregion
            #region ButtonFish
            buttonGo = new GameObject ("FishButton");
            buttonGo.transform.parent = parentGo.transform;

            float startX = 5;

            float disX = 2;
            int numX = 2;

            float offsetX = disX / numX;
            // offsetX is 1, so the slot columns sit at x = 4.5 and 5.5 and rows step down 0.9 from
            // y = 1.5. Fifteen slots are built so any difference up to 9 has room.
            for (int i = 0; i < 15; i++) {
                GameObject fish = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                fish.transform.position = new Vector3 (startX - offsetX * (numX - 1) / 2f + i % numX * offsetX, 1.5f - i / numX * 0.9f);
                fish.transform.parent = buttonGo.transform;
                fish.name = (i + 1).ToString ();
                // Only the first left − right slots stay visible, showing the correct difference.
                // For example, 8 − 3 leaves slots 1–5 active.
                if (i >= leftNumArr [m_currentTest] - rightNumArr [m_currentTest]) {
                    fish.SetActive (false);
                }
            }
            #endregion
        } else {
            #region Border
            borderGo = Instantiate (Section_Prefab.transform.Find ("Border").gameObject);
            borderGo.name = "Border";
            borderGo.transform.parent = parentGo.transform;
            borderGo.transform.position = new Vector3 (-3f, 0, 0);
            #endregion
            #region LeftFish
            GameObject leftFish = new GameObject ("LeftFish");
            leftFish.transform.parent = parentGo.transform;
            for (int i = 0; i < leftNumArr [m_currentTest]; i++) {
                GameObject fish = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                fish.GetComponent<SpriteRenderer> ().sortingOrder = fish.GetComponent<SpriteRenderer> ().sortingOrder + 1;
                fish.name = (i + 1).ToString ();
                fish.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
                fish.transform.position = new Vector3 (-2f - i / 3 * 0.9f, 0.9f - i % 3 * 0.9f, 0);
                fish.transform.parent = leftFish.transform;
            }
            #endregion
            #region RightFish
            GameObject rightFish = new GameObject ("RightFish");
            rightFish.transform.parent = parentGo.transform;
            // In side rounds the nets match the subtrahend exactly and get no collider, so they
            // cannot be clicked.
            for (int i = 0; i < rightNumArr [m_currentTest]; i++) {
                GameObject fish = Instantiate (Section_Prefab.transform.Find ("Fishnet").gameObject);
                fish.name = (i + 1).ToString ();
                fish.transform.eulerAngles = new Vector3 (0f, 180f, 0f);
                fish.transform.position = new Vector3 (0.5f + i % 2 * 1.5f, -1.1f - i / 2 * 0.9f, 0);
                fish.transform.parent = rightFish.transform;
            }
            #endregion
            #region ButtonFish
            buttonGo = new GameObject ("FishButton");
            buttonGo.transform.parent = parentGo.transform;

            float startX = 5;

            float disX = 2;
            int numX = 2;

            float offsetX = disX / numX;
            // Ten clickable answer slots, all active at first; picking slot n later hides the
            // slots above n.
            for (int i = 0; i < 10; i++) {
                GameObject fish = Instantiate (Section_Prefab.transform.Find ("Fish").gameObject);
                fish.transform.position = new Vector3 (startX - offsetX * (numX - 1) / 2f + i % numX * offsetX, 1.5f - i / numX * 0.9f);
                fish.AddComponent<BoxCollider2D> ();
                fish.AddComponent<OnMouseAction> ();
                fish.transform.parent = buttonGo.transform;
                fish.name = (i + 1).ToString ();
            }
            #endregion
        }
    }

    /// <summary>
    /// On tablets a tap only previews: entering an item moves the highlight to it and shows the
    /// confirm button. The confirm button's "down" then runs MouseDown on the remembered item and
    /// clears it.
    /// </summary>
    private void iOSMouseActions (GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton) {
            if (eventString == "enter") {
                if (m_confirmedResult) {
                    MouseExit (m_confirmedResult);
                }
                MouseEnter (sender);
                m_confirmedResult = sender;
                ChangeiOSConfirmButton (true);
            }

            if (eventString == "down") {
                m_confirmedResult = sender;
            }
        }

        if (sender == p_iOSConfirmButton && eventString == "down") {
            MouseDown (m_confirmedResult);
            ChangeiOSConfirmButton (false);
            m_confirmedResult = null;
        }
    }

    protected override void MouseActions (GameObject sender, string eventString)
    {
        // Input is dropped while an animation is running; base handling and status-bar children
        // are skipped as well.
        if (m_duringAnimation) {
            return;
        }

        base.MouseActions (sender, eventString);

        if (p_blocked) {
            return;
        }

        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest ();
        }

        // Status-bar buttons are handled by the base call and the redo check above, so they never
        // reach the fish handlers.
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions (sender, eventString);
        } else {
            // Desktop path: "up" is ignored, and any event other than enter, down or up is treated
            // as leaving the item.
            if (eventString == "enter") {
                MouseEnter (sender);
            } else if (eventString == "down") {
                MouseDown (sender);
            } else if (eventString == "up") {
            } else {
                MouseExit (sender);
            }
        }
    }

    /// <summary>
    /// Each press starts the full move-and-grade sequence for the chosen count, which is read from
    /// the sender's name.
    /// </summary>
    private void MouseDown (GameObject sender)
    {
        clickNum++;

        StartCoroutine (StartAnimation (sender));
    }

    /// <summary>
    /// Resets only items 1..n of the sender's siblings, where n is the sender's name. It must
    /// therefore be given the same object that MouseEnter highlighted, or items above n keep their
    /// highlight.
    /// </summary>
    private void MouseExit (GameObject sender)
    {
        m_isDown = false;
        if (typeArr [m_currentTest] == "middle") {
            for (int i = 1; i <= int.Parse (sender.name); i++) {
                sender.transform.parent.Find (i.ToString ()).localScale = Vector3.one;
            }
        } else if (typeArr [m_currentTest] == "side") {
            for (int i = 1; i <= int.Parse (sender.name); i++) {
                sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
            }
        }
    }

    /// <summary>
    /// First resets every sibling, then highlights items 1..n, so hovering net 3 enlarges nets 1–3
    /// (middle) and hovering slot 3 turns slots 1–3 red (side).
    /// </summary>
    private void MouseEnter (GameObject sender)
    {
        m_isDown = true;
        if (typeArr [m_currentTest] == "middle") {
            foreach (Transform fish in sender.transform.parent) {
                fish.localScale = Vector3.one;
            }
            for (int i = 1; i <= int.Parse (sender.name); i++) {
                sender.transform.parent.Find (i.ToString ()).localScale = new Vector3 (1.2f, 1.2f, 0f);
            }
        } else if (typeArr [m_currentTest] == "side") {
            foreach (Transform fish in sender.transform.parent) {
                fish.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Fish").GetComponent<SpriteRenderer> ().sprite;
            }
            for (int i = 1; i <= int.Parse (sender.name); i++) {
                sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("RedFish").GetComponent<SpriteRenderer> ().sprite;
            }
        }
    }

    /// <summary>
    /// Locks input for 0.2 seconds.
    /// </summary>
    private IEnumerator WaitStart (GameObject sender)
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds (0.2f);
        m_duringAnimation = false;
    }

    /// <summary>
    /// Sends left fish 1..left_num in turn to a gate at (-1.2, 0) and then to x = 0.5. Each fish is
    /// either lifted away by a net or moved into an answer slot. The remaining fish are then
    /// compared with the correct answer.
    /// </summary>
    private IEnumerator StartAnimation (GameObject sender)
    {
        m_duringAnimation = true;
        int s_num = int.Parse (sender.name);
        int left_num = leftNumArr [m_currentTest];
        int right_num = rightNumArr [m_currentTest];

        GameObject leftFish = parentGo.transform.Find ("LeftFish").gameObject;
        GameObject rightFish = parentGo.transform.Find ("RightFish").gameObject;

        if (typeArr [m_currentTest] == "middle") {
            // Clears the hover highlight and hides the nets above the chosen count, so only the
            // picked nets take part.
            MouseExit (sender);
            for (int i = s_num + 1; i <= 5; i++) {
                rightFish.transform.Find (i.ToString ()).gameObject.SetActive (false);
            }
            yield return new WaitForSeconds (0.2f);
            List<GameObject> fishList = new List<GameObject> ();

            for (int i = 1; i <= left_num; i++) {
                // Points Update's wobble at the current fish only.
                rightMoveGo = null;
                leftMoveGo = null;

                isMove = true;
                leftMoveGo = leftFish.transform.Find (i.ToString ()).gameObject;

                leftMoveGo.GetComponent<SpriteRenderer> ().sortingOrder = leftMoveGo.GetComponent<SpriteRenderer> ().sortingOrder + 1;

                Vector3 enter_p = new Vector3 (-1.2f, 0f, 0f);
                // Dividing by the tween speed of 5 makes the wait match the travel time.
                float time = Vector3.Distance (leftMoveGo.transform.position, enter_p) / 5f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", enter_p, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds (time);

                // From the gate at x = -1.2 to x = 0.5 is 1.7 units, which takes 0.34 s at speed
                // 5. The wait is shortened by 0.1 s so the branch below covers the rest.
                time = 0.34f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("x", 0.5f, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds (time - 0.1f);

                // The first s_num fish are each caught by net i; the rest go into the slots.
                if (i <= s_num) {
                    GameObject fish = rightFish.transform.Find (i.ToString ()).gameObject;
                    iTween.MoveTo (fish, iTween.Hash ("x", 0.5f, "y", 0, "easeType", "Linear", "time", 0.1f));
                    yield return new WaitForSeconds (0.1f);

                    // Snaps the net to the exact meeting point in case the 0.1 s tween has not
                    // quite finished.
                    fish.transform.position = new Vector3 (0.5f, 0, 0f);

                    // Reparenting lets the fish ride the net as it rises to y = 4.8; both are then
                    // hidden together.
                    leftMoveGo.transform.parent = fish.transform;
                    leftMoveGo.transform.localPosition = Vector3.zero;

                    iTween.MoveTo (fish, iTween.Hash ("y", 4.8f, "easeType", "Linear", "time", 0.7f));
                    yield return new WaitForSeconds (0.7f);

                    fish.SetActive (false);
                } else {
                    yield return new WaitForSeconds (0.1f);
                    // Slot numbering restarts after the caught fish: with s_num = 2, fish 3 goes
                    // to slot 1.
                    time = Vector3.Distance (leftMoveGo.transform.position, buttonGo.transform.Find ((i - s_num).ToString ()).position) / 5f;
                    iTween.MoveTo (leftMoveGo, iTween.Hash ("position", buttonGo.transform.Find ((i - s_num).ToString ()).position, "easeType", "Linear", "speed", 5f));
                    yield return new WaitForSeconds (time);
                    fishList.Add (leftMoveGo);
                    leftMoveGo.transform.parent = buttonGo.transform;
                }

                isMove = false;

                // Undoes the sorting raise and the wobble rotation once the fish has landed.
                leftMoveGo.GetComponent<SpriteRenderer> ().sortingOrder = leftMoveGo.GetComponent<SpriteRenderer> ().sortingOrder - 1;
                leftMoveGo.transform.eulerAngles = Vector3.zero;
            }

            yield return new WaitForSeconds (0.3f);
            // Correct when the chosen net count equals the subtrahend. The slot column then slides
            // to x = 4, and the 58 border points on each side turn yellow one pair every 0.03 s,
            // about 1.74 s in all.
            if (right_num == s_num) {
                m_currentTestIsCorrect = true;

                iTween.MoveTo (buttonGo, iTween.Hash ("x", 4, "easeType", "Linear", "speed", 5f));

                for (int i = 1; i <= 58; i++) {
                    borderGo.transform.Find ("UpPoint/" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
                    borderGo.transform.Find ("UpPoint/" + i.ToString () + "/Yellow").gameObject.SetActive (true);
                    borderGo.transform.Find ("DownPoint/" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
                    borderGo.transform.Find ("DownPoint/" + i.ToString () + "/Yellow").gameObject.SetActive (true);
                    yield return new WaitForSeconds (0.03f);
                }
            } else if (right_num > s_num) {
                m_currentTestIsCorrect = false;
                // Too few nets leaves extra fish. With left 8, right 3 and 1 net, fishList holds 7
                // fish; indexes 5 and 6 exceed the 5 correct fish and flash red twice.
                for (int i = left_num - right_num; i < fishList.Count; i++) {
                    fishList [i].transform.Find ("Enter").GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 7f / 255f, 36f / 255, 1f);
                    fishList [i].transform.Find ("Enter").gameObject.SetActive (true);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - right_num; i < fishList.Count; i++) {
                    fishList [i].transform.Find ("Enter").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - right_num; i < fishList.Count; i++) {
                    fishList [i].transform.Find ("Enter").gameObject.SetActive (true);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - right_num; i < fishList.Count; i++) {
                    fishList [i].transform.Find ("Enter").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.2f);
            } else {
                m_currentTestIsCorrect = false;
                // Too many nets leaves visible slots empty. With left 8, right 3 and 5 nets, fish
                // fill slots 1–3, so slots 4–5 flash red.
                for (int i = left_num - s_num + 1; i <= left_num - right_num; i++) {
                    buttonGo.transform.Find (i.ToString () + "/Enter").GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 7f / 255f, 36f / 255, 1f);
                    buttonGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (true);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - s_num + 1; i <= left_num - right_num; i++) {
                    buttonGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - s_num + 1; i <= left_num - right_num; i++) {
                    buttonGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (true);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - s_num + 1; i <= left_num - right_num; i++) {
                    buttonGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.2f);
            }
        } else {
            MouseExit (sender);
            // Side rounds: the chosen slot count is the answer, so the slots above it are hidden
            // before the fish move.
            for (int i = s_num + 1; i <= 10; i++) {
                buttonGo.transform.Find (i.ToString ()).gameObject.SetActive (false);
            }
            yield return new WaitForSeconds (0.2f);
            List<GameObject> fishList = new List<GameObject> ();

            for (int i = 1; i <= left_num; i++) {
                rightMoveGo = null;
                leftMoveGo = null;

                isMove = true;
                leftMoveGo = leftFish.transform.Find (i.ToString ()).gameObject;

                leftMoveGo.GetComponent<SpriteRenderer> ().sortingOrder = leftMoveGo.GetComponent<SpriteRenderer> ().sortingOrder + 1;

                Vector3 enter_p = new Vector3 (-1.2f, 0f, 0f);
                float time = Vector3.Distance (leftMoveGo.transform.position, enter_p) / 5f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("position", enter_p, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds (time);

                time = 0.34f;
                iTween.MoveTo (leftMoveGo, iTween.Hash ("x", 0.5f, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds (time - 0.1f);

                // Here the fixed nets take the first right_num fish, and the rest fill the slots
                // from 1.
                if (i <= right_num) {
                    GameObject fish = rightFish.transform.Find (i.ToString ()).gameObject;
                    iTween.MoveTo (fish, iTween.Hash ("x", 0.5f, "y", 0, "easeType", "Linear", "time", 0.1f));
                    yield return new WaitForSeconds (0.1f);

                    fish.transform.position = new Vector3 (0.5f, 0, 0f);

                    leftMoveGo.transform.parent = fish.transform;
                    leftMoveGo.transform.localPosition = Vector3.zero;

                    iTween.MoveTo (fish, iTween.Hash ("y", 4.8f, "easeType", "Linear", "time", 0.7f));
                    yield return new WaitForSeconds (0.7f);

                    fish.SetActive (false);
                } else {
                    yield return new WaitForSeconds (0.1f);
                    // Fish after the chosen count still travel to their hidden slot's position.
                    time = Vector3.Distance (leftMoveGo.transform.position, buttonGo.transform.Find ((i - right_num).ToString ()).position) / 5f;
                    iTween.MoveTo (leftMoveGo, iTween.Hash ("position", buttonGo.transform.Find ((i - right_num).ToString ()).position, "easeType", "Linear", "speed", 5f));
                    yield return new WaitForSeconds (time);
                    fishList.Add (leftMoveGo);
                    leftMoveGo.transform.parent = buttonGo.transform;
                }

                isMove = false;

                leftMoveGo.GetComponent<SpriteRenderer> ().sortingOrder = leftMoveGo.GetComponent<SpriteRenderer> ().sortingOrder - 1;
                leftMoveGo.transform.eulerAngles = Vector3.zero;
            }

            yield return new WaitForSeconds (0.3f);
            // Correct when the chosen slot count equals left − right.
            if (left_num - right_num == s_num) {
                m_currentTestIsCorrect = true;

                iTween.MoveTo (buttonGo, iTween.Hash ("x", 4, "easeType", "Linear", "speed", 5f));

                for (int i = 1; i <= 58; i++) {
                    borderGo.transform.Find ("UpPoint/" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
                    borderGo.transform.Find ("UpPoint/" + i.ToString () + "/Yellow").gameObject.SetActive (true);
                    borderGo.transform.Find ("DownPoint/" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
                    borderGo.transform.Find ("DownPoint/" + i.ToString () + "/Yellow").gameObject.SetActive (true);
                    yield return new WaitForSeconds (0.03f);
                }
            } else if (left_num - right_num > s_num) {
                m_currentTestIsCorrect = false;
                // Too few slots: with left 9, right 3 and 4 chosen, fishList holds 6 fish, and
                // indexes 4 and 5, which have no visible slot, flash red.
                for (int i = s_num; i < fishList.Count; i++) {
                    fishList [i].transform.Find ("Enter").GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 7f / 255f, 36f / 255, 1f);
                    fishList [i].transform.Find ("Enter").gameObject.SetActive (true);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = s_num; i < fishList.Count; i++) {
                    fishList [i].transform.Find ("Enter").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = s_num; i < fishList.Count; i++) {
                    fishList [i].transform.Find ("Enter").gameObject.SetActive (true);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = s_num; i < fishList.Count; i++) {
                    fishList [i].transform.Find ("Enter").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.2f);
            } else {
                m_currentTestIsCorrect = false;
                // Too many slots: with left 7, right 4 and 5 chosen, fish fill slots 1–3, and the
                // empty slots 4–5 flash red.
                for (int i = left_num - right_num + 1; i <= s_num; i++) {
                    buttonGo.transform.Find (i.ToString () + "/Enter").GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 7f / 255f, 36f / 255, 1f);
                    buttonGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (true);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - right_num + 1; i <= s_num; i++) {
                    buttonGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - right_num + 1; i <= s_num; i++) {
                    buttonGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (true);
                }
                yield return new WaitForSeconds (0.2f);
                for (int i = left_num - right_num + 1; i <= s_num; i++) {
                    buttonGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.2f);
            }
        }


        // Grading is done, so the result is reported here. m_duringAnimation stays set; input
        // reopens only when BuildSectionUI runs again.
        Finish ();

        yield return new WaitForSeconds (.5f);
    }

    /// <summary>
    /// On success the round index advances before progress is computed, so after the second correct
    /// round progress is 2/5 = 0.4. On failure the player ends at the left beacon.
    /// </summary>
    private void Finish ()
    {
        if (m_currentTestIsCorrect) {
            m_currentTest++;

            p_player.transform.position = p_beaconRight.transform.position;
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess ();
            UpdateStatusBarOnSuccess (progress);
        } else {
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;
            UpdatePlayerOnFailure ();
            UpdateStatusBarOnFailure ();
        }
    }

    /// <summary>
    /// Waits one second and then ends the test through the base class.
    /// </summary>
    private IEnumerator WaitOnFailure ()
    {
        yield return new WaitForSeconds (1f);

        OnTestFinished ();
    }

    private void UpdatePlayerOnFailure ()
    {
        base.UpdatePlayerOnFailure ();
    }

    /// <summary>
    /// Rebuilds the round at m_currentTest, which is the next round after a success and the same
    /// one after a failure.
    /// </summary>
    protected override void NewTest ()
    {
        Destroy (parentGo);
        BuildSectionUI ();
    }

    /// <summary>
    /// Ignored during an animation. Otherwise it clears any pending tablet selection and the
    /// confirm button, then rebuilds the same round, with new objects but the same numbers.
    /// </summary>
    private void RedoCurrentTest ()
    {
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

    private void InitBarrier ()
    {
    }
}
