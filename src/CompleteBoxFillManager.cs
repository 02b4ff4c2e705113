/*
 * Runs a box-counting exercise of seven rounds. Each round rolls a grid of columns by rows plus
 * some extra boxes, stacks all the boxes at the top, and asks the player to make room for exactly
 * that many. Start loads and re-fonts the prefabs, rolls every round's numbers, then builds the
 * first round's scene under one "Parent" object. MouseActions routes input by device to
 * MouseEnter, MouseExit and MouseDown; MouseDown fixes the answer and starts the FoundRect and
 * MoveRect animations. MoveRect pairs boxes with slots, gathers mismatches into m_errors, and ends
 * through PlayerGo or MoveErrorRect in Finish, which scores the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class CompleteBoxFillManager : SectionManager {
    /// <summary>
    /// Column count per round, 3 to 6, because integer Random.Range excludes its upper bound. It
    /// sets the row width of every layout and is the column key used when grouping error boxes.
    /// </summary>
    private int[] m_Num;
    /// <summary>
    /// Row count per round, 2 to 5.
    /// </summary>
    private int[] m_Num1;
    /// <summary>
    /// Extra boxes per round beyond the grid, from 1 up to one less than the smaller of 7 and the
    /// grid size.
    /// </summary>
    private int[] m_Num2;
    /// <summary>
    /// Only ever set to 0 here, yet still subtracted in the total check.
    /// </summary>
    private int[] m_Num3;
    /// <summary>
    /// One box width plus 0.01. Neighbours are placed m_rectSize - 0.02 apart, so a width of 1.00
    /// gives a spacing of 0.99 and a slight overlap.
    /// </summary>
    private float m_rectSize;

    private GameObject m_parent;
    private GameObject m_tip;
    /// <summary>
    /// The stack of boxes to place. Its members are named by their index in the stack.
    /// </summary>
    private List<GameObject> m_rect = new List<GameObject>();
    /// <summary>
    /// The grid's target cells, bottom of the screen.
    /// </summary>
    private List<GameObject> m_rectDown = new List<GameObject>();
    /// <summary>
    /// Selectable slots to the right of the grid (levels 0 and 1 only); after a pick it holds just
    /// the kept slots.
    /// </summary>
    private List<GameObject> m_testRect = new List<GameObject>();
    /// <summary>
    /// Slots or boxes left unmatched by MoveRect, reduced to one root object per column.
    /// </summary>
    private List<GameObject> m_errors = new List<GameObject>();
    private GameObject m_lineLeft;
    private GameObject m_lineDown;
    private GameObject m_lineLeftUp;
    private GameObject m_lineDownUp;
    /// <summary>
    /// The "ErrorRect" holder, created only when box and slot counts differ; NewTest destroys it.
    /// </summary>
    private GameObject m_error;
    private GameObject m_lable;
    private GameObject m_inputButton;
    private GameObject m_Button;
    private GameObject m_BK;
    private GameObject m_BK_Up;

    private GameObject m_BKsPrefab;
    private GameObject m_rectPrefab;
    private GameObject m_tipPrefab;
    private GameObject m_lineLeftPrefab;
    private GameObject m_lineDownPrefab;
    private GameObject m_lablePrifab;
    private GameObject m_inputButtonPrefab;

    private int m_maxTest = 7;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set once an answer is committed or confirmed on a tablet. MouseActions drops every event
    /// while it is set, and NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// 0 shows the stack and asks for a slot pick; 1 hides the stack and shows its total; 2 and
    /// above hide it and use a two-digit keypad.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Lines from the label to each box. drawBundleLines replaces them, and FoundRect removes them.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    /// <summary>
    /// Endpoint buffer that is overwritten for every line drawBundleLines creates.
    /// </summary>
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };

    /// <summary>
    /// On tablets, the object hovered or pressed but not yet committed.
    /// </summary>
    private GameObject m_iosClickObj;

    /// <summary>
    /// The order matters. LoadAssetBundle fills the prefabs that InitGameVariables measures and
    /// instantiates, and InitGameVariables fills the arrays that BuildSectionUI indexes with
    /// m_currentTest.
    /// </summary>
    private void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update() {
    }

    /// <summary>
    /// Every TextMesh in the loaded prefabs gets the default Chinese font together with that font's
    /// material, since a TextMesh draws glyphs from its font material's texture. The changes are
    /// made on the prefab objects, so each later Instantiate inherits them.
    /// </summary>
    protected override void LoadAssetBundle() {
        Font defaultFont = ResourceManager.Instance.defaultChineseFont;
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section3_BK");
        m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section3_BK_0");
        m_BKsPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_BKs");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect");
        m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_tip");
        m_tipPrefab.transform.Find("num").GetComponent<TextMesh>().font = defaultFont;
        m_tipPrefab.transform.Find("num").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_lineLeftPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_lineLeft");
        m_lineLeftPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_lineLeftPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_lineDownPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_lineDown");
        m_lineDownPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_lineDownPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_lablePrifab = p_assetBundle.LoadAsset<GameObject>("Lable");
        m_lablePrifab.GetComponent<TextMesh>().font = defaultFont;
        m_lablePrifab.GetComponent<MeshRenderer>().material = defaultFont.material;
        m_inputButtonPrefab = p_assetBundle.LoadAsset<GameObject>("InputLine");
        m_inputButtonPrefab.transform.Find("one").Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_inputButtonPrefab.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_inputButtonPrefab.transform.Find("ten").Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_inputButtonPrefab.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_inputButtonPrefab.transform.Find("inputButton").Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_inputButtonPrefab.transform.Find("inputButton").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
        // The keypad's digit keys are named "0" to "9", the same text MouseDown parses from a
        // sender's name.
        for (int i = 0; i < 10; i++) {
            m_inputButtonPrefab.transform.Find("inputButton").Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = defaultFont;
            m_inputButtonPrefab.transform.Find("inputButton").Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
        }
    }

    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new int[m_maxTest];
        m_Num1 = new int[m_maxTest];
        m_Num2 = new int[m_maxTest];
        m_Num3 = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++) {
            m_Num[i] = Random.Range(3, 7);   
            m_Num1[i] = Random.Range(2, 6);
            // When the grid has 7 or more cells, the extras range from 1 to 6; a 3 by 2 grid caps
            // them at 5.
            m_Num2[i] = Random.Range(1, m_Num[i] * m_Num1[i] > 7 ? 7 : m_Num[i] * m_Num1[i]);
            m_Num3[i] = 0;
            // Decrementing i re-rolls this round until the total is at most 30. For example, 6 by
            // 5 plus any extra gives at least 31 and is rolled again, while 6 by 4 plus 6 gives
            // exactly 30 and is kept.
            if (m_Num[i]  * m_Num1[i] + m_Num2[i] - m_Num3[i] > 30) {
                i--;
            }
        }

        // Measured once from the prefab's "rect" child, so every layout below shares one box size.
        m_rectSize = m_rectPrefab.transform.Find("rect").GetComponent<Renderer>().bounds.size.x + 0.01f;
        m_currentTestIsCorrect = true;
        // The scene's Background sprite is swapped for this section's. The two backdrop instances
        // are not parented to m_parent, so NewTest leaves them in place.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

        var temp = Instantiate(m_BK_Up);
        temp.transform.position = new Vector3(0f, 5.6f, 0f);
        temp = Instantiate(m_BKsPrefab);
    }

    /// <summary>
    /// Builds the round given by m_currentTest: the orange grid at the bottom, dimension lines
    /// labelled with the column and row counts, the test slots, the stack at the top, and a
    /// level-dependent label or keypad. All of it except the level-2 label and the keypad goes
    /// under m_parent, so NewTest can drop the round by destroying one object.
    /// </summary>
    protected override void BuildSectionUI() {
        m_parent = new GameObject("Parent");
        for (int i = 0; i < m_Num[m_currentTest] * m_Num1[m_currentTest]; i++) {
            m_rectDown.Add(Instantiate(m_rectPrefab));
            m_rectDown[i].transform.SetParent(m_parent.transform);
            m_rectDown[i].name = i.ToString();
            // Cell i sits at column i % m_Num and row i / m_Num, with rows rising from y -4.5. For
            // example, with 4 columns cell 5 is column 1, row 1. Starting at -m_Num * m_rectSize /
            // 2 centres the grid horizontally.
            m_rectDown[i].transform.position = new Vector3(-m_Num[m_currentTest] * m_rectSize / 2 +
                (m_rectSize - 0.02f) * (i % m_Num[m_currentTest]), -4.5f + (m_rectSize - 0.02f) * (i / m_Num[m_currentTest]), 0);
            m_rectDown[i].transform.Find("orange").gameObject.SetActive(true);
            m_rectDown[i].transform.Find("rect").gameObject.SetActive(false); ;
        }
        m_lineDown = Instantiate(m_lineDownPrefab);
        // The bottom line runs from 0.4 left of cell 0 to 0.4 right of the last cell of the first
        // row, at index m_Num - 1, and sits 0.6 below that row.
        m_lineDown.transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.4f, m_rectDown[0].transform.position.y - 0.6f, 0);
        m_lineDown.transform.Find("R").transform.position = new Vector3(m_rectDown[m_Num[m_currentTest] - 1].transform.position.x + 0.4f,
            m_rectDown[0].transform.position.y - 0.6f, 0);
        // Stretch factor: the R end's local x minus 0.32, divided by the line's current world
        // width, applied as its local x scale.
        float value = (m_lineDown.transform.Find("R").localPosition.x - 0.32f) / m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
        m_lineDown.transform.Find("line").localScale = new Vector3(value, 1, 1);
        m_lineDown.transform.SetParent(m_parent.transform);
        m_lineDown.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();

        // Offsets the column-count text by half the stretched width from the line's position.
        m_lineDown.transform.Find("text").position = new Vector3(m_lineDown.transform.Find("line").position.x + m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2,
            m_lineDown.transform.Find("text").position.y, 0);

        m_lineLeft = Instantiate(m_lineLeftPrefab);
        // The left line sits 0.6 left of the grid and spans from 0.4 below the first row to 0.4
        // above the last cell's row.
        m_lineLeft.transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.6f, m_rectDown[0].transform.position.y - 0.4f, 0);
        m_lineLeft.transform.Find("R").transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.6f,
            m_rectDown[m_rectDown.Count - 1].transform.position.y + 0.4f, 0);
        // Divides the world vertical gap between the L and R ends, less 0.32, by the line's world
        // height, and applies the ratio to its local x scale.
        value = (m_lineLeft.transform.Find("R").position.y - m_lineLeft.transform.Find("L").position.y - 0.32f) / m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y;
        m_lineLeft.transform.Find("line").localScale = new Vector3(value, 1, 1);
        m_lineLeft.transform.SetParent(m_parent.transform);
        m_lineLeft.transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();

        // Moves the row-count text by half the line's height from the line's position, the
        // vertical twin of the bottom label.
        m_lineLeft.transform.Find("text").position = new Vector3(m_lineLeft.transform.Find("text").position.x,
            m_lineLeft.transform.Find("line").position.y + m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y / 2, 0);

        // The test boxes start one column right of the last grid cell and grow downward. Their
        // names are indices, so picking box k keeps k+1 boxes. Only levels 0 and 1 pick them:
        // higher levels type the grid's count, and boxes left unfilled would count as errors.
        for (int i = 0; i < m_Num[m_currentTest] * m_Num1[m_currentTest] && m_currentLevel < 2; i++) {
            m_testRect.Add(Instantiate(m_rectPrefab));
            m_testRect[m_testRect.Count - 1].transform.SetParent(m_parent.transform);
            m_testRect[m_testRect.Count - 1].name = i.ToString();
            m_testRect[m_testRect.Count - 1].transform.position = new Vector3(m_rectDown[m_rectDown.Count - 1].transform.position.x + ((i % m_Num[m_currentTest]) + 1) * (m_rectSize - 0.02f),
                m_rectDown[m_rectDown.Count - 1].transform.position.y - (m_rectSize - 0.02f) * (i / m_Num[m_currentTest]), 0f);
            // Gray marks an empty slot. The orange child's sortingOrder is raised so the hover
            // highlight draws over the gray.
            m_testRect[m_testRect.Count - 1].transform.Find("gray").gameObject.SetActive(true);
            m_testRect[m_testRect.Count - 1].transform.Find("rect").gameObject.SetActive(false);
            var sr = m_testRect[m_testRect.Count - 1].transform.Find("orange").GetComponent<SpriteRenderer>();
            sr.sortingOrder++;
            // The slot gets a BoxCollider2D one box wide and an OnMouseAction component; MouseDown
            // removes both to lock the choice.
            m_testRect[m_testRect.Count - 1].AddComponent<BoxCollider2D>().size = new Vector2(m_rectSize, m_rectSize);
            m_testRect[m_testRect.Count - 1].AddComponent<OnMouseAction>();
        }

        // Total boxes in the stack, for example 4 by 3 plus 5 gives 17.
        int n = m_Num[m_currentTest] * m_Num1[m_currentTest] + m_Num2[m_currentTest];
        for (int i = 0; i < n; i++) {
            m_rect.Add(Instantiate(m_rectPrefab));
            m_rect[i].transform.SetParent(m_parent.transform);
            m_rect[i].name = i.ToString();
            // The stack is laid out m_Num per row downward from y 3.5, so a box's index % m_Num is
            // its column in the stack, as it is in the grid and test slots.
            m_rect[i].transform.position = new Vector3(-m_Num[m_currentTest] * m_rectSize / 2 +
                (m_rectSize - 0.02f) * (i % m_Num[m_currentTest]), 3.5f - m_rectSize * (i / m_Num[m_currentTest]), 0);
            m_rect[i].transform.Find("enter").gameObject.SetActive(true);
            // Above level 0 the stack starts hidden; FoundRect reveals it.
            if (m_currentLevel > 0) {
                m_rect[i].SetActive(false);
            }
        }

        // Level 1 shows the stack's total at y 2.2. FoundRect later slides this label down and
        // destroys it.
        if (m_currentLevel == 1) {
            m_lable = Instantiate(m_lablePrifab);
            m_lable.transform.position = new Vector3(0, 2.2f, 0);
            m_lable.GetComponent<TextMesh>().text = n.ToString();
            m_lable.transform.SetParent(m_parent.transform);
        }

        // Levels 2 and up get an empty label with the keypad at the same spot. m_Button is the
        // selector that MouseDown moves between the tens and ones fields.
        if (m_currentLevel > 1) {
            m_lable = Instantiate(m_lablePrifab);
            m_lable.transform.position = new Vector3(0, 2.2f, 0);
            m_lable.GetComponent<TextMesh>().text = string.Empty;
            m_inputButton = Instantiate(m_inputButtonPrefab);
            m_inputButton.transform.position = m_lable.transform.position;
            m_Button = m_inputButton.transform.Find("inputButton").gameObject;
        }

        // Reset on every build, including a redo; MoveRect later decides it from m_errors.
        m_currentTestIsCorrect = true;

        // The player sprite is shrunk, parked at the lower left and drawn above the boxes at
        // sorting order 100.
        p_player.transform.localScale = new Vector3(0.6f, 0.6f);
        p_player.transform.position = new Vector3(-9, -5, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Events are dropped during animation. The base class then sees each event first, and
    /// p_blocked stops the rest. Status-bar children never reach the exercise handlers below.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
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

        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet) {
            if (sender != p_iOSConfirmButton) {
                // Levels 0 and 1 on tablets use select then confirm. A touch only previews the
                // slot and shows the confirm button; the pick happens at the confirm press.
                if (m_currentLevel < 2) {
                    if (eventString == "enter" || eventString == "down") {
                        // The previous preview is cleared before the new one is painted, since
                        // both handlers act on the whole run of test slots.
                        if (m_iosClickObj) {
                            MouseExit(m_iosClickObj);
                        }
                        m_iosClickObj = sender;
                        MouseEnter(sender);
                        ChangeiOSConfirmButton(true);
                    }
                }
                else {
                    // for levels 2 and 3
                    if (eventString == "down") {
                        // A press highlights the key and remembers it, sliding off the same key
                        // clears it, and a release commits whatever is still pending. For example,
                        // pressing "7" and dragging off leaves nothing to commit.
                        if (m_iosClickObj) {
                            MouseExit(m_iosClickObj);
                        }
                        MouseEnter(sender);
                        m_iosClickObj = sender;
                    }
                    if (eventString == "exit" && m_iosClickObj && m_iosClickObj == sender) {
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                    if (eventString == "up" && m_iosClickObj) {
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
            // Commits the pending slot and locks input until NewTest.
            if (sender == p_iOSConfirmButton && eventString == "down") {
                MouseDown(m_iosClickObj);
                m_duringAnimation = true;
                ChangeiOSConfirmButton(false);
            }
        }
        else {
            // Other devices pass enter, exit and down straight through.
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

    /// <summary>
    /// Commits an answer. At levels 0 and 1 the sender is a test slot named by index, so its index
    /// plus one slots are kept. At level 2 and above each call is one keypad step, and only the
    /// ones digit ends the input.
    /// </summary>
    private void MouseDown(GameObject sender) {
        if (m_currentLevel < 2) {
            m_duringAnimation = true;
            // For example, picking slot "4" keeps 5 slots.
            int n = int.Parse (sender.name) + 1;

            m_tip.SetActive (false);
            // Kept slots lose their collider and OnMouseAction and stay orange; the others are
            // destroyed and removed.
            for (int i = 0; i < m_testRect.Count; i++) {
                Destroy (m_testRect[i].GetComponent<BoxCollider2D>());
                Destroy(m_testRect [i].GetComponent<OnMouseAction>());
                if (i < n) {
                    m_testRect [i].transform.Find ("orange").gameObject.SetActive(true);
                } else {
                    Destroy (m_testRect [i]);
                    m_testRect.Remove(m_testRect [i]);
                    // Stepping back keeps the loop from skipping the slot that shifted into this
                    // index after the removal.
                    i--;
                }
            }

            // Level 1 plays the label-and-lines reveal first. Level 0 uses an iTween MoveTo with
            // no target as a 0.5 s timer whose completion names MoveRect.
            if (m_currentLevel == 1) {
                StartCoroutine(FoundRect());
            }
            else {
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));
            }
        }
        else {
            MouseExit(sender);
            // The "break" key returns entry to the tens place. It hides itself, moves the selector
            // over the tens field with its tens-place caption, clears the ones digit and moves the
            // "inpu" cursor to the tens field.
            if (sender.name == "break") {
                sender.transform.Find("enter").gameObject.SetActive(false);
                sender.SetActive(false);
                m_Button.transform.position = new Vector3(m_inputButton.transform.Find("ten").position.x, m_Button.transform.position.y,0);
                m_Button.transform.Find("text").GetComponent<TextMesh>().text = "十位";
                m_inputButton.transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;
                m_inputButton.transform.Find("one").Find("inpu").gameObject.SetActive(false);
                m_inputButton.transform.Find("ten").Find("inpu").gameObject.SetActive(true);
            }
            else if(m_Button.transform.Find("text").GetComponent<TextMesh>().text == "十位") {
                // The selector's caption doubles as the entry state. While it shows the tens-place
                // text, this digit fills the tens field, the selector moves to ones and the break
                // key appears.
                m_Button.transform.position = new Vector3(m_inputButton.transform.Find("one").position.x, m_Button.transform.position.y,0);
                m_Button.transform.Find("text").GetComponent<TextMesh>().text = "个位";
                m_Button.transform.Find("break").gameObject.SetActive(true);
                m_inputButton.transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
                m_inputButton.transform.Find("ten").Find("inpu").gameObject.SetActive(false);
                m_inputButton.transform.Find("one").Find("inpu").gameObject.SetActive(true);
            }
            else {
                // A ones digit finishes the number and locks input. For example, tens "1" and ones
                // "8" make 18, and the stack is cut to its first 18 boxes. A number at or above
                // the stack size removes nothing.
                m_duringAnimation = true;
                m_inputButton.transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
                int n = int.Parse(m_inputButton.transform.Find("ten").Find("text").GetComponent<TextMesh>().text) * 10 + int.Parse(sender.name);
                for (int i = 0; i < m_rect.Count; i++) {
                    if (i >= n) {
                        Destroy(m_rect[i]);
                        m_rect.Remove(m_rect[i]);
                        i--;
                    } 
                }
                m_lable.GetComponent<TextMesh>().text = n.ToString();
                Destroy(m_inputButton);
                StartCoroutine(FoundRect());
            }
        }
    }

    /// <summary>
    /// Hover preview. At levels 0 and 1 the tip is created black on first use and reused after. It
    /// shows the slot's index plus one at that slot and lights that many slots orange. Clearing is
    /// left to MouseExit, which darkens every slot.
    /// </summary>
    private void MouseEnter(GameObject sender) {
        if (m_currentLevel < 2) {
            int n = int.Parse (sender.name) + 1;
            if (!m_tip) {
                m_tip = Instantiate (m_tipPrefab);
                m_tip.GetComponent<SpriteRenderer>().color = Color.black;
            }
            else {
                m_tip.SetActive (true);
            }
            m_tip.transform.Find("num").GetComponent<TextMesh>().text = n.ToString();
            m_tip.transform.position = sender.transform.position;
            for (int i = 0; i < n; i++) {
                m_testRect[i].transform.Find ("orange").gameObject.SetActive(true);
            }
        }
        else {
            // At level 2 and above only the hovered key's "enter" highlight is shown.
            sender.transform.Find("enter").gameObject.SetActive(true);
        }
    }

    private void MouseExit(GameObject sender) {
        if (m_currentLevel < 2) {
            if (m_tip) {
                m_tip.SetActive (false);
            }
            for (int i = 0; i < m_testRect.Count; i++) {
                m_testRect [i].transform.Find ("orange").gameObject.SetActive(false);
            }
        }
        else {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroying m_parent removes the grid, lines, slots and stack. The error holder and keypad
    /// are not under it, so they are destroyed separately. The lists are cleared because they would
    /// still hold destroyed objects. The rebuild uses the unchanged m_currentTest and then reopens
    /// input.
    /// </summary>
    protected override void NewTest() {
        Destroy (m_parent);
        if (m_error) {
            Destroy (m_error);
        }
        m_rect.Clear ();
        m_rectDown.Clear ();
        m_errors.Clear ();
        m_testRect.Clear ();
        if (m_tip) {
            m_tip.SetActive (false);
        }
        if (m_inputButton) {
            Destroy (m_inputButton);
        }
        BuildSectionUI ();
        m_duringAnimation = false;
    }

    /// <summary>
    /// Rebuilds the same round, since m_currentTest is not advanced here.
    /// </summary>
    private void RedoCurrentTest() {
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reached as the iTween completion of PlayerGo or MoveErrorRect. A correct round advances the
    /// counter and reports progress; after the third correct round this is 3/7, about 0.43.
    /// </summary>
    private void Finish() {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float status = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(status);
        } else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    
    /// <summary>
    /// A timed reveal. The label slides down 2.5 over 0.5 s, and the 0.55 s wait lets it land
    /// before the lines are drawn from it. The hidden boxes then appear, and after 0.5 s the lines
    /// and label go and MoveRect starts.
    /// </summary>
    private IEnumerator FoundRect() {
        yield return new WaitForSeconds(0.25f);
        iTween.MoveBy (m_lable, iTween.Hash ("y", -2.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "DrawLine", "onCompleteTarget", gameObject));
        yield return new WaitForSeconds(0.55f);
        drawBundleLines (m_rect, m_lable);
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < m_rect.Count; i++) {
            m_rect [i].SetActive (true);
        }
        yield return new WaitForSeconds(0.5f);
        VectorLine.Destroy (ListLines);
        ListLines.Clear();
        Destroy (m_lable);
        StartCoroutine (MoveRect());
    }

    private IEnumerator MoveRect() {
        // Slots are the grid cells plus the kept test slots. A count mismatch already means the
        // answer is wrong, and the holder is created before any object is moved under it.
        if (m_rect.Count != m_rectDown.Count + m_testRect.Count) {
            m_currentTestIsCorrect = false;
            m_error = new GameObject("ErrorRect");
        }

        // More slots than boxes: boxes fill slots in order, grid first, then test slots, and
        // unfilled slots become errors. For example, 12 cells, 5 kept slots and 15 boxes leave
        // test slots 3 and 4 empty.
        if (m_rectDown.Count + m_testRect.Count > m_rect.Count) {
            for (int i = 0; i < m_rectDown.Count + m_testRect.Count; i++) {
                if (i < m_rect.Count) {
                    if (i < m_rectDown.Count) {
                        iTween.MoveTo (m_rect [i], iTween.Hash("position", m_rectDown [i].transform.position, "easeType", "linear", "time", 1f));
                    } else {
                        iTween.MoveTo (m_rect [i], iTween.Hash("position", m_testRect [i - m_rectDown.Count].transform.position, "easeType", "linear", "time", 1f));
                    }
                    if (i == m_rectDown.Count - 1) {
                        // Pauses 1.25 s once the last grid cell's move starts, so the test slots
                        // fill after the grid lands.
                        yield return new WaitForSeconds(1.25f);
                    }
                }
                else {
                    if (i < m_rectDown.Count) {
                        m_rectDown[i].transform.SetParent(m_error.transform);
                        m_errors.Add(m_rectDown[i]);
                    }
                    else {
                        m_testRect[i - m_rectDown.Count].transform.SetParent(m_error.transform);
                        m_errors.Add(m_testRect[i - m_rectDown.Count]);
                    }
                }
            }

            // Errors sharing a column, by name % m_Num, are merged. The lowest one becomes the
            // parent of the others, and only it stays in the list. With 4 columns, test slots 3
            // and 7 share column 3; slot 7 sits lower, so after the swap slot 3 becomes its child.
            for (int i = 0; i < m_errors.Count; i++) {
                for (int j = i + 1; j < m_errors.Count; j++) {
                    if (int.Parse(m_errors[i].name) % m_Num[m_currentTest] == int.Parse(m_errors[j].name) % m_Num[m_currentTest]) {
                        if (m_errors[i].transform.position.y < m_errors[j].transform.position.y) {
                            m_errors[j].transform.SetParent(m_errors[i].transform);
                        }
                        else {
                            GameObject Temp = m_errors[i];
                            m_errors[i] = m_errors[j];
                            m_errors[j] = Temp;
                            m_errors[j].transform.SetParent(m_errors[i].transform);
                        }
                        m_errors.Remove(m_errors[j]);
                        j--;
                    }
                }
            }
        }
        else {
            // At least as many boxes as slots: the boxes beyond the slots stay in the stack and
            // become errors. For example, 17 boxes against 12 level-2 grid cells make boxes 12 to
            // 16 errors.
            for (int i = 0; i < m_rect.Count; i++) {
                if (i < m_rectDown.Count + m_testRect.Count) {
                    if (i < m_rectDown.Count) {
                        iTween.MoveTo(m_rect[i], iTween.Hash("position", m_rectDown[i].transform.position, "easeType", "linear", "time", 1f));
                    }
                    else {
                        iTween.MoveTo(m_rect[i], iTween.Hash("position", m_testRect[i - m_rectDown.Count].transform.position, "easeType", "linear", "time", 1f));
                    }
                    if (i == m_rectDown.Count - 1) {
                        yield return new WaitForSeconds(1.25f);
                    }
                }
                else {
                    m_rect[i].transform.SetParent(m_error.transform);
                    m_errors.Add(m_rect[i]);
                }
            }

            for (int i = 0; i < m_errors.Count; i++) {
                for (int j = i + 1; j < m_errors.Count; j++) {
                    // The same column grouping, here keyed by stack index.
                    if (int.Parse(m_errors[i].name) % m_Num[m_currentTest] == int.Parse(m_errors[j].name) % m_Num[m_currentTest]) {
                        if (m_errors[i].transform.position.y < m_errors[j].transform.position.y) {
                            m_errors[j].transform.SetParent(m_errors[i].transform);
                        }
                        else {
                            GameObject Temp = m_errors[i];
                            m_errors[i] = m_errors[j];
                            m_errors[j] = Temp;
                            m_errors[j].transform.SetParent(m_errors[i].transform);
                        }
                        m_errors.Remove(m_errors[j]);
                        j--;
                    }
                }
            }
        }

        // A mismatch always leaves at least one error, so this verdict agrees with the check above
        // and guarantees MoveErrorRect an m_errors[0].
        if (m_errors.Count > 0) m_currentTestIsCorrect = false;

        else m_currentTestIsCorrect = true;

        // A 1 s iTween timer on this object delays the outcome.
        if (m_currentTestIsCorrect) {
            iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "PlayerGo", "onCompleteTarget", gameObject));
        }
        else {
            iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorRect", "onCompleteTarget", gameObject));
        }
    }

    private void PlayerGo() {
        // Lifts the whole round, all boxes included, to y 3, then calls Finish.
        iTween.MoveTo (m_parent, iTween.Hash ("y", 3, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    private void MoveErrorRect() {
        // Drops each column's root error, with its children following, to y -5.4 and puts
        // p_beaconMiddle at the leftmost root's x. The errors sit under ErrorRect rather than
        // Parent, so they stay behind while the rest of the round rises.
        float numX = m_errors[0].transform.position.x;
        for (int i = 0; i < m_errors.Count; i++) {
            iTween.MoveTo(m_errors[i], iTween.Hash("y", -5.4f, "easeType", "linear", "time", 1f));
            if (numX > m_errors[i].transform.position.x) {
                numX = m_errors[i].transform.position.x;
            }
        }
        p_beaconMiddle.transform.position = new Vector3(numX, 0f, 0f);
        iTween.MoveTo(m_parent, iTween.Hash("y", 3, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    private void drawBundleLines(List<GameObject> t1, GameObject t2) {
        VectorLine.Destroy (ListLines);
        ListLines.Clear ();
        for (int i = 0; i < t1.Count; i++) {
            linePoints[0] = new Vector2 (t2.transform.position.x, t2.transform.position.y + 0.5f);
            linePoints[1] = new Vector2 (t1[i].transform.position.x, t1[i].transform.position.y - 0.4f);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw ();
            ListLines.Add (line);
        }
        // The canvas named VectorCanvas, when present, is switched to world space at sorting order
        // 11 so the lines render in the scene among the sprites.
        if(GameObject.Find("VectorCanvas")) {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 11;
        }
    }
}
