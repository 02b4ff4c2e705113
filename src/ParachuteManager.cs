/*
 * Runs one comparison game section. A random stack of squares appears on the left, and the player
 * picks a count from ten squares or a zero on the right. A ladder then shows whether the chosen
 * count should equal, be less than, or be more than the left count. Start builds the shared UI,
 * loads prefabs, rolls five tests and builds the first scene. MouseActions turns hover, click or
 * tablet-confirm into a choice, locks input and starts the coroutine for the test's comparison.
 * Each coroutine animates the outcome, sets m_currentTestIsCorrect and calls Finish, which reports
 * success or failure. NewTest destroys the scene and rebuilds it for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on SectionManager for the shared player, animator, asset bundle, buttons and status-bar
/// helpers, and overrides its load, init, build, input and new-test steps.
/// </summary>
public class ParachuteManager : SectionManager {

    private GameObject m_ground;
    private GameObject m_choiceSquare;
    private GameObject m_rightParent;
    private GameObject m_leftParent;
    private GameObject m_leftLine;
    private GameObject m_rightLine;
    private GameObject m_ladder;
    private GameObject m_equalArrow;
    private GameObject m_lessArrow;
    private GameObject m_moreArrow;
    private GameObject m_ladderParent;
    private GameObject m_zero;
    /// <summary>
    /// On tablets, holds the right square or zero that was tapped but not yet confirmed; null means
    /// nothing is pending.
    /// </summary>
    private GameObject m_iosClick;

    /// <summary>
    /// Squares of the left stack; their count is the left number that every animation compares
    /// against.
    /// </summary>
    private List<GameObject> m_leftList = new List<GameObject>();
    private List<GameObject> m_rightList = new List<GameObject>();
    /// <summary>
    /// Only its Count matters: it equals the chosen number, 1 to 10 for a right square and 0 for
    /// the zero.
    /// </summary>
    private List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Ladder segments for Less and More tests; index 0 is the segment built in BuildSectionUI and
    /// serves as the anchor for every copy's position and step height.
    /// </summary>
    private List<GameObject> m_ladderList = new List<GameObject>();

    private Sprite m_bgPrefab;
    private GameObject m_groundPrefab;
    private GameObject m_choiceSquarePrefab;
    private GameObject m_linePrefab;
    private GameObject m_ladderPrefab;
    private GameObject m_arrowPrefab;
    private GameObject m_zeroPrefab;

    /// <summary>
    /// Index into m_leftNum and m_cmp; it advances only in Finish on a correct answer, so a redo or
    /// a failure replays the same numbers.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Sizes both per-test arrays and is the denominator of the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 5;

    private enum m_compare {
        Equal,
        Less,
        More
    }

    /// <summary>
    /// Comparison rolled for each test; it picks which ladder is built and which coroutine judges
    /// the choice.
    /// </summary>
    private m_compare[] m_cmp;

    /// <summary>
    /// Written by the animation coroutines just before they call Finish; RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores every event; it is set when a choice is made and cleared
    /// only by NewTest.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;   
    /// <summary>
    /// Left stack height for each test, from 1 to 5.
    /// </summary>
    private int[] m_leftNum;
    private int m_randomNum;

    /// <summary>
    /// Measured once from the square prefab's renderer bounds and used as the layout unit for both
    /// stacks and the player's end position.
    /// </summary>
    private float m_squareHeight;
    private float m_squareWidth;

    /// <summary>
    /// Set with m_duringAnimation once a choice is made; it also blocks redo and the return, info
    /// and gold buttons until NewTest clears it.
    /// </summary>
    private bool m_controlRodo;

    // Use this for initialization
    void Start() {
        // The order matters: InitGameVariables reads the square prefab loaded by LoadAssetBundle,
        // and BuildSectionUI reads m_leftNum and m_cmp filled by InitGameVariables.
        base.BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update() {
        
    }

    protected override void LoadAssetBundle() {
        // Each asset is fetched by name from the bundle held by the base class; the prefabs are
        // instantiated again for each test.
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Ground");
        m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceSquare");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Line");
        m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Ladder");
        m_arrowPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Arrow");
        m_zeroPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Zero");
    }

    protected override void InitGameVariables() {
        // The level comes from the shared GameController; level 0 is the only one that shows the
        // hint arrows over the ladder.
        m_currentLevel = GameController.Instance.currentLevel;

        // Bounds are taken from the prefab, so every square instance is assumed to share this
        // size.
        m_squareHeight = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.y;
        m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer>().bounds.size.x;

        p_beaconMiddle.transform.position = new Vector3(15f, 0, 0);

        // All tests are rolled up front, so a redo rebuilds exactly the same stack and comparison.
        m_leftNum = new int[m_maxTest];
        m_cmp = new m_compare[m_maxTest];
        for (int i = 0; i < m_maxTest; i++) {
            // The int overload of Random.Range excludes the upper bound, so the stack height is 1
            // to 5.
            m_leftNum[i] = Random.Range(1, 6);
            // The roll is 0 to 9, so the remainder 0 comes from 0, 3, 6 and 9, giving Equal a 40%
            // chance against 30% each for Less and More.
            m_randomNum = Random.Range(0,10);

            if (m_randomNum % 3== 0) {
                m_cmp[i] = m_compare.Equal;
            } else if (m_randomNum % 3 == 1) {
                m_cmp[i] = m_compare.Less;
            } else {
                m_cmp[i] = m_compare.More;
            }

            // Stepping i back makes the loop reroll the same slot, for example i=2 with
            // leftNum[2]==leftNum[1] goes to 1, then back to 2. This means two tests in a row
            // never share a left count, and the comparison is rerolled along with it.
            if (i != 0 && m_leftNum[i] == m_leftNum[i - 1]) {
                i--;
            }
        }    
    }

    protected override void BuildSectionUI() {
        // The tablet confirm button stays hidden until something is tapped.
        base.ChangeiOSConfirmButton(false);

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

        m_ground = Instantiate(m_groundPrefab);
        m_ground.name = "Ground";

        m_zero = Instantiate(m_zeroPrefab);
        m_zero.name = "Zero";
        // The zero sits below the right column at the same x of 7.06 and stands for choosing a
        // count of zero.
        m_zero.transform.position = new Vector3(7.06f, -3.85f, 0);

        m_leftParent = new GameObject("LeftParent");
        // Squares stack upward from y = -3.1, one square height apart, e.g. a height of 1 puts
        // square 2 at y = -1.1.
        for (int i = 0; i < m_leftNum[m_currentTest]; i++) {
            m_choiceSquare = Instantiate(m_choiceSquarePrefab);
            m_choiceSquare.name = "Left" + i.ToString();
            m_choiceSquare.transform.position = new Vector3(-7.08f, i * m_squareHeight - 3.1f, 0);
            m_choiceSquare.transform.SetParent(m_leftParent.transform);
            m_leftList.Add(m_choiceSquare);
        }

        m_leftLine = Instantiate(m_linePrefab);
        m_leftLine.name = "LeftLine";
        // The line sits at the top of the stack, less 0.06. For 3 squares of height 1, y = 2.5 -
        // 3.16 = -0.66, and x is half a square right of the stack's x.
        m_leftLine.transform.position = new Vector3(-7.08f + 0.5f * m_squareWidth, (m_leftList.Count - 0.5f) * m_squareHeight - 3.10f - 0.06f, 0);

        p_player.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // The player is halved in scale, then placed half a line width right of the line's x and
        // half its own height above the line's y, so it stands on the line.
        p_player.transform.position = new Vector3(m_leftLine.transform.position.x + 0.5f * m_leftLine.GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y, 0);

        m_rightParent = new GameObject("RightParent");
        // Ten choices are always offered; square i displays the number i + 1 when hovered.
        for (int i = 0; i < 10; i++) {
            m_choiceSquare = Instantiate(m_choiceSquarePrefab);
            m_choiceSquare.name = "Right" + i.ToString();
            // Each right square starts with its inner fill hidden; hover fills squares 0 to i to
            // show the chosen height.
            m_choiceSquare.transform.Find("Square").gameObject.SetActive(false);
            // The collider and OnMouseAction make each right square a source of the mouse events
            // handled in MouseActions.
            m_choiceSquare.AddComponent<BoxCollider2D>();
            m_choiceSquare.AddComponent<OnMouseAction>();
            m_choiceSquare.transform.position = new Vector3(7.06f, i * m_squareHeight - 3.10f, 0);
            m_choiceSquare.transform.SetParent(m_rightParent.transform);
            m_rightList.Add(m_choiceSquare);
        }

        //准备好ladder的parent
        m_ladderParent = new GameObject("LadderParent");

        // Equal builds only a flat bridge and a zero-width right line; Less and More build the
        // first ladder segment, which their coroutines copy.
        if (m_cmp[m_currentTest] == m_compare.Equal) {
            //生成一个梯子并放到梯子的parent下
            m_ladder = Instantiate(m_ladderPrefab);
            m_ladder.name = "Ladder";
            // With its sides and bottom hidden, only the Top piece shows, so this ladder acts as a
            // level bridge, and it is not added to m_ladderList.
            m_ladder.transform.Find("Left").gameObject.SetActive(false);
            m_ladder.transform.Find("Right").gameObject.SetActive(false);
            m_ladder.transform.Find("Bottom").gameObject.SetActive(false);//invisible
            m_ladder.transform.SetParent(m_ladderParent.transform);
            // x is the left line's x plus its full width plus half the Top width; y is offset down
            // by a fixed 0.17 from the line.
            m_ladder.transform.position = new Vector3(m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - 0.17f, 0);
            // The hint arrow is only created on level 0, and EqualAnimation fades it only on that
            // level too.
            if (m_currentLevel == 0) {
                m_equalArrow = Instantiate(m_arrowPrefab.transform.Find("Equal").gameObject);
                m_equalArrow.name = "Equal";
                m_equalArrow.transform.position = new Vector3(m_ladder.transform.position.x, m_ladder.transform.position.y + 0.5f, 0);
            }

            // The right line is created here for Equal only; Less and More create theirs inside
            // the coroutine after the ladders are placed.
            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y, 0);
            // An x scale of 0.001 keeps the line nearly invisible until EqualAnimation stretches
            // it.
            m_rightLine.transform.localScale = new Vector3(0.001f,1,1);

        } else if (m_cmp[m_currentTest] == m_compare.Less) {
            m_ladder = Instantiate(m_ladderPrefab);
            m_ladder.name = "Ladder";
            m_ladder.transform.position = new Vector3(m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - 0.17f, 0);
            m_ladder.transform.SetParent(m_ladderParent.transform);
            // This first segment becomes m_ladderList[0], the anchor that LessAnimation copies and
            // moves downward from.
            m_ladderList.Add(m_ladder);
       
            if (m_currentLevel == 0) {
                m_lessArrow = Instantiate(m_arrowPrefab.transform.Find("Less").gameObject);
                m_lessArrow.name = "Less";
                m_lessArrow.transform.position = new Vector3(m_ladder.transform.position.x, m_ladder.transform.position.y - 0.6f, 0);
            }
        } else if (m_cmp[m_currentTest] == m_compare.More) {
            m_ladder = Instantiate(m_ladderPrefab);
            m_ladder.name = "Ladder";
            // Same x as the other cases, but offset up by 0.17 instead of down, since
            // MoreAnimation stacks segments upward from here.
            m_ladder.transform.position = new Vector3(m_leftLine.transform.position.x + m_leftLine.GetComponent<Renderer>().bounds.size.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + 0.17f, 0);
            m_ladder.transform.SetParent(m_ladderParent.transform);
            m_ladderList.Add(m_ladder);

            if (m_currentLevel == 0) {
                m_moreArrow = Instantiate(m_arrowPrefab.transform.Find("More").gameObject);
                m_moreArrow.name = "More";
                m_moreArrow.transform.position = new Vector3(m_ladder.transform.position.x, m_ladder.transform.position.y + 0.6f, 0);
            }
        }
    }

    /// <summary>
    /// Rebuilds the current test without moving m_currentTest, so the same left count and
    /// comparison come back.
    /// </summary>
    private void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Handles hover, exit, press and tablet-confirm events for the right squares, the zero and the
    /// shared buttons. On desktop, a press picks a choice. On tablet, the enter event selects a
    /// choice and the confirm button's press commits it.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        // Dropping every event here stops a second choice or a rebuild from starting while a
        // coroutine is still moving objects.
        if (m_duringAnimation) {
            return;
        }

        // After a choice, the return, info and gold buttons are ignored before the base handler
        // can see them.
        if (m_controlRodo) {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
                return;
            }
        }

        base.MouseActions(sender, eventString);

        // The base handler may set p_blocked; when it does, no game input below is processed.
        if (p_blocked) {
            return;
        }      

        // Redo is refused once a choice is under way, since NewTest would destroy objects the
        // coroutine still uses.
        if (sender == p_redo && eventString == "down" && !m_controlRodo) {
            RedoCurrentTest();
        }

        for (int i = 0; i < m_rightList.Count; i++) {
            // Hovering square i highlights squares 0 to i as a column of i + 1.
            if (sender == m_rightList[i] && eventString == "enter") {

                // If a tablet selection is pending, every highlight on the squares and the zero is
                // cleared first, so only the new one shows.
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
                // Displays i + 1 because square index 0 stands for a count of 1.
                m_rightList[i].transform.Find("ShowBg/Num").gameObject.GetComponent<TextMesh>().text = (i + 1).ToString();

                // On tablets the enter event acts as a selection: the confirm button appears and
                // the square is remembered until confirmed.
                if (ResourceManager.Instance.isTablet) {
                    base.ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // Exit clears the highlight only on desktop; on tablet the highlight stays to show the
            // pending selection.
            if (sender == m_rightList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet) {
                for (int j = 0; j <= i; j++) {
                    m_rightList[j].transform.Find("Square").gameObject.SetActive(false);
                }
                m_rightList[i].transform.Find("ShowBg").gameObject.SetActive(false);
            }

            // Desktop commits on pressing the square itself; tablet commits when the confirm
            // button is pressed while this square is the pending selection.
            if ((!ResourceManager.Instance.isTablet && sender == m_rightList[i] && eventString == "down")
                || (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_rightList[i])) {
                // The pending selection is consumed so that a later confirm press does nothing.
                if (ResourceManager.Instance.isTablet) {
                    base.ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }

                // Both flags lock input until NewTest; the zero and all right squares are hidden
                // and made unclickable so the ladder animation plays over an empty column.
                m_duringAnimation = true;
                m_controlRodo = true;
                m_zero.SetActive(false);
                for (int j = 0; j < m_rightList.Count; j++) {
                    m_rightList[j].GetComponent<SpriteRenderer>().enabled = false;
                    m_rightList[j].transform.Find("ShowBg").gameObject.SetActive(false);
                    m_rightList[j].GetComponent<BoxCollider2D>().enabled = false;
                    m_rightList[j].GetComponent<OnMouseAction>().enabled = false;
                }

                // Filling the list i + 1 times makes its Count equal the chosen number, which is
                // all the coroutines read.
                m_choiceList.Clear();
                for (int j = 0; j <= i; j++) {
                    m_choiceList.Add(m_rightList[i]);
                }

                // The coroutine is chosen by the test's comparison, not by the choice; the
                // coroutine itself decides right or wrong.
                if (m_cmp[m_currentTest] == m_compare.Equal) {
                    StartCoroutine(EqualAnimation());
                } else if (m_cmp[m_currentTest] == m_compare.Less) {
                    StartCoroutine(LessAnimation());
                } else {
                    StartCoroutine(MoreAnimation());
                }
            }
        }

        // The confirm button is also routed here so a pending zero selection can be committed.
        if (sender == m_zero || sender == p_iOSConfirmButton) {
            // Hovering the zero shows its highlight after clearing any pending tablet selection on
            // the squares.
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
                    base.ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }

            // On desktop, leaving the zero removes its highlight.
            if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
                m_zero.transform.Find("Bg").gameObject.SetActive(false);
                m_zero.transform.Find("ShowBg").gameObject.SetActive(false);
            }

            // The zero branch never fills m_choiceList, so its Count stays 0 from the last clear
            // in NewTest or the field's initial empty list, and the animation judges a choice of
            // zero.
            if ((!ResourceManager.Instance.isTablet && eventString == "down")
                || (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_zero)) {
                if (ResourceManager.Instance.isTablet) {
                    base.ChangeiOSConfirmButton(false);
                    sender = m_iosClick;
                    m_iosClick = null;
                }

                // Same lock and hiding as a square choice.
                m_duringAnimation = true;
                m_controlRodo = true;
                m_zero.SetActive(false);
                for (int j = 0; j < m_rightList.Count; j++) {
                    m_rightList[j].GetComponent<SpriteRenderer>().enabled = false;
                    m_rightList[j].transform.Find("ShowBg").gameObject.SetActive(false);
                    m_rightList[j].GetComponent<BoxCollider2D>().enabled = false;
                    m_rightList[j].GetComponent<OnMouseAction>().enabled = false;
                }

                if (m_cmp[m_currentTest] == m_compare.Equal) {
                    StartCoroutine(EqualAnimation());
                } else if (m_cmp[m_currentTest] == m_compare.Less) {
                    StartCoroutine(LessAnimation());
                } else {
                    StartCoroutine(MoreAnimation());
                }               
            }
        }
    }

    /// <summary>
    /// Destroys every object built by BuildSectionUI and the coroutines, including extra ladders
    /// under LadderParent, before building the scene again for m_currentTest.
    /// </summary>
    protected override void NewTest() {
        //清除场景
        Destroy(m_ground);
        Destroy(m_leftParent);
        Destroy(m_leftLine);
        Destroy(m_rightParent);
        Destroy(m_ladderParent);
        //梯子下边的等号
        Destroy(m_equalArrow);
        Destroy(m_moreArrow);
        Destroy(m_lessArrow);
        Destroy(m_rightLine);
        Destroy(m_zero);


        // Lists are cleared after the objects are destroyed, so BuildSectionUI starts with empty
        // lists and the ladder anchor is again index 0.
        m_choiceList.Clear();
        m_ladderList.Clear();
        m_leftList.Clear();
        m_rightList.Clear();

        BuildSectionUI();
        // Input is unlocked only after the new scene exists.
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    /// <summary>
    /// Sets animator state 5, then waits one second in WaitOnFailure before OnTestFinished.
    /// </summary>
    private void UpdatePlayerOnFailure() {
        p_playerAnimator.SetInteger("walkstatus", 5);
        StartCoroutine(WaitOnFailure());
    }

    /// <summary>
    /// Reports the result through the base class. m_duringAnimation stays true in both branches, so
    /// input remains locked until the next NewTest.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;

            // Progress is the fraction of tests passed, e.g. 3 correct of 5 gives 0.6.
            float percentage = (float)(m_currentTest) / (float)(m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
            m_duringAnimation = true;
        }
        else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
            m_duringAnimation = true;
        }
    }

    private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Stretches the prebuilt right line into a level bridge, then checks if the chosen count
    /// equals the left count. On a wrong count the player walks along the bridge into the right
    /// column.
    /// </summary>
    private IEnumerator EqualAnimation() {
        float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
        float m_length = 8.3f;
        float m_scale = m_length / m_rightLineLength;

        iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        // The 0.51 second wait covers the 0.5 second fade before the result is judged.
        if (m_currentLevel == 0) {
            iTween.ColorTo(m_equalArrow, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.51f);
        }

        // Correct only when the chosen count equals the left count; the player stays in place
        // before Finish.
        if (m_choiceList.Count == m_leftList.Count) {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else {
            m_currentTestIsCorrect = false;
            p_playerAnimator.SetInteger("walkstatus", 1);
            // The player walks to half a square and half its own width short of the right column's
            // x of 7.06, at iTween speed 3.
            iTween.MoveTo(p_player, iTween.Hash("x",7.06f-0.5f*m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x, "speed", 3, "EaseType", "linear"));
            // The wait is the remaining distance divided by the same speed of 3, e.g. 6 units
            // takes 2 seconds.
            yield return new WaitForSeconds((7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x - p_player.transform.position.x) / 3f);
            m_currentTestIsCorrect = false;
            Finish();
        }
    }

    /// <summary>
    /// Judges a Less test, which is correct when the chosen count is below the left count. A ladder
    /// is built downward by two segments for each square of difference, then the player walks to it
    /// and climbs down to a new right line.
    /// </summary>
    private IEnumerator LessAnimation() {
        if (m_currentLevel == 0) {
            iTween.ColorTo(m_lessArrow, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
        }

        // Two ladder segments are built for each square of difference.
        int m_squareNum = 0;
        if (m_choiceList.Count < m_leftList.Count) {
            // For example, left 4 and chosen 1 gives 6 segments; the one built in BuildSectionUI
            // counts, so 5 copies are added.
            m_squareNum = (m_leftList.Count - m_choiceList.Count) * 2;

            // Copies start at the anchor's position and are spread out by the tween below.
            for (int i = 0; i < m_squareNum - 1; i++) {
                m_ladder = Instantiate(m_ladderPrefab);
                m_ladder.name = "Ladder"+ i.ToString();
                m_ladder.transform.position = m_ladderList[0].transform.position;
                m_ladder.transform.SetParent(m_ladderParent.transform);
                m_ladderList.Add(m_ladder);
            }

            for (int i = 0; i < m_ladderList.Count; i++) {
                // Segment k is moved to k steps below the anchor. A step is the height of the Left
                // piece less a 0.075 overlap, so 6 segments fill depths 0 to 5.
                iTween.MoveTo(m_ladderList[m_ladderList.Count - 1 - i], iTween.Hash("y", m_ladderList[0].transform.position.y - (m_ladderList.Count - 1 - i) * (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f), "time", 0.5f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.5f);

            // The right line goes Count steps below the left line, under the lowest segment; its x
            // comes from m_ladder, the last copy, which shares the anchor's x.
            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0);
            m_rightLine.transform.localScale = new Vector3(0.001f, 1, 1);

            // Same width-to-scale calculation as in EqualAnimation, ending at a width of 8.3.
            float m_rightLineLength = m_rightLine.GetComponent<Renderer>().bounds.size.x;
            float m_length = 8.3f;
            float m_scale = m_length / m_rightLineLength;

            iTween.ScaleTo(m_rightLine, iTween.Hash("x", m_scale * 0.001f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);

            p_playerAnimator.SetInteger("walkstatus", 1);
            // The player first walks to the ladder's x, with the wait again being the distance
            // divided by the speed of 3.
            iTween.MoveTo(p_player, iTween.Hash("x", m_ladderList[0].transform.position.x, "speed", 3, "EaseType", "linear"));
            yield return new WaitForSeconds((m_ladderList[0].transform.position.x - p_player.transform.position.x) / 3f);

            p_playerAnimator.SetInteger("walkstatus", 3);
            // Then it descends until standing on the right line; the wait is the current y minus
            // the target y, over 3.
            iTween.MoveTo(p_player, iTween.Hash("y", m_rightLine.transform.position.y+0.5f*p_player.GetComponent<Renderer>().bounds.size.y, "speed", 3, "EaseType", "linear"));
            yield return new WaitForSeconds((-(m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y) + p_player.transform.position.y) / 3f);

            // State 4 is set and a single short wait passes before the correct result is reported.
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
            // After climbing down, the player walks on toward the right column, and the test is
            // marked wrong.
            iTween.MoveTo(p_player, iTween.Hash("x", 7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x, "speed", 3, "EaseType", "linear"));
            yield return new WaitForSeconds((7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x - p_player.transform.position.x) / 3f);

            m_currentTestIsCorrect = false;
            Finish();
        } else {
            // The chosen count is above the left count, so this also fails, with two segments
            // built for each square of difference.
            m_squareNum = (m_choiceList.Count - m_leftList.Count) * 2;

            for (int i = 0; i < m_squareNum - 1; i++) {
                m_ladder = Instantiate(m_ladderPrefab);
                m_ladder.name = "Ladder" + i.ToString();
                m_ladder.transform.position = m_ladderList[0].transform.position;
                m_ladder.transform.SetParent(m_ladderParent.transform);
                m_ladderList.Add(m_ladder);
            }

            for (int i = 0; i < m_ladderList.Count; i++) {
                // Integer division lets only the first 2 × left iterations move a segment, to
                // depths 0 up to 2 × left − 1. For left 1 and chosen 5, 8 segments exist but only
                // two move, and the rest stay at the anchor.
                if (i / 2 < (m_leftList.Count)) {
                    iTween.MoveTo(m_ladderList[m_ladderList.Count - 1 - i], iTween.Hash("y", m_ladderList[0].transform.position.y - i * (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f), "time", 0.5f, "EaseType", "linear"));
                }
            }
            yield return new WaitForSeconds(0.5f);

            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            // The line sits under the lowest segment when all segments could move (Count/2 at most
            // left), and otherwise at the capped depth of 2 × left steps.
            if (m_ladderList.Count / 2 <= m_leftList.Count) {
                m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0);
            } else {
                m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y - (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_leftList.Count*2, 0);
            }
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
        }
    }

    /// <summary>
    /// Mirror of LessAnimation with the ladder rising, correct when the chosen count is above the
    /// left count.
    /// </summary>
    private IEnumerator MoreAnimation() {
        if (m_currentLevel == 0) {
            iTween.ColorTo(m_moreArrow, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
        }

        int m_squareNum = 0;
        // For example, left 2 and chosen 5 gives 6 segments, 5 of them copies.
        if (m_choiceList.Count > m_leftList.Count) {
            m_squareNum = (m_choiceList.Count - m_leftList.Count) * 2;

            for (int i = 0; i < m_squareNum - 1; i++) {
                m_ladder = Instantiate(m_ladderPrefab);
                m_ladder.name = "Ladder" + i.ToString();
                m_ladder.transform.position = m_ladderList[0].transform.position;
                m_ladder.transform.SetParent(m_ladderParent.transform);
                m_ladderList.Add(m_ladder);
            }

            for (int i = 0; i < m_ladderList.Count; i++) {
                // Segment k is moved k steps above the anchor, the reverse of the Less case.
                iTween.MoveTo(m_ladderList[m_ladderList.Count - 1 - i], iTween.Hash("y", m_ladderList[0].transform.position.y + (m_ladderList.Count - 1 - i) * (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f), "time", 0.5f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.5f);

            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            // The right line sits Count steps above the left line, at the top of the highest
            // segment.
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0); ;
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
            // Climbing up reverses the sign: the wait is the target y minus the current y, over 3.
            yield return new WaitForSeconds((m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y - p_player.transform.position.y) / 3f);

            p_playerAnimator.SetInteger("walkstatus", 4);
            yield return new WaitForSeconds(0.01f);

            m_currentTestIsCorrect = true;
            Finish();
        } else if (m_choiceList.Count == m_leftList.Count) {
            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            m_rightLine.transform.position = new Vector3(m_ladder.transform.position.x + 0.5f * m_ladder.transform.Find("Top").GetComponent<Renderer>().bounds.size.x, m_leftLine.transform.position.y + (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y - 0.075f) * m_ladderList.Count, 0); ;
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
            // The chosen count is below the left count, which also fails; segments rise by two per
            // square of difference, with no cap.
            m_squareNum = (-m_choiceList.Count + m_leftList.Count) * 2;

            for (int i = 0; i < m_squareNum - 1; i++) {
                m_ladder = Instantiate(m_ladderPrefab);
                m_ladder.name = "Ladder" + i.ToString();
                m_ladder.transform.position = m_ladderList[0].transform.position;
                m_ladder.transform.SetParent(m_ladderParent.transform);
                m_ladderList.Add(m_ladder);
            }

            for (int i = 0; i < m_ladderList.Count; i++) {
                iTween.MoveTo(m_ladderList[m_ladderList.Count - 1 - i], iTween.Hash("y", m_ladderList[0].transform.position.y + (m_ladderList.Count - 1 - i) * (m_ladderList[0].transform.Find("Left").GetComponent<Renderer>().bounds.size.y-0.075f), "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);

            m_rightLine = Instantiate(m_linePrefab);
            m_rightLine.name = "RightLine";
            // As in the correct branch, the line sits at the top of all Count segments.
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
            // After climbing up, the player walks toward the right column, and the test is
            // reported as wrong.
            yield return new WaitForSeconds((m_rightLine.transform.position.y + 0.5f * p_player.GetComponent<Renderer>().bounds.size.y - p_player.transform.position.y) / 3f);

            p_playerAnimator.SetInteger("walkstatus", 4);
            iTween.MoveTo(p_player, iTween.Hash("x", 7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x, "speed", 3, "EaseType", "linear"));
            yield return new WaitForSeconds((7.06f - 0.5f * m_squareWidth - 0.5f * p_player.GetComponent<Renderer>().bounds.size.x - p_player.transform.position.x) / 3f);

            m_currentTestIsCorrect = false;
            Finish();
        }
    }
}
