/*
 * Runs one comparison round: a stack of 1 to 5 squares on the left is compared with a count from 0
 * to 10 that the player picks on a clickable column on the right, under a cloud that shows an
 * equal, less or more sign. InitGameVariables draws the left count and the required sign for all
 * five tests up front, BuildSectionUI lays out the scene for m_currentTest, and NewTest destroys
 * that scene and rebuilds it. MouseActions handles hover, tablet tap-and-confirm and the final
 * pick. It then flies the cloud to the left line with iTween and names EqualAnimation,
 * LessAnimation or MoreAnimation as the completion callback. Those coroutines grow a ladder, draw
 * a right line, move the player and set the result before Finish, while m_duringAnimation and
 * m_controlRodo lock input for the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreLessParachuteManager : SectionManager {
    #region GameObjects
    GameObject m_ground;
    GameObject m_choiceSquare;
    GameObject m_rightParent;
    GameObject m_leftParent;
    /// <summary>
    /// Its y is the reference height that every ladder step and the right line are measured from.
    /// </summary>
    GameObject m_leftLine;
    GameObject m_rightLine;
    /// <summary>
    /// The ladder piece made most recently; once LessAnimation or MoreAnimation add copies, it
    /// refers to the newest copy rather than the prepared one.
    /// </summary>
    GameObject m_ladder;
    GameObject m_equalArrow;
    GameObject m_lessArrow;
    GameObject m_moreArrow;
    GameObject m_ladderParent;
    GameObject m_zero;
    GameObject m_cloud;

    /// <summary>
    /// Holds the square or zero that a tablet tap last selected, and is cleared when the confirm
    /// button commits it; MouseActions tests it to clear an earlier highlight before drawing a new
    /// one.
    /// </summary>
    GameObject m_iosClick;
    #endregion
    #region Prefabs
    Sprite m_bgPrefab;

    GameObject m_groundPrefab;
    GameObject m_choiceSquarePrefab;
    GameObject m_linePrefab;
    GameObject m_ladderPrefab;
    GameObject m_arrowPrefab;
    GameObject m_zeroPrefab;
    GameObject m_cloudPrefab;
    #endregion

    /// <summary>
    /// Squares of the left stack, bottom first; later code reads only its Count, as the left-hand
    /// number.
    /// </summary>
    List<GameObject> m_leftList = new List<GameObject>();
    /// <summary>
    /// The ten selectable squares of the right column; index i stands for a count of i + 1.
    /// </summary>
    List<GameObject> m_rightList = new List<GameObject>();
    /// <summary>
    /// Filled on a square pick with i + 1 entries, and the animations read only its Count; the zero
    /// pick leaves it as created or as NewTest cleared it, which gives zero.
    /// </summary>
    List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Ladder pieces for the Less and More cases; entry 0 is the piece prepared in BuildSectionUI,
    /// and its position is the anchor that every added copy starts from. The Equal case never adds
    /// to it.
    /// </summary>
    List<GameObject> m_ladderList = new List<GameObject>();

    /// <summary>
    /// Number of tests in a round; it sizes m_leftNum and m_cmp and is the divisor of the gold
    /// fraction in Finish.
    /// </summary>
    int m_maxTest = 5;

    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every event; a pick sets it, Finish keeps it set, and only
    /// NewTest clears it.
    /// </summary>
    bool m_duringAnimation;

    int m_currentLevel;

    /// <summary>
    /// Left-hand count for each test, each value in 1..5, indexed by m_currentTest.
    /// </summary>
    int[] m_leftNum;
    /// <summary>
    /// Scratch value in 0..9; its remainder mod 3 picks the sign at any level other than 0, 1 and
    /// 2.
    /// </summary>
    int m_randomNum;

    /// <summary>
    /// Read from the choice square prefab's renderer bounds; both columns step by m_squareHeight,
    /// and several x offsets use half of m_squareWidth.
    /// </summary>
    float m_squareHeight;
    float m_squareWidth;

    /// <summary>
    /// Once a pick is made, blocks the redo button and the return, info and gold buttons until
    /// NewTest clears it.
    /// </summary>
    bool m_controlRodo;

    /// <summary>
    /// The sign the cloud shows, which decides the animation that runs and the relation the pick
    /// must satisfy.
    /// </summary>
    enum m_compare {
        Equal,
        Less,
        More,
    };
    /// <summary>
    /// Sign for each test, parallel to m_leftNum.
    /// </summary>
    m_compare[] m_cmp;

    /// <summary>
    /// The order matters: the assets must be loaded before InitGameVariables reads the square
    /// prefab's bounds, and both per-test arrays must exist before BuildSectionUI indexes them with
    /// m_currentTest.
    /// </summary>
    void Start() {
        BuildCommonUI();

        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();

    }

    void Update() {

    }

    protected override void LoadAssetBundle() {
        // Each asset is loaded from p_assetBundle by name; the cloud comes from a Section3 asset,
        // and the rest come from Section2 assets.
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Ground");
        m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceSquare");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Line");
        m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Ladder");
        m_arrowPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Arrow");
        m_zeroPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Zero");
        m_cloudPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Cloud");
    }

    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;

        // The size is read from the prefab before any instance exists, so every layout offset uses
        // the prefab's own bounds.
        m_squareHeight = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.y;
        m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.x;

        p_beaconMiddle.transform.position = new Vector3(15, 0, 0);

        m_leftNum = new int[m_maxTest];
        m_cmp = new m_compare[m_maxTest];

        // Draws every test at once. Random.Range with ints excludes the upper bound, so left
        // counts are 1..5 and m_randomNum is 0..9. Levels 2, 1 and 0 force Equal, Less and More.
        // Any other level uses m_randomNum % 3, so 0, 3, 6 and 9 give Equal, 1, 4 and 7 give Less,
        // and 2, 5 and 8 give More.
        for (int i = 0; i < m_maxTest; i++) {
            m_leftNum[i] = Random.Range(1, 6);

            m_randomNum = Random.Range(0, 10);
            if (m_currentLevel == 2) {
                m_cmp[i] = m_compare.Equal;
            } else if (m_currentLevel == 1) {
                m_cmp[i] = m_compare.Less;
            } else if (m_currentLevel == 0) {
                m_cmp[i] = m_compare.More;
            } else if (m_randomNum % 3 == 0) {
                m_cmp[i] = m_compare.Equal;
            } else if (m_randomNum % 3 == 1) {
                m_cmp[i] = m_compare.Less;
            } else {
                m_cmp[i] = m_compare.More;
            }

            // Stepping i back redraws the same slot, together with its sign, when its count
            // matches the previous test's count, so neighbouring tests never share a left count.
            if (i != 0 && m_leftNum[i] == m_leftNum[i - 1]) {
                i--;
            }

        }
    }

    protected override void BuildSectionUI() {
        // Hides the tablet confirm button; it appears only after a tap selects a square or the
        // zero.
        ChangeiOSConfirmButton(false);

        // The background object is found in the scene by name, not created here, and only its
        // sprite is swapped.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

        m_ground = Instantiate(m_groundPrefab);
        m_ground.name = "Ground";

        m_zero = Instantiate(m_zeroPrefab);
        m_zero.name = "Zero";
        // The zero sits at the right column's x, below the first square's y of -3.1, and is the
        // pick for a count of 0.
        m_zero.transform.position = new Vector3(7.06f, -3.85f, 0);

        m_leftParent = new GameObject("LeftParent");
        // Stacks m_leftNum[m_currentTest] squares upward from y -3.1 at x -7.08, one square height
        // apart; for example, 3 squares sit at -3.1, -3.1 + h and -3.1 + 2h.
        for (int i = 0; i < m_leftNum[m_currentTest]; i++) {
            m_choiceSquare = Instantiate(m_choiceSquarePrefab);
            m_choiceSquare.name = "Left" + i;
            m_choiceSquare.transform.position = new Vector3(-7.08f, i * m_squareHeight - 3.1f, 0);

            m_choiceSquare.transform.SetParent(m_leftParent.transform);

            m_leftList.Add(m_choiceSquare);

        }

        m_leftLine = Instantiate(m_linePrefab);
        m_leftLine.name = "LeftLine";
        // Places the line half a square width right of the stack's x and half a height above the
        // top square's centre, less 0.06; for 3 squares, y = 2.5h - 3.1 - 0.06.
        m_leftLine.transform.position = new Vector3(-7.08f + 0.5f * m_squareWidth, (m_leftList.Count - 0.5f) * m_squareHeight - 3.1f - 0.06f, 0);

        p_player.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // The player is halved in size first, so the bounds used below are the scaled ones; it is
        // then set half the line's width right of the line's position and half its own height
        // above the line.
        p_player.transform.position = new Vector3(m_leftLine.transform.position.x + 0.5f * m_leftLine.GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, 0);

        m_rightParent = new GameObject("RightParent");
        // Ten right-hand squares use the left stack's spacing at x 7.06 and start with their
        // filled Square child hidden. The BoxCollider2D and OnMouseAction added here are the
        // components MouseActions disables again once a pick is made.
        for (int i = 0; i < 10; i++) {
            m_choiceSquare = Instantiate(m_choiceSquarePrefab);
            m_choiceSquare.name = "Right" + i;
            m_choiceSquare.transform.Find("Square").gameObject.SetActive(false);
            m_choiceSquare.AddComponent<BoxCollider2D>();
            m_choiceSquare.AddComponent<OnMouseAction>();
            m_choiceSquare.transform.position = new Vector3(7.06f, i * m_squareHeight - 3.1f, 0);

            m_choiceSquare.transform.SetParent(m_rightParent.transform);

            m_rightList.Add(m_choiceSquare);
        }

        m_ladderParent = new GameObject("LadderParent");
        // Each branch shows the matching sign on a fresh cloud and prepares one hidden ladder
        // under m_ladderParent. For Equal, the Left, Right and Bottom parts are hidden, the piece
        // is lowered by 0.195, and it stays out of m_ladderList. For Less and More, the full piece
        // sits at the origin and becomes m_ladderList[0].
        if (m_cmp[m_currentTest] == m_compare.Equal) {

            m_cloud = Instantiate(m_cloudPrefab);
            m_cloud.name = "Cloud";
            m_cloud.transform.Find("Equal").gameObject.SetActive(true);

            m_ladder = Instantiate(m_ladderPrefab);
            m_ladder.name = "Ladder";
            m_ladder.transform.Find("Left").gameObject.SetActive(false);
            m_ladder.transform.Find("Right").gameObject.SetActive(false);
            m_ladder.transform.Find("Bottom").gameObject.SetActive(false);
            m_ladder.transform.SetParent(m_ladderParent.transform);

            m_ladder.transform.position = new Vector3(0, -0.195f, 0);
            m_ladder.SetActive(false);
        } else if (m_cmp[m_currentTest] == m_compare.Less) {

            m_cloud = Instantiate(m_cloudPrefab);
            m_cloud.name = "Cloud";
            m_cloud.transform.Find("Less").gameObject.SetActive(true);

            m_ladder = Instantiate(m_ladderPrefab);
            m_ladder.name = "Ladder";
            m_ladder.transform.SetParent(m_ladderParent.transform);
            m_ladderList.Add(m_ladder);

            m_ladder.transform.position = new Vector3(0, 0, 0);
            m_ladder.SetActive(false);
        } else if (m_cmp[m_currentTest] == m_compare.More) {

            m_cloud = Instantiate(m_cloudPrefab);
            m_cloud.name = "Cloud";
            m_cloud.transform.Find("More").gameObject.SetActive(true);

            m_ladder = Instantiate(m_ladderPrefab);
            m_ladder.name = "Ladder";
            m_ladder.transform.SetParent(m_ladderParent.transform);
            m_ladderList.Add(m_ladder);

            m_ladder.transform.position = new Vector3(0, 0, 0);
            m_ladder.SetActive(false);
        }

    }

    /// <summary>
    /// Rebuilds the same test: m_currentTest is not advanced, so the same left count and sign come
    /// back.
    /// </summary>
    void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    protected override void MouseActions(GameObject sender, string eventString) {
        // Every event is dropped while an animation runs, including redo and the tablet confirm
        // button.
        if (m_duringAnimation) {
            return;
        }

        // After a pick, the return, info and gold buttons are swallowed before the base class sees
        // them; other senders still reach it.
        if (m_controlRodo) {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
                return;
            }
        }

        base.MouseActions(sender, eventString);

        // p_blocked is checked after base.MouseActions has run, so the base handler can stop this
        // section's handling of the same event.
        if (p_blocked) {
            return;
        }

        if (sender == p_redo && eventString == "down" && !m_controlRodo) {
            RedoCurrentTest();
        }

        // An 'enter' on square i lights squares 0..i and shows the number i + 1 above square i; on
        // tablets it also shows the confirm button and stores the square in m_iosClick.
        for (int i = 0; i < m_rightList.Count; i++) {
            if (sender == m_rightList[i] && eventString == "enter") {

                // A previous tablet selection keeps its highlight because tablet 'exit' is
                // ignored, so every square and zero highlight is cleared before the new one is
                // drawn.
                if (m_iosClick) {
                    for (int j = 0; j < m_rightList.Count; j++) {
                        m_rightList[j].transform.Find("Square").gameObject.SetActive(false);
                        m_rightList[j].transform.Find("ShowBg").gameObject.SetActive(false);
                    }
                    m_zero.transform.Find("Bg").gameObject.SetActive(false);
                    m_zero.transform.Find("ShowBg").gameObject.SetActive(false);
                }

                for (int j = 0; j <= i; j++) {
                    m_rightList[j].transform.Find("Square").gameObject.SetActive(true);
                }
                m_rightList[i].transform.Find("ShowBg").gameObject.SetActive(true);
                m_rightList[i].transform.Find("ShowBg/Num").GetComponent<TextMesh>().text = (i + 1).ToString();

                if (ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            // On desktop, 'exit' removes the hover highlight; on tablets the highlight stays until
            // another tap or a confirm.
            if (sender == m_rightList[i] && eventString == "exit") {

                if (ResourceManager.Instance.isTablet) {
                    continue;
                }

                for (int j = 0; j <= i; j++) {
                    m_rightList[j].transform.Find("Square").gameObject.SetActive(false);
                }
                m_rightList[i].transform.Find("ShowBg").gameObject.SetActive(false);
            }
            // A pick is committed by a direct 'down' on the square on desktop, or on tablets by a
            // 'down' on the confirm button while m_iosClick holds this square.
            if (
                (!ResourceManager.Instance.isTablet && sender == m_rightList[i] && eventString == "down")
                ||
                (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_rightList[i])
                ) {

                // On tablets the confirm button is hidden again and the stored selection is
                // consumed.
                if (ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }

                // Both flags lock input for the whole animation, and only NewTest clears them.
                m_duringAnimation = true;
                m_controlRodo = true;

                m_zero.SetActive(false);

                // The column's sprites, number labels, colliders and OnMouseAction components are
                // turned off; the Square children lit by the hover stay visible as the chosen bar.
                for (int j = 0; j < m_rightList.Count; j++) {
                    m_rightList[j].GetComponent<SpriteRenderer>().enabled = false;
                    m_rightList[j].transform.Find("ShowBg").gameObject.SetActive(false);
                    m_rightList[j].GetComponent<BoxCollider2D>().enabled = false;
                    m_rightList[j].GetComponent<OnMouseAction>().enabled = false;
                }

                // Adds m_rightList[i] i + 1 times, since only Count is read later; picking the
                // fourth square (i = 3) gives Count 4.
                m_choiceList.Clear();
                for (int j = 0; j <= i; j++) {
                    m_choiceList.Add(m_rightList[i]);
                }

                // The cloud flies for 0.8 s, carrying the ladder as a child, to x = left line x +
                // line width + half the ladder top's width. The y offset depends on the sign, and
                // the +0.195 for Equal matches the -0.195 the ladder was placed at. The named
                // oncomplete method is invoked on this object.
                if (m_cmp[m_currentTest] == m_compare.Equal) {
                    m_cloud.transform.Find("Equal").gameObject.SetActive(false);
                    m_ladder.SetActive(true);
                    m_ladder.transform.SetParent(m_cloud.transform);


                    iTween.MoveTo(m_cloud, iTween.Hash(
                        "x", m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,
                        "y", m_leftLine.transform.position.y - 0.17f + 0.195f,
                        "time", 0.8f, "EaseType", "linear",
                        "oncomplete", "EqualAnimation", "oncompletetarget", gameObject
                        )
                    );
                } else if (m_cmp[m_currentTest] == m_compare.Less) {
                    m_cloud.transform.Find("Less").gameObject.SetActive(false);
                    m_ladder.SetActive(true);
                    m_ladder.transform.SetParent(m_cloud.transform);


                    iTween.MoveTo(m_cloud, iTween.Hash(
                        "x", m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,
                        "y", m_leftLine.transform.position.y - 0.17f,
                        "time", 0.8f, "EaseType", "linear",
                        "oncomplete", "LessAnimation", "oncompletetarget", gameObject
                        )
                    );
                } else {
                    m_cloud.transform.Find("More").gameObject.SetActive(false);
                    m_ladder.SetActive(true);
                    m_ladder.transform.SetParent(m_cloud.transform);


                    iTween.MoveTo(m_cloud, iTween.Hash(
                        "x", m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,
                        "y", m_leftLine.transform.position.y + 0.17f,
                        "time", 0.8f, "EaseType", "linear",
                        "oncomplete", "MoreAnimation", "oncompletetarget", gameObject
                        )
                    );
                }

            }
        }

        // The zero repeats the square flow for a count of 0; this block also handles the confirm
        // button when m_iosClick holds m_zero.
        if (sender == m_zero || sender == p_iOSConfirmButton) {
            if (eventString == "enter" && sender == m_zero) {

                if (m_iosClick) {
                    for (int j = 0; j < m_rightList.Count; j++) {
                        m_rightList[j].transform.Find("Square").gameObject.SetActive(false);
                        m_rightList[j].transform.Find("ShowBg").gameObject.SetActive(false);
                    }
                    m_zero.transform.Find("Bg").gameObject.SetActive(false);
                    m_zero.transform.Find("ShowBg").gameObject.SetActive(false);
                }

                m_zero.transform.Find("Bg").gameObject.SetActive(true);
                m_zero.transform.Find("ShowBg").gameObject.SetActive(true);

                if (ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            // 'exit' clears the zero highlight only on desktop; on tablets the tapped selection
            // stays.
            if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
                m_zero.transform.Find("Bg").gameObject.SetActive(false);
                m_zero.transform.Find("ShowBg").gameObject.SetActive(false);
            }
            // On desktop the 'down' test checks only the event, relying on the enclosing
            // zero-or-confirm sender check.
            if (
                (!ResourceManager.Instance.isTablet && eventString == "down")
                ||
                (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_zero)
                ) {

                if (ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }

                m_duringAnimation = true;
                m_controlRodo = true;

                m_zero.SetActive(false);

                // Unlike the square path, m_choiceList is not filled here, so the animations
                // compare the left count with the list as it stands.
                for (int i = 0; i < m_rightList.Count; i++) {
                    m_rightList[i].GetComponent<SpriteRenderer>().enabled = false;
                    m_rightList[i].transform.Find("ShowBg").gameObject.SetActive(false);
                    m_rightList[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_rightList[i].GetComponent<OnMouseAction>().enabled = false;
                }

                // The same cloud flights as the square path, with the callback chosen by the
                // test's sign.
                if (m_cmp[m_currentTest] == m_compare.Equal) {
                    m_cloud.transform.Find("Equal").gameObject.SetActive(false);
                    m_ladder.SetActive(true);
                    m_ladder.transform.SetParent(m_cloud.transform);


                    iTween.MoveTo(m_cloud, iTween.Hash(
                        "x", m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,
                        "y", m_leftLine.transform.position.y - 0.17f + 0.195f,
                        "time", 0.8f, "EaseType", "linear",
                        "oncomplete", "EqualAnimation", "oncompletetarget", gameObject
                        )
                    );
                } else if (m_cmp[m_currentTest] == m_compare.Less) {
                    m_cloud.transform.Find("Less").gameObject.SetActive(false);
                    m_ladder.SetActive(true);
                    m_ladder.transform.SetParent(m_cloud.transform);


                    iTween.MoveTo(m_cloud, iTween.Hash(
                        "x", m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,
                        "y", m_leftLine.transform.position.y - 0.17f,
                        "time", 0.8f, "EaseType", "linear",
                        "oncomplete", "LessAnimation", "oncompletetarget", gameObject
                        )
                    );
                } else {
                    m_cloud.transform.Find("More").gameObject.SetActive(false);
                    m_ladder.SetActive(true);
                    m_ladder.transform.SetParent(m_cloud.transform);


                    iTween.MoveTo(m_cloud, iTween.Hash(
                        "x", m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x,
                        "y", m_leftLine.transform.position.y + 0.17f,
                        "time", 0.8f, "EaseType", "linear",
                        "oncomplete", "MoreAnimation", "oncompletetarget", gameObject
                        )
                    );
                }
            }
        }
    }

    /// <summary>
    /// Destroys every scene object of the test; added ladder pieces and the squares go with their
    /// parent objects. The lists are cleared to drop their references before BuildSectionUI refills
    /// them for m_currentTest.
    /// </summary>
    protected override void NewTest() {

        Destroy(m_ground);
        Destroy(m_leftParent);
        Destroy(m_leftLine);
        Destroy(m_rightParent);
        Destroy(m_ladderParent);
        Destroy(m_equalArrow);
        Destroy(m_moreArrow);
        Destroy(m_lessArrow);
        Destroy(m_rightLine);
        Destroy(m_zero);
        Destroy(m_cloud);

        m_choiceList.Clear();
        m_ladderList.Clear();
        m_leftList.Clear();
        m_rightList.Clear();

        BuildSectionUI();

        // Input is unlocked only after the new scene has been built.
        m_duringAnimation = false;
        m_controlRodo = false;

    }

    /// <summary>
    /// Sets walkstatus 5 and starts the one-second wait that ends in OnTestFinished.
    /// </summary>
    void UpdatePlayerOnFailure() {

        p_playerAnimator.SetInteger("walkstatus", 5);
        StartCoroutine(WaitOnFailure());
    }

    /// <summary>
    /// On success the test index advances first, so the gold fraction counts the test just passed:
    /// 1 / 5 = 0.2 after the first correct test and 5 / 5 = 1 after the last. On failure the index
    /// stays. Both branches keep m_duringAnimation true, so input stays locked.
    /// </summary>
    void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;

            float goldGetAmount = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(goldGetAmount);

            m_duringAnimation = true;
        } else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();

            m_duringAnimation = true;
        }
    }

    /// <summary>
    /// Gives the failure animation one second before OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    IEnumerator EqualAnimation() {
        // The ladder is moved back under m_ladderParent before the cloud fades, so it stays where
        // the cloud left it and is destroyed with that parent in NewTest.
        m_ladder.transform.SetParent(m_ladderParent.transform);

        iTween.ColorTo(m_cloud, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

        // 0.51 s outlasts the 0.5 s fade, so the line starts only after the cloud has fully faded.
        yield return new WaitForSeconds(0.51f);

        // The right line starts half the ladder top's width right of the ladder, level with the
        // left line, at an x scale of 0.001. Its width at that scale gives the factor needed to
        // reach 8.3 units: a width of 0.005 gives m_scale 1660 and a final x scale of 1.66.
        m_rightLine = Instantiate(m_linePrefab);
        m_rightLine.name = "RightLine";
        m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y, 0);
        m_rightLine.transform.localScale = new Vector3(0.001f, 1, 1);
        float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
        float m_length = 8.3f;
        float m_scale = m_length / m_rightLineLength;
        iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));


        yield return new WaitForSeconds(0.5f);

        // Equal passes only when the picked count equals the left count; otherwise the player
        // walks toward the right column and the test fails.
        if (m_choiceList.Count == m_leftList.Count) {
            m_currentTestIsCorrect = true;
            Finish();
        } else {
            m_currentTestIsCorrect = false;

            p_playerAnimator.SetInteger("walkstatus", 1);

            // The target x is half a square width plus half the player's width left of 7.06.
            // iTween moves at speed 3, so the wait is that distance from the current x divided by
            // 3.
            iTween.MoveTo(p_player, iTween.Hash("x", 7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x, "speed", 3, "EaseType", "linear"));


            yield return new WaitForSeconds((7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x - p_player.transform.position.x) / 3f);

            m_currentTestIsCorrect = false;
            Finish();
        }
    }

    IEnumerator LessAnimation() {
        m_ladder.transform.SetParent(m_ladderParent.transform);

        iTween.ColorTo(m_cloud, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.51f);


        // Ladder pieces needed: two per unit of difference between the counts.
        int m_squareNum = 0;

        // Less passes when the pick is smaller: left 4 and pick 2 give m_squareNum 4, so 3 copies
        // join the prepared piece for 4 pieces in all.
        if (m_choiceList.Count < m_leftList.Count) {
            m_squareNum = (m_leftList.Count - m_choiceList.Count) * 2;

            // Copies start at piece 0's position, so they unfold from it when moved.
            for (int i = 0; i < m_squareNum - 1; i++) {
                m_ladder = Instantiate(m_ladderPrefab);
                m_ladder.name = "Ladder" + i;
                m_ladder.transform.position = m_ladderList[0].transform.position;
                m_ladder.transform.SetParent(m_ladderParent.transform);
                m_ladderList.Add(m_ladder);

            }

            // Piece k ends k steps below piece 0, where a step is the Left part's height less
            // 0.075, so the pieces overlap slightly and form one downward ladder.
            for (int i = 0; i < m_ladderList.Count; i++) {
                iTween.MoveTo(m_ladderList[m_ladderList.Count - 1 - i], iTween.Hash("y", m_ladderList[0].transform.position.y - (m_ladderList.Count - 1 - i) * (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f), "time", 0.5f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.5f);


            // m_ladder now refers to the last copy, which shares piece 0's x, so the line's x is
            // worked out as in the Equal case. Its y is the left line lowered by one step per
            // piece, so 4 pieces drop it 4 steps.
            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0);
            m_rightLine.transform.localScale = new Vector3(0.001f, 1, 1);
            float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
            float m_length = 8.3f;
            float m_scale = m_length / m_rightLineLength;
            iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            // The player walks to the ladder's x and then moves down onto the new line; the
            // vertical wait is current y minus target y over speed 3 because the move goes down.
            p_playerAnimator.SetInteger("walkstatus", 1);

            iTween.MoveTo(p_player, iTween.Hash("x", m_ladderList[0].transform.position.x, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_ladderList[0].transform.position.x - p_player.transform.position.x) / 3f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            iTween.MoveTo(p_player, iTween.Hash("y", m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((-(m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y) + p_player.transform.position.y) / 3f);

            // A final walkstatus change and a brief pause come before Finish reports a correct
            // result.
            p_playerAnimator.SetInteger("walkstatus", 4);

            yield return new WaitForSeconds(0.01f);

            m_currentTestIsCorrect = true;
            Finish();
        } else if (m_choiceList.Count == m_leftList.Count) {
            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0);
            m_rightLine.transform.localScale = new Vector3(0.001f, 1, 1);
            float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
            float m_length = 8.3f;
            float m_scale = m_length / m_rightLineLength;
            iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            p_playerAnimator.SetInteger("walkstatus", 1);

            iTween.MoveTo(p_player, iTween.Hash("x", m_ladderList[0].transform.position.x, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_ladderList[0].transform.position.x - p_player.transform.position.x) / 3f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            iTween.MoveTo(p_player, iTween.Hash("y", m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((-(m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y) + p_player.transform.position.y) / 3f);

            p_playerAnimator.SetInteger("walkstatus", 4);

            iTween.MoveTo(p_player, iTween.Hash("x", 7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x, "speed", 3, "EaseType", "linear"));


            yield return new WaitForSeconds((7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x - p_player.transform.position.x) / 3f);

            m_currentTestIsCorrect = false;
            Finish();
        } else {
            // A larger pick also fails. Pieces are still made for the difference, so left 2 and
            // pick 5 give 6 pieces, but only passes with i / 2 < left count (integer division)
            // move a piece. Here pieces 5, 4, 3 and 2 end 0, 1, 2 and 3 steps below piece 0, and
            // pieces 1 and 0 stay at the start.
            m_squareNum = (m_choiceList.Count - m_leftList.Count) * 2;

            for (int i = 0; i < m_squareNum - 1; i++) {
                m_ladder = Instantiate(m_ladderPrefab);
                m_ladder.name = "Ladder" + i;
                m_ladder.transform.position = m_ladderList[0].transform.position;
                m_ladder.transform.SetParent(m_ladderParent.transform);
                m_ladderList.Add(m_ladder);
            }

            for (int i = 0; i < m_ladderList.Count; i++) {
                if (i / 2 < m_leftList.Count) {
                    iTween.MoveTo(m_ladderList[m_ladderList.Count - 1 - i], iTween.Hash("y", m_ladderList[0].transform.position.y - i * (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f), "time", 0.5f, "EaseType", "linear"));
                }
            }

            yield return new WaitForSeconds(0.5f);


            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            // The line's depth uses every piece when count / 2 is at most the left count;
            // otherwise it is capped at left count × 2 steps, so in the example 6 / 2 = 3 > 2 puts
            // it 4 steps down.
            if (m_ladderList.Count / 2 <= m_leftList.Count) {
                m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0);
            } else {
                m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_leftList.Count * 2, 0);
            }

            m_rightLine.transform.localScale = new Vector3(0.001f, 1, 1);
            float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
            float m_length = 8.3f;
            float m_scale = m_length / m_rightLineLength;
            iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            // The same walk and climb as the success path, after which the player walks on toward
            // the right column and the test fails.
            p_playerAnimator.SetInteger("walkstatus", 1);

            iTween.MoveTo(p_player, iTween.Hash("x", m_ladderList[0].transform.position.x, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_ladderList[0].transform.position.x - p_player.transform.position.x) / 3f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            iTween.MoveTo(p_player, iTween.Hash("y", m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((-(m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y) + p_player.transform.position.y) / 3f);

            p_playerAnimator.SetInteger("walkstatus", 4);

            iTween.MoveTo(p_player, iTween.Hash("x", 7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x, "speed", 3, "EaseType", "linear"));


            yield return new WaitForSeconds((7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x - p_player.transform.position.x) / 3f);

            m_currentTestIsCorrect = false;
            Finish();
        }
    }

    IEnumerator MoreAnimation() {
        // The ladder leaves the cloud before the fade for the same reason as in EqualAnimation.
        m_ladder.transform.SetParent(m_ladderParent.transform);

        iTween.ColorTo(m_cloud, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.51f);

        int m_squareNum = 0;

        // More passes when the pick is larger. Pieces are built as in LessAnimation, two per unit
        // of difference, but piece k is placed k steps above piece 0, so left 1 and pick 4 give 6
        // pieces reaching 5 steps up.
        if (m_choiceList.Count > m_leftList.Count) {

            m_squareNum = (m_choiceList.Count - m_leftList.Count) * 2;

            for (int i = 0; i < m_squareNum - 1; i++) {
                m_ladder = Instantiate(m_ladderPrefab);
                m_ladder.name = "Ladder" + i;
                m_ladder.transform.position = m_ladderList[0].transform.position;
                m_ladder.transform.SetParent(m_ladderParent.transform);
                m_ladderList.Add(m_ladder);
            }

            for (int i = 0; i < m_ladderList.Count; i++) {
                iTween.MoveTo(m_ladderList[m_ladderList.Count - 1 - i], iTween.Hash("y", m_ladderList[0].transform.position.y + (m_ladderList.Count - 1 - i) * (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f), "time", 0.5f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.5f);

            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            // The line is raised one step per piece, so the player climbs up to it; the vertical
            // wait is target y minus current y because the move goes up.
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0);
            m_rightLine.transform.localScale = new Vector3(0.001f, 1, 1);
            float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
            float m_length = 8.3f;
            float m_scale = m_length / m_rightLineLength;
            iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            p_playerAnimator.SetInteger("walkstatus", 1);

            iTween.MoveTo(p_player, iTween.Hash("x", m_ladderList[0].transform.position.x, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_ladderList[0].transform.position.x - p_player.transform.position.x) / 3f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            iTween.MoveTo(p_player, iTween.Hash("y", m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y - p_player.transform.position.y) / 3f);

            p_playerAnimator.SetInteger("walkstatus", 4);
            yield return new WaitForSeconds(0.01f);

            m_currentTestIsCorrect = true;
            Finish();
        } else if (m_choiceList.Count == m_leftList.Count) {

            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0);
            m_rightLine.transform.localScale = new Vector3(0.001f, 1, 1);
            float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
            float m_length = 8.3f;
            float m_scale = m_length / m_rightLineLength;
            iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            p_playerAnimator.SetInteger("walkstatus", 1);

            iTween.MoveTo(p_player, iTween.Hash("x", m_ladderList[0].transform.position.x, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_ladderList[0].transform.position.x - p_player.transform.position.x) / 3f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            iTween.MoveTo(p_player, iTween.Hash("y", m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y - p_player.transform.position.y) / 3f);

            p_playerAnimator.SetInteger("walkstatus", 4);

            iTween.MoveTo(p_player, iTween.Hash("x", 7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x, "speed", 3, "EaseType", "linear"));


            yield return new WaitForSeconds((7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x - p_player.transform.position.x) / 3f);

            m_currentTestIsCorrect = false;
            Finish();
        } else {
            m_squareNum = (-m_choiceList.Count + m_leftList.Count) * 2;

            for (int i = 0; i < m_squareNum - 1; i++) {
                m_ladder = Instantiate(m_ladderPrefab);
                m_ladder.name = "Ladder" + i;
                m_ladder.transform.position = m_ladderList[0].transform.position;
                m_ladder.transform.SetParent(m_ladderParent.transform);
                m_ladderList.Add(m_ladder);
            }

            for (int i = 0; i < m_ladderList.Count; i++) {
                iTween.MoveTo(m_ladderList[m_ladderList.Count - 1 - i], iTween.Hash("y", m_ladderList[0].transform.position.y + (m_ladderList.Count - 1 - i) * (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f), "time", 0.5f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.5f);

            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0);
            m_rightLine.transform.localScale = new Vector3(0.001f, 1, 1);
            float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
            float m_length = 8.3f;
            float m_scale = m_length / m_rightLineLength;
            iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            p_playerAnimator.SetInteger("walkstatus", 1);

            iTween.MoveTo(p_player, iTween.Hash("x", m_ladderList[0].transform.position.x, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_ladderList[0].transform.position.x - p_player.transform.position.x) / 3f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            iTween.MoveTo(p_player, iTween.Hash("y", m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, "speed", 3, "EaseType", "linear"));

            yield return new WaitForSeconds((m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y - p_player.transform.position.y) / 3f);

            p_playerAnimator.SetInteger("walkstatus", 4);

            iTween.MoveTo(p_player, iTween.Hash("x", 7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x, "speed", 3, "EaseType", "linear"));


            yield return new WaitForSeconds((7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x - p_player.transform.position.x) / 3f);

            m_currentTestIsCorrect = false;
            Finish();
        }



    }
}
