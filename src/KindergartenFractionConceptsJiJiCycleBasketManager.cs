/*
 * Runs one fraction exercise on a number line. The player stands on a starting block, and the
 * learner slides a ladder along the line. On confirming, yellow blocks sized to represent the
 * test's fraction drop onto the line end to end from Point0. Start loads the prefabs and fonts,
 * draws seven numerators with the level's fixed denominator, and BuildSectionUI lays out the
 * current test's frames and blocks near the top. Update slides the ladder toward the pointer while
 * tracking is on, and MouseActions commits by locking input and starting MyAnimation. MyAnimation
 * checks whether the blocks end under the ladder, then walks the player down or marks a failure;
 * Finish reports the result, and NewTest rebuilds for m_currentTest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class KindergartenFractionConceptsJiJiCycleBasketManager : SectionManager {
    private GameObject m_line;
    private GameObject m_yellowSquare;
    private GameObject m_yellowSquare0;
    private GameObject m_choiceBorder;
    /// <summary>
    /// These two containers hold the frames and blocks, so NewTest can destroy each group with one
    /// call.
    /// </summary>
    private GameObject m_parent;
    private GameObject m_squareParent;
    private GameObject m_ladder;
    private GameObject m_clickObj;
    private Sprite m_BGPrefab;
    private GameObject m_linePrefab;
    private GameObject m_yellowSquarePrefab;
    private GameObject m_choiceBorderPrefab;
    private GameObject m_ladderPrefab;
    /// <summary>
    /// Index of the test being played, used to read the per-test arrays. Finish advances it only on
    /// success, so a failed or redone test rebuilds with the same numbers.
    /// </summary>
    private int m_currentTest = 0;
    /// <summary>
    /// MyAnimation sets this just before calling Finish, which reads it to choose between success
    /// and failure reporting. RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from commit until NewTest rebuilds. While it is set, MouseActions ignores every event,
    /// including redo.
    /// </summary>
    private bool m_duringAnimation = false;
    private int m_currentLevel;
    /// <summary>
    /// Per-test denominators, filled by InitGameVariables. The value is the same for every test of
    /// a level: 1, 2 or 4.
    /// </summary>
    private int[] m_denoNum;
    private int[] m_numerNum;
    /// <summary>
    /// Frames in creation order. BuildSectionUI reads positions from it by index when placing the
    /// blocks.
    /// </summary>
    private List<GameObject> m_choiceborderList = new List<GameObject>();
    /// <summary>
    /// Blocks in creation order. MyAnimation reads widths by index from it, so the
    /// whole-before-fractional order of the split layout matters.
    /// </summary>
    private List<GameObject> m_squareList = new List<GameObject>();
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
    /// <summary>
    /// Number of tests per session. It sizes the per-test arrays and is the divisor of the progress
    /// fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;

    private bool m_isDrawLine;
    private float m_yPos;
    /// <summary>
    /// While true, Update slides the ladder toward the pointer. Desktop turns it on at build time
    /// and off at commit; on tablets it follows enter/down and up/exit on the line.
    /// </summary>
    private bool m_controlMousePos = false;
    /// <summary>
    /// A random value from 0 to 9 per test. On levels other than 0 with an improper fraction, an
    /// even value selects the split layout of whole blocks plus fractional blocks.
    /// </summary>
    private int[] m_randomNum;
    /// <summary>
    /// Order matters here. LoadFont and InitGameVariables edit prefabs that LoadAssetBundle has
    /// just loaded, and BuildSectionUI reads the per-test arrays that InitGameVariables fills.
    /// </summary>
    private void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update() {
        if (!p_blocked) {
            if (m_controlMousePos) {
                // Using the camera's distance as depth projects the pointer onto the z = 0 plane
                // where the line lies.
                Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
                // Only the x part of this normalized vector is used, so horizontal speed drops the
                // further the pointer is above or below the ladder.
                Vector3 m_direction = (m_mousePos - m_ladder.transform.position).normalized;

                // Levels other than 0 hide Point4, so the ladder's right bound there is Point3;
                // level 0 uses Point4.
                if (m_currentLevel != 0) {
                    // The 0.1-unit dead zone keeps the ladder from jittering once it reaches the
                    // pointer.
                    if (Vector3.Distance(m_mousePos, m_ladder.transform.position) > 0.1f) {
                        // The ladder moves only while it is within [Point0, Point3]. The clamps
                        // below pull any overshoot back to the nearer end, so it stays in that
                        // range.
                        if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0) {
                            if (m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x >= 0) {
                                // Each frame the step is direction.x × 10 × Time.fixedDeltaTime;
                                // with a fixed step of 0.02, that is at most 0.2 units per frame.
                                m_ladder.transform.Translate(new Vector3(m_direction.x * 10f * Time.fixedDeltaTime, 0, 0));
                                if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x < 0) {
                                    m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x
                                        , m_ladder.transform.position.y, 0);
                                }
                                if (m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x < 0) {
                                    m_ladder.transform.position = new Vector3(m_line.transform.Find("Point3").position.x
                                        , m_ladder.transform.position.y, 0);
                                }
                            }
                        }
                    }
                }
                else {
                    // Same tracking as above, with Point4 as the right bound for level 0.
                    if (Vector3.Distance(m_mousePos, m_ladder.transform.position) > 0.1f) {
                        if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0) {
                            if (m_line.transform.Find("Point4").position.x - m_ladder.transform.position.x >= 0) {
                                m_ladder.transform.Translate(new Vector3(m_direction.x * 10f * Time.fixedDeltaTime, 0, 0));
                                if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x < 0) {
                                    m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x
                                        , m_ladder.transform.position.y, 0);
                                }
                                if (m_line.transform.Find("Point4").position.x - m_ladder.transform.position.x < 0) {
                                    m_ladder.transform.position = new Vector3(m_line.transform.Find("Point4").position.x
                                        , m_ladder.transform.position.y, 0);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// These prefabs are edited by LoadFont and InitGameVariables before any instance exists, so
    /// every later instance inherits those edits.
    /// </summary>
    protected override void LoadAssetBundle() {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_2");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
        m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowSquare");
        m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_ChoiceBorder");
        m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Ladder");
    }

    /// <summary>
    /// Sets the shared font and its material on the prefab text meshes: the Point0–Point3 labels
    /// and the fraction parts. A TextMesh needs both to draw its glyphs, and every instance made
    /// later picks them up.
    /// </summary>
    protected void LoadFont() {
        Font m_font = ResourceManager.Instance.defaultChineseFont;

        for (int i = 0; i < 4; i++) {
            m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<TextMesh>().font = m_font;
            m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<MeshRenderer>().material = m_font.material;
        }

        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = m_font;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = m_font.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = m_font;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = m_font.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = m_font;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = m_font.material;


    }

    /// <summary>
    /// Draws the tests for the current level, with Random.Range's upper bound exclusive. Level 0
    /// uses whole numbers 1–4, level 1 halves 1/2–5/2, and level 2 quarters 1/4–5/4. When a
    /// numerator equals the previous one, i-- redraws that index, so consecutive tests never share
    /// a numerator.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        // Hides the prefab's own sprite and shows its Bg child. Because this edits the prefab,
        // every yellow block made afterwards, including the starting platform, looks this way.
        m_yellowSquarePrefab.GetComponent<SpriteRenderer>().enabled = false;
        m_yellowSquarePrefab.transform.Find("Bg").gameObject.SetActive(true);

        m_denoNum = new int[m_maxTest];
        m_numerNum = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++) {
            m_randomNum[i] = UnityEngine.Random.Range(0, 10);
            if (m_currentLevel == 0) {
                m_denoNum[i] = 1;
                m_numerNum[i] = UnityEngine.Random.Range(1, 5);
                if (i != 0 && m_numerNum[i] == m_numerNum[i - 1]) {
                    i--;
                }
            }
            else if (m_currentLevel == 1) {
                m_denoNum[i] = 2;
                m_numerNum[i] = UnityEngine.Random.Range(1, 6);
                if (i != 0 && m_numerNum[i] == m_numerNum[i - 1]) {
                    i--;
                }
            }
            else if (m_currentLevel == 2) {
                m_denoNum[i] = 4;
                m_numerNum[i] = UnityEngine.Random.Range(1, 6);
                if (i != 0 && m_numerNum[i] == m_numerNum[i - 1]) {
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Builds the whole scene for m_currentTest. NewTest destroys what this creates and calls it
    /// again, so each object made here must also be destroyed there.
    /// </summary>
    protected override void BuildSectionUI() {
        // The confirm button starts hidden; on tablets it appears only after the pointer enters
        // the line.
        ChangeiOSConfirmButton(false);
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        m_line = Instantiate(m_linePrefab);
        m_line.name = "Line";
        m_line.transform.position = new Vector3(0, -1f, 0);
        // This trigger box, 16 × 3.5 and shifted 1.08 down, is the area where the line receives
        // mouse events, including the commit gesture.
        m_line.GetComponent<BoxCollider2D>().size = new Vector2(16f, 3.5f);
        m_line.GetComponent<BoxCollider2D>().offset = new Vector2(0, -1.08f);
        m_line.GetComponent<BoxCollider2D>().isTrigger = true;
        // Off level 0, Point4 is hidden and Point0–Point3 sit 3.2 apart at −4.8, −1.6, 1.6 and
        // 4.8. Each gap therefore equals the width of one whole block.
        if (m_currentLevel != 0) {
            m_line.transform.Find("Point4").gameObject.SetActive(false);
            for (int i = 0; i < 4; i++) {
                m_line.transform.Find("Point" + i).position = new Vector3(-4.8f + i * 3.2f
                    , m_line.transform.Find("Point" + i).position.y, 0);
            }
        }

        // The starting platform sits at x = −8, raised by half its height onto the line. Its scale
        // is target width ÷ current rendered width, giving 2 wide on level 0 and 3.2 otherwise.
        m_yellowSquare0 = Instantiate(m_yellowSquarePrefab);
        m_yellowSquare0.name = "YellowSquare";
        m_yellowSquare0.transform.position = new Vector3(-8
            , m_line.transform.position.y + m_yellowSquare0.GetComponent<Renderer>().bounds.size.y * 0.5f, 0);
        if (m_currentLevel == 0) {
            m_yellowSquare0.transform.localScale = new Vector3(2f / m_yellowSquare0.GetComponent<Renderer>().bounds.size.x, 1, 1);
        }
        else {
            m_yellowSquare0.transform.localScale = new Vector3(3.2f / m_yellowSquare0.GetComponent<Renderer>().bounds.size.x, 1, 1);
        }
        // The player stands 0.3 in from the platform's right edge, on top of it with 0.05 overlap.
        // With a 3.2 platform its x is −8 + 3.2 − 0.3 = −5.1, just left of Point0 at −4.8.
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        p_player.transform.position = new Vector3(-8f + m_yellowSquare0.GetComponent<Renderer>().bounds.size.x - 0.3f
            , m_yellowSquare0.transform.position.y + m_yellowSquare0.GetComponent<Renderer>().bounds.size.y * 0.5f
            + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f, 0);

        //分离
        m_parent = new GameObject("Parent");
        //分子大于分母且为偶数
        if (m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest] % 2 == 0) {
            // Split layout: the remainder frames are placed first, then one frame per whole,
            // continuing the slot numbering. Slot k sits at Point(k mod 3).x − 0.5 + (k mod 3) ×
            // 0.5 and y = 4 − (k div 3), three per row. For 5/2, one frame goes at slot 0 (x −5.3)
            // and two at slots 1 and 2.
            for (int i = 0; i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest]; i++) {
                m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                m_choiceBorder.name = i + "";
                m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i % 3)).position.x - 0.5f + i % 3 * 0.5f
                , 4 - i / 3 * 1f, 0);
                m_choiceBorder.transform.SetParent(m_parent.transform);
                m_choiceborderList.Add(m_choiceBorder);
            }
            for (int i = 0; i < m_numerNum[m_currentTest] / m_denoNum[m_currentTest]; i++) {
                m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                m_choiceBorder.name = i + "";
                m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + ((i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) % 3)).position.x - 0.5f + (i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) % 3 * 0.5f
                , 4 - (i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) / 3 * 1f, 0);
                m_choiceBorder.transform.SetParent(m_parent.transform);
                m_choiceborderList.Add(m_choiceBorder);
            }
        }
        else {
            // Standard layout: one frame per numerator unit in the same three-per-row slots. Level
            // 0 frames are 3 wide and shifted 1 right of their point; other levels are 3.2 wide
            // and shifted 0.5 left.
            for (int i = 0; i < m_numerNum[m_currentTest]; i++) {
                m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                m_choiceBorder.name = i + "";
                if (m_currentLevel == 0) {
                    m_choiceBorder.transform.localScale = new Vector3(3f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                }
                else {
                    m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                }
                if (m_currentLevel == 0) {
                    m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i % 3)).position.x + 1f + i % 3 * 0.5f
                    , 4 - i / 3 * 1f, 0);
                }
                else {
                    m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i % 3)).position.x - 0.5f + i % 3 * 0.5f
                    , 4 - i / 3 * 1f, 0);
                }
                m_choiceBorder.transform.SetParent(m_parent.transform);
                m_choiceborderList.Add(m_choiceBorder);
            }
        }
        

        // Each block starts on top of a frame. In the split layout, the whole blocks take frames 0
        // to whole−1 and the fractional blocks take the frames after them.
        m_squareParent = new GameObject("SquareParent");
        if (m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest] % 2 == 0) {
            for (int i = 0; i < m_numerNum[m_currentTest] / m_denoNum[m_currentTest]; i++) {
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = i + "";
                m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
                // Dividing by the rendered width less 0.01 makes each block slightly wider than
                // 3.2. MyAnimation spaces blocks 0.01 less than a block width, so neighbours
                // overlap slightly.
                m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f), 1, 1);
                m_yellowSquare.transform.SetParent(m_squareParent.transform);
                m_squareList.Add(m_yellowSquare);
            }
            for (int i = 0; i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest]; i++) {
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = i + "";
                m_yellowSquare.transform.position = m_choiceborderList[i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].transform.position;
                // A fractional block is one denominator-th of a whole, for example 1.6 wide for
                // halves and 0.8 for quarters.
                m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)
                    / m_denoNum[m_currentTest], 1, 1);
                m_yellowSquare.transform.SetParent(m_squareParent.transform);
                m_squareList.Add(m_yellowSquare);
            }
        }
        else {
            // One block per frame, each 3.2 ÷ denominator wide (3 on level 0). For example, 3/4 on
            // level 2 gives three blocks about 0.8 wide.
            for (int i = 0; i < m_choiceborderList.Count; i++) {
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = i + "";
                m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
                if (m_currentLevel == 0) {
                    m_yellowSquare.transform.localScale = new Vector3(3f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)
                    / m_denoNum[m_currentTest], 1, 1);
                }
                else {
                    m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)
                    / m_denoNum[m_currentTest], 1, 1);
                }

                m_yellowSquare.transform.SetParent(m_squareParent.transform);
                m_squareList.Add(m_yellowSquare);
            }
        }
        m_ladder = Instantiate(m_ladderPrefab);
        m_ladder.name = "Ladder";
        // The ladder starts over Point0 at y −0.35; afterwards it moves only along x.
        m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, -0.35f, 0);
        // Desktop has no touch-down step, so the ladder follows the pointer from the start.
        if (!ResourceManager.Instance.isTablet)
        {
            m_controlMousePos = true;
        }
    }

    /// <summary>
    /// The animation guard comes before the base call, so base handling is skipped too while a
    /// result plays. The p_blocked check comes after it, so base handling still runs when blocked.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        // Redo rebuilds the current test on press.
        if (sender == p_redo) {
            if (eventString == "down") {
				RedoCurrentTest();
            }
        }

        if (sender == m_line && sender != p_iOSConfirmButton) {
            // On tablets, touching the line shows the confirm button and starts tracking. Lifting
            // or leaving the line stops tracking, so the ladder stays where the finger left it.
            if (eventString == "enter" && ResourceManager.Instance.isTablet) {
                if (ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton(true);
                }
                m_controlMousePos = true;
            }
            if (ResourceManager.Instance.isTablet && eventString == "down"){
                m_controlMousePos = true;
            }
            if (ResourceManager.Instance.isTablet && eventString == "up")
            {
                m_controlMousePos = false;
            }
            if (eventString == "exit" && ResourceManager.Instance.isTablet) {
                m_controlMousePos = false;
            }
            // On desktop, pressing dims the ladder to half opacity, and releasing commits the
            // ladder's current position.
            if (eventString == "down") {
                if (!ResourceManager.Instance.isTablet)
                {
                    m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                }
            }
            if (eventString == "up") {
                if (!ResourceManager.Instance.isTablet)
                {
                    m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    // Commit sequence: lock input, stop tracking, and remove the line's collider
                    // and mouse handler so it raises no more events. Then hide the frames so only
                    // the blocks remain, and run the check.
                    m_duringAnimation = true;
                    m_controlMousePos = false;
                    Destroy(m_line.GetComponent<BoxCollider2D>());
                    Destroy(m_line.GetComponent<OnMouseAction>());
                    for (int i = 0; i < m_choiceborderList.Count; i++)
                    {
                        m_choiceborderList[i].SetActive(false);
                    }
                    StartCoroutine(MyAnimation());
                }
            }
        }
        else if (sender == p_iOSConfirmButton) {
            if (eventString == "down") {
                if (ResourceManager.Instance.isTablet) {
                    m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                }
            }
            else if (eventString == "up") {
                if (ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton(false);
                    m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    m_duringAnimation = true;
                    Destroy(m_line.GetComponent<BoxCollider2D>());
                    Destroy(m_line.GetComponent<OnMouseAction>());
                    for (int i = 0; i < m_choiceborderList.Count; i++) {
                        m_choiceborderList[i].SetActive(false);
                    }
                    StartCoroutine(MyAnimation());
                }
            }
        }
    }

    /// <summary>
    /// Counts the test as failed, then rebuilds it; m_currentTest is unchanged, so the same
    /// fraction comes back.
    /// </summary>
    private void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// The lists are cleared because BuildSectionUI appends and indexes from 0; otherwise indices
    /// would point at destroyed objects. Clearing m_duringAnimation last re-enables input.
    /// </summary>
    protected override void NewTest() {
		Destroy(m_squareParent);
        Destroy(m_parent);
		Destroy(m_ladder);
		Destroy(m_line);
        Destroy(m_yellowSquare0);

        m_squareList.Clear();
        m_choiceborderList.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// Forwards to the base failure update; Finish calls this version.
    /// </summary>
    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// On success the index is advanced first, so the progress passed to the status bar includes
    /// this test. After the third correct test, the value is 3 / 7 ≈ 0.43.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float percent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then hands control to OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// The ladder position is read once at the start; input is already locked, so it cannot change
    /// afterwards. The same edge test runs before and after the blocks drop: first to set draw
    /// order, then to decide the result.
    /// </summary>
    private IEnumerator MyAnimation() {
        Vector3 m_mousePos = m_ladder.transform.position;
        // In the split layout the target end is Point0.x + remainder × fractional width + wholes ×
        // whole width. It counts as hit when strictly between the ladder's left and right edges.
        // For 5/2: −4.8 + 1.6 + 6.4 = 3.2; for 4/2 (no remainder): −4.8 + 6.4 = 1.6, at Point2.
        if (m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest] % 2 == 0) {
            //如果点在黄色线段上(跪爬点X轴左右各加上0.5对应的X值是否在黄线范围内)
            if ((m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]
                        * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x
                        + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]
                        * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f
                        && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]
                        * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x
                        + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]
                        * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                    || (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0
                    && (m_line.transform.Find("Point0").position.x
                        + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]
                        * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                        > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0)
                        && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]
                        * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                        < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)) {

            }
            else {

                // On a miss, the ladder's sortingOrder is raised to 5 before the blocks fall,
                // drawing it above sprites with a lower order.
                m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
            for (int i = 0; i < m_squareList.Count; i++) {
                // For i below the remainder, spacing and height come from the first fractional
                // block (list index wholes); otherwise they come from the first whole block. Each
                // block moves in 0.8 s, and the next waits 0.85 s, so they land one at a time.
                if (i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) {
                    iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x
                        + i * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f
                        , "y", m_line.transform.position.y + m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
                }
                else {
                    iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x
                            + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f
                            , "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.85f);
            }
            //如果梯子在黄色线段上(跪爬点X轴左右各加上0.5对应的X值是否在黄线范围内)
            if ((m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]
                        * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x
                        + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                        > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f
                        && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]
                        * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x
                        + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x <
                        m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)

                    || ((m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0)
                        && (m_line.transform.Find("Point0").position.x
                        + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                        > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0)
                        && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]
                        * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                        < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)) {
                // On success, the player walks to the ladder's x at 3.5 units/s, and the wait of
                // distance ÷ 3.5 ends as it arrives. From −5.1 to a ladder at 3.2, that is 8.3
                // units, about 2.37 s.
                m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                p_playerAnimator.SetInteger("walkstatus", 1);
                float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                iTween.MoveBy(p_player, iTween.Hash("x", m_distance
                    , "speed", 3.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(m_distance / 3.5f);
                p_playerAnimator.SetInteger("walkstatus", 3);
                // The climb runs from the player's position plus a quarter of its height down to
                // the ladder's bottom edge. The extra 0.08 s lets the move finish before
                // walkstatus 4 is set.
                m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f
                    - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                iTween.MoveBy(p_player, iTween.Hash("y", -m_distance
                    , "speed", 3.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
                p_playerAnimator.SetInteger("walkstatus", 4);
                yield return new WaitForSeconds(0.15f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else {
                // On failure, the beacon moves 0.5 right of the target end at y 0; the fractional
                // part uses the last block's width.
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]
                        * m_squareList[m_squareList.Count - 1].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest]
                        / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                Finish();
            }
        }
        else {
            // In the standard layout the target end is Point0.x + block count × first block's
            // width. For level 2 with 3/4, that is −4.8 + 3 × 0.8 = −2.4.
            if ((m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                    > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                && (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                        < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)) {

            }
            else {
                m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
            // Each block lands one block width less 0.01 to the right of the previous one,
            // starting from Point0.
            for (int i = 0; i < m_squareList.Count; i++) {
                iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x
                        + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f
                        , "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.85f);
            }
            //如果点不在黄色线段上(跪爬点X轴左右各加上0.5对应的X值是否在黄线范围内)
            if (!((m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                        > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                    && (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x
                            < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))) {
                // A miss places the beacon 0.5 right of the target end and reports failure.
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                Finish();
            }
            else {
                // Same success sequence as the split layout: walk to the ladder, climb down, then
                // report success.
                m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                p_playerAnimator.SetInteger("walkstatus", 1);
                float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                iTween.MoveBy(p_player, iTween.Hash("x", m_distance
                    , "speed", 3.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(m_distance / 3.5f);
                p_playerAnimator.SetInteger("walkstatus", 3);
                m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f
                    - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                iTween.MoveBy(p_player, iTween.Hash("y", -m_distance
                    , "speed", 3.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
                p_playerAnimator.SetInteger("walkstatus", 4);
                yield return new WaitForSeconds(0.15f);
                m_currentTestIsCorrect = true;
                Finish();
            }
        }
    }
}
