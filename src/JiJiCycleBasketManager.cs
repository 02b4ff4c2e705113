/*
 * Runs a fraction exercise on a number line: each test has a numerator and a denominator, and the
 * player moves a ladder along the line to the point the stacked yellow squares will reach. Start
 * loads the assets, fixes the fonts on the prefabs, draws all seven tests' numbers, and then
 * builds the scene for the first test. Update drags the ladder sideways after the mouse.
 * MouseActions commits the choice and starts the MyAnimation coroutine. That coroutine slides the
 * squares onto the line, checks whether their end lies under the ladder, and reports the result
 * through Finish. NewTest tears the scene down and rebuilds it for m_currentTest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JiJiCycleBasketManager : SectionManager
{
    /// <summary>
    /// The number line instance. Its Point children mark whole units, and its trigger BoxCollider2D
    /// is what sends mouse events with this object as sender.
    /// </summary>
    private GameObject m_line;
    /// <summary>
    /// Holds the start block first, then each stacked square as it is made, so after BuildSectionUI
    /// it points at the last square created.
    /// </summary>
    private GameObject m_yellowSquare;
    private GameObject m_choiceBorder;
    /// <summary>
    /// Container for the choice borders; destroying it in NewTest removes every border with it.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// Container for the stacked yellow squares, destroyed as a unit in NewTest.
    /// </summary>
    private GameObject m_squareParent;
    /// <summary>
    /// The draggable marker whose horizontal span decides whether the answer is right.
    /// </summary>
    private GameObject m_ladder;
    private GameObject m_clickObj;
    /// <summary>
    /// Borders in creation order; MyAnimation hides them all once the answer is committed.
    /// </summary>
    private List<GameObject> m_choiceborderList = new List<GameObject>();
    /// <summary>
    /// Squares in creation order, which is also the order MyAnimation slides them onto the line, so
    /// index 0 is always a full-width square or the only square.
    /// </summary>
    private List<GameObject> m_squareList = new List<GameObject>();
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
    private Sprite m_BGPrefab;
    private GameObject m_linePrefab;
    private GameObject m_yellowSquarePrefab;
    private GameObject m_choiceBorderPrefab;
    private GameObject m_ladderPrefab;
    /// <summary>
    /// Index into the per-test arrays. It advances only in Finish on a correct answer, so a redo or
    /// a wrong answer keeps the same numbers.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Sets the length of the three per-test arrays and is the denominator of the status bar
    /// fraction.
    /// </summary>
    private int m_maxTest = 7;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions returns at once. It is set on commit and cleared at the end of
    /// NewTest.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Expected range is 0 to 3, read from GameController; each value fixes the denominator drawn
    /// in InitGameVariables.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Denominator per test: 1, 2, 4 or 3 for levels 0 to 3.
    /// </summary>
    private int[] m_denoNum;
    /// <summary>
    /// Numerator per test. Two neighbouring entries are never equal.
    /// </summary>
    private int[] m_numerNum;
    private bool m_isDrawLine;
    private float m_yPos;
    /// <summary>
    /// When true, Update makes the ladder follow the pointer. It is on from the start on
    /// non-tablets, and only while the line is pressed on tablets.
    /// </summary>
    private bool m_controlMousePos;
    /// <summary>
    /// Value from 0 to 9 per test; only its parity is used, and on levels above 0 an even value
    /// switches to the whole-plus-remainder layout.
    /// </summary>
    private int[] m_randomNum;

    private void Start()
    {
        // The order of these calls matters: LoadFont and InitGameVariables modify prefabs that
        // LoadAssetBundle has just loaded, and BuildSectionUI instantiates those prefabs and
        // indexes the arrays with m_currentTest.
        BuildCommonUI(); //Build the UI that's common to all sections

        LoadAssetBundle(); //Load the asset bundle that is unique to this section

        LoadFont(); //Since we're using Local Assets bundle, font will not be replaced

        InitGameVariables(); //Initialize variables that we need in this section

        m_currentTest = 0; // set the currentTest index to zero, since this is the first test

        BuildSectionUI(); //Create the game elements
    }

    private void Update()
    {
        // Ladder movement is suppressed entirely while the base class reports the section as
        // blocked.
        if (p_blocked == false)
        {
            if (m_controlMousePos)
            {
                // The z depth is the negated camera z, so the converted point lands on the z = 0
                // plane that the line and ladder use.
                Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
                // The direction is normalized in 3D, so vertical offset slows the drag. With the
                // mouse 3 units right and 4 up, direction.x is 0.6, and the step becomes 6 ×
                // fixedDeltaTime instead of 10 × fixedDeltaTime.
                Vector3 m_direction = (m_mousePos - m_ladder.transform.position).normalized;

                // Level 0 keeps Point4 visible, so the ladder may travel from Point0 to Point4.
                // Other levels hide Point4, so travel stops at Point3.
                if (m_currentLevel == 0)
                {
                    // A 0.1 unit dead zone stops the ladder from twitching when the pointer sits
                    // on it.
                    if (Vector3.Distance(m_mousePos, m_ladder.transform.position) > 0.1f)
                    {
                        // Movement happens only while the ladder is inside the range; the clamps
                        // below keep it there, so after any overshoot it is pinned to the end
                        // point instead of leaving the range.
                        if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0)
                        {
                            if (m_line.transform.Find("Point4").position.x - m_ladder.transform.position.x >= 0)
                            {
                                // Only the x component is applied, so the ladder never changes
                                // height.
                                m_ladder.transform.Translate(new Vector3(m_direction.x * 10.0f * Time.fixedDeltaTime, 0, 0));
                                if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x < 0)
                                {
                                    m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, m_ladder.transform.position.y, 0);
                                }
                                if (m_line.transform.Find("Point4").position.x - m_ladder.transform.position.x < 0)
                                {
                                    m_ladder.transform.position = new Vector3(m_line.transform.Find("Point4").position.x, m_ladder.transform.position.y, 0);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same drag and clamp as level 0, with Point3 as the right limit.
                    if (Vector3.Distance(m_mousePos, m_ladder.transform.position) > 0.1f)
                    {
                        if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0)
                        {
                            if (m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x >= 0)
                            {
                                m_ladder.transform.Translate(new Vector3(m_direction.x * 10.0f * Time.fixedDeltaTime, 0, 0));
                                if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x < 0)
                                {
                                    m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, m_ladder.transform.position.y, 0);
                                }
                                if (m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x < 0)
                                {
                                    m_ladder.transform.position = new Vector3(m_line.transform.Find("Point3").position.x, m_ladder.transform.position.y, 0);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    ///<summary>
    ///Load the asset bundle that is unique to this section
    ///</summary>
    protected override void LoadAssetBundle()
    {
        // The asset names are fixed, and every later step dereferences these prefabs, so a missing
        // asset fails on first use.
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_1");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
        m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowSquare");
        m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_ChoiceBorder");
        m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Ladder");
    }

    ///<summary>
    ///Load fonts
    ///</summary>
    protected void LoadFont()
    {
        // Editing the prefabs rather than the instances means every copy that BuildSectionUI later
        // instantiates already carries the font. Only Point0 to Point3 and the fraction texts of
        // the choice border are touched.
        Font defaultFont = ResourceManager.Instance.defaultChineseFont;
        for (int num = 0; num < 4; ++num)
        {
            m_linePrefab.transform.Find("Point" + num).Find("Num").GetComponent<TextMesh>().font = defaultFont;
            m_linePrefab.transform.Find("Point" + num).Find("Num").GetComponent<MeshRenderer>().material = defaultFont.material;
        }
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = defaultFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = defaultFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = defaultFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = defaultFont.material;
    }

    ///<summary>
    ///Initialize the variables
    ///</summary>
    protected override void InitGameVariables()
    {
        // The yellow square prefab is modified once here: its own sprite is disabled and its Bg
        // child turned on, and every square made later inherits that look.
        m_currentLevel = GameController.Instance.currentLevel;
        m_yellowSquarePrefab.GetComponent<SpriteRenderer>().enabled = false;
        m_yellowSquarePrefab.transform.Find("Bg").gameObject.SetActive(true);
        m_denoNum = new int[m_maxTest];
        m_numerNum = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];
        // Decrementing i inside the loop makes the next iteration redraw the same index. For
        // example, if numer[1] is 3 and numer[2] also draws 3, i drops to 1 and the loop comes
        // back to index 2 for a new draw, which also redraws its random value.
        for (int i = 0; i < m_maxTest; ++i)
        {
            // Random.Range with int arguments excludes the upper bound, so this yields 0 to 9.
            m_randomNum[i] = Random.Range(0, 10);
            // A level outside 0 to 3 leaves the denominator and numerator entries at zero.
            if (m_currentLevel == 0)
            {
                m_denoNum[i] = 1;
                // Level 0 uses whole numbers only: denominator 1, numerator 1 to 4.
                m_numerNum[i] = Random.Range(1, 5);
                if (i != 0)
                {
                    if (m_numerNum[i] == m_numerNum[i - 1])
                    {
                        --i;
                    }
                }
            }
            else if (m_currentLevel == 1)
            {
                m_denoNum[i] = 2;
                // Levels 1 to 3 draw numerators 1 to 5, so improper fractions such as 5/2 or 5/3
                // occur.
                m_numerNum[i] = Random.Range(1, 6);
                if (i != 0)
                {
                    if (m_numerNum[i] == m_numerNum[i - 1])
                    {
                        --i;
                    }
                }
            }
            else if (m_currentLevel == 2)
            {
                m_denoNum[i] = 4;
                m_numerNum[i] = Random.Range(1, 6);
                if (i != 0)
                {
                    if (m_numerNum[i] == m_numerNum[i - 1])
                    {
                        --i;
                    }
                }
            }
            else if (m_currentLevel == 3)
            {
                m_denoNum[i] = 3;
                m_numerNum[i] = Random.Range(1, 6);
                if (i != 0)
                {
                    if (m_numerNum[i] == m_numerNum[i - 1])
                    {
                        --i;
                    }
                }
            }
        }
    }

    ///<summary>
    ///Create the game elements
    ///</summary>
    protected override void BuildSectionUI()
    {
        // Everything built here is for the single test at m_currentTest; NewTest calls this again
        // after destroying the previous test's objects.
        ChangeiOSConfirmButton(false);

        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        m_line = Instantiate(m_linePrefab);
        m_line.name = "Line";
        m_line.transform.position = new Vector3(0, -1, 0);
        // The collider is wide and offset downward so that pressing anywhere along the track
        // counts as touching the line.
        m_line.GetComponent<BoxCollider2D>().size = new Vector2(16f, 3.5f);
        m_line.GetComponent<BoxCollider2D>().offset = new Vector2(0, -1.08f);
        m_line.GetComponent<BoxCollider2D>().isTrigger = true;
        // Outside level 0, the four visible points are respaced to x = -4.8, -1.6, 1.6 and 4.8, so
        // one whole is 3.2 world units, matching the 3.2 widths used for borders and squares.
        if (m_currentLevel != 0)
        {
            m_line.transform.Find("Point4").gameObject.SetActive(false);
            for (int i = 0; i < 4; i++)
            {
                m_line.transform.Find("Point" + i).position = new Vector3(-4.8f + i * 3.2f, m_line.transform.Find("Point" + i).position.y, 0);
            }
        }

        m_yellowSquare = Instantiate(m_yellowSquarePrefab);
        m_yellowSquare.name = "YellowSquare";
        // The start block is placed at x = -8 and lifted by half its height, so its bottom sits at
        // the line's y.
        m_yellowSquare.transform.position = new Vector3(-8, m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f, 0);
        if (m_currentLevel == 0)
        {
            // The scale is the target width over the currently measured width: 2 units on level 0,
            // and one whole (3.2) otherwise.
            m_yellowSquare.transform.localScale = new Vector3(2 / m_yellowSquare.GetComponent<Renderer>().bounds.size.x, 1, 1);
        }
        else
        {
            m_yellowSquare.transform.localScale = new Vector3(3.2f / m_yellowSquare.GetComponent<Renderer>().bounds.size.x, 1, 1);
        }
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        // The player is set 0.3 in from the start block's right side at x = -8 + width, and lifted
        // by half the block's and half its own height, less 0.05, so it stands on top of the
        // block.
        p_player.transform.position = new Vector3(-8 + m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.3f,
                                                m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f,
                                                 0);

        m_parent = new GameObject("Parent");
        // The even-parity layout on levels 1 to 3 shows whole units as full squares plus the
        // leftover fraction; otherwise one square is made per numerator unit.
        if (m_currentLevel != 0 && m_randomNum[m_currentTest] % 2 == 0)
        {
            // For an improper fraction, the remainder borders are created first and then the
            // whole-unit borders, counted on from where the first loop stopped. For 5/2 that is 1
            // border at slot 0, then 2 at slots 1 and 2.
            if (m_numerNum[m_currentTest] > m_denoNum[m_currentTest])
            {
                for (int i = 0; i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest]; ++i)
                {
                    m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                    m_choiceBorder.name = i.ToString();
                    m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                    // Slot k goes in column k % 3 beside Point(k % 3) and in row k / 3, with rows
                    // 1 unit apart going down from y = 4.
                    m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x - 0.5f + i % 3 * 0.5f, 4 - i / 3 * 1, 0);
                    m_choiceBorder.transform.SetParent(m_parent.transform);
                    m_choiceborderList.Add(m_choiceBorder);
                }
                for (int i = 0; i < m_numerNum[m_currentTest] / m_denoNum[m_currentTest]; ++i)
                {
                    m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                    m_choiceBorder.name = i.ToString();
                    m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                    m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) % 3).position.x - 0.5f + (i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) % 3 * 0.5f, 4 - (i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) / 3 * 1, 0);
                    m_choiceBorder.transform.SetParent(m_parent.transform);
                    m_choiceborderList.Add(m_choiceBorder);
                }
            }
            else
            {
                // When the numerator does not exceed the denominator, one border is enough because
                // a single square of the whole fraction's width is drawn.
                for (int i = 0; i < 1; ++i)
                {
                    m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                    m_choiceBorder.name = i.ToString();
                    m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                    m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x - 0.5f + i % 3 * 0.5f, 4 - i / 3 * 1, 0);
                    m_choiceBorder.transform.SetParent(m_parent.transform);
                    m_choiceborderList.Add(m_choiceBorder);
                }
            }
        }
        else
        {
            // The per-unit layout makes one border per numerator unit. With 5 units, slots 0 to 2
            // fill the top row and slots 3 and 4 the row below.
            for (int i = 0; i < m_numerNum[m_currentTest]; ++i)
            {
                m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                m_choiceBorder.name = i.ToString();
                if (m_currentLevel == 0)
                {
                    m_choiceBorder.transform.localScale = new Vector3(3 / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                }
                else
                {
                    m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                }
                if (m_currentLevel == 0)
                {
                    // On level 0 the borders are 3 wide and shifted 1 unit right of their point
                    // rather than 0.5 left.
                    m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x + 1 + i % 3 * 0.5f, 4 - i / 3 * 1, 0);
                }
                else
                {
                    m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x - 0.5f + i % 3 * 0.5f, 4 - i / 3 * 1, 0);
                }
                m_choiceBorder.transform.SetParent(m_parent.transform);
                m_choiceborderList.Add(m_choiceBorder);
            }
        }

        m_squareParent = new GameObject("SquareParent");
        // The square layout must follow the same branch as the borders above, because each square
        // copies the position of the border at the same list index.
        if (m_currentLevel != 0 && m_randomNum[m_currentTest] % 2 == 0)
        {
            if (m_numerNum[m_currentTest] > m_denoNum[m_currentTest])
            {
                // Whole-unit squares come first in m_squareList. For 5/2 the list becomes a full,
                // a full and a half, placed on borders 0, 1 and 2.
                for (int i = 0; i < m_numerNum[m_currentTest] / m_denoNum[m_currentTest]; ++i)
                {
                    m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                    m_yellowSquare.name = i.ToString();
                    m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
                    // Subtracting 0.01 from the measured width makes the scale slightly larger
                    // than the plain ratio, so each square ends up a little over 3.2 wide.
                    m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f), 1, 1);
                    m_yellowSquare.transform.SetParent(m_squareParent.transform);
                    m_squareList.Add(m_yellowSquare);
                }
                for (int i = 0; i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest]; ++i)
                {
                    m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                    m_yellowSquare.name = i.ToString();
                    m_yellowSquare.transform.position = m_choiceborderList[i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].transform.position;
                    // The remainder squares are one unit wide divided by the denominator, for
                    // example 3.2 / 2 = 1.6 for halves.
                    m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1, 1);
                    m_yellowSquare.transform.SetParent(m_squareParent.transform);
                    m_squareList.Add(m_yellowSquare);
                }
            }
            else
            {
                for (int i = 0; i < 1; ++i)
                {
                    m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                    m_yellowSquare.name = i.ToString();
                    m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
                    // The single square is the whole fraction's length. For 3/4 on level 2 it is
                    // 3.2 / 4 × 3 = 2.4 wide.
                    m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest] * m_numerNum[m_currentTest], 1, 1);
                    m_yellowSquare.transform.SetParent(m_squareParent.transform);
                    m_squareList.Add(m_yellowSquare);
                }
            }
        }
        else
        {
            // There is one square per border, each 1/denominator of a unit wide, or about 3 wide
            // on level 0, where the denominator is 1.
            for (int i = 0; i < m_choiceborderList.Count; ++i)
            {
                m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                m_yellowSquare.name = i.ToString();
                m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
                if (m_currentLevel == 0)
                {
                    m_yellowSquare.transform.localScale = new Vector3(3 / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1, 1);
                }
                else
                {
                    m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1, 1);
                }
                m_yellowSquare.transform.SetParent(m_squareParent.transform);
                m_squareList.Add(m_yellowSquare);
            }
        }
        m_ladder = Instantiate(m_ladderPrefab);
        m_ladder.name = "Ladder";
        // The ladder always starts at Point0, which is inside the range that Update enforces.
        m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, -0.35f, 0);
        // On non-tablets the ladder follows the pointer from the start; on tablets, pressing the
        // line turns following on.
        if (!ResourceManager.Instance.isTablet)
        {
            m_controlMousePos = true;
        }
    }

    ///<summary>
    ///Operation mouse event
    ///</summary>
    ///
    ///<parameter name="sender">GameObject</parameter>
    ///<parameter name="eventString">mouse event</parameter>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // This check comes before the base call, so nothing, not even the redo button, reacts
        // until NewTest clears the flag.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        // The base handler may set p_blocked, so the check is repeated after calling it.
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Events on the line drive both input modes: tablets use it only to show the confirm
        // button and to hold-to-drag, while on other platforms releasing over it commits the
        // answer.
        if (sender == m_line && sender != p_iOSConfirmButton)
        {
            if (eventString == "enter" && ResourceManager.Instance.isTablet)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                }
            }

            if (ResourceManager.Instance.isTablet && eventString == "down")
            {
                m_controlMousePos = true;
            }

            if (ResourceManager.Instance.isTablet && eventString == "up")
            {
                m_controlMousePos = false;
            }

            if (eventString == "down" && !ResourceManager.Instance.isTablet)
            {
                // Half alpha on the ladder shows that the press is being held.
                m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            }
            if (eventString == "up" && !ResourceManager.Instance.isTablet)
            {
                m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                // Committing freezes input first and removes the line's collider and OnMouseAction
                // so no further line events arrive, then hides the borders so the squares can move
                // freely before MyAnimation runs.
                m_duringAnimation = true;
                m_controlMousePos = false;
                Destroy(m_line.GetComponent<BoxCollider2D>());
                Destroy(m_line.GetComponent<OnMouseAction>());
                for (int i = 0; i < m_choiceborderList.Count; ++i)
                {
                    m_choiceborderList[i].SetActive(false);
                }
                StartCoroutine(MyAnimation());
            }
        }
        else if (sender == p_iOSConfirmButton && eventString == "down" && ResourceManager.Instance.isTablet)
        {
            m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
        }
        else if (sender == p_iOSConfirmButton && eventString == "up" && ResourceManager.Instance.isTablet)
        {
            // The tablet commit hides the confirm button and then follows the same
            // freeze-and-animate steps as the desktop release.
            if (ResourceManager.Instance.isTablet)
            {
                ChangeiOSConfirmButton(false);
            }
            m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
            m_duringAnimation = true;
            m_controlMousePos = false;
            Destroy(m_line.GetComponent<BoxCollider2D>());
            Destroy(m_line.GetComponent<OnMouseAction>());
            for (int i = 0; i < m_choiceborderList.Count; ++i)
            {
                m_choiceborderList[i].SetActive(false);
            }
            StartCoroutine(MyAnimation());
        }
    }

    private void RedoCurrentTest()
    {
        // Clearing the flag and rebuilding keeps m_currentTest unchanged, so the same fraction is
        // shown again.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    ///<summary>
    ///Build the next test
    ///</summary>
    protected override void NewTest()
    {
        // Destroying the containers also removes their children, so the squares and borders go
        // with them. The lists are cleared because they still reference those destroyed objects.
        Destroy(m_squareParent);
        Destroy(m_parent);
        Destroy(m_ladder);
        Destroy(m_line);
        m_squareList.Clear();
        m_choiceborderList.Clear();

        BuildSectionUI();

        // Input is re-enabled only after the new scene exists, so a click cannot reach half-built
        // objects.
        m_duringAnimation = false;
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    ///<summary>
    ///Updates the player and the status bar after a test
    ///</summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            // For example, the third correct answer gives 3 / 7 ≈ 0.43 of the bar. The cast to
            // float avoids integer division, which would give 0.
            float statusbarIndex = (float)m_currentTest / (float)m_maxTest;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(statusbarIndex);
        }
        else
        {
            //fire wrongness mouse response
            UpdatePlayerOnFailure();
            //Update the statusbar
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    IEnumerator MyAnimation()
    {
        // The ladder's x at the moment of commit is the answer checked below, and Update no longer
        // moves it.
        Vector3 m_mousePos = m_ladder.transform.position;
        // This branch handles the whole-plus-remainder layout. The target end is Point0 plus the
        // full squares' widths plus the remainder squares' widths; for 5/2 that is Point0 + 2 ×
        // 3.2 + 1 × 1.6 = Point0 + 8.0, ignoring the 0.01 enlargement.
        if (m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest]
             && m_randomNum[m_currentTest] % 2 == 0)
        {
            if (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0)
            {
                // If the target end lies outside the ladder's horizontal span, which is exactly
                // the case later judged wrong, the ladder is drawn at sorting order 5.
                if (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x <= m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f
                    || m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x >= m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                {
                    m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }
            else
            {
                if (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x <= m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f
                    || m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x >= m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                {
                    m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }
            int m_temp = 0;
            int m_temp0 = 0;
            // With a remainder, m_temp is the count of full squares and m_temp0 the remainder.
            // Without one, m_temp is 0, so every square uses the second formula, and m_temp0 holds
            // the whole count.
            if (m_currentLevel != 0 && m_randomNum[m_currentTest] % 2 == 0)
            {
                if (m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0)
                {
                    m_temp = m_numerNum[m_currentTest] / m_denoNum[m_currentTest];
                    m_temp0 = m_numerNum[m_currentTest] % m_denoNum[m_currentTest];
                }
                else
                {
                    m_temp = m_numerNum[m_currentTest] % m_denoNum[m_currentTest];
                    m_temp0 = m_numerNum[m_currentTest] / m_denoNum[m_currentTest];
                }
            }
            for (int i = 0; i < m_squareList.Count; ++i)
            {
                if (i < m_temp)
                {
                    // Full squares are laid end to end from Point0, each moved 0.01 further left
                    // per index, and raised by half a square's height so they sit on the line.
                    iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[m_temp0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[m_temp0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
                }
                else
                {
                    // Squares after the full ones start at Point0 plus all the full widths. For
                    // 5/2, square 2 goes to Point0 + 2 × 3.2 + 0 × 1.6 − 0.03. With no remainder,
                    // as in 4/2, square 0 gives Point0 + 6.4 − 6.4, which is Point0.
                    iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + (i - m_numerNum[m_currentTest] / m_denoNum[m_currentTest]) * m_squareList[i].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
                }
                // Each 0.8 s move gets 0.85 s before the next starts, so the squares slide one at
                // a time.
                yield return new WaitForSeconds(0.85f);
            }
            //check the squares and see if it is correct
            if (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0)
            {
                // The answer is correct only if the end lies strictly inside the ladder's span,
                // between its left edge and its right edge.
                if (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                {
                    if (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                    {
                        m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                        m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                        p_playerAnimator.SetInteger("walkstatus", 1);
                        // The wait equals distance over the same speed of 3.5 that iTween uses, so
                        // the next step starts as the walk ends; a 7-unit walk takes 2 s.
                        float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                        iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
                        yield return new WaitForSeconds(m_distance / 3.5f);
                        p_playerAnimator.SetInteger("walkstatus", 3);
                        // The descent runs from a quarter of the player's height above its centre
                        // down to the ladder's bottom edge.
                        m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                        iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
                        yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
                        p_playerAnimator.SetInteger("walkstatus", 4);
                        yield return new WaitForSeconds(0.15f);
                        m_currentTestIsCorrect = true;
                        Finish();
                    }
                    else
                    {
                        m_currentTestIsCorrect = false;
                        // On a wrong answer, p_beaconMiddle is placed 0.5 right of where the stack
                        // actually ends, at y 0, before the failure is reported.
                        p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_temp].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                        Finish();
                    }
                }
                else
                {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_temp].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                    Finish();
                }
            }
            else
            {
                // With no remainder, the target end is Point0 plus the full squares' widths only;
                // for 4/2 that is Point0 + 6.4.
                if (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                {
                    if (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                    {
                        m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                        m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                        p_playerAnimator.SetInteger("walkstatus", 1);
                        float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                        iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
                        yield return new WaitForSeconds(m_distance / 3.5f);
                        p_playerAnimator.SetInteger("walkstatus", 3);
                        m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                        iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
                        yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
                        p_playerAnimator.SetInteger("walkstatus", 4);
                        yield return new WaitForSeconds(0.15f);
                        m_currentTestIsCorrect = true;
                        Finish();
                    }
                    else
                    {
                        m_currentTestIsCorrect = false;
                        p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                        Finish();
                    }
                }
                else
                {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                    Finish();
                }
            }
        }
        else
        {
            // This branch covers level 0, odd parity, and proper fractions with even parity. The
            // end is Point0 + count × width of square 0. For 4/3 on odd parity that is 4 × 3.2 / 3
            // ≈ 4.27 past Point0, which falls between Point1 and Point2.
            if (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x <= m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f
                || m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x >= m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
            {
                m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
            for (int i = 0; i < m_squareList.Count; ++i)
            {
                // All squares here share the width of square 0, so one formula lays them end to
                // end.
                iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.85f);
            }
            //check the squares and see if it is correct
            if (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
            {
                if (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
                {
                    m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    p_playerAnimator.SetInteger("walkstatus", 1);
                    float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
                    iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(m_distance / 3.5f);
                    p_playerAnimator.SetInteger("walkstatus", 3);
                    m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
                    iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
                    p_playerAnimator.SetInteger("walkstatus", 4);
                    yield return new WaitForSeconds(0.15f);
                    m_currentTestIsCorrect = true;
                    Finish();
                }
                else
                {
                    m_currentTestIsCorrect = false;
                    // The beacon again marks 0.5 right of the true end so the correct spot is
                    // shown after a miss.
                    p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                    Finish();
                }
            }
            else
            {
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
                Finish();
            }
        }
    }
}
