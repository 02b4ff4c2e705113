/*
 * Runs a seven-test chart lesson in four levels, chosen by GameController.Instance.currentLevel.
 * Level 0 asks for the missing percentage of a pie, level 1 matches bars to runs of equal pie
 * slices, level 2 builds bar columns from a labelled pie, and level 3 plots a bar chart's values
 * as dots on a second chart. InitGameVariables draws the numbers for all seven tests once,
 * BuildSectionUI builds the test at m_currentTest from them, and MouseActions turns hover, press
 * and release events into previews and answers for each level. Committing an answer sets
 * m_duringAnimation and m_controlRedo, which shut out input until a coroutine animates the check
 * and calls Finish, or until Sleep, ChangeCollider, ShowExpressionAndCompare or NewTest clears
 * them. On tablets a first touch only previews, and a release or the shared confirm button
 * commits; m_iosObj and m_iosClick track which object is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class BarChartAndFunChartManager : SectionManager
{
	
	/*************************** 初始化 ***************************/

    #region Initial code

    //Variable for ui

    //GameObject
    private GameObject m_bgForMenu;
    /// <summary>
    /// The pie's base circle for levels 0 to 2. Sectors, hide lines and labels are placed at its
    /// position. In level 1 its children Radius0, Radius1 and Radius2 mark where the unanswered
    /// part starts, where the hovered run ends and the middle of that run.
    /// </summary>
    private GameObject m_circle;
    private GameObject m_left;
    private GameObject m_radius;
    private GameObject m_drawSector;
    private GameObject m_object;
    private GameObject m_parent;
    private GameObject m_sign;
    private GameObject m_answer;
    /// <summary>
    /// Holds every sector built for the current test, plus level 1's hide lines and hover label, so
    /// NewTest can remove them all by destroying this one object.
    /// </summary>
    private GameObject m_sectorParent;
    private GameObject m_coordinate;
    /// <summary>
    /// Level 1 hover label that shows the hovered run's share. It is recreated on every preview and
    /// destroyed when the preview is cleared, so the copy left after a pick is the one that the
    /// bar's share is judged against.
    /// </summary>
    private GameObject m_showNum;
    private GameObject m_expression;
    private GameObject m_sure;
    private GameObject m_outLine;
    /// <summary>
    /// Level 2 label under the pie. It shows the total of the four bar values, which is the
    /// denominator of every share on the pie.
    /// </summary>
    private GameObject m_showSumNum;
    private GameObject m_expressions;
    private GameObject m_coordinate0;
    private GameObject m_line;
    /// <summary>
    /// Tablet only: the object pressed with "down" and not yet released. An "up" commits only while
    /// this is set, and an "exit" from that same object clears it, so sliding off the object
    /// cancels the press.
    /// </summary>
    private GameObject m_iosObj;
    /// <summary>
    /// Tablet only: the sector (level 1) or square (level 2) that is being previewed. The top
    /// confirm button commits that object. While this is set, a new preview first clears the old
    /// one.
    /// </summary>
    private GameObject m_iosClick;

    //Prefab
    private Sprite m_BGPrefab;
    private GameObject m_bgForMenuPrefab;
    private GameObject m_circlePrefab;
    private GameObject m_leftPrefab;
    private GameObject m_radiusPrefab;
    private GameObject m_drawSectorPrefab;
    private GameObject m_objectPrefab;
    private GameObject m_signPrefab;
    private GameObject m_coordinatePrefab;
    private GameObject m_expressionPrefab;
    private GameObject m_surePrefab;
    private GameObject m_expressionsPrefab;
    private GameObject m_linePrefab;

    //gameObject
    private List<GameObject> m_radiusList = new List<GameObject>();
    /// <summary>
    /// Level 0 answer buttons in the order of the Choice children 0 to 3. This matches the order of
    /// m_randomChoice for the current test.
    /// </summary>
    private List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Level 1: the unit slices not yet used, from the top going clockwise. Picked runs are removed
    /// from the front. Level 2: the four sectors in part order. Level 0 does not fill this list.
    /// </summary>
    private List<GameObject> m_sectorList = new List<GameObject>();
    /// <summary>
    /// Level 1: one inactive copy of the circle per part. After each correct part, one copy is
    /// shown with that part's radii, so the part's edges stay drawn after Radius0 moves on.
    /// </summary>
    private List<GameObject> m_hideLineList = new List<GameObject>();
    /// <summary>
    /// Level 1: the run of slices picked last. They take the colour of the matched bar, and their
    /// count sets how far Radius0 turns.
    /// </summary>
    private List<GameObject> m_choiceCircleList = new List<GameObject>();
    /// <summary>
    /// Level 1 bars that are not matched yet. A bar leaves this list once it has been dropped on
    /// the pie, so later picks enable only the bars still open.
    /// </summary>
    private List<GameObject> m_shapeList = new List<GameObject>();
    /// <summary>
    /// Level 2 percentage labels, indexed by part. Their text is copied into the expressions during
    /// the check.
    /// </summary>
    private List<GameObject> m_numList = new List<GameObject>();
    /// <summary>
    /// Level 2: the top square chosen in each column. Level 3: the dot chosen in each column of the
    /// right chart. Both are filled in click order and sorted by column before checking.
    /// </summary>
    private List<GameObject> m_squareList = new List<GameObject>();
    /// <summary>
    /// Level 3: the expected dot in each column of the left chart, through which the yellow
    /// reference line is drawn.
    /// </summary>
    private List<GameObject> m_pointList = new List<GameObject>();
    /// <summary>
    /// Level 3 yellow segments through the expected dots. They are moved over onto the right chart
    /// for comparison.
    /// </summary>
    private List<GameObject> m_lineList = new List<GameObject>();
    /// <summary>
    /// Level 3 segments through the pupil's dots. They flash red on a wrong answer.
    /// </summary>
    private List<GameObject> m_line0List = new List<GameObject>();
    /// <summary>
    /// Level 3: the dot of the right chart at the expected row of each column. The pupil's dot must
    /// sit at the same position.
    /// </summary>
    private List<GameObject> m_point0List = new List<GameObject>();

    /// <summary>
    /// Index of the test now shown, from 0 to m_maxTest. Only Finish advances it, and only after a
    /// correct answer.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set by the checking code just before Finish, which reads it to choose between the success
    /// and the failure updates.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from the moment an answer is committed until the check ends or the next test is built.
    /// MouseActions drops every event while it is set.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Tests per level. It sizes the per-test arrays and is the denominator of the progress passed
    /// to the status bar.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Level from 0 to 3, read once in InitGameVariables. InitGameVariables, BuildSectionUI and
    /// MouseActions all branch on it.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Parts per test, indexed by test. InitGameVariables sets 4 for each test. Level 1 reads it
    /// for the hide lines and level 2 for the sectors.
    /// </summary>
    private int[] m_randomPart;
    /// <summary>
    /// Level 0 only: the four percentage shares of each test, adding up to 100. The last share is
    /// the hidden one.
    /// </summary>
    private List<int>[] m_randomAngel;
    /// <summary>
    /// Four numbers per test. In level 0 they are the shuffled answer options. In levels 1 to 3
    /// they are the bar values, 1 to 9, of columns 0 to 3.
    /// </summary>
    private List<int>[] m_randomChoice;
    /// <summary>
    /// Sum of the current test's four bar values, from 4 to 36, set in levels 1 and 2. Shares and
    /// unit-slice angles are divided by it.
    /// </summary>
    private int m_sumNum;
    /// <summary>
    /// Parts answered in the current test, reset to 0 by NewTest. The sure button needs it to reach
    /// 4, and level 1 uses it to index the hide lines.
    /// </summary>
    private int m_index;

    /// <summary>
    /// Set together with m_duringAnimation when an answer is committed. While it is set, redo does
    /// nothing.
    /// </summary>
    private bool m_controlRedo;

    /// <summary>
    /// A fresh instance is made before each mesh is generated. Its CreateMesh result becomes the
    /// mesh of a sector or an outline.
    /// </summary>
    private CircleMesh m_circleMesh;

    #endregion

    // Use this for initialization
    void Start()
    {
        //Build the common UI
        BuildCommonUI();

        //Create assetbundle
        LoadAssetBundle();

        //UI fonts
        LoadFont();

        //Init game variables
        InitGameVariables();
        // The first test is shown. BuildSectionUI reads the arrays filled by InitGameVariables and
        // instantiates the prefabs that LoadFont has just set up, so this order must hold.
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
		
    }

    /// <summary>
    /// Loads the asset bundle.
    /// This function is used to load the required asset resources
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Prefabs are loaded by name from the section's asset bundle. LoadFont writes into these
        // loaded prefabs, so it has to run after this method.
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Circle");
        m_leftPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Left");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_radiusPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Radius");
        m_drawSectorPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Sector");
        m_objectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Obj");
        m_signPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Sign");
        m_coordinatePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Coordinate");
        m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Expression");
        m_surePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Sure");
        m_expressionsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Expressions");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Line");
    }

    //UI字体加载
    protected void LoadFont()
    {
        // Each TextMesh gets both the font and the font's material on its MeshRenderer, since the
        // renderer draws with that material's glyph texture. Setting them on the prefabs means
        // every instance made later already carries the font.
        Font font = ResourceManager.Instance.defaultChineseFont;

        //统计图坐标轴字体
        m_coordinatePrefab.transform.Find("Bottom/Num").GetComponent<TextMesh>().font = font;
        m_coordinatePrefab.transform.Find("Bottom/Num").GetComponent<MeshRenderer>().material = font.material;
        m_coordinatePrefab.transform.Find("Left/Descripte").GetComponent<TextMesh>().font = font;
        m_coordinatePrefab.transform.Find("Left/Descripte").GetComponent<MeshRenderer>().material = font.material;
        // The axis carries eleven number labels, named "Left/Num/0" to "Left/Num/10".
        for (int i = 0; i < 11; ++i)
        {
            m_coordinatePrefab.transform.Find("Left/Num/" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_coordinatePrefab.transform.Find("Left/Num/" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        // Four groups share the names 0 to 3: the month labels, the pie labels with their Blue
        // copies, the expression groups and the choice labels. There is one of each per part.
        for (int i = 0; i < 4; ++i)
        {
            m_coordinatePrefab.transform.Find("Month/" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_coordinatePrefab.transform.Find("Month/" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;

            //扇形图数据字体
            m_objectPrefab.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_objectPrefab.transform.Find("Num/" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
            m_objectPrefab.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<TextMesh>().font = font;
            m_objectPrefab.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<MeshRenderer>().material = font.material;
            // Every child of expression group i is a text field, and each gets the font.
            for (int j = 0; j < m_expressionsPrefab.transform.Find(i.ToString()).childCount; ++j)
            {
                m_expressionsPrefab.transform.Find(i.ToString()).GetChild(j).GetComponent<TextMesh>().font = font;
                m_expressionsPrefab.transform.Find(i.ToString()).GetChild(j).GetComponent<MeshRenderer>().material = font.material;
            }

            //选择题部分字体
            m_leftPrefab.transform.Find("Choice/" + i.ToString() + "/Num").GetComponent<TextMesh>().font = font;
            m_leftPrefab.transform.Find("Choice/" + i.ToString() + "/Num").GetComponent<MeshRenderer>().material = font.material;
        }
        //确定按钮
        m_surePrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        m_surePrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;

        //表达式部分字体
        m_expressionPrefab.transform.Find("Answer1").GetComponent<TextMesh>().font = font;
        m_expressionPrefab.transform.Find("Answer1").GetComponent<MeshRenderer>().material = font.material;
        for (int i = 0; i < m_expressionPrefab.transform.Find("Common").childCount; ++i)
        {
            m_expressionPrefab.transform.Find("Common").GetChild(i).GetComponent<TextMesh>().font = font;
            m_expressionPrefab.transform.Find("Common").GetChild(i).GetComponent<MeshRenderer>().material = font.material;
        }

        //符号字体
        m_signPrefab.transform.GetChild(0).GetComponent<TextMesh>().font = font;
        // Only the sign prefab's first two children get the font here. CalaCorrectAnswer
        // instantiates its Equal and Sub children for the equation line.
        m_signPrefab.transform.GetChild(0).GetComponent<MeshRenderer>().material = font.material;
        m_signPrefab.transform.GetChild(1).GetComponent<TextMesh>().font = font;
        m_signPrefab.transform.GetChild(1).GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// Initialises the game variables.
    /// This function is used to create courses by random number and init data
    /// </summary>
    protected override void InitGameVariables()
    {
        // The level comes from GameController. It decides which data is made here.
        m_currentLevel = GameController.Instance.currentLevel;

        // Data for all seven tests is drawn here at once. A redo rebuilds from the same entry, so
        // a failed test comes back with the same numbers.
        m_randomPart = new int[m_maxTest];
        m_randomAngel = new List<int>[m_maxTest];
        m_randomChoice = new List<int>[m_maxTest];

        // Scratch values, reused for every test.
        int m_randomTempAngel = 0;
        int m_tempAngel;
        List<int> m_randomTempA = new List<int>();

        for (int i = 0; i < m_maxTest; ++i)
        {
            m_tempAngel = 0;

            m_randomAngel[i] = new List<int>();
            m_randomChoice[i] = new List<int>();

            // Every test has four parts. The four-slot loops, the four colours and the names "0"
            // to "3" all rely on this.
            m_randomPart[i] = 4;

            // A level outside 0 to 3 leaves that test's lists empty.
            if (m_currentLevel == 0)
            {
                for (int j = 0; j < m_randomPart[i]; ++j)
                {
                    m_randomTempAngel = UnityEngine.Random.Range(1, 100);
                    // Level 0 shares are multiples of 5 from 10 to 95. Range(1, 100) never returns
                    // 100, and 5 is rejected so every slice stays wide enough to label.
                    while (m_randomTempAngel % 5 != 0 || m_randomTempAngel == 5)
                    {
                        m_randomTempAngel = UnityEngine.Random.Range(1, 100);
                    }
                    m_randomAngel[i].Add(m_randomTempAngel);
                }

                // Example: 10, 25, 40 and 25 add up to 100 and are kept. 10, 25, 40 and 30 add up
                // to 105, so the test is drawn again.
                for (int j = 0; j < m_randomAngel[i].Count; ++j)
                {
                    m_tempAngel += m_randomAngel[i][j];
                }

                // The four shares must add up to exactly 100. Otherwise --i repeats this same test
                // index with fresh lists, so the loop runs until a valid split turns up.
                if (m_tempAngel != 100)
                {
                    --i;
                }
                else
                {
                    // m_randomTempA is shared across tests, so it is cleared before the new
                    // candidates go in.
                    m_randomTempA.Clear();
                    // The last share is the hidden "?" slice. The choices are the right answer
                    // plus offsets of +5, -5 and +10. These four values are always distinct, and
                    // the smallest share of 10 keeps -5 at 5 or more.
                    m_randomTempA.Add(m_randomAngel[i][m_randomAngel[i].Count - 1]);
                    m_randomTempA.Add(m_randomAngel[i][m_randomAngel[i].Count - 1] + 5);
                    m_randomTempA.Add(m_randomAngel[i][m_randomAngel[i].Count - 1] - 5);
                    m_randomTempA.Add(m_randomAngel[i][m_randomAngel[i].Count - 1] + 10);

                    // Picks the four candidates in random order without repeats. The while loop
                    // retries until it draws an index whose value is not yet in the list.
                    for (int j = 0; j < 4; ++j)
                    {
                        m_randomTempAngel = UnityEngine.Random.Range(0, m_randomTempA.Count);
                        while (m_randomChoice[i].Contains(m_randomTempA[m_randomTempAngel]))
                        {
                            m_randomTempAngel = UnityEngine.Random.Range(0, m_randomTempA.Count);
                        }
                        m_randomChoice[i].Add(m_randomTempA[m_randomTempAngel]);
                    }
                }
            }
            else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
            {
                // Levels 1 to 3 take four independent values. Their sum has no constraint, so
                // m_sumNum ranges from 4 to 36.
                for (int j = 0; j < 4; ++j)
                {
                    // Bar values are 1 to 9, because Range excludes its upper bound. Each
                    // coordinate column has ten squares named 0 to 9, so every value has a square
                    // to show it.
                    m_randomTempAngel = UnityEngine.Random.Range(1, 10);
                    m_randomChoice[i].Add(m_randomTempAngel);
                }
            }
        }
    }

    /// <summary>
    /// Builds the section UI.
    /// </summary>
    protected override void BuildSectionUI()
    {
        //If it is IOS shut off the confirm button on the top floor first
        ChangeiOSConfirmButton (false);

        // The sprite of the scene's existing Background is swapped rather than a new object made,
        // so NewTest leaves it in place.
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        if (m_currentLevel == 0)
        {
            // In level 0 the player stands further left than in the other levels.
            p_player.transform.position = new Vector3(-5.5f, -3.55f, 0f);
        }
        else
        {
            p_player.transform.position = new Vector3(-2f, -3.55f, 0f);
        }

        // Menu backdrop. NewTest destroys it, and this method makes a new one on each rebuild.
        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        m_bgForMenu.name = "BgForMenu";

        // Levels 0 to 2 have a pie. Level 3 shows two bar charts only and creates no circle.
        if (m_currentLevel < 3)
        {
            m_circle = Instantiate(m_circlePrefab);
            m_circle.name = "Circle";
            // Level 1 moves the pie 2 units right and turns on every child of the circle. These
            // children include the Radius0, Radius1 and Radius2 guides used while hovering.
            if (m_currentLevel == 1)
            {
                m_circle.transform.position = new Vector3(m_circle.transform.position.x + 2f, m_circle.transform.position.y, 0f);
                for (int i = 0; i < m_circle.transform.childCount; ++i)
                {
                    m_circle.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
            else if (m_currentLevel == 2)
            {
                // Level 2 moves the pie 6.5 units left and 0.5 units up. It sorts it at 11, under
                // the sectors at 12 and their lines at 13.
                m_circle.transform.position = new Vector3(m_circle.transform.position.x - 6.5f, m_circle.transform.position.y + 0.5f, 0f);
                m_circle.GetComponent<SpriteRenderer>().sortingOrder = 11;
            }
        }

        //Left
        m_left = Instantiate(m_leftPrefab);
        // The left panel. In level 0 it holds the four answer buttons. Levels 1 to 3 hide those
        // buttons and only resize its Bg.
        m_left.name = "Left";

        //Level 1 left
        if (m_currentLevel == 0)
        {
            //Choice ans
            for (int i = 0; i < m_left.transform.Find("Choice").childCount; ++i)
            {
                // This relies on Choice having four children, one per option in m_randomChoice.
                // Each label gets its option and a percent sign, which is the text
                // CompareChoiceAndAnswer later compares.
                m_choiceList.Add(m_left.transform.Find("Choice/" + i.ToString()).gameObject);
                m_left.transform.Find("Choice/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString() + "%";
            }
        }
        //Level 2 3 left
        else if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            // Reset here because BuildSectionUI runs again on every redo and every new test.
            m_sumNum = 0;
            m_left.transform.Find("Choice").gameObject.SetActive(false);
            if (m_currentLevel == 1)
            {
                m_left.transform.Find("Bg").localScale = new Vector3(5.5f, 13f, 1f);
                m_left.transform.Find("Bg").position = new Vector3(-4.15f, 0.03f, 0f);
            }
            else
            {
                m_left.transform.Find("Bg").localScale = new Vector3(5f, 13f, 1f);
                m_left.transform.Find("Bg").position = new Vector3(-4.5f, 0.03f, 0f);
            }
            //Diagram
            m_coordinate = Instantiate(m_coordinatePrefab);
            // The bar chart. Levels 1 and 2 use one of them, and level 3 makes two.
            m_coordinate.name = "Coordinate";

            //Create diagram square
            for (int i = 0; i < 4; ++i)
            {
                m_sumNum += m_randomChoice[m_currentTest][i];

                if (m_currentLevel == 1)
                {
                    // Level 1 shows the bars already filled: squares 0 to value-1 are drawn, and
                    // the top one shows its Num label. Example: a value of 3 draws squares 0, 1
                    // and 2, with the label on 2.
                    for (int j = 0; j < m_randomChoice[m_currentTest][i]; ++j)
                    {
                        m_coordinate.transform.Find("Square/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = true;
                        if (j == m_randomChoice[m_currentTest][i] - 1)
                        {
                            m_coordinate.transform.Find("Square/" + i.ToString() + "/" + j.ToString() + "/Num").gameObject.SetActive(true);
                        }
                    }

                    // The bars start inert. ChangeCollider enables them after a run of slices is
                    // picked, and ShowExpressionAndCompare disables them again.
                    m_coordinate.transform.Find("Shape/" + i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                    m_coordinate.transform.Find("Shape/" + i.ToString()).GetComponent<OnMouseAction>().enabled = false;
                    m_shapeList.Add(m_coordinate.transform.Find("Shape/" + i.ToString()).gameObject);

                }
                else if (m_currentLevel == 2)
                {
                    // Level 2 puts the Shape bars at sorting order 8, under the pie's sectors at
                    // 12.
                    m_coordinate.transform.Find("Shape/" + i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 8;

                    m_coordinate.transform.Find("Bottom/Num").GetComponent<SetSortingOrder>().sortingOrder = 8;
                }
            }

            if (m_currentLevel == 1)
            {
                // The level 1 chart goes on the left, with the pie to its right.
                m_coordinate.transform.position = new Vector3(-4f, 1f, 0f);

                m_sectorParent = new GameObject("SectorParent");
                //Create sector
                for (int i = 0; i < m_sumNum; ++i)
                {
                    // m_sumNum slices in all. A bar with value v is matched by a run of v of these
                    // slices.
                    m_circleMesh = new CircleMesh();
                    m_drawSector = Instantiate(m_drawSectorPrefab);
                    // Level 1 splits the pie into m_sumNum equal unit slices of 360/m_sumNum
                    // degrees each. The name holds the slice's negative start angle. Example: with
                    // a sum of 20, each slice is 18°.
                    m_drawSector.name = (-(360f / m_sumNum) * i).ToString();
                    // Every pie mesh here uses the same transparent unlit shader, a render queue
                    // of 1000001 and the _MainColor property for its colour.
                    m_drawSector.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawSector.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawSector.GetComponent<Renderer>().sortingOrder = 4;
                    // Slices are placed so that index 0 starts at the top and the indices run
                    // clockwise. A hover on index i lights slices 0..i, which is the share i+1 out
                    // of m_sumNum.
                    m_drawSector.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.35f, 50, 0f, 360f / m_sumNum, 90f - (i - m_sumNum + 1) * (360f / m_sumNum));
                    m_drawSector.transform.position = m_circle.transform.position;
                    // A mesh collider and OnMouseAction are added to each unit slice at runtime.
                    // MouseActions matches the slices as senders.
                    m_drawSector.AddComponent<MeshCollider>();
                    m_drawSector.AddComponent<OnMouseAction>();
                    // The unit slices start fully transparent. They only show when hovered, so the
                    // pie looks empty until the pupil points at it.
                    m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                    m_drawSector.transform.SetParent(m_sectorParent.transform);
                    m_sectorList.Add(m_drawSector);
                }

                //Create sector HideLines
                for (int i = 0; i < m_randomPart[m_currentTest]; ++i)
                {
                    // One copy of the circle prefab per part, each a child of SectorParent.
                    // ShowExpressionAndCompare shows copy m_index-1 after a correct part and
                    // copies Radius0 and Radius1 into it.
                    m_radius = Instantiate(m_circlePrefab);
                    m_radius.name = "HideLine";
                    m_radius.transform.position = m_circle.transform.position;
					m_radius.SetActive(false);
                    m_radius.transform.SetParent(m_sectorParent.transform);
                    m_hideLineList.Add(m_radius);
					for (int j = 0; j < m_radius.transform.childCount; ++j)
					{
                    	m_radius.transform.GetChild(j).gameObject.SetActive(true);
					}
                }
			}
            else if (m_currentLevel == 2)
            {
                // The level 2 chart goes on the right, where the pupil builds the columns.
                m_coordinate.transform.position = new Vector3(3f, 1f, 0f);

                // Sure starts the check once all four columns are set.
                m_sure = Instantiate(m_surePrefab);
                m_sure.name = "Sure";

                float m_tempAngel = 0f;

                m_sectorParent = new GameObject("SectorParent");
                //Create sector
                for (int i = 0; i < m_randomPart[m_currentTest]; ++i)
                {
                    // m_tempAngel is the running end angle of the slices so far. Each sector is
                    // drawn from 90 - end, clockwise from the top. Example: for values 2,3,4,1
                    // (sum 10), the first slice spans 72° and starts at 18°.
                    m_tempAngel += 360f * m_randomChoice[m_currentTest][i] / m_sumNum;

                    m_circleMesh = new CircleMesh();
                    m_drawSector = Instantiate(m_drawSectorPrefab);
                    m_drawSector.name = "Sector";
                    m_drawSector.transform.position = m_circle.transform.position;
                    m_drawSector.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawSector.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawSector.GetComponent<Renderer>().sortingOrder = 12;
                    m_drawSector.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.35f, 50, 0f, 360f * m_randomChoice[m_currentTest][i] / m_sumNum, 90f - m_tempAngel);
                    // The level 2 sectors get their collider and OnMouseAction disabled when they
                    // are added, and nothing in level 2 turns them on.
                    m_drawSector.AddComponent<MeshCollider>().enabled = false;
                    m_drawSector.AddComponent<OnMouseAction>().enabled = false;
                    m_drawSector.transform.SetParent(m_sectorParent.transform);
                    m_sectorList.Add(m_drawSector);

                    if (i == 0)
                        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(104, 210, 230, 255));
                    else if (i == 1)
                        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 204, 165, 255));
                    else if (i == 2)
                        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(250, 173, 188, 255));
                    else if (i == 3)
                        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(96, 146, 193, 255));

                    //Create sector BaseLines
                    for (int j = 0; j < 3; ++j)
                    {
                        m_radius = Instantiate(m_radiusPrefab);
                        m_radius.name = j.ToString();
                        m_radius.transform.position = m_circle.transform.position;
                        m_radius.GetComponent<SpriteRenderer>().sortingOrder = 13;
                        // Of the three radii, 0 is the slice's start edge and 2 is its end edge.
                        // Radius 1 bisects the slice. It stays hidden and is used only to place
                        // the picture and the percentage label in the middle of the slice.
                        if (j == 0)
                        {
                            // Worked example with values 2, 3, 4 and 1: part 0 ends at 72, so
                            // radius 0 sits at 90, radius 1 at 54 and radius 2 at 18.
                            m_radius.transform.eulerAngles = new Vector3(0f, 0f, 90f - m_tempAngel + 360f * m_randomChoice[m_currentTest][i] / m_sumNum);
                        }
                        else if (j == 1)
                        {
                            m_radius.transform.eulerAngles = new Vector3(0f, 0f, 90f - m_tempAngel + 360f * m_randomChoice[m_currentTest][i] / m_sumNum * 0.5f);
                            m_radius.SetActive(false);
                            m_radiusList.Add(m_radius);
                        }
                        else
                        {
                            m_radius.transform.eulerAngles = new Vector3(0f, 0f, 90f - m_tempAngel);
                        }

                        // The radii are children of their sector, so they slide out with it during
                        // the check.
                        m_radius.transform.SetParent(m_drawSector.transform);
                    }

                    //Create sector OutLine
                    m_circleMesh = new CircleMesh();
                    m_outLine = Instantiate(m_drawSectorPrefab);
                    m_outLine.name = "OutLine";
                    m_outLine.transform.position = m_circle.transform.position;
                    m_outLine.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_outLine.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_outLine.GetComponent<Renderer>().sortingOrder = 13;
                    // The outline is a thin ring from radius 2.35 to 2.38 that follows the same
                    // angles as the sector it belongs to.
                    m_outLine.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.38f, 50, 2.35f, 360f * m_randomChoice[m_currentTest][i] / m_sumNum, 90f - m_tempAngel);
                    // The outline is a child of its sector and moves with it.
                    m_outLine.transform.SetParent(m_drawSector.transform);
                    m_outLine.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(93, 57, 11, 255));
                }

                //Create Object
                m_object = Instantiate(m_objectPrefab);
                // The object prefab holds pictures named 0 to 3 and labels Num/0 to Num/3, one of
                // each per part.
                m_object.name = "Object";
                // m_radiusList has one bisector per sector, four in this level, so i runs over the
                // parts.
                for (int i = 0; i < m_radiusList.Count; ++i)
                {
                    m_object.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 13;
                    m_object.transform.Find("Num/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 13;
                    // Each bisector carries a Point child for the picture and a Point0 child for
                    // the label.
                    m_object.transform.Find(i.ToString()).position = m_radiusList[i].transform.Find("Point").position;
                    m_object.transform.Find("Num/" + i.ToString()).position = m_radiusList[i].transform.Find("Point0").position;

                    m_object.transform.Find("Num/" + i.ToString()).localScale = new Vector3(0.7f, 0.7f, 1f);

                    // Shows two decimals only when share*100000 is not a multiple of 1000, i.e.
                    // when the percentage is not a whole number. Example: 2/10 gives 20000, so
                    // "20%". 1/7 gives "14.29%".
                    if (m_randomChoice[m_currentTest][i] * 1f / m_sumNum * 100000f % 1000 != 0)
                    {
                        m_object.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().text = (m_randomChoice[m_currentTest][i] * 1f / m_sumNum * 100f).ToString("F2") + "%";
                    }
                    else
                    {
                        m_object.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().text = (m_randomChoice[m_currentTest][i] * 1f / m_sumNum * 100f).ToString() + "%";
                    }

                    m_numList.Add(m_object.transform.Find("Num/" + i.ToString()).gameObject);

                    // The picture and the label are reparented to their sector, so both move with
                    // it when the sector slides out during checking.
                    m_object.transform.Find(i.ToString()).SetParent(m_sectorList[i].transform);
                    m_object.transform.Find("Num/" + i.ToString()).SetParent(m_sectorList[i].transform);
                }

                //Create ShowSumNum
                m_showSumNum = Instantiate(m_objectPrefab.transform.Find("Num/0").gameObject);
                // The total label is a copy of the prefab's Num/0 label, so it has the same font
                // and style. It shows m_sumNum after a fixed caption. Example: values 2, 3, 4 and
                // 1 show 10.
                m_showSumNum.name = "ShowSumNum";
                m_showSumNum.GetComponent<SetSortingOrder>().sortingOrder = 11;
                m_showSumNum.GetComponent<TextMesh>().text = "总数为" + m_sumNum.ToString();
                m_showSumNum.transform.position = new Vector3(-4.5f, -2f, 0f);

                // Expression groups 0 to 3, shown one per part by ShowExpressionsAndCompare.
                m_expressions = Instantiate(m_expressionsPrefab);
                m_expressions.name = "Expressions";
            }
        }
        else if (m_currentLevel == 3)
        {
            // Level 3 keeps the left panel's background but shows no choices.
            m_left.transform.Find("Choice").gameObject.SetActive(false);
            m_left.transform.Find("Bg").localScale = new Vector3(5f, 13f, 1f);
            m_left.transform.Find("Bg").position = new Vector3(-4.5f, 0.03f, 0f);

            //Diagram
            m_coordinate = Instantiate(m_coordinatePrefab);
            // The left chart shows the test's bars with month labels instead of Shape bars.
            m_coordinate.name = "Coordinate";
            m_coordinate.transform.position = new Vector3(-4.5f, 1f, 0f);
            m_coordinate.transform.Find("Shape").gameObject.SetActive(false);
            m_coordinate.transform.Find("Month").gameObject.SetActive(true);
            m_coordinate.transform.Find("Bottom/Num").GetComponent<TextMesh>().text = "月份";

            //Create diagram square
            for (int i = 0; i < 4; ++i)
            {
                // The same bar fill as level 1: squares 0 to value-1 are drawn, and the label goes
                // on the top square.
                for (int j = 0; j < m_randomChoice[m_currentTest][i]; ++j)
                {
                    m_coordinate.transform.Find("Square/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = true;
                    if (j == m_randomChoice[m_currentTest][i] - 1)
                    {
                        m_coordinate.transform.Find("Square/" + i.ToString() + "/" + j.ToString() + "/Num").gameObject.SetActive(true);
                    }
                }
            }

            // The right chart starts empty. The pupil clicks one dot in each column, and
            // CreateLine then compares those dots with the rows of the left chart.
            m_coordinate0 = Instantiate(m_coordinatePrefab);
            m_coordinate0.name = "Coordinate0";
            m_coordinate0.transform.position = new Vector3(3f, 1f, 0f);
            m_coordinate0.transform.Find("Shape").gameObject.SetActive(false);
            m_coordinate0.transform.Find("Month").gameObject.SetActive(true);
            m_coordinate0.transform.Find("Month").localPosition = new Vector3(0.27f, 0.35f, 0f);
            m_coordinate0.transform.Find("Bottom/Num").GetComponent<TextMesh>().text = "月份";

            m_sure = Instantiate(m_surePrefab);
            m_sure.name = "Sure";
        }

        // The level 0 pie is built after the left panel, from the percentage shares.
        if (m_currentLevel == 0)
        {
            float m_tempAngel = 0f;

            m_sectorParent = new GameObject("SectorParent");
            //Create sector
            for (int i = 0; i < m_randomAngel[m_currentTest].Count; ++i)
            {
                // Level 0 shares are percentages, so share*0.01*360 gives degrees. Example: 25
                // maps to 90°.
                m_tempAngel += m_randomAngel[m_currentTest][i] * 0.01f * 360f;

                m_circleMesh = new CircleMesh();
                m_drawSector = Instantiate(m_drawSectorPrefab);
                m_drawSector.name = "Sector";
                m_drawSector.transform.position = m_circle.transform.position;
                m_drawSector.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				m_drawSector.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                // Level 0 sectors sort at 4 and, as in level 2, are added with input disabled.
                m_drawSector.GetComponent<Renderer>().sortingOrder = 4;
                m_drawSector.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.35f, 50, 0f, m_randomAngel[m_currentTest][i] * 0.01f * 360f, 90f - m_tempAngel);
                m_drawSector.AddComponent<MeshCollider>().enabled = false;
                m_drawSector.AddComponent<OnMouseAction>().enabled = false;
                m_drawSector.transform.SetParent(m_sectorParent.transform);

                // Only parts 0 to 2 get a colour here. Part 3, the hidden share, keeps the colour
                // of the prefab's material.
                if (i == 0)
                    m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 204, 165, 255));
                else if (i == 1)
                    m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(96, 146, 193, 255));
                else if (i == 2)
                    m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(250, 173, 188, 255));

                //Create sector BaseLines
                for (int j = 0; j < 3; ++j)
                {
                    // The same three radii as in level 2. Radius 1 goes into m_radiusList to place
                    // the picture and the label.
                    m_radius = Instantiate(m_radiusPrefab);
                    m_radius.name = j.ToString();
                    m_radius.transform.position = m_circle.transform.position;
                    if (j == 0)
                    {
                        m_radius.transform.eulerAngles = new Vector3(0f, 0f, 90f - m_tempAngel + m_randomAngel[m_currentTest][i] * 0.01f * 360f);
                    }
                    else if (j == 1)
                    {
                        m_radius.transform.eulerAngles = new Vector3(0f, 0f, 90f - m_tempAngel + m_randomAngel[m_currentTest][i] * 0.01f * 360f * 0.5f);
                        m_radius.SetActive(false);
                        m_radiusList.Add(m_radius);
                    }
                    else
                    {
                        m_radius.transform.eulerAngles = new Vector3(0f, 0f, 90f - m_tempAngel);
                    }

                    m_radius.transform.SetParent(m_drawSector.transform);
                }
            }

            //Create Object
            m_object = Instantiate(m_objectPrefab);
            m_object.name = "Object";
            // Puts the picture at Point and the label at Point0 of each bisector.
            for (int i = 0; i < m_radiusList.Count; ++i)
            {
                m_object.transform.Find(i.ToString()).position = m_radiusList[i].transform.Find("Point").position;
                m_object.transform.Find("Num/" + i.ToString()).position = m_radiusList[i].transform.Find("Point0").position;

                // The last slice is the one the pupil must find. It gets "?" and its own highlight
                // colour.
                if (i == m_radiusList.Count - 1)
                {
                    m_object.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().text = "?";
                    m_object.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<TextMesh>().text = "?";
                    m_object.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Color(104f / 255f, 210f / 255f, 230f / 255f, 1f);
                }
                else
                {
                    // Both the label and its Blue copy carry the share. CalaCorrectAnswer moves
                    // the Blue copies into the equation.
                    m_object.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().text = m_randomAngel[m_currentTest][i].ToString() + "%";
                    m_object.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<TextMesh>().text = m_randomAngel[m_currentTest][i].ToString() + "%";
                }
            }
        }
    }

    /// <summary>
    /// Mouses the actions.
    /// Functions for testing mouse events
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
		// All input, including the common buttons handled by the base class, is dropped while an
		// answer is animating.
		if (m_duringAnimation)
		{
			return;
		}

		//当在动画过程中按返回键禁止点击屏幕上的按钮
		if (m_controlRedo)
		{
			// While a check is running, the return, info and gold buttons are ignored, so the
			// scene cannot be left halfway through an animation.
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

        // The base class handles the common buttons before the level logic runs. When it sets
        // p_blocked, the level logic is skipped.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo only works on "down" and only while no answer is being checked.
        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }

        //Test all tests
        if (m_currentLevel == 0)
        {
            // Level 0 has one answer per test. Hover shows the Enter highlight, and a commit shows
            // Down and hides the other buttons.
            for (int i = 0; i < m_choiceList.Count; ++i)
            {
                // On a tablet there is no hover. A "down" only highlights the option and stores it
                // in m_iosObj. The answer is accepted on "up" while m_iosObj is still set, and an
                // "exit" in between clears it.
                if(sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
                if (sender == m_choiceList[i] && eventString == "exit")
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);

                    if (ResourceManager.Instance.isTablet)
                    {
                        if (sender == m_iosObj)
                            m_iosObj = null;
                    }
                }
                //If it is IOS
                if (sender == m_choiceList [i] && eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                //If it is PC
                if (sender == m_choiceList[i] && (eventString == "down" && !ResourceManager.Instance.isTablet 
                    || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)))
                {
                    // m_duringAnimation blocks all further input until the check coroutine ends or
                    // a new test is built.
                    m_duringAnimation = true;

					m_controlRedo = true;

                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                    m_choiceList[i].transform.Find("Down").gameObject.SetActive(true);
                    // The other buttons are hidden, so only the chosen answer stays on screen.
                    for (int j = 0; j < m_choiceList.Count; ++j)
                    {
                        if (j != i)
                        {
                            m_choiceList[j].SetActive(false);
                        }
                    }
                    // The chosen index is passed on, and CompareChoiceAndAnswer uses it to find
                    // the label to move and compare.
                    StartCoroutine(CalaCorrectAnswer(i));
                }
            }
        }
        else if (m_currentLevel == 1)
        {
            // Level 1 pie slices: hover or touch previews the run from index 0 to i, and a commit
            // picks that run.
            for (int i = 0; i < m_sectorList.Count; ++i)
            {
                if(sender == m_sectorList[i] && eventString == "enter")
                {
                    // On a tablet, a previously touched choice is still lit. It is cleared first
                    // so only one preview shows at a time.
                    if (m_iosClick)
                    {
                        for (int j = 0; j < m_sectorList.Count; ++j)
                        {
                            m_sectorList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                        }
                        m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, 90f);
                        Destroy(m_showNum);
                    }
                    // Lights slices 0 to i. Used slices are removed from the front and Radius0
                    // advances by the same count, so this run begins where the unanswered part
                    // begins.
                    for (int j = 0; j <= i; ++j)
                    {
                        m_sectorList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
                    }

                    // Radius0 marks where the unanswered part of the pie begins. An angle above 90
                    // is wrapped to a negative value so that subtracting whole slices keeps
                    // turning clockwise from it.
                    float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
                    if (m_tempAngel > 90f)
                    {
                        m_tempAngel -= 360f;
                    }
                    // Radius1 is put at the end of the hovered run of slices. Radius2 is halfway
                    // along it, where the percentage label goes.
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / m_sumNum) + m_tempAngel);
                    m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / (m_sumNum * 2)) + m_tempAngel);

                    //Create showNum
                    m_showNum = Instantiate(m_objectPrefab.transform.Find("Num/0").gameObject);
                    // Copied from the prefab's Num/0 label for its style.
                    m_showNum.name = "ShowNum";
                    // Formats (i+1)/m_sumNum as a percentage. It is rounded to hundredths, then
                    // shown with no decimals, one decimal or two, depending on trailing zeros.
                    // Example: 1/8 gives 1250 (12.5% shown). The judge in ShowExpressionAndCompare
                    // compares these strings character by character.
                    if (int.Parse(((float)(i + 1) / (float)m_sumNum * 10000f).ToString("F0")) % 100 == 0)
                    {
                        m_showNum.GetComponent<TextMesh>().text = ((float)(i + 1) / (float)m_sumNum * 100f).ToString() + "%";
                    }
                    else if (int.Parse(((float)(i + 1) / (float)m_sumNum * 10000f).ToString("F0")) % 10 == 0)
                    {
                        m_showNum.GetComponent<TextMesh>().text = ((float)(i + 1) / (float)m_sumNum * 100f).ToString("F1") + "%";
                    }
                    else
                    {
                        m_showNum.GetComponent<TextMesh>().text = ((float)(i + 1) / (float)m_sumNum * 100f).ToString("F2") + "%";
                    }
                    // The label starts 0.5 units left of Radius2's Point and grows to the right,
                    // since its anchor is middle left.
                    m_showNum.transform.position = m_circle.transform.Find("Radius2/Point").position - new Vector3(0.5f, 0f, 0f);
                    m_showNum.transform.SetParent(m_sectorParent.transform);
                    m_showNum.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;

                    //On a tablet, remember the hovered sector and show the confirm button on the top floor
                    if(ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton (true);
                        m_iosClick = sender;
                    }
                }
                // A desktop exit clears the slices it lit and turns Radius1 back to 90. On a
                // tablet the preview stays until the next touch or the confirm button.
                if(sender == m_sectorList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    for (int j = 0; j <= i; ++j)
                    {
                        m_sectorList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                    }
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, 90f);
                    Destroy(m_showNum);
                }
                // A tablet touch repeats the desktop hover preview and shows the top confirm
                // button.
                if (sender == m_sectorList[i] && eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    if (m_iosClick)
                    {
                        for (int j = 0; j < m_sectorList.Count; ++j)
                        {
                            m_sectorList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                        }
                        m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, 90f);
                        Destroy(m_showNum);
                    }
                    for (int j = 0; j <= i; ++j)
                    {
                        m_sectorList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
                    }

                    float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
                    if (m_tempAngel > 90f)
                    {
                        m_tempAngel -= 360f;
                    }
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / m_sumNum) + m_tempAngel);
                    m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / (m_sumNum * 2)) + m_tempAngel);

                    //Create showNum
                    m_showNum = Instantiate(m_objectPrefab.transform.Find("Num/0").gameObject);
                    m_showNum.name = "ShowNum";
                    if (int.Parse(((float)(i + 1) / (float)m_sumNum * 10000f).ToString("F0")) % 100 == 0)
                    {
                        m_showNum.GetComponent<TextMesh>().text = ((float)(i + 1) / (float)m_sumNum * 100f).ToString() + "%";
                    }
                    else if (int.Parse(((float)(i + 1) / (float)m_sumNum * 10000f).ToString("F0")) % 10 == 0)
                    {
                        m_showNum.GetComponent<TextMesh>().text = ((float)(i + 1) / (float)m_sumNum * 100f).ToString("F1") + "%";
                    }
                    else
                    {
                        m_showNum.GetComponent<TextMesh>().text = ((float)(i + 1) / (float)m_sumNum * 100f).ToString("F2") + "%";
                    }
                    m_showNum.transform.position = m_circle.transform.Find("Radius2/Point").position - new Vector3(0.5f, 0f, 0f);
                    m_showNum.transform.SetParent(m_sectorParent.transform);
                    m_showNum.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;

                    //On a tablet, remember the touched sector and show the confirm button on the top floor
                    if(ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton (true);
						m_iosClick = sender;
                    }
                }
              
                // On a tablet, a touch only previews. The choice is fixed by pressing the top
                // confirm button while m_iosClick still holds the touched sector.
                if(sender == m_sectorList[i] && eventString == "down" && !ResourceManager.Instance.isTablet
                    || (eventString == "down" && m_iosClick == m_sectorList[i] && sender == p_iOSConfirmButton))
                {
                    if (ResourceManager.Instance.isTablet)
                    {
                        //On a tablet, close the confirmation button on the top floor
                        //At the same time, the remembered sector becomes the current choice
                        ChangeiOSConfirmButton (false);
                        sender = m_iosClick;
                        m_iosClick = null;
                    }

                    m_duringAnimation = true;

					m_controlRedo = true;

                    // m_index counts how many parts have been answered. Level 1 ends after the
                    // fourth correct part, and level 2's confirm button needs all four.
                    m_index++;
                    m_choiceCircleList.Clear();
                    // The chosen run is slices 0..i of what is still in the list. ChangeCollider
                    // then removes them, so the next pick starts at index 0 again.
                    for (int j = 0; j <= i; ++j)
                    {
                        m_choiceCircleList.Add(m_sectorList[j]);
                    }
                    // ChangeCollider removes the picked run, locks the pie and opens the bars.
                    StartCoroutine(ChangeCollider(i));
                }
            }

            // Level 1 bars: hover fades a bar to alpha 0.8, and exit restores alpha 1. A commit
            // builds the expression and flies the bar into it.
            for (int i = 0; i < m_coordinate.transform.Find("Shape").childCount; ++i)
            {
                if (sender == m_coordinate.transform.Find("Shape").GetChild(i).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color
                    = new Vector4(m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.r,
                        m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.g, 
                        m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.b, 0.8f);
                }

                if (sender == m_coordinate.transform.Find("Shape").GetChild(i).gameObject && eventString == "exit")
                {
                    m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color
                    = new Vector4(m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.r,
                        m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.g, 
                        m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.b, 1f);

                    if (ResourceManager.Instance.isTablet)
                    {
                        if (sender == m_iosObj)
                            m_iosObj = null;
                    }
                }

                //If it is IOS
                if (sender == m_coordinate.transform.Find("Shape").GetChild(i).gameObject && eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color
                    = new Vector4(m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.r,
                        m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.g, 
                        m_coordinate.transform.Find("Shape").GetChild(i).GetComponent<SpriteRenderer>().color.b, 0.8f);
                    m_iosObj = sender;
                }

                //If it is PC
                if (sender == m_coordinate.transform.Find("Shape").GetChild(i).gameObject 
                    && (eventString == "down" && !ResourceManager.Instance.isTablet 
                    || eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj))
                {
                    m_duringAnimation = true;

					m_controlRedo = true;

                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                    // The expression is built fresh on each commit and parented to the left panel,
                    // so NewTest removes it with the panel. ShowExpressionAndCompare destroys it
                    // after a correct part.
                    m_expression = Instantiate(m_expressionPrefab);
                    m_expression.name = "Expression";
                    // Num1 to Num4 get the four bar values, so the expression shows the whole sum.
                    for (int j = 1; j < 5; ++j)
                    {
                        m_expression.transform.Find("Common/Num" + j.ToString()).GetComponent<TextMesh>().text
                        = m_randomChoice[m_currentTest][j - 1].ToString();
                    }
                    m_expression.transform.SetParent(m_left.transform);
                    // Kept hidden until the bar arrives.
                    m_expression.SetActive(false);

                    // The bar flies into the expression. When it arrives, ShowExpressionAndCompare
                    // runs with the bar itself as its argument.
                    iTween.MoveTo(sender, iTween.Hash("position", m_expression.transform.Find("Point").position, "speed", 5f, "EaseType", "linear", "oncomplete", "ShowExpressionAndCompare", "oncompletetarget", gameObject, "oncompleteparams", sender));
                }
            }
        }
        else if (m_currentLevel == 2)
        {
            // Level 2: the sender is tested by name against each column under Square and each of
            // its ten rows.
            for (int i = 0; i < m_coordinate.transform.Find("Square").childCount; ++i)
            {
                for (int j = 0; j < 10; ++j)
                {
                    // Squares are found by name: the parent is the column index and the square is
                    // the row 0..9. The sure and confirm buttons are excluded first, because they
                    // are not squares.
                    if(sender != m_sure && sender != p_iOSConfirmButton && sender.transform.parent.name == i.ToString() && sender.name == j.ToString() && eventString == "enter")
                    {
                        if (m_iosClick)
                        {   
                            for (int f = 0; f < 4; ++f)
                            {
                                // A column whose square "0" collider is still enabled has not been
                                // answered yet. Only those columns are cleared when a new tablet
                                // preview starts.
                                if(m_coordinate.transform.Find("Square").GetChild(f).Find("0").GetComponent<BoxCollider2D>().enabled)
                                {
                                    for (int h = 0; h < 10; ++h)
                                    {
                                        m_coordinate.transform.Find("Square").GetChild(f).Find(h.ToString()).GetComponent<SpriteRenderer>().enabled = false;
                                        m_coordinate.transform.Find("Square").GetChild(f).Find(h.ToString()).Find("Num").gameObject.SetActive(false);
                                    }
                                }
                            }
                        }

                        // Fills the column up to row j and labels the top square. Example: row 4
                        // draws squares 0 to 4, which is a height of 5.
                        for (int k = 0; k <= j; ++k)
                        {
                            m_coordinate.transform.Find("Square").GetChild(i).Find(k.ToString()).GetComponent<SpriteRenderer>().enabled = true;
                            if (k == j)
                            {
                                m_coordinate.transform.Find("Square").GetChild(i).Find(k.ToString()).Find("Num").gameObject.SetActive(true);
                            }
                        }

                        if (ResourceManager.Instance.isTablet)
                        {
                            //On a tablet, remember the square and show the confirm button on the top floor
                            ChangeiOSConfirmButton (true);
                            m_iosClick = sender;
                        }
                    }

                    // A desktop exit empties the column up to the row that was hovered.
                    if(sender != m_sure && !ResourceManager.Instance.isTablet && sender.transform.parent.name == i.ToString() && sender.name == j.ToString() && eventString == "exit")
                    {
                        for (int k = 0; k <= j; ++k)
                        {
                            m_coordinate.transform.Find("Square").GetChild(i).Find(k.ToString()).GetComponent<SpriteRenderer>().enabled = false;
                            m_coordinate.transform.Find("Square").GetChild(i).Find(k.ToString()).Find("Num").gameObject.SetActive(false);
                        }
                    }

                    // A tablet touch previews in the same way as hover and shows the top confirm
                    // button.
                    if (sender != m_sure && ResourceManager.Instance.isTablet 
                        && sender != p_iOSConfirmButton && sender.transform.parent.name == i.ToString() && sender.name == j.ToString() && eventString == "down")
                    {
                        if (m_iosClick)
                        {   
                            for (int f = 0; f < 4; ++f)
                            {
                                if(m_coordinate.transform.Find("Square").GetChild(f).Find("0").GetComponent<BoxCollider2D>().enabled)
                                {
                                    for (int h = 0; h < 10; ++h)
                                    {
                                        m_coordinate.transform.Find("Square").GetChild(f).Find(h.ToString()).GetComponent<SpriteRenderer>().enabled = false;
                                        m_coordinate.transform.Find("Square").GetChild(f).Find(h.ToString()).Find("Num").gameObject.SetActive(false);
                                    }
                                }
                            }
                        }

                        for (int k = 0; k <= j; ++k)
                        {
                            m_coordinate.transform.Find("Square").GetChild(i).Find(k.ToString()).GetComponent<SpriteRenderer>().enabled = true;
                            if (k == j)
                            {
                                m_coordinate.transform.Find("Square").GetChild(i).Find(k.ToString()).Find("Num").gameObject.SetActive(true);
                            }
                        }

                        if (ResourceManager.Instance.isTablet)
                        {
                            //On a tablet, remember the square and show the confirm button on the top floor
                            ChangeiOSConfirmButton (true);
                            m_iosClick = sender;
                        }
                    }

                    // The tablet branch works on m_iosClick instead of the sender, because the
                    // sender is the confirm button.
                    if ((sender != m_sure && !ResourceManager.Instance.isTablet 
                        && sender.transform.parent.name == i.ToString() && sender.name == j.ToString() 
                        && eventString == "down")
                        || (sender != m_sure && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down"
                            && m_iosClick.transform.parent.name == i.ToString() && m_iosClick.name == j.ToString()))
                    {
                        if (ResourceManager.Instance.isTablet)
                        {
                            //在平板上，关闭掉顶层的确定按钮
                            //与此同时，必须记录下当前的点到的方格的物体进行固定，记录下当前的选择
                            ChangeiOSConfirmButton (false);
							sender = m_iosClick;
							m_iosClick = null;
                        }

                        // The same locks as the other commits. Sleep lifts them again.
                        m_duringAnimation = true;

						m_controlRedo = true;

                        // The top square is stored. Its name is its row, which the check uses to
                        // find its Num label.
                        m_index++;
                        m_squareList.Add(sender);
                        // Once answered, a column is locked so it can be set only once per test.
                        for (int k = 0; k < 10; ++k)
                        {
                            m_coordinate.transform.Find("Square").GetChild(i).Find(k.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                            m_coordinate.transform.Find("Square").GetChild(i).Find(k.ToString()).GetComponent<OnMouseAction>().enabled = false;
                        }

                        // Nothing is checked yet. Sleep only lifts the locks, so the next column
                        // can be set.
                        StartCoroutine(Sleep());
                    }
                }
            }
            // Sure shows its Enter highlight on hover or touch, and it starts the check only once
            // m_index is 4.
            if (sender == m_sure)
            {
                if(eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(true);
                }
                // On a tablet, releasing "sure" before all four columns are set only removes its
                // highlight.
                if(eventString == "exit" || (ResourceManager.Instance.isTablet && eventString == "up" && m_index < 4))
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(false);

                    if (ResourceManager.Instance.isTablet)
                    {
                        if (m_iosObj == sender)
                            m_iosObj = null;
                    }
                }
                //If it is IOS
                if (ResourceManager.Instance.isTablet && eventString == "down")
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                //If it is PC
                if ((eventString == "down" && m_index == 4 && !ResourceManager.Instance.isTablet 
                    || (ResourceManager.Instance.isTablet && eventString == "up" && m_index == 4)))
                {
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                    m_duringAnimation = true;

					m_controlRedo = true;

                    // Sure is hidden, so the check can start only once per build.
                    m_sure.SetActive(false);
                    StartCoroutine(ShowExpressionsAndCompare());
                }
            }
        }
        else if (m_currentLevel == 3)
        {
            // Level 3 senders are dots: a dot's parent is its row square and that row's parent is
            // the column, so parent.parent picks the column.
            for (int i = 0; i < m_coordinate0.transform.Find("Square").childCount; ++i)
            {
                if(sender != m_sure && sender.transform.parent.parent == m_coordinate0.transform.Find("Square").GetChild(i) && eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    // Hovering shows the dot of the hovered row in that column.
                    m_coordinate0.transform.Find("Square").GetChild(i).Find(sender.transform.parent.name + "/Point").GetComponent<SpriteRenderer>().enabled = true;
                }

                if(sender != m_sure && sender.transform.parent.parent == m_coordinate0.transform.Find("Square").GetChild(i) && eventString == "exit")
                {
                    m_coordinate0.transform.Find("Square").GetChild(i).Find(sender.transform.parent.name + "/Point").GetComponent<SpriteRenderer>().enabled = false;

                    if (ResourceManager.Instance.isTablet)
                    {
                        if (sender == m_iosObj)
                            m_iosObj = null;
                    }
                }

                //If it is IOS
                if (sender != m_sure && sender.transform.parent.parent == m_coordinate0.transform.Find("Square").GetChild(i) && eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    m_coordinate0.transform.Find("Square").GetChild(i).Find(sender.transform.parent.name + "/Point").GetComponent<SpriteRenderer>().enabled = true;
                    m_iosObj = sender;
                }

                //If it is PC
                if (sender != m_sure && sender.transform.parent.parent == m_coordinate0.transform.Find("Square").GetChild(i) 
                    && (eventString == "down" && !ResourceManager.Instance.isTablet 
                    || eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj))
                {
					m_duringAnimation = true;

					m_controlRedo = true;

                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                    m_index++;
                    // The clicked dot is stored rather than its square, and CreateLine draws the
                    // pupil's line through these dots.
                    m_squareList.Add(sender);
                    // The expected dot is the square at row value-1 in the same column of the left
                    // chart. The same row in the right chart is where the pupil's dot must end up.
                    m_pointList.Add(m_coordinate.transform.Find("Square").GetChild(i).Find(((m_randomChoice[m_currentTest][i] - 1).ToString() + "/Point")).gameObject);
                    m_point0List.Add(m_coordinate0.transform.Find("Square").GetChild(i).Find(((m_randomChoice[m_currentTest][i] - 1).ToString() + "/Point")).gameObject);
                    // Disabling the dots' colliders locks the column after one pick.
                    for (int j = 0; j < 10; ++j)
                    {
                        m_coordinate0.transform.Find("Square").GetChild(i).Find(j.ToString() + "/Point").GetComponent<CircleCollider2D>().enabled = false;
                        m_coordinate0.transform.Find("Square").GetChild(i).Find(j.ToString() + "/Point").GetComponent<OnMouseAction>().enabled = false;
                    }

                    StartCoroutine(Sleep());
                }
            }

            // The same sure handling as level 2, except that the tablet release also needs
            // m_iosObj, the touch that began on sure.
            if (sender == m_sure)
            {
                if(eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(true);
                }
                if(eventString == "exit" || (ResourceManager.Instance.isTablet && eventString == "up" && m_index < 4))
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(false);

                    if (ResourceManager.Instance.isTablet)
                    {
                        if (sender == m_iosObj)
                            m_iosObj = null;
                    }
                }
                //If it is IOS
                if (ResourceManager.Instance.isTablet && eventString == "down")
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                //If it is PC
                if ((eventString == "down" && m_index == 4 && !ResourceManager.Instance.isTablet 
                    || (ResourceManager.Instance.isTablet && eventString == "up" && m_index == 4 && m_iosObj)))
                {
                    m_duringAnimation = true;

					m_controlRedo = true;

                    m_sure.SetActive(false);
                    if (ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                    // CreateLine draws both lines, compares the dots and calls Finish.
                    StartCoroutine(CreateLine());
                }
            }
        }
    }

    /// <summary>
    /// Sleep for some time so someone doesn't click to quickly.
    /// </summary>
    private IEnumerator Sleep()
    {
		// The short wait stops one tap from being counted twice. It also lets the pupil go on
		// afterwards.
		yield return new WaitForSeconds(0.01f);
		m_duringAnimation = false;
		m_controlRedo = false;
    }


    /// <summary>
    /// When the player fails the test, he can redo the test
    /// </summary>
    private void RedoCurrentTest()
    {
        // The test index is left as it is, so the rebuilt test has the same numbers.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    protected override void NewTest()
    {
        // The old objects are destroyed before the UI is rebuilt from the same m_currentTest data.
        // m_index is reset only after the rebuild.
        Destroy(m_bgForMenu);
        // Each top-level object is destroyed. Their children, such as the sectors under
        // SectorParent and the expression under Left, go with them.
        Destroy(m_parent);
        Destroy(m_sectorParent);
        Destroy(m_left);
        Destroy(m_answer);
        Destroy(m_object);
        Destroy(m_circle);
        Destroy(m_sure);
        Destroy(m_showSumNum);
        Destroy(m_expressions);
        Destroy(m_coordinate);
        Destroy(m_coordinate0);

		for (int i = 0; i < m_hideLineList.Count; ++i)
		{
            Destroy(m_hideLineList[i]);
		}

		// The lists are cleared before the rebuild so that BuildSectionUI's Add calls start at
		// index 0. Stale entries would shift every lookup by index.
		m_hideLineList.Clear();
        m_choiceList.Clear();
        m_radiusList.Clear();
        m_sectorList.Clear();
        m_shapeList.Clear();
        m_choiceCircleList.Clear();
        m_numList.Clear();
        m_squareList.Clear();
        m_point0List.Clear();
        m_pointList.Clear();
        m_lineList.Clear();
        m_line0List.Clear();

        // BuildSectionUI reads m_currentTest, so after a correct answer this builds the next test,
        // and after a redo the same one.
        BuildSectionUI();

		// The locks are lifted only once the new UI exists.
		m_duringAnimation = false;

		m_controlRedo = false;

        m_index = 0;
    }

    /// <summary>
    /// Forwards to the base class. Finish calls this on a wrong answer.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Incremented first, so the fraction counts the test just passed.
            ++m_currentTest;
            // Example: after 3 of 7 correct tests, the status bar shows about 0.43.
            float percentCompleted = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentCompleted);
        }
        else
        {
            // On failure m_currentTest stays the same.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second, then hands over to OnTestFinished.
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    //Create line
    private IEnumerator CreateLine()
    {
        float m_distance = 0f;
        // Width of the line prefab in world units. Each segment's X scale is its length divided by
        // this width.
        float m_lineLength = m_linePrefab.GetComponent<Renderer>().bounds.size.x;
        float m_angle = 0f;
        float m_x = 0f, m_y = 0f;
        bool m_flag = true;

        List<GameObject> m_sortList = new List<GameObject>();
        List<GameObject> m_sortList0 = new List<GameObject>();
        List<GameObject> m_sortList1 = new List<GameObject>();

        // The pupil's dots are raised to sorting order 13.
        for (int i = 0; i < m_squareList.Count; ++i)
        {
            m_sortList.Add(m_squareList[i]);

            m_squareList[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
        }
        for (int i = 0; i < m_pointList.Count; ++i)
        {
            m_sortList1.Add(m_pointList[i]);
        }
        for (int i = 0; i < m_point0List.Count; ++i)
        {
            m_sortList0.Add(m_point0List[i]);
        }

        m_squareList.Clear();
        // Pupils may set the columns in any order. This puts the list back in column order, with
        // index k holding the item whose column is named k. It relies on each name 0..Count-1
        // being present exactly once.
        while (m_squareList.Count != m_sortList.Count)
        {
            for (int i = 0; i < m_sortList.Count; ++i)
            {
                // For dots, the parent is the row and parent.parent is the column, so the column
                // name is read two levels up.
                if (m_sortList[i].transform.parent.parent.name == m_squareList.Count.ToString())
                {
                    m_squareList.Add(m_sortList[i]);
                }
            }
        }

        m_sortList.Clear();

        m_pointList.Clear();
        while (m_pointList.Count != m_sortList1.Count)
        {
            for (int i = 0; i < m_sortList1.Count; ++i)
            {
                if (m_sortList1[i].transform.parent.parent.name == m_pointList.Count.ToString())
                {
                    m_pointList.Add(m_sortList1[i]);
                }
            }
        }

        m_sortList1.Clear();

        m_point0List.Clear();
        while (m_point0List.Count != m_sortList0.Count)
        {
            for (int i = 0; i < m_sortList0.Count; ++i)
            {
                if (m_sortList0[i].transform.parent.parent.name == m_point0List.Count.ToString())
                {
                    m_point0List.Add(m_sortList0[i]);
                }
            }
        }

        m_sortList0.Clear();

        // The pupil's line has one segment from each dot to the next column's dot, so four columns
        // give three segments, left in the prefab's colour.
        for (int i = 0; i < m_squareList.Count - 1; ++i)
        {
            m_x = m_squareList[i + 1].transform.position.x - m_squareList[i].transform.position.x;
            m_y = m_squareList[i + 1].transform.position.y - m_squareList[i].transform.position.y;
            // Columns go from left to right, so dx is positive and Atan(dy/dx) gives the segment's
            // angle directly.
            m_angle = Mathf.Atan(m_y / m_x) * Mathf.Rad2Deg;
            m_distance = Vector3.Distance(m_squareList[i].transform.position, m_squareList[i + 1].transform.position);
            m_line = Instantiate(m_linePrefab);
            m_line.name = "Line" + i.ToString();
            m_line.SetActive(true);
            m_line.transform.position = m_squareList[i].transform.position;
            m_line.transform.eulerAngles = new Vector3(0f, 0f, m_angle);
            // The segment starts at the left point and is stretched by distance over the prefab
            // width. Example: for a 2-unit gap with a 0.5-unit prefab, the X scale is 4.
            m_line.transform.localScale = new Vector3(m_distance / m_lineLength, 1f, 1f);
            m_line.transform.SetParent(m_coordinate0.transform);
            m_line0List.Add(m_line);
        }

        yield return new WaitForSeconds(0.5f);

        // The reference line, in yellow, runs through the expected dots of the left chart.
        for (int i = 0; i < m_pointList.Count - 1; ++i)
        {
            m_x = m_pointList[i + 1].transform.position.x - m_pointList[i].transform.position.x;
            m_y = m_pointList[i + 1].transform.position.y - m_pointList[i].transform.position.y;
            m_angle = Mathf.Atan(m_y / m_x) * Mathf.Rad2Deg;
            m_distance = Vector3.Distance(m_pointList[i].transform.position, m_pointList[i + 1].transform.position);
            m_line = Instantiate(m_linePrefab);
            m_line.name = "Line" + i.ToString();
            m_line.SetActive(true);
            m_line.GetComponent<SpriteRenderer>().color = Color.yellow;
            m_line.transform.position = m_pointList[i].transform.position;
            m_line.transform.eulerAngles = new Vector3(0f, 0f, m_angle);
            m_line.transform.localScale = new Vector3(m_distance / m_lineLength, 1f, 1f);
            m_line.transform.SetParent(m_coordinate0.transform);
            m_lineList.Add(m_line);
        }

        yield return new WaitForSeconds(0.5f);

        //Change line and ans
        for (int i = 0; i < m_lineList.Count; ++i)
        {
            // The correct yellow segments slide over onto the pupil's chart. A match then shows as
            // coinciding lines.
            iTween.MoveTo(m_lineList[i], iTween.Hash("position", m_point0List[i].transform.position, "time", 1f, "EaseType", "linear"));
        }

        // Waits slightly longer than the 1-second tween, so the yellow lines have landed before
        // the check.
        yield return new WaitForSeconds(1.05f);

        //Change coordinate
        for (int i = 0; i < m_point0List.Count; ++i)
        {
            // The answer is right only if every pupil dot sits exactly where the expected dot of
            // the same column is.
            if (m_point0List[i].transform.position != m_squareList[i].transform.position)
            {
                m_flag = false;
                break;
            }
        }
        // On success the lines stay as drawn, and Finish advances the test.
        if (m_flag)
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            //Error result
            for (int i = 0; i < m_line0List.Count; ++i)
            {
                // A wrong answer makes the pupil's line flash red, blue and red, and then the
                // right chart sinks to y -2.2.
                m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.3f);

            for (int i = 0; i < m_line0List.Count; ++i)
            {
                m_line0List[i].GetComponent<SpriteRenderer>().color = Color.blue;
            }
            yield return new WaitForSeconds(0.3f);

            for (int i = 0; i < m_line0List.Count; ++i)
            {
                m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.3f);

            iTween.MoveTo(m_coordinate0, iTween.Hash("y", -2.2f, "time", 1f, "EaseType", "linear"));
            yield return new WaitForSeconds(1f);

            m_currentTestIsCorrect = false;
            // The beacons mark where the failure feedback points.
            p_beaconMiddle.transform.position = new Vector3(0.5f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-4.5f, 0f, 0f);
            Finish();
        }
    }

    //Compare result to ans
    private IEnumerator ShowExpressionsAndCompare()
    {
        // Each sector's slide-out target, taken before any sector moves.
        Vector3[] m_pos = new Vector3[m_sectorList.Count];
        // m_tempNum records the first wrong column, and the loop stops there.
        bool m_flag = true;
        int m_tempNum = 0;
        List<GameObject> m_sortList = new List<GameObject>();

        //Tweening with text and sectors
        for (int i = 0; i < m_sectorList.Count; ++i)
        {
            // Point1 on each bisector is where its sector slides out to while it is being checked.
            m_pos[i] = m_radiusList[i].transform.Find("Point1").position;
        }

        for (int i = 0; i < m_squareList.Count; ++i)
        {
            m_sortList.Add(m_squareList[i]);
        }

        m_squareList.Clear();
        // Sorts the chosen squares back into column order, the same way CreateLine does.
        while (m_squareList.Count != m_sortList.Count)
        {
            for (int i = 0; i < m_sortList.Count; ++i)
            {
                // For squares the parent is the column, one level up, unlike the dots of level 3.
                if (m_sortList[i].transform.parent.name == m_squareList.Count.ToString())
                {
                    m_squareList.Add(m_sortList[i]);
                }
            }
        }

        m_sortList.Clear();


        // For each part, the sector slides out and its expression shows the sum, the share and the
        // value. Then the copy of the value, Answer0, flies to the label on the pupil's top
        // square.
        for (int i = 0; i < m_sectorList.Count; ++i)
        {
            iTween.MoveTo(m_sectorList[i], iTween.Hash("position", m_pos[i], "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            //Show expression text and change right or wrong
            m_expressions.transform.Find(i.ToString()).gameObject.SetActive(true);
            m_expressions.transform.Find(i.ToString() + "/Sum").GetComponent<TextMesh>().text = m_sumNum.ToString();
            // Num0 repeats the part's percentage label. Answer and Answer0 both show the bar
            // value, but only Answer0 moves.
            m_expressions.transform.Find(i.ToString() + "/Num0").GetComponent<TextMesh>().text = m_numList[i].GetComponent<TextMesh>().text;
            m_expressions.transform.Find(i.ToString() + "/Answer").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString();
            m_expressions.transform.Find(i.ToString() + "/Answer0").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString();

            yield return new WaitForSeconds(0.3f);

            //Tween with sure square
            iTween.MoveTo(m_expressions.transform.Find(i.ToString() + "/Answer0").gameObject, iTween.Hash("position", m_coordinate.transform.Find("Square").GetChild(i).Find(m_squareList[i].name + "/Num").position - new Vector3(0.5f, 0f, 0f), "time", 1f, "EaseType", "linear"));
            // Together with the move above, Answer0 stops 0.5 units left of the top square's Num
            // label at that label's world scale. It snaps onto the label only when correct.
            iTween.ScaleTo(m_expressions.transform.Find(i.ToString() + "/Answer0").gameObject, iTween.Hash("scale", m_coordinate.transform.Find("Square").GetChild(i).Find(m_squareList[i].name + "/Num").lossyScale, "time", 1f, "EaseType", "linear"));

            // After the flight, the column counts as right when the top square's Num label has the
            // same text as the bar value. Example: a value of 4 needs a square whose label reads
            // 4.
            yield return new WaitForSeconds(1.05f);

            //Judge
            if (m_expressions.transform.Find(i.ToString() + "/Answer0").GetComponent<TextMesh>().text
                == m_coordinate.transform.Find("Square").GetChild(i).Find(m_squareList[i].name + "/Num").GetComponent<TextMesh>().text)
            {
                //Correct result
                iTween.MoveTo(m_expressions.transform.Find(i.ToString() + "/Answer0").gameObject, iTween.Hash("position", m_coordinate.transform.Find("Square").GetChild(i).Find(m_squareList[i].name + "/Num").position, "time", 0.5f, "EaseType", "linear"));

                yield return new WaitForSeconds(0.55f);

                // A correct expression is dimmed to alpha 0.6 and left in place.
                iTween.ColorTo(m_expressions.transform.Find(i.ToString()).gameObject, iTween.Hash("a", 0.6f, "time", 0));
            }
            else
            {
                //Error result
                m_tempNum = i;
                m_flag = false;
                break;
            }
        }

        //结果动画
        if (m_flag)
        {
            // All correct: the sectors slide back to the pie's centre.
            for (int i = 0; i < m_sectorList.Count; ++i)
            {
                iTween.MoveTo(m_sectorList[i], iTween.Hash("position", m_circle.transform.position, "time", 0.5f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.5f);

            m_expressions.SetActive(false);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            // The wrong value turns red and drops to y -4.95. The beacon is then put 0.5 units
            // right of where it lands.
            m_expressions.transform.Find(m_tempNum.ToString() + "/Answer0").GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo(m_expressions.transform.Find(m_tempNum.ToString() + "/Answer0").gameObject, iTween.Hash("y", -4.95f, "time", 1f, "EaseType", "linear"));
            yield return new WaitForSeconds(1f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_expressions.transform.Find(m_tempNum.ToString() + "/Answer0").position.x + 0.5f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-4.5f, 0f, 0f);
            Finish();
        }
    }

    //Change choice result and ans
    private IEnumerator ShowExpressionAndCompare(GameObject m_sender)
    {
        // Shape children are named by column index. That index picks the bar value for the
        // expression.
        int temp = int.Parse(m_sender.name);

        //Show expression text
        m_expression.SetActive(true);
        // Num0 holds this bar's value, set over the sum shown in Num1 to Num4.
        m_expression.transform.Find("Common/Num0").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][temp].ToString();

        // The same whole-number test as on the pie labels: two decimals for a fractional
        // percentage, plain text otherwise.
        if (m_randomChoice[m_currentTest][temp] * 1f / m_sumNum * 100000f % 1000 != 0)
        {
            m_expression.transform.Find("Answer1").GetComponent<TextMesh>().text
            = (m_randomChoice[m_currentTest][temp] * 1f / m_sumNum * 100f).ToString("F2") + "%";
            // Answer0 shows the share as a decimal, with four places when the percentage has
            // decimals and two otherwise. Example: 3 of 8 gives 37.50% and 0.3750, and 2 of 10
            // gives 20% and 0.20.
            m_expression.transform.Find("Common/Answer0").GetComponent<TextMesh>().text
            = (m_randomChoice[m_currentTest][temp] * 1f / m_sumNum).ToString("F4");
        }
        else
        {
            m_expression.transform.Find("Answer1").GetComponent<TextMesh>().text = (m_randomChoice[m_currentTest][temp] * 1f / m_sumNum * 100f).ToString() + "%";
            m_expression.transform.Find("Common/Answer0").GetComponent<TextMesh>().text = (m_randomChoice[m_currentTest][temp] * 1f / m_sumNum).ToString("F2");
        }

        yield return new WaitForSeconds(0.3f);

        // The Common part fades out, leaving the percentage in Answer1 to carry the result.
        iTween.ColorTo(m_expression.transform.Find("Common").gameObject, iTween.Hash("a", 0, "time", 0.5f));

        yield return new WaitForSeconds(0.5f);

        // Sorting order 15 keeps the bar above the pie while it flies to Radius2's Point0 and
        // shrinks to 0.6. Meanwhile Answer1 heads to 1.8 units left of Radius2's Point, beside the
        // hover label.
        m_sender.GetComponent<SpriteRenderer>().sortingOrder = 15;
        iTween.MoveTo(m_sender, iTween.Hash("position", m_circle.transform.Find("Radius2/Point0").position, "time", 1.5f, "EaseType", "linear"));
        iTween.ScaleTo(m_sender, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 1.5f, "EaseType", "linear"));
        iTween.MoveTo(m_expression.transform.Find("Answer1").gameObject, iTween.Hash("position", m_circle.transform.Find("Radius2/Point").position - new Vector3(1.8f, 0f, 0f), "time", 1.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(1.55f);

        // The used bar stops taking input.
        m_sender.GetComponent<BoxCollider2D>().enabled = false;
        m_sender.GetComponent<OnMouseAction>().enabled = false;

        // The chosen slices take on the colour of the bar that was dropped on them.
        for (int i = 0; i < m_choiceCircleList.Count; ++i)
        {
            m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", m_sender.GetComponent<SpriteRenderer>().color);
        }

        m_sender.GetComponent<SpriteRenderer>().color = Color.white;

        //Remove the coordinate object
        for (int i = 0; i < m_shapeList.Count; ++i)
        {
            if (m_shapeList[i] == m_sender)
            {
                m_shapeList.Remove(m_shapeList[i]);
            }
        }

        //Judge
        // Compared as numbers: the pie's label drops a last zero (12.5%) that the bar's share keeps (12.50%).
        if (float.Parse(m_expression.transform.Find("Answer1").GetComponent<TextMesh>().text.TrimEnd('%')) == float.Parse(m_showNum.GetComponent<TextMesh>().text.TrimEnd('%')))
        {
            //Correct result
            iTween.MoveTo(m_expression.transform.Find("Answer1").gameObject, iTween.Hash("position", m_circle.transform.Find("Radius2/Point").position - new Vector3(0.5f, 0f, 0f), "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.55f);

            // While fewer than four parts are done, the current radii are copied to a hide line.
            // Radius0 then moves on by the number of slices just used.
            if (m_index < 4)
            {
                Destroy(m_expression);
                m_hideLineList[m_index - 1].gameObject.SetActive(true);
                m_hideLineList[m_index - 1].transform.Find("Radius2").gameObject.SetActive(false);
                m_hideLineList[m_index - 1].transform.Find("Radius3").gameObject.SetActive(false);
                m_hideLineList[m_index - 1].transform.Find("Radius0").localEulerAngles = m_circle.transform.Find("Radius0").localEulerAngles;
                m_hideLineList[m_index - 1].transform.Find("Radius1").localEulerAngles = m_circle.transform.Find("Radius1").localEulerAngles;

                // The locks are lifted here, because this part is done and the next run may be
                // picked.
                m_duringAnimation = false;

				m_controlRedo = false;

                // Radius0 turns clockwise by the run just used. Example: with a sum of 20, a run
                // of 3 turns it by 54 degrees.
                float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
                m_circle.transform.Find("Radius0").localEulerAngles
                = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sumNum) + m_tempAngel);

                // Radius1 and Radius2 restart from the new Radius0.
                m_circle.transform.Find("Radius1").localEulerAngles
                = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sumNum) + m_tempAngel);

                m_circle.transform.Find("Radius2").localEulerAngles
                = new Vector3(0f, 0f, -m_choiceCircleList.Count * (360f / m_sumNum) + m_tempAngel);

                // The remaining slices take input again, and the bars wait until the next run is
                // picked.
                for (int i = 0; i < m_sectorList.Count; ++i)
                {
                    m_sectorList[i].GetComponent<MeshCollider>().enabled = true;
                    m_sectorList[i].GetComponent<OnMouseAction>().enabled = true;
                }
                for (int i = 0; i < m_shapeList.Count; ++i)
                {
                    m_shapeList[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_shapeList[i].GetComponent<OnMouseAction>().enabled = false;
                }
            }
            else
            {
                // The fourth correct part finishes the test.
                m_currentTestIsCorrect = true;
                Finish();
            }
        }
        else
        {
            //Error result
            m_expression.transform.Find("Answer1").GetComponent<TextMesh>().color = Color.red;
            // Wrong share: Answer1 turns red and drops, and the beacon then follows its position.
            iTween.MoveTo(m_expression.transform.Find("Answer1").gameObject, iTween.Hash("y", -4.95f, "time", 1f, "EaseType", "linear"));
            yield return new WaitForSeconds(1f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position
            = new Vector3(m_expression.transform.Find("Answer1").position.x + 0.5f, 0f, 0f);
            p_beaconLeft.transform.position = new Vector3(-4.5f, 0f, 0f);
            Finish();
        }
    }

    /// <summary>
    /// Runs after a level 1 pick. It locks the pie, drops the picked slices from m_sectorList,
    /// opens the bars still unmatched, and lifts the input locks after 0.1 seconds. The removed
    /// slices stay drawn.
    /// </summary>
    protected IEnumerator ChangeCollider(int temp)
    {
        for (int i = 0; i < m_sectorList.Count; ++i)
        {
            m_sectorList[i].GetComponent<MeshCollider>().enabled = false;
            m_sectorList[i].GetComponent<OnMouseAction>().enabled = false;
        }

        // Always removes from the front, because the chosen slices are indices 0..temp.
        for (int i = 0; i <= temp; ++i)
        {
            m_sectorList.Remove(m_sectorList[0]);
        }

        // The bars become clickable only after a run of slices has been picked.
        for (int i = 0; i < m_shapeList.Count; ++i)
        {
            m_shapeList[i].GetComponent<BoxCollider2D>().enabled = true;
            m_shapeList[i].GetComponent<OnMouseAction>().enabled = true;
        }

        yield return new WaitForSeconds(0.1f);

        m_duringAnimation = false;

		m_controlRedo = false;
    }

    //Cala correct ans
    private IEnumerator CalaCorrectAnswer(int m_para)
    {
        // The Blue copy of the hidden "?" label appears and moves to (0, -3), where the equation
        // line starts.
        m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString() + "/Blue").gameObject.SetActive(true);
        iTween.MoveTo(m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString() + "/Blue").gameObject
            , iTween.Hash("x", 0, "y", -3f, "speed", 5f, "EaseType", "linear"));
        // Waits about as long as the tween takes at 5 units per second, plus a small margin.
        yield return new WaitForSeconds(Vector3.Distance(m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString() + "/Blue").position, new Vector3(0f, -3f, 0f)) / 5f + 0.05f);

        m_parent = new GameObject("Parent");

        // This builds "? = 1 - a - b - c =" along y = -3, with signs between the known shares.
        m_sign = Instantiate(m_signPrefab.transform.Find("Equal").gameObject);
        m_sign.name = "Equal";
        // The layout along y = -3 is: equals at 0.5, the 1 at 1 and a minus at 1.5. Then come the
        // known shares at 2.2, 3.5 and 4.8, minus signs at 2.85 and 4.15, a final equals at 5.5
        // and the answer at 6.3.
        m_sign.transform.position = new Vector3(0.5f, -3f, 0f);
        m_sign.transform.SetParent(m_parent.transform);

        m_sign = Instantiate(m_signPrefab.transform.Find("Equal").gameObject);
        m_sign.name = "One";
        m_sign.GetComponent<TextMesh>().text = "1";
        m_sign.transform.position = new Vector3(1f, -3f, 0f);
        m_sign.transform.SetParent(m_parent.transform);

        m_sign = Instantiate(m_signPrefab.transform.Find("Sub").gameObject);
        m_sign.name = "Sub";
        m_sign.transform.position = new Vector3(1.5f, -2.955f, 0f);
        m_sign.transform.SetParent(m_parent.transform);

        for (int i = 0; i < m_radiusList.Count - 1; ++i)
        {
            m_object.transform.Find("Num/" + i.ToString() + "/Blue").gameObject.SetActive(true);
            iTween.MoveTo(m_object.transform.Find("Num/" + i.ToString() + "/Blue").gameObject, iTween.Hash("x", 2.2f + i * 1.3f
                , "y", -3f, "speed", 5f, "EaseType", "linear"));
            yield return new WaitForSeconds(Vector3.Distance(m_object.transform.Find("Num/" + i.ToString() + "/Blue")
                    .position, new Vector3(2.2f + i * 1.3f, -3f, 0f)) / 5f + 0.05f);
            // With four parts, i runs from 0 to 2, so a minus follows each of the first two known
            // shares and an equals follows the third.
            if (i < m_radiusList.Count - 2)
            {
                m_sign = Instantiate(m_signPrefab.transform.Find("Sub").gameObject);
                m_sign.name = "Sub";
                m_sign.transform.position = new Vector3(2.85f + i * 1.3f, -2.955f, 0f);
                m_sign.transform.SetParent(m_parent.transform);
            }
            else
            {
                m_sign = Instantiate(m_signPrefab.transform.Find("Equal").gameObject);
                m_sign.name = "Equal";
                m_sign.transform.position = new Vector3(5.5f, -3f, 0f);
                m_sign.transform.SetParent(m_parent.transform);
            }
        }

        // Every Blue label moves under Parent, so the fade below hides the whole equation at once.
        for (int i = 0; i < m_radiusList.Count; ++i)
        {
            m_object.transform.Find("Num/" + i.ToString() + "/Blue").SetParent(m_parent.transform);
        }

        // The answer is copied from the Equal sign for its style and then given the hidden share.
        m_answer = Instantiate(m_signPrefab.transform.Find("Equal").gameObject);
        m_answer.name = "Answer";
        // The correct text is the hidden share followed by "%". Its format must match the choice
        // labels, because CompareChoiceAndAnswer compares the strings.
        m_answer.GetComponent<TextMesh>().text = m_randomAngel[m_currentTest][m_radiusList.Count - 1].ToString() + "%";
        m_answer.GetComponent<TextMesh>().fontSize = 80;
        m_answer.GetComponent<TextMesh>().color = Color.black;
        m_answer.transform.position = new Vector3(6.3f, -3f, 0f);

        yield return new WaitForSeconds(0.5f);

        // The equation fades out, and only the answer stays.
        iTween.ColorTo(m_parent, iTween.Hash("a", 0, "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        // The answer moves onto the "?" label, which is then hidden, so the answer takes its
        // place.
        iTween.MoveTo(m_answer, iTween.Hash("x", m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString()).position.x
            , "y", m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString()).position.y, "time", 1f, "EaseType", "linear"));
        yield return new WaitForSeconds(1f);
        m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString()).gameObject.SetActive(false);
        StartCoroutine(CompareChoiceAndAnswer(m_para));
    }

    //Comapre choice ans and right ans
    private IEnumerator CompareChoiceAndAnswer(int m_para)
    {
        // The chosen option flies to 0.8 units left of the answer.
        iTween.MoveTo(m_choiceList[m_para].transform.Find("Num").gameObject, iTween.Hash("x", m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString()).position.x - 0.8f
            , "y", m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString()).position.y, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.85f);

        string m_str = m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text;
        string m_answerStr = m_answer.GetComponent<TextMesh>().text;
        // Strings are compared, so the option and the answer must be formatted alike: a whole
        // number followed by a percent sign.
        if (m_str == m_answerStr)
        {
            iTween.MoveTo(m_choiceList[m_para].transform.Find("Num").gameObject, iTween.Hash("x", m_object.transform.Find("Num/" + (m_radiusList.Count - 1).ToString()).position.x
                , "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            // A wrong option turns red, pauses, then drops to y -4.95. The beacon is set 0.5 units
            // right of it.
            m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().color = Color.red;
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(m_choiceList[m_para].transform.Find("Num").gameObject, iTween.Hash("y", -4.95f, "time", 1f, "EaseType", "linear"));
            yield return new WaitForSeconds(1f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_choiceList[m_para].transform.Find("Num").position.x + 0.5f, 0f, 0f);
            // Level 0 puts the left beacon further left than the other levels do.
            p_beaconLeft.transform.position = new Vector3(-7.5f, 0f, 0f);
            Finish();
        }
    }
}
