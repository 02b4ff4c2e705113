/*
 * Runs a grid pattern-continuation exercise. A 1000-cell checkerboard is built under one parent
 * object. A scene routine marks the first steps of a pattern as fixed and stores the remaining
 * steps as expected answers, and the player toggles cells to draw the next step before pressing a
 * confirm object. Mouse events arrive through MouseActions, which routes them to hover, exit and
 * toggle handlers that keep m_clickObjArray as the current selection. The confirm press runs
 * judge, which compares the selection with the expected step and then slides the board and
 * preselects the next step through ContinueClick, or ends the test through Finish, either directly
 * or after the MoveRenTou animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZPRobotPatternsManager : SectionManager
{
    /// <summary>
    /// Root of every object built per test: the cells, m_renTou and m_go. Destroying it in NewTest
    /// removes them all, and moving it with iTween scrolls the whole board.
    /// </summary>
    private GameObject m_parent;

    // For holding mouse click object.
    private GameObject m_clickObj;

    /// <summary>
    /// Marker that Update places on the pointer or on the last selected cell, and that MoveRenTou
    /// animates after a wrong answer.
    /// </summary>
    private GameObject m_renTou;
    /// <summary>
    /// Confirm object; a press on it sends the selection to judge. MouseDown shows it only while
    /// the selection is non-empty, and ContinueClick shows it again after each step.
    /// </summary>
    private GameObject m_go;
    /// <summary>
    /// Index of the test within the level; it picks the scene in BuildSectionUI and grows by one in
    /// Finish on success.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// judge clears this on a wrong answer, which stops Update from moving m_renTou while
    /// MoveRenTou animates it; Finish reads it to report success or failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set by the confirm press and cleared by ContinueClick or NewTest; while it is set,
    /// MouseActions ignores all input.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Number of steps judged so far in this test. judge increments it first, so m_clickNum - 1 is
    /// the step being checked there, and in ContinueClick m_clickNum is the next step.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// Tablet only: set by a press so that later "enter" events while dragging also move the
    /// highlighted cell.
    /// </summary>
    private bool m_OnClick;

    /// <summary>
    /// Current selection in click order; Update puts m_renTou on the last entry.
    /// </summary>
    private List<GameObject> m_clickObjArray = new List<GameObject>();
    /// <summary>
    /// Expected cells for each answer step, in step order; judge compares the selection with entry
    /// m_clickNum - 1.
    /// </summary>
    private List<List<GameObject>> m_correctRectArray = new List<List<GameObject>>();
    /// <summary>
    /// Cells selected but not expected, marked with "redD"; m_error2 holds cells expected but not
    /// selected, marked with "redX".
    /// </summary>
    private List<GameObject> m_error1 = new List<GameObject>();
    private List<GameObject> m_error2 = new List<GameObject>();
    /// <summary>
    /// Level 1 only: for each answer step, the expected cells without their outer edge. These are
    /// preselected so the player adds only the new border.
    /// </summary>
    private List<List<GameObject>> m_lv4 = new List<List<GameObject>>();

    /// <summary>
    /// Number of tests that gives full progress; InitGameVariables sets it to 4 for level 0 and 3
    /// otherwise.
    /// </summary>
    private int m_maxTest = 7;

    // Prefabs.
    private GameObject m_BKPrefab;
    private GameObject m_rect1Prefab;
    private GameObject m_rect2Prefab;
    private GameObject m_RenTouPrefab;
    private GameObject m_goPrefab;

    // Use this for initialization
    void Start()
    {
        // LoadAssetBundle must run before InitGameVariables, which reads m_BKPrefab.
        // BuildSectionUI needs m_currentLevel and m_currentTest to be set first.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only while no wrong answer is pending, so the failure animation in MoveRenTou is
        // not overwritten each frame.
        if (m_currentTestIsCorrect && !p_blocked)
        {
            if (m_clickObjArray.Count < 1)
            {
                m_renTou.transform.Find("yingzi").gameObject.SetActive(false);
                // With nothing selected the marker tracks the pointer; z 10 places the converted
                // point 10 units in front of the main camera.
                m_renTou.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f));
            }
            else
            {
                // Otherwise it snaps to the most recently added cell and shows its "yingzi" child.
                m_renTou.transform.position = m_clickObjArray[m_clickObjArray.Count - 1].transform.position;
                m_renTou.transform.Find("yingzi").gameObject.SetActive(true);
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_bg");
        m_rect1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect1");
        m_rect2Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect2");
        m_RenTouPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_zw");
        m_goPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
    }

    protected override void InitGameVariables()
    {
        // Level 0 uses SetScene1 to SetScene3 in BuildSectionUI, and level 1 uses SetScene4 to
        // SetScene6.
        m_currentLevel = GameController.Instance.currentLevel;
        m_duringAnimation = false;
        if (m_currentLevel == 0)
        {
            m_maxTest = 4;
        }
        else
        {
            m_maxTest = 3;
        }

        // Replaces the scene's "Background" sprite with the one from the loaded prefab, so
        // m_BKPrefab must already be loaded.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        // A new parent is made on each build; NewTest destroys the previous one before calling
        // here.
        m_parent = new GameObject("Parent");
        m_renTou = Instantiate(m_RenTouPrefab);
        m_renTou.transform.position = Vector3.zero;
        m_renTou.transform.SetParent(m_parent.transform);
        m_go = Instantiate(m_goPrefab);
        m_go.transform.position = new Vector3(-7.0f, -5.4f, 0f);
        // Half alpha is the idle look; MouseEnetr raises it to 1 and MouseExit drops it back.
        m_go.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        m_go.transform.SetParent(m_parent.transform);
        // Stays hidden until the player changes the selection, because MouseDown shows it only
        // when the selection is non-empty.
        m_go.SetActive(false);

        m_clickNum = 0;
        m_OnClick = false;

        // Cells are laid out column by column: index / 10 is the column and index % 10 the row, so
        // name 37 is column 3, row 7. Only objects with x inside -8..8 respond to input, so later
        // columns become usable as the board scrolls left.
        for (int index = 0; index < 1000; index++)
        {
            GameObject rect;
            // Alternates prefabs by column and row parity to form a checkerboard. For example,
            // index 12 (column 1, row 2) takes the outer else branch with an even index and gets
            // m_rect2Prefab.
            if (index / 10 % 2 == 0)
            {
                if (index % 2 == 0)
                {
                    rect = Instantiate(m_rect1Prefab);
                }
                else
                {
                    rect = Instantiate(m_rect2Prefab);
                }
            }
            else
            {
                if (index % 2 == 0)
                {
                    rect = Instantiate(m_rect2Prefab);
                }
                else
                {
                    rect = Instantiate(m_rect1Prefab);
                }
            }
            // Cells are 0.9 apart. Index 37 sits at x = -7.55 + 3 * 0.9 = -4.85 and y = -4.35 + 7
            // * 0.9 = 1.95.
            rect.transform.position = new Vector3(-7.55f + (index / 10) * 0.9f, -4.35f + (index % 10) * 0.9f, 0f);
            // The scene routines look cells up by this name under m_parent.
            rect.name = index.ToString();
            rect.transform.SetParent(m_parent.transform);
            rect.AddComponent<OnMouseAction>();
        }


        // Level 0 builds SetScene1 for test 0, SetScene2 for test 1 and SetScene3 for every later
        // test. Level 1 maps tests 0, 1 and 2 to SetScene5, SetScene6 and SetScene4. Any other
        // level or test leaves m_correctRectArray empty.
        if (m_currentLevel == 0)
        {
            if (m_currentTest == 0)
            {
                SetScene1();
            }
            else if (m_currentTest == 1)
            {
                SetScene2();
            }
            else
            {
                SetScene3();
            }
        }
        else if (m_currentLevel == 1)
        {
            if (m_currentTest == 0)
            {
                SetScene5();
            }
            else if (m_currentTest == 1)
            {
                SetScene6();
            }
            else if (m_currentTest == 2)
            {
                SetScene4();
            }
        }

        // Set after the scene is built so Update starts moving m_renTou.
        m_currentTestIsCorrect = true;

        ChangeiOSConfirmButton(false);
        p_player.transform.position = new Vector3(-9.0f, -4.0f, 0f);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Do not accept mouse click if the animation is excuting
        if (m_duringAnimation)
        {
            return;
        }

        // The base handler runs only after the animation check has passed, and before p_blocked is
        // read.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo rebuilds the test but does not return, so the same event continues through the
        // checks below.
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }

        // Mouse not for game controller.
        if (sender.transform.parent == p_statusBar.transform)
        {
            // Status bar controls are left to the base class and the redo check above.
            return;
        }

        // Mouse not for game board.
        if (sender.transform.position.x < -8.0f || sender.transform.position.x > 8.0f)
        {
            // Objects outside x -8..8 are ignored, which excludes cells scrolled off either side
            // of the board.
            return;
        }

        // Mouse action in game board.
        if (ResourceManager.Instance.isTablet)
        {
            // On tablets a cell is highlighted on press or drag-over and toggled only on release,
            // so sliding a finger changes which cell will be toggled.
            if (sender != p_iOSConfirmButton)
            {
                // A press, or dragging onto another cell after a press, moves the highlight:
                // MouseExit restores the previous cell before MouseEnetr marks the new one.
                if (eventString == "down" || (eventString == "enter" && m_OnClick == true))
                {
                    m_OnClick = true;

                    if (m_clickObj)
                    {
                        MouseExit(m_clickObj);
                    }

                    m_clickObj = sender;
                    MouseEnetr(sender);
                }

                // Leaving the highlighted cell cancels the pending toggle, since the release below
                // then finds no m_clickObj.
                if (eventString == "exit" && m_clickObj && sender == m_clickObj)
                {
                    MouseExit(sender);
                    m_clickObj = null;
                }

                // Release toggles the last highlighted cell; if that is m_go, MouseDown starts
                // judging.
                if (eventString == "up" && m_clickObj)
                {
                    MouseDown(m_clickObj);
                    m_clickObj = null;
                }
            }
        }
        else
        {
            // On desktop, hover previews a cell, exit restores it and each press toggles it at
            // once.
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

    private void MouseDown(GameObject sender)
    {
        if (sender != m_go)
        {
            bool exist = false;

            // Toggles membership: a selected cell is removed and its "enter" child hidden, and an
            // unselected cell is added and shown.
            for (int index = 0; index < m_clickObjArray.Count; index++)
            {
                if (sender == m_clickObjArray[index])
                {
                    exist = true;
                    m_clickObjArray.Remove(m_clickObjArray[index]);
                }
            }

            if (exist)
            {
                sender.transform.Find("enter").gameObject.SetActive(false);
            }
            else
            {
                sender.transform.Find("enter").gameObject.SetActive(true);
                m_clickObjArray.Add(sender);
            }

            // Deselecting the only selected cell hides the confirm object again.
            if (m_clickObjArray.Count > 0)
            {
                m_go.SetActive(true);
            }
            else
            {
                m_go.SetActive(false);
            }
        }
        else
        {
            // Hides the button and blocks input before judging, so the same selection cannot be
            // submitted again while the board slides or the failure animation runs.
            MouseExit(sender);
            sender.SetActive(false);
            m_duringAnimation = true;
            judge();
        }
    }

    private void MouseEnetr(GameObject sender)
    {
        // Hovering over the button shows it at full alpha.
        if (sender == m_go)
        {
            m_go.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            // Hover previews the result of a click: an unselected cell shows "enter", and a
            // selected one hides it.
            bool exist = false;

            for (int index = 0; index < m_clickObjArray.Count; index++)
            {
                if (sender == m_clickObjArray[index])
                {
                    exist = true;
                }
            }

            if (exist)
            {
                sender.transform.Find("enter").gameObject.SetActive(false);
            }
            else
            {
                sender.transform.Find("enter").gameObject.SetActive(true);
            }
        }
    }

    private void MouseExit(GameObject sender)
    {
        // Restores the idle look: half alpha for the button, and for a cell, "enter" shown only if
        // the cell is selected.
        if (sender == m_go)
        {
            m_go.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        }
        else
        {
            bool exist = false;

            for (int index = 0; index < m_clickObjArray.Count; index++)
            {
                if (sender == m_clickObjArray[index])
                {
                    exist = true;
                }
            }

            if (exist)
            {
                sender.transform.Find("enter").gameObject.SetActive(true);
            }
            else
            {
                sender.transform.Find("enter").gameObject.SetActive(false);
            }
        }
    }

    protected override void NewTest()
    {
        // Destroying m_parent removes all cells and both marker objects. The lists are then
        // cleared of references to them before BuildSectionUI refills them.
        Destroy(m_parent);
        m_clickObjArray.Clear();
        m_correctRectArray.Clear();
        m_error1.Clear();
        m_error2.Clear();
        m_lv4.Clear();
        // m_duringAnimation is cleared only after the rebuild.
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress is the share of tests passed. For example, passing the second test of level
            // 0 gives 2 / 4 = 0.5.
            float progress = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private void SetScene1()
    {
        // Six vertical bars of 1 to 6 cells, one column apart. Step i sits in column 1 + 2i, rows
        // 1 to i + 1; for example, i = 3 gives cells 71 to 74. Steps 0 to 2 are shown fixed, and
        // steps 3 to 5 become the three answers.
        for (int index = 0; index < 6; index++)
        {
            if (index >= 3)
            {
                m_correctRectArray.Add(new List<GameObject>());
            }

            for (int num = 0; num < (index + 1); num++)
            {
                if (index < 3)
                {
                    // Fixed cells keep "enter" on and lose their collider and OnMouseAction, so
                    // they cannot be clicked or toggled.
                    m_parent.transform.Find((10 + index * 2 * 10 + num + 1).ToString()).Find("enter").gameObject.SetActive(true);
                    Destroy(m_parent.transform.Find((10 + index * 2 * 10 + num + 1).ToString()).GetComponent<BoxCollider2D>());
                    Destroy(m_parent.transform.Find((10 + index * 2 * 10 + num + 1).ToString()).GetComponent<OnMouseAction>());
                }
                else
                {
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((10 + index * 2 * 10 + num + 1).ToString()).gameObject);
                }
            }
        }

        // The first cell of the first answer is preselected, and the player adds the rest of the
        // bar.
        m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
        m_clickObjArray.Add(m_correctRectArray[0][0]);
    }

    private void SetScene2()
    {
        // num is a running sum, 1, 3, 6, 10, 15, 21, giving the start column of each step.
        int num = 0;
        for (int index = 0; index < 6; index++)
        {
            num = num + 1 + index;
            if (index >= 3)
            {
                m_correctRectArray.Add(new List<GameObject>());
            }

            for (int number = 0; number < (index + 1); number++)
            {
                if (index < 3)
                {
                    // Step i is a horizontal bar in row 1 of i + 1 cells starting at column num.
                    // For example, step 3 (num 10) is cells 101, 111, 121 and 131.
                    m_parent.transform.Find((num * 10 + number * 10 + 1).ToString()).Find("enter").gameObject.SetActive(true);
                    Destroy(m_parent.transform.Find((num * 10 + number * 10 + 1).ToString()).GetComponent<BoxCollider2D>());
                    Destroy(m_parent.transform.Find((num * 10 + number * 10 + 1).ToString()).GetComponent<OnMouseAction>());
                }
                else
                {
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 1).ToString()).gameObject);
                }
            }
        }

        m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
        m_clickObjArray.Add(m_correctRectArray[0][0]);
    }

    private void SetScene3()
    {
        int num = 0;
        // Test 3 draws rising diagonals (row 1 + offset), and other tests draw falling ones (row 8
        // - offset). Each diagonal has i + 1 cells starting at column num.
        if (m_currentTest == 3)
        {
            for (int index = 0; index < 6; index++)
            {
                if (index >= 3)
                {
                    m_correctRectArray.Add(new List<GameObject>());
                }

                num = num + 1 + index;
                for (int number = 0; number < (index + 1); number++)
                {
                    if (index < 3)
                    {
                        // For example, step 3 (num 10) gives cells 101, 112, 123 and 134.
                        m_parent.transform.Find((num * 10 + number * 10 + 1 + number).ToString()).Find("enter").gameObject.SetActive(true);
                        Destroy(m_parent.transform.Find((num * 10 + number * 10 + 1 + number).ToString()).GetComponent<BoxCollider2D>());
                        Destroy(m_parent.transform.Find((num * 10 + number * 10 + 1 + number).ToString()).GetComponent<OnMouseAction>());
                    }
                    else
                    {
                        m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 1 + number).ToString()).gameObject);
                    }
                }
            }
        }
        else
        {
            for (int index = 0; index < 6; index++)
            {
                num = num + 1 + index;
                if (index >= 3)
                {
                    m_correctRectArray.Add(new List<GameObject>());
                }

                for (int number = 0; number < (index + 1); number++)
                {
                    if (index < 3)
                    {
                        // For example, step 3 (num 10) gives cells 108, 117, 126 and 135.
                        m_parent.transform.Find((num * 10 + number * 10 + 8 - number).ToString()).Find("enter").gameObject.SetActive(true);
                        Destroy(m_parent.transform.Find((num * 10 + number * 10 + 8 - number).ToString()).GetComponent<BoxCollider2D>());
                        Destroy(m_parent.transform.Find((num * 10 + number * 10 + 8 - number).ToString()).GetComponent<OnMouseAction>());
                    }
                    else
                    {
                        m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 8 - number).ToString()).gameObject);
                    }
                }
            }
        }

        // The first three cells of the 4-cell first answer are preselected, so only the fourth is
        // left to add; ContinueClick keeps this pattern for later level 0 tests.
        m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
        m_correctRectArray[0][1].transform.Find("enter").gameObject.SetActive(true);
        m_correctRectArray[0][2].transform.Find("enter").gameObject.SetActive(true);
        m_clickObjArray.Add(m_correctRectArray[0][0]);
        m_clickObjArray.Add(m_correctRectArray[0][1]);
        m_clickObjArray.Add(m_correctRectArray[0][2]);
    }

    private void SetScene4()
    {
        // Builds four plus shapes centered on row 4. Step i has a horizontal bar of 2i + 3 cells
        // starting at column num, and arms of i + 1 cells above and below the middle column. Steps
        // 0 and 1 are fixed, and steps 2 and 3 are answers.
        int num = 0;
        for (int index = 0; index < 4; index++)
        {
            if (index == 0)
            {
                num = 0;
            }
            else
            {
                // Start columns are 0, 4, 10 and 18: each adds the previous width plus one gap
                // column, e.g. 4 + 4 + 2 = 10.
                num = num + 4 + ((index - 1) * 2);
            }

            if (index >= 2)
            {
                m_correctRectArray.Add(new List<GameObject>());
                m_lv4.Add(new List<GameObject>());
            }

            for (int number = 0; number < (index * 2 + 3); number++)
            {
                if (index < 2)
                {
                    m_parent.transform.Find((num * 10 + number * 10 + 4).ToString()).Find("enter").gameObject.SetActive(true);
                    Destroy(m_parent.transform.Find((num * 10 + number * 10 + 4).ToString()).GetComponent<BoxCollider2D>());
                    Destroy(m_parent.transform.Find((num * 10 + number * 10 + 4).ToString()).GetComponent<OnMouseAction>());
                }
                else
                {
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 4).ToString()).gameObject);

                    // The bar's two end cells are left out of m_lv4, so m_lv4 holds the
                    // previous-size plus that the player starts from.
                    if (number > 0 && number < (index * 2 + 3 - 1))
                    {
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 4).ToString()).gameObject);
                    }
                }

                // At the middle column, (2i + 3) / 2 = i + 1, the arm cells at rows 4 ± number2
                // are added.
                if (number == (index * 2 + 3) / 2)
                {
                    for (int number2 = 1; number2 <= (index * 2 + 2) / 2; number2++)
                    {
                        if (index < 2)
                        {
                            m_parent.transform.Find((num * 10 + number * 10 + 4 + number2).ToString()).Find("enter").gameObject.SetActive(true);
                            Destroy(m_parent.transform.Find((num * 10 + number * 10 + 4 + number2).ToString()).GetComponent<BoxCollider2D>());
                            Destroy(m_parent.transform.Find((num * 10 + number * 10 + 4 + number2).ToString()).GetComponent<OnMouseAction>());

                            m_parent.transform.Find((num * 10 + number * 10 + 4 - number2).ToString()).Find("enter").gameObject.SetActive(true);
                            Destroy(m_parent.transform.Find((num * 10 + number * 10 + 4 - number2).ToString()).GetComponent<BoxCollider2D>());
                            Destroy(m_parent.transform.Find((num * 10 + number * 10 + 4 - number2).ToString()).GetComponent<OnMouseAction>());
                        }
                        else
                        {
                            m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 4 + number2).ToString()).gameObject);
                            m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 4 - number2).ToString()).gameObject);

                            // The arm tips at rows 4 ± (i + 1) are also left out of m_lv4.
                            if (number2 < (index * 2 + 2) / 2)
                            {
                                m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 4 + number2).ToString()).gameObject);
                                m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + 4 - number2).ToString()).gameObject);
                            }
                        }
                    }
                }
            }
        }

        // Preselects the inner plus of the first answer, leaving only the four tips to add.
        for (int index = 0; index < m_lv4[0].Count; index++)
        {
            m_lv4[0][index].transform.Find("enter").gameObject.SetActive(true);
            m_clickObjArray.Add(m_lv4[0][index]);
        }
    }

    private void SetScene5()
    {
        // Builds five X shapes. Step i spans 2i + 2 columns from num, with one diagonal rising
        // from row 4 - i and one falling from row 5 + i, so step 0 is cells 4, 5, 14 and 15. Steps
        // 0 and 1 are fixed, and steps 2 to 4 are answers.
        int num = 0;
        for (int index = 0; index < 5; index++)
        {
            if (index == 0)
            {
                num = 0;
            }
            else
            {
                // Start columns are 0, 3, 8, 15 and 24: each adds the previous width plus one gap
                // column.
                num = num + 3 + ((index - 1) * 2);
            }

            if (index >= 2)
            {
                m_correctRectArray.Add(new List<GameObject>());
                m_lv4.Add(new List<GameObject>());
            }

            for (int number = 0; number < (index + 1) * 2; number++)
            {
                if (index < 2)
                {
                    // Rising diagonal: column num + number, row 4 - index + number.
                    m_parent.transform.Find((num * 10 + 4 - index + number * 10 + number).ToString()).Find("enter").gameObject.SetActive(true);
                    Destroy(m_parent.transform.Find((num * 10 + 4 - index + number * 10 + number).ToString()).GetComponent<BoxCollider2D>());
                    Destroy(m_parent.transform.Find((num * 10 + 4 - index + number * 10 + number).ToString()).GetComponent<OnMouseAction>());

                    // Falling diagonal: column num + number, row 5 + index - number.
                    m_parent.transform.Find((num * 10 + 5 + index + number * 10 - number).ToString()).Find("enter").gameObject.SetActive(true);
                    Destroy(m_parent.transform.Find((num * 10 + 5 + index + number * 10 - number).ToString()).GetComponent<BoxCollider2D>());
                    Destroy(m_parent.transform.Find((num * 10 + 5 + index + number * 10 - number).ToString()).GetComponent<OnMouseAction>());
                }
                else
                {
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + 4 - index + number * 10 + number).ToString()).gameObject);
                    m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + 5 + index + number * 10 - number).ToString()).gameObject);

                    // The first and last columns are left out of m_lv4, leaving the previous-size
                    // X as the starting selection.
                    if (number != 0 && number != (index + 1) * 2 - 1)
                    {
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((num * 10 + 4 - index + number * 10 + number).ToString()).gameObject);
                        m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((num * 10 + 5 + index + number * 10 - number).ToString()).gameObject);
                    }
                }
            }
        }

        for (int index = 0; index < m_lv4[0].Count; index++)
        {
            m_lv4[0][index].transform.Find("enter").gameObject.SetActive(true);
            m_clickObjArray.Add(m_lv4[0][index]);
        }
    }

    private void SetScene6()
    {
        // Builds six staircases. Step i covers columns num to num + i, and the k-th of these
        // columns holds rows 0 to k; num runs 1, 3, 6, 10, 15, 21. Steps 0 to 2 are fixed, and
        // steps 3 to 5 are answers.
        int num = 0;
        for (int index = 0; index < 6; index++)
        {
            num = num + 1 + index;

            if (index > 2)
            {
                m_correctRectArray.Add(new List<GameObject>());
                m_lv4.Add(new List<GameObject>());
            }

            for (int number = 0; number < (index + 1); number++)
            {
                for (int number2 = 0; number2 < (number + 1); number2++)
                {
                    if (index < 3)
                    {
                        // For example, step 1 (num 3) gives cell 30 and then cells 40 and 41.
                        m_parent.transform.Find((num * 10 + number * 10 + number2).ToString()).Find("enter").gameObject.SetActive(true);
                        Destroy(m_parent.transform.Find((num * 10 + number * 10 + number2).ToString()).GetComponent<BoxCollider2D>());
                        Destroy(m_parent.transform.Find((num * 10 + number * 10 + number2).ToString()).GetComponent<OnMouseAction>());
                    }
                    else
                    {
                        m_correctRectArray[m_correctRectArray.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + number2).ToString()).gameObject);

                        // Every column except the tallest goes into m_lv4, so the player adds only
                        // the last column.
                        if (index > number)
                        {
                            m_lv4[m_lv4.Count - 1].Add(m_parent.transform.Find((num * 10 + number * 10 + number2).ToString()).gameObject);
                        }
                    }
                }
            }
        }

        for (int index = 0; index < m_lv4[0].Count; index++)
        {
            m_lv4[0][index].transform.Find("enter").gameObject.SetActive(true);
            m_clickObjArray.Add(m_lv4[0][index]);
        }
    }

    private void judge()
    {
        // The counter is advanced first, so the step checked here is m_clickNum - 1.
        m_clickNum++;
        bool exist = false;

        // Selected cells missing from the expected step are added to m_error1.
        for (int index = 0; index < m_clickObjArray.Count; index++)
        {
            exist = false;
            for (int number = 0; number < m_correctRectArray[m_clickNum - 1].Count; number++)
            {
                if (m_correctRectArray[m_clickNum - 1][number] == m_clickObjArray[index])
                {
                    exist = true;
                }
            }

            if (!exist)
            {
                m_error1.Add(m_clickObjArray[index]);
            }
        }

        // Expected cells missing from the selection are added to m_error2; together, the two lists
        // are the cells in only one of selection and answer.
        for (int number = 0; number < m_correctRectArray[m_clickNum - 1].Count; number++)
        {
            exist = false;
            for (int index = 0; index < m_clickObjArray.Count; index++)
            {
                if (m_correctRectArray[m_clickNum - 1][number] == m_clickObjArray[index])
                {
                    exist = true;
                }
            }
            if (!exist)
            {
                m_error2.Add(m_correctRectArray[m_clickNum - 1][number]);
            }
        }

        for (int index = 0; index < m_error1.Count; index++)
        {
            m_error1[index].transform.Find("redD").gameObject.SetActive(true);
        }

        for (int index = 0; index < m_error2.Count; index++)
        {
            m_error2[index].transform.Find("redX").gameObject.SetActive(true);
        }

        // Any mismatch fails the test. The marker's "enter" child replaces its sprite, and
        // MoveRenTou ends by calling Finish on the failure path.
        if (m_error1.Count > 0 || m_error2.Count > 0)
        {
            m_currentTestIsCorrect = false;
            m_renTou.transform.Find("enter").gameObject.SetActive(true);
            m_renTou.GetComponent<SpriteRenderer>().enabled = false;
            StartCoroutine(MoveRenTou());
        }
        else
        {
            m_currentTestIsCorrect = true;

            // A correct last step finishes the test; any earlier step scrolls the board to the
            // next one.
            if (m_correctRectArray.Count == m_clickNum)
            {
                Finish();
            }
            else
            {
                // Measures the horizontal extent of the selection, which on a correct answer is
                // the answer step itself.
                float rightMost = m_clickObjArray[0].transform.position.x;
                float leftMost = m_clickObjArray[0].transform.position.x;

                for (int number = 0; number < m_clickObjArray.Count; number++)
                {
                    if (m_clickObjArray[number].transform.position.x > rightMost)
                    {
                        rightMost = m_clickObjArray[number].transform.position.x;
                    }
                    if (m_clickObjArray[number].transform.position.x < leftMost)
                    {
                        leftMost = m_clickObjArray[number].transform.position.x;
                    }
                    // Correct cells lose their collider and OnMouseAction, so they stay fixed from
                    // now on.
                    Destroy(m_clickObjArray[number].GetComponent<BoxCollider2D>());
                    Destroy(m_clickObjArray[number].GetComponent<OnMouseAction>());
                }

                // The board moves left by the step's width plus 1.8, which is two columns. For
                // example, a 4-cell bar in SetScene2 spans 2.7, so the board moves 4.5.
                // ContinueClick runs when the 0.5 s move ends and clears m_duringAnimation.
                if (m_currentLevel == 0 || (m_currentLevel == 1 && m_currentTest == 1))
                {
                    iTween.MoveBy(m_parent, iTween.Hash("x", -(rightMost - leftMost + 1.8f), "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
                }
                else
                {
                    // Other level 1 tests move one extra column (0.9). For example, the first
                    // SetScene5 answer spans 4.5, so the board moves 7.2.
                    iTween.MoveBy(m_parent, iTween.Hash("x", -(rightMost - leftMost + 1.8f) - 0.9f, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
                }
            }
        }
    }

    /// <summary>
    /// 用于每一步过后的重建
    /// </summary>
    private void ContinueClick()
    {
        // duringAnimation重置为false
        m_go.SetActive(true);
        // m_go is a child of the moved parent, so its world position is reset to bring it back to
        // the corner.
        m_go.transform.position = new Vector3(-7.0f, -5.4f, 0f);
        m_go.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        m_duringAnimation = false;

        // Level 0 tests 0 and 1 preselect only the first cell of the next step. Later level 0
        // tests preselect as many cells as the correct answer had; for example, 4 after a 4-cell
        // step leaves one new cell for the 5-cell step.
        if (m_currentLevel == 0)
        {
            if (m_currentTest < 2)
            {
                m_clickObjArray.Clear();
                m_correctRectArray[m_clickNum][0].transform.Find("enter").gameObject.SetActive(true);
                m_clickObjArray.Add(m_correctRectArray[m_clickNum][0]);
            }
            else
            {
                int num = m_clickObjArray.Count;
                m_clickObjArray.Clear();
                for (int index = 0; index < num; index++)
                {
                    m_correctRectArray[m_clickNum][index].transform.Find("enter").gameObject.SetActive(true);
                    m_clickObjArray.Add(m_correctRectArray[m_clickNum][index]);
                }
            }
        }
        else
        {
            // Level 1 preselects the inner part of the next step stored in m_lv4.
            m_clickObjArray.Clear();
            for (int index = 0; index < m_lv4[m_clickNum].Count; index++)
            {
                m_lv4[m_clickNum][index].transform.Find("enter").gameObject.SetActive(true);
                m_clickObjArray.Add(m_lv4[m_clickNum][index]);
            }
        }
    }

    private IEnumerator MoveRenTou()
    {
        // Rocks the marker's "enter" child to +25 and -25 degrees, five swings 0.55 s apart, about
        // 2.75 s in all.
        for (int index = 0; index < 5; index++)
        {
            if (index % 2 == 0)
            {
                iTween.RotateTo(m_renTou.transform.Find("enter").gameObject, iTween.Hash("z", 25.0f, "easeType", "linear", "time", 0.5f));
            }
            else
            {
                iTween.RotateTo(m_renTou.transform.Find("enter").gameObject, iTween.Hash("z", -25.0f, "easeType", "linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.55f);
        }

        // The beacon is placed at the marker's x before the marker drops to y -5.2; Finish runs
        // when the drop ends.
        p_beaconMiddle.transform.position = new Vector3(m_renTou.transform.position.x, 0.0f, 0.0f);
        iTween.MoveTo(m_renTou, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }
}
