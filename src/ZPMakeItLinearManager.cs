/*
 * Runs a seven-test exercise in which columns of lanterns must follow a linear pattern, with their
 * bottoms falling on one straight line. Start loads the prefabs, generates every test's number
 * sequence and hidden slots, and builds the first test under one parent object. Levels 0 and 1 let
 * the player set the length of each hidden lantern column by clicking. Level 2 and above show a
 * two-column table instead: the player types the missing right-hand values digit by digit, and
 * each row is then animated into a lantern column. Both paths end in judge, which checks the
 * counts, draws the line and calls Finish; NewTest tears down the parent and rebuilds for
 * m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Vectrosity;

public class ZPMakeItLinearManager : SectionManager
{
    /// <summary>
    /// Root for everything built per test, so NewTest can destroy a whole test with one Destroy
    /// call.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// On tablets, the object currently previewed and waiting for a confirm (levels below 2) or a
    /// release (level 2 and up).
    /// </summary>
    private GameObject m_clickObj;
    private GameObject m_BK;
    private GameObject m_lineW;
    private GameObject m_inputFloor;
    private GameObject m_digitButton;
    /// <summary>
    /// The right-hand table cell whose value the keypad is currently filling (level 2 and up).
    /// </summary>
    private GameObject m_hideObj;
    private GameObject m_text;
    /// <summary>
    /// Temporary clone of a table cell's text that is tweened during the row-to-lantern animation.
    /// </summary>
    private GameObject m_moveText;
    private List<GameObject> m_lanternUp = new List<GameObject>();
    /// <summary>
    /// One list of lanterns per column. Levels below 2 fill it in BuildSectionUI; level 2 and up
    /// fill it one column per row in SetLantern. Either way, index i lines up with m_Num[test][i].
    /// </summary>
    private List<List<GameObject>> m_lantern = new List<List<GameObject>>();
    /// <summary>
    /// Left and right table cells; element 0 is the header row and element k is data row k, so the
    /// row indices are one-based.
    /// </summary>
    private List<GameObject> m_Lrect = new List<GameObject>();
    private List<GameObject> m_Rrect = new List<GameObject>();
    /// <summary>
    /// Input boxes for the hidden rows, added in ascending row order.
    /// </summary>
    private List<GameObject> m_input = new List<GameObject>();
    /// <summary>
    /// Bottom lantern of each wrongly sized column; the column's other lanterns are reparented
    /// under it so they move together.
    /// </summary>
    private List<GameObject> m_error = new List<GameObject>();

    private List<VectorLine> ListLines = new List<VectorLine>();
    private VectorLine line;
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

    /// <summary>
    /// Index of the test being played, from 0 to m_maxTest; Finish increments it only after a
    /// correct answer.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 7;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Per test, the sequence of lantern counts: the column heights below level 2, or the left-hand
    /// table values at level 2 and up.
    /// </summary>
    private int[][] m_Num;
    /// <summary>
    /// Per test, the step between consecutive values at level 2 and up.
    /// </summary>
    private int[] m_index;
    /// <summary>
    /// Per test, the multiplier for the right-hand column (1, 2 or 4) at level 2 and up.
    /// </summary>
    private int[] m_Rindex;
    /// <summary>
    /// Per test, the hidden slots in ascending order. Below level 2 these are zero-based column
    /// indices; at level 2 and up they are one-based table row indices.
    /// </summary>
    private int[][] m_hide;
    private int[][] m_RNum;
    /// <summary>
    /// Below level 2, the position in m_hide of the column being filled. At level 2 and up, the
    /// digit-entry state: 0 waits for the tens digit and 1 waits for the ones digit.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// Height of one lantern sprite; used to stack lanterns and to compute expected column bottoms.
    /// </summary>
    private float m_lanternSizeY;
    /// <summary>
    /// At level 2 and up, first indexes the input box being filled, then is reset and reused as the
    /// table row being animated.
    /// </summary>
    private int m_loop;

    private GameObject m_BKPrefab;
    private GameObject m_lanternUpPrefab;
    private GameObject m_lanternPrefab;
    private GameObject m_linePrefab;
    private GameObject m_inputFloorPrefab;
    private GameObject m_LRectPrefab;
    private GameObject m_RRectPrefab;
    private GameObject m_rectPrefab;
    private GameObject m_inputBoxPrefab;
    private GameObject m_inputPrefab;
    private GameObject m_textPrefab;

    // Use this for initialization
    void Start()
    {
        // Order matters: InitGameVariables reads the lantern prefab's bounds and instantiates the
        // background, so the asset bundle must be loaded first.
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

    /// <summary>
    /// Loads every prefab and points each TextMesh in it at the default Chinese font and that
    /// font's material. Because the loaded prefab assets are edited, every later Instantiate
    /// inherits these settings.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font tf = ResourceManager.Instance.defaultChineseFont;

        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_BK");

        m_lanternUpPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_up");
        m_lanternPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_lantern");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_line");
        // Sorting order set on the prefab so the judge line draws above the lanterns.
        m_linePrefab.GetComponent<SpriteRenderer>().sortingOrder = 13;
        m_inputFloorPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_inputFloor");

        m_LRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_LRect");
        m_LRectPrefab.transform.Find("text").GetComponent<TextMesh>().font = tf;
        m_LRectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tf.material;

        m_RRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_RRect");
        m_RRectPrefab.transform.Find("text").GetComponent<TextMesh>().font = tf;
        m_RRectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tf.material;

        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Rect");
        m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = tf;
        m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tf.material;

        m_inputBoxPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_inputBox");
        // The input box prefab holds ten digit buttons named "0" to "9"; MouseDown uses the
        // button's name as the typed digit.
        for (int i = 0; i < 10; i++)
        {
            m_inputBoxPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = tf;
            m_inputBoxPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = tf.material;
        }
        m_inputBoxPrefab.transform.Find("text").GetComponent<TextMesh>().font = tf;
        m_inputBoxPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tf.material;
        // The nested inputBox child has ten and one cells; it is cloned into each hidden table
        // cell.
        GameObject GO = m_inputBoxPrefab.transform.Find("inputBox").gameObject;
        GO.transform.Find("ten").Find("text").GetComponent<TextMesh>().font = tf;
        GO.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material = tf.material;
        GO.transform.Find("one").Find("text").GetComponent<TextMesh>().font = tf;
        GO.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material = tf.material;

        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_text");
        m_textPrefab.GetComponent<TextMesh>().font = tf;
        m_textPrefab.GetComponent<MeshRenderer>().material = tf.material;


    }

    /// <summary>
    /// Randomly generates all m_maxTest tests up front: each test's values in m_Num, its hidden
    /// slots in m_hide and, at level 2 and up, m_index and m_Rindex.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_duringAnimation = false;
        m_Num = new int[m_maxTest][];
        m_hide = new int[m_maxTest][];
        m_index = new int[m_maxTest];
        m_Rindex = new int[m_maxTest];
        if (m_currentLevel > 1)
        {
            for (int i = 0; i < m_maxTest; i++)
            {
                // Range(1, 4) yields 1 to 3, and 3 is remapped to 4, so the multiplier is always
                // 1, 2 or 4, matching the tail, ears and legs labels.
                m_Rindex[i] = UnityEngine.Random.Range(1, 4);
                if (m_Rindex[i] == 3)
                    m_Rindex[i] = 4;
                if (m_currentLevel == 2)
                {
                    m_index[i] = UnityEngine.Random.Range(1, 4);
                    if (i > 0)
                    {
                        // Rerolls both the step and the multiplier until this test's pair differs
                        // from the previous test's.
                        while (m_index[i - 1] == m_index[i] && m_Rindex[i] == m_Rindex[i - 1])
                        {
                            m_index[i] = UnityEngine.Random.Range(1, 4);
                            m_Rindex[i] = UnityEngine.Random.Range(1, 4);
                            if (m_Rindex[i] == 3)
                                m_Rindex[i] = 4;
                        }
                    }
                    // A multiplier of 4 gets three rows (two hidden), and a step of 3 is capped to
                    // 2. That keeps the largest answer at (1 + 2·2)·4 = 20, within two digits.
                    if (m_Rindex[i] == 4)
                    {
                        m_Num[i] = new int[3];
                        m_hide[i] = new int[2];
                        if (m_index[i] == 3)
                            m_index[i] = 2;
                    }
                    else
                    {
                        m_Num[i] = new int[4];
                        m_hide[i] = new int[3];//要隱藏的燈籠位置
                    }

                    // Rows follow 1 + k·step and rows 2 onward are hidden. For example, step 3
                    // with multiplier 2 gives left 1, 4, 7, 10 and right 2, 8, 14, 20, with rows
                    // 2, 3 and 4 to be entered.
                    for (int j = 1; j <= (m_Rindex[i] == 4 ? 3 : 4); j++)
                    {
                        m_Num[i][j - 1] = 1 + (j - 1) * m_index[i];
                        if (j > 1)
                        {
                            m_hide[i][j - 2] = j;
                        }
                    }
                }
                else
                {
                    // Level 3 and up use left values 1 to 5 with two distinct hidden rows drawn
                    // from 1 to 5, stored in ascending order.
                    m_index[i] = 1;
                    if (i > 0)
                    {
                        while (m_Rindex[i] == m_Rindex[i - 1])
                        {
                            m_Rindex[i] = UnityEngine.Random.Range(1, 4);
                            if (m_Rindex[i] == 3)
                                m_Rindex[i] = 4;
                        }
                    }
                    m_Num[i] = new int[5];
                    m_hide[i] = new int[2];
                    m_hide[i][0] = UnityEngine.Random.Range(1, 6);
                    m_hide[i][1] = UnityEngine.Random.Range(1, 6);
                    while (m_hide[i][0] == m_hide[i][1])
                    {
                        m_hide[i][0] = UnityEngine.Random.Range(1, 6);
                        m_hide[i][1] = UnityEngine.Random.Range(1, 6);
                    }
                    if (m_hide[i][0] > m_hide[i][1])
                    {
                        int temp = m_hide[i][0];
                        m_hide[i][0] = m_hide[i][1];
                        m_hide[i][1] = temp;
                    }
                    for (int j = 1; j <= 5; j++)
                    {
                        m_Num[i][j - 1] = j;

                    }
                }
            }
        }
        if (m_currentLevel < 2)
        {
            for (int i = 0; i < m_maxTest; i++)
            {

                // Levels below 2 always get six columns.
                m_Num[i] = new int[m_currentLevel < 2 ? 6 : 5];

                int basic_num = UnityEngine.Random.Range(1, 4);

                if (i > 0)
                {
                    // Rerolls when the base equals the previous test's first value. A descending
                    // previous test starts at base·6, which is at least 6, so the constraint only
                    // bites after an ascending test.
                    while (basic_num == m_Num[i - 1][0])
                        basic_num = UnityEngine.Random.Range(1, 4);
                }

                for (int j = 0; j < (m_currentLevel < 2 ? 6 : 5); j++)
                {
                    // i / 7 > 0.5 holds for tests 4 to 6. For base 2, tests 0 to 3 count up as 2,
                    // 4, 6, 8, 10, 12, while tests 4 to 6 count down as 12, 10, 8, 6, 4, 2.
                    if (i / (float)m_maxTest > 0.5f)
                        m_Num[i][j] = basic_num * (6 - j);
                    else
                        m_Num[i][j] = basic_num + j * basic_num;

                }
                // Level 0 hides only the last column; level 1 hides two distinct random columns
                // from 0 to 5.
                if (m_currentLevel == 0)
                {
                    m_hide[i] = new int[1];
                    m_hide[i][0] = 5;
                }
                else if (m_currentLevel == 1)
                {
                    m_hide[i] = new int[2];
                    m_hide[i][0] = UnityEngine.Random.Range(0, 6);
                    m_hide[i][1] = UnityEngine.Random.Range(0, 6);
                    while (m_hide[i][0] == m_hide[i][1])
                    {
                        m_hide[i][0] = UnityEngine.Random.Range(0, 6);
                        m_hide[i][1] = UnityEngine.Random.Range(0, 6);
                    }
                }
            }
            // With two hidden columns, swaps them if needed so that index 0 holds the smaller one,
            // keeping them in left-to-right order.
            for (int i = 0; i < m_maxTest; i++)
            {
                if (m_hide[i].Length > 1)
                {
                    for (int j = 1; j < m_hide[m_currentTest].Length; j++)
                    {
                        if (m_hide[i][0] > m_hide[i][j])
                        {
                            int temp = m_hide[i][0];
                            m_hide[i][0] = m_hide[i][1];
                            m_hide[i][1] = temp;
                        }
                    }
                }
            }
        }




        // Measured from the prefab so that SetLantern and judge share the same spacing.
        m_lanternSizeY = m_lanternPrefab.GetComponent<Renderer>().bounds.size.y;

        m_BK = Instantiate(m_BKPrefab);

        // Levels below 2 keep the BK1 background; level 2 and up keep BK2.
        if (m_currentLevel < 2)
            m_BK.transform.Find("BK2").gameObject.SetActive(false);
        else
            m_BK.transform.Find("BK1").gameObject.SetActive(false);

    }

    /// <summary>
    /// Builds the scene for m_currentTest under a fresh m_parent and resets m_clickNum and m_loop.
    /// Lantern columns are built below level 2; the table, hanging points and keypad are built at
    /// level 2 and up.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");


        m_clickNum = 0;
        m_loop = 0;
        if (m_currentLevel < 2)
        {

            for (int i = 0; i < m_Num[m_currentTest].Length; i++)
            {
                m_lanternUp.Add(Instantiate(m_lanternUpPrefab));
                // Hanging points sit at x = -5, -3, …, 5, two units apart; the rope scale is 9 for
                // column 0, 3 for column 4 and 6 for the rest.
                m_lanternUp[i].transform.position = new Vector3(-5.0f + i * 2, 2.5f, 0.0f);
                m_lanternUp[i].transform.Find("line").localScale = new Vector3(1, 9f, 1);
                if (i > 0)
                {
                    m_lanternUp[i].transform.Find("line").localScale = new Vector3(1, 6f, 1);
                    if (i == 4)
                        m_lanternUp[i].transform.Find("line").localScale = new Vector3(1, 3f, 1);
                }
                m_lanternUp[i].transform.SetParent(m_parent.transform);
                m_lantern.Add(new List<GameObject>());
                // Each lantern is named with its index in the column; MouseDown and MouseEnetr
                // parse that name back into a position.
                for (int j = 0; j < m_Num[m_currentTest][i]; j++)
                {
                    m_lantern[i].Add(Instantiate(m_lanternPrefab));
                    m_lantern[i][j].name = j.ToString();
                    m_lantern[i][j].transform.position = new Vector3(m_lanternUp[i].transform.position.x, 2.5f - j * m_lantern[i][j].GetComponent<Renderer>().bounds.size.y, 0.0f);
                    m_lantern[i][j].transform.SetParent(m_parent.transform);
                    // Only the bottom lantern shows its "down" end piece.
                    if (j == m_Num[m_currentTest][i] - 1)
                    {
                        m_lantern[i][j].transform.Find("down").gameObject.SetActive(true);
                    }
                }
            }
            // Each hidden column is blanked, then padded with invisible lanterns up to 22 entries,
            // so the player can choose any length from 1 to 22. The largest correct length is 3·6
            // = 18. All the colliders start disabled.
            for (int i = 0; i < m_hide[m_currentTest].Length; i++)
            {
                for (int j = 0; j < m_lantern[m_hide[m_currentTest][i]].Count; j++)
                {
                    m_lantern[m_hide[m_currentTest][i]][j].GetComponent<SpriteRenderer>().enabled = false;
                    m_lantern[m_hide[m_currentTest][i]][j].AddComponent<BoxCollider2D>().enabled = false;
                    m_lantern[m_hide[m_currentTest][i]][j].AddComponent<OnMouseAction>().enabled = false;
                    m_lantern[m_hide[m_currentTest][i]][j].transform.Find("down").gameObject.SetActive(false);
                }
                for (int j = m_lantern[m_hide[m_currentTest][i]].Count; j < 22; j++)
                {
                    m_lantern[m_hide[m_currentTest][i]].Add(Instantiate(m_lanternPrefab));
                    m_lantern[m_hide[m_currentTest][i]][j].name = j.ToString();
                    m_lantern[m_hide[m_currentTest][i]][j].transform.position = new Vector3(m_lantern[m_hide[m_currentTest][i]][0].transform.position.x, 2.5f - j * m_lantern[m_hide[m_currentTest][i]][j].GetComponent<Renderer>().bounds.size.y, 0.0f);
                    m_lantern[m_hide[m_currentTest][i]][j].transform.SetParent(m_parent.transform);
                    m_lantern[m_hide[m_currentTest][i]][j].GetComponent<SpriteRenderer>().enabled = false;
                    m_lantern[m_hide[m_currentTest][i]][j].AddComponent<BoxCollider2D>().enabled = false;
                    m_lantern[m_hide[m_currentTest][i]][j].AddComponent<OnMouseAction>().enabled = false;
                }
            }

            // Only the first hidden column accepts clicks at first; MouseDown enables each next
            // one in turn.
            for (int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
            {
                m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>().enabled = true;
                m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>().enabled = true;
            }

            m_inputFloor = Instantiate(m_inputFloorPrefab);
            m_inputFloor.transform.SetParent(m_parent.transform);
            // The input floor marks which hidden column is active.
            m_inputFloor.transform.position = new Vector3(m_lantern[m_hide[m_currentTest][0]][0].transform.position.x, -1.0f, 0.0f);
        }
        else
        {
            // The loop runs one step past the data length because iteration 0 builds the header
            // row.
            for (int i = 0; i <= m_Num[m_currentTest].Length; i++)
            {
                if (i == 0)
                {
                    m_Lrect.Add(Instantiate(m_LRectPrefab));
                    m_Lrect[i].transform.SetParent(m_parent.transform);
                    m_Lrect[i].transform.position = new Vector3(-7.0f, 2.5f, 0);

                    m_Rrect.Add(Instantiate(m_RRectPrefab));
                    m_Rrect[i].transform.SetParent(m_parent.transform);
                    // The right cell sits one left-cell width to the right, less 0.07, so adjacent
                    // cells slightly overlap.
                    m_Rrect[i].transform.position = new Vector3(m_Lrect[i].transform.position.x + m_Lrect[i].GetComponent<Renderer>().bounds.size.x - 0.07f, m_Lrect[i].transform.position.y, 0);
                    m_text = Instantiate(m_textPrefab);
                    // The header names the counted body part, and the caption states how many one
                    // dog has; both match the m_Rindex multiplier.
                    if (m_Rindex[m_currentTest] == 1)
                    {

                        m_Rrect[i].transform.Find("text").GetComponent<TextMesh>().text = "尾巴";
                        m_text.GetComponent<TextMesh>().text = "一只狗有1条尾巴";
                    }
                    else if (m_Rindex[m_currentTest] == 2)
                    {
                        m_Rrect[i].transform.Find("text").GetComponent<TextMesh>().text = "耳朵";
                        m_text.GetComponent<TextMesh>().text = "一只狗有2只耳朵";
                    }
                    else
                    {
                        m_Rrect[i].transform.Find("text").GetComponent<TextMesh>().text = "腿"; 
                        m_text.GetComponent<TextMesh>().text = "一只狗有4条腿";
                    }
                    m_text.transform.SetParent(m_parent.transform);
                }
                else
                {
                    m_Lrect.Add(Instantiate(m_rectPrefab));
                    m_Lrect[i].transform.SetParent(m_parent.transform);
                    // Each row steps down from the previous one by half the cell's renderer width
                    // plus 0.105.
                    m_Lrect[i].transform.position = new Vector3(-7.0f, m_Lrect[i - 1].transform.position.y - m_Lrect[i].GetComponent<Renderer>().bounds.size.x / 2.0f - 0.105f, 0);
                    m_Lrect[i].transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][i - 1].ToString();

                    m_Rrect.Add(Instantiate(m_rectPrefab));
                    m_Rrect[i].transform.SetParent(m_parent.transform);
                    m_Rrect[i].transform.position = new Vector3(m_Lrect[i].transform.position.x + m_Lrect[i].GetComponent<Renderer>().bounds.size.x - 0.07f, m_Lrect[i].transform.position.y, 0);
                    // The right cell holds the left value times the multiplier. For a hidden row
                    // it is hidden, and judge later compares against the same product.
                    m_Rrect[i].transform.Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest][i - 1] * m_Rindex[m_currentTest]).ToString();
                    for (int j = 0; j < m_hide[m_currentTest].Length; j++)
                    {
                        if (i == m_hide[m_currentTest][j])
                        {
                            m_Rrect[i].transform.Find("text").gameObject.SetActive(false);


                            // Named "D" so MouseDown can find and destroy the input box once the
                            // value is committed.
                            m_input.Add(Instantiate(m_inputBoxPrefab.transform.Find("inputBox").gameObject));
                            m_input[m_input.Count - 1].transform.SetParent(m_Rrect[i].transform);
                            m_input[m_input.Count - 1].transform.localPosition = Vector3.zero;
                            m_input[m_input.Count - 1].name = "D";
                        }
                    }
                }
                // A hanging point is created only for data rows. Column i hangs at x = -1 + 2i, so
                // row k's lanterns end up on point k-1.
                if (i < m_Num[m_currentTest].Length)
                {
                    m_lanternUp.Add(Instantiate(m_lanternUpPrefab));
                    m_lanternUp[i].transform.position = new Vector3(-1.0f + i * 2, 2.5f, 0.0f);
                    if (i == 0)
                        m_lanternUp[i].transform.Find("line").localScale = new Vector3(1, 9f, 1);
                    else if (i == 1)
                        m_lanternUp[i].transform.Find("line").localScale = new Vector3(1, 5f, 1);
                    else if (i == 3)
                        m_lanternUp[i].transform.Find("line").localScale = new Vector3(1, 5.2f, 1);
                    else
                        m_lanternUp[i].transform.Find("line").localScale = new Vector3(1, 6.5f, 1);
                    m_lanternUp[i].transform.SetParent(m_parent.transform);
                }
            }

            SetDigitButton();
        }
        // Each freshly built test starts out counted as correct.
        m_currentTestIsCorrect = true;

        ChangeiOSConfirmButton(false);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 99;
        p_player.transform.position = new Vector3(-9f, -4.3f, 0);
    }

    /// <summary>
    /// Puts up the keypad for input box m_loop. After the last one, resets m_loop and starts
    /// animating the rows into lanterns.
    /// </summary>
    private void SetDigitButton()
    {
        m_clickNum = 0;
        if (m_loop < m_input.Count)
        {
            m_duringAnimation = false;
            m_digitButton = Instantiate(m_inputBoxPrefab);
            m_input[m_loop].transform.Find("line").gameObject.SetActive(true);
            m_input[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
            m_input[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);

            // The keypad is placed at x 1.75, level with the row being filled.
            m_digitButton.transform.position = new Vector3(1.75f, m_input[m_loop].transform.position.y, 0);
            m_digitButton.transform.SetParent(m_parent.transform);
            m_digitButton.transform.Find("inputBox").gameObject.SetActive(false);
            m_digitButton.transform.Find("index").localScale = new Vector3(10f, 1, 1);
            // m_input and m_hide both run in ascending row order, so entry m_loop of each refers
            // to the same table row.
            m_hideObj = m_Rrect[m_hide[m_currentTest][m_loop]];
            m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = string.Empty;
        }
        else
        {
            m_loop = 0;
            MoveTextR();
        }
    }
    /// <summary>
    /// Routes pointer events to preview (MouseEnetr), clear (MouseExit) and commit (MouseDown).
    /// Desktop maps enter, exit and down directly. Tablets preview first: below level 2 a separate
    /// confirm button commits, and at level 2 and up releasing the pressed object commits.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        if (sender == p_redo && eventString == "down")
        {
            if (!m_duringAnimation)
                RedoCurrentTest();
        }
        // Status bar children are handled by the base class and the redo check above, not by this
        // game's logic.
        if (sender.transform.parent == p_statusBar.transform)
            return;
        if (ResourceManager.Instance.isTablet)
        {
            if (m_currentLevel < 2)
            {
                // Any touch or enter on a non-confirm object replaces the previous preview and
                // turns on the confirm button.
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "down" || eventString == "enter")
                    {
                        if (m_clickObj)
                            MouseExit(m_clickObj);
                        m_clickObj = sender;
                        MouseEnetr(sender);
                        ChangeiOSConfirmButton(true);
                    }
                }
                if (sender == p_iOSConfirmButton)
                {
                    if (eventString == "down")
                    {
                        MouseDown(m_clickObj);
                        ChangeiOSConfirmButton(false);
                        m_clickObj = null;
                    }
                }
            }
            else
            {
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "down")
                    {
                        if (m_clickObj)
                            MouseExit(m_clickObj);
                        m_clickObj = sender;
                        MouseEnetr(sender);
                    }

                    // Sliding off the pressed object cancels it; a release while still on it
                    // commits it.
                    if (eventString == "exit")
                    {
                        if (m_clickObj)
                            if (sender == m_clickObj)
                            {
                                MouseExit(m_clickObj);
                                m_clickObj = null;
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
        }
        else
        {
            if (eventString == "enter")
                MouseEnetr(sender);
            if (eventString == "exit")
                MouseExit(sender);
            if (eventString == "down")
                MouseDown(sender);
        }
    }

    /// <summary>
    /// Commits an action. Below level 2, it fixes the length of the active hidden column. At level
    /// 2 and up, it handles keypad digits and the back key.
    /// </summary>
    void MouseDown(GameObject sender)
    {

        // if level<2
        if (m_currentLevel < 2)
        {
            m_duringAnimation = true;
            // The lantern's name is its index, so clicking lantern 7 leaves the column with 8
            // lanterns.
            int clickIndex = int.Parse(sender.name);
            for (int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
            {
                if (i <= clickIndex)
                {
                    m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = true;
                    m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(false);
                    // Kept lanterns lose their collider and mouse handler, so a committed column
                    // can no longer be changed.
                    Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>());
                    Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>());
                    if (i == clickIndex)
                        m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(true);
                    else
                        m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
                }
                else
                {
                    // Lanterns below the clicked one are destroyed and removed. i is stepped back
                    // because removal shifts the next element into this slot.
                    Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i]);
                    m_lantern[m_hide[m_currentTest][m_clickNum]].Remove(m_lantern[m_hide[m_currentTest][m_clickNum]][i]);
                    i--;
                }
            }

            m_clickNum++;

            // Once every hidden column has a length, the floor is removed and judging starts;
            // otherwise the floor moves under the next hidden column, which becomes clickable.
            if (m_hide[m_currentTest].Length == m_clickNum)
            {

                m_duringAnimation = true;
                Destroy(m_inputFloor);
                StartCoroutine(judge());
            }
            else
            {
                m_duringAnimation = false;
                m_inputFloor.transform.position = new Vector3(m_lantern[m_hide[m_currentTest][m_clickNum]][0].transform.position.x, -1.5f, 0.0f);
                for (int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
                {
                    m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>().enabled = true;
                    m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>().enabled = true;
                }
            }
        }
        // if level>=2
        else
        {
            // Back is shown only after a tens digit is chosen. It clears both digits, re-enables
            // the "0" button and returns to waiting for tens.
            if (sender.name == "back")
            {
                m_input[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
                m_input[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
                m_input[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
                m_input[m_loop].transform.Find("one").Find("down").gameObject.SetActive(true);

                m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = string.Empty;
                m_input[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;
                m_digitButton.transform.Find("index").localScale = new Vector3(10f, 1, 1);
                m_digitButton.transform.Find("back").gameObject.SetActive(false);
                m_digitButton.transform.Find("0").Find("down").gameObject.SetActive(false);
                m_digitButton.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
                m_digitButton.transform.Find("0").GetComponent<OnMouseAction>().enabled = true;
                m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "十位";
                m_clickNum--;
            }
            else
            {
                if (m_clickNum == 0)
                {

                    m_input[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(false);
                    m_input[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
                    m_input[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(true);
                    m_input[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);

                    m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
                    // After a tens digit of 0, the 0 button is disabled for the ones digit, so
                    // "00" cannot be entered.
                    if (sender.name == "0")
                    {
                        sender.transform.Find("down").gameObject.SetActive(true);
                        sender.GetComponent<BoxCollider2D>().enabled = false;
                        sender.GetComponent<OnMouseAction>().enabled = false;
                    }
                    m_input[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;

                    // The keypad's index bar width and its label switch to indicate ones-digit
                    // entry.
                    m_digitButton.transform.Find("index").localScale = new Vector3(8f, 1, 1);

                    m_digitButton.transform.Find("back").gameObject.SetActive(true);
                    m_digitButton.transform.Find("back").Find("enter").gameObject.SetActive(false);
                    m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "个位";

                    if (sender.name == "0")
                    {
                        // A leading zero is shown in gray.
                        m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().color = UnityEngine.Color.gray;
                    }
                    else
                    {
                        m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().color = UnityEngine.Color.black;

                    }
                    m_clickNum++;
                }
                else if (m_clickNum == 1)
                {
                    m_input[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
                    m_input[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);
                    m_input[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
                    m_clickNum++;
                }
                if (m_clickNum > 1)
                {
                    m_duringAnimation = true;
                    // Concatenates the two digits and parses the result, which drops a leading
                    // zero: "0" then "7" becomes "07" and is shown as 7.
                    m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text + m_input[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text;
                    m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = int.Parse(m_hideObj.transform.Find("text").GetComponent<TextMesh>().text).ToString();
                    m_hideObj.transform.Find("text").gameObject.SetActive(true);
                    Destroy(m_digitButton);
                    // Removes the keypad and the "D" input box, then moves on to the next hidden
                    // row.
                    Destroy(m_hideObj.transform.Find("D").gameObject);
                    m_loop++;
                    SetDigitButton();
                }
            }
        }
    }

    /// <summary>
    /// Preview. Below level 2, it shows the active hidden column down to the hovered lantern and
    /// hides the rest. At level 2 and up, it lights the sender's "enter" highlight.
    /// </summary>
    void MouseEnetr(GameObject sender)
    {
        if (m_currentLevel < 2)
        {
            int clickIndex = int.Parse(sender.name);

            for (int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
            {
                if (i <= clickIndex)
                {
                    m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = true;
                    m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(true);
                    if (i == clickIndex)
                        m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(true);
                    else
                        m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
                }
                else
                {
                    m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = false;
                    m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(false);

                }
            }
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Below level 2, hides every lantern of the active hidden column, because that column's length
    /// is not yet committed.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        if (m_currentLevel < 2)
        {
            for (int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
            {
                m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = false;
                m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(false);
                m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
            }
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Destroying m_parent removes every per-test object, including judged and fallen lanterns. The
    /// lists are cleared so BuildSectionUI can rebuild from index 0.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);

        m_lanternUp.Clear();
        m_lantern.Clear();
        m_error.Clear();
        m_Lrect.Clear();
        m_Rrect.Clear();
        m_input.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// Rebuilds the same test, since m_currentTest is not advanced.
    /// </summary>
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
            // Progress fraction; for example, after the third correct test it is 3 / 7 ≈ 0.43.
            float percent = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// One step of the row-to-lantern animation chain MoveTextR → SetLantern → MoveLantern →
    /// MoveTextR, driven by iTween completion callbacks. It advances m_loop through data rows 1 to
    /// n, then calls judge.
    /// </summary>
    void MoveTextR()
    {

        m_loop++;
        if (m_loop > 1)
        {
            m_Rrect[m_loop - 1].transform.Find("enter").gameObject.SetActive(false);
            m_Lrect[m_loop - 1].transform.Find("enter").gameObject.SetActive(false);
        }
        // m_Rrect includes the header, so rows remain while m_loop is below its count.
        if (m_Rrect.Count > m_loop)
        {
            m_Rrect[m_loop].transform.Find("enter").gameObject.SetActive(true);
            m_Lrect[m_loop].transform.Find("enter").gameObject.SetActive(true);
            m_moveText = Instantiate(m_Rrect[m_loop].transform.Find("text").gameObject);
            m_moveText.transform.position = m_Rrect[m_loop].transform.Find("text").position;
            m_moveText.GetComponent<TextMesh>().color = UnityEngine.Color.blue;
            // The cloned right-hand value slides 1.7 units right, then SetLantern runs.
            iTween.MoveBy(m_moveText, iTween.Hash("x", 1.7f, "easeType", "linear", "time", 0.5f, "oncomplete", "SetLantern", "onCompleteTarget", gameObject));
        }
        else
        {
            StartCoroutine(judge());
        }
    }

    /// <summary>
    /// Appends a new lantern column whose size is the moved right-hand value. The lanterns are
    /// stacked around the text: for 4 lanterns of height 1, they sit at y+3, y+2, y+1 and y.
    /// </summary>
    void SetLantern()
    {
        m_lantern.Add(new List<GameObject>());
        int num = int.Parse(m_moveText.GetComponent<TextMesh>().text);
        for (int i = 0; i < num; i++)
        {
            m_lantern[m_lantern.Count - 1].Add(Instantiate(m_lanternPrefab));
            m_lantern[m_lantern.Count - 1][i].transform.SetParent(m_parent.transform);
            m_lantern[m_lantern.Count - 1][i].transform.position = new Vector3(m_moveText.transform.position.x, m_moveText.transform.position.y + m_lanternSizeY * num / 2 - (i * m_lanternSizeY) + m_lanternSizeY, 0);
            if (i == num - 1)
            {
                m_lantern[m_lantern.Count - 1][i].transform.Find("down").gameObject.SetActive(true);
            }
        }
        Destroy(m_moveText);
        m_moveText = Instantiate(m_Lrect[m_loop].transform.Find("text").gameObject);
        m_moveText.transform.position = m_Lrect[m_loop].transform.Find("text").position;
        m_moveText.GetComponent<TextMesh>().color = UnityEngine.Color.blue;
        // The left value rides under the bottom lantern as a child named "text"; judge later
        // colors it red if the column is wrong.
        m_moveText.transform.SetParent(m_lantern[m_lantern.Count - 1][m_lantern[m_lantern.Count - 1].Count - 1].transform);
        m_moveText.name = "text";
        iTween.MoveTo(m_moveText, iTween.Hash("x", m_lantern[m_lantern.Count - 1][m_lantern[m_lantern.Count - 1].Count - 1].transform.position.x, "y", m_lantern[m_lantern.Count - 1][m_lantern[m_lantern.Count - 1].Count - 1].transform.position.y - 1.0f, "easeType", "linear", "time", 0.75f, "oncomplete", "MoveLantern", "onCompleteTarget", gameObject));
    }

    void MoveLantern()
    {
        for (int i = 0; i < m_lantern[m_lantern.Count - 1].Count; i++)
        {
            // Column for row m_loop hangs from point m_loop-1, stacked down from that point's y.
            iTween.MoveTo(m_lantern[m_lantern.Count - 1][i], iTween.Hash("x", m_lanternUp[m_loop - 1].transform.position.x, "y", m_lanternUp[m_loop - 1].transform.position.y - i * m_lanternSizeY, "easeType", "linear", "time", 0.75f));
        }
        // A dummy one-second tween on this object acts as a timer before the next row's MoveTextR.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveTextR", "onCompleteTarget", gameObject));

    }



    /// <summary>
    /// Checks each column against its expected count: m_Num times the multiplier at level 2 and up,
    /// or m_Num alone below level 2. It draws the reference line, drops wrong columns and then
    /// calls Finish.
    /// </summary>
    IEnumerator judge()
    {
        for (int i = 0; i < m_Num[m_currentTest].Length; i++)
        {
            if (m_lantern[i].Count != m_Num[m_currentTest][i] * (m_currentLevel > 1 ? m_Rindex[m_currentTest] : 1))
            {
                // Walks the column bottom-up: the bottom lantern joins m_error, and every lantern
                // above it is reparented under it.
                for (int j = m_lantern[i].Count - 1; j >= 0; j--)
                {
                    if (j == m_lantern[i].Count - 1)
                    {
                        m_error.Add(m_lantern[i][j]);
                    }
                    else
                    {
                        m_lantern[i][j].transform.SetParent(m_error[m_error.Count - 1].transform);
                    }
                }
            }
        }
        m_lineW = Instantiate(m_linePrefab);
        m_lineW.transform.SetParent(m_parent.transform);
        // Expected column bottoms are 2.5 - count·m_lanternSizeY. A linear sequence puts them on
        // one straight line, drawn from the first column to the last.
        m_lineW.transform.position = new Vector3(m_lantern[0][0].transform.position.x, 2.5f - m_Num[m_currentTest][0] * (m_currentLevel > 1 ? m_Rindex[m_currentTest] : 1) * m_lanternSizeY, 0);

        Vector3 FirPoint = new Vector3(m_lantern[0][0].transform.position.x, 2.5f - m_Num[m_currentTest][0] * (m_currentLevel > 1 ? m_Rindex[m_currentTest] : 1) * m_lanternSizeY, 0);
        Vector3 SecPoint = new Vector3(m_lantern[m_Num[m_currentTest].Length-1][0].transform.position.x, 2.5f - m_Num[m_currentTest][m_Num[m_currentTest].Length-1] * (m_currentLevel > 1 ? m_Rindex[m_currentTest] : 1) * m_lanternSizeY, 0);
        // The width is read while the fresh instance is still unrotated and at prefab scale, so
        // the ratio gives the x scale needed to span both points.
        float ScX = Vector3.Distance(SecPoint, FirPoint) / m_lineW.GetComponent<SpriteRenderer>().bounds.size.x;
        Vector3 v3 = SecPoint - FirPoint;
        v3.Normalize();
        // For example, points 2 apart horizontally and 2 apart vertically give 45° and a length of
        // about 2.83.
        float rotZ = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
        m_lineW.transform.rotation = Quaternion.Euler(0, 0, rotZ);
        m_lineW.transform.localScale = new Vector3(0.01f, 1, 1);
        iTween.ScaleTo(m_lineW, iTween.Hash("x", ScX, "easeType", "linear", "time", 1));
        // The wait is slightly longer than the one-second growth tween so the line finishes before
        // the result is shown.
        yield return new WaitForSeconds(1.1f);
        if (m_error.Count > 0)
        {
            m_currentTestIsCorrect = false;
            for (int i = 0; i < m_error.Count; i++)
            {
                iTween.MoveTo(m_error[i], iTween.Hash("y", -4.7f, "easeType", "linear", "time", 1.0f));
                // Only level 2 and up attach a "text" child to the bottom lantern, so the red
                // coloring is limited to those levels.
                if (m_currentLevel > 1)
                {
                    m_error[i].transform.Find("text").GetComponent<TextMesh>().color = UnityEngine.Color.red;
                }
            }
            yield return new WaitForSeconds(1.0f);
            // Points the beacon at the first wrong column after it has fallen.
            p_beaconMiddle.transform.position = new Vector3(m_error[0].transform.position.x, 0, 0);
        }
        else
        {
            m_currentTestIsCorrect = true;
        }
        Finish();
    }

    /// <summary>
    /// Destroys the previously drawn set of lines and draws a blue line from 0.5 above t2 to each
    /// object in t1, keeping them in ListLines for the next call. It then switches any
    /// "VectorCanvas" object to world space with sort order 4.
    /// </summary>
    private void drawBundleLines(List<GameObject> t1, GameObject t2)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < t1.Count; i++)
        {
            linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.5f);
            linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(UnityEngine.Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject vecObj = GameObject.Find("VectorCanvas");
            vecObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vecObj.GetComponent<Canvas>().sortingOrder = 4;
        }
    }
}
