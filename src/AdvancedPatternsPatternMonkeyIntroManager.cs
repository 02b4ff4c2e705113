/*
 * Runs a pattern-continuation exercise in which the player picks a colour swatch with a pen, then
 * paints blank circles so that the row keeps repeating its pattern. InitGameVariables draws, once
 * for all seven tests, the swatch layout and a two- or three-colour pattern, and BuildSectionUI
 * lays out the test at m_currentTest from those tables. MouseActions switches between a swatch
 * phase and a circle phase through ForDown, and m_duringAnimation and m_controlRedo hold off input
 * while a step runs. Once enough blanks are filled, MyAnimation checks each circle against a
 * reference row group by group, flashes mismatches, and hands the result to Finish, which reports
 * it to the base class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdvancedPatternsPatternMonkeyIntroManager : SectionManager {

    /// <summary>
    /// Scratch list, refilled for each test in InitGameVariables with the colours of that test's
    /// chosen swatches; the pattern colours are drawn from it.
    /// </summary>
    private List<Color> m_colorList = new List<Color>();

    /// <summary>
    /// Answer-row circles from left to right; circle i is paired with the reference child named i
    /// in MyAnimation.
    /// </summary>
    private List<GameObject> m_circleList = new List<GameObject>();
    /// <summary>
    /// Circles whose colour failed the check; MyAnimation fills it, and any entry means the test
    /// failed.
    /// </summary>
    private List<GameObject> m_errorList = new List<GameObject>();

    private GameObject m_bgBorder;
    private GameObject m_pen;
    private GameObject m_circle;
    private GameObject m_parent;
    private GameObject m_ground;

    /// <summary>
    /// Tablet only: the swatch or circle that got the last "down"; "exit" clears it, so a later
    /// "up" commits only if the finger stayed on that object.
    /// </summary>
    private GameObject m_iosObj;

    private Sprite m_BGPrefab;
    private GameObject m_bgBorderPrefab;
    private GameObject m_penPrefab;
    private GameObject m_circlePrefab;
    private GameObject m_groundPrefab;

    /// <summary>
    /// Indexes the per-test tables, so it must stay below m_maxTest whenever BuildSectionUI runs.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Length of the per-test tables and the denominator of the progress bar.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// While set, MouseActions drops every event before the base class sees it.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// The pen follows the pointer in Update only while this is true.
    /// </summary>
    private bool m_update;

    /// <summary>
    /// Count of blanks committed in the current test; NewTest resets it.
    /// </summary>
    private int m_index;

    /// <summary>
    /// World positions of the swatch slots, read from the prefab.
    /// </summary>
    private List<Vector3> m_pos;
    /// <summary>
    /// Per test, the slot positions in shuffled order; entry j places swatch m_randomColor[i][j] at
    /// m_randomPos[i][j].
    /// </summary>
    private List<Vector3>[] m_randomPos;
    private List<int>[] m_randomColor;

    /// <summary>
    /// Set from a commit until ForDown finishes; it blocks redo and the return, info and gold
    /// buttons.
    /// </summary>
    private bool m_controlRedo;

    /// <summary>
    /// Number of swatches shown: 3 on levels 0 and 2, 4 on level 1, and 0 on any other level.
    /// </summary>
    private int m_tempChildCount;

    /// <summary>
    /// Per test, the distinct colours that repeat in the pattern, two or three of them in random
    /// order.
    /// </summary>
    private List<Color>[] m_randomColor0;

    void Start() {

        // The order matters: the prefabs must be loaded before InitGameVariables reads the border
        // prefab, and the tables must exist before BuildSectionUI indexes them.
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update() {
        if (!p_blocked && m_update) {
            // Using minus the camera's z as depth maps the pointer onto the z = 0 plane when the
            // camera sits on the negative z side.
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
            // Outside this box the pen stays where it was and the system cursor comes back.
            if (mousePos.x > -8 && mousePos.x < 7 && mousePos.y < 5.2f && mousePos.y > -5) {
                // Subtracting (-0.5, 0.5) puts the pen half a unit right of and below the pointer,
                // so a pointer at (1, 1) puts the pen at (1.5, 0.5).
                m_pen.transform.position = mousePos - new Vector3(-0.5f, 0.5f, 0);
                Cursor.visible = false;
            } else {
                Cursor.visible = true;
            }
        }
    }

    protected override void LoadAssetBundle() {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_Section1");
        m_bgBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BgBorder");
        m_penPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Pen");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Circle");
        m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Ground");
    }

    protected void LoadFont() {
        Font font = ResourceManager.Instance.defaultChineseFont;
    }

    // 初始化遊戲需要的變數
    protected override void InitGameVariables() {

        m_currentLevel = GameController.Instance.currentLevel;

        m_pos = new List<Vector3>();
        m_randomPos = new List<Vector3>[m_maxTest];
        m_randomColor = new List<int>[m_maxTest];
        m_randomColor0 = new List<Color>[m_maxTest];
        int m_temp = 0;
        int m_temp0 = 0;
        int m_temp1 = 0;

        // This moves the Color group of the loaded prefab itself, not an instance, before the slot
        // positions are read, so m_pos and every border built later use the shifted layout.
        if (m_currentLevel == 0 || m_currentLevel == 2) {
            m_tempChildCount = 3;
            m_bgBorderPrefab.transform.Find("Color").localPosition = new Vector3(-2.5f, 0.0f, 0.0f);
        } else if (m_currentLevel == 1) {
            m_tempChildCount = 4;
        }

        // Slots are the Color children named "0" up to the swatch count minus one.
        for (int i = 0; i < m_tempChildCount; i++) {
            m_pos.Add(m_bgBorderPrefab.transform.Find("Color").Find(i.ToString()).position);
        }

        for (int i = 0; i < m_maxTest; i++) {
            m_randomPos[i] = new List<Vector3>();
            m_randomColor[i] = new List<int>();
            m_randomColor0[i] = new List<Color>();

            // Pattern length: level 1 tests 0 to 3 and even tests on level 2 use two colours, and
            // all other tests use three. For example, level 2 test 3 gets 3.
            if ((m_currentLevel == 1 && i < 4) || (m_currentLevel == 2 && i % 2 == 0)) {
                m_temp1 = 2;
            } else {
                m_temp1 = 3;
            }
            for (int j = 0; j < m_tempChildCount; j++) {
                // Retries until the slot is unused; since it draws as many slots as exist, the
                // result is a permutation such as [2, 0, 1].
                m_temp = Random.Range(0, m_pos.Count);
                while (m_randomPos[i].Contains(m_pos[m_temp])) {
                    m_temp = Random.Range(0, m_pos.Count);
                }
                m_randomPos[i].Add(m_pos[m_temp]);

                // Swatch indices come from every child of Color, so this retry ends only if Color
                // has at least m_tempChildCount children.
                m_temp = Random.Range(0, m_bgBorderPrefab.transform.Find("Color").childCount);
                while (m_randomColor[i].Contains(m_temp)) {
                    m_temp = Random.Range(0, m_bgBorderPrefab.transform.Find("Color").childCount);
                }
                m_randomColor[i].Add(m_temp);
            }

            m_colorList.Clear();
            for (int j = 0; j < m_randomColor[i].Count; j++) {
                // Colours of the chosen swatches, in the order they were picked.
                m_colorList.Add(m_bgBorderPrefab.transform.Find("Color").Find(m_randomColor[i][j].ToString()).GetComponent<SpriteRenderer>().color);
            }

            // Picks are distinct by Color value, so the loop ends only if the chosen swatches hold
            // at least m_temp1 different colours.
            for (int j = 0; j < m_temp1; j++) {
                m_temp0 = Random.Range(0, m_colorList.Count);
                while (m_randomColor0[i].Contains(m_colorList[m_temp0])) {
                    m_temp0 = Random.Range(0, m_colorList.Count);
                }
                m_randomColor0[i].Add(m_colorList[m_temp0]);
            }
        }
    }

    protected override void BuildSectionUI() {

        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        m_ground = Instantiate(m_groundPrefab);
        m_ground.name = "Ground";
        // Moves the player down to y = -3.38 and keeps its x.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.38f, 0.0f);

        m_bgBorder = Instantiate(m_bgBorderPrefab);
        m_bgBorder.name = "BgBorder";
        // Hides every swatch not drawn for this test, so only three or four stay on screen.
        for (int i = 0; i < m_bgBorder.transform.Find("Color").childCount; i++) {
            if (!m_randomColor[m_currentTest].Contains(i)) {
                m_bgBorder.transform.Find("Color").GetChild(i).gameObject.SetActive(false);
            }
        }
        // Moves each chosen swatch to its shuffled slot.
        for (int i = 0; i < m_randomPos[m_currentTest].Count; i++) {
            m_bgBorder.transform.Find("Color").Find(m_randomColor[m_currentTest][i].ToString()).position = m_randomPos[m_currentTest][i];
        }

        m_pen = Instantiate(m_penPrefab);
        m_pen.name = "Pen";
        m_update = true;

        m_parent = new GameObject("Parent");

        // Circle count: level 0 has three blanks; two-colour tests have 8 circles (6 shown and 2
        // blank) and three-colour tests have 9 (6 shown and 3 blank). Levels other than 0 and 2
        // take the level 1 branch.
        int m_temp = 0;
        if (m_currentLevel == 0 || m_currentLevel == 2) {
            if (m_currentLevel == 0) {
                m_temp = 3;
            } else if (m_currentTest % 2 == 0) {
                m_temp = 8;
            } else if (m_currentTest % 2 == 1) {
                m_temp = 9;
            }
        } else if (m_currentTest < 4) {
            m_temp = 8;
        } else {
            m_temp = 9;
        }
        for (int i = 0; i < m_temp; i++) {
            m_circle = Instantiate(m_circlePrefab);
            m_circle.name = i.ToString();
            // x = (width + 0.5) · i, and the parent is still at the origin, so world and local
            // positions agree; a width of 1 gives 0, 1.5, 3, and so on.
            m_circle.transform.position = new Vector3((m_circle.GetComponent<Renderer>().bounds.size.x + 0.5f) * i, 0.0f, 0.0f);
            m_circle.transform.parent = m_parent.transform;
            m_circleList.Add(m_circle);
            if (m_currentLevel == 1) {
                // The first six circles show the pattern with their marks hidden: i % 2 gives
                // ABABAB and i % 3 gives ABCABC. Circles from index 6 on keep the question mark
                // and are the blanks.
                if (i < 6 && m_currentTest < 4) {
                    m_circle.GetComponent<SpriteRenderer>().color = m_randomColor0[m_currentTest][i % 2];
                    m_circle.transform.Find("QuestionMark").gameObject.SetActive(false);
                    m_circle.transform.Find("Border").gameObject.SetActive(false);
                } else if (i < 6) {
                    m_circle.GetComponent<SpriteRenderer>().color = m_randomColor0[m_currentTest][i % 3];
                    m_circle.transform.Find("QuestionMark").gameObject.SetActive(false);
                    m_circle.transform.Find("Border").gameObject.SetActive(false);
                }
            } else if (m_currentLevel == 2) {
                if (i < 6 && m_currentTest % 2 == 0) {
                    m_circle.GetComponent<SpriteRenderer>().color = m_randomColor0[m_currentTest][i % 2];
                    m_circle.transform.Find("QuestionMark").gameObject.SetActive(false);
                    m_circle.transform.Find("Border").gameObject.SetActive(false);
                } else if (i < 6) {
                    m_circle.GetComponent<SpriteRenderer>().color = m_randomColor0[m_currentTest][i % 3];
                    m_circle.transform.Find("QuestionMark").gameObject.SetActive(false);
                    m_circle.transform.Find("Border").gameObject.SetActive(false);
                }
            }
        }
        if (m_currentLevel == 0) {
            // Centres the row by moving left by half its span; with 8 circles 1.5 apart the last
            // sits at 10.5, so the parent goes to x = -5.25. Level 0 starts at y 0 and MyAnimation
            // later lowers it to -4.5.
            m_parent.transform.position = new Vector3(-(m_circleList[m_circleList.Count - 1].transform.position.x - m_circleList[0].transform.position.x) * 0.5f, 0.0f, 0.0f);
        } else {
            m_parent.transform.position = new Vector3(-(m_circleList[m_circleList.Count - 1].transform.position.x - m_circleList[0].transform.position.x) * 0.5f, -4.5f, 0.0f);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString) {

        if (m_duringAnimation) {
            return;
        }

        // During a pending commit these buttons are ignored before the base class can act on them.
        if (m_controlRedo) {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
                return;
            }
        }

        // The base class handles its own buttons first and may set p_blocked, which stops the
        // rest.
        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        // Redo
        if (sender == p_redo && eventString == "down" && !m_controlRedo) {
            RedoCurrentTest();
        }

        // Swatch phase: the sender is one of the coloured swatches.
        if (sender.transform.parent == m_bgBorder.transform.Find("Color")) {

            // On desktop, hovering previews the swatch colour on the pen; on tablet, "down" sets
            // it instead.
            if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
                m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;
            } else if (eventString == "exit") {
                m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;
                if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
                    m_iosObj = null;
                }
            } else if (ResourceManager.Instance.isTablet && eventString == "down") {
                m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;
                m_iosObj = sender;
            }

            // Commit rule: on desktop the press itself; on tablet the release, and only if the
            // finger never left the swatch after touching it.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null)) {
                m_duringAnimation = true;
                m_controlRedo = true;
                // ForDown(true) locks the swatches and unlocks the circles that are still blank.
                StartCoroutine(ForDown(true));
                m_iosObj = null;
            }
        }

        // Circle phase: hovering paints the circle with the pen colour, and leaving it reverts the
        // circle to white with its question mark.
        if (sender.transform.parent == m_parent.transform) {
            if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
                sender.GetComponent<SpriteRenderer>().color = m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color;
                sender.transform.Find("QuestionMark").gameObject.SetActive(false);
            } else if (eventString == "exit") {
                sender.GetComponent<SpriteRenderer>().color = Color.white;
                sender.transform.Find("QuestionMark").gameObject.SetActive(true);
                if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
                    m_iosObj = null;
                }
            } else if (eventString == "down" && ResourceManager.Instance.isTablet) {
                sender.GetComponent<SpriteRenderer>().color = m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color;
                sender.transform.Find("QuestionMark").gameObject.SetActive(false);
                m_iosObj = sender;
            }

            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null)) {
                // m_index counts committed fills and is compared below with the number of blanks
                // for this test.
                m_index++;
                m_duringAnimation = true;
                m_controlRedo = true;
                m_iosObj = null;
                // Level 0 has three blanks; the first two fills send the player back to the
                // swatches.
                if (m_currentLevel == 0) {
                    if (m_index < 3) {
                        m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;
                        StartCoroutine(ForDown(false));
                    } else if (m_index == 3) {
                        sender.GetComponent<BoxCollider2D>().enabled = false;
                        sender.GetComponent<OnMouseAction>().enabled = false;
                        m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;
                        for (int i = 0; i < m_bgBorder.transform.Find("Circle").childCount; i++) {
                            if (i % 3 == 0) {
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_circleList[0].GetComponent<SpriteRenderer>().color;
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.green;
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.green;
                            } else if (i % 3 == 1) {
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_circleList[1].GetComponent<SpriteRenderer>().color;
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.green;
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.green;
                            } else if (i % 3 == 2) {
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_circleList[2].GetComponent<SpriteRenderer>().color;
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.green;
                                m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.green;
                            }
                        }
                        StartCoroutine(MyAnimation());
                    }
                } else if (((m_currentLevel == 1 && m_currentTest < 4 && m_index < 2) || (m_currentLevel == 1 && m_currentTest > 3 && m_index < 3) || (m_currentLevel == 2 && m_currentTest % 2 == 0 && m_index < 2) || (m_currentLevel == 2 && m_currentTest % 2 != 0 && m_index < 3))) {
                    m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;
                    StartCoroutine(ForDown(false));
                } else if (((m_currentLevel == 1 && m_currentTest < 4 && m_index == 2) || (m_currentLevel == 1 && m_currentTest > 3 && m_index == 3) || (m_currentLevel == 2 && m_currentTest % 2 == 0 && m_index == 2) || (m_currentLevel == 2 && m_currentTest % 2 != 0 && m_index == 3))) {
                    sender.GetComponent<BoxCollider2D>().enabled = false;
                    sender.GetComponent<OnMouseAction>().enabled = false;
                    m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;
                    // For two-colour tests the reference child "8" is hidden, the row is shifted
                    // to x = -4.41, and the remaining children are coloured with i % 2. The
                    // reference therefore comes from the drawn pattern, so the blanks must
                    // continue it.
                    if (m_currentLevel == 1 && m_currentTest < 4 || m_currentLevel == 2 && m_currentTest % 2 == 0) {
                        m_bgBorder.transform.Find("Circle").Find(8.ToString()).gameObject.SetActive(false);
                        m_bgBorder.transform.Find("Circle").localPosition = new Vector3(-4.41f, 0.0f, 0.0f);
                        for (int i = 0; i < m_bgBorder.transform.Find("Circle").childCount - 1; i++) {
                            m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_randomColor0[m_currentTest][i % 2];
                        }
                    } else {
                        for (int i = 0; i < m_bgBorder.transform.Find("Circle").childCount; i++) {
                            m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_randomColor0[m_currentTest][i % 3];
                        }
                    }
                    StartCoroutine(MyAnimation());
                }
            }
        }
    }

    /// <summary>
    /// m_bool is true after a swatch pick and false after a fill. The coroutine disables the side
    /// just used, waits 0.1 s, and enables the other side. Circles come back only if their question
    /// mark is still showing, so painted and pattern circles stay locked.
    /// </summary>
    private IEnumerator ForDown(bool m_bool) {

        if (m_bool) {
            for (int i = 0; i < m_bgBorder.transform.Find("Color").childCount; i++) {
                m_bgBorder.transform.Find("Color").GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
                m_bgBorder.transform.Find("Color").GetChild(i).GetComponent<OnMouseAction>().enabled = false;
            }
        } else {
            for (int i = 0; i < m_circleList.Count; i++) {
                m_circleList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_circleList[i].GetComponent<OnMouseAction>().enabled = false;
            }
        }

        if (m_currentLevel == 1 || m_currentLevel == 2) {
            m_circleList[m_index].SetActive(true);
        }
        // Events that arrive during this wait are dropped, because m_duringAnimation is still set.
        yield return new WaitForSeconds(0.1f);
        if (m_bool) {
            for (int i = 0; i < m_circleList.Count; i++) {
                if (m_circleList[i].transform.Find("QuestionMark").gameObject.activeSelf) {
                    m_circleList[i].GetComponent<BoxCollider2D>().enabled = true;
                    m_circleList[i].GetComponent<OnMouseAction>().enabled = true;
                }
            }
        } else {
            for (int i = 0; i < m_bgBorder.transform.Find("Color").childCount; i++) {
                m_bgBorder.transform.Find("Color").GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
                m_bgBorder.transform.Find("Color").GetChild(i).GetComponent<OnMouseAction>().enabled = true;
            }
        }

        // The flags are cleared last, so input resumes only after the colliders have been
        // switched.
        m_duringAnimation = false;
        m_controlRedo = false;
    }

    private void RedoCurrentTest() {
        // Marks the attempt as not correct, then rebuilds the test.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Destroys this test's instances and resets the per-test state. BuildSectionUI reads the
    /// tables at the same m_currentTest, so a redo rebuilds the same layout and colours; only
    /// InitGameVariables draws new random values.
    /// </summary>
    protected override void NewTest() {
        Destroy(m_parent);
        Destroy(m_bgBorder);
        Destroy(m_ground);
        Destroy(m_pen);
        m_circleList.Clear();
        m_errorList.Clear();
        m_index = 0;
        // BuildSectionUI sets this back to true when it recreates the pen.
        m_update = false;
        m_controlRedo = false;
        m_iosObj = null;
        BuildSectionUI();
        // Cleared only after the rebuild, so no event is handled against a half-built scene.
        m_duringAnimation = false;
    }

    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// On success the progress is m_currentTest / m_maxTest, so a third success gives 3/7 ≈ 0.43.
    /// On failure m_currentTest stays the same.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            double progress = ((float)m_currentTest / (float)m_maxTest);
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess((float)progress);

        } else {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then reports the test as finished to the base class.
    /// </summary>
    private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);

        base.OnTestFinished();
    }

    private IEnumerator MyAnimation() {
        // Hides the pen, stops it from following the pointer, and brings back the system cursor
        // for the check.
        m_pen.SetActive(false);
        m_update = false;
        Cursor.visible = true;

        // Level 0 extends the row with six copies named 3 to 8, placed after the three blanks at
        // the same spacing, repeating their colours in turn with a 0.3 s gap, then slides the
        // whole row to the centre at y = -4.5.
        if (m_currentLevel == 0) {
            for (int i = 0; i < 6; i++) {
                m_circle = Instantiate(m_circlePrefab);
                m_circle.name = (i + 3).ToString();
                m_circle.transform.Find("QuestionMark").gameObject.SetActive(false);
                m_circle.transform.SetParent(m_parent.transform);
                // Uses the local position, because the parent has already been moved off the
                // origin.
                m_circle.transform.localPosition = Vector3.zero + new Vector3((m_circle.GetComponent<Renderer>().bounds.size.x + 0.5f) * (i + 3), 0.0f, 0.0f);
                if (i % 3 == 0) {
                    m_circle.GetComponent<SpriteRenderer>().color = m_circleList[0].GetComponent<SpriteRenderer>().color;
                } else if (i % 3 == 1) {
                    m_circle.GetComponent<SpriteRenderer>().color = m_circleList[1].GetComponent<SpriteRenderer>().color;
                } else if (i % 3 == 2) {
                    m_circle.GetComponent<SpriteRenderer>().color = m_circleList[2].GetComponent<SpriteRenderer>().color;
                }
                m_circleList.Add(m_circle);
                yield return new WaitForSeconds(0.3f);
            }
            // The new centre is minus half the span; with nine circles 1.5 apart the span is 12,
            // so x = -6.
            iTween.MoveTo(m_parent, iTween.Hash("x", -(m_circleList[m_circleList.Count - 1].transform.position.x - m_circleList[0].transform.position.x) * 0.5f, "y", -4.5f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
        }

        // Halves the alpha of each circle and of its reference partner (1 becomes 0.5), so both
        // sides of the later comparison are halved the same way.
        for (int i = 0; i < m_circleList.Count; i++) {
            m_circleList[i].transform.Find("Border").gameObject.SetActive(false);
            m_circleList[i].GetComponent<SpriteRenderer>().color = new Vector4(m_circleList[i].GetComponent<SpriteRenderer>().color.r, m_circleList[i].GetComponent<SpriteRenderer>().color.g, m_circleList[i].GetComponent<SpriteRenderer>().color.b, m_circleList[i].GetComponent<SpriteRenderer>().color.a * 0.5f);
            m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.r, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.g, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.b, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.a * 0.5f);
        }

        // Swaps the swatches for the reference row.
        m_bgBorder.transform.Find("Color").gameObject.SetActive(false);
        m_bgBorder.transform.Find("Circle").gameObject.SetActive(true);

        // m_temp is the number of pairs to check and the local m_index is the group size; the
        // local hides the fill-count field, which this method leaves unchanged.
        int m_temp = 0;
        int m_index = 0;
        if (m_currentLevel == 0) {
            m_temp = m_bgBorder.transform.Find("Circle").childCount;
            m_index = 3;
        } else if (m_currentLevel == 1) {
            if (m_currentTest < 4) {
                m_temp = m_bgBorder.transform.Find("Circle").childCount - 1;
                m_index = 2;
            } else {
                m_temp = m_bgBorder.transform.Find("Circle").childCount;
                m_index = 3;
            }
        } else if (m_currentLevel == 2) {
            if (m_currentTest % 2 == 0) {
                m_temp = m_bgBorder.transform.Find("Circle").childCount - 1;
                m_index = 2;
            } else {
                m_temp = m_bgBorder.transform.Find("Circle").childCount;
                m_index = 3;
            }
        }
        // Border and Line take the reference colour with the alpha doubled back (0.5 becomes 1);
        // on level 0 this replaces the green set earlier.
        for (int i = 0; i < m_temp; i++) {
            m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = new Vector4(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.r, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.g, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.b, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.a * 2);
            m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.r, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.g, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.b, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.a * 2);
        }

        // Checks in groups of the pattern length; three-colour tests with 9 children use j = 0, 3,
        // 6, and two-colour tests with m_temp = 8 use j = 0, 2, 4, 6.
        for (int j = 0; j < m_temp; j += m_index) {
            for (int i = j; i < m_index + j; i++) {
                iTween.MoveTo(m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").gameObject, iTween.Hash("position", m_circleList[i].transform.position, "time", 1f, "EaseType", "linear"));
                // The y scale stretches the line from the reference circle down to its answer
                // circle: the vertical gap divided by the line's current height, so a gap of 6.5
                // with a 0.5-high line gives 13.
                iTween.ScaleTo(m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").gameObject, iTween.Hash("y", (-m_circleList[i].transform.position.y + m_bgBorder.transform.Find("Circle").Find(i.ToString()).position.y) / m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<Renderer>().bounds.size.y, "time", 1f, "EaseType", "linear"));
            }
            // Waits 1.05 s, just past the 1 s tweens, so they finish before the colours are
            // compared.
            yield return new WaitForSeconds(1.05f);

            for (int i = j; i < m_index + j; i++) {
                // Colours must be exactly equal. A match is parented to the Border, so it rides
                // back up with the border in the return tween.
                if (m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color == m_circleList[i].GetComponent<SpriteRenderer>().color) {
                    m_circleList[i].transform.SetParent(m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border"));
                } else {
                    m_errorList.Add(m_circleList[i]);
                }
            }
            // Mismatched pairs flash red, own colour, red, own colour, red, 0.3 s apart, ending on
            // red.
            if (m_errorList.Count > 0) {
                for (int i = j; i < m_index + j; i++) {
                    if (m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.red;
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
                    }
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = j; i < m_index + j; i++) {
                    if (m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = m_circleList[i].GetComponent<SpriteRenderer>().color;
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = m_circleList[i].GetComponent<SpriteRenderer>().color;
                    }
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = j; i < m_index + j; i++) {
                    if (m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.red;
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
                    }
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = j; i < m_index + j; i++) {
                    if (m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = m_circleList[i].GetComponent<SpriteRenderer>().color;
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = m_circleList[i].GetComponent<SpriteRenderer>().color;
                    }
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = j; i < m_index + j; i++) {
                    if (m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.red;
                        m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
                    }
                }
                yield return new WaitForSeconds(0.3f);
            }

            // Returns every border to its reference circle and every line to scale 1, carrying the
            // matched circles with them.
            for (int i = 0; i < m_bgBorder.transform.Find("Circle").childCount; i++) {
                iTween.MoveTo(m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").gameObject, iTween.Hash("position", m_bgBorder.transform.Find("Circle").Find(i.ToString()).position, "time", 1f, "EaseType", "linear"));
                iTween.ScaleTo(m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").gameObject, iTween.Hash("y", 1, "time", 1f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(1.05f);

            // Stops at the first group with any error, so later groups are never checked.
            if (m_errorList.Count > 0) {
                break;
            }
        }

        // On full success each circle goes back under m_parent; SetParent keeps world positions,
        // so the circles stay where the borders left them. Alpha is doubled back, and the
        // reference lines and borders are hidden.
        if (m_errorList.Count == 0) {
            for (int i = 0; i < m_circleList.Count; i++) {
                m_circleList[i].transform.SetParent(m_parent.transform);
                m_circleList[i].GetComponent<SpriteRenderer>().color = new Vector4(m_circleList[i].GetComponent<SpriteRenderer>().color.r, m_circleList[i].GetComponent<SpriteRenderer>().color.g, m_circleList[i].GetComponent<SpriteRenderer>().color.b, m_circleList[i].GetComponent<SpriteRenderer>().color.a * 2);
            }
            for (int i = 0; i < m_bgBorder.transform.Find("Circle").childCount; i++) {
                m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").gameObject.SetActive(false);
                m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").gameObject.SetActive(false);
            }
        }

        if (m_errorList.Count == 0) {
            m_currentTestIsCorrect = true;
            Finish();
        } else {
            m_currentTestIsCorrect = false;
            // Places the beacon at the x of the first mismatched circle, at y 0.
            p_beaconMiddle.transform.position = new Vector3(m_errorList[0].transform.position.x, 0.0f, 0.0f);
            Finish();
        }
    }
}
