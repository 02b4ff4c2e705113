/*
 * Runs one addition exercise on decimals and fractions. Two addends are shown, one written as a
 * decimal and one as a fraction, and the player shades cells in a row of ten strips or a 10×10
 * grid to give their sum. Start loads the prefabs, draws six questions per level into parallel
 * lists, and builds the labels and answer cells for index m_currentTest. A picked cell Cn shades
 * cells 1..n and starts SubmitAnswer, which models each addend, merges the two models into a sum
 * model and hands the result to Examine or Examine2. Those call PassTrouble or Failing, and then
 * Finish. NewTest destroys every instance and template and rebuilds the question from the same
 * shared lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The p_ fields and the base calls come from SectionManager; this class overrides LoadAssetBundle,
/// InitGameVariables, BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class GFC2FractionsAndDecimalsGridManager : SectionManager 
{
    /// <summary>
    /// These are templates cloned from the bundle prefabs in BuildSectionUI. Every cell, strip and
    /// label on screen is an Instantiate of one of them, so NewTest destroys them and
    /// BuildSectionUI creates them again.
    /// </summary>
    private GameObject m_cube1;
    private GameObject m_cube2;
    private GameObject m_cubeL1;
    private GameObject m_cubeL2;
    private GameObject m_L;
    private GameObject m_bj;
    private GameObject m_text;
    private GameObject m_empty;
    private GameObject m_grade;
    private GameObject m_decimals;
    private GameObject m_symbol;
    private GameObject m_equal;
    /// <summary>
    /// This is the cell under the pointer on the last "enter", read back when the name of that cell
    /// is parsed for its number.
    /// </summary>
    private GameObject m_obj;
    /// <summary>
    /// This is the cell whose number is the answer. Its name "C" plus a number is parsed by the
    /// shading loops, Examine and Examine2.
    /// </summary>
    private GameObject m_pickedCell;

    /// <summary>
    /// These are parallel lists: entry i of each holds the two ends of one guide line for
    /// drawBundleLines. They are filled and cleared in step inside Submit and Submit2.
    /// </summary>
    private List<Vector2> m_listvecStart = new List<Vector2>();
    private List<Vector2> m_listvecStop = new List<Vector2>();
    /// <summary>
    /// For levels 0–2 this holds [first fraction, m_symbol, second fraction]. For level 3 it holds
    /// [mixed/100 fraction, m_symbol, tenths fraction]. Indices 0 and 2 are read throughout the
    /// answer animation.
    /// </summary>
    private List<GameObject> m_listTopic = new List<GameObject>();
    /// <summary>
    /// This holds [first decimal, m_equal], plus a second decimal at index 2 on level 3. Index 1 is
    /// the shared equal sign, which Submit2 moves next to its copied text.
    /// </summary>
    private List<GameObject> m_listdecirmais = new List<GameObject>();
    private List<GameObject> m_listText = new List<GameObject>();
    /// <summary>
    /// These are the 100 answer cells for levels 1–3, named C1..C100 and clickable through their
    /// BoxCollider2D.
    /// </summary>
    private List<GameObject> m_listCube = new List<GameObject>();
    /// <summary>
    /// These are the model of the left addend (x = -1.35) and the model of the right addend (x =
    /// 3.4), built during SubmitAnswer.
    /// </summary>
    private List<GameObject> m_listCube1 = new List<GameObject>();
    private List<GameObject> m_listCube2 = new List<GameObject>();
    /// <summary>
    /// This is the sum model built after both addends are drawn; it slides over the answer cells
    /// before the check.
    /// </summary>
    private List<GameObject> m_listCube3 = new List<GameObject>();
    /// <summary>
    /// These are the ten answer strips for level 0, named C1..C10.
    /// </summary>
    private List<GameObject> m_listCubeL = new List<GameObject>();
    /// <summary>
    /// This holds the container objects that parent each built set of cells or strips, so NewTest
    /// can destroy them.
    /// </summary>
    private List<GameObject> m_listempty = new List<GameObject>();
    /// <summary>
    /// These are single shaded pieces copied from the right-hand model and moved onto the left-hand
    /// model during SubmitAnswer.
    /// </summary>
    private List<GameObject> m_listflowers = new List<GameObject>();
    /// <summary>
    /// This holds the denominators 10 and 100. The int argument a of InitTopicGrade and
    /// InitTopicDecimals indexes into it.
    /// </summary>
    private List<int> m_listdenominator = new List<int>();
    /// <summary>
    /// These hold six pre-drawn numerators each, indexed by m_currentTest, so a redo shows the same
    /// question again.
    /// </summary>
    private List<int> m_listmolecule = new List<int>();
    private List<int> m_listmolecule1 = new List<int>();
    private List<int> m_listmolecule100 = new List<int>();
    private List<int> m_listmolecule1100 = new List<int>();
    private List<int> m_listmixtrue100 = new List<int>();

    /// <summary>
    /// This is the step between neighbouring cells and strips, measured in BuildSectionUI and used
    /// by every placement and drop animation.
    /// </summary>
    private float m_cubewidth;
    private float m_cubehieght;
    private float m_llength;

    /// <summary>
    /// The "last" fields keep the previous question's value, so a do/while can refuse to pick the
    /// same number twice in a row.
    /// </summary>
    private int m_tenths;
    private int m_lastTenths;
    private int m_secondTenths;
    private int m_hundredths;
    private int m_lastHundredths;
    private int m_secondHundredths;
    private int m_mixedHundredths;
    private int m_lastMixedHundredths;

    /// <summary>
    /// This is the number of questions per level. Finish divides progress by it, and
    /// InitGameVariables fills this many entries.
    /// </summary>
    private int m_maxTest = 6;
    private int m_currentTest;

    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input. It is set when an answer is committed and
    /// cleared by NewTest.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    //Prefabs
    private GameObject m_textPrefabs;
    private GameObject m_cube1Prefabs;
    private GameObject m_cube2Prefabs;
    private GameObject m_cubeL1Prefabs;
    private GameObject m_cubeL2Prefabs;
    private GameObject m_LPrefabs;
    private GameObject m_bjPrefabs;
    private GameObject m_emptyPrefabs;
    private GameObject m_gradePrefabs;
    private GameObject m_decimalsPrefabs;
    private GameObject m_symbolPrefabs;
    private GameObject m_equalPrefabs;

    /// <summary>
    /// These are the guide lines currently drawn; drawBundleLines rebuilds them from the point
    /// lists.
    /// </summary>
    private VectorLine line;
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// This two-point buffer is overwritten for each line that drawBundleLines creates.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// When false, the next drawBundleLines call reconfigures VectorCanvas and then sets this to
    /// true.
    /// </summary>
    private bool draw = false;
    /// <summary>
    /// Prefabs must be loaded before BuildSectionUI clones them. InitAllfont also has to change the
    /// text prefab before BuildSectionUI instantiates m_text, so the copy gets the font.
    /// </summary>
    void Start()  
    {
        //Create commonUIs
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        InitAllfont();
        BuildSectionUI();
    }
    void Update() 
    {

    }
    /// <summary>
    /// This only fetches the prefab assets by name; nothing appears in the scene until
    /// BuildSectionUI instantiates them.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_text");
        m_cube1Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube1");
        m_cube2Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube2");
        m_cubeL1Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cubeL1");
        m_cubeL2Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cubeL2");
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section1_bj");
        m_LPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_L");
        m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_empty");
        m_gradePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_grade2");
        m_decimalsPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_decimals");
        m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_symbol");
        m_equalPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_equal");
    }
    
    /// <summary>
    /// Reads the level and pre-draws the operands for all m_maxTest questions, so later rebuilds
    /// pick them by m_currentTest.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        // Index 0 is 10 and index 1 is 100; the a argument elsewhere chooses between tenths and
        // hundredths this way.
        m_listdenominator.Add(10);
        m_listdenominator.Add(100);

        for (int i=0; i<m_maxTest;i++)
        {
            // Random.Range with int bounds excludes the upper bound, so tenths are 1..7.
            // m_lastTenths starts at 0, so the first draw is always accepted.
            do
            {
                m_tenths = Random.Range(1, 8);
            } while (m_lastTenths == m_tenths);

            m_lastTenths = m_tenths;
            m_listmolecule.Add(m_tenths);

            // The upper bound 10 - m_tenths is exclusive, so the second tenth is at most 9 - m_tenths and
            // the sum stays within the ten strips. For example, m_tenths = 7 gives a value of 1 or 2.
            m_secondTenths = Random.Range(1, (10 - m_tenths));
            m_listmolecule1.Add(m_secondTenths);

            do
            {
                // The first hundredth is drawn from 1..89 and is never equal to the one drawn for
                // the previous question.
                m_hundredths = Random.Range(1, 90);
            } while (m_lastHundredths == m_hundredths);

            m_lastHundredths = m_hundredths;
            m_listmolecule100.Add(m_hundredths);

            // The second hundredth is at most 99 - m_hundredths, so the sum fits the 100-cell grid. For
            // example, m_hundredths = 60 gives 1 to 39.
            m_secondHundredths = Random.Range(1, 100 - m_hundredths);
            m_listmolecule1100.Add(m_secondHundredths);

            do
            {
                // This is the hundredths addend that is mixed with m_tenths tenths. It stays below 100
                // - 10 * m_tenths, so 10 * m_tenths + m_mixedHundredths is at most 99. For example, m_tenths = 3 gives 1 to 69.
                m_mixedHundredths = Random.Range(1, 100 - m_tenths * 10);
            } while (m_lastMixedHundredths == m_mixedHundredths);
            m_lastMixedHundredths = m_mixedHundredths;

            // On level 2 this is added to m_tenths tenths; on level 3 it is the fraction's
            // numerator over 100.
            m_listmixtrue100.Add(m_mixedHundredths);
        }
    }

    void Extract(GameObject obj,List<GameObject> list)
    {
        for(int i=0;i<obj.transform.childCount;i++)
        {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }

    void SOS()
    {
    }

    void CanClick()
    {
        m_duringAnimation = false;
    }

    /// <summary>
    /// Places the fixed scene parts, clones the templates, measures cell spacing, builds the
    /// current question's labels and answer cells, then lays the labels out for the level.
    /// </summary>
    protected override void BuildSectionUI()
    {
        //Put somethings on Scene
        p_beaconLeft.transform.position = new Vector2(-12, 0);
        p_player.transform.position = new Vector2(-9, -4.14f);
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
        // Templates are parked at (100,100), the same spot the code later uses to put the equal
        // sign out of the way.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        // Only the sprite is taken from the clone; the scene's "Background" object displays it.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;

        m_cube1 = Instantiate(m_cube1Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_cube2 = Instantiate(m_cube2Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_cubeL1 = Instantiate(m_cubeL1Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_cubeL2 = Instantiate(m_cubeL2Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_L = Instantiate(m_LPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        // The container template sits at the origin, so the world positions set on its children
        // are kept as given.
        m_empty = Instantiate(m_emptyPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_grade = Instantiate(m_gradePrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_decimals = Instantiate(m_decimalsPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_symbol = Instantiate(m_symbolPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_equal = Instantiate(m_equalPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));


        //Initializedistances
        m_llength = m_L.GetComponent<SpriteRenderer>().bounds.size.x;
        m_cubewidth = m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.x - m_llength;
        m_cubehieght = m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.y - m_llength;

        // Level 0 adds two tenths on strips, level 1 adds two hundredths on the grid, level 2 adds
        // tenths to hundredths, and level 3 adds hundredths to tenths. Each picks its numerators
        // at m_currentTest.
        switch (m_currentLevel)
        {
            case 0:
                InitTopicGrade(m_listmolecule[m_currentTest], 0, true);
                InitTopicDecimals(m_listmolecule[m_currentTest], 0, true);
                InitTopicGrade(m_listmolecule1[m_currentTest], 0, false);
                Initcube10();
                break;
            case 1:
                InitTopicGrade(m_listmolecule100[m_currentTest], 1, true);
                InitTopicDecimals(m_listmolecule100[m_currentTest], 1, true);
                InitTopicGrade(m_listmolecule1100[m_currentTest], 1, false);
                Initcube100();
                break;
            case 2:
                InitTopicGrade(m_listmolecule[m_currentTest], 0, true);
                InitTopicDecimals(m_listmolecule[m_currentTest], 0, true);
                InitTopicGrade(m_listmixtrue100[m_currentTest], 1, false);
                Initcube100();
                break;
            case 3:
                // Here the fraction is built first and the tenths second, and two decimals are
                // added. This makes m_listdecirmais [tenths decimal, equal, tenths decimal].
                InitTopicGrade(m_listmixtrue100[m_currentTest], 1, true);
                InitTopicGrade(m_listmolecule[m_currentTest], 0, false);
                InitTopicDecimals(m_listmolecule[m_currentTest], 0, true);
                InitTopicDecimals(m_listmolecule[m_currentTest], 0, false);
                Initcube100();
                break;
        }

        //Mobiletopic
        if (m_currentLevel == 3)
        {
            // Level 3 shows the hundredths fraction on the left and the decimal at index 2 on the
            // right, with the plus symbol between them.
            m_listTopic[0].transform.position = new Vector2(-2.5f, 3.5f);
            m_listTopic[0].transform.localScale = new Vector2(1, 1);

            m_listdecirmais[2].transform.position = new Vector2(0.5f, 4);
            // The first decimal has the same value as index 2, so it is hidden by a zero scale.
            m_listdecirmais[0].transform.localScale = new Vector2(0, 0);

            m_listTopic[1].transform.position = new Vector2(-1.29f, 4.1f);
            // The equal sign is kept out of view until Submit2 moves it next to its copied
            // decimal.
            m_listdecirmais[1].transform.position = new Vector2(100, 100);
        }
        else
        {
            // Levels 0–2 show the first addend as a decimal on the left and the second addend as a
            // fraction on the right.
            m_listTopic[2].transform.position = new Vector2(0.5f, 3.5f);
            m_listTopic[2].transform.localScale = new Vector2(1, 1);

            m_listdecirmais[0].transform.position = new Vector2(-2.5f, 4);
            m_listTopic[1].transform.position = new Vector2(-1.29f, 4.1f);
            m_listdecirmais[1].transform.position = new Vector2(100, 100);
        }
    }

    /// <summary>
    /// Builds the 100 answer cells in ten columns of ten. Index i goes to column i / 10 and row i %
    /// 10, counted up from y = -3.
    /// </summary>
    void Initcube100()
    {
        for (int a = 0; a < 50; a++)
        {
            bool firstIsCube1;
            // Pairs 0–4 fill column 0, pairs 5–9 fill column 1, and so on. Even columns start with
            // cube1 and odd columns with cube2, so the two cell looks alternate like a
            // checkerboard.
            if (a / 5 == 0 || a / 5 == 2 || a / 5 == 4 || a / 5 == 6 || a / 5 == 8 || a / 5 == 10)
            {
                firstIsCube1 = true;
            }
            else
            {
                firstIsCube1 = false;
            }
            switch (firstIsCube1 ? 1 : 0)
            {
                case 1:
                    GameObject _m_cube = Instantiate<GameObject>(m_cube1);
                    m_listCube.Add(_m_cube);
                    GameObject _m_cube1 = Instantiate<GameObject>(m_cube2);
                    m_listCube.Add(_m_cube1);
                    break;
                case 0:
                    GameObject _m_cube2 = Instantiate<GameObject>(m_cube2);
                    m_listCube.Add(_m_cube2);
                    GameObject _m_cube3 = Instantiate<GameObject>(m_cube1);
                    m_listCube.Add(_m_cube3);
                    break;
            }
        }

        GameObject _m_empty = Instantiate<GameObject>(m_empty);
        m_listempty.Add(_m_empty);
        // Names run C1..C100 in fill order. For example, index 36 becomes "C37" at column 3, row
        // 6, so shading up to C37 covers three full columns and seven cells of the fourth.
        for (int i = 0; i < m_listCube.Count; i++)
        {
            m_listCube[i].transform.parent = _m_empty.transform;
            m_listCube[i].name = "C" + (i + 1) + "";
            m_listCube[i].transform.position = new Vector2(-6 + m_cubewidth* (i/10), -3+m_cubehieght* (i % 10));

            // An enabled collider marks a cell as still answerable; the exit and hover loops only
            // clear shading on cells whose collider is still on.
            m_listCube[i].GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Builds the ten answer strips for level 0, alternating the two strip prefabs, named C1..C10
    /// and placed left to right from x = -6.
    /// </summary>
    void Initcube10()
    {
        for (int a = 0; a < 5; a++)
        {
            GameObject _m_cube = Instantiate<GameObject>(m_cubeL1);
            m_listCubeL.Add(_m_cube);
            GameObject _m_cube1 = Instantiate<GameObject>(m_cubeL2);
            m_listCubeL.Add(_m_cube1);
        }

        GameObject _m_empty = Instantiate<GameObject>(m_empty);
        m_listempty.Add(_m_empty);

        for (int i = 0; i < m_listCubeL.Count; i++)
        {
            m_listCubeL[i].transform.parent = _m_empty.transform;
            m_listCubeL[i].name = "C" + (i + 1) + "";
            m_listCubeL[i].transform.position = new Vector2(-6 + m_cubewidth * i, -1.12f);

            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = true;

            // Child 0 of every sub-part from index 1 upward is turned on here, while Init10border
            // turns the same renderers off for its model strips.
            for(int j=1;j<m_listCubeL[i].transform.childCount;j++)
            {
                m_listCubeL[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }

            // This is the reverse of Init10border, which activates child 0 for the model strips.
            m_listCubeL[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Adds a hidden fraction label with numerator b over denominator m_listdenominator[a]. When bl
    /// is true the shared plus symbol is appended, which fixes the index layout of m_listTopic.
    /// </summary>
    void InitTopicGrade(int b,int a,bool bl)
    {
        GameObject _m_grade = Instantiate<GameObject>(m_grade);
        m_listTopic.Add(_m_grade);
        if(bl)
        {
            m_listTopic.Add(m_symbol);
        }

        // Child 0 holds the numerator and child 2 the denominator. Submit, Examine and
        // SubmitAnswer read these texts back with int.Parse and compare the denominator with "10"
        // or "100".
        _m_grade.transform.GetChild(0).GetComponent<TextMesh>().text = b + "";
        _m_grade.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator[a] + "";

        //Position
        _m_grade.transform.position = new Vector2(-1, 4);
        // A zero scale keeps the fraction invisible until BuildSectionUI or Submit2 sets it to 1.
        _m_grade.transform.localScale = new Vector2(0, 0);
    }

    /// <summary>
    /// Adds a decimal label with value b divided by the chosen denominator. When bl is true the
    /// shared equal sign follows it, so that sign always sits at index 1.
    /// </summary>
    void InitTopicDecimals(int b,int a, bool bl)
    {
        GameObject _m_decimals = Instantiate<GameObject>(m_decimals);
        m_listdecirmais.Add(_m_decimals);
        if(bl)
        {
            m_listdecirmais.Add(m_equal);
        }
        // The float division turns 3 over 10 into the text "0.3" and 25 over 100 into "0.25".
        _m_decimals.transform.GetComponent<TextMesh>().text = b / (float)m_listdenominator[a]+ "";

        //Position
        _m_decimals.transform.position = new Vector2(-1, 4);
    }

    /// <summary>
    /// Clearing the flag and rebuilding leaves m_currentTest unchanged, so the same operands are
    /// shown again.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// This is the tablet flow. Touching a cell previews the shading and remembers it, and only the
    /// confirm button's "down" commits the answer and starts SubmitAnswer.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        //If the current object selected does not belong to the OK button
        if (sender != p_iOSConfirmButton)
        {
            // m_obj holds the last touched cell. m_pickedCell keeps the candidate answer that the
            // confirm button submits.
            m_obj = sender;
        }

        if(sender != p_iOSConfirmButton)
        {
            // Any object whose name starts with "C" counts as a cell, and its number is everything
            // after that first letter.
            if(sender.name.Substring(0,1)== "C"&&eventString == "enter")
            {
                ChangeiOSConfirmButton(true);
                m_obj = sender;

                // Earlier preview shading is wiped first, because no "exit" clears it on a touch
                // screen.
                if(m_currentLevel==0)
                {
                    for (int i = 0; i < m_listCubeL.Count; i++)
                    {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                        {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
                else if(m_currentLevel == 1)
                {
                    // Cells whose collider is already off have been committed, so their shading
                    // stays.
                    for (int i = 0; i < m_listCube.Count; i++)
                    {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
                else if(m_currentLevel>1)
                {
                    for (int i = 0; i < m_listCube.Count; i++)
                    {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }

                }


                // This shades cells 1..n. For example, "C7" shades indices 0 to 6; on level 0 each
                // strip's sub-parts 1 and up are switched on.
                if(m_currentLevel==0)
                {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                    {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                        {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                }else if(m_currentLevel == 1)
                {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                else if(m_currentLevel>1)
                {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                // The confirm button submits this cell later, even if the next touch lands
                // elsewhere.
                m_pickedCell = m_obj;
            }
        }

        // After the check, input stays blocked until NewTest, because m_duringAnimation is set
        // here.
        if (sender == p_iOSConfirmButton)
        {
            // m_pickedCell must already hold a cell from an earlier "enter", or this access has nothing
            // to read.
            if (m_pickedCell.name.Substring(0, 1) == "C" && eventString == "down")
            {
                // The button is turned off at once, so a second press cannot start SubmitAnswer
                // twice.
                ChangeiOSConfirmButton(false);

                m_duringAnimation = true;
                if (m_currentLevel == 0)
                {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                    {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                        {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        // Turning the collider off locks the shaded strips against the
                        // hover-clearing loops.
                        m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }else if(m_currentLevel==1)
                {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }else if(m_currentLevel>1)
                {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }

                // Runs the merge animation. Examine or Examine2 is reached about seven seconds
                // later.
                StartCoroutine(SubmitAnswer());
            }
        }
    }

    /// <summary>
    /// Routes pointer events. Animations block everything, base handling and the redo button come
    /// first, status bar items stop here, and cells go to the tablet or the desktop flow.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        //Block all mouse actions during animation
        if (m_duringAnimation)
        {
            return;
        }


        // The animation guard comes before base.MouseActions, so even base handling is skipped
        // while m_duringAnimation is true.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        // Redo rebuilds the current question and turns off the confirm button, dropping any
        // preview.
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Objects parented to the status bar are left to the base handler and never reach the cell
        // logic.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Tablets need the confirm step, and desktops commit with a single click.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Hovering previews, clicking commits, and leaving clears unlocked shading.
            if (sender.name.Substring(0, 1) == "C")
            {
                // Shading is only added here; the matching "exit" removes it before the next cell
                // is entered.
                if (eventString == "enter")
                {
                    m_obj = sender;
                    if (m_currentLevel == 0)
                    {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                            {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                        }
                    }
                    else if (m_currentLevel == 1)
                    {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                    else if (m_currentLevel > 1)
                    {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }

                    m_pickedCell = m_obj;
                }

                // The clicked cell becomes the answer. Its first n cells are shaded and their
                // colliders turned off, then SubmitAnswer runs.
                if (eventString == "down")
                {
                    m_pickedCell = sender;
                    m_duringAnimation = true;

                    if (m_currentLevel == 0)
                    {
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                            {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else if (m_currentLevel == 1)
                    {
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else if (m_currentLevel > 1)
                    {
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }

                    StartCoroutine(SubmitAnswer());
                }

                // On level 0 every strip's shading is cleared; on the grid, only cells that are
                // not locked are cleared.
                if (eventString == "exit")
                {                  
                    if (m_currentLevel == 0)
                    {
                        for (int i = 0; i < m_listCubeL.Count; i++)
                        {
                            for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                            {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    else if (m_currentLevel == 1)
                    {
                        for (int i = 0; i < m_listCube.Count; i++)
                        {
                            if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true)
                            {
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    else if (m_currentLevel > 1)
                    {
                        for (int i = 0; i < m_listCube.Count; i++)
                        {
                            if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true)
                            {
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This changes the prefab asset itself, so every later Instantiate of the text template
    /// carries this font and material.
    /// </summary>
    void InitAllfont()
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Builds a model of each addend 3 seconds apart, moves the right model's shaded pieces onto
    /// the left model, then builds a sum model, slides it over the answer and checks it. Submit and
    /// Submit2 take about 2.8 s each and share the line lists, so the waits keep them from
    /// overlapping.
    /// </summary>
    IEnumerator SubmitAnswer()
    {
        if(m_currentLevel==3)
        {
            // On level 3 the left fraction copy goes through Submit and the right decimal goes
            // through Submit2.
            StartCoroutine(Submit(0, -1.35f, new Vector2(0.53f, 2.13f), m_listCube1));
            yield return new WaitForSeconds(3f);
            StartCoroutine(Submit2(2, 3.4f, new Vector2(4.25f, 2.77f), m_listCube2));
        }
        else
        {
            // On levels 0–2 the left decimal goes through Submit2 and the right fraction goes
            // through Submit.
            StartCoroutine(Submit2(0, -1.35f, new Vector2(-0.76f, 2.77f), m_listCube1));
            yield return new WaitForSeconds(3f);
            StartCoroutine(Submit(2, 3.4f, new Vector2(5.42f, 2.77f), m_listCube2));
        }

        // This gives the second Submit call time to finish its two line stages before the pieces
        // move.
        yield return new WaitForSeconds(3f);

        // Each shaded piece of the right model gets its own copy of cube1 showing only child 1.
        if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text=="10")
        {
            // With tenths, each tenth is ten sub-parts, so 3/10 makes 30 pieces; with hundredths,
            // 25/100 makes 25.
            for (int i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text) * 10; i++)
            {
                GameObject flower = Instantiate<GameObject>(m_cube1);
                flower.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                flower.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                flower.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listflowers.Add(flower);
            }
        }else if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text=="100")
        {
            for (int i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                GameObject flower = Instantiate<GameObject>(m_cube1);
                flower.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                flower.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                flower.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listflowers.Add(flower);
            }
        }

        // Each piece is placed over a shaded part of the right model, and that part's renderer is
        // hidden so only the piece shows.
        if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text=="10")
        {
            for (int i = 0; i < m_listflowers.Count; i++)
            {
                // For example, i = 23 sits on strip 2, sub-part 4.
                m_listflowers[i].transform.position = m_listCube2[i / 10].transform.GetChild(1 + i % 10).GetChild(1).transform.position;
                m_listCube2[i / 10].transform.GetChild(1 + i % 10).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }else if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text=="100")
        {
            for (int i = 0; i < m_listflowers.Count; i++)
            {
                m_listflowers[i].transform.position = m_listCube2[i].transform.GetChild(1).transform.position;
                m_listCube2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        // The pieces continue right after the left model's shaded parts. On level 0 with 4/10 +
        // 3/10, the 30 pieces land on strips 4 to 6.
        if(m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (int i = 0; i < m_listflowers.Count; i++)
            {
                // In this branch the target is strip numerator + i / 10, sub-part 1 + i % 10 of
                // the left model.
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash("x", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + (i / 10)].transform.GetChild(1+i%10).GetChild(1).transform.position.x, "y", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + (i / 10)].transform.GetChild(1 + i % 10).GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
        }else if(m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {         
            for (int i = 0; i < m_listflowers.Count; i++)
            {
                // In this branch the target is left cell numerator + i. For 36/100 + 25/100,
                // pieces 0–24 go to cells 36–60.
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash("x", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i].transform.GetChild(1).transform.position.x, "y", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
        }


        // This waits out the 0.8 s moves before both models are hidden.
        yield return new WaitForSeconds(0.9f);

        // The addend models are hidden by scale before they are destroyed.
        for (int i = 0; i < m_listCube2.Count; i++)
        {
            m_listCube2[i].transform.localScale = new Vector2(0, 0);
        }

        for (int i = 0; i < m_listCube1.Count; i++)
        {
            m_listCube1[i].transform.localScale = new Vector2(0, 0);
        }

        // Pieces are moved to the origin, but m_listflowers.Count is still read below before
        // DesstroyList runs.
        for (int i=0;i<m_listflowers.Count;i++)
        {
            m_listflowers[i].transform.position = new Vector2(0, 0);
        }

        // On level 0 the sum model is ten strips at x = -1.35, with the first numerator0 +
        // numerator2 strips shaded.
        if(m_currentLevel==0)
        {
            Init10border(-1.35f, m_listCube3);
            // For example, 4/10 + 3/10 shades strips 0 to 6.
            for(int i=0;i< int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text);i++)
            {
                for (int j = 1; j < m_listCube3[i].transform.childCount; j++)
                {
                    m_listCube3[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            // The addend models and pieces are no longer needed once the sum model is drawn.
            DesstroyList(m_listCube2);
            DesstroyList(m_listCube1);
            DesstroyList(m_listflowers);
            yield return new WaitForSeconds(0.3f);

            // Each sum strip slides horizontally onto the answer strip with the same index, so
            // shaded sum and shaded answer line up.
            for(int i=0;i<m_listCube3.Count;i++)
            {
                iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("x", m_listCubeL[i].transform.position.x, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(0.9f);

            Examine();
        }
        else
        {
            // Levels 1–3 build a 100-cell sum model at x = -1.35.
            Init100border(-1.35f, m_listCube3);

            if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
            {
                // A tenths first addend counts ten cells per tenth. For example, on level 2, 3/10
                // + 25/100 gives 30 + 25 = 55 shaded cells.
                for (int i = 0; i < 10 * int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + m_listflowers.Count; i++)
                {
                    m_listCube3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }else if(m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
            {
                // A hundredths first addend counts its numerator directly. On level 3, 25/100 +
                // 3/10 gives 25 + 30 = 55 cells.
                for (int i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + m_listflowers.Count; i++)
                {
                    m_listCube3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            // Destroying only after the count above keeps m_listflowers.Count meaningful in that
            // loop.
            DesstroyList(m_listCube2);
            DesstroyList(m_listCube1);
            DesstroyList(m_listflowers);
            yield return new WaitForSeconds(0.3f);

            // Sum cell i moves to the x of answer cell i, so columns match cell for cell.
            for (int i = 0; i < m_listCube3.Count; i++)
            {
                iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("x", m_listCube[i].transform.position.x, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.9f);
            // Levels 2 and 3 mix tenths and hundredths, so they need the conversion done in
            // Examine2.
            if(m_currentLevel==1)
            {
                Examine();
            }
            else
            {
                Examine2();
            }
        }
    }

    /// <summary>
    /// Checks a tenths-plus-hundredths answer. The tenths numerator is counted as ten hundredths
    /// before comparing with the picked cell number.
    /// </summary>
    void Examine2()
    {
        // a is the picked cell number. b and c are the numerators of the fractions at
        // m_listTopic[0] and m_listTopic[2].
        int a = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
        int b = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
        int c = int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text);

        // Level 2 has tenths first. For example, b = 3 and c = 25 give a target of 55 cells.
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            // A match locks the grid and records a success through Finish.
            if (a == b * 10 + c)
            {
                PassTrouble();
            }
            // Too many cells: answer cells target..a-1 drop below the grid to show the surplus.
            if (a > b * 10 + c)
            {
                for (int i = b * 10 + c; i < a; i++)
                {
                    // More than five extra cells just drop 2.6 units in place.
                    if (a - (b * 10 + c) > 5)
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        // Five or fewer are placed in a short stack. For a = 57 and target 55,
                        // cell 55 goes to y = -5.5 + 2 steps and cell 56 to -5.5 + 1 step.
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + (a - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                // The middle beacon is set 0.3 left of the first surplus cell, marking where the
                // correct amount ends. The target is at most 99, so the index exists.
                p_beaconMiddle.transform.position = new Vector2(m_listCube[b * 10 + c].transform.position.x - 0.3f, 0);
                // Failing is found by name through Invoke, so renaming it breaks this call. The
                // 0.6 s delay lets the 0.5 s drops finish.
                Invoke("Failing", 0.6f);
            }
            // Too few cells: the unmatched sum-model cells a..target-1 drop instead, and the
            // beacon marks sum cell a.
            if (a < b * 10 + c)
            {
                for (int i = a; i < b * 10 + c; i++)
                {
                    if (b * 10 + c - a > 5)
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", -5.5f + (b * 10 + c - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }

                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube3[a].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }

        // Level 3 has tenths second. For example, c = 3 tenths and b = 25 give a target of 30 + 25
        // = 55.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            if (a == c * 10 + b)
            {
                PassTrouble();
            }
            if (a > c * 10 + b)
            {
                for (int i = c * 10 + b; i < a; i++)
                {
                    if (a - (c * 10 + b) > 5)
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + (a - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube[c * 10 + b].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (a < c * 10 + b)
            {
                for (int i = a; i < c * 10 + b; i++)
                {
                    if (c * 10 + b - a > 5)
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", -5.5f + (c * 10 + b - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }

                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube3[a].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }

    }

    /// <summary>
    /// Checks answers where both addends share a denominator, adding the numerators directly. Level
    /// 0 compares strips and level 1 compares grid cells.
    /// </summary>
    void Examine()
    {
        int a = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
        int b = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
        int c = int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text);

        //Both are ten
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10"
            && m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {

            // For example, 4/10 + 3/10 needs C7. The ranges drawn in InitGameVariables keep the
            // sum at 9 or less, so the beacon index below exists.
            if (a == b + c)
            {
                PassTrouble();
            }
            if (a > b + c)
            {
                // The surplus answer strips each drop 2.6 units; strips have no stacked variant.
                for (int i = b + c; i < a; i++)
                {
                   iTween.MoveTo(m_listCubeL[i].gameObject, iTween.Hash("y", m_listCubeL[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCubeL[b + c].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            // Missing strips are shown by dropping the sum-model strips from a to the target.
            if (a < b + c)
            {
                for (int i = a; i < b + c; i++)
                {
                   iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube3[a].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }

        }

        //Both are hundred
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text != "10"
           && m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text != "10")
        {
            // For example, 36/100 + 25/100 needs C61. The drawn ranges keep the sum at 99 or less.
            if (a == c + b)
            {
                PassTrouble();
            }
            if (a > c + b)
            {
                for (int i = c + b; i < a; i++)
                {
                    // The same rule as in Examine2 applies: more than five extra cells drop in
                    // place, and otherwise they stack below the grid.
                    if (a - (c + b) > 5)
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + (a - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube[c + b].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (a < c + b)
            {
                for (int i = a; i < c + b; i++)
                {
                    if (c + b - a > 5)
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", -5.5f + (c + b-i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                      
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube3[a].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
    }

    /// <summary>
    /// Animates a decimal label into a model. A copy of decimal a flies to vec, and the equal sign
    /// and the hidden fraction m_listTopic[a] appear beside it. A model is built at x = pos into
    /// list, then guide lines link all pieces to the denominator and the shaded pieces to the
    /// numerator.
    /// </summary>
    IEnumerator Submit2(int a, float pos, Vector2 vec, List<GameObject> list)
    {
        // The copy is tracked in m_listText, so NewTest destroys it along with the other
        // instances.
        GameObject quxingwei = Instantiate(m_text, m_listdecirmais[a].transform.position, Quaternion.identity);
        m_listText.Add(quxingwei);

        quxingwei.GetComponent<TextMesh>().text = m_listdecirmais[a].GetComponent<TextMesh>().text;
        // Grey marks a label that has already been turned into a model.
        m_listdecirmais[a].GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);

        // The 0.9 s wait outlasts the 0.8 s move, so the positions read next are final.
        iTween.MoveTo(quxingwei, iTween.Hash("x", vec.x, "y", vec.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.9f);
        // The shared equal sign (index 1) goes just right of the moved copy, and the fraction goes
        // one unit further right.
        m_listdecirmais[1].transform.position = new Vector2(quxingwei.transform.position.x + 1.5f, quxingwei.transform.position.y + 0.1f);

        m_listTopic[a].transform.position = new Vector2(quxingwei.transform.position.x + 2.5f, quxingwei.transform.position.y - 0.5f);
        m_listTopic[a].transform.localScale = new Vector2(1, 1);

        // Ten strips are built for a tenths fraction and 100 cells for a hundredths fraction,
        // based on the denominator text.
        if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            Init10border(pos, list);

            for (int i = 0; i < list.Count; i++)
            {
                m_listvecStart.Add(list[i].transform.position);
                // Every model piece gets a line ending 1 unit below the denominator, which shows
                // the whole split into equal parts.
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(2).transform.position.x, m_listTopic[a].transform.GetChild(2).transform.position.y - 1));
            }
        }
        else if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            Init100border(pos, list);

            for (int i = 0; i < list.Count; i++)
            {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(2).transform.position.x, m_listTopic[a].transform.GetChild(2).transform.position.y - 1));
            }
        }

        // Resetting draw makes drawBundleLines set up VectorCanvas again for these lines.
        draw = false;
        drawBundleLines();

        yield return new WaitForSeconds(0.5f);

        // The denominator turns grey, then the lines and point lists are cleared so the numerator
        // stage starts empty.
        m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i=0;i<ListLines.Count;i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        yield return new WaitForSeconds(0.9f);

        // Only the first numerator pieces are shaded and linked. For 3/10, strips 0–2 light their
        // sub-parts.
        if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (int i = 0; i < int.Parse(m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                for (int j = 1; j < list[i].transform.childCount; j++)
                {
                    list[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
                m_listvecStart.Add(list[i].transform.position);
                // Each line ends below the numerator's x, at one unit under the copy's height.
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(0).transform.position.x, quxingwei.transform.position.y -1));
            }
        }else if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (int i = 0; i < int.Parse(m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(0).transform.position.x, quxingwei.transform.position.y-1));
            }
        }

        draw = false;
        drawBundleLines();

        yield return new WaitForSeconds(0.5f);

        // The copy, the fraction and the equal sign are then hidden. The equal sign returns to
        // (100,100) for the next Submit2.
        m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
         m_listvecStart.Clear();
         m_listvecStop.Clear();
         for (int i = 0; i < ListLines.Count; i++)
         {
            VectorLine.Destroy(ListLines);
         }
         ListLines.Clear();

         quxingwei.transform.localScale = new Vector2(0, 0);
         m_listTopic[a].transform.localScale = new Vector2(0, 0);
         m_listdecirmais[1].transform.position = new Vector2(100, 100);
    }

    /// <summary>
    /// This does the same for a fraction label. The fraction is copied, the original is greyed in
    /// full, the copy flies to vec, and a model at x = pos is linked first to the copy's
    /// denominator and then, for its shaded pieces, to the copy's numerator.
    /// </summary>
    IEnumerator Submit(int a, float pos, Vector2 vec, List<GameObject> list)
    {
        // The copy is made from the fraction template, with numerator and denominator copied from
        // m_listTopic[a].
        GameObject quxingwei = Instantiate(m_grade, m_listTopic[a].transform.position, Quaternion.identity);
        m_listText.Add(quxingwei);
        quxingwei.transform.GetChild(0).GetComponent<TextMesh>().text = m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().text;
        quxingwei.transform.GetChild(2).GetComponent<TextMesh>().text = m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text;

        // Numerator, bar and denominator are all greyed, since the copy now carries the working.
        m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listTopic[a].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(153, 153, 153, 255);
        m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);

        iTween.MoveTo(quxingwei, iTween.Hash("x", vec.x, "y", vec.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.9f);


        // The model type comes from the original's denominator text.
        if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            Init10border(pos, list);

            for (int i = 0; i < list.Count; i++)
            {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(quxingwei.transform.GetChild(2).transform.position.x, quxingwei.transform.GetChild(2).transform.position.y - 1));
            }
        }else if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            Init100border(pos, list);

            for (int i = 0; i < list.Count; i++)
            {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(quxingwei.transform.GetChild(2).transform.position.x, quxingwei.transform.GetChild(2).transform.position.y - 1));
            }
        }

        draw = false;
        drawBundleLines();

        yield return new WaitForSeconds(0.5f);

        // The copy's denominator turns grey once its lines have shown, and the lines are then
        // removed.
        quxingwei.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        yield return new WaitForSeconds(0.9f);

        // The shaded count comes from the copy's numerator, and lines run to 1 unit below it.
        if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (int i = 0; i < int.Parse(quxingwei.transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                for (int j = 1; j < list[i].transform.childCount; j++)
                {
                    list[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(quxingwei.transform.GetChild(0).transform.position.x, quxingwei.transform.GetChild(0).transform.position.y - 1));
            }
        }else if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (int i = 0; i < int.Parse(quxingwei.transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(quxingwei.transform.GetChild(0).transform.position.x, quxingwei.transform.GetChild(0).transform.position.y - 1));
            }
        }

        draw = false;
        drawBundleLines();

        yield return new WaitForSeconds(0.5f);

        quxingwei.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        // Scale 0 hides the copy; it stays in m_listText until NewTest destroys it.
        quxingwei.transform.localScale = new Vector2(0, 0);

        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
    }

    /// <summary>
    /// Builds a 100-cell model in the same checkerboard order as Initcube100, offset to x = a, with
    /// no names and no collider changes.
    /// </summary>
    void Init100border(float a,List<GameObject> list)
    {
        for (int i = 0; i < 50; i++)
        {
            bool firstIsCube1;
            if (i / 5 == 0 || i / 5 == 2 || i / 5 == 4 || i / 5 == 6 || i / 5 == 8 || i / 5 == 10)
            {
                firstIsCube1 = true;
            }
            else
            {
                firstIsCube1 = false;
            }
            switch (firstIsCube1 ? 1 : 0)
            {
                case 1:
                    GameObject _m_cube = Instantiate<GameObject>(m_cube1);
                    list.Add(_m_cube);
                    GameObject _m_cube1 = Instantiate<GameObject>(m_cube2);
                    list.Add(_m_cube1);
                    break;
                case 0:
                    GameObject _m_cube2 = Instantiate<GameObject>(m_cube2);
                    list.Add(_m_cube2);
                    GameObject _m_cube3 = Instantiate<GameObject>(m_cube1);
                    list.Add(_m_cube3);
                    break;
            }
        }

        GameObject _m_empty = Instantiate<GameObject>(m_empty);
        m_listempty.Add(_m_empty);

        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.parent = _m_empty.transform;
            // The same column and row layout as the answer grid is used; with a = -1.35, index 36
            // sits 3 steps right of -1.35 and 6 steps above -3.
            list[i].transform.position = new Vector2(a + m_cubewidth * (i / 10), -3+ m_cubehieght * (i % 10));

            // Only child 2 is visible, so cells start empty; setting child 1 on later shades a
            // cell.
            list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Builds ten model strips at x = a, left to right at the answer strips' height.
    /// </summary>
    void Init10border(float a,List<GameObject> list)
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject _m_cube = Instantiate<GameObject>(m_cubeL1);
            list.Add(_m_cube);
            GameObject _m_cube1 = Instantiate<GameObject>(m_cubeL2);
            list.Add(_m_cube1);
        }

        GameObject _m_empty = Instantiate<GameObject>(m_empty);
        m_listempty.Add(_m_empty);

        for(int i=0;i<list.Count;i++)
        {
            list[i].transform.parent = _m_empty.transform;
            // Strip i sits i steps right of a, and SubmitAnswer later slides strip i onto answer
            // strip i.
            list[i].transform.position = new Vector2(a + m_cubewidth * i, -1.12f);

            for (int j = 1; j < list[i].transform.childCount; j++)
            {
                list[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }

            // These settings are the reverse of Initcube10: child 0 of each sub-part is off and
            // the strip's child 0 is active.
            list[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Turns off every answer collider, so no cell reacts after the result until NewTest rebuilds
    /// them.
    /// </summary>
    void TurnOnBox()
    {
        for (int i = 0; i < m_listCube.Count; i++)
        {
            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
        }

        for(int i=0;i<m_listCubeL.Count;i++)
        {
            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// This is the success path: the answer cells are locked and Finish advances the question.
    /// </summary>
    void PassTrouble()
    {
        TurnOnBox();
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// This is the failure path, reached through Invoke from Examine and Examine2 after the drop
    /// animation.
    /// </summary>
    void Failing()
    {
        TurnOnBox();
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// Tears down everything built for the question, including templates and the line canvas, then
    /// rebuilds from the operand lists at m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        m_listvecStop.Clear();
        m_listvecStart.Clear();

        // m_listTopic also holds m_symbol and m_listdecirmais holds m_equal, so the shared sign
        // objects are destroyed with these lists.
        DesstroyList(m_listTopic);

        DesstroyList(m_listText);
        
        DesstroyList(m_listCube);
        DesstroyList(m_listCube1);
        DesstroyList(m_listCube2);
        DesstroyList(m_listCube3);

        DesstroyList(m_listCubeL);
        DesstroyList(m_listempty);
        DesstroyList(m_listflowers);
        DesstroyList(m_listdecirmais);

        m_duringAnimation = false;
        // The spacing is measured again in BuildSectionUI from the new templates.
        m_cubewidth = 0 ;
        m_cubehieght = 0;
        m_llength = 0;

        // Templates are recreated by BuildSectionUI, so every question starts from fresh clones.
        Destroy(m_equal);
        Destroy(m_cube1);
        Destroy(m_cube2);
        Destroy(m_cubeL1);
        Destroy(m_cubeL2);
        Destroy(m_L);
        Destroy(m_bj);
        Destroy(m_text);
        Destroy(m_empty);
        Destroy(m_grade);
        Destroy(m_decimals);
        Destroy(m_symbol);

        // Removing VectorCanvas clears any guide lines left from an interrupted animation.
        if (GameObject.Find("VectorCanvas")!=null)
        {
            Destroy(GameObject.Find("VectorCanvas"));
        }

        // draw is left false afterwards, so the next drawBundleLines call configures whichever
        // VectorCanvas exists then.
        draw = true;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
        draw = false;
    }

    /// <summary>
    /// Destroys each object and then empties the list. Destroy takes effect at frame end, and
    /// clearing drops the references at once.
    /// </summary>
    void DesstroyList(List<GameObject> list)
    {
        for(int i=0;i<list.Count;i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    void StartAnimation()
    {
    }


    /// <summary>
    /// Success advances the question index before reporting progress; failure leaves it, so a
    /// rebuild repeats the same operands.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // For example, the second correct answer gives 2 / 6 ≈ 0.333.
            float progress = (float)m_currentTest / (float)m_maxTest;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
    }

    /// <summary>
    /// Replaces the drawn guide lines with one line per entry in the point lists, then sets up
    /// VectorCanvas once per reset of draw.
    /// </summary>
    void drawBundleLines()
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        // The start and stop lists must have equal length, because entry i of each forms one line.
        for (int i = 0; i < m_listvecStart.Count; i++)
        {
            // The shared point buffer is overwritten for each line before that line is created.
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];
            line = new VectorLine("Line", linePoints, base.p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(66, 66, 66, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // World-space rendering with sortingOrder 10 puts the lines in the scene among the sprites
        // instead of on a screen overlay; draw stops this from being repeated on later calls.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
}
