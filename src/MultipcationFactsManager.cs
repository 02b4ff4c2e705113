/*
 * Runs a multiplication exercise: the product is shown as rows of coloured squares, which are then
 * packed into a column of tens and a column of ones and checked against the tens and ones digits.
 * Start loads the prefabs, patches the blackboard font, draws seven random factor pairs and builds
 * the first test. BuildSectionUI lays out one test in one of three modes chosen by the level.
 * MouseActions collects the answer: the tens and ones digits in mode 0, a multiplier in mode 1, or
 * a multiplicand in mode 2. It then starts the MyAnimation coroutine, which ends in Finish with a
 * pass or a fail, and NewTest tears everything down and rebuilds it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Most per-test state is rebuilt by BuildSectionUI or reset by NewTest. The factor arrays,
/// m_randomNum and m_currentTest last for the whole session. Fields starting with p_ are inherited
/// from SectionManager and are used here without being declared.
/// </summary>
public class MultipcationFactsManager : SectionManager {
    /*******************
    * VALUE INITIALISATIONS
    *******************/

    private List<GameObject> m_tenChoiceList = new List<GameObject>();
    /// <summary>
    /// Nine ones-digit buttons stacked vertically under m_oneParent, named 0 to 8 and labelled 1 to
    /// 9, so list index i stands for digit i+1. m_tenChoiceList holds the matching tens buttons the
    /// same way, and the mode 0 handlers use the parsed name directly as a list index.
    /// </summary>
    private List<GameObject> m_oneChoiceList = new List<GameObject>();
    /// <summary>
    /// Green squares are the first five columns of every row. Both square lists are filled row by
    /// row, so each row owns min(multiplier, 5) consecutive green entries. MyAnimation depends on
    /// this order when it cuts the list into rows and into groups of five.
    /// </summary>
    private List<GameObject> m_greenSquareList = new List<GameObject>();
    /// <summary>
    /// Blue squares exist only when the multiplier is above five, and each row adds multiplier
    /// minus five entries. For example, 4 rows of 7 give 20 green and 8 blue squares.
    /// </summary>
    private List<GameObject> m_blueSquareList = new List<GameObject>();
    /// <summary>
    /// Mode 1 only: ten invisible hover targets under m_oneParent1, named 0 to 9 and laid over the
    /// square columns. Hovering target j previews a multiplier of j+1.
    /// </summary>
    private List<GameObject> m_oneChoiceList1 = new List<GameObject>();
    /// <summary>
    /// Paired with m_lineEndPos by index. Each start is the MultD text object, added once per row,
    /// and each end is that row's first square. drawBundleLines draws one line per pair while
    /// m_isDrawLine is set.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();

    /// <summary>
    /// Number of tests in a session. It sizes the three per-test arrays and is the denominator of
    /// the progress value that Finish passes to the status bar.
    /// </summary>
    private int m_maxTest = 7;

    private GameObject m_bgForMenu;
    private GameObject m_blackBoard;
    private GameObject m_greenSquare;
    private GameObject m_blueSquare;
    private GameObject m_tenChoiceBorder;
    private GameObject m_oneChoiceBorder;
    /// <summary>
    /// Parent of the product's squares. In mode 0 it stays hidden until MyAnimation reveals it. In
    /// every mode it slides together with the blackboard and the digit columns in the final up or
    /// down move.
    /// </summary>
    private GameObject m_Parent;
    private GameObject m_tenParent;
    private GameObject m_oneParent;
    private GameObject m_oneParent1;
    /// <summary>
    /// Tablet two-step input. It holds the object last tapped or hovered, which shows as a preview
    /// until p_iOSConfirmButton is pressed; the confirm branches then swap sender for it and clear
    /// it. Only branches guarded by isTablet ever give it a non-null value, so on desktop it stays
    /// null.
    /// </summary>
    private GameObject m_clickObj;
    /// <summary>
    /// Mode 2 on tablets: the number pressed down. An "up" event while it is still set commits the
    /// choice, and an "exit" from that same object clears it, so dragging off the number cancels.
    /// </summary>
    private GameObject m_iosObj;

    private Sprite m_BGPrefab;
    private GameObject m_bgForMenuPrefab;
    private GameObject m_blackBoardPrefab;
    private GameObject m_greenSquarePrefab;
    private GameObject m_blueSquarePrefab;
    private GameObject m_tenChoiceBorderPrefab;
    private GameObject m_oneChoiceBorderPrefab;

    /// <summary>
    /// Index into the per-test arrays. Only Finish advances it, and only on a correct answer, so
    /// after a failure BuildSectionUI uses the same index again.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Written by MyAnimation at the end of each check, and cleared by RedoCurrentTest. Finish
    /// reads it to choose success or failure; NewTest reads it to decide whether to restore the
    /// saved factors.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While set, MouseActions drops every event. Modes 1 and 2 set it at the moment of commit, and
    /// NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Levels 0, 1 and 2 each fix one mode. Level 3 picks a mode per test from m_randomNum % 3.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Read by Update every frame. True between collecting the line endpoints and spreading the
    /// rows in MyAnimation; false otherwise, which makes Update delete the line canvas.
    /// </summary>
    private bool m_isDrawLine;

    /// <summary>
    /// Factors for every test. Modes 1 and 2 overwrite the current entry with the learner's choice
    /// before animating, so MyAnimation always sees the factors that actually built the squares.
    /// m_multD and m_multer keep the drawn pair so it can be restored.
    /// </summary>
    private int[] m_multDNum;
    private int[] m_multerNum;

    /// <summary>
    /// Mode 0 count of committed answer columns. Tens and ones each add one, by picking a digit or
    /// by pressing TenButton or OneButton for zero, and the animation starts when the count reaches
    /// 2. While it is still 0, previewing one column also resets the other.
    /// </summary>
    private int m_index;

    private float m_greenSquareWidth;
    private float m_blueSquareWidth;
    /// <summary>
    /// Tens digit that MyAnimation packs and checks. In mode 0 it is the learner's digit: 0 via
    /// TenButton, otherwise button index + 1. In modes 1 and 2 it is the tens digit of the drawn
    /// product, recorded just before the factor is overwritten. m_oneSenderNum follows the same
    /// rule for ones.
    /// </summary>
    private int m_tenSenderNum;
    private int m_oneSenderNum;
    /// <summary>
    /// One value per test in 0 to 11. At level 3, value % 3 picks mode 0, 1 or 2.
    /// </summary>
    private int[] m_randomNum;

    /// <summary>
    /// Set once an answer is committed and the animation starts. While set, MouseActions ignores
    /// the return, info and gold buttons and the redo button. NewTest clears it.
    /// </summary>
    private bool m_controlRodo;
    /// <summary>
    /// Copy of the current test's factors made at the end of BuildSectionUI. NewTest writes them
    /// back after a failure, undoing the mode 1 or mode 2 overwrite.
    /// </summary>
    private int m_multD;
    private int m_multer;

    /// <summary>
    /// Vectrosity lines from the last drawBundleLines call. That method destroys and rebuilds them
    /// on every call, so the lines follow squares that are still moving.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    private VectorLine line;
    /// <summary>
    /// Two-point buffer reused for each new VectorLine. Point 0 is next to the MultD text; point 1
    /// is the left edge of a row's first square.
    /// </summary>
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

    /*******************
     * BUILD-IN METHODS
     *******************/
    void Start() {
        // Order matters here. LoadAssetBundle fills the prefab fields that LoadFont edits and
        // InitGameVariables measures, and BuildSectionUI needs the factor arrays and m_currentTest
        // to be set first.
        BuildCommonUI();

        LoadAssetBundle();
        LoadFont();

        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    /// <summary>
    /// Runs every frame unless the section is blocked. While m_isDrawLine is set it redraws the
    /// guide lines; otherwise it deletes the VectorCanvas object so no stale lines stay on screen.
    /// </summary>
    void Update() {
        if (!p_blocked) {
            //draw lines
            if (m_isDrawLine) {
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            } else {
                if (GameObject.Find("VectorCanvas")) {
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
        }
    }

    /*******************
     * INHERITED METHODS
     *******************/
    protected override void LoadAssetBundle() {
        // assetbundleui
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_4");
        // Prefabs loaded by name from the section's bundle. LoadFont and InitGameVariables read
        // these fields, so this method has to run before them.
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BG_section1_4_BgForMenu");
        m_blackBoardPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_BlackBoard");
        m_blueSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_BlueSquare");
        m_greenSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_GreenSquare");
        m_tenChoiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_TenBorder");
        m_oneChoiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_4_OneBorder");
    }

    /// <summary>
    /// Sets the shared default font, and that font's material on the MeshRenderer, on the MultD and
    /// Multer text meshes of the blackboard prefab itself. Every blackboard instantiated afterwards
    /// therefore inherits them. A TextMesh needs its font's material in order to render that font.
    /// </summary>
    protected void LoadFont() {
        Font mTempFonts = ResourceManager.Instance.defaultChineseFont;

        m_blackBoardPrefab.transform.Find("Expression").Find("MultD").GetComponent<TextMesh>().font = mTempFonts;
        m_blackBoardPrefab.transform.Find("Expression").Find("MultD").GetComponent<MeshRenderer>().material = mTempFonts.material;
        m_blackBoardPrefab.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().font = mTempFonts;
        m_blackBoardPrefab.transform.Find("Expression").Find("Multer").GetComponent<MeshRenderer>().material = mTempFonts.material;

    }

    protected override void InitGameVariables() {
        // The level is read once per scene start and decides the mode for every test in the
        // session.
        m_currentLevel = GameController.Instance.currentLevel;

        m_bgForMenu = GameObject.Instantiate(m_bgForMenuPrefab);

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Square widths come from the prefabs' renderer bounds. The layouts use the green width
        // minus 0.02 as the column pitch, so neighbouring squares overlap by 0.02.
        m_greenSquareWidth = m_greenSquarePrefab.GetComponent<Renderer>().bounds.size.x;
        m_blueSquareWidth = m_blueSquarePrefab.GetComponent<Renderer>().bounds.size.x;

        m_multDNum = new int[m_maxTest];
        m_multerNum = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];

        // Draws every test's factors up front, so a repeated test reuses the same numbers.
        for (int i = 0; i < m_maxTest; i++) {
            // Integer Range leaves out the upper bound, so this gives 0 to 11. Each of the three
            // remainders mod 3 is hit by four of the twelve values.
            m_randomNum[i] = UnityEngine.Random.Range(0, 12);
            //set multD and multer
            m_multDNum[i] = UnityEngine.Random.Range(1, 11);
            m_multerNum[i] = UnityEngine.Random.Range(1, 11);

            // Draws again until no rule is broken: multD is never 1, 10 × 10 is excluded, and
            // above level 1 multD is at most 9. Levels 0 and 1 thus allow multD 2 to 10; levels 2
            // and 3 allow 2 to 9. The largest product is 90 (10 × 9 or 9 × 10), so the tens digit
            // always fits the nine tens buttons.
            while (m_multDNum[i] * m_multerNum[i] == 100 || m_multDNum[i] == 1 || (m_currentLevel > 1 && m_multDNum[i] > 9)) {
                m_multDNum[i] = UnityEngine.Random.Range(1, 11);
                m_multerNum[i] = UnityEngine.Random.Range(1, 11);
            }
        }
    }


    /// <summary>
    /// Builds the blackboard, the two digit columns and the squares for m_currentTest. It relies on
    /// the lists being empty and the parents destroyed, which NewTest does first on every rebuild.
    /// </summary>
    protected override void BuildSectionUI() {
        // Hidden at the start of each test; tablet previews turn it on once something has been
        // tapped.
        ChangeiOSConfirmButton(false);

        //background
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Only the player's y changes; x is kept as it is.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -4.3f, 0);

        //black board
        m_blackBoard = GameObject.Instantiate(m_blackBoardPrefab);
        m_blackBoard.name = "BlackBoard";
        // Mode 0: both factors are shown, and the learner answers with the tens and ones digits of
        // the product.
        if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
            m_blackBoard.transform.Find("Expression").Find("MultD").GetComponent<TextMesh>().text = m_multDNum[m_currentTest].ToString();
            m_blackBoard.transform.Find("Expression").Find("Multer").GetComponent<TextMesh>().text = m_multerNum[m_currentTest].ToString();
        } else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 1)) {
            // Mode 1: the multiplicand is shown small at the left and Multer is hidden. The
            // learner picks the multiplier by hovering the columns of the square grid.
            m_blackBoard.transform.Find("Expression").Find("MultD").position = new Vector3(-6, 0, 0);
            m_blackBoard.transform.Find("Expression").Find("MultD").localScale = new Vector3(0.6f, 0.6f, 1);
            m_blackBoard.transform.Find("Expression").Find("MultSign").position = new Vector3(-5.5f, 0, 0);
            m_blackBoard.transform.Find("Expression").Find("MultSign").localScale = new Vector3(0.4f, 0.4f, 1);

            m_blackBoard.transform.Find("Expression").Find("Multer").gameObject.SetActive(false);

            m_blackBoard.transform.Find("Expression").Find("MultD").GetComponent<TextMesh>().text = m_multDNum[m_currentTest].ToString();

            //green square choice buttons
            m_oneParent1 = new GameObject("OneParent1");
            // Ten hover targets with their Bg hidden. The collider and OnMouseAction let
            // MouseActions receive enter, exit and down events from them.
            for (int j = 0; j < 10; j++) {
                m_oneChoiceBorder = GameObject.Instantiate(m_oneChoiceBorderPrefab);
                m_oneChoiceBorder.name = j.ToString();
                m_oneChoiceBorder.transform.Find("Bg").gameObject.SetActive(false);
                m_oneChoiceBorder.AddComponent<BoxCollider2D>();
                m_oneChoiceBorder.AddComponent<OnMouseAction>();
                m_oneChoiceBorder.transform.SetParent(m_oneParent1.transform);
                if (j < 5) {
                    // Uses the same x formula as the squares, so each target covers one column.
                    // With pitch p = width − 0.02, j=0 is at −4.5 − p and j=4 at −4.5 + 3p.
                    m_oneChoiceBorder.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * j - (m_greenSquareWidth - 0.02f), 0, 0);
                } else {
                    // Targets 5 to 9 get an extra 0.5 gap, matching the gap before the blue
                    // squares. For example, j=5 is at −4.5 + 4p + 0.5.
                    m_oneChoiceBorder.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * j - (m_greenSquareWidth - 0.02f) + 0.5f, 0, 0);
                }

                m_oneChoiceList1.Add(m_oneChoiceBorder);
            }
        } else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2)) {
            // Mode 2: the multiplier's squares are shown and the learner picks the multiplicand
            // from the ChoiceBorder under the MultD text, which this turns on.
            m_blackBoard.transform.Find("Expression").Find("MultD").position = new Vector3(-6, 0, 0);
            m_blackBoard.transform.Find("Expression").Find("MultD").Find("ChoiceBorder").gameObject.SetActive(true);
            m_blackBoard.transform.Find("Expression").Find("MultSign").position = new Vector3(-5.3f, 0, 0);
            m_blackBoard.transform.Find("Expression").Find("MultSign").localScale = new Vector3(0.4f, 0.4f, 1);

            m_blackBoard.transform.Find("Expression").Find("Multer").gameObject.SetActive(false);

            ///green square
            //1st part = m_multerNum
            for (int j = 0; j < m_multerNum[m_currentTest]; j++) {
                // Only one row of m_multerNum squares is built here; the row count is what the
                // learner chooses. These squares are not under m_Parent, and the mode 2 commit
                // destroys them and rebuilds all rows there.
                if (j < 5) {
                    m_greenSquare = GameObject.Instantiate(m_greenSquarePrefab);
                    m_greenSquare.name = j.ToString();
                    m_greenSquare.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * j - (m_greenSquareWidth - 0.02f), 0, 0);
                    m_greenSquareList.Add(m_greenSquare);
                } else {
                    m_blueSquare = GameObject.Instantiate(m_blueSquarePrefab);
                    m_blueSquare.name = j.ToString();
                    // Blue columns get the same pitch plus 0.5, separating the five green columns
                    // from the rest.
                    m_blueSquare.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * j + 0.5f - (m_greenSquareWidth - 0.02f), 0, 0);
                    m_blueSquareList.Add(m_blueSquare);
                }
            }
        }

        //green square choice buttons
        m_tenParent = new GameObject("TenParent");
        // Nine tens buttons, named 0 to 8. The name is used as the list index, and the shown label
        // is name + 1.
        for (int j = 0; j < 9; j++) {
            m_tenChoiceBorder = GameObject.Instantiate(m_tenChoiceBorderPrefab);
            m_tenChoiceBorder.name = j.ToString();
            m_tenChoiceBorder.transform.Find("Bg").Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = (j + 1).ToString();
            // Each button moves down by j × (height − 0.01) from the prefab's own position, so
            // button 0 (digit 1) is at the top and button 8 (digit 9) at the bottom.
            m_tenChoiceBorder.transform.position = new Vector3(m_tenChoiceBorder.transform.position.x, m_tenChoiceBorder.transform.position.y - j * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), 0);

            // Only mode 0 makes the digit columns clickable; in modes 1 and 2 they only show the
            // target.
            if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
                m_tenChoiceBorder.AddComponent<BoxCollider2D>();
                m_tenChoiceBorder.AddComponent<OnMouseAction>();
            }

            m_tenChoiceBorder.transform.SetParent(m_tenParent.transform);

            m_tenChoiceList.Add(m_tenChoiceBorder);
        }

        //blue square choice buttons
        m_oneParent = new GameObject("OneParent");
        // The ones column is built the same way under m_oneParent, with its own prefab height.
        for (int j = 0; j < 9; j++) {
            m_oneChoiceBorder = GameObject.Instantiate(m_oneChoiceBorderPrefab);
            m_oneChoiceBorder.name = j.ToString();
            m_oneChoiceBorder.transform.Find("Bg").Find("ShowNum").Find("Num").GetComponent<TextMesh>().text = (j + 1).ToString();
            m_oneChoiceBorder.transform.position = new Vector3(m_oneChoiceBorder.transform.position.x, m_oneChoiceBorder.transform.position.y - j * (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), 0);

            if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
                m_oneChoiceBorder.AddComponent<BoxCollider2D>();
                m_oneChoiceBorder.AddComponent<OnMouseAction>();
            }
            m_oneChoiceBorder.transform.SetParent(m_oneParent.transform);

            m_oneChoiceList.Add(m_oneChoiceBorder);
        }

        //level 1 & 2
        if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 1) || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2)) {
            // Modes 1 and 2 give the answer, so the zero buttons are hidden and the product is
            // written on the blackboard.
            m_blackBoard.transform.Find("TenButton").gameObject.SetActive(false);
            m_blackBoard.transform.Find("OneButton").gameObject.SetActive(false);

            m_blackBoard.transform.Find("ShowAnswerNum").gameObject.SetActive(true);
            m_blackBoard.transform.Find("ShowAnswerNum").GetComponent<TextMesh>().text = (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]).ToString();

            // Hides the Bg of the first product/10 tens buttons and the first product%10 ones
            // buttons to mark the target. For example, 6 × 7 = 42 uncovers four tens and two ones.
            for (int j = 0; j < (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]) / 10; j++) {
                m_tenChoiceList[j].transform.Find("Bg").gameObject.SetActive(false);
            }

            for (int j = 0; j < (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]) % 10; j++) {
                m_oneChoiceList[j].transform.Find("Bg").gameObject.SetActive(false);
            }
        }

        //green square
        m_Parent = new GameObject("Parent");
        // In mode 0 the full grid is built now but kept hidden; in modes 1 and 2 m_Parent stays
        // empty and active until the learner's choice fills it.
        if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
            // Builds m_multDNum rows of m_multerNum squares, all at y 0 on top of each other;
            // MyAnimation later spreads them into rows. For example, 3 × 7 adds 15 green and 6
            // blue squares.
            for (int j = 0; j < m_multDNum[m_currentTest]; j++) {
                for (int k = 0; k < m_multerNum[m_currentTest]; k++) {
                    if (k < 5) {
                        m_greenSquare = GameObject.Instantiate(m_greenSquarePrefab);
                        m_greenSquare.name = k.ToString();
                        m_greenSquare.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * k - (m_greenSquareWidth - 0.02f), 0, 0);
                        m_greenSquare.transform.SetParent(m_Parent.transform);
                        m_greenSquareList.Add(m_greenSquare);
                    } else {
                        m_blueSquare = GameObject.Instantiate(m_blueSquarePrefab);
                        m_blueSquare.name = k.ToString();
                        m_blueSquare.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * k + 0.5f - (m_greenSquareWidth - 0.02f), 0, 0);
                        m_blueSquare.transform.SetParent(m_Parent.transform);
                        m_blueSquareList.Add(m_blueSquare);
                    }
                }
            }
            // Revealed only after the Multer text has slid into place in MyAnimation.
            m_Parent.SetActive(false);
        }

        // Saved here because the mode 1 and mode 2 commits overwrite the arrays with the learner's
        // choice.
        m_multD = m_multDNum[m_currentTest];
        m_multer = m_multerNum[m_currentTest];
    }

    protected override void MouseActions(GameObject sender, string eventString) {
        //fear of ios mistake : during animation , it must not touch anything
        if (m_duringAnimation) {
            return;
        }

        // After commit, the return, info and gold buttons are ignored until NewTest clears
        // m_controlRodo.
        if (m_controlRodo) {
            if (sender == p_returnToLevels ||
                sender == p_info ||
                sender == p_gold) {
                return;
            }
        }

        // The base handler runs first; if it leaves the section blocked, nothing below runs.
        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        //mistake after pressing the new test button, press redo button
        if (sender == p_redo && eventString == "down" && m_controlRodo == false) {
            // Redo works only before an answer is committed. It marks the test incorrect, so
            // NewTest restores the original factors before rebuilding.
            RedoCurrentTest();
        }

        // Status bar children are handled by the base class alone and never reach the answer
        // logic.
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }


        // Mode 0 input. Tens and ones are committed separately, and each commit locks its own
        // column.
        if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
            //ten number buttons for multD
            if (sender != p_iOSConfirmButton && (sender.transform.parent == m_tenParent.transform)) {
                // The button name is its list index; the digit it stands for is iNum + 1.
                int iNum = Int32.Parse(sender.name);

                if (eventString == "enter") {

                    // When a preview is pending (m_clickObj set, tablet only), every tens button,
                    // both zero buttons and, while nothing is committed, the ones column are reset
                    // before the new preview is drawn.
                    if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
                        //reset original state
                        if (m_clickObj != null) {
                            //ten
                            for (int i = 0; i < m_tenChoiceList.Count; i++) {
                                m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                                m_tenChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                            }
                            //ios not show ten & one first ,show first is error , enter another to change color
                            if (m_index == 0) {
                                for (int i = 0; i < m_oneChoiceList.Count; i++) {
                                    m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                                    m_oneChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                                }
                            }

                            //Ten & One confrim button
                            m_blackBoard.transform.Find("TenButton").Find("Bg").gameObject.SetActive(false);
                            m_blackBoard.transform.Find("TenButton").Find("ShowNum").gameObject.SetActive(false);
                            m_blackBoard.transform.Find("OneButton").Find("Bg").gameObject.SetActive(false);
                            m_blackBoard.transform.Find("OneButton").Find("ShowNum").gameObject.SetActive(false);
                        }


                        // Fills the column from the top down to the hovered button by hiding the
                        // Bg sprites of buttons 0..iNum, and shows the number only on the hovered
                        // one. Hovering name 3 fills four buttons and shows 4.
                        for (int i = 0; i <= iNum; i++) {
                            m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = false;

                            if (i == iNum) {
                                m_tenChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(true);
                            }
                        }

                        // On tablets, enter only previews; the choice is kept for
                        // p_iOSConfirmButton to commit.
                        if (ResourceManager.Instance.isTablet) {
                            m_clickObj = sender;
                            ChangeiOSConfirmButton(true);
                        }
                    }
                }

                //exit then change color to original , not only in ios
                if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
                    // Desktop: leaving a tens button undoes its preview by showing every Bg again
                    // and hiding the hovered number.
                    for (int i = 0; i < m_tenChoiceList.Count; i++) {
                        m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                    }
                    m_tenChoiceList[iNum].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);

                    if (ResourceManager.Instance.isTablet) {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(false);
                    }
                }

                //ios enter then change color ,only in ios
                if (eventString == "down" && ResourceManager.Instance.isTablet) {
                    //reset original state
                    if (m_clickObj != null) {
                        //ten
                        for (int i = 0; i < m_tenChoiceList.Count; i++) {
                            // Tablet tap: same reset as for enter, except that the ones column is
                            // cleared only while nothing has been committed, so a committed ones
                            // answer stays visible.
                            m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                            m_tenChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                        }
                        //ios not show ten & one first ,show first is error , enter another to change color
                        if (m_index == 0) {
                            for (int i = 0; i < m_oneChoiceList.Count; i++) {
                                m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                                m_oneChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                            }
                        }

                        //Ten & One confrim button
                        m_blackBoard.transform.Find("TenButton").Find("Bg").gameObject.SetActive(false);
                        m_blackBoard.transform.Find("TenButton").Find("ShowNum").gameObject.SetActive(false);
                    }

                    // Draws the tapped preview the same way as for enter: buttons 0..iNum filled,
                    // number on iNum.
                    for (int i = 0; i <= iNum; i++) {
                        m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = false;

                        if (i == iNum) {
                            m_tenChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(true);
                        }
                    }

                    //save click button , argument for iosconfirm button to use , not changed button error
                    if (ResourceManager.Instance.isTablet) {
                        // Remembers the tap and shows the confirm button; the commit happens in
                        // the confirm branch below.
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }

                // Desktop commit of the tens digit.
                if (eventString == "down" && !ResourceManager.Instance.isTablet) {
                    if (ResourceManager.Instance.isTablet) {
                        sender = m_clickObj;
                        m_clickObj = null;
                        ChangeiOSConfirmButton(false);
                    }

                    //Ten button
                    m_blackBoard.transform.Find("TenButton").gameObject.SetActive(false);

                    //remove ten button collider
                    for (int i = 0; i < m_tenChoiceList.Count; i++) {
                        // Destroying the collider and OnMouseAction on every tens button locks the
                        // column, so the tens digit can't be given twice.
                        Destroy(m_tenChoiceList[i].GetComponent<BoxCollider2D>());
                        Destroy(m_tenChoiceList[i].GetComponent<OnMouseAction>());
                    }

                    //only show user select button
                    m_tenChoiceList[iNum].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);

                    // For example, committing tens first gives m_index 1; committing ones later
                    // makes it 2 and starts the check.
                    m_index++;
                    // Button name 3 stores a tens digit of 4.
                    m_tenSenderNum = iNum + 1;

                    //ten Confirm button + block other interaction
                    if (m_index == 2) {
                        // Both columns are done, so further input is blocked and the packing
                        // animation begins.
                        m_controlRodo = true;

                        StartCoroutine(MyAnimation());
                    }

                }
            }
            //ten & ( sender name is not iosconfirm and not only one)
            else if (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj.transform.parent == m_tenParent.transform) {
                // Tablet commit: the confirm button stands in for the tens button tapped earlier.
                // sender becomes m_clickObj, so its name supplies the digit.
                if (ResourceManager.Instance.isTablet) {
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }

                //Ten button
                m_blackBoard.transform.Find("TenButton").gameObject.SetActive(false);

                //remove ten button collider
                for (int i = 0; i < m_tenChoiceList.Count; i++) {
                    Destroy(m_tenChoiceList[i].GetComponent<BoxCollider2D>());
                    Destroy(m_tenChoiceList[i].GetComponent<OnMouseAction>());
                }

                //only show user select button
                m_tenChoiceList[Int32.Parse(sender.name)].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);

                // Same bookkeeping as the desktop commit; the digit comes from the remembered
                // button's name.
                m_index++;
                m_tenSenderNum = Int32.Parse(sender.name) + 1;

                //ten Confirm button + block other interaction
                if (m_index == 2) {
                    m_controlRodo = true;

                    StartCoroutine(MyAnimation());
                }
            }

            //one number buttons for multD
            if (sender.transform.parent == m_oneParent.transform && sender != p_iOSConfirmButton) {
                // Ones column handler. It mirrors the tens handler and uses m_oneChoiceList and
                // m_oneSenderNum.
                int iNum = Int32.Parse(sender.name);

                if (eventString == "enter") {
                    if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
                        //reset original state
                        if (m_clickObj != null) {
                            //one
                            for (int i = 0; i < m_oneChoiceList.Count; i++) {
                                // Resets only the ones column and both zero buttons; the tens
                                // column is cleared as well only while m_index is 0.
                                m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                                m_oneChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                            }

                            //ios not show ten & one first ,show first is error , enter another to change color
                            if (m_index == 0) {
                                for (int i = 0; i < m_tenChoiceList.Count; i++) {
                                    m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                                    m_tenChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                                }
                            }

                            //Ten & One confrim button
                            m_blackBoard.transform.Find("OneButton").Find("Bg").gameObject.SetActive(false);
                            m_blackBoard.transform.Find("OneButton").Find("ShowNum").gameObject.SetActive(false);
                            m_blackBoard.transform.Find("TenButton").Find("Bg").gameObject.SetActive(false);
                            m_blackBoard.transform.Find("TenButton").Find("ShowNum").gameObject.SetActive(false);
                        }



                        for (int i = 0; i <= iNum; i++) {
                            m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = false;

                            if (i == iNum) {
                                m_oneChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(true);
                            }
                        }

                        if (ResourceManager.Instance.isTablet) {
                            m_clickObj = sender;
                            ChangeiOSConfirmButton(true);
                        }
                    }
                }

                //exit then change color to original , not only in ios
                if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
                    for (int i = 0; i < m_oneChoiceList.Count; i++) {
                        m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                    }
                    m_oneChoiceList[iNum].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                }

                //ios enter then change color ,only in ios
                if (eventString == "down" && ResourceManager.Instance.isTablet) {
                    //reset original state
                    if (m_clickObj != null) {
                        //ten
                        for (int i = 0; i < m_oneChoiceList.Count; i++) {
                            m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                        }
                        //click and then back to original then show last click
                        m_oneChoiceList[Int32.Parse(m_clickObj.name)].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);

                        //ios not show ten & one first ,show first is error , enter another to change color
                        if (m_index == 0) {
                            for (int i = 0; i < m_tenChoiceList.Count; i++) {
                                m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                                m_tenChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                            }
                        }
                    }

                    for (int i = 0; i <= iNum; i++) {
                        m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = false;

                        if (i == iNum) {
                            m_oneChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(true);
                        }
                    }

                    //save click button , argument for iosconfirm button to use , not changed button error
                    if (ResourceManager.Instance.isTablet) {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }

                // Desktop commit of the ones digit: hide OneButton, lock the ones column, count
                // the commit.
                if (eventString == "down" && !ResourceManager.Instance.isTablet) {
                    if (ResourceManager.Instance.isTablet) {
                        iNum = Int32.Parse(m_clickObj.name);
                        sender = m_clickObj;
                        m_clickObj = null;
                        ChangeiOSConfirmButton(false);
                    }

                    //One button
                    m_blackBoard.transform.Find("OneButton").gameObject.SetActive(false);

                    //remove one button collider
                    for (int i = 0; i < m_oneChoiceList.Count; i++) {
                        Destroy(m_oneChoiceList[i].GetComponent<BoxCollider2D>());
                        Destroy(m_oneChoiceList[i].GetComponent<OnMouseAction>());
                    }

                    //only show user select button
                    m_oneChoiceList[iNum].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);

                    m_index++;
                    // Button name 6 stores a ones digit of 7.
                    m_oneSenderNum = iNum + 1;

                    //one confirm + block other interaction
                    if (m_index == 2) {
                        m_controlRodo = true;

                        StartCoroutine(MyAnimation());
                    }
                }
            }
            //one & ( sender name is not iosconfirm and not only one)
            else if (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj.transform.parent == m_oneParent.transform) {
                // Tablet commit of the ones digit through the confirm button, using the remembered
                // button.
                if (ResourceManager.Instance.isTablet) {
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }

                //One button
                m_blackBoard.transform.Find("OneButton").gameObject.SetActive(false);

                //remove one button collider
                for (int i = 0; i < m_oneChoiceList.Count; i++) {
                    Destroy(m_oneChoiceList[i].GetComponent<BoxCollider2D>());
                    Destroy(m_oneChoiceList[i].GetComponent<OnMouseAction>());
                }

                //only show user select button
                m_oneChoiceList[Int32.Parse(sender.name)].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);

                m_index++;
                m_oneSenderNum = Int32.Parse(sender.name) + 1;

                //one confirm + block other interaction
                if (m_index == 2) {
                    m_controlRodo = true;

                    StartCoroutine(MyAnimation());
                }
            }

            //TenButton & OneButton
            if (sender == m_blackBoard.transform.Find("TenButton").gameObject || (sender == p_iOSConfirmButton && m_clickObj == m_blackBoard.transform.Find("TenButton").gameObject)) {
                // TenButton answers with zero tens. It follows the same enter, exit and down
                // pattern as the digit buttons, and on tablets the confirm button commits it when
                // it was the last object tapped.
                if (eventString == "enter" && sender != p_iOSConfirmButton) {
                    //reset original state
                    if (m_clickObj != null) {
                        //ten
                        for (int i = 0; i < m_tenChoiceList.Count; i++) {
                            m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                            m_tenChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                        }
                        //ios not show ten & one first ,show first is error , enter another to change color
                        if (m_index == 0) {
                            for (int i = 0; i < m_oneChoiceList.Count; i++) {
                                m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                                m_oneChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                            }
                        }

                        //Ten & One confrim button
                        m_blackBoard.transform.Find("TenButton").Find("Bg").gameObject.SetActive(false);
                        m_blackBoard.transform.Find("TenButton").Find("ShowNum").gameObject.SetActive(false);

                        m_blackBoard.transform.Find("OneButton/Bg").gameObject.SetActive(false);
                        m_blackBoard.transform.Find("OneButton/ShowNum").gameObject.SetActive(false);
                    }

                    // The preview for a zero button is its own Bg and number.
                    sender.transform.Find("Bg").gameObject.SetActive(true);
                    sender.transform.Find("ShowNum").gameObject.SetActive(true);

                    if (ResourceManager.Instance.isTablet) {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                //exit then change color to original , not only in ios
                if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
                    sender.transform.Find("Bg").gameObject.SetActive(false);
                    sender.transform.Find("ShowNum").gameObject.SetActive(false);
                }

                // Commits on a desktop click, or on a tablet confirm press while a preview is
                // pending.
                if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)) {
                    if (ResourceManager.Instance.isTablet) {
                        ChangeiOSConfirmButton(false);
                        sender = m_clickObj;
                        m_clickObj = null;
                    }

                    // Hiding the button also stops it from being chosen again.
                    sender.SetActive(false);

                    //remove ten button collider
                    for (int i = 0; i < m_tenChoiceList.Count; i++) {
                        Destroy(m_tenChoiceList[i].GetComponent<BoxCollider2D>());
                        Destroy(m_tenChoiceList[i].GetComponent<OnMouseAction>());
                    }

                    m_index++;
                    // Zero tens: MyAnimation skips the tens packing and compares every square with
                    // the ones digit.
                    m_tenSenderNum = 0;

                    //one confirm + block other interaction
                    if (m_index == 2) {
                        m_controlRodo = true;

                        StartCoroutine(MyAnimation());
                    }
                }
            }
            // OneButton answers with zero ones and is handled like TenButton, but locks the ones
            // column.
            if (sender == m_blackBoard.transform.Find("OneButton").gameObject || (sender == p_iOSConfirmButton && m_clickObj == m_blackBoard.transform.Find("OneButton").gameObject)) {
                if (eventString == "enter" && sender != p_iOSConfirmButton) {
                    //reset original state
                    if (m_clickObj != null) {
                        //one
                        for (int i = 0; i < m_oneChoiceList.Count; i++) {
                            m_oneChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                            m_oneChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                        }

                        //ios not show ten & one first ,show first is error , enter another to change color
                        if (m_index == 0) {
                            for (int i = 0; i < m_tenChoiceList.Count; i++) {
                                m_tenChoiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().enabled = true;
                                m_tenChoiceList[i].transform.Find("Bg").Find("ShowNum").gameObject.SetActive(false);
                            }
                        }


                        //Ten & One confrim button
                        m_blackBoard.transform.Find("OneButton/Bg").gameObject.SetActive(false);
                        m_blackBoard.transform.Find("OneButton/ShowNum").gameObject.SetActive(false);
                        m_blackBoard.transform.Find("TenButton/Bg").gameObject.SetActive(false);
                        m_blackBoard.transform.Find("TenButton/ShowNum").gameObject.SetActive(false);
                    }

                    sender.transform.Find("Bg").gameObject.SetActive(true);
                    sender.transform.Find("ShowNum").gameObject.SetActive(true);

                    if (ResourceManager.Instance.isTablet) {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                //exit then change color to original , not only in ios
                if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
                    sender.transform.Find("Bg").gameObject.SetActive(false);
                    sender.transform.Find("ShowNum").gameObject.SetActive(false);
                }

                if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)) {
                    if (ResourceManager.Instance.isTablet) {
                        ChangeiOSConfirmButton(false);
                        sender = m_clickObj;
                        m_clickObj = null;
                    }

                    sender.SetActive(false);

                    //remove one button collider
                    for (int i = 0; i < m_oneChoiceList.Count; i++) {
                        Destroy(m_oneChoiceList[i].GetComponent<BoxCollider2D>());
                        Destroy(m_oneChoiceList[i].GetComponent<OnMouseAction>());
                    }

                    m_index++;
                    // Zero ones: the check passes only if every square fits into full tens.
                    m_oneSenderNum = 0;

                    //one confirm + block other interaction
                    if (m_index == 2) {
                        m_controlRodo = true;

                        StartCoroutine(MyAnimation());
                    }
                }
            }
        } else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 1)) {
            // Mode 1 input: hovering a column previews the grid, and clicking commits that
            // multiplier.
            if (sender.transform.parent == m_oneParent1.transform && sender != p_iOSConfirmButton) {
                int iNum = Int32.Parse(sender.name);

                if (eventString == "enter") {
                    if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
                        //reset original state
                        if (m_clickObj != null) {
                            //delete squares
                            for (int i = 0; i < m_greenSquareList.Count; i++) {
                                // Clears the previous preview before drawing a new one; this path
                                // runs only when a tablet preview is pending.
                                Destroy(m_greenSquareList[i]);
                            }
                            m_greenSquareList.Clear();
                            //delete square
                            for (int i = 0; i < m_blueSquareList.Count; i++) {
                                Destroy(m_blueSquareList[i]);
                            }
                            m_blueSquareList.Clear();
                        }

                        // The lists are emptied on every path, so the loop below always starts
                        // from index 0.
                        m_greenSquareList.Clear();
                        m_blueSquareList.Clear();

                        // Builds m_multDNum rows of iNum + 1 squares under m_Parent. For example,
                        // hovering target 3 with multD 6 builds 6 rows of 4 green squares.
                        for (int i = 0; i < m_multDNum[m_currentTest]; i++) {
                            for (int k = 0; k <= iNum; k++) {
                                if (k < 5) {
                                    m_greenSquare = GameObject.Instantiate(m_greenSquarePrefab);
                                    m_greenSquare.name = k.ToString();
                                    m_greenSquare.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * k - (m_greenSquareWidth - 0.02f), 0, 0);
                                    m_greenSquare.transform.SetParent(m_Parent.transform);
                                    m_greenSquareList.Add(m_greenSquare);
                                } else {
                                    m_blueSquare = GameObject.Instantiate(m_blueSquarePrefab);
                                    m_blueSquare.name = k.ToString();
                                    m_blueSquare.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * k + 0.5f - (m_greenSquareWidth - 0.02f), 0, 0);
                                    m_blueSquare.transform.SetParent(m_Parent.transform);
                                    m_blueSquareList.Add(m_blueSquare);
                                }
                            }
                        }

                        if (ResourceManager.Instance.isTablet) {
                            m_clickObj = sender;
                            ChangeiOSConfirmButton(true);
                        }

                    }
                }

                //exit then change color to original , not only in ios
                if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
                    //delete squares
                    for (int i = 0; i < m_greenSquareList.Count; i++) {
                        // Desktop: leaving the target removes the preview grid; entering another
                        // target builds a new one.
                        Destroy(m_greenSquareList[i]);
                    }
                    m_greenSquareList.Clear();
                    //delete square
                    for (int i = 0; i < m_blueSquareList.Count; i++) {
                        Destroy(m_blueSquareList[i]);
                    }
                    m_blueSquareList.Clear();

                    if (ResourceManager.Instance.isTablet) {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(false);
                    }
                }



                if (eventString == "down" && !ResourceManager.Instance.isTablet) {
                    if (ResourceManager.Instance.isTablet) {
                        sender = m_clickObj;
                        m_clickObj = null;
                        ChangeiOSConfirmButton(false);
                    }


                    // Blocks all input at once, because committing overwrites the factor the other
                    // handlers read.
                    m_duringAnimation = true;
                    //record the number first for animation
                    m_tenSenderNum = (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]) / 10;
                    m_oneSenderNum = (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]) % 10;

                    // From here on the arrays hold the learner's multiplier, so MyAnimation slices
                    // the rows by it. NewTest restores the drawn value after a failure.
                    m_multerNum[m_currentTest] = iNum + 1;

                    //remove one button collider
                    for (int i = 0; i < m_oneChoiceList1.Count; i++) {
                        // The targets are only disabled, not destroyed; they go away with
                        // m_oneParent1 in NewTest.
                        m_oneChoiceList1[i].GetComponent<SpriteRenderer>().enabled = false;
                        m_oneChoiceList1[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_oneChoiceList1[i].GetComponent<OnMouseAction>().enabled = false;
                    }


                    m_controlRodo = true;
                    StartCoroutine(MyAnimation());
                }
            }
            //one & ( sender name is not iosconfirm and not only one)
            else if (eventString == "down" && sender == p_iOSConfirmButton && m_clickObj.transform.parent == m_oneParent1.transform && eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj) {
                if (ResourceManager.Instance.isTablet) {
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }


                // Tablet commit of the previewed multiplier through the confirm button; the chosen
                // value comes from the remembered target's name.
                m_duringAnimation = true;
                //record the number first for animation
                m_tenSenderNum = (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]) / 10;
                m_oneSenderNum = (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]) % 10;

                m_multerNum[m_currentTest] = Int32.Parse(sender.name) + 1;

                //remove one button collider
                for (int i = 0; i < m_oneChoiceList1.Count; i++) {
                    m_oneChoiceList1[i].GetComponent<SpriteRenderer>().enabled = false;
                    m_oneChoiceList1[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_oneChoiceList1[i].GetComponent<OnMouseAction>().enabled = false;
                }


                m_controlRodo = true;
                StartCoroutine(MyAnimation());
            }
        } else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2 && sender != p_iOSConfirmButton)) {
            // Mode 2 input: matches objects three levels below the MultD text, that is, the
            // numbers in its ChoiceBorder. Unlike modes 0 and 1, the name is the value itself, not
            // index + 1.
            if (sender.transform.parent.parent.parent == m_blackBoard.transform.Find("Expression").Find("MultD")) {
                if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
                    sender.transform.Find("Bg").gameObject.SetActive(true);
                }

                if (eventString == "exit") {
                    sender.transform.Find("Bg").gameObject.SetActive(false);

                    if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
                        m_iosObj = null;
                    }
                }

                //ios special cond
                if (ResourceManager.Instance.isTablet && eventString == "down") {
                    // Tablet: pressing highlights the number and remembers it; releasing commits
                    // it.
                    sender.transform.Find("Bg").gameObject.SetActive(true);
                    m_iosObj = sender;
                }

                // Commits on a desktop click, or on a tablet release while a number is still
                // pressed.
                if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
                    m_duringAnimation = true;
                    if (ResourceManager.Instance.isTablet) {
                        m_iosObj = null;
                    }
                    m_blackBoard.transform.Find("Expression").Find("MultD").Find("ChoiceBorder").gameObject.SetActive(false);

                    // Writes the chosen number where the multiplicand stands.
                    m_blackBoard.transform.Find("Expression").Find("MultD").GetComponent<TextMesh>().text = Int32.Parse(sender.name).ToString();

                    // Removes the single row built by BuildSectionUI; it was not under m_Parent.
                    for (int i = 0; i < m_greenSquareList.Count; i++) {
                        Destroy(m_greenSquareList[i]);
                    }
                    m_greenSquareList.Clear();

                    for (int i = 0; i < m_blueSquareList.Count; i++) {
                        Destroy(m_blueSquareList[i]);
                    }
                    m_blueSquareList.Clear();

                    //2nd part = m_multDNum
                    for (int i = 0; i < Int32.Parse(sender.name); i++) {
                        // Rebuilds the grid as (chosen number) rows of m_multerNum squares under
                        // m_Parent, so the squares count the learner's product.
                        for (int j = 0; j < m_multerNum[m_currentTest]; j++) {
                            if (j < 5) {
                                m_greenSquare = GameObject.Instantiate(m_greenSquarePrefab);
                                m_greenSquare.name = j.ToString();
                                m_greenSquare.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * j - (m_greenSquareWidth - 0.02f), 0, 0);
                                m_greenSquare.transform.SetParent(m_Parent.transform);
                                m_greenSquareList.Add(m_greenSquare);
                            } else {
                                m_blueSquare = GameObject.Instantiate(m_blueSquarePrefab);
                                m_blueSquare.name = j.ToString();
                                m_blueSquare.transform.position = new Vector3(-4.5f + (m_greenSquareWidth - 0.02f) * j + 0.5f - (m_greenSquareWidth - 0.02f), 0, 0);
                                m_blueSquare.transform.SetParent(m_Parent.transform);
                                m_blueSquareList.Add(m_blueSquare);
                            }
                        }
                    }

                    //record the number first for animation
                    m_tenSenderNum = (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]) / 10;
                    // Records the tens and ones digits of the drawn product before m_multDNum is
                    // replaced. For example, drawn 4 × 8 gives 3 and 2, and choosing 4 packs 32
                    // squares and passes.
                    m_oneSenderNum = (m_multDNum[m_currentTest] * m_multerNum[m_currentTest]) % 10;

                    // The arrays now hold the learner's multiplicand for the line and row layout
                    // in MyAnimation.
                    m_multDNum[m_currentTest] = Int32.Parse(sender.name);

                    //confirm
                    m_controlRodo = true;

                    StartCoroutine(MyAnimation());
                }
            }
        }
    }

    /// <summary>
    /// Clears the scene for the next test or for a repeat of the current one, then rebuilds it. The
    /// flags are reset only after BuildSectionUI, so input stays blocked until the new layout
    /// exists.
    /// </summary>
    protected override void NewTest() {
        // Destroying the parents also removes the digit buttons, the mode 1 targets and any
        // squares parented to them.
        Destroy(m_Parent);
        Destroy(m_tenParent);
        Destroy(m_oneParent);
        Destroy(m_oneParent1);
        Destroy(m_blackBoard);

        // Squares are destroyed through the lists too, which covers the mode 2 row that was never
        // parented.
        foreach (GameObject square in m_blueSquareList) {
            Destroy(square);
        }
        foreach (GameObject square in m_greenSquareList) {
            Destroy(square);
        }
        m_blueSquareList.Clear();
        m_greenSquareList.Clear();
        m_oneChoiceList.Clear();
        m_tenChoiceList.Clear();
        m_oneChoiceList1.Clear();

        if (m_currentTestIsCorrect == false) {
            // Undoes the mode 1 or mode 2 overwrite, so a failed test is rebuilt with its drawn
            // factors.
            m_multDNum[m_currentTest] = m_multD;
            m_multerNum[m_currentTest] = m_multer;
        }

        // If Finish advanced m_currentTest, this builds the next test's factors; otherwise it
        // rebuilds the same test.
        BuildSectionUI();

        m_duringAnimation = false;
        m_index = 0;
        m_controlRodo = false;
    }

    /*******************
     * CLASS METHODS
     *******************/
    private void RedoCurrentTest() {
        // Counts as an unfinished attempt, so the factor restore in NewTest runs.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Private wrapper that only forwards to the base failure handling.
    /// </summary>
    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Applies the result of the check. On success it advances the test and reports progress; on
    /// failure it leaves m_currentTest as it is.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            // After the third correct test this is 3 / 7 ≈ 0.43; after the seventh it is 1.
            var progress = (float)m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
        } else {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then hands over to OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
    
    /// <summary>
    /// Shows the product: draws rows from the multiplicand, spreads the rows, packs squares into
    /// tens and ones next to the digit columns, compares the counts with m_tenSenderNum and
    /// m_oneSenderNum, then slides the scene up on success or down on failure and calls Finish.
    /// </summary>
    IEnumerator MyAnimation() {
        //0 = no exchange , colour green to original colour ; 1 or 2 = exchange
        if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {

            // Mode 0 only: the multiplier text slides to x −3 and shrinks over 0.8 s before the
            // hidden grid appears.
            iTween.MoveTo(m_blackBoard.transform.Find("Expression").Find("Multer").gameObject, iTween.Hash("x", -3f, "y", 0, "time", 0.8f, "EaseType", "linear"));
            iTween.ScaleTo(m_blackBoard.transform.Find("Expression").Find("Multer").gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.8f, "EaseType", "linear"));

            // Waits slightly longer than the 0.8 s tweens so they have finished before the object
            // is hidden.
            yield return new WaitForSeconds(0.81f);
            m_blackBoard.transform.Find("Expression").Find("Multer").gameObject.SetActive(false);

            // Reveals the squares that BuildSectionUI built stacked at y 0.
            m_Parent.SetActive(true);

            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(m_blackBoard.transform.Find("Expression").Find("MultD").gameObject, iTween.Hash("x", -6f, "y", 0, "time", 0.8f, "EaseType", "linear"));
            iTween.ScaleTo(m_blackBoard.transform.Find("Expression").Find("MultD").gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.8f, "EaseType", "linear"));
        }

        // In every mode the multiplication sign fades out while the multiplicand stays to anchor
        // the lines.
        iTween.ColorTo(m_blackBoard.transform.Find("Expression").Find("MultSign").gameObject, iTween.Hash("a", 0, "time", 0.8f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.81f);

        for (int i = 0; i < m_multDNum[m_currentTest]; i++) {
            // One start per row, all at the MultD text, so drawBundleLines fans out multD lines.
            m_lineStartPos.Add(m_blackBoard.transform.Find("Expression").Find("MultD").gameObject);
        }

        // Picks each row's first square as a line end. Rows hold m_multerNum green squares below
        // five, otherwise five. For example, 3 × 4 uses green indices 0, 4 and 8; 3 × 7 uses 0, 5
        // and 10.
        for (int i = 0; i < m_greenSquareList.Count; i++) {
            if (m_multerNum[m_currentTest] < 5) {
                if (i % m_multerNum[m_currentTest] == 0) {
                    m_lineEndPos.Add(m_greenSquareList[i]);
                }
            } else {
                if (i % 5 == 0) {
                    m_lineEndPos.Add(m_greenSquareList[i]);
                }
            }
        }

        // From here Update redraws the lines every frame, so they follow the rows as they move
        // apart.
        m_isDrawLine = true;

        yield return new WaitForSeconds(0.5f);

        // m_temp is the number of green squares per row and m_temp1 the number of blue squares per
        // row. For example, a multiplier of 7 gives 5 and 2.
        int m_temp = 0;
        int m_temp1 = 0;
        if (m_multerNum[m_currentTest] < 5) {
            m_temp = m_multerNum[m_currentTest];
            m_temp1 = 0;
        } else {
            m_temp = 5;
            m_temp1 = m_multerNum[m_currentTest] - 5;
        }

        // Both parity branches compute the same y offsets.
        if ((m_multDNum[m_currentTest] % 2) == 0) {
            for (int i = 0; i < m_multDNum[m_currentTest]; i++) {
                for (int j = i * m_temp; j < m_temp + i * m_temp; j++) {
                    // Row i moves to y = s × (multD − 1 − 2i) / 2 with s = width + 0.25, centring
                    // the rows on 0. With multD 3, rows go to s, 0 and −s; with multD 4, to 1.5s,
                    // 0.5s, −0.5s and −1.5s.
                    iTween.MoveTo(m_greenSquareList[j], iTween.Hash("y", (m_greenSquareWidth + 0.25f) * (m_multDNum[m_currentTest] - 1 - i * 2) / 2, "time", 0.35f, "EaseType", "linear"));
                }

                for (int j = i * m_temp1; j < m_temp1 + i * m_temp1; j++) {
                    // The blue part of row i gets the same y as its green part, written with the
                    // sign flipped.
                    iTween.MoveTo(m_blueSquareList[j], iTween.Hash("y", -(m_greenSquareWidth + 0.25f) * (i * 2 - (m_multDNum[m_currentTest] - 1)) / 2, "time", 0.35f, "EaseType", "linear"));
                }
            }
        } else {
            for (int i = 0; i < m_multDNum[m_currentTest]; i++) {
                for (int j = i * m_temp; j < m_temp + i * m_temp; j++) {
                    iTween.MoveTo(m_greenSquareList[j], iTween.Hash("y", (m_greenSquareWidth + 0.25f) * (m_multDNum[m_currentTest] - 1 - i * 2) / 2, "time", 0.35f, "EaseType", "linear"));
                }
                for (int j = i * m_temp1; j < m_temp1 + i * m_temp1; j++) {
                    iTween.MoveTo(m_blueSquareList[j], iTween.Hash("y", -(m_greenSquareWidth + 0.25f) * (i * 2 - (m_multDNum[m_currentTest] - 1)) / 2, "time", 0.35f, "EaseType", "linear"));
                }
            }
        }

        // Waits just past the 0.35 s row tweens, then drops the lines.
        yield return new WaitForSeconds(0.36f);

        m_isDrawLine = false;
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        m_blackBoard.transform.Find("Expression").Find("MultD").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        // Skipped when the tens digit is 0; that case is handled after this branch.
        if (m_tenSenderNum != 0) {
            //move green square to up and change line to 5
            for (int i = 0; i < (m_tenSenderNum * 10) / 5; i++) {
                // Loop i walks groups of five squares, two groups per ten, green squares first and
                // blue after. Each group is lifted to y 3.5, shifted right into a ten-wide row,
                // then lowered beside the tens column.
                if (i * 5 < m_greenSquareList.Count) {
                    for (int j = i * 5; j < m_greenSquareList.Count; j++) {
                        // Lifts up to five green squares, indices 5i to 5i+4; the break stops at
                        // five and the loop bound at the list end, so the last group may be short.
                        iTween.MoveTo(m_greenSquareList[j], iTween.Hash("x", -4.5f + (m_greenSquareWidth - 0.02f) * (j % 5) - (m_greenSquareWidth - 0.02f), "y", 3.5f, "time", 0.5f, "EaseType", "linear"));

                        if (j - (i * 5) == 4) {
                            break;
                        }
                    }
                    yield return new WaitForSeconds(0.65f);

                    for (int j = i * 5; j < m_greenSquareList.Count; j++) {
                        // Even groups take columns 0 to 4 and odd groups columns 5 to 9 of a row,
                        // so groups 2k and 2k+1 form one ten.
                        iTween.MoveTo(m_greenSquareList[j], iTween.Hash("x", 0.285f + (m_greenSquareWidth - 0.02f) * (j - (i * 5) + (i % 2) * 5), "time", 0.5f, "EaseType", "linear"));
                        if (j - (i * 5) == 4) {
                            break;
                        }
                    }
                    yield return new WaitForSeconds(0.65f);

                    for (int j = i * 5; j < m_greenSquareList.Count; j++) {
                        // Ten k (= i / 2) lands at y −2.59 + h × (9 − tens + k), where h is the
                        // tens button height minus 0.01. For example, with 4 tens, rows go to
                        // offsets 5, 6, 7 and 8 × h.
                        iTween.MoveTo(m_greenSquareList[j], iTween.Hash("y", -2.59f + (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_tenSenderNum + (i / 2)), "time", 0.5f, "EaseType", "linear"));
                        if (j - (i * 5) == 4) {
                            break;
                        }
                    }
                    yield return new WaitForSeconds(0.65f);
                } else if (i * 5 < m_greenSquareList.Count + m_blueSquareList.Count) {
                    // After the green squares are used up, groups continue into the blue list,
                    // reached with j minus the green count.
                    for (int j = i * 5; j < m_greenSquareList.Count + m_blueSquareList.Count; j++) {
                        iTween.MoveTo(m_blueSquareList[j - m_greenSquareList.Count], iTween.Hash("x", -2.4f + (m_greenSquareWidth - 0.02f) * (j % 5), "y", 3.5f, "time", 0.5f, "EaseType", "linear"));

                        if (j - (i * 5) == 4) { //total five
                            break;
                        }
                    }
                    yield return new WaitForSeconds(0.65f);

                    for (int j = i * 5; j < m_greenSquareList.Count + m_blueSquareList.Count; j++) {
                        iTween.MoveTo(m_blueSquareList[j - m_greenSquareList.Count], iTween.Hash("x", 0.285f + (m_greenSquareWidth - 0.02f) * (j - (i * 5) + (i % 2) * 5), "time", 0.5f, "EaseType", "linear"));
                        if (j - (i * 5) == 4) { //total five
                            break;
                        }
                    }
                    yield return new WaitForSeconds(0.65f);

                    for (int j = i * 5; j < m_greenSquareList.Count + m_blueSquareList.Count; j++) {
                        iTween.MoveTo(m_blueSquareList[j - m_greenSquareList.Count], iTween.Hash("y", -2.59f + (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_tenSenderNum + (i / 2)), "time", 0.5f, "EaseType", "linear"));
                        if (j - (i * 5) == 4) { //total five
                            break;
                        }
                    }
                    yield return new WaitForSeconds(0.65f);
                }
            }

            //FAIL : black board red square is
            if ((m_tenSenderNum * 10) > m_greenSquareList.Count + m_blueSquareList.Count) {
                // More tens were claimed than there are squares: the blackboard, both digit
                // columns and the squares all slide 1.65 down from the blackboard's y.
                iTween.MoveTo(m_blackBoard, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                iTween.MoveTo(m_tenParent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                iTween.MoveTo(m_oneParent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                iTween.MoveTo(m_Parent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));

                yield return new WaitForSeconds(0.5f);

                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);
                // Failure: the beacon is moved to (−6.3, 0, 0) and Finish reports the failure.
                Finish();
            } else if ((m_tenSenderNum * 10) <= m_greenSquareList.Count + m_blueSquareList.Count) {
                // Squares left after the tens, total − tens × 10, are compared with the ones
                // digit. Equal passes; fewer or more fails.
                if ((m_greenSquareList.Count + m_blueSquareList.Count - m_tenSenderNum * 10) <= m_oneSenderNum) {
                    if ((m_greenSquareList.Count + m_blueSquareList.Count - m_tenSenderNum * 10) == m_oneSenderNum) {
                        // An exact fit with no ones passes at once, with the scene sliding 1.65
                        // up.
                        if (m_oneSenderNum == 0) {
                            iTween.MoveTo(m_blackBoard, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_tenParent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_oneParent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_Parent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));

                            yield return new WaitForSeconds(0.5f);

                            m_currentTestIsCorrect = true;
                            Finish();
                        } else {
                            // The leftover squares are lifted into a stack at x −3.5, moved to x
                            // 5, then lowered beside the ones column.
                            if (m_blueSquareList.Count == 0) {
                                //1st movement
                                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                    // Leftover square k (= i − tens × 10) first stacks at y 3.5 +
                                    // k × h. For example, 34 squares with 3 tens give k = 0 to 3.
                                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i - m_tenSenderNum * 10) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                                }
                                yield return new WaitForSeconds(0.65f);

                                //2nd movement
                                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                                }
                                yield return new WaitForSeconds(0.65f);

                                //3rd movement
                                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                    // Then it drops to −2.59 + h1 × (9 − ones + k), with h1 the
                                    // ones button height minus 0.01. With 4 ones, k 0 to 3 land at
                                    // offsets 5 to 8.
                                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i - m_tenSenderNum * 10), "time", 0.5f, "EaseType", "linear"));
                                }
                            } else {
                                //1st movement
                                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i - m_tenSenderNum * 10) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                                }

                                // If the tens used some blue squares, the leftovers start at blue
                                // index tens × 10 − green count. For example, 6 × 7 (30 green, 12
                                // blue) with 4 tens starts at blue 10.
                                if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                                    for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                        // Blue index i becomes leftover k = i + green − tens × 10,
                                        // so for the 6 × 7 example blue 10 and 11 are k 0 and 1.
                                        iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i + (m_greenSquareList.Count - m_tenSenderNum * 10)) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                                    }
                                } else {
                                    // When the tens fit within the green list, every blue square
                                    // is a leftover, placed after the green leftovers.
                                    for (int i = 0; i < m_blueSquareList.Count; i++) {
                                        iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i + (m_greenSquareList.Count - m_tenSenderNum * 10)) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                                    }
                                }
                                yield return new WaitForSeconds(0.65f);

                                //2nd movement
                                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                                }

                                if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                                    for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                        iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                                    }
                                } else {
                                    for (int i = 0; i < m_blueSquareList.Count; i++) {
                                        iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                                    }
                                }
                                yield return new WaitForSeconds(0.65f);

                                //3rd movement
                                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i - m_tenSenderNum * 10), "time", 0.5f, "EaseType", "linear"));
                                }

                                if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                                    for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                        iTween.MoveTo(m_blueSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i + (m_greenSquareList.Count - m_tenSenderNum * 10)), "time", 0.5f, "EaseType", "linear"));
                                    }
                                } else {
                                    for (int i = 0; i < m_blueSquareList.Count; i++) {
                                        iTween.MoveTo(m_blueSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i + (m_greenSquareList.Count - m_tenSenderNum * 10)), "time", 0.5f, "EaseType", "linear"));
                                    }
                                }
                            }

                            yield return new WaitForSeconds(0.5f);

                            // A correct answer slides everything 1.65 up from the blackboard's y.
                            iTween.MoveTo(m_blackBoard, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_tenParent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_oneParent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_Parent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));

                            yield return new WaitForSeconds(0.5f);

                            m_currentTestIsCorrect = true;

                            Finish();
                        }
                    } else {
                        // Fewer leftovers than the ones digit: the same three moves are shown,
                        // then the scene fails.
                        if (m_blueSquareList.Count == 0) {
                            //1st movement
                            for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i - m_tenSenderNum * 10) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                            }
                            yield return new WaitForSeconds(0.65f);

                            //2nd movement
                            for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                            }
                            yield return new WaitForSeconds(0.65f);

                            //3rd movement
                            for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i - m_tenSenderNum * 10), "time", 0.5f, "EaseType", "linear"));
                            }
                        } else {
                            //1st movement
                            for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i - m_tenSenderNum * 10) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                            }
                            if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                                for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i + (m_greenSquareList.Count - m_tenSenderNum * 10)) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                                }
                            } else {
                                for (int i = 0; i < m_blueSquareList.Count; i++) {
                                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i + (m_greenSquareList.Count - m_tenSenderNum * 10)) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                                }
                            }
                            yield return new WaitForSeconds(0.65f);

                            //2nd movement
                            for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                            }
                            if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                                for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                                }
                            } else {
                                for (int i = 0; i < m_blueSquareList.Count; i++) {
                                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                                }
                            }
                            yield return new WaitForSeconds(0.65f);

                            //3rd movement
                            for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                                iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i - m_tenSenderNum * 10), "time", 0.5f, "EaseType", "linear"));
                            }

                            if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                                for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i + (m_greenSquareList.Count - m_tenSenderNum * 10)), "time", 0.5f, "EaseType", "linear"));
                                }
                            } else {
                                for (int i = 0; i < m_blueSquareList.Count; i++) {
                                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i + (m_greenSquareList.Count - m_tenSenderNum * 10)), "time", 0.5f, "EaseType", "linear"));
                                }
                            }
                        }



                        yield return new WaitForSeconds(0.5f);

                        // Failure slides everything 1.65 down.
                        iTween.MoveTo(m_blackBoard, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_tenParent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_oneParent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_Parent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));

                        yield return new WaitForSeconds(0.5f);

                        // Marked wrong, so NewTest restores the drawn factors.
                        m_currentTestIsCorrect = false;
                        p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);
                        Finish();
                    }
                } else {
                    //FAIL : not all green square squeeze
                    if (m_blueSquareList.Count == 0) {
                        //1st movement
                        for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                            // More leftovers than the ones digit; this fails after the same moves.
                            iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i - m_tenSenderNum * 10) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                        }
                        yield return new WaitForSeconds(0.65f);

                        //2nd movement
                        for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                            iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                        }
                        yield return new WaitForSeconds(0.65f);

                        //3rd movement
                        for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                            iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i - m_tenSenderNum * 10), "time", 0.5f, "EaseType", "linear"));
                        }
                    } else {
                        //1st movement
                        for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                            iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i - m_tenSenderNum * 10) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                        }
                        if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                            for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i + (m_greenSquareList.Count - m_tenSenderNum * 10)) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                            }
                        } else {
                            for (int i = 0; i < m_blueSquareList.Count; i++) {
                                iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i + (m_greenSquareList.Count - m_tenSenderNum * 10)) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                            }
                        }
                        yield return new WaitForSeconds(0.65f);

                        //2nd movement
                        for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                            iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                        }
                        if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                            for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                            }
                        } else {
                            for (int i = 0; i < m_blueSquareList.Count; i++) {
                                iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                            }
                        }
                        yield return new WaitForSeconds(0.65f);

                        //3rd movement
                        for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                            iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i - m_tenSenderNum * 10), "time", 0.5f, "EaseType", "linear"));
                        }

                        if (m_tenSenderNum * 10 > m_greenSquareList.Count) {
                            for (int i = (m_tenSenderNum * 10) - m_greenSquareList.Count; i < m_blueSquareList.Count; i++) {
                                iTween.MoveTo(m_blueSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i + (m_greenSquareList.Count - m_tenSenderNum * 10)), "time", 0.5f, "EaseType", "linear"));
                            }
                        } else {
                            for (int i = 0; i < m_blueSquareList.Count; i++) {
                                iTween.MoveTo(m_blueSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i + (m_greenSquareList.Count - m_tenSenderNum * 10)), "time", 0.5f, "EaseType", "linear"));
                            }
                        }
                    }


                    yield return new WaitForSeconds(0.5f);

                    // This case always fails too, with the same downward slide and the beacon
                    // moved.
                    iTween.MoveTo(m_blackBoard, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                    iTween.MoveTo(m_tenParent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                    iTween.MoveTo(m_oneParent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
                    iTween.MoveTo(m_Parent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));

                    yield return new WaitForSeconds(0.5f);

                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);
                    Finish();
                }
            }
        } else if (m_greenSquareList.Count + m_blueSquareList.Count == m_oneSenderNum) {

            // Tens digit 0: passes only when all squares equal the ones digit, for example 3 × 3 =
            // 9 with zero tens and 9 ones.
            if (m_blueSquareList.Count == 0) {
                //1st movement
                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i - m_tenSenderNum * 10) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                //2nd movement
                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                //3rd movement
                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                    // With tens at 0, k is simply i, so square i drops to −2.59 + h1 × (9 − ones +
                    // i).
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i), "time", 0.5f, "EaseType", "linear"));
                }

            } else {
                //1st movement
                for (int i = 0; i < m_greenSquareList.Count; i++) {
                    // When blue squares exist, the green ones move first and the blue ones move
                    // afterwards in a second pass.
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + i * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                //2nd movement
                for (int i = 0; i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                //3rd movement
                for (int i = 0; i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i), "time", 0.5f, "EaseType", "linear"));
                }

                // Lets the green squares settle before the blue squares start their own three
                // moves.
                yield return new WaitForSeconds(0.65f);

                for (int i = 0; i < m_blueSquareList.Count; i++) {
                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + i * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                for (int i = 0; i < m_blueSquareList.Count; i++) {
                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                for (int i = 0; i < m_blueSquareList.Count; i++) {
                    // Blue square i is placed after every green one, at position green count + i
                    // in the ones stack.
                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + m_greenSquareList.Count + i), "time", 0.5f, "EaseType", "linear"));
                }
            }

            yield return new WaitForSeconds(0.5f);

            // Count matched: everything slides up and the test passes.
            iTween.MoveTo(m_blackBoard, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_tenParent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_oneParent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_Parent, iTween.Hash("y", m_blackBoard.transform.position.y + 1.65f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            m_currentTestIsCorrect = true;

            Finish();
        } else {
            // The count differs from the ones digit: the same moves are shown, then the scene
            // fails.
            if (m_blueSquareList.Count == 0) {
                //1st movement
                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + (i - m_tenSenderNum * 10) * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                //2nd movement
                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                //3rd movement
                for (int i = (m_tenSenderNum * 10); i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i - m_tenSenderNum * 10), "time", 0.5f, "EaseType", "linear"));
                }
            } else {
                //1st movement
                for (int i = 0; i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + i * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                //2nd movement
                for (int i = 0; i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                //3rd movement
                for (int i = 0; i < m_greenSquareList.Count; i++) {
                    iTween.MoveTo(m_greenSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + i), "time", 0.5f, "EaseType", "linear"));
                }

                yield return new WaitForSeconds(0.65f);

                for (int i = 0; i < m_blueSquareList.Count; i++) {
                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", -3.5f, "y", 3.5f + i * (m_tenChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f), "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                for (int i = 0; i < m_blueSquareList.Count; i++) {
                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
                }
                yield return new WaitForSeconds(0.65f);

                for (int i = 0; i < m_blueSquareList.Count; i++) {
                    iTween.MoveTo(m_blueSquareList[i], iTween.Hash("y", -2.59f + (m_oneChoiceBorder.GetComponent<Renderer>().bounds.size.y - 0.01f) * (9 - m_oneSenderNum + m_greenSquareList.Count + i), "time", 0.5f, "EaseType", "linear"));
                }
            }


            yield return new WaitForSeconds(0.5f);

            iTween.MoveTo(m_blackBoard, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_tenParent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_oneParent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_Parent, iTween.Hash("y", m_blackBoard.transform.position.y - 1.65f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            // Failure: the beacon is moved and Finish reports the failure.
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);
            Finish();
        }
    }

    /// <summary>
    /// Rebuilds every guide line from scratch on each call, so the lines follow their endpoints. It
    /// assumes tempEnd has at least as many entries as tempStart, which MyAnimation's per-row
    /// collection provides.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd) {
        // Old lines are destroyed first, otherwise every frame would add another set.
        VectorLine.Destroy(ListLines);

        ListLines.Clear();

        for (int i = 0; i < tempStart.Count; i++) {
            // 10 is the only two-digit value multD can take, so the start point sits further right
            // of the text position.
            if (m_multDNum[m_currentTest] == 10) {
                linePoints[0] = new Vector2(tempStart[i].transform.position.x + 0.5f, tempStart[i].transform.position.y);
            } else {
                linePoints[0] = new Vector2(tempStart[i].transform.position.x + 0.3f, tempStart[i].transform.position.y);
            }

            // Ends at the square's left edge: its centre minus half the green width.
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x - m_greenSquareWidth * 0.5f, tempEnd[i].transform.position.y);

            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.white);
            line.Draw();

            ListLines.Add(line);
        }

        // Once the canvas is found with a sortingOrder below 15, it is switched to world space and
        // given order 15. The line points are world positions of the text and squares, and
        // world-space rendering keeps the lines on them. Update deletes the canvas between
        // animations, so this runs again for each new canvas.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15) {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
