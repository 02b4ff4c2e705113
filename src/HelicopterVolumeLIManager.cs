/*
 * Runs a volume exercise in which the learner fills a box outline with stacks of unit blocks.
 * InitGameVariables rolls seven tests, each holding a stack count and the three block dimensions
 * of one stack. BuildSectionUI then lays out twelve source stacks, the box, and an input stage
 * that depends on the level: below level 2 the learner fills three digit slots, and from level 2
 * they pick a stack count. After the input, coroutines and iTween oncomplete callbacks run the
 * loop MoveButtonToRectX → MoveButtonToRectY → MoveButtonToRectDX → MoveButtonToRectDY →
 * RemoveButton → MoveButton. Each pass uses the last button in m_button to carry the front source
 * stack onto the next target, sharing m_loop, m_rectD, m_error and m_currentTestIsCorrect. When no
 * button is left, or the answer is wrong, the round is judged and Finish hands control to
 * OnTestFinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest. Most objects of a round are parented under m_parent, so NewTest can
/// discard them by destroying that one object.
/// </summary>
public class HelicopterVolumeLIManager : SectionManager
{
    GameObject m_parent;

    /// <summary>
    /// Tablet only: the object that is pressed and highlighted now. A release acts only while this
    /// is still set.
    /// </summary>
    GameObject m_clickObj = null;

    GameObject m_hezi;

    GameObject m_text;

    GameObject m_inputText;

    GameObject m_digitButton;

    /// <summary>
    /// Carrier buttons. From level 2 the list starts with ten buttons named "1" to "10", which are
    /// later swapped for their "enter" children and cut down to the chosen count. The loop uses
    /// them up from the end.
    /// </summary>
    private List<GameObject> m_button = new List<GameObject>();

    /// <summary>
    /// Root blocks of the twelve source stacks. The other blocks of a stack are children of its
    /// root, named by their index. Index 0 is always the next stack to carry, because RemoveButton
    /// drops it and shifts the rest.
    /// </summary>
    private List<GameObject> m_rectR = new List<GameObject>();

    /// <summary>
    /// Only filled from level 3, with one "w×h×d" label per source stack.
    /// </summary>
    private List<GameObject> m_rectRText = new List<GameObject>();

    /// <summary>
    /// Target blocks inside the box. SetHezi adds one root per target stack, with the other blocks
    /// as named children. ToSetHezi then appends every non-root block, so below level 2 this
    /// becomes a flat list of single blocks.
    /// </summary>
    private List<GameObject> m_rectD = new List<GameObject>();

    /// <summary>
    /// Objects flashed red by Error. Each needs a SpriteRenderer and children "R" and "U".
    /// </summary>
    private List<GameObject> m_error = new List<GameObject>();

    /// <summary>
    /// Empty objects that SetRect flies outward, so that Update can draw lines to them as they
    /// move.
    /// </summary>
    private List<GameObject> m_moveRect = new List<GameObject>();

    private int m_maxTest = 7;

    /// <summary>
    /// Index into m_Num of the test in play. It only advances on a correct round.
    /// </summary>
    private int m_currentTest;

    private bool m_currentTestIsCorrect;

    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// One row per test: [stack count, blocks per row, rows, layers], in the layout used by
    /// BuildSectionUI and SetHezi.
    /// </summary>
    private int[][] m_Num;

    private float m_rectSizeX;

    private float m_rectSizeY;

    /// <summary>
    /// Number of stacks delivered so far this round. BuildSectionUI resets it and MoveButton
    /// increments it; both judging branches compare it against m_rectD.
    /// </summary>
    private int m_loop;

    /// <summary>
    /// While set, Update redraws the lines from m_text to m_moveRect each frame.
    /// </summary>
    private bool m_isDrawLine;

    /// <summary>
    /// While set, Update redraws the lines from m_inputText to the buttons each frame.
    /// </summary>
    private bool m_isDrawLine1;

    private float m_scale = 1f;

    private GameObject m_BKPrefab;

    private GameObject m_BK1Prefab;

    private GameObject m_rectPrefab;

    private GameObject m_buttonPrefab;

    private GameObject m_heziPrefab;

    private GameObject m_textPrefab;

    private GameObject m_digitButtonsPrefab;

    private GameObject m_inputTextPrefab;

    /// <summary>
    /// Lines now on screen. drawBundleLines destroys these before it draws new ones.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();

    VectorLine line;

    /// <summary>
    /// Two-point buffer, overwritten for each line that drawBundleLines builds.
    /// </summary>
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };

    /// <summary>
    /// LoadAssetBundle must run before InitGameVariables, which reads prefab sizes and sprites.
    /// m_currentTest must be set before BuildSectionUI, which indexes m_Num with it.
    /// </summary>
    void Start()
    {
        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    /// <summary>
    /// The lines are rebuilt every frame while a flag is set, so their ends follow objects that
    /// iTween is moving. p_blocked stops the redraw.
    /// </summary>
    void Update()
    {
        if (p_blocked == false)
        {
            if (m_isDrawLine)
            {

                drawBundleLines(m_moveRect, m_text, 4);
            }
            if (m_isDrawLine1)
            {
                drawBundleLines(m_button, m_inputText, 5);
            }
        }
    }

    /// <summary>
    /// Loads the prefabs and gives every TextMesh in them the default Chinese font, together with
    /// that font's material on the MeshRenderer. The edits are made on the loaded prefabs, so every
    /// later Instantiate inherits them.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font DefaultFont = ResourceManager.Instance.defaultChineseFont;
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_BG");

        m_BK1Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_BG_1");

        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect");

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_button");

        m_heziPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_hezi");

        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Text");

        m_textPrefab.transform.GetComponent<TextMesh>().font = DefaultFont;

        m_textPrefab.transform.GetComponent<MeshRenderer>().material = DefaultFont.material;

        m_digitButtonsPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_digitButton");

        m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().font = DefaultFont;

        m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<MeshRenderer>().material = DefaultFont.material;

        // The digit panel has eleven children, named "0" to "10".
        for (int i = 0; i < 11; i++)
        {
            m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = DefaultFont;
            m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = DefaultFont.material;
        }

        m_inputTextPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_InputText");

        m_inputTextPrefab.transform.Find("1").Find("text").GetComponent<TextMesh>().font = DefaultFont;
        m_inputTextPrefab.transform.Find("1").Find("text").GetComponent<MeshRenderer>().material = DefaultFont.material;

        m_inputTextPrefab.transform.Find("2").Find("text").GetComponent<TextMesh>().font = DefaultFont;
        m_inputTextPrefab.transform.Find("2").Find("text").GetComponent<MeshRenderer>().material = DefaultFont.material;

        m_inputTextPrefab.transform.Find("3").Find("text").GetComponent<TextMesh>().font = DefaultFont;
        m_inputTextPrefab.transform.Find("3").Find("text").GetComponent<MeshRenderer>().material = DefaultFont.material;

        m_inputTextPrefab.transform.Find("sign1").GetComponent<TextMesh>().font = DefaultFont;
        m_inputTextPrefab.transform.Find("sign1").GetComponent<MeshRenderer>().material = DefaultFont.material;

        m_inputTextPrefab.transform.Find("sign2").GetComponent<TextMesh>().font = DefaultFont;
        m_inputTextPrefab.transform.Find("sign2").GetComponent<MeshRenderer>().material = DefaultFont.material;
    }

    /// <summary>
    /// Reads the level, rolls all seven tests up front, measures the block prefab, and sets up the
    /// backgrounds.
    /// </summary>
    override protected void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_duringAnimation = false;

        m_Num = new int[m_maxTest][];

        //随机生成长方体的长宽高大小
        for (int i = 0; i < m_maxTest; i++)
        {
            // Layout: [0] stack count, [1] blocks per row, [2] rows, [3] layers.
            m_Num[i] = new int[4];

            // Level 0 always uses a single stack. Other levels roll 1 to 9, because
            // Random.Range(int, int) excludes its maximum.
            if (m_currentLevel == 0)
            {
                m_Num[i][0] = 1;
            }
            else
            {
                m_Num[i][0] = Random.Range(1, 10);
            }
            // One dimension gets 2 to 4 and the other two get Random.Range(1, 2), which is always
            // 1. The first branch has a chance of 5/15 = 1/3. The second re-rolls, so its chance
            // is 2/3 × 10/15 = 4/9, leaving 2/9 for the third.
            if (Random.Range(0, 15) < 5)
            {
                m_Num[i][1] = Random.Range(2, 5);
                m_Num[i][2] = Random.Range(1, 2);
                m_Num[i][3] = Random.Range(1, 2);
            }
            else if (Random.Range(0, 15) < 10)
            {
                m_Num[i][1] = Random.Range(1, 2);
                m_Num[i][2] = Random.Range(2, 5);
                m_Num[i][3] = Random.Range(1, 2);
            }
            else
            {
                m_Num[i][1] = Random.Range(1, 2);
                m_Num[i][2] = Random.Range(1, 2);
                m_Num[i][3] = Random.Range(2, 5);
            }
            // A row whose stack count × row width is above 20 is rolled again by stepping i back.
            // For example, 6 stacks of width 4 give 24 and are re-rolled. Width 1 gives at most 9,
            // so the loop always ends.
            if (m_Num[i][0] * m_Num[i][1] > 20)
            {
                i--;
            }
        }

        // The block's world size is the grid step for all block and box layout below.
        m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;

        m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;

        // Expects a "Background" object in the scene, whose sprite is replaced.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;

        GameObject BK = Instantiate(m_BK1Prefab);
        BK.transform.position = new Vector3(0, 5.6f, 0);
    }

    /// <summary>
    /// Builds one round off-screen and slides it in. m_duringAnimation stays true until
    /// ContinueClick, so no click counts during the slide.
    /// </summary>
    override protected void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");

        m_duringAnimation = true;

        m_loop = 0;

        m_isDrawLine = false;

        m_isDrawLine1 = false;

        //生成可供选择的方块底数按钮
        if (m_currentLevel > 1)
        {
            // Ten choice buttons, "1" to "10", spread from x = -7 to x = 7 in steps of 14/9.
            for (int i = 0; i < 10; i++)
            {
                m_button.Add(Instantiate(m_buttonPrefab));
                m_button[i].name = (i + 1).ToString();
                m_button[i].transform.position = new Vector3(-7 + i * 14 / 9f, 5.05f, 0);
                m_button[i].transform.SetParent(m_parent.transform);
                m_button[i].AddComponent<OnMouseAction>();
            }
        }
        else
        {
            // Below level 2, there is one pre-highlighted "enter" button per stack, centred on x =
            // 0. For example, 3 stacks give x = -14/9, 0 and 14/9.
            for (int i = 0; i < m_Num[m_currentTest][0]; i++)
            {
                m_button.Add(Instantiate(m_buttonPrefab.transform.Find("enter").gameObject));
                m_button[i].name = (i + 1).ToString();
                m_button[i].transform.position = new Vector3(-(m_Num[m_currentTest][0] - 1) * (14 / 9f) / 2 + i * 14 / 9f, 5.05f, 0);
                m_button[i].transform.SetParent(m_parent.transform);
                m_button[i].SetActive(true);
            }
        }

        //随机生成同样方块，设置同样数值的方块叠加到一起组成长方体
        for (int i = 0; i < 12; i++)
        {
            // Twelve stacks stand 3 units apart from x = 3.5. Block j sits at column j % w, row j
            // / w % h and layer j / (w·h). Each layer shifts +0.25 in x and +0.15 in y and drops
            // sortingOrder by 3, so deeper layers draw behind. For example, with w = 2, h = 1 and
            // d = 3, j = 5 lands at column 1, row 0, layer 2.
            for (int j = 0; j < m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3]; j++)
            {
                GameObject obj = Instantiate(m_rectPrefab);
                float objSizeX = 3.5f + i * 3 + j % m_Num[m_currentTest][1] * m_rectSizeX + j / (m_Num[m_currentTest][1] * m_Num[m_currentTest][2]) * 0.25f;
                float objSizeY = -0.35f + j / m_Num[m_currentTest][1] % m_Num[m_currentTest][2] * m_rectSizeY + j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] * 0.15f;
                if (j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] > 0)
                {
                    obj.GetComponent<SpriteRenderer>().sortingOrder -= (j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2]) * 3;
                    obj.transform.Find("U").GetComponent<SpriteRenderer>().sortingOrder -= (j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2]) * 3;
                    obj.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder -= (j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2]) * 3;
                }

                obj.transform.position = new Vector3(objSizeX, objSizeY);
                // Block 0 becomes the stack root that is stored in m_rectR. Later blocks hang
                // under it, named by j, so Find(j.ToString()) can reach them.
                if (j == 0)
                {
                    m_rectR.Add(obj);
                    m_rectR[i].name = (i).ToString();

                    m_rectR[i].transform.SetParent(m_parent.transform);

                    // From level 3, each stack is hidden behind a "w×h×d" label at y = 0, until
                    // MouseDown shows the stacks.
                    if (m_currentLevel > 2)
                    {
                        m_rectRText.Add(Instantiate(m_textPrefab));
                        m_rectRText[i].transform.position = new Vector3(m_rectR[i].transform.position.x, 0, 0);
                        m_rectRText[i].GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString() + '×' + m_Num[m_currentTest][2].ToString() + '×' + m_Num[m_currentTest][3].ToString();
                        m_rectRText[i].transform.SetParent(m_parent.transform);
                        m_rectRText[i].GetComponent<TextMesh>().characterSize = 0.07f;
                        m_rectR[i].SetActive(false);
                    }
                }
                else
                {
                    obj.transform.SetParent(m_rectR[i].transform);
                    obj.name = (j).ToString();
                }
            }
        }

        //生成最顶层和底层的方块，显示出该长方体的长宽高大小
        if (m_currentLevel > 1)
        {
            // From level 2, the box and its gray targets are built for the real answer, with one
            // target root per stack.
            SetHezi(m_Num[m_currentTest][0], m_Num[m_currentTest][1], m_Num[m_currentTest][2], m_Num[m_currentTest][3]);
        }

        //生成体积求解的线框
        if (m_currentLevel > 2)
        {

            // Level 3 hides the box and targets until SetRect. m_text shows the total volume,
            // count×w×h×d (for example 2×3×1×1 = 6), and SetRect parses this text back into the
            // number of blocks to spawn.
            m_hezi.SetActive(false);

            for (int i = 0; i < m_rectD.Count; i++)
            {
                m_rectD[i].SetActive(false);
            }

            m_text = Instantiate(m_textPrefab);

            m_text.transform.position = new Vector3(-4.5f, -3.6f, 0);

            m_text.transform.SetParent(m_parent.transform);

            m_text.GetComponent<TextMesh>().text = (m_Num[m_currentTest][0] * m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3]).ToString();
        }
        //生成输入框，点击可供选择的方块底数按钮输入数字
        if (m_currentLevel > 1)
        {
            m_digitButton = Instantiate(m_digitButtonsPrefab);
            m_digitButton.transform.position = new Vector3(-3.25f, 4.5f, 0);
            m_digitButton.transform.SetParent(m_parent.transform);

            // Each button is replaced in the list by its "enter" child, placed at (-2.25, 3.5),
            // and the original is destroyed. These children are the carriers used by MoveText and
            // MoveButtonToRectX.
            for (int i = 0; i < m_button.Count; i++)
            {
                GameObject obj = m_button[i];
                m_button[i] = m_button[i].transform.Find("enter").gameObject;
                m_button[i].SetActive(true);
                m_button[i].transform.position = new Vector3(-2.25f, 3.5f, 0);
                m_button[i].transform.SetParent(m_parent.transform);
                Destroy(obj);
            }
        }

        // Below level 2, the three-slot input is used instead: the marker "aa1_2" starts over slot
        // 1, and inputRect is removed because digits go into the slots.
        if (m_currentLevel < 2)
        {
            for (int i = 0; i < m_rectD.Count; i++)
            {
                m_rectD[i].SetActive(false);
            }

            m_inputText = Instantiate(m_inputTextPrefab);

            m_inputText.transform.position = new Vector3(-3.7f, -3.75f);

            m_inputText.transform.SetParent(m_parent.transform);

            m_digitButton = Instantiate(m_digitButtonsPrefab);
            m_digitButton.transform.position = new Vector3(-3, -2.5f);
            m_digitButton.transform.Find("aa1_2").transform.position = new Vector3(m_inputText.transform.Find("1").position.x, m_digitButton.transform.Find("aa1_2").transform.position.y);
            m_digitButton.transform.SetParent(m_parent.transform);

            Destroy(m_digitButton.transform.Find("inputRect").gameObject);
        }

        m_currentTestIsCorrect = true;

        ChangeiOSConfirmButton(false);

        p_player.SetActive(false);

        m_parent.transform.position = new Vector3(16, 0, 0);

        // The player marker's position depends on the level.
        if (m_currentLevel < 3)
        {
            p_player.transform.position = new Vector3(-7, -0.4f, 0);
        }
        else
        {
            p_player.transform.position = new Vector3(-9, 1f - 0.4f, 0);
        }

        // m_parent was placed 16 units right and slides to x = 0 over 1 s. ContinueClick then
        // accepts clicks again.
        iTween.MoveTo(m_parent, iTween.Hash("x", 0f, "easeType", "linear", "time", 1f, "oncomplete", "ContinueClick", "onCompleteTarget", this.gameObject));
    }

    void ContinueClick()
    {
        m_duringAnimation = false;
    }

    override protected void MouseActions(GameObject sender, string eventString)
    {
        // Every click is ignored while any animation chain is running.
        if (m_duringAnimation == true)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked == true)
            return;

        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }
        // Status-bar children are left to the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On tablets, a press highlights the object, leaving it cancels the highlight, and
        // releasing runs MouseDown on the pressed object, so a tap acts on release. The iOS
        // confirm button is excluded.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    if (m_clickObj)
                    {
                        MouseExit(m_clickObj);
                    }
                    m_clickObj = sender;
                    MouseEnetr(m_clickObj);
                }
                if (eventString == "exit")
                {
                    if (m_clickObj)
                    {
                        if (sender == m_clickObj)
                        {
                            MouseExit(m_clickObj);
                            m_clickObj = null;
                        }
                    }
                }
                if (eventString == "up")
                {
                    if (m_clickObj)
                    {
                        MouseExit(m_clickObj);
                        MouseDown(m_clickObj);
                        m_clickObj = null;
                    }
                }
            }
        }
        else
        {
            // With a mouse, hover shows the highlight and the press acts at once.
            if (eventString == "enter")
            {
                MouseEnetr(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// A button's name is the digit it stands for.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        if (m_currentLevel < 2)
        {
            int senderInt = int.Parse(sender.name);
            // The digit goes into the first empty slot. That slot's box, underline and highlight
            // are hidden, the next slot's underline is shown, and the marker moves over it.
            if (m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().text == string.Empty)
            {
                m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().text = sender.name;
                m_inputText.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;
                m_inputText.transform.Find("1").Find("line").gameObject.SetActive(false);
                m_inputText.transform.Find("1").Find("enter").gameObject.SetActive(false);
                m_inputText.transform.Find("2").Find("line").gameObject.SetActive(true);
                m_inputText.transform.Find("2").Find("enter").gameObject.SetActive(false);
                m_digitButton.transform.Find("aa1_2").position = new Vector3(m_inputText.transform.Find("2").position.x, m_digitButton.transform.Find("aa1_2").position.y);
            }
            else if (m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().text == string.Empty)
            {
                m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().text = sender.name;
                m_inputText.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
                m_inputText.transform.Find("2").Find("line").gameObject.SetActive(false);
                m_inputText.transform.Find("2").Find("enter").gameObject.SetActive(false);
                m_inputText.transform.Find("3").Find("line").gameObject.SetActive(true);
                m_inputText.transform.Find("3").Find("enter").gameObject.SetActive(false);
                m_digitButton.transform.Find("aa1_2").position = new Vector3(m_inputText.transform.Find("3").position.x, m_digitButton.transform.Find("aa1_2").position.y);
            }
            else if (m_inputText.transform.Find("3").Find("text").GetComponent<TextMesh>().text == string.Empty)
            {
                // The third digit ends the input: clicks are blocked, the panel is destroyed, the
                // slots slide to y = 0, and ToSetHezi runs on completion.
                m_duringAnimation = true;
                m_inputText.transform.Find("3").Find("text").GetComponent<TextMesh>().text = sender.name;
                m_inputText.transform.Find("3").GetComponent<SpriteRenderer>().enabled = false;
                m_inputText.transform.Find("3").Find("line").gameObject.SetActive(false);
                m_inputText.transform.Find("3").Find("enter").gameObject.SetActive(false);
                Destroy(m_digitButton);
                iTween.MoveTo(m_inputText, iTween.Hash("y", 0f, "easeType", "linear", "time", 0.5f, "oncomplete", "ToSetHezi", "onCompleteTarget", this.gameObject));
            }
        }
        else
        {
            // From level 2, the digit is the chosen number of stacks.
            m_duringAnimation = true;
            int senderInt = int.Parse(sender.name);

            m_digitButton.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().text = sender.name;
            // Only "10" has two characters, so it is drawn smaller.
            if (senderInt > 9)
            {
                m_digitButton.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().characterSize = 0.04f;
            }
            // The text is moved out of the panel before the panel is destroyed, so it survives and
            // can fly to the buttons.
            m_inputText = m_digitButton.transform.Find("inputRect").Find("text").gameObject;
            m_inputText.transform.SetParent(m_parent.transform);
            Destroy(m_digitButton);
            m_inputText.GetComponent<TextMesh>().color = Color.blue;

            // Keeps the first senderInt buttons. Picking 3 of 10 leaves buttons 1 to 3; picking 0
            // leaves none. The i-- is needed because Remove shifts the list.
            for (int i = 0; i < m_button.Count; i++)
            {
                if (i >= senderInt)
                {
                    Destroy(m_button[i]);
                    m_button.Remove(m_button[i]);
                    i--;
                }
            }

            // At level 3, the stacks are revealed and their labels hidden.
            if (m_currentLevel == 3)
            {
                for (int i = 0; i < m_rectR.Count; i++)
                {
                    m_rectR[i].SetActive(true);
                    m_rectRText[i].SetActive(false);
                }
            }

            // With no buttons, there are no lines to draw, so judging follows at once and fails,
            // because m_loop stays 0 while m_rectD has at least one target.
            if (m_button.Count <= 0)
            {
                Destroy(m_inputText);
                if (m_currentLevel > 2)
                {
                    StartCoroutine(SetRect());
                }
                else
                {
                    MoveButtonToRectX();
                }
            }
            else
            {
                // Otherwise, the count flies above the first button, and MoveText continues.
                iTween.MoveTo(m_inputText, iTween.Hash("x", m_button[0].transform.position.x, "y", m_button[0].transform.position.y + 1, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
            }
        }
    }

    private void MouseEnetr(GameObject sender)
    {
        // Every clickable needs an "enter" child, which serves as its highlight.
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    override protected void NewTest()
    {
        // Destroying m_parent takes most of the round's objects with it. The lists are cleared
        // because they would still hold destroyed references.
        Destroy(m_parent);
        m_button.Clear();
        m_rectR.Clear();
        m_rectD.Clear();
        m_error.Clear();
        m_moveRect.Clear();
        m_rectRText.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }

    /// <summary>
    /// A redo marks the round incorrect, so the rebuilt round runs the failure branch in
    /// MoveButtonToRectX. The flag is cleared after the rebuild, because BuildSectionUI sets it
    /// to true.
    /// </summary>
    void RedoCurrentTest()
    {
        NewTest();
        m_currentTestIsCorrect = false;
    }

    void Finish()
    {
        OnTestFinished();
    }

    /// <summary>
    /// Reads the three digits, builds a one-stack box of that shape, and animates each dimension in
    /// turn before judging.
    /// </summary>
    IEnumerator ToSetHezi()
    {
        int T1 = int.Parse(m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().text);
        int T2 = int.Parse(m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().text);
        int T3 = int.Parse(m_inputText.transform.Find("3").Find("text").GetComponent<TextMesh>().text);
        SetHezi(1, T1, T2, T3);
        m_hezi.SetActive(false);
        List<GameObject> W = new List<GameObject>(), H = new List<GameObject>(), S = new List<GameObject>();
        int Finds;
        // A zero digit gives SetHezi a product of 0, so it makes no target blocks and m_rectD
        // stays empty. Zeros are shown in blue, then judging starts.
        if (T1 == 0 || T2 == 0 || T3 == 0)
        {
            if (T1 == 0)
            {
                m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().color = Color.blue;
            }
            if (T2 == 0)
            {
                m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().color = Color.blue;
            }
            if (T3 == 0)
            {
                m_inputText.transform.Find("3").Find("text").GetComponent<TextMesh>().color = Color.blue;
            }
            yield return new WaitForSeconds(0.5f);
            Destroy(m_inputText);
            m_hezi.SetActive(true);
            MoveButtonToRectX();
        }
        else
        {
            // H is the right-hand column of the front layer, using index (i+1)·T1−1. For example,
            // with T1 = 3 and T2 = 2, the indices are 2 and 5. With T1 = 1, the index is just i,
            // and the root is used for i = 0.
            for (int i = 0; i < T2; i++)
            {
                if (T1 == 1)
                {
                    if (i == 0)
                    {
                        H.Add(m_rectD[0]);
                    }
                    else
                    {
                        H.Add(m_rectD[0].transform.Find((i).ToString()).gameObject);
                    }
                }
                else
                {
                    H.Add(m_rectD[0].transform.Find(((i + 1) * T1 - 1).ToString()).gameObject);
                }
            }
            // W is the front bottom row, indices 0 to T1−1. Index 0 is the root itself.
            for (int i = 0; i < T1; i++)
            {
                if (i == 0)
                {
                    W.Add(m_rectD[0]);
                }
                else
                {
                    W.Add(m_rectD[0].transform.Find((i).ToString()).gameObject);
                }
                for (int j = 0; j < T2; j++)
                {
                    for (int k = 0; k < T3; k++)
                    {
                        // Finds is the index of the block at column i, row j and layer k, matching
                        // SetHezi's layout. For example, with T1 = 2 and T2 = 3, (1, 2, 1) gives
                        // 2·2 + 6·1 + 1 = 11.
                        Finds = j * T1 + T1 * T2 * k + i;
                        if (i == 0 && j == 0 && k == 0)
                        {
                            if (T1 == 1 && T2 == 1 && T3 == 1)
                            {
                                S.Add(m_rectD[0]);
                            }
                            continue;
                        }
                        else
                        {
                            // Every non-root block is appended after the root, so m_rectD becomes
                            // a flat list of all T1·T2·T3 blocks, ordered by column, then row,
                            // then layer. MoveButtonToRectDX/DY index into it block by block.
                            m_rectD.Add(m_rectD[0].transform.Find(Finds.ToString()).gameObject);
                            // S collects the top-right column that runs back through the layers.
                            if (i == T1 - 1 && j == T2 - 1)
                            {
                                S.Add(m_rectD[0].transform.Find(Finds.ToString()).gameObject);
                            }
                        }

                    }
                }
            }
            // Everything starts hidden and is revealed one dimension at a time.
            for (int i = 0; i < m_rectD.Count; i++)
            {
                m_rectD[i].SetActive(false);
            }
            // Step 1: a copy of the first digit sits 1.2 below the middle of W, lines run to each
            // W block, and the bottom row is shown.
            m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().color = Color.blue;
            GameObject MoveText = Instantiate(m_inputText.transform.Find("1").Find("text").gameObject);
            float X = W[0].transform.position.x + (W[W.Count - 1].transform.position.x - W[0].transform.position.x) / 2;
            MoveText.transform.position = new Vector3(X, W[0].transform.position.y - 1.2f);
            drawBundleLines(W, MoveText, 1);
            for (int i = 0; i < W.Count; i++)
            {
                W[i].SetActive(true);
            }

            yield return new WaitForSeconds(0.5f);
            Destroy(MoveText);
            VectorLine.Destroy(ListLines);
            ListLines.Clear();
            yield return new WaitForSeconds(0.25f);
            m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().color = Color.gray;
            m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().color = Color.blue;
            m_inputText.transform.Find("sign1").GetComponent<TextMesh>().color = Color.blue;
            MoveText = Instantiate(m_inputText.transform.Find("2").Find("text").gameObject);
            // Step 2: X is reused here as a y value. The copy sits 2 units right of H at its
            // mid-height.
            X = H[0].transform.position.y + (H[H.Count - 1].transform.position.y - H[0].transform.position.y) / 2;
            MoveText.transform.position = new Vector3(H[0].transform.position.x + 2f, X);
            drawBundleLines(H, MoveText, 2);
            // W.Count × H.Count = T1·T2, so this shows children 1 to T1·T2−1, the whole front
            // layer.
            for (int i = 1; i < W.Count * H.Count; i++)
            {
                m_rectD[0].transform.Find((i).ToString()).gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(0.5f);
            Destroy(MoveText);
            VectorLine.Destroy(ListLines);
            ListLines.Clear();
            yield return new WaitForSeconds(0.25f);
            m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().color = Color.gray;
            m_inputText.transform.Find("sign1").GetComponent<TextMesh>().color = Color.gray;
            m_inputText.transform.Find("3").Find("text").GetComponent<TextMesh>().color = Color.blue;
            m_inputText.transform.Find("sign2").GetComponent<TextMesh>().color = Color.blue;
            MoveText = Instantiate(m_inputText.transform.Find("3").Find("text").gameObject);
            // Step 3: lines run from the third digit to the back-running column S, then every
            // block is shown.
            X = S[0].transform.position.y + (S[S.Count - 1].transform.position.y - S[0].transform.position.y) / 2;
            MoveText.transform.position = new Vector3(S[0].transform.position.x + 2f, X);
            drawBundleLines(S, MoveText, 3);

            for (int i = 1; i < m_rectD.Count; i++)
            {
                m_rectD[i].SetActive(true);
            }

            yield return new WaitForSeconds(0.5f);

            VectorLine.Destroy(ListLines);
            ListLines.Clear();
            Destroy(MoveText);
            Destroy(m_inputText);
            m_hezi.SetActive(true);
            // The box reappears over the revealed targets before the carry loop starts.
            MoveButtonToRectX();
        }
    }

    IEnumerator MoveText()
    {
        // Lines follow the count text to each button while the buttons spread out.
        m_isDrawLine1 = true;
        // Centres the buttons on x = 0. For example, 4 buttons give PosX = 14/9 × 3/2 ≈ 2.33, so x
        // = −2.33, −0.78, 0.78 and 2.33.
        float PosX = (14 / 9f) * (m_button.Count - 1) / 2;
        for (int i = 0; i < m_button.Count; i++)
        {
            iTween.MoveTo(m_button[i], iTween.Hash("x", -PosX + i * (14 / 9f), "easeType", "linear", "time", 0.5f));
        }

        // The waits are 0.55 s, just longer than the 0.5 s tweens, so each move has ended before
        // the next step.
        yield return new WaitForSeconds(0.55f);
        m_isDrawLine1 = false;
        Destroy(m_inputText);
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for (int i = 0; i < m_button.Count; i++)
        {
            iTween.MoveTo(m_button[i], iTween.Hash("y", 5.05f, "easeType", "linear", "time", 0.5f));
        }

        yield return new WaitForSeconds(0.55f);
        if (m_currentLevel > 2)
        {
            StartCoroutine(SetRect());
        }
        else
        {
            MoveButtonToRectX();
        }
    }

    /// <summary>
    /// Level 3 only: turns the volume number into that many loose blocks, then packs them into the
    /// box.
    /// </summary>
    IEnumerator SetRect()
    {
        List<GameObject> tempRect = new List<GameObject>();
        m_text.GetComponent<TextMesh>().color = Color.blue;
        for (int k = 0; k < int.Parse(m_text.GetComponent<TextMesh>().text); k++)
        {
            tempRect.Add(Instantiate(m_rectPrefab));
            // The grid holds 10 per row. For example, k = 13 lands at x = −7 + 3·0.8 = −4.6 and y
            // = 1.5 − 0.9 = 0.6.
            tempRect[k].transform.position = new Vector3(-7 + k % 10 * 0.8f, 1.5f - k / 10 * 0.9f, 0);
            tempRect[k].SetActive(false);
            // Each empty mover starts just above the number and flies to its block's grid spot,
            // pulling a line behind it.
            m_moveRect.Add(new GameObject("temp"));
            m_moveRect[k].transform.position = new Vector3(m_text.transform.position.x, m_text.transform.position.y + 0.5f, 0);
        }

        m_isDrawLine = true;
        for (int k = 0; k < m_moveRect.Count; k++)
        {
            iTween.MoveTo(m_moveRect[k], iTween.Hash("x", tempRect[k].transform.position.x, "y", tempRect[k].transform.position.y, "easeType", "linear", "time", 0.5f));
        }

        yield return new WaitForSeconds(0.5f);

        m_isDrawLine = false;
        for (int k = 0; k < m_moveRect.Count; k++)
        {
            Destroy(m_moveRect[k]);
            tempRect[k].SetActive(true);
        }
        m_moveRect.Clear();
        yield return new WaitForSeconds(0.25f);
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        Destroy(m_text);

        // Each loose block flies to its slot in the box. Index j + k·(w·h·d) pairs block and slot
        // one-to-one, because the volume equals count × w·h·d.
        for (int k = 0; k < m_Num[m_currentTest][0]; k++)
        {
            for (int j = 0; j < m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3]; j++)
            {
                float objSizeX = k * m_Num[m_currentTest][1] * m_rectSizeX + (m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x) + m_rectSizeX / 2
                    + j % m_Num[m_currentTest][1] * m_rectSizeX + j / (m_Num[m_currentTest][1] * m_Num[m_currentTest][2]) * 0.25f;
                float objSizeY = -4.15f + j / m_Num[m_currentTest][1] % m_Num[m_currentTest][2] * m_rectSizeY + j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] * 0.15f;

                iTween.MoveTo(tempRect[(j + k * m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3])], iTween.Hash("x", objSizeX, "y", objSizeY, "easeType", "linear", "time", 0.5f));
            }
        }

        yield return new WaitForSeconds(0.55f);

        // The real targets replace the loose blocks, which are then destroyed.
        m_hezi.SetActive(true);

        for (int k = 0; k < m_rectD.Count; k++)
        {
            m_rectD[k].SetActive(true);
        }

        for (int k = 0; k < tempRect.Count; k++)
        {
            Destroy(tempRect[k]);
        }

        tempRect.Clear();

        MoveButtonToRectX();
    }

    /// <summary>
    /// Head of the carry loop. It either sends the next button for the front stack or judges the
    /// round.
    /// </summary>
    void MoveButtonToRectX()
    {
        // While buttons are left and nothing has gone wrong, the last button moves over the front
        // stack.
        if (m_button.Count > 0 && m_currentTestIsCorrect == true)
        {
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY", "onCompleteTarget", this.gameObject));
        }
        else
        {
            // rectCount is the number of blocks in one stack.
            float rectCount = m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3];
            if (m_currentTestIsCorrect == false)
            {
                // A wrong round flags the front stack, which on overflow is the surplus stack set
                // down outside the box. It flags the stack's blocks but not their "R" and "U" face
                // sprites.
                m_error.Add(m_rectR[0]);
                foreach (Transform child in m_rectR[0].transform)
                {
                    if (child.gameObject.name != "R" && child.gameObject.name != "U")
                    {
                        m_error.Add(child.gameObject);
                    }
                }

                UpdateStatusBarOnFailure();
            }
            else if (m_currentLevel < 2 && m_loop * rectCount != m_rectD.Count)
            {
                // Below level 2, the delivered blocks must equal the target count. For example,
                // with 3×1×1 and the guess 4,1,1, one stack fills 3 of 4, so m_rectD[3] is
                // flagged. With the guess 2,1,1, the extra block was already flagged in
                // MoveButtonToRectDY.
                for (int i = 0; i < m_rectD.Count; i++)
                {
                    if (i >= m_loop * rectCount)
                    {
                        m_error.Add(m_rectD[i]);
                    }
                }

                UpdateStatusBarOnFailure();

                m_currentTestIsCorrect = false;
            }
            else if (m_currentLevel > 1 && m_loop != m_rectD.Count)
            {
                // From level 2, each target is a stack root. Roots at index m_loop and above are
                // unfilled and are flagged along with their blocks. For example, if 4 stacks are
                // needed and 3 are picked, m_rectD[3] is flagged.
                for (int i = 0; i < m_rectD.Count; i++)
                {
                    if (i >= m_loop)
                    {
                        m_error.Add(m_rectD[i]);
                        foreach (Transform child in m_rectD[i].transform)
                        {
                            if (child.gameObject.name != "R" && child.gameObject.name != "U")
                            {
                                m_error.Add(child.gameObject);
                            }
                        }
                    }
                }

                UpdateStatusBarOnFailure();

                m_currentTestIsCorrect = false;
            }
            else
            {
                // Success advances the test. For example, after the third success, the bar shows
                // 3/7.
                m_currentTest++;

                float percentage = (float)m_currentTest / (float)m_maxTest;

                UpdateStatusBarOnSuccess(percentage);
            }
            if (m_error.Count > 0)
            {
                StartCoroutine(Error());
            }
            else
            {
                // A MoveTo with only a time acts as a 1.5 s timer before Finish.
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
            }
        }
    }

    /// <summary>
    /// Blinks white and red three times, 0.25 s per phase, ending red, then finishes the round.
    /// </summary>
    IEnumerator Error()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < m_error.Count; j++)
            {
                m_error[j].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_error[j].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_error[j].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }

            yield return new WaitForSeconds(0.25f);

            for (int j = 0; j < m_error.Count; j++)
            {
                m_error[j].GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                m_error[j].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                m_error[j].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
            }

            yield return new WaitForSeconds(0.25f);
        }

        yield return new WaitForSeconds(0.5f);
        Finish();
    }

    void MoveButtonToRectY()
    {
        // The target y is the top of the front stack: root y + 1.48 + (h−1)·block height. Dividing
        // the gap by the line's world height and multiplying by its current scale gives a scale
        // that makes the line as tall as the gap. For example, a gap of 3 and a height of 1.5 at
        // scale 1 give scale 2.
        float scaleY = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 1.48f + (m_Num[m_currentTest][2] - 1) * m_rectSizeY);
        scaleY = scaleY / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
        iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", scaleY, "easeType", "linear", "time", 0.5f));

        iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 1.48f + (m_Num[m_currentTest][2] - 1) * m_rectSizeY, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", this.gameObject));

    }

    void MoveButtonToRectDX()
    {

        // Parenting the stack to the button makes it ride along on the horizontal move.
        // MoveButtonToRectDY detaches it again.
        m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform);

        if (m_currentLevel < 2)
        {
            float rectCount = m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3];
            // In the flat list, the next free target block is at index m_loop·rectCount.
            if (m_loop * rectCount < m_rectD.Count)
            {
                iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_loop * (int)rectCount].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
            }
            else
            {
                // With no free target, the round is marked wrong. The button goes to the box (if
                // there are no targets) or past the last target by two blocks plus one stack
                // width, so the surplus stack lands outside.
                m_currentTestIsCorrect = false;
                if (m_rectD.Count == 0)
                {
                    iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_hezi.transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_rectD.Count - 1].transform.position.x + m_rectSizeX * 2 + m_Num[m_currentTest][1] * m_rectSizeX, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
                }
            }
        }
        else
        {
            // From level 2, m_rectD[m_loop] is the root of the next unfilled target stack.
            if (m_loop < m_rectD.Count)
            {
                iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_loop].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
            }
            else
            {
                m_currentTestIsCorrect = false;
                iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_rectD.Count - 1].transform.position.x + m_rectSizeX * 2 + m_Num[m_currentTest][1] * m_rectSizeX, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
            }
        }

    }

    void MoveButtonToRectDY()
    {
        // The stack is detached first. Its world position is kept, and it is dropped from where
        // the button left it.
        m_rectR[0].transform.SetParent(m_parent.transform);
        if (m_currentLevel < 2)
        {
            List<GameObject> Rect = new List<GameObject>();
            float rectCount = m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3];

            if (m_loop * rectCount < m_rectD.Count)
            {
                // The stack is split into its root plus children "1" to "rectCount−1", each
                // detached so it can move on its own.
                for (int i = 0; i < rectCount; i++)
                {
                    if (i == 0)
                    {
                        Rect.Add(m_rectR[0]);
                    }
                    else
                    {
                        Rect.Add(m_rectR[0].transform.Find(i.ToString()).gameObject);
                        Rect[i].transform.SetParent(m_parent.transform);
                    }

                }

                for (int i = 0; i < Rect.Count; i++)
                {
                    // Block i goes onto target m_loop·rectCount+i, one sortingOrder above it, so
                    // it covers the gray block. Blocks past the end are flagged but not yet
                    // judged; MoveButtonToRectX catches the count mismatch.
                    if (m_rectD.Count > m_loop * rectCount + i)
                    {
                        Rect[i].transform.GetComponent<SpriteRenderer>().sortingOrder = m_rectD[(int)(m_loop * rectCount + i)].GetComponent<SpriteRenderer>().sortingOrder + 1;
                        Rect[i].transform.Find("U").GetComponent<SpriteRenderer>().sortingOrder = m_rectD[(int)(m_loop * rectCount + i)].transform.Find("U").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        Rect[i].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = m_rectD[(int)(m_loop * rectCount + i)].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder + 1;

                        iTween.MoveTo(Rect[i], iTween.Hash("x", m_rectD[(int)(m_loop * rectCount + i)].transform.position.x, "y", m_rectD[(int)(m_loop * rectCount + i)].transform.position.y, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        m_error.Add(Rect[i]);
                    }
                }
                // A timer so that RemoveButton runs after the 0.5 s moves.
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
            }
            else
            {
                // On overflow, the whole stack is lowered to the box's height, or to the last
                // target's height.
                if (m_rectD.Count < 1)
                {
                    iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_hezi.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_rectD.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
                }
            }
        }
        else
        {
            if (m_loop < m_rectD.Count)
            {
                iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_loop].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_rectD.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
            }

        }

    }

    void RemoveButton()
    {

        // On success, the delivered stack leaves m_rectR but stays in the scene, and the rest
        // shift 3 left into the front slot. On failure, m_rectR[0] stays so that MoveButtonToRectX
        // can flag it.
        if (m_currentTestIsCorrect)
        {
            m_rectR.Remove(m_rectR[0]);
            for (int i = 0; i < m_rectR.Count; i++)
            {
                iTween.MoveBy(m_rectR[i], iTween.Hash("x", -3f, "easeType", "linear", "time", 0.5f));
            }
        }
        iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -10f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", this.gameObject));
    }

    void MoveButton()
    {
        // Counts the delivered stack, then drops the spent button from the end before looping.
        m_loop++;

        Destroy(m_button[m_button.Count - 1]);

        m_button.Remove(m_button[m_button.Count - 1]);

        MoveButtonToRectX();
    }

    /// <summary>
    /// Builds a box for T stacks of T1×T2×T3 and fills m_rectD with gray targets. m_rectD must be
    /// empty on entry, so m_rectD[i] is the root just added.
    /// </summary>
    void SetHezi(int T, int T1, int T2, int T3)
    {
        m_hezi = Instantiate(m_heziPrefab);
        m_hezi.transform.SetParent(m_parent.transform);
        m_hezi.transform.position = new Vector3(-5.4f, -4.1f);

        GameObject hezi = null;

        float scaleX = 1;
        float scaleY = 1;
        hezi = m_hezi.transform.Find("down").gameObject;

        // The bottom edge's middle piece is stretched so that L plus M spans T·T1 block widths,
        // and the R end is moved to M's right edge.
        scaleX = (m_rectSizeX * T * T1 - hezi.transform.Find("L").GetComponent<Renderer>().bounds.size.x) / hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
        hezi.transform.Find("M").localScale = new Vector3(scaleX, 1, 1);

        hezi.transform.Find("R").position = new Vector3(hezi.transform.Find("M").position.x + hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x, hezi.transform.Find("R").transform.position.y);

        // The panel is scaled to T1·T·block width by T2·block height. Dividing by the current
        // bounds gives the right scale because a fresh instance has scale 1.
        scaleX = m_rectSizeX * T1 * T / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
        scaleY = m_rectSizeY * T2 / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.y;
        m_hezi.transform.Find("M").localScale = new Vector3(scaleX, scaleY, 1);

        // The right side is shifted by the change in panel width, plus 0.034.
        float dis = m_heziPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
        m_hezi.transform.Find("R").transform.position = new Vector3(m_hezi.transform.Find("R").position.x - dis + 0.034f, m_hezi.transform.Find("R").position.y);

        // Each side post's middle is stretched so that it and its U cap span T2 rows, and the caps
        // are moved to the post tops.
        scaleY = (m_rectSizeY * T2 - m_hezi.transform.Find("R").Find("U").GetComponent<Renderer>().bounds.size.y) / m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y;
        m_hezi.transform.Find("L").Find("M").localScale = new Vector3(1, scaleY);
        m_hezi.transform.Find("L").Find("U").position = new Vector3(m_hezi.transform.Find("L").Find("U").position.x, m_hezi.transform.Find("L").Find("M").position.y + m_hezi.transform.Find("L").Find("M").GetComponent<Renderer>().bounds.size.y);

        m_hezi.transform.Find("R").Find("M").localScale = new Vector3(1, scaleY);
        m_hezi.transform.Find("R").Find("U").position = new Vector3(m_hezi.transform.Find("R").Find("U").position.x, m_hezi.transform.Find("R").Find("M").position.y + m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y);

        GameObject tempHezi = null;
        // Each extra layer is a copy offset by 0.24/0.14 per layer. Copying the previous copy
        // makes the sortingOrder drop add up, so layer i draws its right side i below the front.
        for (int i = 1; i < T3; i++)
        {
            if (tempHezi == null)
            {
                tempHezi = Instantiate(m_hezi);
            }
            else
            {
                tempHezi = Instantiate(tempHezi);
            }
            tempHezi.transform.SetParent(m_hezi.transform);
            tempHezi.transform.position = new Vector3(m_hezi.transform.position.x + i * 0.24f, m_hezi.transform.position.y + i * 0.14f);
            tempHezi.transform.Find("R").Find("U").Find("R").GetComponent<SpriteRenderer>().sortingOrder -= 1;
            tempHezi.transform.Find("R").Find("U").GetComponent<SpriteRenderer>().sortingOrder -= 1;
            tempHezi.transform.Find("R").Find("M").GetComponent<SpriteRenderer>().sortingOrder -= 1;
            tempHezi.transform.Find("R").Find("D").GetComponent<SpriteRenderer>().sortingOrder -= 1;
        }

        // The gray targets use the source-stack layout, anchored at the box's bottom-left corner
        // and y −4.15. sortingOrder is lowered by 3·layer + 1, so carried blocks, at +1 over a
        // target, sit on top.
        for (int i = 0; i < T; i++)
        {
            for (int j = 0; j < T1 * T2 * T3; j++)
            {
                hezi = Instantiate(m_rectPrefab);
                hezi.GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 0.75f);
                hezi.transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 0.75f);
                hezi.transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 0.75f);

                float objSizeX = i * T1 * m_rectSizeX + (m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x) + m_rectSizeX / 2
                    + j % T1 * m_rectSizeX + j / (T1 * T2) * 0.25f;
                float objSizeY = -4.15f + j / T1 % T2 * m_rectSizeY + j / T1 / T2 * 0.15f;
                hezi.GetComponent<SpriteRenderer>().sortingOrder -= (j / T1 / T2 * 3) + 1;
                hezi.transform.Find("U").GetComponent<SpriteRenderer>().sortingOrder -= (j / T1 / T2 * 3) + 1;
                hezi.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder -= (j / T1 / T2 * 3) + 1;

                hezi.transform.position = new Vector3(objSizeX, objSizeY);
                if (j == 0)
                {
                    m_rectD.Add(hezi);
                    m_rectR[i].name = (i).ToString();
                    m_rectD[i].transform.SetParent(m_parent.transform);
                }
                else
                {
                    hezi.transform.SetParent(m_rectD[i].transform);
                    hezi.name = (j).ToString();
                }
            }
        }
    }

    /// <summary>
    /// T chooses the anchor: 1 above the text to block centres; 2 left of the text to each block's
    /// upper-right corner; 3 left of the text to each U face; 4 above the text; any other value
    /// below the text.
    /// </summary>
    void drawBundleLines(List<GameObject> t1, GameObject t2, int T)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int k = 0; k < t1.Count; k++)
        {
            if (T == 1)
            {
                linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.4f);
                linePoints[1] = new Vector2(t1[k].transform.position.x, t1[k].transform.position.y);
            }
            else if (T == 2)
            {
                linePoints[0] = new Vector2(t2.transform.position.x - 0.4f, t2.transform.position.y);
                linePoints[1] = new Vector2(t1[k].transform.position.x + t1[k].GetComponent<Renderer>().bounds.size.x / 2, t1[k].transform.position.y + t1[k].GetComponent<Renderer>().bounds.size.y / 2);
            }
            else if (T == 3)
            {
                linePoints[0] = new Vector2(t2.transform.position.x - 0.4f, t2.transform.position.y);
                linePoints[1] = new Vector2(t1[k].transform.Find("U").position.x + 0.415f, t1[k].transform.Find("U").position.y + 0.07f);
            }
            else if (T == 4)
            {
                linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.5f);
                linePoints[1] = new Vector2(t1[k].transform.position.x, t1[k].transform.position.y);
            }
            else
            {
                linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.5f);
                linePoints[1] = new Vector2(t1[k].transform.position.x, t1[k].transform.position.y);
            }
            // One 0.025-wide blue line per target.
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // Switches Vectrosity's canvas to world space with sortingOrder 100, so the lines sit in
        // the same space as the sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject vecCanvas = GameObject.Find("VectorCanvas");
            vecCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vecCanvas.GetComponent<Canvas>().sortingOrder = 100;
        }
    }
}
