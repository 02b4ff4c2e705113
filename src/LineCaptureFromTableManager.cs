/*
 * Runs a coordinate-grid exercise in which the player must click, in the given order, three
 * collinear lattice points whose coordinates are shown as text. InitGameVariables picks six random
 * lines up front, with three points each, and a highlight index for each test. BuildSectionUI then
 * instantiates the axes, labels and a 24 by 13 field of clickable beads for the current test.
 * MouseActions (mouse) or iOSMouseActions (tablet) confirms a bead, and Examine compares it with
 * the expected point. A wrong point starts MouseFailing and a third correct point starts
 * MousePassing; both animate the board and end in Finish. NewTest destroys everything and rebuilds
 * the scene from the template objects, so every other shared list must be emptied before
 * BuildSectionUI runs again.
 */
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fills the section flow of SectionManager by overriding LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, NewTest and MouseActions.
/// </summary>
public class LineCaptureFromTableManager : SectionManager
{
    //场景属性
    GameObject m_bj1;
    GameObject m_bj2;
    GameObject m_ground;
    GameObject m_wire;
    GameObject m_bead;
    GameObject m_chess;
    GameObject m_textSystem;
    GameObject m_text;
    GameObject m_Gan;
    GameObject m_head;
    /// <summary>
    /// Height in world units of one axis segment sprite. It is the spacing of the grid, of the axis
    /// ticks and of every target position, and it is measured in BuildSectionUI before anything
    /// else is placed.
    /// </summary>
    float m_GanW;

    /// <summary>
    /// Beads the player has confirmed in the current test, in click order. The last entry is the
    /// bead used by the failure animation.
    /// </summary>
    List<GameObject> m_listbeadDown = new List<GameObject>();
    List<GameObject> m_listtextSystem = new List<GameObject>();
    /// <summary>
    /// Everything InitSymbol creates: axes, tick labels, backgrounds and the head. It is kept so
    /// NewTest can destroy it and the end animations can move it with the board.
    /// </summary>
    List<GameObject> m_listsymbol = new List<GameObject>();
    List<GameObject> m_listChess = new List<GameObject>();
    /// <summary>
    /// Scratch list of every lattice point on one candidate line. InitBeadTopicNUmber fills it and
    /// BeadTopicPosition clears it after drawing from it.
    /// </summary>
    List<Vector2> m_listPosition = new List<Vector2>(); 
    /// <summary>
    /// Three grid points per test, stored consecutively, so test t uses entries 3t, 3t+1 and 3t+2.
    /// It is filled once in InitGameVariables and NewTest does not clear it.
    /// </summary>
    List<Vector2> m_listBeadTopicPosition = new List<Vector2>();
    /// <summary>
    /// World positions of the three targets of the current test, in the order they must be clicked.
    /// They are rebuilt in each BuildSectionUI.
    /// </summary>
    List<Vector2> m_listBeadPosition = new List<Vector2>();
    List<int> m_listXYRange = new List<int>();
    /// <summary>
    /// One value from 1 to 5 per test. It selects which child of a bead holds the highlight sprites
    /// shown for that test.
    /// </summary>
    List<int> m_listMouseNumber = new List<int>();

    GameObject m_obj;
    /// <summary>
    /// Bead currently under the pointer (desktop) or pressed (tablet). It is also the bead that
    /// MouseFailing animates and that the symbols are reparented to.
    /// </summary>
    GameObject m_obj2;
    /// <summary>
    /// Count of confirmed beads in this test. Value k means the k-th target is checked, so only
    /// values 1 to 3 reach Examine.
    /// </summary>
    int m_click;
    bool m_enter;

    int m_maxTest = 6;
    int m_currentTest;

    bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input. It is set on every confirm, cleared by Examine
    /// only after a correct non-final click, and reset by NewTest.
    /// </summary>
    bool m_duringAnimation;

    int m_currentLevel;

    GameObject m_bj1Prefabs;
    GameObject m_bj2Prefabs;
    GameObject m_groundPrefabs;
    GameObject m_wirePrefabs;
    GameObject m_beadPrefabs;
    GameObject m_chessPrefabs;
    GameObject m_textSystemPrefabs;
    GameObject m_textPrefabs;
    GameObject m_GanPrefabs;
    GameObject m_headPrefabs;
    /// <summary>
    /// Order matters here. Prefabs must be loaded before the font is set on the text prefab and
    /// before the scene is built, and the target points must exist before BuildSectionUI reads them
    /// for test 0.
    /// </summary>
    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        InitAllfont();
        BuildSectionUI();
    }

    private void Update()
    {
    }

    protected override void LoadAssetBundle()
    {
        m_bj1Prefabs = p_assetBundle.LoadAsset<GameObject>("BG_section2_bj");
        m_bj2Prefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
        m_groundPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_ground");
        m_wirePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_wire");
        m_beadPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_bead");
        m_chessPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_chess");
        m_textSystemPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_textSystem");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_text");
        m_GanPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_Gan");
        m_headPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_head");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Draws a nonzero y step a in [-2, 2] and a nonzero x step b in [-4, 4], because the
            // int overload of Random.Range excludes its upper bound.
            int a, b;
            do
            {
                a = Random.Range(-2, 3);
                b = Random.Range(-4, 5);
            }
            while (b == 0 || a == 0);
            // The arguments are passed as (b, a), so the first parameter is the x step and the
            // second is the y step of the line.
            BeadTopicPosition(b, a);
            // Yields 1 to 5 and is later used as a bead child index.
            int temp = Random.Range(1, 6);
            m_listMouseNumber.Add(temp);
        }
    }

    /// <summary>
    /// Collects every lattice point on a line with x step a1 and y step b1 that lies inside the
    /// grid, keeping only y values in [-5, 6]. A positive x step walks x up from -12 and a negative
    /// step walks down from 11. A positive y step starts y at -6 and a negative one starts it at 6,
    /// and y moves by b1 per step. For example, a1 = 2 and b1 = 1 gives (-12,-5), (-10,-4) up to
    /// (10,6), which is twelve points.
    /// </summary>
    private void InitBeadTopicNUmber(int a1, int b1)
    {
        int i = 0;
        if (a1 >= 0 && b1 >= 0)
        {
            // Here i counts the steps taken, so the first point already includes one y step, for
            // example -6 + 1 = -5 when b1 = 1.
            for (float x = -12f; x < 11; x = x + a1)
            {
                i++;
                if (-6 + b1 * i <= 6 && -6 + b1 * i >= -5)//判断y值是否在范围内，不在不添加
                {
                    m_listPosition.Add(new Vector2(x, -6 + b1 * i));
                }
            }
        }
        else if (a1 < 0 && b1 < 0)
        {
            // Walking from x = 11 with a1 = -2 and b1 = -1 gives (11,5), (9,4) down to (-11,-6),
            // and the last point is dropped because -6 is below -5.
            for (float x = 11f; x > -12; x = x + a1)
            {
                i++;
                if (6 + b1 * i <= 6 && 6 + b1 * i >= -5)
                {
                    m_listPosition.Add(new Vector2(x, 6 + b1 * i));
                }
            }
        }
        else if (a1 >= 0 && b1 < 0)
        {
            for (float x = -12f; x < 11; x = x + a1)
            {
                i++;
                if (6 + b1 * i <= 6 && 6 + b1 * i >= -5)
                {
                    m_listPosition.Add(new Vector2(x, 6 + b1 * i));
                }
            }
        }
        else if (a1 < 0 && b1 >= 0)
        {
            for (float x = 11f; x > -12; x = x + a1)
            {
                i++;
                if (-6 + b1 * i <= 6 && -6 + b1 * i >= -5)
                {
                    m_listPosition.Add(new Vector2(x, -6 + b1 * i));
                }
            }
        }

    }


    /// <summary>
    /// Appends three distinct points of the line to m_listBeadTopicPosition. The points follow list
    /// order, so they are collinear but their order along the line is random.
    /// </summary>
    private void BeadTopicPosition(int a1,int b1)
    {
        InitBeadTopicNUmber(a1,b1);

        int a = 0;
        int b = 0;
        int c = 0;
        do
        {
            // Random.Range with ints excludes its maximum, so indices range from 0 to Count-2 and
            // the last point of the line is never drawn. Three distinct indices need Count to be
            // at least 4.
            a = Random.Range(0, m_listPosition.Count - 1);
            b = Random.Range(0, m_listPosition.Count - 1);
            c = Random.Range(0, m_listPosition.Count - 1);
        } while (a == b || a == c || b == c);
        // The order of these three is the order the player must click them, and the order the
        // coordinate labels are shown.
        m_listBeadTopicPosition.Add(m_listPosition[a]);
        m_listBeadTopicPosition.Add(m_listPosition[b]);
        m_listBeadTopicPosition.Add(m_listPosition[c]);
        // The scratch list is emptied so that the next test's line starts from nothing.
        m_listPosition.Clear();
    }

    /// <summary>
    /// 直线方程
    /// </summary>
    private void StraightLine(Vector2 vec1, Vector2 vec2, float X, out float Y)
    {
        // For a vertical pair, where the x values are equal, it returns vec2.y instead of dividing
        // by zero.
        if (vec2.x - vec1.x == 0)
        {
            Y = vec2.y;
        }
        else
        {
            // Slope-intercept form through vec1. For example, vec1 (0,0), vec2 (2,4) and X = 1
            // give Y = 1 × 2 + 0 = 2.
            Y = (X - vec1.x) * ((vec2.y - vec1.y) / (vec2.x - vec1.x)) + vec1.y;
        }
    }

    /// <summary>
    /// Builds the axes from copies of m_Gan's children: child 1 is an axis segment and child 0 is
    /// its background. Tick labels are placed from the background positions, so the background
    /// loops must run before the label loops that index their children.
    /// </summary>
    private void InitSymbol()
    {
        GameObject temp = new GameObject();
        GameObject temp2 = new GameObject();
        GameObject temp3 = new GameObject();
        GameObject temp4 = new GameObject();
        GameObject temp5 = new GameObject();
        GameObject temp6 = new GameObject();
        GameObject temp7 = new GameObject();
        GameObject temp8 = new GameObject();
        //y col
        //col+back
        for (int j = 0; j < 13; j++)
        {
            // Thirteen vertical segments, indices 0 to 12, at x = 0 and one m_GanW apart. Segment
            // k is labelled k - 6, so y runs from -6 to 6.
            GameObject temp_Gan = GameObject.Instantiate(m_Gan.transform.GetChild(1).gameObject);
            temp_Gan.transform.position = new Vector2(0, -5.7f + m_GanW * j + 0.04f);
            temp_Gan.transform.parent = temp3.transform;
            temp3.name = "Y";
            GameObject temp_GanBackGround = GameObject.Instantiate(m_Gan.transform.GetChild(0).gameObject);//坐标系背景
            temp_GanBackGround.transform.position = temp_Gan.transform.position;
            temp_GanBackGround.transform.parent = temp.transform;
        }
        //col+back Add to symbol
        m_listsymbol.Add(temp3);

        //y gan Num
        for (int i = 0; i < 6; i++)
        {
            // Labels -6 to -1 go on segments 0 to 5. Segment 6 is the origin and gets no label
            // here.
            GameObject temp_Text = GameObject.Instantiate(m_text);
            temp_Text.GetComponent<TextMesh>().fontSize = 30;
            temp_Text.GetComponent<TextMesh>().text = (-6 + i).ToString();
            temp_Text.transform.position = new Vector2(temp.transform.GetChild(i).transform.position.x + 0.4f, temp.transform.GetChild(i).transform.position.y + 0.2f);
            temp_Text.transform.parent = temp4.transform;
            temp4.name = "Y-T";
        }
        m_listsymbol.Add(temp4);
        // Labels 1 to 6 go on segments 7 to 12. This loop uses a larger font size than the
        // negative labels.
        for (int i = 7; i < temp.transform.childCount; i++)
        {
            GameObject temp_Text = GameObject.Instantiate(m_text);
            temp_Text.GetComponent<TextMesh>().fontSize = 40;
            temp_Text.GetComponent<TextMesh>().text = (i - 6).ToString();
            temp_Text.transform.position = new Vector2(temp.transform.GetChild(i).transform.position.x + 0.4f, temp.transform.GetChild(i).transform.position.y + 0.2f);
            temp_Text.transform.parent = temp5.transform;
            temp5.name = "";
        }
        //Text Add to symbol
        m_listsymbol.Add(temp5);

        //x row
        //row+back
        for (int i = 0; i < 25; i++)
        {
            // Twenty-five horizontal segments at y = -2. Segment k is later labelled k - 13, so
            // segment 13 is the origin column.
            GameObject temp_Gan = GameObject.Instantiate(m_Gan.transform.GetChild(1).gameObject);
            temp_Gan.transform.rotation = Quaternion.Euler(0, 0, -90);
            temp_Gan.transform.position = new Vector2(-7.93f + m_GanW * i, -2);
            temp_Gan.transform.parent = temp7.transform;
            temp7.name = "X";
            GameObject temp_GanBackGround = GameObject.Instantiate(m_Gan.transform.GetChild(0).gameObject);//坐标系背景
            temp_GanBackGround.transform.rotation = Quaternion.Euler(0, 0, 90);
            temp_GanBackGround.transform.position = temp_Gan.transform.position;
            temp_GanBackGround.transform.parent = temp2.transform;
        }
        //row+back Add to symbol
        m_listsymbol.Add(temp7);

        //x gan Num
        for (int i = 1; i < 13; i++)
        {
            GameObject temp_Text = GameObject.Instantiate(m_text);
            temp_Text.GetComponent<TextMesh>().fontSize = 30;
            // Labels -12 to -1 go on segments 1 to 12. Segment 0 and the origin segment 13 get no
            // number.
            temp_Text.GetComponent<TextMesh>().text = (-13 + i).ToString();
            temp_Text.transform.position = new Vector2(temp2.transform.GetChild(i).transform.position.x, temp2.transform.GetChild(i).transform.position.y - 0.3f);
            temp_Text.transform.parent = temp6.transform;
            temp6.name = "X-T";
        }
        m_listsymbol.Add(temp6);

        // Labels 1 to 11 go on segments 14 to 24.
        for (int i = 14; i < temp2.transform.childCount; i++)
        {
            GameObject temp_Text = GameObject.Instantiate(m_text);
            temp_Text.GetComponent<TextMesh>().fontSize = 30;
            temp_Text.GetComponent<TextMesh>().text = (i - 13).ToString();
            temp_Text.transform.position = new Vector2(temp2.transform.GetChild(i).transform.position.x, temp2.transform.GetChild(i).transform.position.y - 0.3f);
            temp_Text.transform.parent = temp8.transform;
            temp8.name = "XT";
        }
        //Text Add to symbol
        m_listsymbol.Add(temp8);

        //jian1Text
        GameObject temp_Text2 = GameObject.Instantiate(m_text);
        temp_Text2.GetComponent<TextMesh>().fontSize = 20;
        temp_Text2.GetComponent<TextMesh>().text = 0.ToString();
        // The single origin label is placed by hand next to the axis crossing and is not parented
        // to a container.
        temp_Text2.transform.position = new Vector2(0.089f, -2.038f);
        m_listsymbol.Add(temp_Text2);

        m_head.transform.position = Vector2.zero;

        // The two background containers and the head are added last, so NewTest's destroy and the
        // end animations include them.
        m_listsymbol.Add(temp);
        m_listsymbol.Add(temp2);
        m_listsymbol.Add(m_head);
    }

    /// <summary>
    /// Creates one clickable bead for every grid point with x from -12 to 11 and y from -6 to 6.
    /// That is 312 beads under one parent, which is the only entry of m_listChess.
    /// </summary>
    private void InitChess()
    {
        GameObject temp = new GameObject();

        for (int i = -12; i < 12; i++)
        {
            for (int j = -6; j < 7; j++)
            {
                GameObject temp_bead = GameObject.Instantiate(m_bead);
                if (i < 0 && j < 0)
                {
                    // The name encodes the point as "BB", then a sign digit (0 negative, 1
                    // non-negative) and |x|, then a sign digit and |y|. For example, (-3, 2)
                    // becomes "BB0312". Input handling only checks the "BB" prefix.
                    temp_bead.name = "BB" + 0 + Mathf.Abs(i) + 0 + Mathf.Abs(j);
                }
                else if (i < 0 && j >= 0)
                {
                    temp_bead.name = "BB" + 0 + Mathf.Abs(i) + 1 + Mathf.Abs(j);
                }
                else if (i >= 0 && j < 0)
                {
                    temp_bead.name = "BB" + 1 + Mathf.Abs(i) + 0 + Mathf.Abs(j);
                }
                else if (i >= 0 && j >= 0)
                {
                    temp_bead.name = "BB" + 1 + Mathf.Abs(i) + 1 + Mathf.Abs(j);
                }
                // Grid x maps to x segment x + 13 and grid y maps to y segment y + 6, so every
                // bead sits under its own tick labels.
                temp_bead.transform.position = new Vector2(-7.93f + m_GanW * (i + 13), -5.7f + m_GanW * (j + 6) + 0.04f);
                temp_bead.transform.parent = temp.transform;
            }
        }

        temp.name = "bead";
        m_listChess.Add(temp);

    }

    /// <summary>
    /// Shows the three target coordinates of the current test as text objects spaced 5 units apart,
    /// truncated to int.
    /// </summary>
    private void InitTopicText()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject temp_TextSystem = GameObject.Instantiate(m_textSystem);
            // Each text object takes the x value on child 0 and the y value on child 1.
            temp_TextSystem.transform.GetChild(0).GetComponent<TextMesh>().text = ((int)m_listBeadTopicPosition[m_currentTest * 3 + i].x).ToString();
            temp_TextSystem.transform.GetChild(1).GetComponent<TextMesh>().text = ((int)m_listBeadTopicPosition[m_currentTest * 3 + i].y).ToString();
            temp_TextSystem.transform.position = new Vector2(-5f + 5 * i, 4f);
            m_listtextSystem.Add(temp_TextSystem);
        }
    }

    /// <summary>
    /// 初始化场景
    /// </summary>
    protected override void BuildSectionUI()
    {
        // A sorting order of 12 puts the player above the board. The failure animation later lifts
        // a bead sprite to 13, which draws it in front of the player.
        p_player.transform.position = new Vector2(-9f, -4.05f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 12;

        m_bj1 = Instantiate(m_bj1Prefabs, new Vector2(0, 0), Quaternion.identity);
        m_bj1.GetComponent<SpriteRenderer>().sortingOrder = 1;

        m_bj2 = Instantiate(m_bj2Prefabs, new Vector2(-0.2f, -1.15f), Quaternion.identity);
        m_ground = Instantiate(m_groundPrefabs, new Vector2(0, -6.64f), Quaternion.identity);
        // Templates are created off-screen at (100, 100) and are only cloned or moved later.
        // NewTest destroys them and this method recreates them.
        m_wire = Instantiate(m_wirePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_bead = Instantiate(m_beadPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_chess = Instantiate(m_chessPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_Gan = Instantiate(m_GanPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_textSystem = Instantiate(m_textSystemPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_head = Instantiate(m_headPrefabs, new Vector2(100, 100), Quaternion.identity);

        // Must run before InitSymbol and InitChess, which place everything in multiples of this
        // height.
        m_GanW = m_Gan.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y;
        InitSymbol();
        InitChess();

        // -7.93 + m_GanW + (12 + x) × m_GanW equals -7.93 + m_GanW × (x + 13), and -5.66 + (6 + y)
        // × m_GanW is the bead's y position. Each target therefore lands exactly on the bead at
        // that grid point.
        m_listBeadPosition.Add(new Vector2(-7.93f + m_GanW + (12 + m_listBeadTopicPosition[m_currentTest * 3].x) * (m_GanW), -5.66f + (6 + m_listBeadTopicPosition[m_currentTest * 3].y) * (m_GanW)));
        m_listBeadPosition.Add(new Vector2(-7.93f + m_GanW + (12 + m_listBeadTopicPosition[m_currentTest * 3 + 1].x) * (m_GanW), -5.66f + (6 + m_listBeadTopicPosition[m_currentTest * 3 + 1].y) * (m_GanW)));
        m_listBeadPosition.Add(new Vector2(-7.93f + m_GanW + (12 + m_listBeadTopicPosition[m_currentTest * 3 + 2].x) * (m_GanW), -5.66f + (6 + m_listBeadTopicPosition[m_currentTest * 3 + 2].y) * (m_GanW)));

        m_wire.transform.position = m_listBeadPosition[0];
        Vector2 temp2 = m_listBeadPosition[1];
        Vector2 temp3 = m_listBeadPosition[0];
        // Turns the wire to the slope of the first two targets, with the radian result multiplied
        // to degrees. Their x values always differ because the x step of the line is nonzero and
        // the points are distinct.
        m_wire.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan((temp2.y - temp3.y) / (temp2.x - temp3.x)) * 57.29578f);
        // A zero scale keeps the wire invisible until MousePassing scales it up.
        m_wire.transform.localScale = new Vector3(0, 0, 0);

        InitTopicText();

        // Targets after the first are greyed. Examine darkens each one when its predecessor is
        // clicked correctly.
        for (int i = 1; i < m_listtextSystem.Count; i++)
        {
            m_listtextSystem[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(142, 142, 142, 255);
            m_listtextSystem[i].transform.GetChild(1).GetComponent<TextMesh>().color = new Color32(142, 142, 142, 255);
        }
    }

    /// <summary>
    /// Marks the test as not passed and rebuilds the same test, because m_currentTest is unchanged.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet input works as press-and-release. Pressing a bead highlights it, and releasing on the
    /// same bead confirms it. Leaving that bead clears the highlights of every bead not yet
    /// confirmed and forgets the pressed bead, so a later release does nothing.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Any sender other than the confirm button becomes the current object, even if it is not a
        // bead.
        if (sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }

        // The sender name must be at least two characters long, or Substring throws.
        string temp = sender.name.Substring(0, 2);
        if (temp == "BB")
        {
            if (eventString == "down")
            {
                m_enter = true;
                m_obj = sender;
                // Child m_listMouseNumber[test] of the bead and its child 1 form the highlight
                // shown for this test.
                m_obj.transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_obj2 = m_obj;
            }
            if (eventString == "up")
            {
                // A release only counts if it ends on the bead that was pressed, because m_obj2 is
                // set on down and cleared on exit.
                if (sender == m_obj2)
                {
                    m_duringAnimation = true;
                    m_obj2 = sender;
                    Vector2 Original = m_obj2.transform.position;
                    m_click++;
                    m_obj2.transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    // Disabling the collider stops the same bead from being confirmed again. It
                    // also keeps its highlight, because the clearing loops skip beads without an
                    // enabled collider.
                    m_obj2.GetComponent<BoxCollider2D>().enabled = false;

                    m_listbeadDown.Add(m_obj2);

                    // m_click decides which target this bead is compared with. Clicks beyond the
                    // third reach no Examine.
                    switch (m_click)
                    {
                        case 1:
                            Examine(Original, 1);
                            break;
                        case 2:
                            Examine(Original, 2);
                            break;
                        case 3:
                            Examine(Original, 3);
                            break;
                    }
                }
            }
            if (eventString == "exit")
            {
                if (sender == m_obj2)
                {
                    m_enter = false;
                    // Hides the highlight sprites of every child of every unconfirmed bead.
                    for (int i = 0; i < m_listChess[0].transform.childCount; i++)
                    {
                        if (m_listChess[0].transform.GetChild(i).GetComponent<BoxCollider2D>().enabled)
                        {
                            for (int j = 0; j < m_listChess[0].transform.GetChild(i).childCount; j++)
                            {
                                m_listChess[0].transform.GetChild(i).GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    m_obj2 = null;
                }
            }
        }
    }

    /// <summary>
    /// Routes input for the whole section. Input is dropped during animations and when the base
    /// class blocks it, redo rebuilds the test, status-bar children are ignored, and the rest goes
    /// to the tablet or mouse handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before the base call, so nothing, including the base handler, reacts while a
        // bead is being checked or animated.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked) //不重复作答
        {
            return;
        }

        // Redo is handled before the status-bar check below, so it works even when the redo button
        // is a child of the status bar.
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Other status-bar children must not reach the "BB" name test and bead handling below.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On tablets the tablet handler replaces the hover and click scheme below entirely.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
            return;
        }

        string temp = sender.name.Substring(0, 2);
        if (temp == "BB")
        {
            // With a mouse, hovering highlights a bead and the press itself confirms it.
            if (eventString == "enter")
            {
                m_obj = sender;
                m_obj.transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_obj2 = m_obj;
            }
            if (eventString == "down")
            {
                // Set before Examine so that no further input is taken. Examine clears it only
                // when the click is correct and is not the third one.
                m_duringAnimation = true;
                m_obj2 = sender;
                Vector2 Original = m_obj2.transform.position;
                m_click++;
                m_obj2.transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                // Disabling the collider makes this bead immune to later exit events and repeat
                // clicks.
                m_obj2.GetComponent<BoxCollider2D>().enabled = false;

                m_listbeadDown.Add(m_obj2);

                // Each confirm moves to the next expected target. For example, the second bead
                // confirmed is compared with m_listBeadPosition[1].
                switch (m_click)
                {
                    case 1:
                        Examine(Original, 1);
                        break;
                    case 2:
                        Examine(Original, 2);
                        break;
                    case 3:
                        Examine(Original, 3);
                        break;
                }
            }
            if (eventString == "exit")
            {
                // The exit clears every unconfirmed bead's highlight, not only the sender's.
                for (int i = 0; i < m_listChess[0].transform.childCount; i++)
                {
                    if (m_listChess[0].transform.GetChild(i).GetComponent<BoxCollider2D>().enabled)
                    {
                        for (int j = 0; j < m_listChess[0].transform.GetChild(i).childCount; j++)
                        {
                            m_listChess[0].transform.GetChild(i).GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 检查点
    /// </summary>
    private void Examine(Vector2 vec, int click)
    {
        // Coordinates are compared as two-decimal strings, so small float differences between the
        // bead position and the computed target do not cause a mismatch.
        if (vec.x.ToString("0.00") == m_listBeadPosition[click - 1].x.ToString("0.00"))
        {
            if (vec.y.ToString("0.00") == m_listBeadPosition[click - 1].y.ToString("0.00"))
            {
                // The third correct click finishes the test with the passing animation.
                if (click >= 3)
                {
                    m_duringAnimation = true;
                    StartCoroutine(MousePassing());
                }
                else
                {
                    // Index click is the next target, because targets are zero-based and click has
                    // just been matched, so its label turns from grey to dark.
                    m_listtextSystem[click].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(43, 42, 42, 255);
                    m_listtextSystem[click].transform.GetChild(1).GetComponent<TextMesh>().color = new Color32(43, 42, 42, 255);
                    m_duringAnimation = false;
                }
            }
            else
            {
                m_duringAnimation = true;
                StartCoroutine(MouseFailing());
            }
        }
        else
        {
            m_duringAnimation = true;
            StartCoroutine(MouseFailing());
        }

    }

    /// <summary>
    /// Failure sequence, run as a coroutine. It shows the wrong bead's highlights, moves the board
    /// under m_bj2 and animates it, drops the ground, and enlarges one sprite of the last confirmed
    /// bead. It then blocks the grid, places the beacon and reports the failure.
    /// </summary>
    private IEnumerator MouseFailing()
    {
        yield return new WaitForSeconds(0.1f);

        m_obj2.transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        m_obj2.transform.GetChild(m_obj2.transform.childCount - 1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

        for (int i = 0; i < m_listtextSystem.Count; i++)
        {
            // Reparenting under m_bj2 makes the labels, grid and beads follow m_bj2's move and
            // scale.
            m_listtextSystem[i].transform.parent = m_bj2.transform;
        }

        for (int i = 0; i < m_listsymbol.Count; i++)
        {
            // Symbols are put under m_obj2. That bead is in m_listbeadDown and is moved under
            // m_bj2 just below, so the symbols follow m_bj2 as well.
            m_listsymbol[i].transform.parent = m_obj2.transform;
        }

        for (int i = 0; i < m_listChess.Count; i++)
        {
            m_listChess[i].transform.parent = m_bj2.transform;
        }

        for (int i = 0; i < m_listbeadDown.Count; i++)
        {
            m_listbeadDown[i].transform.parent = m_bj2.transform;
        }
        yield return new WaitForSeconds(0.2f);

        // Scales m_bj2 to 1 and moves it to the origin over 0.6 s, carrying every reparented
        // object with it.
        iTween.ScaleTo(m_bj2, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.6f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_bj2, iTween.Hash("x", 0, "y", 0, "time", 0.6f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);

        // The ground moves only after the board tween is done, since the wait of 0.7 s is longer
        // than the 0.6 s tween.
        iTween.MoveTo(m_ground, iTween.Hash("y", -5.38f, "time", 0.6f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);

        // Hides every sprite under the first seven children of the last confirmed bead, so the
        // bead needs at least seven children.
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < m_listbeadDown[m_listbeadDown.Count - 1].transform.GetChild(i).childCount; j++)
            {
                m_listbeadDown[m_listbeadDown.Count - 1].transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        // Order 13 draws this sprite above the player, which uses 12.
        m_listbeadDown[m_listbeadDown.Count - 1].transform.GetChild(6).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 13;

        m_listbeadDown[m_listbeadDown.Count - 1].transform.GetChild(6).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

        // The sprite moves to y = -5.05 while growing to 4× over 1 s. Only the y value is given,
        // so it keeps its x.
        iTween.MoveTo(m_listbeadDown[m_listbeadDown.Count - 1].transform.GetChild(6).gameObject, iTween.Hash("y", -5.05f, "time", 1.0f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(m_listbeadDown[m_listbeadDown.Count - 1].transform.GetChild(6).gameObject, iTween.Hash("x", 4, "y", 4f, "time", 1.0f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1.5f);
        // With all grid colliders off, no bead can be clicked before the next rebuild.
        for (int i = 0; i < m_listChess[0].transform.childCount; i++)
        {
            m_listChess[0].transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
        }
        // The beacon is stretched into a thin vertical bar and placed just left of the enlarged
        // sprite.
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
        p_beaconMiddle.transform.position = new Vector2(m_listbeadDown[m_listbeadDown.Count - 1].transform.GetChild(6).gameObject.transform.position.x - 0.5f, 0);
        Failing();
    }

    /// <summary>
    /// Success sequence, run as a coroutine. It swaps each confirmed bead to its passed sprite,
    /// draws the wire through the points, moves the board with the same tweens as the failure path,
    /// disables the grid and reports success.
    /// </summary>
    private IEnumerator MousePassing()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < m_listbeadDown.Count; i++)
        {
            // Child 0 of the test's highlight child replaces child 1 as the visible sprite.
            m_listbeadDown[i].transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            m_listbeadDown[i].transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        }

        yield return new WaitForSeconds(0.5f);
        // The wire was rotated to the line and left at zero scale, so growing it to (3, 1) draws
        // the line segment.
        iTween.ScaleTo(m_wire, iTween.Hash("x", 3, "y", 1, "time", 0.9f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < m_listtextSystem.Count; i++)
        {
            m_listtextSystem[i].transform.parent = m_bj2.transform;
        }

        for (int i = 0; i < m_listsymbol.Count; i++)
        {
            // As in the failure path, symbols follow m_bj2 through m_obj2, which is the last
            // confirmed bead.
            m_listsymbol[i].transform.parent = m_obj2.transform;
        }

        for (int i = 0; i < m_listChess.Count; i++)
        {
            m_listChess[i].transform.parent = m_bj2.transform;
        }

        for (int i = 0; i < m_listbeadDown.Count; i++)
        {
            m_listbeadDown[i].transform.parent = m_bj2.transform;
        }

        // The wire is also moved under m_bj2 so it stays on the line while the board moves.
        m_wire.transform.parent = m_bj2.transform;

        yield return new WaitForSeconds(0.2f);

        iTween.ScaleTo(m_bj2, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.6f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_bj2, iTween.Hash("x", 0, "y", 0, "time", 0.6f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);

        iTween.MoveTo(m_ground, iTween.Hash("y", -5.38f, "time", 0.6f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        //防止成功后动网格线
        for (int i = 0; i < m_listChess[0].transform.childCount; i++)
        {
            m_listChess[0].transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
        }
        // Runs only after all tweens and waits, so m_duringAnimation stays true for the whole
        // sequence.
        PassTrouble();
    }

    /// <summary>
    /// Records a pass. m_duringAnimation is left true so no input is accepted until the scene is
    /// rebuilt.
    /// </summary>
    private void PassTrouble()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Records a failure and, as with a pass, keeps input blocked.
    /// </summary>
    private void Failing()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// 初始化字体
    /// </summary>
    private void InitAllfont() 
    {
        // This is set on the prefab before BuildSectionUI creates m_text from it, so every label
        // cloned afterwards uses this font and material.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Tears down the whole scene and rebuilds it for m_currentTest. After a pass that is the next
    /// test, and after a redo it is the same one.
    /// </summary>
    protected override void NewTest()
    {
        // The lists must be emptied, not just their contents destroyed, because BuildSectionUI and
        // the input handlers append to them and index them from 0.
        DesstroyList(m_listbeadDown);
        DesstroyList(m_listtextSystem);
        DesstroyList(m_listsymbol);
        DesstroyList(m_listChess);
        // Cleared because BuildSectionUI adds three new entries and Examine reads indices 0 to 2.
        m_listBeadPosition.Clear();
        Destroy(m_head);
        Destroy(m_Gan);
        Destroy(m_text);
        Destroy(m_textSystem);
        Destroy(m_chess);
        Destroy(m_bead);
        Destroy(m_wire);
        Destroy(m_ground);
        Destroy(m_bj2);
        Destroy(m_bj1);

        // Resetting m_click makes the next confirm compare against the first target again.
        // Clearing m_duringAnimation re-enables input.
        m_GanW = 0.0f;
        m_click = 0;
        m_enter = false;
        m_duringAnimation = false;
        // Recreates the templates, axes, grid, wire and labels from the still-loaded prefabs.
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Destroys each object in the list, then empties the list so it holds no references to
    /// destroyed objects.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }


    /// <summary>
    /// Calls the base failure update for the player and does nothing else.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }


    private void StartAnimation()
    {
        
    }

    /// <summary>
    /// Reports the outcome. A pass advances the test counter and gives the status bar the fraction
    /// done, and a failure leaves the counter unchanged.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // For example, after the second passed test the step is 2 / 6 ≈ 0.33.
            float step = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(step);
        }
        else
        {
            // On failure the status bar gets no progress value.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Calls OnTestFinished after a fixed one-second delay.
    /// </summary>
    private IEnumerator WaitOnFailure() 
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }
}
