/*
 * Runs one grid-path puzzle round: it makes seven random six-step direction patterns, draws the
 * true route and three decoy routes from one start cell on a 10×10 grid, and shows the true steps
 * as six arrow tiles. The player clicks the cell where they think the route ends. MouseDown then
 * marks that cell and starts a coroutine chain (MoveRect, Loop, MoveRect1) that flies the arrows
 * onto the route and walks a marker along it. The chain scores the round by comparing the route's
 * last cell with the marked cell, then calls Finish. m_currentTest picks the pattern,
 * m_currentTestIsCorrect carries the result, and m_duringAnimation blocks input from the click
 * until NewTest rebuilds the board.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class PatternPathManager : SectionManager
{
    
    /// <summary>
    /// All 100 grid cells, added column by column, named "1" to "100" by BuildSectionUI.
    /// </summary>
    private List<GameObject> m_rect = new List<GameObject>();
    private List<GameObject> m_Button = new List<GameObject>();
    /// <summary>
    /// Seven cells: the start cell "45", then the cell reached after each step of
    /// m_Num[m_currentTest], so index k is the position after k steps.
    /// </summary>
    private List<GameObject> m_path = new List<GameObject>();
    /// <summary>
    /// The six arrow tiles in step order; MoveRect1 reads their names (U, L, R or D) to decide
    /// where each one flies.
    /// </summary>
    private List<GameObject> m_clickButton = new List<GameObject>();
    /// <summary>
    /// m_moveRect is the arrow being animated; m_iosClickObj is the cell picked on a tablet, held
    /// until the confirm button is pressed.
    /// </summary>
    private GameObject m_parent,m_moveRect,m_iosClickObj;
    /// <summary>
    /// m_MuBiao is the flag placed on the clicked cell; the name of its parent is the player's
    /// answer. m_play is the marker that walks the route.
    /// </summary>
    private GameObject m_BKL, m_MuBiao, m_play;
    
    /// <summary>
    /// Number of rounds: it sizes the pattern tables and is the divisor of the progress value in
    /// Finish.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    private int m_currentLevel;
    /// <summary>
    /// m_Num[test][step] holds direction codes: 1 is up (+1 in the cell name), 2 is left (-10), 3
    /// is right (+10) and 4 is down (-1).
    /// </summary>
    private int[][] m_Num;
    /// <summary>
    /// Decoy patterns. At each step, m_Num1, m_Num2 and m_Num3 hold the three codes other than
    /// m_Num's, one each, so no decoy takes the true step at the same index.
    /// </summary>
    private int[][] m_Num1;
    private int[][] m_Num2;
    private int[][] m_Num3;

    /// <summary>
    /// Spacing between grid cells, and also how far each arrow tile moves in MoveRect1.
    /// </summary>
    private float m_rectSize;
    /// <summary>
    /// Index of the arrow being animated, and of the route cell it starts from.
    /// </summary>
    private int m_clickNum;
    private bool m_currentTestIsCorrect;//判断本轮游戏是否合格
    /// <summary>
    /// Set in MouseDown and cleared only in NewTest; while it is set, MouseActions ignores all
    /// input, including redo.
    /// </summary>
    private bool m_duringAnimation;

    //prefab
    GameObject m_BK;
    GameObject m_rectPrefab;
    GameObject m_BKLPrefab;
    GameObject m_playPrefab;
    GameObject m_LuPrefab;
    GameObject m_HongQiPrefab;
    GameObject m_directionPrefab;

    void Start()//1.Determine patterns
    {
        // Assets must load before InitGameVariables, which reads m_rectPrefab's size and
        // instantiates m_BK. BuildSectionUI comes last because it indexes m_Num with
        // m_currentTest.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    // Update is called once per frame
    void Update()
    {

    }

    protected override void LoadAssetBundle()
    {
        m_BK = p_assetBundle.LoadAsset<GameObject>("SC_BK");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("SC_rect");
        m_BKLPrefab = p_assetBundle.LoadAsset<GameObject>("SC_BKL");
        m_playPrefab = p_assetBundle.LoadAsset<GameObject>("SC_play");
        m_LuPrefab = p_assetBundle.LoadAsset<GameObject>("SC_Lu");
        m_HongQiPrefab = p_assetBundle.LoadAsset<GameObject>("SC_HQ");
        m_directionPrefab = p_assetBundle.LoadAsset<GameObject>("SC_1234");

    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest][];
        m_Num1 = new int[m_maxTest][];
        m_Num2 = new int[m_maxTest][];
        m_Num3 = new int[m_maxTest][];
        // Each pass allocates fresh rows. When the duplicate check below steps i back, the same
        // slot is refilled from scratch.
        for (int i = 0; i < m_maxTest; i++)
        {
            m_Num[i] = new int[6];
            m_Num1[i] = new int[6];
            m_Num2[i] = new int[6];
            m_Num3[i] = new int[6];
            int rand = UnityEngine.Random.Range(1, 3);//Determine whether it is a fixed track
            switch (rand)
            {
                case 0:
                    int rand1 = UnityEngine.Random.Range(1, 5);
                    for (int j = 0; j < 6; j++)
                    {
                        m_Num[i][j] = rand1;
                    }
                    break;
                case 1:
                    // Alternating pattern: the parity of j + rand2 picks which code of the pair
                    // comes first. For example, case 1 with rand2 = 3 gives j = 0 → 3 odd → 2,
                    // then 1, so 2,1,2,1,2,1.
                    int rand2 = UnityEngine.Random.Range(0, 10);
                    switch (UnityEngine.Random.Range(1, 5))
                    {
                        // All four pairs are perpendicular directions (up/left, right/down,
                        // up/right, left/down), never opposites, so the route never steps back
                        // onto a cell.
                        case 1:
                            for (int j = 0; j < 6; j++)
                            {
                                if ((j + rand2) % 2 == 0)
                                {
                                    m_Num[i][j] = 1;
                                }
                                else
                                {
                                    m_Num[i][j] = 2;
                                }
                            }
                            break;
                        case 2:
                            for (int j = 0; j < 6; j++)
                            {
                                if ((j + rand2) % 2 == 0)
                                {
                                    m_Num[i][j] = 3;
                                }
                                else
                                {
                                    m_Num[i][j] = 4;
                                }
                            }
                            break;
                        case 3:
                            for (int j = 0; j < 6; j++)
                            {
                                if ((j + rand2) % 2 == 0)
                                {
                                    m_Num[i][j] = 1;
                                }
                                else
                                {
                                    m_Num[i][j] = 3;
                                }
                            }
                            break;
                        case 4:
                            for (int j = 0; j < 6; j++)
                            {
                                if ((j + rand2) % 2 == 0)
                                {
                                    m_Num[i][j] = 2;
                                }
                                else
                                {
                                    m_Num[i][j] = 4;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case 2:
                    int rand3 = UnityEngine.Random.Range(0, 8);//0~7
                    // Period-three pattern: steps 2 and 5 take one code and the other steps take a
                    // second, perpendicular one. For example, rand3 = 0 gives 2,2,1,2,2,1 (left,
                    // left, up, repeated).
                    switch (rand3)
                    {
                        case 0:
                            for (int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 1;
                                }
                                else
                                {
                                    m_Num[i][j] = 2;
                                }
                            }
                            break;
                        case 1:
                            for (int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 3;
                                }
                                else
                                {
                                    m_Num[i][j] = 1;
                                }
                            }
                            break;
                        case 2:
                            for (int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 2;
                                }
                                else
                                {
                                    m_Num[i][j] = 1;
                                }
                            }
                            break;
                        case 3:
                            for (int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 1;
                                }
                                else
                                {
                                    m_Num[i][j] = 3;
                                }
                            }
                            break;
                        case 4:
                            for (int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 4;
                                }
                                else
                                {
                                    m_Num[i][j] = 3;
                                }
                            }
                            break;
                        case 5:
                            for (int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 3;
                                }
                                else
                                {
                                    m_Num[i][j] = 4;
                                }
                            }
                            break;
                        case 6:
                            for (int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 4;
                                }
                                else
                                {
                                    m_Num[i][j] = 2;
                                }
                            }
                            break;
                        case 7:
                            for (int j = 0; j < 6; j++)
                            {
                                if (j % 3 == 2)
                                {
                                    m_Num[i][j] = 2;
                                }
                                else
                                {
                                    m_Num[i][j] = 4;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            // Builds the decoys by a fixed per-code permutation. For example, a true step of 1
            // gives decoy steps 2, 4 and 3, so the four codes at that step are all different.
            for (int j = 0; j < 6; j++)
            {
                if (m_Num[i][j] == 1)
                {
                    m_Num1[i][j] = 2; m_Num2[i][j] = 4; m_Num3[i][j] = 3;
                }
                if (m_Num[i][j] == 2)
                {
                    m_Num1[i][j] = 4; m_Num2[i][j] = 3; m_Num3[i][j] = 1;
                }
                if (m_Num[i][j] == 3)
                {
                    m_Num1[i][j] = 1; m_Num2[i][j] = 2; m_Num3[i][j] = 4;
                }
                if (m_Num[i][j] == 4)
                {
                    m_Num1[i][j] = 3; m_Num2[i][j] = 1; m_Num3[i][j] = 2;
                }
            }
            // Compares only steps 0–3 with the previous test's. If they match, i-- makes the loop
            // regenerate this test, so neighbouring rounds don't open the same way.
            if (i > 0)
                if (m_Num[i][0] == m_Num[i - 1][0] && m_Num[i][1] == m_Num[i - 1][1] && m_Num[i][2] == m_Num[i - 1][2] && m_Num[i][3] == m_Num[i - 1][3]) i--;
        }

        // The 0.02 reduction makes the grid pitch a little smaller than the sprite width, so cells
        // overlap slightly. The same value is the step length used by the arrow animation.
        m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x - 0.02f;

        // The background is not parented to m_parent, so NewTest's Destroy(m_parent) leaves it in
        // place; it is created once per Start.
        GameObject temp = Instantiate(m_BK);
    }

    protected override void BuildSectionUI()
    {
        // Root of everything built for one round; NewTest destroys it to clear the board.
        m_parent = new GameObject("Parent");
        m_BKL = Instantiate(m_BKLPrefab);
        m_BKL.transform.position = new Vector3(-6.4f, 0, 0);
        m_BKL.transform.SetParent(m_parent.transform);

        // i is the column (x) and j is the row (y). The name is i*10 + j + 1, so cell "45" is
        // column 4, row 4, a step up adds 1 and a step right adds 10.
        for (int i = 0; i < 10; i++)//create rect
        {
            for (int j = 0; j < 10; j++)
            {
                m_rect.Add(Instantiate(m_rectPrefab));
                m_rect[m_rect.Count - 1].name = (i * 10 + j + 1).ToString();
                m_rect[m_rect.Count - 1].transform.position = new Vector3(-2.95f + i * m_rectSize, -5.35f + j * m_rectSize);
                m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
                // Only the inner 9×9 block gets a collider and click handler: names 1–89 that are
                // not multiples of 10. The top row and right column are dimmed and can't be
                // clicked.
                if (i < 9 && j < 9)
                {
                    m_rect[m_rect.Count - 1].AddComponent<BoxCollider2D>();
                    m_rect[m_rect.Count - 1].AddComponent<OnMouseAction>();
                }
                if (i == 9 || j == 9)
                    m_rect[m_rect.Count - 1].GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.25f);
            }
        }
        m_play = Instantiate(m_playPrefab);
        m_play.transform.SetParent(m_parent.transform);
        // The marker and every route start from cell "45".
        m_play.transform.position = m_parent.transform.Find("45").position;
        m_path.Add(m_parent.transform.Find("45").gameObject);
        // Each step parses the current cell's name and looks up its neighbour by name. For
        // example, from "45", code 2 finds "35" and code 1 finds "46".
        for (int i = 0; i < 6; i++)
        {
            int rand = int.Parse(m_path[i].name);
            if (m_Num[m_currentTest][i] == 1)
                m_path.Add(m_parent.transform.Find((rand + 1).ToString()).gameObject);
            else if (m_Num[m_currentTest][i] == 2)
                m_path.Add(m_parent.transform.Find((rand - 10).ToString()).gameObject);
            else if (m_Num[m_currentTest][i] == 3)
                m_path.Add(m_parent.transform.Find((rand + 10).ToString()).gameObject);
            else
                m_path.Add(m_parent.transform.Find((rand - 1).ToString()).gameObject);
        }
        GameObject newDirection = null;
        for (int i = 1; i <= 6; i++)//UP LEFT RIGHT DOWN
        {
            newDirection = Instantiate(m_directionPrefab);
            // Arrow tiles stack down the left panel at 1.4 spacing: y = 3.25, 1.85, 0.45, -0.95,
            // -2.35, -3.75.
            newDirection.transform.position = new Vector3(-6.4f, 3.25f - (i - 1) * 1.4f);
            newDirection.transform.SetParent(m_parent.transform);
            // The prefab child named after the code ("1" to "4") shows that arrow; the tile is
            // then named U, L, R or D for MoveRect1.
            newDirection.transform.Find(m_Num[m_currentTest][i - 1].ToString()).gameObject.SetActive(true);
            if (m_Num[m_currentTest][i - 1] == 1)
                newDirection.name = "U";
            else if (m_Num[m_currentTest][i - 1] == 2)
                newDirection.name = "L";
            else if (m_Num[m_currentTest][i - 1] == 3)
                newDirection.name = "R";
            else newDirection.name = "D";
            m_clickButton.Add(newDirection);
        }
        // Draws the true route first; the decoys below are drawn over the same grid.
        SetLine(m_Num[m_currentTest]);

        // Each decoy starts at the same cell as the true route and follows its own pattern, built
        // the same way by name arithmetic.
        List<GameObject> temp1 = new List<GameObject>();
        List<GameObject> temp2 = new List<GameObject>();
        List<GameObject> temp3 = new List<GameObject>();
        temp1.Add(m_path[0]);
        temp2.Add(m_path[0]);
        temp3.Add(m_path[0]);
        for (int i = 0; i < 6; i++)
        {

            int rand = int.Parse(temp1[i].name);
            int rand1 = int.Parse(temp2[i].name);
            int rand2 = int.Parse(temp3[i].name);
            if (m_Num1[m_currentTest][i] == 1)
                temp1.Add(m_parent.transform.Find((rand + 1).ToString()).gameObject);
            else if (m_Num1[m_currentTest][i] == 2)
                temp1.Add(m_parent.transform.Find((rand - 10).ToString()).gameObject);
            else if (m_Num1[m_currentTest][i] == 3)
                temp1.Add(m_parent.transform.Find((rand + 10).ToString()).gameObject);
            else
                temp1.Add(m_parent.transform.Find((rand - 1).ToString()).gameObject);
            if (m_Num2[m_currentTest][i] == 1)
                temp2.Add(m_parent.transform.Find((rand1 + 1).ToString()).gameObject);
            else if (m_Num2[m_currentTest][i] == 2)
                temp2.Add(m_parent.transform.Find((rand1 - 10).ToString()).gameObject);
            else if (m_Num2[m_currentTest][i] == 3)
                temp2.Add(m_parent.transform.Find((rand1 + 10).ToString()).gameObject);
            else
                temp2.Add(m_parent.transform.Find((rand1 - 1).ToString()).gameObject);
            if (m_Num3[m_currentTest][i] == 1)
                temp3.Add(m_parent.transform.Find((rand2 + 1).ToString()).gameObject);
            else if (m_Num3[m_currentTest][i] == 2)
                temp3.Add(m_parent.transform.Find((rand2 - 10).ToString()).gameObject);
            else if (m_Num3[m_currentTest][i] == 3)
                temp3.Add(m_parent.transform.Find((rand2 + 10).ToString()).gameObject);
            else
                temp3.Add(m_parent.transform.Find((rand2 - 1).ToString()).gameObject);
        }
        SetLine(m_Num1[m_currentTest], temp1);
        SetLine(m_Num2[m_currentTest], temp2);
        SetLine(m_Num3[m_currentTest], temp3);

        // Clear any pending tablet selection from the previous board and hide the confirm button.
        m_iosClickObj = null;
        ChangeiOSConfirmButton(false);

        GameObject newLu = Instantiate(m_LuPrefab);
        newLu.transform.position = new Vector3(0f, -7.55f);
        newLu.transform.SetParent(m_parent.transform);

        // Each rebuild starts the round as passing; only a redo or a wrong target clears the flag.
        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3(1.0f, 1.0f);
        p_player.transform.position = new Vector3(-9, -4.1f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input, including redo, is ignored from the click until NewTest runs.
        if (m_duringAnimation) return;

        base.MouseActions(sender, eventString);

        // p_blocked is checked after the base class has handled the event, so the base handler
        // runs even when this class then ignores it.
        if (p_blocked) return;

        if (sender == p_redo)
        {
            if (eventString == "down")
                RedoCurrentTest();


        }

        // Status bar children are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform) return;

        // On tablets, an enter or down event only selects and highlights a cell. The click is
        // committed later, when the confirm button is pressed.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter" || eventString == "down")
                {
                    // Only one cell stays highlighted: the previous pick is unhighlighted before
                    // the new one is stored.
                    if (m_iosClickObj)
                        MouseExit(m_iosClickObj);
                    m_iosClickObj = sender;
                    MouseEnter(sender);
                    ChangeiOSConfirmButton(true);
                }
            }



            if (sender == p_iOSConfirmButton)
            {

                if (eventString == "down")
                {
                    // Commits the stored pick as though it had been clicked directly, then clears
                    // it and hides the confirm button.
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                    ChangeiOSConfirmButton(false);

                }
            }

        }
        else
        {
            // On desktop, hover toggles the highlight and a press commits the answer at once.
            if (eventString == "enter")
                MouseEnter(sender);

            if (eventString == "exit")
                MouseExit(sender);

            if (eventString == "down")
                MouseDown(sender);
        }
    }

    private void MouseEnter(GameObject sender)
    {
        // The hover highlight is a child named "enter" on the grid cell.
        sender.transform.Find("enter").gameObject.SetActive(true);
    }
    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }
    private void MouseDown(GameObject sender)
    {
        // Locks input for the whole animation; NewTest releases it.
        m_duringAnimation = true;
        m_MuBiao = Instantiate(m_HongQiPrefab);
        // The flag becomes a child of the clicked cell, so MoveRect1 reads the answer back as the
        // flag's parent name.
        m_MuBiao.transform.SetParent(sender.transform);
        m_MuBiao.transform.position = sender.transform.position;
        for (int i = 0; i < m_rect.Count; i++)
        {
            // This test picks exactly the cells given colliders in BuildSectionUI. Removing them
            // stops any second answer during the animation.
            if (int.Parse(m_rect[i].name) < 90 && int.Parse(m_rect[i].name) % 10 != 0)
            {
                Destroy(m_rect[i].GetComponent<BoxCollider2D>());
                Destroy(m_rect[i].GetComponent<OnMouseAction>());
            }
        }
        MoveRect();
    }

    protected override void NewTest()
    {
        // Everything built for the round is under m_parent. The lists are cleared because they
        // still refer to those objects. Unity destroys objects at the end of the frame, but
        // BuildSectionUI creates a new root and searches only inside it, so the old cells are
        // never found.
        Destroy(m_parent);
        if (m_rect.Count > 0) m_rect.Clear();
        if (m_Button.Count > 0) m_Button.Clear();
        if (m_path.Count > 0) m_path.Clear();
        if (m_clickButton.Count > 0) m_clickButton.Clear();
        BuildSectionUI();
        // Input is re-enabled only after the new board exists.
        m_duringAnimation = false;
    }


    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
            ChangeiOSConfirmButton(false);

        // Redoing a round counts as a failure for it, although the board is rebuilt with the same
        // m_currentTest pattern. The flag is cleared after NewTest, because BuildSectionUI resets
        // it.
        NewTest();
        m_currentTestIsCorrect = false;
    }


    private void UpdatePlayerOnFailure()
    {
        // Forwards directly to the base class.
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Success advances m_currentTest, and the progress value is the fraction done; for example,
    /// after the first success alert = 1/7 ≈ 0.143. Failure leaves m_currentTest unchanged, so the
    /// same pattern comes back when the board is rebuilt.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float alert = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(alert);


        }



        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();

        }
    }
    /// <summary>
    /// Draws one route as a corridor. Each cell after the start shows three sides and hides the
    /// side it was entered from. For example, a step up (1) enters from below, so lineD stays
    /// hidden.
    /// </summary>
    private void SetLine(int[] num, List<GameObject> path)
    {
        for (int i = 1; i < path.Count; i++)
        {
            if (num[i - 1] == 1)
            {
                path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
            }
            else if (num[i - 1] == 2)
            {
                path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            else if (num[i - 1] == 3)
            {
                path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            else
            {
                path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            // From the second step on, the previous cell's side toward this cell is hidden,
            // joining the two cells into an open corridor. The start cell never gets lines, and
            // the last cell stays closed on three sides.
            if (i > 1)
            {
                if (num[i - 1] == 1)
                {
                    path[i - 1].transform.Find("lineU").Find("L").gameObject.SetActive(false);
                }
                else if (num[i - 1] == 2)
                {
                    path[i - 1].transform.Find("lineL").Find("L").gameObject.SetActive(false);
                }
                else if (num[i - 1] == 3)
                {
                    path[i - 1].transform.Find("lineR").Find("L").gameObject.SetActive(false);
                }
                else
                {
                    path[i - 1].transform.Find("lineD").Find("L").gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Same drawing as the overload above, but for the true route in m_path.
    /// </summary>
    private void SetLine(int[] num)
    {
        for (int i = 1; i < m_path.Count; i++)
        {
            if (num[i - 1] == 1)
            {
                m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
            }
            else if (num[i - 1] == 2)
            {
                m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            else if (num[i - 1] == 3)
            {
                m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            else
            {
                m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
                m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
            }
            if (i > 1)
            {
                if (num[i - 1] == 1)
                {
                    m_path[i - 1].transform.Find("lineU").Find("L").gameObject.SetActive(false);
                }
                else if (num[i - 1] == 2)
                {
                    m_path[i - 1].transform.Find("lineL").Find("L").gameObject.SetActive(false);
                }
                else if (num[i - 1] == 3)
                {
                    m_path[i - 1].transform.Find("lineR").Find("L").gameObject.SetActive(false);
                }
                else
                {
                    m_path[i - 1].transform.Find("lineD").Find("L").gameObject.SetActive(false);
                }
            }
        }
    }

    private void MoveRect()
    {
        // Starts the arrow sequence from the first tile. Each MoveRect1 run calls Loop again, so
        // tiles animate one after another.
        m_clickNum = 0;
        Loop();
    }
    void Loop()
    {
        // An empty button list ends the round as a failure at once.
        if (m_clickNum < m_clickButton.Count)
        {
            m_moveRect = m_clickButton[m_clickNum];
            StartCoroutine(MoveRect1());
        }
        else
        {
            m_currentTestIsCorrect = false;
            Finish();
        }
    }
    /// <summary>
    /// Flies the current arrow onto the next route cell. Because the tile's name comes from the
    /// same m_Num step that built m_path, the neighbour of m_path[m_clickNum] in that direction is
    /// m_path[m_clickNum + 1].
    /// </summary>
    IEnumerator MoveRect1()
    {

        int rand = int.Parse(m_path[m_clickNum].name);
        // The tile shrinks to 0.6 scale over the same 1 s as the move, so it fits the grid cell
        // when it lands.
        iTween.ScaleTo(m_moveRect, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 1.0f));
        if (m_moveRect.name == "U")
        {
            rand++;
            iTween.MoveTo(m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x, "y", m_path[m_clickNum].transform.position.y + m_rectSize, "easeType", "linear", "time", 1f));
        }
        else if (m_moveRect.name == "D")
        {
            rand--;
            iTween.MoveTo(m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x, "y", m_path[m_clickNum].transform.position.y - m_rectSize, "easeType", "linear", "time", 1f));
        }
        else if (m_moveRect.name == "L")
        {
            rand-=10;
            iTween.MoveTo(m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x - m_rectSize, "y", m_path[m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
        }
        else
        {
            rand+=10;
            iTween.MoveTo(m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x + m_rectSize, "y", m_path[m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
        }

        // Waits slightly longer than the 1 s tweens so each tile lands before the next one starts.
        yield return new WaitForSeconds(1.1f);
        m_clickNum++;
        if (m_clickNum == m_clickButton.Count)
        {
            // Once every arrow has landed, the marker walks the route from index 1, spending 0.25
            // s per cell, so six cells take about 1.5 s.
            int i = 1;

            while (i < m_path.Count)
            {

                iTween.MoveTo(m_play, iTween.Hash("x", m_path[i].transform.position.x, "y", m_path[i].transform.position.y, "easeType", "linear", "time", 0.25f));
                yield return new WaitForSeconds(0.25f);
                i++;
            }

            // Here m_clickNum equals the number of arrows (6), which indexes the last route cell.
            // The answer is right only if the flag sits on that cell.
            if (m_path[m_clickNum].name != m_MuBiao.transform.parent.name)
            {
                m_currentTestIsCorrect = false;
            }
            // A redo earlier in the round keeps the flag false, so even a correct target follows
            // the failure branch.
            if (!m_currentTestIsCorrect)//答错
            {
                yield return new WaitForSeconds(0.5f);
                // The board slides up by 1.75. The marker is briefly unparented so it moves to y =
                // -5.06 on its own and does not rise with the board.
                iTween.MoveTo(m_parent, iTween.Hash("y", 1.75f, "easeType", "linear", "time", 0.5f));
                m_play.transform.parent = null;
                iTween.MoveTo(m_play, iTween.Hash("y", -5.06f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                // The marker is reparented so the next NewTest destroys it with the board. The
                // beacon is placed just left of the marker's final x.
                m_play.transform.SetParent(m_parent.transform);
                p_beaconMiddle.transform.position = new Vector3(m_play.transform.position.x - 0.1f, 0, 0);
                Finish();
            }
            else//答对
            {
                // Success slides only the board; the marker stays parented and rises with it.
                m_currentTestIsCorrect = true;
                iTween.MoveTo(m_parent, iTween.Hash("y", 1.75f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                Finish();
            }

        }
        else
        {
            // More arrows remain, so the chain continues with the next tile.
            Loop();
        }
    }

}
