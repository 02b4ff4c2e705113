/*
 * Runs one section of a fraction-ordering exercise: each of seven rounds shows four colored bars
 * with random fractions (tenths at level 0, hundredths otherwise), and the player clicks them,
 * ideally from smallest to largest. Start loads prefabs, generates every round's fractions, colors
 * and offsets up front, then builds the first round. Each click starts a chain of iTween
 * completion callbacks: Click, Lv4ScaleG, the Lv4Rect coroutine, MoveRect, then MoveRectDown. That
 * chain splits the bar into unit pieces with guide lines and stacks it in the bottom area.
 * MoveRectDown compares each bar's sorted rank with the slots already filled to judge the round,
 * then either waits for the next click, advances the level-2 queue, or calls Finish.
 * m_duringAnimation blocks mouse input while a chain is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class DecimalOrderFillManager : SectionManager {

    /// <summary>
    /// Marker object whose children "0" to "3" are placed at bar end positions; instantiated once
    /// and reused by every round.
    /// </summary>
    GameObject m_greedRect;

    /// <summary>
    /// The four bars of the current round, indexed by their generation order, which is also their
    /// row on screen.
    /// </summary>
    List<GameObject> m_Rect = new List<GameObject>();

    /// <summary>
    /// Level 2 only: bars in the order they were clicked, animated one after another once all four
    /// are chosen.
    /// </summary>
    List<GameObject> m_clickRectArray = new List<GameObject>();

    /// <summary>
    /// Bars placed after the round was already judged wrong; only the first two entries are
    /// compared in MoveRectDown.
    /// </summary>
    List<GameObject> m_error = new List<GameObject>(); 

    /// <summary>
    /// Moving endpoints for the guide lines that Update draws while m_isDrawLine is set.
    /// </summary>
    List<GameObject> m_LineEnd = new List<GameObject>();

    /// <summary>
    /// m_parent is the root of the round's bars and is destroyed by NewTest; m_linePos is the
    /// shared start point of the guide lines.
    /// </summary>
    GameObject m_parent, m_linePos;

    /// <summary>
    /// On tablets, the button pressed but not yet released; the click fires on release.
    /// </summary>
    GameObject m_iosClickObj;

    /// <summary>
    /// Number of rounds; sizes every per-round array and is the divisor of the progress fraction in
    /// Finish.
    /// </summary>
    int m_maxTest = 7;

    int m_currentTest;

    /// <summary>
    /// m_currentTestIsCorrect stays false once any placement is wrong until the next round is
    /// built; m_duringAnimation makes MouseActions ignore all input.
    /// </summary>
    bool m_currentTestIsCorrect, m_duringAnimation;

    int m_currentLevel;

    /// <summary>
    /// Per round and per bar: m_Num holds denominators, m_Num1 numerators, m_color palette indices
    /// 0 to 6.
    /// </summary>
    int[][] m_Num, m_Num1, m_color;

    /// <summary>
    /// Denominators of the current round, sorted together with m_recordNum1 by fraction value,
    /// ascending.
    /// </summary>
    List<int> m_recordNum = new List<int>();

    List<int> m_recordNum1 = new List<int>();

    /// <summary>
    /// Clicks made this round; also the order number shown on each clicked button's badge.
    /// </summary>
    int m_clickNum;

    /// <summary>
    /// Index of the highest bottom slot filled so far, stored as text; empty until the first bar
    /// lands.
    /// </summary>
    string m_MoveRect;

    /// <summary>
    /// Horizontal offset per bar, in the range -2 to 2, added to the base x of -4.
    /// </summary>
    float[][] m_posX;

    /// <summary>
    /// While true and the section is not blocked, Update redraws the guide lines every frame.
    /// </summary>
    bool m_isDrawLine;

    GameObject m_greedRectPrefab, m_rectPrefab, m_numButtonPrefab, m_RectButtonPrefab, m_BK;

    /// <summary>
    /// Three parallel palettes sharing one index: m_color1 for the main part, m_color2 lighter for
    /// MP and the caps, m_color3 darker for R.
    /// </summary>
    Color[] m_color1, m_color2, m_color3;

    VectorLine line;

    List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// Two-point buffer refilled for each guide line drawn.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

    // Use this for initialization
    void Start () {
        // Common UI must exist first; InitGameVariables needs the loaded m_BK prefab, and
        // BuildSectionUI needs the generated data and m_currentTest.
        base.BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// Lines are rebuilt every frame so that they follow the line ends iTween is still moving.
    /// </summary>
    void Update () {
        if(m_isDrawLine && !p_blocked) {
            drawBundleLines(m_LineEnd, m_linePos);
        }
    }

    // PRIVATE METHODS: ----------------------------------------------------------------------- //
    protected override void LoadAssetBundle() {
        // Sets the shared font and its material on every text child of the prefabs, so each
        // instance created later inherits them.
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_greedRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_LvRect");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Rect");
        m_rectPrefab.transform.Find("text").
                     GetComponent<TextMesh>().font = font;
        m_rectPrefab.transform.Find("text").
                     GetComponent<MeshRenderer>().material = font.material;
        m_numButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_NumButton");
        m_numButtonPrefab.transform.Find("text").
                          GetComponent<TextMesh>().font = font;
        m_numButtonPrefab.transform.Find("text").
                          GetComponent<MeshRenderer>().material = font.material;
        m_RectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_RectButton");
        m_RectButtonPrefab.transform.Find("text").
                           GetComponent<TextMesh>().font = font;
        m_RectButtonPrefab.transform.Find("text").
                           GetComponent<MeshRenderer>().material = font.material;
        m_RectButtonPrefab.transform.Find("Y").Find("text").
                           GetComponent<TextMesh>().font = font;
        m_RectButtonPrefab.transform.Find("Y").Find("text").
                           GetComponent<MeshRenderer>().material = font.material;
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_BK");
    }
    
    /// <summary>
    /// Generates all seven rounds at once; a round's data does not change on redo, so a retried
    /// round shows the same fractions.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest][];
        m_Num1 = new int[m_maxTest][];
        m_color = new int[m_maxTest][];
        m_posX = new float[m_maxTest][];

        m_color1 = new Color[7];
        m_color2 = new Color[7];
        m_color3 = new Color[7];

        m_color1[0] = Color.red;
        m_color1[1] = new Color32(255, 0, 190, 255);
        m_color1[2] = new Color32(174, 0, 255, 255);
        m_color1[3] = new Color32(0, 138, 255, 255);
        m_color1[4] = new Color32(56, 215, 7, 255);
        m_color1[5] = new Color32(255, 246, 0, 255);
        m_color1[6] = new Color32(255, 156, 0, 255);

        m_color2[0] = new Color32(255, 130, 130, 255);
        m_color2[1] = new Color32(255, 130, 224, 255);
        m_color2[2] = new Color32(218, 140, 255, 255);
        m_color2[3] = new Color32(130, 198, 255, 255);
        m_color2[4] = new Color32(157, 235, 133, 255);
        m_color2[5] = new Color32(255, 251, 130, 255);
        m_color2[6] = new Color32(255, 206, 130, 255);

        m_color3[0] = new Color32(210, 0, 0, 255);
        m_color3[1] = new Color32(210, 4, 162, 255);
        m_color3[2] = new Color32(150, 0, 217, 255);
        m_color3[3] = new Color32(0, 117, 217, 255);
        m_color3[4] = new Color32(48, 183, 6, 255);
        m_color3[5] = new Color32(218, 209, 0, 255);
        m_color3[6] = new Color32(218, 133, 0, 255);

        for (int i = 0; i < m_maxTest; i++) {
            m_color[i] = new int[4];
            for(int j = 0; j < 4; j++) {
                // Four distinct palette indices per round: a repeat of an earlier index decrements
                // j so the slot is drawn again.
                m_color[i][j] = Random.Range(0, 7);
                if (j > 0) {
                    for(int k = 0; k < j; k++) {
                        if(m_color[i][j] == m_color[i][k]) {
                            // Earlier slots are already distinct, so at most one match can occur
                            // per draw.
                            j--;
                        }
                    }
                }
            }
        }

        for (int i = 0; i < m_maxTest; i++) {
            m_Num[i] = new int[4];
            m_Num1[i] = new int[4];
            m_posX[i] = new float[4];
            for (int j = 0; j < 4; j++) {
                if(m_currentLevel == 0) {
                    // Level 0 uses numerators 1 to 9 over 10; other levels use 10 to 99 over 100,
                    // and the same retry keeps numerators distinct within a round.
                    m_Num1[i][j] = Random.Range(1, 10);
                    m_Num[i][j] = 10;
                } else {
                    m_Num1[i][j] = Random.Range(10, 100);
                    m_Num[i][j] = 100;
                }
                if (j > 0) {
                    for (int k = 0; k < j; k++) {
                        if (m_Num1[i][j] == m_Num1[i][k]) {
                            j--;
                        }
                    }
                }
                // Random offset of up to 2 units either way, negated about half the time.
                m_posX[i][j] = Random.Range(0f, 2f);
                if(Random.Range(0, 10) < 5) {
                    m_posX[i][j] = -m_posX[i][j];
                }
            }
        }
        m_currentTestIsCorrect = true;

        // Swaps the scene's background sprite for the one in the loaded prefab.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }
    
    /// <summary>
    /// Builds one round from m_currentTest: sorts the fractions, creates and colors four bars with
    /// hidden bodies and a fraction button, places the markers, and resets the round state.
    /// </summary>
    protected override void BuildSectionUI() {

        m_parent = new GameObject("Parend");

        for (int i = 0; i < 4; i++) {
            // Copies so that sorting leaves the per-round data and the row order in m_Num and
            // m_Num1 unchanged.
            m_recordNum.Add(m_Num[m_currentTest][i]);
            m_recordNum1.Add(m_Num1[m_currentTest][i]);
        }
        // Exchange sort by value; numerator and denominator are swapped together. For example,
        // 3/10, 7/10, 1/10, 5/10 sorts to 1/10, 3/10, 5/10, 7/10.
        for (int i = 0; i < m_recordNum.Count; i++) {
            
            for (int j = i + 1; j < m_recordNum.Count; j++) {
                if ((float)m_recordNum1[i] / (float)m_recordNum[i] > (float)m_recordNum1[j] / (float)m_recordNum[j]) {
                    int temp;
                    temp = m_recordNum[j];
                    m_recordNum[j] = m_recordNum[i];
                    m_recordNum[i] = temp;

                    temp = m_recordNum1[j];
                    m_recordNum1[j] = m_recordNum1[i];
                    m_recordNum1[i] = temp;
                }
            }
        }

        for (int i = 0; i < 4; i++) {
            m_Rect.Add(Instantiate(m_rectPrefab));

            float tempX = (float)m_Num1[m_currentTest][i];
            float tempY = (float)m_Num[m_currentTest][i];
            // Bar width is the fraction itself with a floor of 0.0855, so 1/10 gives 0.1 and a
            // hundredths value like 5/100 is raised to 0.0855.
            float scaleX = (tempX / tempY) < 0.0855f ? 0.0855f : (tempX / tempY);
            // When the largest sorted fraction has numerator 1, every width is divided by that
            // fraction's denominator.
            if (m_recordNum1[m_recordNum1.Count - 1] == 1) {
                scaleX /= m_recordNum[m_recordNum.Count - 1];
            }
            m_Rect[i].transform.Find("M").localScale=new Vector3(scaleX, 1, 1);
            for (int j = 0; j < m_recordNum.Count; j++) {
                if (m_Num[m_currentTest][i] == m_recordNum[j] && m_Num1[m_currentTest][i] == m_recordNum1[j]) {
                    // The bar's name becomes its rank in the sorted order, 0 for the smallest;
                    // MoveRectDown and the marker code parse this name.
                    m_Rect[i].name = j.ToString();
                }
            }
            // Rows sit at y 3.5, 2, 0.5 and -1, starting from x = -4 plus the random offset.
            m_Rect[i].transform.position = new Vector3(-4 + m_posX[m_currentTest][i], 3.5f - i * 1.5f, 0);
            m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().color = m_color1[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("R").GetComponent<SpriteRenderer>().color = m_color3[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("MP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("LMUP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("RMUP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];

            // Scales MP so its width matches M's width minus MP's local x offset; R is then placed
            // past MP's right edge and RMUP at that edge.
            float MContainerScale = (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_Rect[i].transform.Find("MP").localPosition.x) / m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x;
            m_Rect[i].transform.Find("MP").localScale = new Vector3(MContainerScale, 1.02f, 1);
            m_Rect[i].transform.Find("R").transform.position = new Vector3(m_Rect[i].transform.Find("MP").position.x + m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x + m_Rect[i].transform.Find("R").GetComponent<Renderer>().bounds.size.x, m_Rect[i].transform.Find("R").transform.position.y, 0);
            m_Rect[i].transform.Find("RMUP").transform.position = new Vector3(m_Rect[i].transform.Find("MP").position.x + m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x, m_Rect[i].transform.Find("RMUP").transform.position.y, 0);

            GameObject button = Instantiate(m_RectButtonPrefab);
            // Places the button at M's position plus half its size, which is M's center if M's
            // pivot is its lower-left corner.
            button.transform.position = new Vector3(m_Rect[i].transform.Find("M").position.x + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, m_Rect[i].transform.Find("M").position.y + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2, 0);
            button.name = "button";
            button.transform.Find("text").GetComponent<TextMesh>().text = "=";

            // text2 is the denominator and text1 the numerator; Lv4Rect parses both back as
            // integers.
            button.transform.Find("text").Find("text2").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
            button.transform.Find("text").Find("text1").GetComponent<TextMesh>().text = IntToString(m_Num1[m_currentTest][i]);

            // Only the right cap stays visible until the bar is split in Lv4Rect.
            m_Rect[i].transform.Find("M").gameObject.SetActive(false);
            m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
            m_Rect[i].transform.Find("R").gameObject.SetActive(false);
            m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
            m_Rect[i].transform.Find("LMUP").gameObject.SetActive(false);

            // Parenting RMUP under MP lets it move and scale with MP; Lv4Rect moves it back onto
            // the clone root.
            m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));
            button.transform.SetParent(m_Rect[i].transform);
            // OnMouseAction with a trigger collider makes the button clickable; MouseDown removes
            // both so each bar is clicked once.
            button.AddComponent<OnMouseAction>();
            button.AddComponent<BoxCollider2D>().isTrigger = true;
            if (m_currentLevel == 0) {
                // Decimal label: 7 at level 0 gives "0.7".
                button.transform.Find("num").GetComponent<TextMesh>().text = "0." + IntToString(m_Num1[m_currentTest][i]);
            }
            else {
                // 45 gives "0.45"; a value below 10, such as 5, would give "0.05".
                button.transform.Find("num").GetComponent<TextMesh>().text = (m_Num1[m_currentTest][i] < 10 ? "0.0" : "0.") + IntToString(m_Num1[m_currentTest][i]);
            }
            m_Rect[i].transform.SetParent(m_parent.transform);
        }

        m_MoveRect = string.Empty;

        m_clickNum = 0;
        
        // The marker object is created once and survives NewTest, which only destroys m_parent.
        if (m_greedRect == null) {
            m_greedRect = Instantiate(m_greedRectPrefab);
        }
        List<GameObject> m_Lv1ComparedObject = new List<GameObject>();
        m_Lv1ComparedObject.Add(m_greedRect.transform.Find("0").gameObject);
        m_Lv1ComparedObject.Add(m_greedRect.transform.Find("1").gameObject);
        m_Lv1ComparedObject.Add(m_greedRect.transform.Find("2").gameObject);
        m_Lv1ComparedObject.Add(m_greedRect.transform.Find("3").gameObject);
        // Markers are measured from x = -3.85, the left edge where bars are stacked. Marker "3" is
        // reset first, then overwritten by the rank-0 bar's width in the loop below.
        m_Lv1ComparedObject[3].transform.position = new Vector3(-3.85f, m_Lv1ComparedObject[3].transform.position.y, 0);

        // Marker "0" goes at the right end of rank 3, "1" at rank 2, "2" at rank 1, and "3" at
        // rank 0, once each bar sits at x = -3.85.
        for (int i = 0; i < m_Rect.Count; i++) {
            if (m_Rect[i].name == "3") {
                m_greedRect.transform.Find("0").position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x, m_greedRect.transform.Find("0").position.y, 0);
            }
            if (m_Rect[i].name == "0") {
                m_Lv1ComparedObject[3].transform.position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x, m_Lv1ComparedObject[3].transform.position.y, 0);
            }
            if (m_Rect[i].name == "1") {
                m_Lv1ComparedObject[2].transform.position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x, m_Lv1ComparedObject[2].transform.position.y, 0);
            }
            if (m_Rect[i].name == "2") {
                m_Lv1ComparedObject[1].transform.position = new Vector3(-3.85f + m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x, m_Lv1ComparedObject[1].transform.position.y, 0);
            }
        }

        m_currentTestIsCorrect = true;
        // Shrinks the player and draws it above the bars, which use sorting orders up to 10.
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-7f, -1.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        // Redo is handled before the status-bar check below, so it fires even though it returns
        // afterwards.
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }

        // Other status bar elements are handled only by the base class.
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet) {
            // On tablets, a press only highlights a button; releasing while it is still
            // highlighted counts as the click, and dragging off cancels it.
            if (sender != p_iOSConfirmButton) {
                // A new press moves the highlight, so only one button is ever pending.
                if (eventString == "down") {
                    if (m_iosClickObj) {
                        MouseExit(m_iosClickObj);
                    }
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }
                // Leaving the pending button cancels it.
                if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                // The release does not need to be on the same object; the pending button gets the
                // click.
                if (eventString == "up" && m_iosClickObj) {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        } else {
            if (eventString == "enter") {
                MouseEnter(sender);
            }
            if (eventString == "exit") {
                MouseExit(sender);
            }
            if (eventString == "down") {
                MouseDown(sender);
            }
        }
    }

    void MouseDown(GameObject sender) {
        m_clickNum++;
        // Removing the input components stops this button from being counted again this round.
        Destroy(sender.GetComponent<OnMouseAction>());
        Destroy(sender.GetComponent<BoxCollider2D>());
        sender.transform.Find("enter").gameObject.SetActive(false);
        // The button takes its bar's main color, and its Y badge shows the click order.
        sender.GetComponent<SpriteRenderer>().color = sender.transform.parent.Find("M").GetComponent<SpriteRenderer>().color;
        sender.transform.Find("Y").Find("text").GetComponent<TextMesh>().text = m_clickNum.ToString();
        sender.transform.Find("Y").gameObject.SetActive(true);
        // Level 2 collects all four choices before any animation; other levels animate and judge
        // each click right away.
        if (m_currentLevel == 2) {
            m_clickRectArray.Add(sender.transform.parent.gameObject);

            // Input stays locked for the whole level-2 queue; MoveRectDown drives it from bar to
            // bar.
            if (m_clickNum == 4) {
                m_duringAnimation = true;
                Click(m_clickRectArray[0]);
            }
        }
        else {
            // Input is unlocked again in MoveRectDown for levels other than 2.
            m_duringAnimation = true;
            Click(sender.transform.parent.gameObject);
        }
    }

    void MouseEnter(GameObject sender) {
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    void MouseExit(GameObject sender) {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    protected override void NewTest() {
        // Destroying the parent removes every bar and the buttons under it; the lists are cleared
        // so no destroyed objects stay referenced.
        Destroy(m_parent);
        m_Rect.Clear();
        m_recordNum.Clear();
        m_recordNum1.Clear();
        m_error.Clear();
        m_clickRectArray.Clear();
        BuildSectionUI();
        // Unlocked last, after the new bars exist.
        m_duringAnimation = false;
    }
    
    void RedoCurrentTest() {
        if (ResourceManager.Instance.isTablet) {
            // Resets the tablet confirm button before the round is rebuilt.
            ChangeiOSConfirmButton(false);
        }        
        // Redo marks the round as failed after rebuilding it (BuildSectionUI resets the flag).
        // NewTest does not advance m_currentTest.
        NewTest();
        m_currentTestIsCorrect = false;
    }
    
    /// <summary>
    /// Moves the beacon before the base failure handling runs.
    /// </summary>
    void UpdatePlayerOnFailure() {
        p_beaconMiddle.transform.position = new Vector3(-3.35f, 0, 0);
        base.UpdatePlayerOnFailure();
    }
    
    /// <summary>
    /// Ends a round: a correct round advances m_currentTest and reports progress; a wrong one
    /// reports failure without advancing.
    /// </summary>
    void Finish() {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            // Progress is rounds passed over seven, so after the first correct round it is 1/7,
            // about 0.143.
            float currentSectionPosition = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(currentSectionPosition);
        }
        else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    void Click(GameObject sender) {
        // Y's own sprite is hidden but its child text remains; moving Y under G makes it scale
        // along with G.
        sender.transform.Find("button").Find("Y").GetComponent<SpriteRenderer>().enabled = false;
        sender.transform.Find("button").Find("G").gameObject.SetActive(true);
        sender.transform.Find("button").Find("Y").SetParent(sender.transform.Find("button").Find("G"));
        // Grows G to full size over 0.5 s, then calls Lv4ScaleG with this bar.
        iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5, "oncomplete", "Lv4ScaleG", "onCompleteTarget", gameObject, "oncompleteparams", sender));
    }
    void Lv4ScaleG(GameObject sender) {
        // The button rises 1.5 while the bar drops 1, and G shrinks away with the Y badge inside
        // it.
        iTween.MoveBy(sender.transform.Find("button").gameObject, iTween.Hash("y", 1.5f, "easeType", "linear", "time", 0.5));
        iTween.MoveBy(sender, iTween.Hash("y", -1f, "easeType", "linear", "time", 0.5));
        iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject, iTween.Hash("x", 0f, "y", 0f, "easeType", "linear", "time", 0.5));
        // A ScaleTo on this object with only a time acts as a 0.55 s timer before Lv4Rect.
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.55, "oncomplete", "Lv4Rect", "onCompleteTarget", gameObject, "oncompleteparams", sender));
    }
    /// <summary>
    /// Coroutine that splits a bar into unit pieces: guide lines from the denominator show all the
    /// pieces, then lines from the numerator leave only that many. It then restores the full bar
    /// and hands it to MoveRect.
    /// </summary>
    IEnumerator Lv4Rect(GameObject sender) {
        sender.transform.Find("button").Find("text").gameObject.SetActive(true);
        List<GameObject> TempList = new List<GameObject>();
        GameObject text = sender.transform.Find("button").Find("text").gameObject;
        m_LineEnd = new List<GameObject>();
        m_linePos = sender.transform.Find("button").gameObject;

        int TempInt = 0;

        int A = 1;
        int B = 1;
        // The "1" case uses a single piece and skips parsing and the denominator pulse.
        if (text.GetComponent<TextMesh>().text == "1") {
            TempInt = 1;
        }
        else {
            A = int.Parse(text.transform.Find("text1").GetComponent<TextMesh>().text);
            B = int.Parse(text.transform.Find("text2").GetComponent<TextMesh>().text);
            // TempInt is the larger of numerator and denominator, which is the piece count.
            TempInt = A > B ? A : B;

            iTween.ScaleTo(text.transform.Find("text2").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(text.transform.Find("text2").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.55f);
        }
        for (int i = 0; i < TempInt; i++) {
            // Each clone copies the bar in its current state; the button is destroyed so only the
            // colored parts remain.
            TempList.Add(Instantiate(sender));
            Destroy(TempList[i].transform.Find("button").gameObject);
            TempList[i].transform.Find("MP").Find("RMUP").SetParent(TempList[i].transform);
            
            // Scaling the whole clone by 1/TempInt while M goes back to scale 1 makes each piece
            // one unit wide: with 10 pieces, each is a tenth of the full width.
            float ScaleX = 1.0f / TempInt;
            TempList[i].transform.localScale = new Vector3(ScaleX, 1, 1);
            // MP, R and RMUP are re-fitted to the reset M the same way BuildSectionUI fits them.
            TempList[i].transform.Find("M").localScale = new Vector3(1f, 1f, 1);
            TempList[i].transform.Find("MP").localScale = new Vector3(1, 1.02f, 1);
            TempList[i].transform.Find("R").transform.position = new Vector3(TempList[i].transform.Find("MP").position.x + TempList[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x + TempList[i].transform.Find("R").GetComponent<Renderer>().bounds.size.x, TempList[i].transform.Find("R").transform.position.y, 0);
            TempList[i].transform.Find("RMUP").transform.position = new Vector3(TempList[i].transform.Find("MP").position.x + TempList[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x, TempList[i].transform.Find("RMUP").transform.position.y, 0);
            
            SpriteRenderer RPart;
            RPart = TempList[i].transform.Find("R").GetComponent<SpriteRenderer>();
            // Drawn one step behind so the neighboring piece covers it.
            RPart.sortingOrder -= 1;
            
            // Pieces are laid edge to edge from the bar's x: piece i starts i piece widths to the
            // right.
            TempList[i].transform.position = new Vector3(sender.transform.position.x
                                                   + i * TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,
                                                   sender.transform.position.y, 0);
            TempList[i].transform.Find("M").gameObject.SetActive(true);
            TempList[i].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = 10;
            TempList[i].transform.Find("MP").gameObject.SetActive(true);
            TempList[i].transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder = 10;
            TempList[i].transform.Find("R").gameObject.SetActive(true);
            TempList[i].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = 10;
            TempList[i].transform.Find("LMUP").gameObject.SetActive(true);
            TempList[i].transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder = 10;
            // Pieces stay hidden until their guide line arrives.
            TempList[i].SetActive(false);
            // One line end per denominator unit, starting 0.2 below text2 and moving to the center
            // of its piece over 0.5 s.
            if (i < B) {
                m_LineEnd.Add(new GameObject("line"));
                m_LineEnd[i].transform.position = new Vector3(sender.transform.Find("button").Find("text").Find("text2").position.x, sender.transform.Find("button").Find("text").Find("text2").position.y - 0.2f, 0);
                iTween.MoveTo(m_LineEnd[i], iTween.Hash("x", TempList[i].transform.position.x + TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", TempList[i].transform.position.y + TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5));
            }
        }

        // Line origin is the denominator text; Update offsets it 0.2 down to match the line ends'
        // start.
        m_linePos = sender.transform.Find("button").Find("text").Find("text2").gameObject;
        // Lines are drawn for 0.55 s, slightly longer than the 0.5 s moves, so they reach the
        // pieces.
        m_isDrawLine = true;
        yield return new WaitForSeconds(0.55f);
        m_isDrawLine = false;

        // Reveals the first B pieces, which is all of them when the numerator is smaller.
        for (int i = 0; i < B; i++) {
            TempList[i].SetActive(true);
            Destroy(m_LineEnd[i]);
        }
        m_LineEnd.Clear();

        yield return new WaitForSeconds(0.5f);
        // The last lines drawn by Update stay on screen until destroyed here.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        if (text.GetComponent<TextMesh>().text == "1") {
            TempInt = 1;
        }
        else {
            // The denominator is grayed, then the same pulse and line sequence runs from the
            // numerator to the first A pieces.
            text.transform.Find("text2").GetComponent<TextMesh>().color = Color.gray;
            iTween.ScaleTo(text.transform.Find("text1").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(text.transform.Find("text1").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.55f);
            // Line ends reuse indices 0 to A-1 after the list was cleared.
            for (int i = 0; i < A; i++) {
                m_LineEnd.Add(new GameObject("line"));
                m_LineEnd[i].transform.position = new Vector3(sender.transform.Find("button").Find("text").Find("text1").position.x, sender.transform.Find("button").Find("text").Find("text1").position.y - 0.2f, 0);
                iTween.MoveTo(m_LineEnd[i], iTween.Hash("x", TempList[i].transform.position.x + TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", TempList[i].transform.position.y + TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5));
            }
            m_linePos = sender.transform.Find("button").Find("text").Find("text1").gameObject;
            m_isDrawLine = true;
            yield return new WaitForSeconds(0.55f);
            m_isDrawLine = false;

            for (int i = 0; i < A; i++) {
                TempList[i].SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);

            // Hides every piece past the numerator count, leaving, for example, 3 of 10 pieces
            // visible for 3/10.
            for (int i = 0; i < TempList.Count; i++) {
                if (i >= A) {
                    TempList[i].SetActive(false);
                }
            }
            for (int i = 0; i < m_LineEnd.Count; i++) {
                Destroy(m_LineEnd[i]);
            }
            m_LineEnd.Clear();
            VectorLine.Destroy(ListLines);
            ListLines.Clear();
        }

        // The full bar replaces the pieces; its width already equals numerator times piece width.
        sender.transform.Find("M").gameObject.SetActive(true);
        sender.transform.Find("MP").gameObject.SetActive(true);
        sender.transform.Find("R").gameObject.SetActive(true);
        sender.transform.Find("LMUP").gameObject.SetActive(true);
        sender.transform.Find("button").gameObject.SetActive(false);
        for (int i = 0; i < TempList.Count; i++) {
            Destroy(TempList[i]);
        }
        // Raised by one so the restored bar draws above its previous order.
        SpriteRenderer M, MP, R, MP_RMUP, LMUP;
        M = sender.transform.Find("M").GetComponent<SpriteRenderer>();
        M.sortingOrder += 1;
        MP = sender.transform.Find("MP").GetComponent<SpriteRenderer>();
        MP.sortingOrder += 1;
        R = sender.transform.Find("R").GetComponent<SpriteRenderer>();
        R.sortingOrder += 1;
        MP_RMUP = sender.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>();
        MP_RMUP.sortingOrder += 1;
        LMUP = sender.transform.Find("LMUP").GetComponent<SpriteRenderer>();
        LMUP.sortingOrder += 1;

        // MoveTo with only a time serves as a 0.55 s delay before MoveRect.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.55f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject, "oncompleteparams", sender));
    }
    void MoveRect(GameObject T) {
        // With s = m_MoveRect, the test value is -1.86 - (2 - s) * 0.54, which is above -1.1 only
        // when s is 4 or more (s = 3 gives -1.32, s = 4 gives -0.78). In that case the bar skips
        // the staging point.
        if (m_MoveRect != string.Empty && -1.86f - (3 - (int.Parse(m_MoveRect) + 1)) * 0.54f > -1.1f) {
            MoveRectDown(T);
        }
        else {
            // Moves the bar to the staging point (-3.85, -1.1) over 0.5 s, then MoveRectDown.
            iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -1.1f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveRectDown", "onCompleteTarget", gameObject, "oncompleteparams", T));
        }
    }
    /// <summary>
    /// Drops a bar into the bottom stack and judges it. A correct bar's rank is one more than the
    /// last filled slot (rank 0 first); any other rank marks the round wrong. It then chooses the
    /// next step: the next queued bar, Finish, ToFInish, or waiting for input.
    /// </summary>
    void MoveRectDown(GameObject T) {
        // Levels other than 2 accept the next click while this bar is still landing.
        if (m_currentLevel != 2) {
            m_duringAnimation = false;
        }
        // Correct means the first bar is rank 0 and each later bar is exactly one rank above the
        // last filled slot.
        if ((m_MoveRect == string.Empty && T.name != "0") || (m_MoveRect != string.Empty && int.Parse(T.name) - int.Parse(m_MoveRect) != 1)) {
            m_currentTestIsCorrect = false;
        }
        // A rank above the last slot lands in its own slot, even when it skips a slot.
        if (m_MoveRect == string.Empty || int.Parse(T.name) > int.Parse(m_MoveRect)) {
            int tempInt = int.Parse(T.name);
            tempInt++;
            SpriteRenderer M, MP, R, MP_RMUP, LMUP;
            M = T.transform.Find("M").GetComponent<SpriteRenderer>();
            // Sorting order is (rank + 1) * 2, so a higher rank draws above a lower one: 2, 4, 6
            // and 8.
            M.sortingOrder = tempInt * 2;
            MP = T.transform.Find("MP").GetComponent<SpriteRenderer>();
            MP.sortingOrder = tempInt * 2;
            R = T.transform.Find("R").GetComponent<SpriteRenderer>();
            R.sortingOrder = tempInt * 2;
            MP_RMUP = T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>();
            MP_RMUP.sortingOrder = tempInt * 2;
            LMUP = T.transform.Find("LMUP").GetComponent<SpriteRenderer>();
            LMUP.sortingOrder = tempInt * 2;

            // The four branches share one formula, y = -2.97 - (3 - rank) * 0.54: rank 0 goes to
            // -4.59 and rank 3 to -2.97.
            if (T.name == "0") {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - (3 - 0) * 0.54f, "easeType", "linear", "time", 0.5));
            }
            if (T.name == "1") {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - (3 - 1) * 0.54f, "easeType", "linear", "time", 0.5));
            }
            if (T.name == "2") {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - (3 - 2) * 0.54f, "easeType", "linear", "time", 0.5));
            }
            if (T.name == "3") {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - (3 - 3) * 0.54f, "easeType", "linear", "time", 0.5));
            }
            m_MoveRect = T.name;
        }
        else {
            // A rank at or below the last slot goes into the next free slot instead. For example,
            // if the last slot is 1 and a rank-0 bar arrives, it goes to slot 2 at y = -3.51 with
            // sorting order 6.
            m_currentTestIsCorrect = false;
            // m_MoveRect * 2 + 4 equals (new slot + 1) * 2, the same order a correct bar in that
            // slot gets.
            T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7 - 3;
            T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7 - 3;
            T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7 - 3;
            T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7 - 3;
            T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder = int.Parse(m_MoveRect) * 2 + 7 - 3;
            // This placement can push m_MoveRect to 4, the case MoveRect tests for.
            iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - (3 - (int.Parse(m_MoveRect) + 1)) * 0.54f, "easeType", "linear", "time", 0.5));
            m_MoveRect = (int.Parse(m_MoveRect) + 1).ToString();
        }

        // Once the flag is false it stays false for the rest of the round, so every later bar
        // takes the error branch.
        if (m_currentTestIsCorrect) {
            if (m_currentLevel == 2) {
                
                // Dequeues this bar; the next one starts after a 0.5 s delay, or Finish runs when
                // the queue is empty.
                m_clickRectArray.Remove(m_clickRectArray[0]);
                if (m_clickRectArray.Count > 0) {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams", m_clickRectArray[0]));
                }
                else {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
            }
            else {
                // Other levels finish after the fourth click; otherwise they wait for the next
                // click, which was unlocked above.
                if (m_clickNum == 4) {
                    m_duringAnimation = true;
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
            }
        }
        else {
            // Swapping ranks 1 and 3 picks, for a bar of rank r, the marker at the right end of
            // rank r-1, with rank 0 wrapping to rank 3.
            int tempInt = int.Parse(T.name);
            if (tempInt == 3) {
                tempInt = 1;
            }
            else if (tempInt == 1) {
                tempInt = 3;
            }
            m_error.Add(T);
            // The special ending applies only when the marker is more than half the bar's width
            // from the bar's x and lies left of the bar's right end.
            if (Mathf.Abs(m_greedRect.transform.Find(tempInt.ToString()).transform.position.x - T.transform.position.x) > T.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2) {
                if (T.transform.position.x + T.transform.Find("M").GetComponent<Renderer>().bounds.size.x > m_greedRect.transform.Find(tempInt.ToString()).transform.position.x) {
                    // It plays on the first error, or when the second error's rank exceeds the
                    // first's by more than 1. Otherwise the round waits for all four clicks.
                    if (m_error.Count < 2 || (m_error.Count > 1 && int.Parse(m_error[1].name) - int.Parse(m_error[0].name) > 1)) {
                        m_duringAnimation = true;
                        StartCoroutine(ToFInish(T, tempInt));
                    }
                    else {
                        // A bar that meets the marker test returns here and never reaches the
                        // level-2 dequeue below.
                        if (m_clickNum == 4) {
                            m_duringAnimation = true;
                            iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                        }
                    }
                    return;
                }
            }
            // Errors that fail the marker test continue like correct placements.
            if (m_currentLevel == 2) {
                
                m_clickRectArray.Remove(m_clickRectArray[0]);
                if (m_clickRectArray.Count > 0) {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams", m_clickRectArray[0]));
                }
                else {
                    m_duringAnimation = true;
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
            }
            else {
                if (m_clickNum == 4) {
                    m_duringAnimation = true;
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
                else {
                    // The next click is allowed.
                    m_duringAnimation = false;
                }
            }
        }
    }
    /// <summary>
    /// Waits 0.51 s so the 0.5 s slot move ends first, then sinks the bar 0.54 and rotates it
    /// toward its marker before calling Finish.
    /// </summary>
    IEnumerator ToFInish(GameObject T, int temp) {
        yield return new WaitForSeconds(0.51f);
        // Angle of the vector from the marker to a point 0.54 below the bar, in degrees from
        // Atan2; the rotation adds 180 to it.
        Vector3 v3 = new Vector3(T.transform.position.x, T.transform.position.y - 0.54f, 0) - m_greedRect.transform.Find(temp.ToString()).position;
        v3.Normalize();
        float rotZ = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
        iTween.MoveTo(T, iTween.Hash("y", T.transform.position.y - 0.54f, "easeType", "linear", "time", 0.5));
        iTween.RotateTo(T, iTween.Hash("z", 180f + rotZ + 1.08f, "easeType", "linear", "time", 0.5));
        // Finish runs 0.5 s later, when the sink and turn end.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));        
    }
    /// <summary>
    /// Inserts a thousands comma: 1234 gives "1,234" and 12345 gives "12,345"; values below 1000
    /// are unchanged.
    /// </summary>
    string IntToString(int T) {
        if (T >= 1000) {
            // The three digits after the comma are written one by one, so zeros are kept: 1005
            // gives "1,005".
            return (T / 1000).ToString() + "," + (T % 1000 / 100).ToString() + (T % 100 / 10).ToString() + (T % 10).ToString();
        }
        return T.ToString();
    }
    void drawBundleLines(List<GameObject> t1, GameObject t2) {
        // Each call replaces the previous frame's lines, so only the current set exists.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < t1.Count; i++) {
            // Each line runs from 0.2 below t2 to one line end, in blue, 0.025 wide.
            linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.2f);
            linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // When an object named VectorCanvas exists, it is switched to world space at sorting order
        // 14, above the pieces at 10.
        if (GameObject.Find("VectorCanvas")) {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 14;
        }
    }
}
