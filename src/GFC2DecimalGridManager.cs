/*
 * Runs a decimal-grid exercise in which the player shades cells to match a fraction and its
 * decimal. Tenths use a row of ten strips, hundredths use a 10-by-10 grid, and levels above 2 ask
 * for the sum of a tenths value and a hundredths value on the 100-cell grid. Start loads prefabs,
 * draws six rounds of random values and lets BuildSectionUI spawn the question and the player's
 * grid for m_currentTest. Committing a pick starts Submit or SubmitAnswer, which animate reference
 * grids and connector lines and then call Examine or Examine2 to judge the pick and report through
 * Finish. NewTest destroys everything spawned and rebuilds the round.
 */
#region

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

#endregion

/// <summary>
/// Grid cells are named "C" followed by a 1-based number. Every input handler and both checks parse
/// the text after "C" to learn how many cells to shade or compare, so cell names must keep exactly
/// that form.
/// </summary>
public class GFC2DecimalGridManager : SectionManager
{
    /// <summary>
    /// Scene copies of the loaded prefabs, made in BuildSectionUI. Every later Instantiate of a
    /// cell, strip, fraction or decimal clones one of these rather than the prefab itself, and
    /// NewTest destroys and recreates them each round.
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
    /// The cell under the pointer in the latest event that reached the selection code.
    /// </summary>
    private GameObject m_obj;
    /// <summary>
    /// The cell last previewed or clicked. Examine and Examine2 read its number as the player's
    /// answer, and the tablet confirm button reads its name, so a preview must have set it before
    /// the confirm button is pressed.
    /// </summary>
    private GameObject m_pickedCell;

    /// <summary>
    /// Parallel lists: entry k of the start list and entry k of the stop list form one connector
    /// line in drawBundleLines. They are filled together and cleared together so their lengths stay
    /// equal.
    /// </summary>
    private List<Vector2> m_listvecStart = new List<Vector2>();
    private List<Vector2> m_listvecStop = new List<Vector2>();

    /// <summary>
    /// Fraction displays. At levels 0 to 2 this holds one fraction. Above level 2 it holds [first
    /// fraction, symbol, second fraction, symbol], and both symbol entries are the same m_symbol
    /// object.
    /// </summary>
    private List<GameObject> m_listTopic = new List<GameObject>();
    /// <summary>
    /// Decimal displays, as [decimal, equal sign] at levels 0 to 2 or [first decimal, equal sign,
    /// second decimal] above level 2. Index 1 is the equal sign that the submit coroutines move
    /// beside each flying copy.
    /// </summary>
    private List<GameObject> m_listdecirmais = new List<GameObject>();
    private List<GameObject> m_listText = new List<GameObject>();
    /// <summary>
    /// m_listCube is the player's 100-cell grid in order C1 to C100. m_listCubeL is the player's
    /// ten strips, C1 to C10.
    /// </summary>
    private List<GameObject> m_listCube = new List<GameObject>();
    /// <summary>
    /// m_listCube1 is the reference or first-term grid built during submission, m_listCube2 the
    /// second-term grid, and m_listCube3 the combined grid built by SubmitAnswer.
    /// </summary>
    private List<GameObject> m_listCube1 = new List<GameObject>();
    private List<GameObject> m_listCube2 = new List<GameObject>();
    private List<GameObject> m_listCube3 = new List<GameObject>();
    private List<GameObject> m_listCubeL = new List<GameObject>();
    /// <summary>
    /// One parent object for each grid built, so NewTest can destroy the parents along with the
    /// cells.
    /// </summary>
    private List<GameObject> m_listempty = new List<GameObject>();
    /// <summary>
    /// Shaded pieces that SubmitAnswer carries from the second-term grid onto the first-term grid.
    /// </summary>
    private List<GameObject> m_listflowers = new List<GameObject>();
    /// <summary>
    /// Index 0 holds 10 and index 1 holds 100. The int parameter a of InitTopicGrade and
    /// InitTopicDecimals picks between them.
    /// </summary>
    private List<int> m_listdenominator = new List<int>();
    /// <summary>
    /// Per-round numerators, each with m_maxTest entries indexed by m_currentTest. The lists hold
    /// tenths (1 to 9), hundredths (1 to 99), and the hundredths paired with that round's tenths in
    /// sum mode.
    /// </summary>
    private List<int> m_listmolecule = new List<int>();
    private List<int> m_listmolecule100 = new List<int>();
    private List<int> m_listmixtrue100 = new List<int>();

    /// <summary>
    /// Step between neighbouring columns or strips, and between rows, measured in BuildSectionUI.
    /// </summary>
    private float m_cubewidth;
    private float m_cubehieght;
    private float m_llength;

    /// <summary>
    /// Scratch values for the random draw. The m_last fields keep the previous round's value for
    /// the no-repeat rule.
    /// </summary>
    private int m_tenths;
    private int m_lastTenths;
    private int m_hundredths;
    private int m_lastHundredths;
    private int m_mixedHundredths;
    private int m_lastMixedHundredths;

    /// <summary>
    /// Index of the current round into the per-round lists. Only Finish changes it, and only on a
    /// correct answer.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a pick is committed. MouseActions ignores every event while it is set; NewTest
    /// clears it.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Number of rounds drawn, and the denominator of the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 6;
    /// <summary>
    /// Mode selector: 0 is tenths, 1 is hundredths, 2 alternates the two by round parity, and
    /// anything above 2 is the sum mode.
    /// </summary>
    private int m_currentLevel;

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
    /// The last line built, all lines currently on screen, and the two-point buffer each new line
    /// is built from.
    /// </summary>
    private VectorLine line;
    private List<VectorLine> ListLines = new List<VectorLine>();
    private Vector2[] linePoints = new[] {Vector2.zero, Vector2.zero};
    /// <summary>
    /// Gates the Vectrosity canvas setup at the end of drawBundleLines.
    /// </summary>
    private bool draw = false;

    /// <summary>
    /// The order matters. Prefabs must be loaded and the round values drawn before BuildSectionUI
    /// indexes them. InitAllfont edits the text prefab before BuildSectionUI clones it into m_text.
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

    private void Update() { }

    /// <summary>
    /// Loads each prefab by name from the base class's asset bundle; the names must match entries
    /// in that bundle.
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
    /// Fills the per-round lists once. Each list gets m_maxTest entries, so m_currentTest values 0
    /// to 5 index all of them.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Index 0 is the tenths denominator and index 1 the hundredths denominator.
        m_listdenominator.Add(10);
        m_listdenominator.Add(100);

        for (var i = 0; i < m_maxTest; i++)
        {
            // Repeats the draw while it equals the previous round's tenths, so two neighbouring
            // rounds never ask for the same tenths value. Random.Range with ints excludes the
            // upper bound, so m_tenths is 1 to 9.
            do
            {
                m_tenths = Random.Range(1, 10);
            } while (m_lastTenths == m_tenths);

            m_lastTenths = m_tenths;
            m_listmolecule.Add(m_tenths);
            do
            {
                // Same no-repeat rule as the tenths, drawing 1 to 99 so any value fits the
                // 100-cell grid.
                m_hundredths = Random.Range(1, 100);
            } while (m_lastHundredths == m_hundredths);

            m_lastHundredths = m_hundredths;
            m_listmolecule100.Add(m_hundredths);
            do
            {
                // The exclusive upper bound 100 - 10 × tenths keeps 10 × tenths + this value at or
                // below 99: tenths 3 allows 1 to 69, and tenths 9 allows 1 to 9. SubmitAnswer
                // depends on this when it moves pieces into strip tenths + i / 10 or cell
                // hundredths + i.
                m_mixedHundredths = Random.Range(1, 100 - m_tenths * 10);
            } while (m_lastMixedHundredths == m_mixedHundredths);

            m_lastMixedHundredths = m_mixedHundredths;
            m_listmixtrue100.Add(m_mixedHundredths);
        }
    }

    /// <summary>
    /// Appends each direct child of obj to list in child order, without clearing the list first.
    /// </summary>
    private void Extract(GameObject obj, List<GameObject> list)
    {
        for (var i = 0; i < obj.transform.childCount; i++)
        {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }

    private void SOS()
    {
    }

    /// <summary>
    /// Re-enables input by clearing the animation flag.
    /// </summary>
    private void CanClick()
    {
        m_duringAnimation = false;
    }

    /// <summary>
    /// Positions the base class's beacons and player, spawns the template copies, measures cell
    /// size, then builds the question and the player's grid for the current level and round. The
    /// point (100, 100) is where this class parks objects it is not showing; the equal sign is sent
    /// back there later to hide it.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_beaconLeft.transform.position = new Vector2(-12, 0);
        p_player.transform.position = new Vector2(-9, -4.14f);
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);

        // The background prefab is instantiated only so its sprite can be copied onto the scene
        // object named "Background".
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite =
            m_bj.GetComponent<SpriteRenderer>().sprite;

        m_cube1 = Instantiate(m_cube1Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_cube2 = Instantiate(m_cube2Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_cubeL1 = Instantiate(m_cubeL1Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_cubeL2 = Instantiate(m_cubeL2Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_L = Instantiate(m_LPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_empty = Instantiate(m_emptyPrefabs, new Vector2(0, 0), Quaternion.Euler(0f, 0f, 0f));
        m_grade = Instantiate(m_gradePrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_decimals = Instantiate(m_decimalsPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_symbol = Instantiate(m_symbolPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_equal = Instantiate(m_equalPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        // Each step is the size of cube1's child-2 sprite minus the width of the L sprite, so
        // neighbouring cells sit closer together than their full size by that amount. These values
        // must be set before Initcube10 or Initcube100 place cells; NewTest zeroes them and this
        // recomputes them.
        m_llength = m_L.GetComponent<SpriteRenderer>().bounds.size.x;
        m_cubewidth = m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.x - m_llength;
        m_cubehieght = m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.y - m_llength;
        // Level 2 picks the mode by round parity: round 0 uses tenths and round 3 uses hundredths.
        // Levels above 2 match no case here and are built by the block below.
        switch (m_currentLevel)
        {
            case 0:
                // With false, no symbol follows the fraction; with true, an equal sign follows the
                // decimal. The lists become [fraction] and [decimal, equal sign].
                InitTopicGrade(m_listmolecule[(m_currentTest)], 0, false);
                InitTopicDecimals(m_listmolecule[(m_currentTest)], 0, true);
                Initcube10();
                break;
            case 1:
                InitTopicGrade(m_listmolecule100[(m_currentTest)], 1, false);
                InitTopicDecimals(m_listmolecule100[(m_currentTest)], 1, true);
                Initcube100();
                break;
            case 2:
                if (m_currentTest % 2 == 0)
                {
                    InitTopicGrade(m_listmolecule[(m_currentTest)], 0, false);
                    InitTopicDecimals(m_listmolecule[(m_currentTest)], 0, true);
                    Initcube10();
                }
                else
                {
                    InitTopicGrade(m_listmolecule100[(m_currentTest)], 1, false);
                    InitTopicDecimals(m_listmolecule100[(m_currentTest)], 1, true);
                    Initcube100();
                }
                break;
            default:
                break;
        }

        // Even rounds put the tenths term first and odd rounds the hundredths term first. For
        // tenths 3 and hundredths 25, an even round shows 3/10 and 25/100 with decimals 0.3 and
        // 0.25. Every call except the last decimal adds a symbol or equal sign, giving the
        // four-entry and three-entry layouts the submit code indexes.
        if (m_currentLevel > 2)
        {
            if (m_currentTest % 2 == 0)
            {
                InitTopicGrade(m_listmolecule[(m_currentTest)], 0, true);
                InitTopicGrade(m_listmixtrue100[(m_currentTest)], 1, true);
                InitTopicDecimals(m_listmolecule[(m_currentTest)], 0, true);
                InitTopicDecimals(m_listmixtrue100[(m_currentTest)], 1, false);
            }
            else
            {
                InitTopicGrade(m_listmixtrue100[(m_currentTest)], 1, true);
                InitTopicGrade(m_listmolecule[(m_currentTest)], 0, true);
                InitTopicDecimals(m_listmixtrue100[(m_currentTest)], 1, true);
                InitTopicDecimals(m_listmolecule[(m_currentTest)], 0, false);
            }

            Initcube100();

            // Decimals go to x = -2.5, -1 and 0.5 on y = 4. The shared symbol then takes a spot
            // near the middle slot and the equal sign is parked, so the question reads first
            // decimal, symbol, second decimal.
            for (var i = 0; i < m_listdecirmais.Count; i++)
            {
                m_listdecirmais[i].transform.position = new Vector2(-2.5f + i * 1.5f, 4);
            }

            m_listTopic[1].transform.position = new Vector2(-1.29f, 4.1f);
            m_listdecirmais[1].transform.position = new Vector2(100, 100);
        }
    }

    /// <summary>
    /// Builds the player's 100-cell grid, named C1 to C100 column by column from the bottom-left.
    /// </summary>
    private void Initcube100()
    {
        for (var i = 0; i < 50; i++)
        {
            // Each pass adds two cells, so five passes fill one column of ten. Passes whose i / 5
            // is even put cube1 first; the others put cube2 first. Neighbouring columns therefore
            // start with opposite kinds, and the two kinds alternate both across and up.
            if ((i / 5 == 0) || (i / 5 == 2) || (i / 5 == 4) || (i / 5 == 6) || (i / 5 == 8) || (i / 5 == 10))
            {
                var obj1 = Instantiate(m_cube1);
                m_listCube.Add(obj1);
                var obj2 = Instantiate(m_cube2);
                m_listCube.Add(obj2);
            }
            else
            {
                var obj1 = Instantiate(m_cube2);
                m_listCube.Add(obj1);
                var obj2 = Instantiate(m_cube1);
                m_listCube.Add(obj2);
            }
        }

        var empty = Instantiate(m_empty);
        m_listempty.Add(empty);
        for (var i = 0; i < m_listCube.Count; i++)
        {
            m_listCube[i].transform.parent = empty.transform;
            // The name carries the 1-based list position, so C38 is list index 37.
            m_listCube[i].name = "C" + (i + 1) + "";
            // Index i goes to column i / 10 and row i % 10, counted from the bottom. Index 37
            // lands in column 3, row 7, at x = -6 + 3 × width and y = -3 + 7 × height.
            m_listCube[i].transform.position = new Vector2(-6f + (m_cubewidth * (i / 10)),
                -3f + m_cubehieght * (i % 10));
            // Colliders let pointer events reach the cell. A commit turns them off for the shaded
            // cells, and TurnOnBox turns all of them off.
            m_listCube[i].GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Builds the player's ten strips, alternating the two strip prefabs along one row at y = -1.12
    /// and naming them C1 to C10.
    /// </summary>
    private void Initcube10()
    {
        for (var i = 0; i < 5; i++)
        {
            var obj1 = Instantiate(m_cubeL1);
            m_listCubeL.Add(obj1);
            var obj2 = Instantiate(m_cubeL2);
            m_listCubeL.Add(obj2);
        }

        var empty = Instantiate(m_empty);
        m_listempty.Add(empty);
        for (var i = 0; i < m_listCubeL.Count; i++)
        {
            m_listCubeL[i].transform.parent = empty.transform;
            m_listCubeL[i].name = "C" + (i + 1) + "";
            m_listCubeL[i].transform.position = new Vector2(-6f + (m_cubewidth * i), -1.12f);
            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = true;
            // Children from index 1 up are the strip's segments, and their child-0 sprites are
            // shown. Child 0 of the strip is deactivated. Init10border does the reverse for
            // reference copies.
            for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
            {
                m_listCubeL[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            m_listCubeL[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns a fraction with numerator b over m_listdenominator[a], hidden at scale 0 until a
    /// submit coroutine reveals it. When bl is true, the shared m_symbol is appended after it.
    /// </summary>
    private void InitTopicGrade(int b, int a, bool bl)
    {
        var grade = Instantiate(m_grade);
        m_listTopic.Add(grade);
        if (bl)
        {
            m_listTopic.Add(m_symbol);
        }
        // Child 0 holds the numerator and child 2 the denominator. Examine, Examine2, Submit2 and
        // SubmitAnswer parse these texts back as the round's values, so they must stay plain
        // integers such as "10" or "100".
        grade.transform.GetChild(0).GetComponent<TextMesh>().text = "" + b + "";
        grade.transform.GetChild(2).GetComponent<TextMesh>().text = "" + m_listdenominator[(a)] + "";
        grade.transform.position = new Vector2(-1, 4);
        grade.transform.localScale = new Vector2(0, 0);
    }

    /// <summary>
    /// Spawns the decimal text b / m_listdecirmais denominator as a float: b = 7 with a = 0 gives
    /// 0.7, and b = 45 with a = 1 gives 0.45. When bl is true, m_equal is appended after it.
    /// </summary>
    private void InitTopicDecimals(int b, int a, bool bl)
    {
        var decimals = Instantiate(m_decimals);
        m_listdecirmais.Add(decimals);
        if (bl)
        {
            m_listdecirmais.Add(m_equal);
        }
        decimals.transform.GetComponent<TextMesh>().text = "" + (float) b / m_listdenominator[(a)] + "";
        decimals.transform.position = new Vector2(-1f, 4f);
    }

    /// <summary>
    /// Rebuilds the current round. m_currentTest is unchanged, so the same values come back.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// On a tablet, pointing at a cell ("enter") previews the selection and arms the confirm
    /// button. Pressing the confirm button ("down") commits the last previewed cell stored in
    /// m_pickedCell.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Any sender other than the confirm button becomes the current pointer target.
        if (sender != p_iOSConfirmButton)
            m_obj = sender;
        if (sender != p_iOSConfirmButton)
        {
            var isClickPrefab = sender.name.Substring(0, 1);
            // A new preview replaces the old one: shading from the last preview is cleared first,
            // then cells C1 to Cn are shaded.
            if (isClickPrefab == "C" && eventString == "enter")
            {
                ChangeiOSConfirmButton(true);
                m_obj = sender;
                // Level 0 clears every strip. The other levels clear only cells whose collider is
                // still enabled, so cells fixed by a commit keep their shading.
                if (m_currentLevel == 0)
                {
                    for (var i = 0; i < m_listCubeL.Count; i++)
                    {
                        for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                        {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled =
                                false;
                        }
                    }
                }
                else if (m_currentLevel == 1)
                {
                    for (var i = 0; i < m_listCube.Count; i++)
                    {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
                else if (m_currentLevel == 2)
                {
                    if (m_currentTest % 2 == 0)
                    {
                        for (var i = 0; i < m_listCubeL.Count; i++)
                        {
                            if (m_listCubeL[i].GetComponent<BoxCollider2D>().enabled)
                            {
                                for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                {
                                    m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled
                                        = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (var i = 0; i < m_listCube.Count; i++)
                        {
                            if (m_listCube[i].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                }
                else if (m_currentLevel > 2)
                {
                    for (var i = 0; i < m_listCube.Count; i++)
                    {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }

                // Shades list indices 0 to n - 1. On the 100 grid, C37 shades three full columns
                // plus seven cells of the fourth.
                if (m_currentLevel == 0)
                {
                    for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                    {
                        for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                        {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled =
                                true;
                        }
                    }
                }
                else if (m_currentLevel == 1)
                {
                    for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                else if (m_currentLevel == 2)
                {
                    if (m_currentTest % 2 == 0)
                    {
                        for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>()
                                    .enabled = true;
                        }
                    }
                    else
                    {
                        for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                else if (m_currentLevel > 2)
                {
                    for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }

                // Remembered so that the confirm button commits exactly this preview.
                m_pickedCell = m_obj;
            }
        }

        if (sender == p_iOSConfirmButton)
        {
            // m_pickedCell must already hold a cell from an earlier "enter". Only the "C" name prefix
            // marks a grid cell.
            var isClickPrefab = m_pickedCell.name.Substring(0, 1);
            if (isClickPrefab == "C" && eventString == "down")
            {
                // Hides the confirm button and blocks input. The shading is fixed and the shaded
                // cells lose their colliders, so later clears skip them.
                ChangeiOSConfirmButton(false);
                m_duringAnimation = true;
                if (m_currentLevel == 0)
                {
                    for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                    {
                        for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                        {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled =
                                true;
                        }
                        m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                else if (m_currentLevel == 1)
                {
                    for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                else if (m_currentLevel == 2)
                {
                    if (m_currentTest % 2 == 0)
                    {
                        for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>()
                                    .enabled = true;
                            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else
                    {
                        for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                }
                else if (m_currentLevel > 2)
                {
                    for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }

                // Levels 0 to 2 check a single fraction; higher levels check the sum.
                if (m_currentLevel < 3)
                    StartCoroutine(Submit());
                if (m_currentLevel > 2)
                    StartCoroutine(SubmitAnswer());
            }
        }
    }

    /// <summary>
    /// Entry point for pointer events. Events are ignored while a submission animates, then the
    /// base class handles them, then handling stops if the base reports blocked. After that come
    /// the redo button, status-bar children, and finally grid cells through the tablet or desktop
    /// path.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        // Redo rebuilds the round and hides the confirm button so no stale preview can be
        // confirmed.
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Status-bar children are left to the base class alone.
        if (sender.transform.parent == p_statusBar.transform)
            return;
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // On desktop, "enter" previews, "exit" clears and "down" commits. A first character of
            // "C" marks a grid cell; other senders are ignored here.
            var isClickPrefab = sender.name.Substring(0, 1);
            if (isClickPrefab == "C")
            {
                // The preview adds shading without clearing first; the exit event of the previous
                // cell is what removes its shading.
                if (eventString == "enter")
                {
                    m_obj = sender;
                    if (m_currentLevel == 0)
                    {
                        for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                            {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled =
                                    true;
                            }
                        }
                    }
                    else if (m_currentLevel == 1)
                    {
                        for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                    else if (m_currentLevel == 2)
                    {
                        if (m_currentTest % 2 == 0)
                        {
                            for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                            {
                                for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                {
                                    m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>()
                                        .enabled = true;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                    else if (m_currentLevel > 2)
                    {
                        for (var i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }

                    m_pickedCell = m_obj;
                }

                // A click commits the clicked cell itself, whatever was previewed before.
                if (eventString == "down")
                {
                    m_pickedCell = sender;
                    // Input stays blocked from here until NewTest resets the flag.
                    m_duringAnimation = true;
                    if (m_currentLevel == 0)
                    {
                        for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                            {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled =
                                    true;
                            }
                            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else if (m_currentLevel == 1)
                    {
                        for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else if (m_currentLevel == 2)
                    {
                        if (m_currentTest % 2 == 0)
                        {
                            for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                            {
                                for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                {
                                    m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>()
                                        .enabled = true;
                                }
                                m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                            {
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                                m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                            }
                        }
                    }
                    else if (m_currentLevel > 2)
                    {
                        for (var i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }

                    if (m_currentLevel < 3)
                        StartCoroutine(Submit());
                    if (m_currentLevel > 2)
                        StartCoroutine(SubmitAnswer());
                }

                // Level 0 clears all strips without checking colliders. This path only runs before
                // a commit, because a commit sets m_duringAnimation and every later event returns
                // early.
                if (eventString == "exit")
                {
                    if (m_currentLevel == 0)
                    {
                        for (var i = 0; i < m_listCubeL.Count; i++)
                        {
                            for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                            {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled =
                                    false;
                            }
                        }
                    }
                    else if (m_currentLevel == 1)
                    {
                        for (var i = 0; i < m_listCube.Count; i++)
                        {
                            if (m_listCube[i].GetComponent<BoxCollider2D>().enabled)
                            {
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    else if (m_currentLevel == 2)
                    {
                        if (m_currentTest % 2 == 0)
                        {
                            for (var i = 0; i < m_listCubeL.Count; i++)
                            {
                                if (m_listCubeL[i].GetComponent<BoxCollider2D>().enabled)
                                {
                                    for (var j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                    {
                                        m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>()
                                            .enabled = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (var i = 0; i < m_listCube.Count; i++)
                            {
                                if (m_listCube[i].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    }
                    else if (m_currentLevel > 2)
                    {
                        for (var i = 0; i < m_listCube.Count; i++)
                        {
                            if (m_listCube[i].GetComponent<BoxCollider2D>().enabled)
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
    /// Points the text prefab at the default Chinese font and its material. It must run before
    /// BuildSectionUI clones the prefab into m_text, or the copy keeps the old font.
    /// </summary>
    private void InitAllfont()
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Check animation for levels 0 to 2. A copy of the decimal flies aside and the fraction
    /// appears. A reference grid is linked first to the denominator and then, with its first cells
    /// shaded, to the numerator. The grid then slides over the player's grid before Examine runs,
    /// about 4.4 seconds after the commit in total.
    /// </summary>
    private IEnumerator Submit()
    {
        // The copy flies to (1.5, 4) in 0.8 s. The 0.9 s wait lets it land before other items are
        // placed relative to it.
        var obj = Instantiate(m_text, m_listdecirmais[0].transform.position, Quaternion.identity);
        m_listText.Add(obj);
        obj.GetComponent<TextMesh>().text = m_listdecirmais[0].GetComponent<TextMesh>().text;
        m_listdecirmais[0].GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        iTween.MoveTo(obj, iTween.Hash(
            "x", 1.5f,
            "y", 4,
            "time", 0.8f,
            "easetype", iTween.EaseType.easeInCubic
        ));
        yield return new WaitForSeconds(0.9f);
        // The equal sign goes 1.5 right of the landed copy, and the fraction goes 2.5 right and
        // 0.5 lower. Scale 1 makes the fraction visible.
        m_listdecirmais[1].transform.position = new Vector2(obj.transform.position.x + 1.5f,
            obj.transform.position.y + 0.1f);
        m_listTopic[0].transform.position = new Vector2(obj.transform.position.x + 2.5f, obj.transform.position.y - 0.5f);
        m_listTopic[0].transform.localScale = new Vector2(1, 1);

        // The reference grid is the same kind as the player's, with its left edge at x = 2. Each
        // of its cells gets a line to a point 1 below the denominator text.
        if ((m_currentLevel == 0) || ((m_currentLevel == 2) && (m_currentTest % 2 == 0)))
        {
            Init10border(2f, m_listCube1);

            for (var i = 0; i < m_listCube1.Count; i++)
            {
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[0].transform.GetChild(2).transform.position.x,
                    m_listTopic[0].transform.GetChild(2).transform.position.y - 1));
            }
        }
        else if ((m_currentLevel == 1) || ((m_currentLevel == 2) && (m_currentTest % 2 == 1)))
        {
            Init100border(2f, m_listCube1);

            for (var i = 0; i < m_listCube1.Count; i++)
            {
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[0].transform.GetChild(2).transform.position.x,
                    m_listTopic[0].transform.GetChild(2).transform.position.y - 1));
            }
        }
        // Clearing the flag lets drawBundleLines set up the Vectrosity canvas.
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();

        // The denominator lines are removed before the numerator step draws its own.
        for (var i = 0; i < ListLines.Count; i++)
            VectorLine.Destroy(ListLines);

        ListLines.Clear();

        yield return new WaitForSeconds(0.9f);
        // Shades the first numerator cells of the reference grid and links each of them to the
        // numerator. For 7/10, strips 0 to 6 are shaded.
        if ((m_currentLevel == 0) || ((m_currentLevel == 2) && (m_currentTest % 2 == 0)))
        {
            for (var i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                for (var j = 1; j < m_listCube1[i].transform.childCount; j++)
                    m_listCube1[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[0].transform.GetChild(0).transform.position.x,
                    m_listTopic[0].transform.GetChild(0).transform.position.y - 1));
            }
        }
        else if ((m_currentLevel == 1) || ((m_currentLevel == 2) && (m_currentTest % 2 == 1)))
        {
            for (var i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                m_listCube1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[0].transform.GetChild(0).transform.position.x,
                    m_listTopic[0].transform.GetChild(0).transform.position.y - 1));
            }
        }
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();

        for (var i = 0; i < ListLines.Count; i++)
            VectorLine.Destroy(ListLines);

        ListLines.Clear();
        // Hides the fraction, the equal sign and the flying copy before the overlay slide.
        m_listTopic[0].transform.localScale = new Vector2(0, 0);
        m_listdecirmais[1].transform.position = new Vector2(100, 100);
        obj.transform.localScale = new Vector2(0, 0);

        // Each reference cell slides only horizontally to the x of the player's matching cell. The
        // reference and player grids are placed with the same y rule, so the two end up
        // overlapping.
        for (var i = 0; i < m_listCube1.Count; i++)
        {
            if ((m_currentLevel == 0) || ((m_currentLevel == 2) && (m_currentTest % 2 == 0)))
            {
                iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash(
                    "x", m_listCubeL[i].transform.position.x,
                    "time", 1.5f,
                    "easetype", iTween.EaseType.easeInCubic
                ));
            }
            else if ((m_currentLevel == 1) || ((m_currentLevel == 2) && (m_currentTest % 2 == 1)))
            {
                iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash(
                    "x", m_listCube[i].transform.position.x,
                    "time", 1.5f,
                    "easetype", iTween.EaseType.easeInCubic
                ));
            }
        }
        // The 1.6 s wait covers the 1.5 s slide.
        yield return new WaitForSeconds(1.6f);
        Examine();
    }

    /// <summary>
    /// Compares the picked cell number with the numerator and passes on a match. On a mismatch it
    /// drops the differing cells, marks the first one with the middle beacon 0.3 to its left, and
    /// calls Failing 0.6 s later, after the 0.5 s drop tweens have played.
    /// </summary>
    private void Examine()
    {
        // This is a text comparison: "C7" matches the numerator text "7".
        if (m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1) ==
            m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)
        {
            PassTrouble();
        }
        if (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) >
            int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text))
        {
            // Too many strips: the player's extra strips, from index numerator up to pick - 1,
            // drop 2.6 units. With numerator 4 and pick C6, strips C5 and C6 drop.
            if ((m_currentLevel == 0) || ((m_currentLevel == 2) && (m_currentTest % 2 == 0)))
            {
                for (var i = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
                    i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
                    i++)
                {
                    iTween.MoveTo(m_listCubeL[i].gameObject, iTween.Hash(
                        "y", m_listCubeL[i].gameObject.transform.position.y - 2.6f,
                        "time", 0.5f,
                        "easetype", iTween.EaseType.easeInCubic
                    ));
                }
                // The beacon marks the first extra strip, which is at list index numerator.
                p_beaconMiddle.transform.position = new Vector2(
                    m_listCubeL[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)]
                        .transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            else if ((m_currentLevel == 1) || ((m_currentLevel == 2) && (m_currentTest % 2 == 1)))
            {
                for (var i = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
                    i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
                    i++)
                {
                    // With more than five extra cells, each drops 2.6 units. Otherwise cell k
                    // moves to y = -5.5 + height × (pick - k): numerator 40 and pick C43 send
                    // cells 40, 41 and 42 to -5.5 + 3h, 2h and h.
                    if (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) -
                        int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) > 5)
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash(
                            "y", m_listCube[i].gameObject.transform.position.y - 2.6f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash(
                            "y", -5.5f +
                                 m_cubehieght *
                                 (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) - i),
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(
                    m_listCube[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)]
                        .transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
        // Too few: the cells that are missing are taken from the overlaid reference grid, from
        // index pick up to numerator - 1. With pick C2 and numerator 5, reference items 2, 3 and 4
        // drop.
        if (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) <
            int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text))
        {
            if ((m_currentLevel == 0) || ((m_currentLevel == 2) && (m_currentTest % 2 == 0)))
            {
                for (var i = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
                    i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
                    i++)
                {
                    iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash(
                        "y", m_listCube1[i].transform.position.y - 2.6f,
                        "time", 0.5f,
                        "easetype", iTween.EaseType.easeInCubic
                    ));
                }
                // The beacon marks the first missing reference cell, at list index pick.
                p_beaconMiddle.transform.position = new Vector2(
                    m_listCube1[int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1))].transform.position.x -
                    0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            else if ((m_currentLevel == 1) || ((m_currentLevel == 2) && (m_currentTest % 2 == 1)))
            {
                for (var i = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
                    i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
                    i++)
                {
                    if (int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) -
                        int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) > 5)
                    {
                        iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash(
                            "y", m_listCube1[i].transform.position.y - 2.6f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash(
                            "y", -5.5f +
                                 m_cubehieght *
                                 (int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) - i),
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(
                    m_listCube1[int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1))].transform.position.x -
                    0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
    }

    /// <summary>
    /// Sum-mode check. Each Submit2 waits 0.9 + 0.5 + 0.9 + 0.5 = 2.8 s, so the 3 s waits let each
    /// term finish before the next begins.
    /// </summary>
    private IEnumerator SubmitAnswer()
    {
        // The first term uses decimal and fraction index 0, with its grid at x = -1.35. The second
        // uses index 2, with its grid at x = 3.4.
        StartCoroutine(Submit2(0, -1.35f, new Vector2(-0.76f, 2.77f), m_listCube1));
        yield return new WaitForSeconds(3f);
        StartCoroutine(Submit2(2, 3.4f, new Vector2(4.25f, 2.77f), m_listCube2));
        yield return new WaitForSeconds(3f);

        // The second term's denominator decides the piece count: n/10 gives n × 10 pieces, one per
        // segment of n strips, and n/100 gives n pieces. For 3/10 that is 30 pieces.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (var i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text) * 10; i++)
            {
                // Each piece is a cube1 copy showing only its child-1 sprite, the same sprite the
                // selection code turns on to mark a cell.
                var obj = Instantiate(m_cube1);
                obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listflowers.Add(obj);
            }
        }
        else if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (var i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                var obj = Instantiate(m_cube1);
                obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listflowers.Add(obj);
            }
        }

        // Each piece sits on a shaded cell of the second grid, and that cell's shading is hidden
        // so the piece stands in for it. For /10, piece i goes to strip i / 10, segment i % 10, so
        // piece 23 goes to strip 2, child 4.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (var i = 0; i < m_listflowers.Count; i++)
            {
                m_listflowers[i].transform.position =
                    m_listCube2[i / 10].transform.GetChild((1 + (i % 10))).GetChild(1).transform.position;
                m_listCube2[i / 10].transform.GetChild((1 + (i % 10))).GetChild(1).GetComponent<SpriteRenderer>()
                    .enabled = false;
            }
        }
        else if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (var i = 0; i < m_listflowers.Count; i++)
            {
                m_listflowers[i].transform.position = m_listCube2[i].transform.GetChild(1).transform.position;
                m_listCube2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        // Pieces fly onto the first grid just past its shaded part. For /10 the target is strip
        // numerator + i / 10 at the same segment, so with numerator 3, piece 23 goes to strip 5.
        // For /100 the target is cell numerator + i. The draw range in InitGameVariables keeps
        // these indexes inside the grid.
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (var i = 0; i < m_listflowers.Count; i++)
            {
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash(
                    "x",
                    m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i / 10]
                        .transform.GetChild((1 + (i % 10))).GetChild(1).transform.position.x,
                    "y",
                    m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i / 10]
                        .transform.GetChild((1 + (i % 10))).GetChild(1).transform.position.y,
                    "time", 0.8f,
                    "easetype", iTween.EaseType.easeInCubic
                ));
            }
        }
        else if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (var i = 0; i < m_listflowers.Count; i++)
            {
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash(
                    "x",
                    m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i]
                        .transform.GetChild(1).transform.position.x,
                    "y",
                    m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i]
                        .transform.GetChild(1).transform.position.y,
                    "time", 0.8f,
                    "easetype", iTween.EaseType.easeInCubic
                ));
            }
        }

        yield return new WaitForSeconds(0.9f);

        // Hides both term grids and parks the pieces at the origin.
        for (var i = 0; i < m_listCube2.Count; i++)
        {
            m_listCube2[i].transform.localScale = new Vector2(0, 0);
        }

        for (var i = 0; i < m_listCube1.Count; i++)
        {
            m_listCube1[i].transform.localScale = new Vector2(0, 0);
        }

        for (var i = 0; i < m_listflowers.Count; i++)
        {
            m_listflowers[i].transform.position = new Vector2(0, 0);
        }

        // Builds the combined 100-cell grid where the first-term grid stood and shades 10 × tenths
        // + hundredths cells. For 3/10 + 25/100, both branches count 55: 30 + 25 when tenths come
        // first, 25 + 30 when hundredths come first.
        Init100border(-1.35f, m_listCube3);
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (var i = 0;
                i < 10 * int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) +
                m_listflowers.Count;
                i++)
            {
                m_listCube3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        else if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (var i = 0;
                i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) +
                m_listflowers.Count;
                i++)
            {
                m_listCube3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
        }

        // The temporary grids are destroyed; m_listCube3 is kept for Examine2 and is destroyed
        // later by NewTest.
        DesstroyList(m_listCube2);
        DesstroyList(m_listCube1);
        DesstroyList(m_listflowers);

        yield return new WaitForSeconds(0.3f);

        // Slides the combined grid onto the player's grid, as Submit does with its reference grid.
        for (var i = 0; i < m_listCube3.Count; i++)
        {
            iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash(
                "x", m_listCube[i].transform.position.x,
                "time", 0.8f,
                "easetype", iTween.EaseType.easeInCubic
            ));
        }

        yield return new WaitForSeconds(0.9f);
        Examine2();
    }

    /// <summary>
    /// The expected answer is 10 × tenths + hundredths. Here i is the pick, j the first numerator
    /// and n the second.
    /// </summary>
    private void Examine2()
    {
        var i = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
        var j = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
        var n = int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text);

        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            // With j = 3 over 10 and n = 25, the expected value is 55. A pick of C58 drops the
            // player's cells 55 to 57; there are fewer than six, so they go to -5.5 + 3h, 2h and
            // h.
            if (i == j * 10 + n)
            {
                PassTrouble();
            }
            if (i > j * 10 + n)
            {
                for (var k = j * 10 + n; k < i; k++)
                {
                    if (i - (j * 10 + n) > 5)
                    {
                        iTween.MoveTo(m_listCube[k].gameObject, iTween.Hash(
                            "y", m_listCube[k].gameObject.transform.position.y - 2.6f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube[k].gameObject, iTween.Hash(
                            "y", -5.5f + (i - k) * m_cubehieght,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                }
                // The beacon marks the first extra cell on the player's grid.
                p_beaconMiddle.transform.position = new Vector2(
                    m_listCube[j * 10 + n].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (i < j * 10 + n)
            {
                // Too few: the combined grid's cells from the pick up to the expected value minus
                // 1 drop.
                for (var k = i; k < j * 10 + n; k++)
                {
                    if (j * 10 + n - i > 5)
                    {
                        iTween.MoveTo(m_listCube3[k].gameObject, iTween.Hash(
                            "y", m_listCube3[k].gameObject.transform.position.y - 2.6f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube3[k].gameObject, iTween.Hash(
                            "y", -5.5f + (j * 10 + n - k) * m_cubehieght,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(
                    m_listCube3[i].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }

        // In odd rounds the /10 fraction is second, so the expected value is n × 10 + j.
        // BuildSectionUI gives each sum round exactly one /10 fraction, so only one of these two
        // blocks applies.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            if (i == n * 10 + j)
            {
                PassTrouble();
            }
            if (i > n * 10 + j)
            {
                for (var k = n * 10 + j; k < i; k++)
                {
                    if (i - (n * 10 + j) > 5)
                    {
                        iTween.MoveTo(m_listCube[k].gameObject, iTween.Hash(
                            "y", m_listCube[k].gameObject.transform.position.y - 2.6f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube[k].gameObject, iTween.Hash(
                            "y", -5.5f + (i - k) * m_cubehieght,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(
                    m_listCube[n * 10 + j].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (i < n * 10 + j)
            {
                for (var k = i; k < n * 10 + j; k++)
                {
                    if (n * 10 + j - i > 5)
                    {
                        iTween.MoveTo(m_listCube3[k].gameObject, iTween.Hash(
                            "y", m_listCube3[k].gameObject.transform.position.y - 2.6f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube3[k].gameObject, iTween.Hash(
                            "y", -5.5f + (n * 10 + j - k) * m_cubehieght,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInCubic
                        ));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(
                    m_listCube3[i].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
    }

    /// <summary>
    /// Animates one term of the sum. a indexes both the decimal and fraction lists (0 or 2), pos is
    /// the grid's left x, vec is where the copy lands, and list receives the new grid. It runs the
    /// same denominator and numerator stages as Submit but has no overlay, leaving the grid shaded
    /// in place for SubmitAnswer.
    /// </summary>
    private IEnumerator Submit2(int a, float pos, Vector2 vec, List<GameObject> list)
    {
        var obj = Instantiate(m_text, m_listdecirmais[a].transform.position, Quaternion.identity);
        m_listText.Add(obj);
        obj.GetComponent<TextMesh>().text = m_listdecirmais[a].GetComponent<TextMesh>().text;
        m_listdecirmais[a].GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        iTween.MoveTo(obj, iTween.Hash(
            "x", vec.x,
            "y", vec.y,
            "time", 0.8f,
            "easetype", iTween.EaseType.easeInCubic
        ));
        yield return new WaitForSeconds(0.9f);
        m_listdecirmais[1].transform.position =
            new Vector2(obj.transform.position.x + 1.5f, obj.transform.position.y + 0.1f);
        m_listTopic[a].transform.position = new Vector2(obj.transform.position.x + 2.5f, obj.transform.position.y - 0.5f);
        m_listTopic[a].transform.localScale = new Vector2(1, 1);

        if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            Init10border(pos, list);

            for (var i = 0; i < list.Count; i++)
            {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(2).transform.position.x,
                    m_listTopic[a].transform.GetChild(2).transform.position.y - 1));
            }
        }
        else if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            Init100border(pos, list);

            for (var i = 0; i < list.Count; i++)
            {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(2).transform.position.x,
                    m_listTopic[a].transform.GetChild(2).transform.position.y - 1));
            }
        }
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();

        for (var i = 0; i < ListLines.Count; i++)
            VectorLine.Destroy(ListLines);

        ListLines.Clear();
        yield return new WaitForSeconds(0.9f);
        if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (var i = 0; i < int.Parse(m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                for (var j = 1; j < list[i].transform.childCount; j++)
                    list[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listvecStart.Add(list[i].transform.position);
                // These lines end at the numerator's x but at 1 below the landed copy rather than
                // 1 below the numerator.
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(0).transform.position.x,
                    obj.transform.position.y - 1));
            }
        }
        else if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (var i = 0; i < int.Parse(m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(0).transform.position.x,
                    obj.transform.position.y - 1));
            }
        }
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();

        for (var i = 0; i < ListLines.Count; i++)
            VectorLine.Destroy(ListLines);

        ListLines.Clear();
        // Hides the copy, the fraction and the shared equal sign; the grid stays visible.
        obj.transform.localScale = new Vector2(0, 0);
        m_listTopic[a].transform.localScale = new Vector2(0, 0);
        m_listdecirmais[1].transform.position = new Vector2(100, 100);
    }

    /// <summary>
    /// Builds an unnamed 100-cell copy with the same checkered, column-major layout as Initcube100,
    /// with its left column at x = a. Only the child-2 sprite is shown, so the copy starts
    /// unshaded. Colliders are left as the template has them.
    /// </summary>
    private void Init100border(float a, List<GameObject> list)
    {
        for (var i = 0; i < 50; i++)
        {
            if ((i / 5 == 0) || (i / 5 == 2) || (i / 5 == 4) || (i / 5 == 6) || (i / 5 == 8) || (i / 5 == 10))
            {
                var obj1 = Instantiate(m_cube1);
                list.Add(obj1);
                var obj2 = Instantiate(m_cube2);
                list.Add(obj2);
            }
            else
            {
                var obj1 = Instantiate(m_cube2);
                list.Add(obj1);
                var obj2 = Instantiate(m_cube1);
                list.Add(obj2);
            }
        }

        var empty = Instantiate(m_empty);
        m_listempty.Add(empty);
        for (var i = 0; i < list.Count; i++)
        {
            list[i].transform.parent = empty.transform;
            list[i].transform.position = new Vector2(a + m_cubewidth * (i / 10),
                -3f + m_cubehieght * (i % 10));
            list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Builds an unnamed ten-strip copy at x = a, the inverse of Initcube10: segment child-0
    /// sprites are hidden and child 0 of the strip is active.
    /// </summary>
    private void Init10border(float a, List<GameObject> list)
    {
        for (var i = 0; i < 5; i++)
        {
            var obj1 = Instantiate(m_cubeL1);
            list.Add(obj1);
            var obj2 = Instantiate(m_cubeL2);
            list.Add(obj2);
        }

        var empty = Instantiate(m_empty);
        m_listempty.Add(empty);
        for (var i = 0; i < list.Count; i++)
        {
            list[i].transform.parent = empty.transform;
            list[i].transform.position = new Vector2(a + m_cubewidth * i, -1.12f);
            for (var j = 1; j < list[i].transform.childCount; j++)
            {
                list[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            list[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Disables every collider on both player grids so no further pick can be made after a result.
    /// </summary>
    private void TurnOnBox()
    {
        for (var i = 0; i < m_listCube.Count; i++)
        {
            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        for (var i = 0; i < m_listCubeL.Count; i++)
        {
            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void PassTrouble()
    {
        TurnOnBox();
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Called by name through Invoke in Examine and Examine2, so its name must stay as it is.
    /// </summary>
    private void Failing()
    {
        TurnOnBox();
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// Tears down the round and rebuilds it. It destroys every spawned list, the template copies
    /// and the Vectrosity canvas, then calls BuildSectionUI. The measured sizes are zeroed here and
    /// recomputed from the fresh templates.
    /// </summary>
    protected override void NewTest()
    {
        m_listvecStop.Clear();
        m_listvecStart.Clear();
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
        m_cubewidth = 0;
        m_cubehieght = 0;
        m_llength = 0;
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
        // The Vectrosity canvas is found by its scene name.
        if (GameObject.Find("VectorCanvas"))
        {
            Destroy(GameObject.Find("VectorCanvas"));
        }
        // The flag is held true during the rebuild and cleared afterward, so the next
        // drawBundleLines sets up the new canvas.
        draw = true;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
        draw = false;
    }

    /// <summary>
    /// Destroys each object, then empties the list so indexes start at 0 again in the next round.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (var i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {
    }

    /// <summary>
    /// A correct answer advances the round and reports progress as m_currentTest / m_maxTest, so
    /// the third correct round reports 3 / 6 = 0.5. A wrong answer leaves m_currentTest alone, so
    /// the rebuilt round repeats the same values.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // The float cast matters: integer division would report 0 until the final round.
            var answerCount = (float) m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(answerCount);
        }
        else // incorrect
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }


    // Draws one line for each start/stop point pair.
    void drawBundleLines()
    {
        // Old lines are destroyed before new ones are built, so each call replaces the set on
        // screen.
        for (int j = 0; j < ListLines.Count; j++)
            VectorLine.Destroy(ListLines);
        ListLines.Clear();
        // Pairs points by index. The stop list must be at least as long as the start list.
        for (int i = 0; i < m_listvecStart.Count; i++)
        {
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];

            line = new VectorLine("Line", linePoints, p_defaultMaterial,
                0.05f); //改变这个数值改变直线的粗细
            line.SetColor(new Color32(66, 66, 66, 255)); //改变直线颜色
            line.Draw(); //画这条线
            ListLines.Add(line);
        }
        // Switches the Vectrosity canvas to camera space with sorting order 10. Every caller in
        // this class clears draw right before calling, so this runs on each call where the canvas
        // exists.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject pl = GameObject.Find("VectorCanvas");
            pl.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            pl.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
}
