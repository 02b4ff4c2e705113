/*
 * Runs a counting-by-groups exercise on a 10 by 10 grid of numbered squares. Start loads the
 * prefabs and pregenerates seven tests, each with a group size, a row count and a number of
 * pre-filled leading squares; BuildSectionUI then lays out the grid and an empty box one group
 * wide. A click takes every untaken square up to the clicked one, copies them, floats the copies
 * above the grid (MouseDown) and slides them to the box (MoveR). If the copy count matches the
 * group size, MoveDown drops them into the next box row; otherwise MoveError shows the surplus or
 * shortfall and ends the test. m_duringAnimation blocks input from a click until its animation
 * chain ends, and ToFinish reports the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GrowingPatternsHundredsPitManager : SectionManager
{
    /// <summary>
    /// Root of everything built for one test; NewTest destroys it, which removes the grid, boxes,
    /// line and copies together.
    /// </summary>
    GameObject m_parent;
    /// <summary>
    /// The box currently being filled; SetScene replaces it with a second box.
    /// </summary>
    GameObject m_kuang;
    /// <summary>
    /// Bar drawn across the top of the box, labelled with the group size.
    /// </summary>
    GameObject m_line;
    /// <summary>
    /// On tablets, the square highlighted by the current press or drag; it is committed as a click
    /// on release.
    /// </summary>
    GameObject m_iosClickObj;

    /// <summary>
    /// Index of the current test; it only advances when a test is passed.
    /// </summary>
    int m_currentTest;
    int m_maxTest = 7;

    /// <summary>
    /// Result of the current test; MoveR recomputes it and ToFinish reads it.
    /// </summary>
    bool m_currentTestIsCorrect;
    bool m_duringAnimation;
    /// <summary>
    /// Set by redo so that a test redone from scratch cannot count as passed.
    /// </summary>
    bool m_redoUsed;

    int m_currentLevel;

    /// <summary>
    /// m_Num[test][box] is the number of squares in one row of that box; [1] stays 0 unless the
    /// level is 2.
    /// </summary>
    int[][] m_Num;
    /// <summary>
    /// m_Num1[test][box] is the number of rows the box holds.
    /// </summary>
    int[][] m_Num1;
    /// <summary>
    /// How many leading squares (from 1 upward) start pre-filled and unclickable.
    /// </summary>
    int[] m_hide;

    /// <summary>
    /// Visible squares already taken for the current box; it is also the m_rect index where the
    /// next batch starts.
    /// </summary>
    int m_clickNum;
    /// <summary>
    /// Grid pitch, used for square spacing and box sizing.
    /// </summary>
    float m_rectSizeX;

    /// <summary>
    /// Row of the current box being filled next, from 0.
    /// </summary>
    int m_loop;
    /// <summary>
    /// 0 while filling the first box, 1 while filling the second.
    /// </summary>
    int m_setKuangNum;

    /// <summary>
    /// Clickable squares in number order; m_rect[k] shows number k + m_hide + 1.
    /// </summary>
    List<GameObject> m_rect = new List<GameObject>();
    List<GameObject> m_hideRect = new List<GameObject>();
    /// <summary>
    /// Copies in the batch now moving; cleared when the batch lands in the box.
    /// </summary>
    List<GameObject> m_clickRect = new List<GameObject>();

    GameObject m_BK;
    GameObject m_rectPrefab;
    GameObject m_kuangPrefab;
    GameObject m_linePrefab;

    /// <summary>
    /// Tablet only: true between a press and its release, so dragging onto squares moves the
    /// highlight.
    /// </summary>
    bool m_isDown;

    /// <summary>
    /// Order matters: InitGameVariables measures m_rectPrefab, so LoadAssetBundle must run first,
    /// and BuildSectionUI indexes the test arrays with m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    void Update()	
    {
    }

    /// <summary>
    /// The font and material are set on the prefabs themselves, so every square and line
    /// instantiated later inherits them.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font kaiti = ResourceManager.Instance.defaultChineseFont;
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section3_BK");
        m_kuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_kuang");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Rect");
        m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = kaiti;
        m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = kaiti.material;
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_line");
        m_linePrefab.transform.Find("text").GetComponent<TextMesh>().font = kaiti;
        m_linePrefab.transform.Find("text").GetComponent<MeshRenderer>().material = kaiti.material;
    }

    protected override void InitGameVariables()
    {

        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest][];
        m_Num1 = new int[m_maxTest][];
        m_hide = new int[m_maxTest];
        // Each test has two entries: index 0 for the first box and index 1 for the second.
        for (int i = 0; i < m_maxTest; i++)
        {
            m_Num[i] = new int[2];
            m_Num1[i] = new int[2];

            if (m_currentLevel == 1)
            {
                // Random.Range with ints excludes the upper bound, so this draws 5..20 and rounds
                // down to a multiple of 5; for example, 17 / 5 * 5 = 15, giving 5, 10, 15 or 20.
                // At level 0 the value stays 0.
                m_hide[i] = Random.Range(5, 21) / 5 * 5;
            }
            if (m_currentLevel == 2)
            {
                // Draws 10..50 and rounds down to a multiple of 5, giving 10 to 50.
                m_hide[i] = Random.Range(10, 51) / 5 * 5;
            }

            for (int j = 0; j < 2; j++)
            {
                if (m_currentLevel == 0)
                {
                    if (j == 0)
                    {
                        // The group size cycles by test index: tests 0, 3, 6 count by 2, tests 1,
                        // 4 by 5, and tests 2, 5 by 10.
                        if (i % 3 == 0)
                        {
                            m_Num[i][j] = 2;
                        }
                        else if (i % 3 == 1)
                        {
                            m_Num[i][j] = 5;
                        }
                        else if (i % 3 == 2)
                        {
                            m_Num[i][j] = 10;
                        }
                        else
                        {
                            m_Num[i][j] = 5;
                        }
                        m_Num1[i][j] = Random.Range(3, 10);
                        // A box must fit in the squares left after the hidden ones. On failure,
                        // j-- undoes the loop's j++ and the same entry is redrawn. Example: with
                        // hide 20 the limit is 79, so 10 × 8 = 80 is redrawn.
                        if (m_Num[i][j] * m_Num1[i][j] > 99 - m_hide[i])
                        {
                            j--;
                        }
                    }
                    else
                    {
                        // Levels 0 and 1 have no second box, so the second entry is left at zero.
                        m_Num[i][j] = 0;
                        m_Num1[i][j] = 0;
                    }
                }
                else if (m_currentLevel == 1)
                {
                    if (j == 0)
                    {
                        if (i % 3 == 0)
                        {
                            m_Num[i][j] = 2;
                        }
                        else if (i % 3 == 1)
                        {
                            m_Num[i][j] = 5;
                        }
                        else if (i % 3 == 2)
                        {
                            m_Num[i][j] = 10;
                        }
                        else
                        {
                            m_Num[i][j] = 5;
                        }
                        m_Num1[i][j] = Random.Range(3, 10);
                        if (m_Num[i][j] * m_Num1[i][j] > 99 - m_hide[i])
                        {
                            j--;
                        }
                    }
                    else
                    {
                        m_Num[i][j] = 0;
                        m_Num1[i][j] = 0;
                    }
                }
                else
                {
                    if (j == 0)
                    {
                        if (i % 3 == 0)
                        {
                            m_Num[i][j] = 2;
                        }
                        else if (i % 3 == 1)
                        {
                            m_Num[i][j] = 5;
                        }
                        else if (i % 3 == 2)
                        {
                            m_Num[i][j] = 10;
                        }
                        else
                        {
                            m_Num[i][j] = 5;
                        }
                        m_Num1[i][j] = Random.Range(3, 10);
                        if (m_Num[i][j] * m_Num1[i][j] > 99 - m_hide[i])
                        {
                            j--;
                        }
                    }
                    else
                    {
                        // The second box counts by one of the two other group sizes, chosen with
                        // even odds.
                        if (m_Num[i][0] == 2)
                        {
                            if (Random.Range(0, 10) < 5)
                            {
                                m_Num[i][j] = 5;
                            }
                            else
                            {
                                m_Num[i][j] = 10;
                            }
                        }
                        else if (m_Num[i][0] == 5)
                        {
                            if (Random.Range(0, 10) < 5)
                            {
                                m_Num[i][j] = 2;
                            }
                            else
                            {
                                m_Num[i][j] = 10;
                            }
                        }
                        else
                        {
                            if (Random.Range(0, 10) < 5)
                            {
                                m_Num[i][j] = 2;
                            }
                            else
                            {
                                m_Num[i][j] = 5;
                            }
                        }
                        m_Num1[i][j] = Random.Range(3, 10);
                        // The second box is checked against the hidden count on its own, with the
                        // same limit and redraw as the first.
                        if (m_Num[i][j] * m_Num1[i][j] > 99 - m_hide[i])
                        {
                            j--;
                        }
                    }
                }
            }
        }

        m_currentTestIsCorrect = true;

        // Subtracting 0.025 makes the pitch slightly smaller than the sprite, so neighbouring
        // squares overlap a little.
        m_rectSizeX = m_rectPrefab.transform.Find("index").GetComponent<SpriteRenderer>().bounds.size.x - 0.025f;

        // Replaces the scene background sprite with the bundle's sprite.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");

        // Per-box progress is reset because this method also rebuilds the test after redo or
        // NewTest.
        m_clickNum = 0;
        m_loop = 0;
        m_setKuangNum = 0;

        m_isDown = false;

        // Lays out squares 1..100 in rows of ten from the top left; square index 23 goes to column
        // 3, row 2, at (-7.5 + 3 × pitch, 2.75 - 2 × pitch).
        for (int i = 0; i < 100; i++)
        {
            // The first m_hide squares are shown pressed ("down"), and their collider and click
            // handler are removed so they ignore input.
            if (m_hide[m_currentTest] > i)
            {
                m_hideRect.Add(Instantiate(m_rectPrefab));
                // Each name holds the square's number; MouseDown and MouseEnter parse it back into
                // an index.
                m_hideRect[i].name = (i + 1).ToString ();
                m_hideRect[i].transform.Find("text").GetComponent<TextMesh>().text = m_hideRect[i].name;
                m_hideRect[i].transform.position = new Vector3(-7.5f + i % 10 * m_rectSizeX, 2.75f - i / 10 * m_rectSizeX, 0);
                m_hideRect[i].transform.Find("down").gameObject.SetActive(true);
                m_hideRect[i].transform.SetParent(m_parent.transform);
                Destroy(m_hideRect[i].GetComponent<BoxCollider2D>());
                Destroy(m_hideRect[i].GetComponent<OnMouseAction>());
            }
            else
            {
                m_rect.Add(Instantiate(m_rectPrefab));
                m_rect[m_rect.Count - 1].name = (i + 1).ToString();
                m_rect[m_rect.Count - 1].transform.Find("text").GetComponent<TextMesh>().text = m_rect[m_rect.Count - 1].name;
                m_rect[m_rect.Count - 1].transform.position = new Vector3(-7.5f + i % 10 * m_rectSizeX, 2.75f - i / 10 * m_rectSizeX, 0);
                m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
            }
        }

        m_kuang = Instantiate(m_kuangPrefab);
        // Group sizes here never exceed 10, so the box starts at x 0.2.
        m_kuang.transform.position = new Vector3(m_Num[m_currentTest][0] > 10 ? -0.6f : 0.2f, -3.5f, 0);
        m_kuang.transform.SetParent(m_parent.transform);

        // Stretches the bottom edge to group size × pitch, so a group of 5 is exactly five squares
        // wide.
        m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX * m_Num[m_currentTest][0] / m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, 1, 1);
        // Stretches the side walls to row count × pitch, so the box holds that many rows.
        m_kuang.transform.Find("L").localScale = new Vector3(1, m_rectSizeX * m_Num1[m_currentTest][0] / m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 1);
        m_kuang.transform.Find("R").localScale = new Vector3(1, m_rectSizeX * m_Num1[m_currentTest][0] / m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 1);

        // Corner pieces and walls are placed at the ends of the stretched bottom edge, with the
        // upper corners at wall height.
        m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y + m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 0);

        m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0);
        m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0);
        m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y + m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 0);

        m_line = Instantiate(m_linePrefab);
        // Scales the line to the box width, then centres it over the box top with its end caps at
        // ± half its width.
        float num = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x / m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
        m_line.transform.Find("line").localScale = new Vector3(num, 1, 1);
        float lineX = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x / 2 + m_kuang.transform.Find("down").position.x;
        float lineY = m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y + m_kuang.transform.Find("down").position.y;

        m_line.transform.position = new Vector3(lineX, lineY, 0);
        m_line.transform.Find("L").localPosition = new Vector3(-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
        m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
        m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
        // Parenting the line to the box makes it move with the box and be destroyed with it.
        m_line.transform.SetParent(m_kuang.transform);

        m_currentTestIsCorrect = true;

        // Shrinks the shared player sprite and draws it above the grid for this section.
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-8.6f, -1.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is ignored until the current batch animation finishes.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar buttons are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (p_blocked)
        {
            return;
        }

        // On touch devices hover cannot exist, so a press or drag highlights a square and
        // releasing commits the last highlighted one. With a mouse, hover and click map directly.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender == p_iOSConfirmButton)
            {
                return;
            }

            // A drag only moves the highlight while the press is held; the old highlight is
            // cleared before the new one is set.
            if ((eventString == "enter" && m_isDown) || eventString == "down")
            {
                m_isDown = true;
                if (m_iosClickObj)
                {
                    MouseExit(sender);
                }
                MouseEnter(sender);
                m_iosClickObj = sender;
            }
            if (eventString == "exit")
            {
                MouseExit(m_iosClickObj);
                m_iosClickObj = null;
            }
            // The release commits only if a square is still highlighted, that is, the finger did
            // not leave it.
            if (eventString == "up" && m_iosClickObj)
            {
                m_isDown = false;
                MouseDown(m_iosClickObj);
                m_iosClickObj = null;
            }
        }
        else
        {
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
    /// Takes the batch from m_clickNum up to the clicked square. Example: with 10 hidden and
    /// nothing taken, clicking "15" gives loop 5, so m_rect[0..4] (squares 11 to 15) are copied.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        // A click on an already taken or hidden square gives no batch and is ignored.
        if (int.Parse(sender.name) - m_hideRect.Count - m_clickNum <= 0)
        {
            return;
        }

        // Stays true until MoveDown opens the next row, SetScene finishes, or NewTest rebuilds.
        m_duringAnimation = true;

        int loop = int.Parse(sender.name) - m_hideRect.Count;

        for (int i = m_clickNum; i < m_rect.Count; i++)
        {
            if (i < loop && i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(true);
                // The original square stays in the grid, highlighted as taken; the copy is what
                // moves. Its collider and click handler are removed so it cannot be clicked.
                m_clickRect.Add(Instantiate(m_rect[i]));
                m_clickRect[m_clickRect.Count - 1].transform.Find("enter").gameObject.SetActive(false);
                m_clickRect[m_clickRect.Count - 1].transform.position = m_rect[i].transform.position;
                m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_parent.transform);
                Destroy(m_clickRect[m_clickRect.Count - 1].GetComponent<BoxCollider2D>());
                Destroy(m_clickRect[m_clickRect.Count - 1].GetComponent<OnMouseAction>());
                m_clickNum += 1;

                // The last square of the batch is marked blue, or yellow in the second box, to
                // show where the count stopped.
                if (i == loop - 1)
                {
                    m_rect[i].transform.Find("blue").gameObject.SetActive(true);
                    if (m_setKuangNum == 1)
                    {
                        m_rect[i].transform.Find("blue").gameObject.SetActive(false);
                        m_rect[i].transform.Find("yellow").gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // By now m_clickNum equals loop, so this clears hover highlights left on squares
                // past the batch.
                if (i > m_clickNum)
                {
                    m_rect[i].transform.Find("enter").gameObject.SetActive(false);
                }
            }
        }

        for (int i = 0; i < m_clickRect.Count; i++)
        {
            // Copies rise to 1.5 pitches above the top grid row. Square 1 (if hidden) or the first
            // visible square is used as the reference, and either one lies in the top row.
            if (m_hideRect.Count > 0)
            {
                if (m_clickRect.Count <= 10)
                {
                    iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_hideRect[0].transform.position.y + m_rectSizeX * 1.5f, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    // More than ten copies would overlap when moved by y only, so they are also
                    // spread out by index from column 0.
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

            iTween.ColorTo(m_clickRect[i].transform.Find("text").gameObject, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5));
        }
        // MoveR runs once the 0.5 s rise has finished.
        Invoke("MoveR", 0.55f);
    }

    /// <summary>
    /// Previews a batch: highlights untaken squares before the hovered one and clears those from it
    /// onward.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        int loop = int.Parse(sender.name) - m_hideRect.Count;
        for (int i = m_clickNum; i < m_rect.Count; i++)
        {
            if (i < loop && i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(true);
            }
            else if (i >= loop)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the preview on every square not yet taken; the sender is not used.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        for (int i = 0; i < m_rect.Count; i++)
        {
            if (i >= m_clickNum)
            {
                m_rect[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the current test from its stored numbers, so a redo repeats the same puzzle.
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
    /// Marks the test failed before rebuilding, so even a correct replay reports failure in
    /// ToFinish.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;
        m_redoUsed = true;

        NewTest();
    }

    private void UpdatePlayerOnFailure()
    {
        // Moves the beacon before the base failure handling runs.
        p_beaconMiddle.transform.position = new Vector3(-1.1f, 0, 0);

        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        base.OnTestFinished();
    }

    /// <summary>
    /// Slides the floating copies right so they line up in cells starting half a pitch from the box
    /// origin, then checks the batch against the group size.
    /// </summary>
    private void MoveR()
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
        else
        {
            StartCoroutine(MoveError());
        }
    }

    IEnumerator MoveDown()
    {
        // Waits for MoveR's 0.5 s slide before dropping the copies.
        yield return new WaitForSeconds(0.55f);
        List<GameObject> tempList = new List<GameObject>();

        for (int i = 0; i < m_clickRect.Count; i++ )
        {
            tempList.Add(m_clickRect[i]);
        }
        // The copies are moved out of m_clickRect so the next click starts a new batch.
        m_clickRect.Clear();

        for (int i = 0; i < tempList.Count; i++)
        {
            // Parenting to the box makes these copies follow it when SetScene slides boxes.
            tempList[i].transform.SetParent(m_kuang.transform);
            iTween.MoveTo(tempList[i], iTween.Hash("y", m_kuang.transform.position.y + m_rectSizeX / 3 + m_loop * m_rectSizeX, "easeType", "linear", "time", 0.5));
        }

        // Example: with 4 rows, m_loop runs 0..3; after the fourth correct batch, m_loop is 3 and
        // the box is complete.
        if (m_loop < m_Num1[m_currentTest][m_setKuangNum] - 1)
        {
            m_duringAnimation = false;
            m_loop += 1;
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            // A second group size above zero means a second box is still to fill.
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
    /// Ends the test as failed after showing the error: surplus copies are flagged red2, and a
    /// shortfall is padded with red1 placeholders.
    /// </summary>
    IEnumerator MoveError()
    {
        yield return new WaitForSeconds(0.55f);
        if (m_clickRect.Count > m_Num[m_currentTest][m_setKuangNum])
        {
            for (int i = 0; i < m_clickRect.Count; i++)
            {
                // Copies are lifted above the box's top bar, so the overflow is visible.
                iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_line.transform.position.y + m_rectSizeX, "easeType", "linear", "time", 0.5));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_clickRect.Count; i++)
            {
                // Only copies past the group size are flagged; for example, 7 copies in a group of
                // 5 flag indices 5 and 6.
                if (i >= m_Num[m_currentTest][m_setKuangNum])
                {
                    m_clickRect[i].transform.Find("red2").gameObject.SetActive(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_clickRect.Count; i++)
            {
                // Copies drop into the current row, and the gap is filled after the 0.55 s wait.
                iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_kuang.transform.position.y + m_rectSizeX / 2 + m_loop * m_rectSizeX, "easeType", "linear", "time", 0.5));
            }
            yield return new WaitForSeconds(0.55f);
            // Example: group 5 with 3 copies adds placeholders at indices 3 and 4.
            for (int i = 0; i < m_Num[m_currentTest][m_setKuangNum]; i++)
            {
                if (i > m_clickRect.Count - 1)
                {
                    m_clickRect.Add(Instantiate(m_rectPrefab));
                    m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_parent.transform);
                    // Each placeholder sits one pitch right of the one before; at least one copy
                    // exists because MouseDown only continues with a non-empty batch.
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
    /// Reports the result, waits 2 s, then ends the test through the base class.
    /// </summary>
    IEnumerator ToFinish()
    {
        // A redo in this test blocks a pass even if the final batch was correct; the flag is reset
        // for the next test.
        bool passed = m_currentTestIsCorrect && !m_redoUsed;
        m_redoUsed = false;
        if (passed)
        {
            m_currentTest += 1;

            // Progress is passed tests over seven; for example, 3 / 7 ≈ 0.43.
            float percentage = (float)m_currentTest / m_maxTest;
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdateStatusBarOnFailure();
        }
        yield return new WaitForSeconds(2f);
        Finish();
    }

    /// <summary>
    /// Starts the second box: resets row and batch counters so counting restarts at the first
    /// visible square, and builds a box sized from the [1] entries.
    /// </summary>
    private void SetScene()
    {
        m_clickNum = 0;
        m_loop = 0;
        m_setKuangNum = 1;
        // The first box is kept so the new one can be placed against it, or faded out at level 2.
        GameObject temp1 = m_kuang;

        m_kuang = Instantiate(m_kuangPrefab);
        m_kuang.transform.position = new Vector3(1, -3.5f, 0);
        m_kuang.transform.SetParent(m_parent.transform);

        m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX * m_Num[m_currentTest][1] / m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, 1, 1);
        m_kuang.transform.Find("L").localScale = new Vector3(1, m_rectSizeX * m_Num1[m_currentTest][1] / m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 1);
        m_kuang.transform.Find("R").localScale = new Vector3(1, m_rectSizeX * m_Num1[m_currentTest][1] / m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 1);

        m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
        m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y + m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 0);

        m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0);
        m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0);
        m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y + m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 0);

        m_line = Instantiate(m_linePrefab);
        float num = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x / m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
        m_line.transform.Find("line").localScale = new Vector3(num, 1, 1);
        float lineX = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x / 2 + m_kuang.transform.Find("down").position.x;
        float lineY = m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y + m_kuang.transform.Find("down").position.y;

        m_line.transform.position = new Vector3(lineX, lineY, 0);
        m_line.transform.Find("L").localPosition = new Vector3(-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
        m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
        m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
        m_line.transform.SetParent(m_kuang.transform);

        // The box is built at x 1 and then moved to x 9; the line and corners are children, so
        // they move with it before the slide in.
        m_kuang.transform.position = new Vector3(9, -3.5f, 0);

        // Resets the grid: every visible square is highlighted, and the end of each first-box
        // group is marked blue. For example, with groups of 5, indices 4, 9, 14 and so on.
        for (int i = 0; i < m_rect.Count; i++)
        {
            m_rect[i].transform.Find("enter").gameObject.SetActive(true);
            if (i > 0 && (i + 1) % m_Num[m_currentTest][0] == 0)
            {
                m_rect[i].transform.Find("blue").gameObject.SetActive(true);
            }
        }

        // At level 2 the first box fades out and the new one takes its place; otherwise the new
        // box sits to the right of the first box's upper right corner.
        if (m_currentLevel == 2)
        {
            iTween.ColorTo(temp1, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_kuang, iTween.Hash("x", temp1.transform.position.x, "easeType", "linear", "time", 0.5));
        }
        else
        {
            iTween.MoveTo(m_kuang, iTween.Hash("x", temp1.transform.Find("RU").position.x + temp1.transform.Find("RU").GetComponent<Renderer>().bounds.size.x * 1.5f, "easeType", "linear", "time", 0.5));
        }

        // Input is unblocked once the 0.5 s slide has finished.
        Invoke("ContinueClick", 0.55f);
    }

    private void ContinueClick()
    {
        m_duringAnimation = false;
    }
}
