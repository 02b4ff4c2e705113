/*
 * Runs a hundred-grid grouping exercise. A 10×10 board of numbered cells, some leading ones
 * pre-filled, sits above a frame that the player fills row by row by clicking the cell that ends
 * each group. Start loads the prefabs, rolls each test's group width, row count and pre-filled
 * count in InitGameVariables, then BuildSectionUI lays out the grid, frame and width label under
 * one root object. Clicks go through MouseActions to MouseEnter/MouseExit for hover previews, or
 * to MouseDown, which copies the chosen run of cells and chains MoveR, then MoveDown or MoveError,
 * then ToFinish. m_clickNum, m_loop and m_setKuangNum carry progress between these steps,
 * m_duringAnimation blocks input while tweens run, and SetScene adds a second frame for tests that
 * have one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IPFHundredsPitManager : SectionManager
{
    /// <summary>
    /// Root for everything built per test; NewTest destroys it to wipe the grid, frames, label and
    /// copies in one call.
    /// </summary>
    GameObject m_parent;

    /// <summary>
    /// Frame currently being filled; SetScene swaps in the second frame while the first stays in
    /// the scene.
    /// </summary>
    GameObject m_kuang;
    /// <summary>
    /// Width label above the current frame, made a child of m_kuang so it travels with it.
    /// </summary>
    GameObject m_line;
    /// <summary>
    /// Clickable grid cells in cell-number order; index i here is cell m_hideRect.Count + i + 1,
    /// which is how MouseDown maps a cell name back to an index.
    /// </summary>
    List<GameObject> m_rect = new List<GameObject>();
    /// <summary>
    /// Pre-filled leading cells, one per m_hide value, with collider and click script removed so
    /// they never raise mouse events.
    /// </summary>
    List<GameObject> m_hideRect = new List<GameObject>();
    /// <summary>
    /// Copies of the cells chosen by the latest click while they travel to the frame; MoveDown
    /// empties it once a row is accepted, and MoveError may append red placeholders.
    /// </summary>
    List<GameObject> m_clickRect = new List<GameObject>();
    /// <summary>
    /// Cell the finger is currently over on tablets, committed as a click when the finger lifts.
    /// </summary>
    GameObject m_iosClickObj = null;

    /// <summary>
    /// Index of the test in progress; ToFinish advances it only after a correct answer.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Test count: level 0 keeps 7, level 1 sets 3, and every other level sets 2.
    /// </summary>
    int m_maxTest = 7;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// True from a click until the tween chain hands control back; MouseActions drops every event
    /// while it is set.
    /// </summary>
    bool m_duringAnimation;

    int m_currentLevel;
    /// <summary>
    /// Per test, the row width (cells per group) of the first and second frame; a 0 in the second
    /// column means the test has one frame.
    /// </summary>
    int[][] m_Num;
    /// <summary>
    /// Per test, the row count of the first and second frame.
    /// </summary>
    int[][] m_Num1;
    /// <summary>
    /// Per test, how many leading cells start pre-filled; this stays 0 for levels other than 1 and
    /// 2.
    /// </summary>
    int[] m_hide;
    /// <summary>
    /// Count of m_rect cells already taken in the current frame; the next selection always starts
    /// at this index.
    /// </summary>
    int m_clickNum;
    /// <summary>
    /// Grid pitch in world units, used for cell spacing, frame size and row height alike.
    /// </summary>
    float m_rectSizeX;
    /// <summary>
    /// Row of the current frame being filled, counted from 0.
    /// </summary>
    int m_loop = 0;
    /// <summary>
    /// 0 while filling the first frame, 1 for the second; it also selects which column of m_Num and
    /// m_Num1 a group is checked against.
    /// </summary>
    int m_setKuangNum = 0;
    /// <summary>
    /// Whether a finger is down on a tablet, so that sliding into a cell previews it.
    /// </summary>
    bool m_isDown = false;

    GameObject m_BK;
    GameObject m_rectPrefab;
    GameObject m_kuangPrefab;
    GameObject m_linePrefab;

    /// <summary>
    /// Order matters: InitGameVariables reads m_rectPrefab and m_BK loaded just before it, and
    /// BuildSectionUI needs the m_hide, m_Num and m_Num1 it fills.
    /// </summary>
    void Start()
    {
        base.BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }


    void Update()
    {

    }

    /// <summary>
    /// Fetches the four prefabs from the section's asset bundle and points the text of the cell and
    /// line prefabs at the default Chinese font, so every later Instantiate inherits that font.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font tempFont = ResourceManager.Instance.defaultChineseFont;
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK");
        m_kuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_kuang");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Rect");
        m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = tempFont;
        // A TextMesh draws through its MeshRenderer, so the renderer also gets the font's
        // material, which holds the glyph texture.
        m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tempFont.material;
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_line");
        m_linePrefab.transform.Find("text").GetComponent<TextMesh>().font = tempFont;
        m_linePrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tempFont.material;
    }

    /// <summary>
    /// Rolls every test up front. Stepping b back one makes the for loop repeat the same column
    /// with a fresh roll until width × rows fits in 99 minus the pre-filled cells.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        if (m_currentLevel == 1)
        {
            m_maxTest = 3;
        }
        else if (m_currentLevel != 0)
        {
            m_maxTest = 2;
        }
        m_Num = new int[m_maxTest][];
        m_Num1 = new int[m_maxTest][];
        m_hide = new int[m_maxTest];
        for (int a = 0; a < m_maxTest; a++)
        {
            m_Num[a] = new int[2];
            m_Num1[a] = new int[2];
            if (m_currentLevel == 1)
            {
                // Integer Random.Range excludes its upper bound, so this rolls 5..20, and integer
                // division snaps it to a multiple of 5 (17 / 5 * 5 = 15), giving 5, 10, 15 or 20.
                m_hide[a] = (UnityEngine.Random.Range(5, 21) / 5 * 5);
            }
            if (m_currentLevel == 2)
            {
                // Same snapping in steps of 10 over 10..50, e.g. 37 / 10 * 10 = 30.
                m_hide[a] = (UnityEngine.Random.Range(10, 51) / 10 * 10);
            }
            for (int b = 0; b < 2; b++)
            {
                if (m_currentLevel == 0)
                {
                    if (b == 0)
                    {
                        if (a == m_maxTest - 1)
                        {
                            // Level 0's last test always has a width of 10; earlier tests get 2 to
                            // 5.
                            m_Num[a][b] = 10;
                        }
                        else {
                            m_Num[a][b] = UnityEngine.Random.Range(2, 6);
                        }

                        // Rows are 3 to 9 at every level.
                        m_Num1[a][b] = UnityEngine.Random.Range(3, 10);
                        // Decrementing b reruns this column with a new roll, so no single frame
                        // asks for more cells than are free beyond the pre-filled ones.
                        if (m_Num[a][b] * m_Num1[a][b] > 99 - m_hide[a])
                        {
                            b--;
                        }
                    }
                    else
                    {
                        // A zero width in column 1 means there is no second frame, so MoveDown
                        // goes straight to ToFinish.
                        m_Num[a][b] = 0;
                        m_Num1[a][b] = 0;
                    }
                }
                if (m_currentLevel == 1)
                {
                    if (b == 0)
                    {
                        // Width is 2 for the first test, then 5 and 10 (a * 5). Only the row count
                        // is re-rolled: with width 10 and 20 pre-filled cells it re-rolls until
                        // rows ≤ 7, since 10 × 8 = 80 > 79.
                        m_Num[a][0] = a == 0 ? 2 : a * 5;
                        m_Num1[a][b] = UnityEngine.Random.Range(3, 10);
                        if (m_Num[a][b] * m_Num1[a][b] > 99 - m_hide[a])
                        {
                            b--;
                        }
                    }
                    else {
                        m_Num[a][b] = 0; 
                        m_Num1[a][b] = 0;
                    }
                }

                if (m_currentLevel == 2)
                {
                    if (b == 0)
                    {
                        m_Num[a][0] = a == 0 ? 2 : a * 5;
                        m_Num1[a][b] = UnityEngine.Random.Range(3, 10);
                        if (m_Num[a][b] * m_Num1[a][b] > 99 - m_hide[a])
                        {
                            b--;
                        }
                    }
                    else
                    {
                        // Level 2 always adds a second frame 10 wide with its own row roll; with
                        // 50 pre-filled cells that needs rows ≤ 4.
                        m_Num[a][b] = 10;
                        m_Num1[a][b] = UnityEngine.Random.Range(3, 10);
                        if (m_Num[a][b] * m_Num1[a][b] > 99 - m_hide[a])
                        {
                            b--;
                        }
                    }
                }

                if (m_currentLevel == 3)
                {
                    if (b == 0)
                    {
                        // Level 3 swaps widths between tests: 4 then 2 in the first test, 2 then 4
                        // in the second.
                        m_Num[a][0] = a == 0 ? 4 : 2;
                        m_Num1[a][b] = UnityEngine.Random.Range(3, 10);
                        if (m_Num[a][b] * m_Num1[a][b] > 99 - m_hide[a])
                        {
                            b--;
                        }
                    }
                    else
                    {
                        m_Num[a][b] = a == 0 ? 2 : 4;
                        m_Num1[a][b] = UnityEngine.Random.Range(3, 10);
                        if (m_Num[a][b] * m_Num1[a][b] > 99 - m_hide[a])
                        {
                            b--;
                        }
                    }
                }

                if (m_currentLevel == 4)
                {
                    if (b == 0)
                    {
                        // Level 4's first test is 3 then 4 wide. Its second test is one 12-wide
                        // frame, re-rolled until rows ≤ 8 because 12 × 9 = 108 > 99.
                        m_Num[a][0] = a == 0 ? 3 : 12;
                        m_Num1[a][b] = UnityEngine.Random.Range(3, 10);
                        if (m_Num[a][b] * m_Num1[a][b] > 99 - m_hide[a])
                        {
                            b--;
                        }
                    }
                    else
                    {
                        m_Num[a][b] = a == 0 ? 4 : 0;
                        // The second test's second column gets zero width and zero rows, so its 0
                        // × 0 check never re-rolls.
                        m_Num1[a][b] = a == 0 ? UnityEngine.Random.Range(3, 10) : 0;
                        if (m_Num[a][b] * m_Num1[a][b] > 99 - m_hide[a])
                        {
                            b--;
                        }
                    }
                }
            }
        }
        m_currentTestIsCorrect = true;

        // Pitch is the prefab's cell sprite width less 0.025, so neighbouring cells overlap
        // slightly.
        m_rectSizeX = m_rectPrefab.transform.Find("index").GetComponent<SpriteRenderer>().bounds.size.x - 0.025f;
        // Swaps the scene object named Background to this section's backdrop sprite.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Rebuilds the board for m_currentTest from scratch and resets the per-test click state;
    /// NewTest calls it again after destroying the previous root.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");
        m_clickNum = 0;
        m_loop = 0;
        m_setKuangNum = 0;
        m_isDown = false;
        //根据隐藏数量生成隐藏的方框(存在两个列表当中)
        for (int a = 0; a < 100; a++)
        {
            // Cell numbers are a + 1, so with m_hide 15, cells 1–15 go to m_hideRect and 16–100 go
            // to m_rect; the name doubles as the number parsed on click.
            if (m_hide[m_currentTest] > a)
            {
                m_hideRect.Add(Instantiate(m_rectPrefab));
                m_hideRect[a].name = (a + 1).ToString();
                m_hideRect[a].transform.Find("text").GetComponent<TextMesh>().text = m_hideRect[a].name;
                // Ten columns run rightward from x = -7.5 and rows step down from y = 2.75; cell
                // 23 (a = 22) lands at column index 2, row index 2.
                m_hideRect[a].transform.position = new Vector3(-7.5f + (a % 10) * m_rectSizeX, 2.75f - (a / 10) * m_rectSizeX, 0);
                // The down child marks the cell as already taken.
                m_hideRect[a].transform.Find("down").gameObject.SetActive(true);
                m_hideRect[a].transform.SetParent(m_parent.transform);
                Destroy(m_hideRect[a].GetComponent<BoxCollider2D>());
                Destroy(m_hideRect[a].GetComponent<OnMouseAction>());
            }
            else
            {
                m_rect.Add(Instantiate(m_rectPrefab));
                // m_rect is indexed by its own count, not by a, because the hidden cells come
                // first.
                m_rect[m_rect.Count - 1].name = (a + 1).ToString();
                m_rect[m_rect.Count - 1].transform.Find("text").GetComponent<TextMesh>().text = m_rect[m_rect.Count - 1].name;
                m_rect[m_rect.Count - 1].transform.position = new Vector3(-7.5f + (a % 10) * m_rectSizeX, 2.75f - (a / 10) * m_rectSizeX, 0);
                m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
            }
        }
        //创建框
        m_kuang = Instantiate(m_kuangPrefab);
        // Among the rolled widths only 12 (level 4's second test) exceeds 10, so only that frame
        // starts further left.
        m_kuang.transform.position = m_Num[m_currentTest][0] > 10 ? new Vector3(-0.6f, -3.5f, 0) : new Vector3(0.2f, -3.5f, 0);
        m_kuang.transform.SetParent(m_parent.transform);
        // Scales the bottom edge to width × pitch and both sides to rows × pitch by dividing each
        // target length by the child's rendered size on the fresh instance.
        m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX * m_Num[m_currentTest][0] / m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, 1, 1);
        m_kuang.transform.Find("L").localScale = new Vector3(1, m_rectSizeX * m_Num1[m_currentTest][0] / m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 1);
        m_kuang.transform.Find("R").localScale = new Vector3(1, m_rectSizeX * m_Num1[m_currentTest][0] / m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 1);
        // The left side and lower-left corner sit at the bottom edge's origin, the right side and
        // lower-right corner one edge-width further right, and the upper corners at the tops of
        // the sides; these steps must follow the scaling because they read the scaled bounds.
        m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y + m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 0);
        m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0);
        m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0);
        m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y + m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 0);
        //创建线

        m_line = Instantiate(m_linePrefab);
        // Stretches the label's line to the frame's width, then centres it over the bottom edge at
        // the height of the frame's top.
        float temp = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x / m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
        m_line.transform.Find("line").localScale = new Vector3(temp, 1, 1);

        float posX = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x / 2 + m_kuang.transform.Find("down").position.x;
        float posY = m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y + m_kuang.transform.Find("down").position.y;
        m_line.transform.position = new Vector3(posX, posY, 0);
        // The end marks go to plus and minus half the scaled line width, relative to the label's
        // centre.
        m_line.transform.Find("L").localPosition = new Vector3(-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
        m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
        // Shows the group width; parenting the label to m_kuang makes it slide with the frame in
        // SetScene.
        m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
        m_line.transform.SetParent(m_kuang.transform);

        m_currentTestIsCorrect = true;
        // Shrinks the player sprite, parks it at the left and draws it above the board.
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-9f, -1.7f, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Routes pointer events. The base handling runs first, then board cells go to the hover and
    /// click handlers.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (this.p_blocked)
        {
            return;
        }
        if (sender == this.p_redo && eventString == "down")
        {
            this.RedoCurrentTest();
        }
        // Status bar elements are not board cells and must not reach MouseDown, which parses the
        // sender's name as a cell number.
        if (sender.transform.parent == this.p_statusBar.transform)
        {
            return;
        }
        //判断是否为平板设备
        if (ResourceManager.Instance.isTablet)
        {
            // On tablets hovering is emulated: touching or sliding onto a cell previews it, and
            // lifting the finger commits the last previewed cell.
            if (sender != p_iOSConfirmButton)
            {
                //若进入时判定手指按下不放
                if (eventString == "enter" && m_isDown || eventString == "down")
                {
                    m_isDown = true;
                    // Clears the previous preview before showing the new one when the finger
                    // slides between cells.
                    if (m_iosClickObj)
                    {
                        MouseExit(sender);
                    }
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }
                //若滑出UI,则这个UI消失
                if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                // Only the release commits a click, and it goes to the cell under the finger
                // rather than to the sender of the up event.
                if (eventString == "up" && m_iosClickObj)
                {
                    m_isDown = false;
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // With a mouse, the events map one-to-one onto the handlers.
            if (eventString == "enter")
            {
                MouseEnter(sender);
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
    /// Takes every free cell from the next untaken one up to the clicked one. With 10 pre-filled
    /// cells and m_clickNum 0, clicking cell 14 gives a = 4, so m_rect[0..3] (cells 11–14) are
    /// copied and m_clickNum becomes 4.
    /// </summary>
    private void MouseDown(GameObject sender)
    {//鼠标点击方框时，移动相关方框
        // A cell at or before the last taken one yields nothing to move, so the click is ignored
        // and input stays open.
        if (int.Parse(sender.name) - m_hideRect.Count - m_clickNum <= 0)
        {
            return;
        }
        // Blocks input until ContinueClick or MoveDown clears the flag, or until NewTest rebuilds
        // the board.
        m_duringAnimation = true;
        int a = int.Parse(sender.name) - m_hideRect.Count;
        for (int i = m_clickNum; i < m_rect.Count; i++)
        {
            // m_clickNum grows in step with i, so i >= m_clickNum holds for every cell up to a -
            // 1.
            if (i < a && i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(true);
                // The copy is what moves. The grid original keeps its enter highlight to show the
                // cell is used, and the copy loses its collider and click script so it never
                // raises events.
                m_clickRect.Add(Instantiate(m_rect[i]));
                m_clickRect[m_clickRect.Count - 1].transform.Find("enter").gameObject.SetActive(false);
                m_clickRect[m_clickRect.Count - 1].transform.position = m_rect[i].transform.position;
                m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_parent.transform);
                Destroy(m_clickRect[m_clickRect.Count - 1].GetComponent<BoxCollider2D>());
                Destroy(m_clickRect[m_clickRect.Count - 1].GetComponent<OnMouseAction>());
                m_clickNum++;
                // The group's last cell gets a blue marker in the first frame and a yellow one in
                // the second.
                if (i == a - 1)
                {
                    m_rect[i].transform.Find("blue").gameObject.SetActive(true);
                    if (m_setKuangNum == 1)
                    {
                        m_rect[i].transform.Find("blue").gameObject.SetActive(false);
                        m_rect[i].transform.Find("yellow").gameObject.SetActive(true);
                    }
                }
            }
            else if (i > m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_clickRect.Count; i++)
        {
            if (m_hideRect.Count > 0)
            {
                // Up to 10 consecutive cells fall in distinct columns, so lifting them straight up
                // 1.5 pitches above the top row keeps them apart; longer runs are also laid out in
                // one row starting from the top-left cell's x.
                if (m_clickRect.Count <= 10)
                {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_hideRect[0].transform.position.y + m_rectSizeX * 1.5f, "easeType", "linear", "time", 0.5));
                }
                else {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("x", m_hideRect[0].transform.position.x + i * m_rectSizeX, "y", m_hideRect[0].transform.position.y + m_rectSizeX * 1.5f, "easeType", "linear", "time", 0.5));
                }
            }
            else
            {
                if (m_clickRect.Count <= 10)
                {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_rect[0].transform.position.y + m_rectSizeX * 1.5f, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("x", m_rect[0].transform.position.x + i * m_rectSizeX, "y", m_rect[0].transform.position.y + m_rectSizeX * 1.5f, "easeType", "linear", "time", 0.5));
                }
            }
            // The numbers fade out while the copies rise.
            iTween.ColorTo(m_clickRect[i].transform.Find("text").gameObject, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5));
        }
        // MoveR runs just after the 0.5 s tweens end.
        Invoke("MoveR", 0.55f);
    }
    /// <summary>
    /// Previews the run from the next free cell up to the hovered one by turning on enter, and
    /// clears cells beyond the hovered one.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {//鼠标进入图片时事件
        int a = int.Parse(sender.name) - m_hideRect.Count;
        for (int i = m_clickNum; i < m_rect.Count; i++)
        {
            if (i < a && i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(true);
            }
            else if (i >= a)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Removes every preview without touching cells already taken in this frame.
    /// </summary>
    private void MouseExit(GameObject sender)
    {//鼠标退出图片时事件
        for (int i = 0; i < m_rect.Count; i++)
        {
            if (i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Destroying the root removes all built objects, so the lists are emptied of those references
    /// before the same m_currentTest is rebuilt.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        m_rect.Clear();
        m_hideRect.Clear();
        m_clickRect.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// Rebuilds the current test from a blank board; on tablets the confirm button is hidden first.
    /// </summary>
    private void RedoCurrentTest()
    {//错误重做
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Moves the middle beacon to a fixed spot, then runs the base failure handling.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        p_beaconMiddle.transform.position = new Vector3(-1.1f, 0, 0);
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Hands the ended test back to the base section flow.
    /// </summary>
    void Finish()
    {
        base.OnTestFinished();
    }

    /// <summary>
    /// Slides the copies into the frame, each centred in its cell from the frame's origin, then
    /// judges the group by count alone: exactly m_Num[test][frame] copies is correct.
    /// </summary>
    void MoveR()
    {
        for (int i = 0; i < m_clickRect.Count; i++)
        {
            iTween.MoveTo(m_clickRect[i], iTween.Hash("x", m_kuang.transform.position.x + m_rectSizeX / 2 + i * m_rectSizeX, "easeType", "linear", "time", 0.5));
        }
        if (m_clickRect.Count == m_Num[m_currentTest][m_setKuangNum])
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }
        if (m_currentTestIsCorrect)
        {
            StartCoroutine(MoveDown());
        }
        else {
            StartCoroutine(MoveError());
        }

    }

    /// <summary>
    /// After the slide, drops the row into the frame and decides what comes next.
    /// </summary>
    IEnumerator MoveDown()
    {
        yield return new WaitForSeconds(0.55f);
        // The copies move to a local list and m_clickRect is emptied, so the next click starts a
        // fresh group while these still animate.
        List<GameObject> tempList = new List<GameObject>();
        for (int i = 0; i < m_clickRect.Count; i++)
        {
            tempList.Add(m_clickRect[i]);
        }
        m_clickRect.Clear();
        for (int i = 0; i < tempList.Count; i++)
        {
            // Rows become children of the frame they filled. Target y is frame y + pitch/3 +
            // m_loop × pitch, which stacks rows upward; with pitch 0.6, the third row (m_loop 2)
            // sits 1.4 above the frame.
            tempList[i].transform.SetParent(m_kuang.transform);
            iTween.MoveTo(tempList[i], iTween.Hash("y", m_kuang.transform.position.y + m_rectSizeX / 3 + m_loop * m_rectSizeX, "easeType", "linear", "time", 0.5));
        }
        // With 3 rows, m_loop 0 and 1 reopen input for another row, and the row at m_loop 2
        // completes the frame.
        if (m_loop < m_Num1[m_currentTest][m_setKuangNum] - 1)
        {
            m_duringAnimation = false;
            m_loop++;
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            // A non-zero second width means a second frame is still to fill; m_setKuangNum < 1
            // ensures it is built only once.
            if (m_Num[m_currentTest][1] > 0 && m_setKuangNum < 1)
            {
                SetScene();
            }
            else
            {
                StartCoroutine(ToFinish());
            }
        }
    }

    /// <summary>
    /// Shows why the group was wrong, then ends the test as failed.
    /// </summary>
    IEnumerator MoveError()
    {
        yield return new WaitForSeconds(0.55f);
        // Too many cells: the copies rise above the frame's label line, and the ones past the
        // required count turn red.
        if (m_clickRect.Count > m_Num[m_currentTest][m_setKuangNum])
        {
            //向上移动
            for (int i = 0; i < m_clickRect.Count; i++)
            {
                iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_line.transform.position.y + m_rectSizeX, "easeType", "linear", "time", 0.5));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_clickRect.Count; i++)
            {
                if (i >= m_Num[m_currentTest][m_setKuangNum])
                {
                    m_clickRect[i].transform.Find("red2").gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // Too few cells: the copies settle into the current row and red placeholders fill the
            // missing slots, so 3 of 5 adds two.
            for (int i = 0; i < m_clickRect.Count; i++)
            {
                iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_kuang.transform.position.y + m_rectSizeX / 2 + m_loop * m_rectSizeX, "easeType", "linear", "time", 0.5));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_Num[m_currentTest][m_setKuangNum]; i++)
            {
                if (i > m_clickRect.Count - 1)
                {
                    m_clickRect.Add(Instantiate(m_rectPrefab));
                    m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_parent.transform);
                    // Each placeholder sits one pitch right of the previous copy; MouseDown always
                    // moves at least one cell, so a previous copy exists.
                    m_clickRect[m_clickRect.Count - 1].transform.position = new Vector3(m_clickRect[m_clickRect.Count - 2].transform.position.x + m_rectSizeX, m_clickRect[m_clickRect.Count - 2].transform.position.y, 0);
                    m_clickRect[m_clickRect.Count - 1].transform.Find("red1").gameObject.SetActive(true);
                    m_clickRect[m_clickRect.Count - 1].transform.Find("index").gameObject.SetActive(false);
                    m_clickRect[m_clickRect.Count - 1].transform.Find("text").gameObject.SetActive(false);
                }
            }
        }
        StartCoroutine(ToFinish());
    }

    /// <summary>
    /// Reports the result, waits 2 s, then ends the test. Progress is tests done over m_maxTest, so
    /// 1 of 3 gives about 0.33.
    /// </summary>
    IEnumerator ToFinish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdateStatusBarOnFailure();
        }
        yield return new WaitForSeconds(2f);
        this.Finish();
    }

    /// <summary>
    /// Starts a test's second frame. The row and click counters reset so all of m_rect can be
    /// grouped again, and m_setKuangNum 1 switches to the second width and row count.
    /// </summary>
    void SetScene()//设置第二个Scene
    {
        m_clickNum = 0;
        m_loop = 0;
        m_setKuangNum = 1;
        GameObject tempKuang = m_kuang;
        //创建框
        m_kuang = Instantiate(m_kuangPrefab);
        // The frame is built at x 1 so the label can be placed from its layout, then moved to x 9
        // and tweened in.
        m_kuang.transform.position = new Vector3(1, -3.5f, 0);
        m_kuang.transform.SetParent(m_parent.transform);
        // Uses the same scaling and corner layout as BuildSectionUI, now with the second column.
        m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX * m_Num[m_currentTest][1] / m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, 1, 1);
        m_kuang.transform.Find("L").localScale = new Vector3(1, m_rectSizeX * m_Num1[m_currentTest][1] / m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 1);
        m_kuang.transform.Find("R").localScale = new Vector3(1, m_rectSizeX * m_Num1[m_currentTest][1] / m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 1);
        m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y + m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 0);
        m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0);
        m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0);
        m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y + m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 0);
        //创建线

        m_line = Instantiate(m_linePrefab);
        float temp = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x / m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
        m_line.transform.Find("line").localScale = new Vector3(temp, 1, 1);

        float posX = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x / 2 + m_kuang.transform.Find("down").position.x;
        float posY = m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y + m_kuang.transform.Find("down").position.y;
        m_line.transform.position = new Vector3(posX, posY, 0);
        m_line.transform.Find("L").localPosition = new Vector3(-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
        m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
        m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
        m_line.transform.SetParent(m_kuang.transform);

        m_kuang.transform.position = new Vector3(9, -3.5f, 0);
        for (int i = 0; i < m_rect.Count; i++)
        {
            m_rect[i].transform.Find("enter").gameObject.SetActive(true);
            // Every cell is shown highlighted, and each m_Num[test][0]-th cell of m_rect gets a
            // blue marker; with width 2 that is m_rect[1], m_rect[3] and so on.
            if (i > 0 && (i + 1) % m_Num[m_currentTest][0] == 0)
            {
                m_rect[i].transform.Find("blue").gameObject.SetActive(true);
            }
        }
        // Level 2 fades the first frame and moves the new one to its x; other levels park the new
        // frame 1.5 corner widths right of the old frame's upper-right corner.
        if (m_currentLevel == 2)
        {
            iTween.ColorTo(tempKuang, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_kuang, iTween.Hash("x", tempKuang.transform.position.x, "easeType", "linear", "time", 0.5));
        }
        else {
            iTween.MoveTo(m_kuang, iTween.Hash("x", tempKuang.transform.Find("RU").position.x + tempKuang.transform.Find("RU").GetComponent<Renderer>().bounds.size.x * 1.5f, "easeType", "linear", "time", 0.5));
        }
        // Input reopens once the 0.5 s slide has ended.
        Invoke("ContinueClick", 0.55f);
    }

    void ContinueClick()
    {
        m_duringAnimation = false;
    }
}
