/*
 * Runs a fraction-grid exercise. Each test shows one value over 10 or 100, or from level 3 up two
 * such values joined by a symbol. The player picks a cell named C1 to C100, on either a row of ten
 * strips or a ten-by-ten grid, and every cell up to the picked one lights up in column order.
 * Start draws all six tests' values once, and BuildSectionUI builds the grade text and the
 * player's grid for m_currentTest. A pick goes through MouseActions (or iOSMouseActions with a
 * confirm button on tablets), which lights and locks the range and starts Submit or SubmitAnswer;
 * those animate a reference grid and hand off to Examine or Examine2, which end in PassTrouble or
 * Failing. NewTest tears everything down and rebuilds from m_currentTest, which only Finish
 * advances, and only on a correct answer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest; the p_ fields (p_assetBundle, p_player, p_beaconMiddle,
/// p_iOSConfirmButton and others) come from that base class.
/// </summary>
public class GFC2FractionGridManager : SectionManager 
{	
	/// <summary>
	/// m_cube1 and m_cube2 are the two cell templates that Initcube100 and Init100border alternate
	/// in a checkerboard. Like the other template instances here, they are made in BuildSectionUI
	/// from the prefabs and destroyed by NewTest before each rebuild.
	/// </summary>
	private GameObject m_cube1;
    private GameObject m_cube2;
    /// <summary>
    /// The two strip templates that Initcube10 and Init10border alternate to make a row of ten
    /// strips.
    /// </summary>
    private GameObject m_cubeL1;
    private GameObject m_cubeL2;
    /// <summary>
    /// Only this object's sprite width is read, stored as m_llength and taken off the measured cell
    /// size.
    /// </summary>
    private GameObject m_L;
    /// <summary>
    /// Only this object's sprite is used; BuildSectionUI copies it onto the scene object named
    /// Background.
    /// </summary>
    private GameObject m_bj;
    /// <summary>
    /// Template that each flying text copy in Submit and Submit2 is cloned from.
    /// </summary>
    private GameObject m_text;
    /// <summary>
    /// Template for the holder objects that every grid built here is parented under, one holder per
    /// grid, tracked in m_listempty.
    /// </summary>
    private GameObject m_empty;
    private GameObject m_grade;
    private GameObject m_decimals;
    private GameObject m_symbol;
    /// <summary>
    /// Cell the pointer last entered. The digits after the leading C in its name give how many
    /// cells to light.
    /// </summary>
    private GameObject m_obj;
    /// <summary>
    /// Cell whose count is previewed or committed. Examine and Examine2 read their answer from its
    /// name.
    /// </summary>
    private GameObject m_pickedCell;
    /// <summary>
    /// Step between neighbouring cells, measured in BuildSectionUI as the sprite size of m_cube1's
    /// child 2 minus m_llength. It is zeroed in NewTest and measured again on the next build.
    /// </summary>
    private float m_cubewidth;
    private float m_cubehieght;
    private float m_llength;
    /// <summary>
    /// m_tenths, m_hundredths and m_mixedHundredths hold the latest draws. m_lastTenths, m_lastHundredths and m_lastMixedHundredths hold the previous draw, so the
    /// same value never comes up twice in a row.
    /// </summary>
    private int m_tenths;
    private int m_lastTenths;
    private int m_hundredths;
    private int m_lastHundredths;
    private int m_mixedHundredths;
    private int m_lastMixedHundredths;

    /// <summary>
    /// Paired line endpoints for drawBundleLines: entry i of each list makes one line. Every
    /// drawing phase clears both lists once its lines have shown.
    /// </summary>
    private List<Vector2> m_listvecStart = new List<Vector2>();
    private List<Vector2> m_listvecStop = new List<Vector2>();
    /// <summary>
    /// Grade copies for the current test. In levels above 2 it also holds the shared m_symbol, in
    /// the order grade, symbol, grade, so the grades are always at indices 0 and 2.
    /// </summary>
    private List<GameObject> m_listTopic = new List<GameObject>();
    /// <summary>
    /// Flying text copies made by Submit and Submit2. They are scaled to zero once used and
    /// destroyed by NewTest.
    /// </summary>
    private List<GameObject> m_listText = new List<GameObject>();
    /// <summary>
    /// Player's 100-cell grid, indices 0..99 named C1..C100. It is used for hundredths tests and
    /// for every test above level 2.
    /// </summary>
    private List<GameObject> m_listCube = new List<GameObject>();
    /// <summary>
    /// Reference grid or strip row for the first value, filled by Submit or by the first Submit2
    /// call.
    /// </summary>
    private List<GameObject> m_listCube1 = new List<GameObject>();
    /// <summary>
    /// Grid or strip row for the second value, filled only by the second Submit2 call in
    /// SubmitAnswer.
    /// </summary>
    private List<GameObject> m_listCube2 = new List<GameObject>();
    /// <summary>
    /// 100-cell result grid that SubmitAnswer lights with the combined total.
    /// </summary>
    private List<GameObject> m_listCube3 = new List<GameObject>();
    /// <summary>
    /// Player's row of ten strips, named C1..C10, used for tenths tests.
    /// </summary>
    private List<GameObject> m_listCubeL = new List<GameObject>();
    /// <summary>
    /// Holder objects parenting each grid. NewTest destroys them after the cells themselves.
    /// </summary>
    private List<GameObject> m_listempty = new List<GameObject>();
    /// <summary>
    /// Single-cell markers that SubmitAnswer moves from the second value's grid onto the first.
    /// </summary>
    private List<GameObject> m_listflowers = new List<GameObject>();
    /// <summary>
    /// Index 0 holds 10 and index 1 holds 100; the denominatorIndex argument of InitTopicGrade
    /// selects between them.
    /// </summary>
    private List<int> m_listdenominator = new List<int>();
    /// <summary>
    /// Per-test values filled by InitGameVariables, each with m_maxTest entries: tenths 1..9,
    /// hundredths 1..99, and hundredths that are paired with the tenths value of the same test.
    /// </summary>
    private List<int> m_listmolecule = new List<int>();
    private List<int> m_listmolecule100 = new List<int>();
    private List<int> m_listmixtrue100 = new List<int>();

    /// <summary>
    /// Number of tests. It sizes the value lists, and Finish divides by it to get the progress
    /// fraction.
    /// </summary>
    private int m_maxTest = 6;
	private int m_currentTest;
	/// <summary>
	/// Set by PassTrouble, Failing and RedoCurrentTest, and read by Finish to choose between the
	/// success and failure paths.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from a committed pick until NewTest, and MouseActions drops every event while it is
	/// set.
	/// </summary>
	private bool m_duringAnimation;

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
    /// <summary>
    /// Lines currently shown. drawBundleLines and the clean-up steps in Submit and Submit2 destroy
    /// these and clear the list.
    /// </summary>
    private VectorLine line;  
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that drawBundleLines refills for each line before building it.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero , Vector2.zero};
    /// <summary>
    /// When false, the next drawBundleLines call that finds VectorCanvas switches that canvas to
    /// world space with sorting order 10 and then sets the flag. Submit and Submit2 reset it before
    /// each call.
    /// </summary>
    private bool draw = false;

    void Start () 
	{
		BuildCommonUI();
		// LoadAssetBundle has to run before InitAllfont and BuildSectionUI, because both of those
		// use the prefabs it loads.
		LoadAssetBundle();
		// The values for all tests are drawn here, once per section, so later rebuilds reuse them.
		InitGameVariables();

		m_currentTest = 0;
		// The font goes onto the text prefab before BuildSectionUI instantiates m_text from it, so
		// every text copy carries it.
		InitAllfont();
		BuildSectionUI();
	}
	
	void Update () 
	{
	
	}

    protected override void LoadAssetBundle()
    {
        // Loads each prefab from the section's asset bundle by name into the field that
        // BuildSectionUI instantiates.
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_text");
        m_cube1Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube1");
        m_cube2Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube2");
        m_cubeL1Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cubeL1");
        m_cubeL2Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cubeL2");
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section1_bj");
        m_LPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_L");
        m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_empty");
        m_gradePrefabs = p_assetBundle.LoadAsset<GameObject>("section1_grade");
        m_decimalsPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_decimals");
        m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_symbol");

    }

    protected override void InitGameVariables()
    {
        // The level is read once, and it chooses the layout and the check path for the whole
        // section.
        m_currentLevel = GameController.Instance.currentLevel;
        m_listdenominator.Add(10);
        m_listdenominator.Add(100);

        // Each test gets one value of each kind. Example: tenths 3 allows mixed hundredths 1..69,
        // as traced at the third draw below.
        for (int i = 0; i < m_maxTest; i++ )
        {
            // Tenths numerator in 1..9. The loop only rejects a repeat of the previous test's
            // value. m_lastTenths starts at 0, so the first draw is never rejected.
            do
            {
                m_tenths = UnityEngine.Random.Range(1, 10);
            } while (m_lastTenths == m_tenths);
            m_lastTenths = m_tenths;
            m_listmolecule.Add(m_tenths);
            do
            {
                // Range's integer upper bound is exclusive, so this gives 1..99.
                m_hundredths = UnityEngine.Random.Range(1, 100);
            } while (m_lastHundredths == m_hundredths);
            m_lastHundredths = m_hundredths;
            m_listmolecule100.Add(m_hundredths);
            do
            {
                // The bound 100 - tenths*10 keeps tenths*10 + mixed at 99 or less, so the combined
                // total in the level-3+ tests fits the 100-cell grid. With tenths 3 this is
                // Range(1, 70), giving 1..69 and a total of at most 99. With tenths 9 the range is
                // 1..9, so the repeat loop always has another value to fall back on.
                m_mixedHundredths = UnityEngine.Random.Range(1, 100 - m_tenths * 10);
            } while (m_lastMixedHundredths == m_mixedHundredths);
            m_lastMixedHundredths = m_mixedHundredths;
            m_listmixtrue100.Add(m_mixedHundredths);
        }
    }

    /// <summary>
    /// Appends every direct child of obj to list in sibling order. The list is not cleared first.
    /// </summary>
    private void Extract(GameObject obj, List<GameObject> list)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }

    private void SOS()
    {
    }

    private void CanClick()
    {
        // Lifts the input block that a committed pick sets.
        m_duringAnimation = false;
    }

    protected override void BuildSectionUI()
    {
        // Places the beacons and the player for this section. Examine and Examine2 later move
        // p_beaconMiddle next to the first cell that differs.
        p_beaconLeft.transform.position = new Vector2(-12, 0);
        p_player.transform.position = new Vector2(-9, -4.14f);
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
        // Each template is instantiated at (100, 100) and only used as a source for copies. The
        // copies are placed at grid positions afterwards, and m_empty's copies become grid
        // parents.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        // The section background takes this object's sprite.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_cube1 = Instantiate(m_cube1Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_cube2 = Instantiate(m_cube2Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_cubeL1 = Instantiate(m_cubeL1Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_cubeL2 = Instantiate(m_cubeL2Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_L = Instantiate(m_LPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_empty = Instantiate(m_emptyPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_grade = Instantiate(m_gradePrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_decimals = Instantiate(m_decimalsPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_symbol = Instantiate(m_symbolPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));

        // Cell step is the cell sprite's size minus the width of m_L's sprite. For example, a
        // 0.6-wide cell sprite with a 0.05-wide m_L gives a 0.55 step between columns.
        m_llength = m_L.GetComponent<SpriteRenderer>().bounds.size.x;
        m_cubewidth = m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.x - m_llength;
        m_cubehieght = m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.y - m_llength;


        // Level 0 shows a tenths value with the strip row, and level 1 a hundredths value with the
        // 100-cell grid. Level 2 alternates the two by test: even tests use tenths, odd tests use
        // hundredths. Higher levels fall through to the block below.
        switch (m_currentLevel)
        {
            case 0:
                InitTopicGrade(m_listmolecule[m_currentTest], 0, false);
                Initcube10();
                break;
            case 1:
                InitTopicGrade(m_listmolecule100[m_currentTest], 1, false);
                Initcube100();
                break;
            case 2:
                if (m_currentTest % 2 == 0)
                {
                    InitTopicGrade(m_listmolecule[m_currentTest], 0, false);
                    Initcube10();
                }
                else
                {
                    InitTopicGrade(m_listmolecule100[m_currentTest], 1, false);
                    Initcube100();
                }
                break;
            default:
                break;
        }
        // Two values and a symbol. Even tests put the tenths value first, and odd tests put the
        // paired hundredths value first; the player always answers on the 100-cell grid.
        if (m_currentLevel > 2)
        {
            if (m_currentTest % 2 == 0)
            {
                InitTopicGrade(m_listmolecule[m_currentTest], 0, true);
                InitTopicGrade(m_listmixtrue100[m_currentTest], 1, false);
            }
            else
            {
                InitTopicGrade(m_listmixtrue100[m_currentTest], 1, true);
                InitTopicGrade(m_listmolecule[m_currentTest], 0, false);
            }
            Initcube100();
            // With grade, symbol and grade in the list, this puts them at x = -2.5, -1 and 0.5 on
            // y = 4. The symbol is then lifted to (-1.29, 4.6).
            for (int i = 0; i < m_listTopic.Count; i++)
            {
                m_listTopic[i].transform.position = new Vector2(-2.5f + i * 1.5f, 4);
            }
            m_listTopic[1].transform.position = new Vector2(-1.29f, 4.6f);
        }
    }

    /// <summary>
    /// Builds the player's 100-cell grid in m_listCube under a fresh holder, with colliders enabled
    /// so cells can be hovered and picked.
    /// </summary>
    private void Initcube100()
    {
        for (int i = 0; i < 50; i++)
        {
            bool firstIsCube1;
            // i / 5 is the column that pair i lands in, since pairs 0-4 fill column 0 and pairs
            // 5-9 fill column 1. Even columns start with m_cube1 and odd ones with m_cube2, which
            // gives a checkerboard of the two templates.
            if (i / 5 == 0 || i / 5 == 2 || i / 5 == 4 || i / 5 == 6 || i / 5 == 8 || i / 5 == 10)
            { firstIsCube1 = true; }
            else
            { firstIsCube1 = false; }
            switch (firstIsCube1 ? 1 : 0)
            {
                case 1:
                    var m_temcube1 = GameObject.Instantiate(m_cube1);
                    m_listCube.Add(m_temcube1);
                    var m_temcube2 = GameObject.Instantiate(m_cube2);
                    m_listCube.Add(m_temcube2);
                    break;
                case 0:
                    var m_temcube3 = GameObject.Instantiate(m_cube2);
                    m_listCube.Add(m_temcube3);
                    var m_temcube4 = GameObject.Instantiate(m_cube1);
                    m_listCube.Add(m_temcube4);
                    break;
                default:
                    break;
            }
        }

        var m_tempempty = GameObject.Instantiate(m_empty);
        m_listempty.Add(m_tempempty);

        for (int i = 0; i < m_listCube.Count; i++)
        {
            m_listCube[i].transform.parent = m_tempempty.transform;
            // The input handlers parse these names: the digits after the first character are the
            // count of cells to light.
            m_listCube[i].name = "C" + (i + 1) + string.Empty;
            // The layout is column-major: index i sits in column i / 10 and row i % 10. For
            // example, C23 (index 22) is column 2, row 2, and picking it lights indices 0..22,
            // which is two full columns and three cells of the third.
            m_listCube[i].transform.position = new Vector2(-6 + m_cubewidth * (i / 10), -3 + m_cubehieght * (i % 10));
            m_listCube[i].GetComponent<BoxCollider2D>().enabled = true;

        }
    }

    /// <summary>
    /// Builds the player's row of ten strips, C1..C10, in m_listCubeL under a fresh holder.
    /// </summary>
    private void Initcube10()
    {
        // Five pairs give ten strips that alternate between m_cubeL1 and m_cubeL2.
        for (int i = 0; i < 5; i++)
        {
            var m_temcube1 = GameObject.Instantiate(m_cubeL1);
            m_listCubeL.Add(m_temcube1);
            var m_temcube2 = GameObject.Instantiate(m_cubeL2);
            m_listCubeL.Add(m_temcube2);
        }
        var m_tempempty = GameObject.Instantiate(m_empty);
        m_listempty.Add(m_tempempty);

        for (int i = 0; i < m_listCubeL.Count; i++) 
        {
            m_listCubeL[i].transform.parent = m_tempempty.transform;
            m_listCubeL[i].name = "C" + (i+1) + string.Empty;
            // Strips sit side by side at one cell step apart, starting at x = -6 on y = -1.12. The
            // reference rows use the same y, so they line up when slid over this row.
            m_listCubeL[i].transform.position = new Vector2(-6 + m_cubewidth*i, -1.12f);
            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = true;
            // Each part's child 0 is shown and the strip's own child 0 is deactivated;
            // Init10border does the reverse for reference rows. Each part's child 1 is the sprite
            // that the handlers switch on for the selected range.
            for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
            {
                m_listCubeL[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            m_listCubeL[i].transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Adds a copy of m_grade with molecule in child 0's text and 10 or 100 in child 2's text. When
    /// withSymbol is true, the m_symbol instance itself follows it in m_listTopic, not a copy.
    /// </summary>
    private void InitTopicGrade(int molecule, int denominatorIndex, bool withSymbol)
    {
        var temp = GameObject.Instantiate(m_grade);
        m_listTopic.Add(temp);
        if (withSymbol)
        {
            m_listTopic.Add(m_symbol);
        }
        temp.transform.GetChild(0).GetComponent<TextMesh>().text = molecule + string.Empty;
        temp.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator[denominatorIndex] + string.Empty;
        // This is the single-value position; BuildSectionUI repositions all entries in levels
        // above 2.
        temp.transform.position = new Vector2(-1f, 4);
    }

    /// <summary>
    /// Rebuilds the current test through NewTest. m_currentTest is unchanged and the values were
    /// drawn in Start, so the same numbers come back.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet input. With no hover, "enter" on a cell only previews the choice, and pressing the
    /// confirm button commits the last previewed cell, which is held in m_pickedCell.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Any sender other than the confirm button becomes m_obj, even one that is not a cell.
        if (sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }
        if (sender != p_iOSConfirmButton)
        {
            // Only names that start with C are cells. For those, the rest of the name is parsed as
            // the count.
            string prefix = sender.name.Substring(0, 1);
            if (prefix == "C" && eventString == "enter")
            {
                ChangeiOSConfirmButton(true);
                m_obj = sender;
                // Clears the previous preview before lighting the new one, because this path does
                // not act on exit events. Level 0 clears every strip. The other levels clear only
                // cells whose collider is still enabled.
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
                        for (int i = 0; i < m_listCubeL.Count; i++)
                        {
                            if (m_listCubeL[i].GetComponent<BoxCollider2D>().enabled)
                            {
                                for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                {
                                    m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < m_listCube.Count; i++)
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
                    for (int i = 0; i < m_listCube.Count; i++)
                    {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
                // Then lights the first n cells, where n is the digits after C. For example, C7
                // lights indices 0..6 of the layout in use.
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
                else if (m_currentLevel == 2)
                {
                    if (m_currentTest % 2 == 0)
                    {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                            {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                }
                else if (m_currentLevel > 2) 
                {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                m_pickedCell = m_obj;
            }
        }

        // If no cell has been previewed yet, m_pickedCell still holds whatever it held before. This
        // branch relies on a preview having set it.
        if (sender == p_iOSConfirmButton)
        {
            string prefix = m_pickedCell.name.Substring(0, 1);
            // On confirm, the pick is committed. The same first n cells are lit and their
            // colliders disabled, input is blocked until NewTest, and the check coroutine starts.
            if (prefix == "C" && eventString == "down")
            {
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
                else if (m_currentLevel == 2)
                {
                    if (m_currentTest % 2 == 0)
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
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                    {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                // Levels 0-2 use the single-value Submit, and higher levels use the two-value
                // SubmitAnswer.
                if (m_currentLevel < 3)
                {
                    StartCoroutine(Submit());
                }
                if (m_currentLevel > 2)
                {
                    StartCoroutine(SubmitAnswer());
                }
            }
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
	{
		// While a committed pick is being animated, every event is dropped, including redo.
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);

        // Input stops here when the base class has set p_blocked.
        if (p_blocked)
            return;

        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

		// Objects parented to the status bar get no cell handling.
		if (sender.transform.parent == p_statusBar.transform)
			return;

        // Tablets go through the preview-and-confirm path; any other device picks directly on
        // down.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            string prefix = sender.name.Substring(0, 1);
            if (prefix == "C")
            {
                // A hover only lights cells. It does not clear an earlier preview; that is left to
                // the exit branch below.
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
                    else if (m_currentLevel == 2)
                    {
                        if (m_currentTest % 2 == 0)
                        {
                            for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                            {
                                for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                {
                                    m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                            {
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                        }
                    }
                    else if (m_currentLevel > 2)
                    {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                    m_pickedCell = m_obj;
                }

                if (eventString == "down")
                {
                    // Down commits directly, with no confirm step. It lights the range, disables
                    // those colliders, blocks input and starts the check.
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
                    else if (m_currentLevel == 2)
                    {
                        if (m_currentTest % 2 == 0)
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
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                        {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    if (m_currentLevel < 3)
                    {
                        StartCoroutine(Submit());
                    }
                    if (m_currentLevel > 2)
                    {
                        StartCoroutine(SubmitAnswer());
                    }
                }
                if (eventString == "exit")
                {
                    // Level 0 clears every strip whatever its collider state. After a commit,
                    // m_duringAnimation stops events before they reach here, so committed cells
                    // stay lit.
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
                            for (int i = 0; i < m_listCubeL.Count; i++)
                            {
                                if (m_listCubeL[i].GetComponent<BoxCollider2D>().enabled)
                                {
                                    for (int j = 1; j < m_listCubeL[i].transform.childCount; j++)
                                    {
                                        m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < m_listCube.Count; i++)
                            {
                                if (m_listCube[i].GetComponent<BoxCollider2D>().enabled)
                                {
                                    m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    }
                    else if ( m_currentLevel>2) 
                    {
                        for (int i = 0; i < m_listCube.Count; i++)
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

    private void InitAllfont()
    {
        // The prefab is changed, not an instance, so every later instance made from it gets this
        // font and material.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Single-value check for levels 0-2. The reference value is shown on a reference grid with
    /// lines to a point, then the grid is slid over the player's layout and Examine runs. The waits
    /// add up to 0.9 + 0.5 + 0.9 + 0.5 + 1.6 = 4.4 s.
    /// </summary>
    IEnumerator Submit()
    {
        // A copy of child 2's text (10 or 100) flies to (4, 4) in 0.8 s, and the original text is
        // recoloured.
        GameObject obj = Instantiate(m_text, m_listTopic[0].transform.GetChild(2).transform.position, Quaternion.identity);
        m_listText.Add(obj);
        obj.GetComponent<TextMesh>().text = m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text;
        m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(201, 201, 201, 255);
        iTween.MoveTo(obj, iTween.Hash("x", 4, "y", 4, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.9f);
        // Tenths tests (level 0, or level 2 on even tests) get a reference row of ten strips
        // starting at x = 2. Hundredths tests get a 100-cell reference grid at x = 2. Either one
        // goes into m_listCube1.
        if (m_currentLevel == 0 || (m_currentLevel == 2 && (m_currentTest % 2 == 0))) 
        { 
            Init10border(2, m_listCube1);
            for (int i = 0; i < m_listCube1.Count; i++)
            {
                m_listvecStart.Add(m_listCube1[i].transform.position);
                // After the 0.9 s wait the 0.8 s move is done, so obj sits at (4, 4) and every
                // line ends at (4, 3).
                m_listvecStop.Add(new Vector2(obj.transform.position.x, obj.transform.position.y - 1));
            }
        }
        else if (m_currentLevel == 1 || (m_currentLevel == 2 && (m_currentTest % 2 == 1))) 
        { 
            Init100border(2, m_listCube1);
            for (int i = 0; i < m_listCube1.Count; i++)
            {
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(obj.transform.position.x, obj.transform.position.y - 1));
            }
        }

        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        // Scaling to zero hides the text but keeps it in m_listText, where NewTest destroys it.
        // The object stays at (4, 4) and still anchors the next set of lines.
        obj.transform.localScale = new Vector2(0, 0);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        // The child 0 value then takes the same route to (4, 4).
        GameObject obj1 = Instantiate(m_text, m_listTopic[0].transform.GetChild(0).transform.position, Quaternion.identity);
        m_listText.Add(obj1);
        obj1.GetComponent<TextMesh>().text = m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text;
        m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(201, 201, 201, 255);
        iTween.MoveTo(obj1, iTween.Hash("x", 4, "y", 4, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.9f);
        if (m_currentLevel == 0 || (m_currentLevel == 2 && (m_currentTest % 2 == 0)))
        {
            // Lights the first n reference cells, n being the flown value, and draws a line from
            // each of them to (4, 3). For example, 7/10 lights strips 0..6.
            for (int i = 0; i < int.Parse(obj1.GetComponent<TextMesh>().text); i++)
            {
                for (int j = 1; j < m_listCube1[i].transform.childCount; j++)
                {
                    m_listCube1[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(obj.transform.position.x, obj.transform.position.y - 1));
            }
        }
        else if (m_currentLevel == 1 || (m_currentLevel == 2 && (m_currentTest % 2 == 1)))
        {
            for (int i = 0; i < int.Parse(obj1.GetComponent<TextMesh>().text); i++)
            {
                m_listCube1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(obj.transform.position.x, obj.transform.position.y - 1));
            }
        }

        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        obj1.transform.localScale = new Vector2(0, 0);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        // Each reference cell slides horizontally to the x of the player's cell with the same
        // index. The rows already match, because both layouts use y = -1.12 for strips or -3 +
        // height * row for grids.
        for (int i = 0; i < m_listCube1.Count; i++)
        {
            if (m_currentLevel == 0 || (m_currentLevel == 2 && (m_currentTest % 2 == 0))) 
            { 
                iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("x", m_listCubeL[i].transform.position.x, "time", 1.5f, "easetype", iTween.EaseType.linear));
            }
            else if (m_currentLevel == 1 || (m_currentLevel == 2 && (m_currentTest % 2 == 1))) 
            { 
                iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("x", m_listCube[i].transform.position.x, "time", 1.5f, "easetype", iTween.EaseType.linear));
            }
        }

        // The 1.6 s wait outlasts the 1.5 s slide.
        yield return new WaitForSeconds(1.6f);
        Examine();

    }

    /// <summary>
    /// Compares the picked count k, from m_pickedCell's name, with the target n, from child 0 of
    /// the first grade. On a mismatch it drops the cells that make up the difference, puts
    /// p_beaconMiddle 0.3 left of the first differing cell, and calls Failing 0.6 s later, once the
    /// 0.5 s drop is over.
    /// </summary>
    void Examine() 
    {
        // The match is made on text: "C20" minus its first character is "20", which equals the
        // grade text "20".
        if (m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1) == m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)
        {
            PassTrouble();
        }
        // Surplus: the player's cells n..k-1 drop. The beacon goes to index n, which exists
        // because n is at most 9 for tenths and at most 99 for hundredths.
        if (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) > int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text))
        {
            if (m_currentLevel == 0 || (m_currentLevel == 2 && (m_currentTest % 2 == 0))) 
            { 
                for (int i = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                {
                    iTween.MoveTo(m_listCubeL[i].gameObject, iTween.Hash("y", m_listCubeL[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCubeL[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            else if (m_currentLevel == 1 || (m_currentLevel == 2 && (m_currentTest % 2 == 1))) 
            { 
                for (int i = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++)
                {
                    // If the surplus is more than five cells, each drops 2.6. Otherwise each lands
                    // at y = -5.5 + height * (k - i). For k = 23 and n = 20, indices 20, 21 and 22
                    // land three, two and one heights above -5.5.
                    if (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) - int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) > 5)
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + m_cubehieght * (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) - i), "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
        // Shortfall: the lit reference cells k..n-1 in m_listCube1 drop, following the same rule,
        // and the beacon goes next to m_listCube1[k], the first cell the player missed.
        if (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text))
        {
            if (m_currentLevel == 0 || (m_currentLevel == 2 && (m_currentTest % 2 == 0))) 
            { 
                for (int i = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
                {
                    iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("y", m_listCube1[i].transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube1[int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1))].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            else if (m_currentLevel == 1 || (m_currentLevel == 2 && (m_currentTest % 2 == 1))) 
            { 
                for (int i = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
                {
                    if (int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) - int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) > 5)
                    {
                        iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("y", m_listCube1[i].transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("y", -5.5f + m_cubehieght * (int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) - i), "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube1[int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1))].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
    }

    /// <summary>
    /// Two-value check for levels above 2. Each value is shown on its own grid, then one marker per
    /// hundredth of the second value moves onto the first grid. A result grid lit with the total
    /// slides over the player's grid, and Examine2 runs.
    /// </summary>
    IEnumerator SubmitAnswer()
    {
        // Submit2 takes 0.9 + 0.5 + 0.9 + 0.5 = 2.8 s, so each 3 s wait lets it finish first. The
        // first value's grid starts at x = -1.35 in m_listCube1 and the second's at x = 3.4 in
        // m_listCube2.
        StartCoroutine(Submit2(0, -1.35f, new Vector2(0.84f, 2.77f), m_listCube1));
        yield return new WaitForSeconds(3f);
        StartCoroutine(Submit2(2, 3.4f, new Vector2(5.42f, 2.77f), m_listCube2));
        yield return new WaitForSeconds(3f);

        // One marker per hundredth of the second value: n*10 markers when it is over 10 and n when
        // it is over 100, so 3/10 gives 30. Each marker is an m_cube1 copy that shows only child
        // 1.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (int i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text) * 10; i++)
            {
                GameObject obj = GameObject.Instantiate(m_cube1);
                obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listflowers.Add(obj);
                
            }
        }
        else if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (int i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text); i++)
            {
                GameObject obj = GameObject.Instantiate(m_cube1);
                obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listflowers.Add(obj);          
            }
        }
        // Marker i is placed on the lit part it stands for, and that part's own sprite is hidden.
        // On strips this is strip i / 10, part child 1 + i % 10; for example, i = 13 gives strip
        // 1, child 2.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10") 
        {
            for (int i = 0; i < m_listflowers.Count; i++)
            {
                m_listflowers[i].transform.position = m_listCube2[i / 10].transform.GetChild(1 + i % 10).GetChild(1).transform.position;
                m_listCube2[i / 10].transform.GetChild(1 + i % 10).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "100") 
        {
            for (int i = 0; i < m_listflowers.Count; i++)
            {
                m_listflowers[i].transform.position = m_listCube2[i].transform.GetChild(1).transform.position;
                m_listCube2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        
        // Markers move to the first grid just past its lit cells. For a first value of n over 10
        // the target is strip n + i / 10, part 1 + i % 10; for n over 100 it is cell n + i. With
        // 3/10 and 25/100, marker 24 lands in strip 5, child 5.
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (int i = 0; i < m_listflowers.Count; i++)
            {
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash("x", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i / 10].transform.GetChild(1 + i % 10).GetChild(1).transform.position.x, "y", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i / 10].transform.GetChild(1 + i % 10).GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));   
            }
        }
        else if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (int i = 0; i < m_listflowers.Count; i++)
            {
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash("x", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i].transform.GetChild(1).transform.position.x, "y", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
            }
        }
        // After the 0.8 s moves, both value grids are hidden and the markers are parked at the
        // origin.
        yield return new WaitForSeconds(0.9f);
        for (int i = 0; i < m_listCube2.Count; i++)
        {
            m_listCube2[i].transform.localScale = new Vector2(0, 0);
        }
        for (int i = 0; i < m_listCube1.Count; i++)
        {
            m_listCube1[i].transform.localScale = new Vector2(0, 0);
        }
        for (int i = 0; i < m_listflowers.Count; i++)
        {
            m_listflowers[i].transform.position = new Vector2(0, 0);
        }
        // The result grid at x = -1.35 is lit with the total. For example, 3/10 with 25 markers
        // lights 30 + 25 = 55 cells. The limits in InitGameVariables keep the total at 99 or less,
        // inside the 100 cells.
        Init100border(-1.35f, m_listCube3);
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (int i = 0; i < 10 * int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + m_listflowers.Count; i++)
            {
                m_listCube3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        else if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (int i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + m_listflowers.Count; i++)
            {
                m_listCube3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        // DesstroyList also empties these lists, so NewTest later finds nothing left in them.
        DesstroyList(m_listCube2);
        DesstroyList(m_listCube1);
        DesstroyList(m_listflowers);
        yield return new WaitForSeconds(0.3f);
        // The result cells slide to the x of the player's cells with the same index, and the rows
        // already line up.
        for (int i = 0; i < m_listCube3.Count; i++)
        {
           iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("x", m_listCube[i].transform.position.x, "time", 0.8f, "easetype", iTween.EaseType.linear));
        }
        yield return new WaitForSeconds(0.9f);
        Examine2();
    }

    /// <summary>
    /// Computes the expected total in hundredths and handles it like Examine: a match passes,
    /// surplus drops the player's cells, and a shortfall drops result cells, each with a beacon and
    /// a delayed Failing.
    /// </summary>
    void Examine2()
    {
        int selected = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
        int firstMolecule = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
        int secondMolecule = int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text);
        // With the tenths value first (grade 0 over 10) the target is first*10 + second. With it
        // second (grade 2 over 10) the target is second*10 + first. For 3/10 and 25/100, both
        // orders give 55. Exactly one of the two blocks runs, because one grade is over 10 and the
        // other over 100.
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            if (selected == firstMolecule * 10 + secondMolecule)
            {
                PassTrouble();
            }
            if (selected > firstMolecule * 10 + secondMolecule)
            {
                // Surplus cells target..selected-1 on the player's grid drop 2.6 when there are
                // more than five. Otherwise each drops to -5.5 + (selected - i) * height, the same
                // rule as Examine.
                for (int i = firstMolecule * 10 + secondMolecule; i < selected; i++)
                {
                    if (selected - (firstMolecule * 10 + secondMolecule) > 5)
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + (selected - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube[firstMolecule * 10 + secondMolecule].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (selected < firstMolecule * 10 + secondMolecule)
            {
                // On a shortfall, the result cells selected..target-1 in m_listCube3 drop, and the
                // beacon marks m_listCube3[selected], the first cell the player missed.
                for (int i = selected; i < firstMolecule * 10 + secondMolecule; i++)
                {
                    if (firstMolecule * 10 + secondMolecule - selected > 5)
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", -5.5f + (firstMolecule * 10 + secondMolecule - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube3[selected].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
        
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            if (selected == secondMolecule * 10 + firstMolecule)
            {
                PassTrouble();
            }
            if (selected > secondMolecule * 10 + firstMolecule)
            {
                for (int i = secondMolecule * 10 + firstMolecule; i < selected; i++)
                {
                    if (selected - (secondMolecule * 10 + firstMolecule) > 5)
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + (selected - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube[secondMolecule * 10 + firstMolecule].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (selected < secondMolecule * 10 + firstMolecule)
            {
                for (int i = selected; i < secondMolecule * 10 + firstMolecule; i++)
                {
                    if (secondMolecule * 10 + firstMolecule - selected > 5)
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                    else
                    {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", -5.5f + (secondMolecule * 10 + firstMolecule - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube3[selected].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
    }

    /// <summary>
    /// Shows one value: its 10 or 100 flies to vec, a grid for it is built at x = pos into list,
    /// then its count flies and lights the first n cells. Lines end at (vec.x, vec.y - 1); for the
    /// first call this is (0.84, 1.77). It runs for 2.8 s in total.
    /// </summary>
    IEnumerator Submit2(int topicIndex, float pos, Vector2 vec, List<GameObject> list) 
    {
        GameObject obj = Instantiate(m_text, m_listTopic[topicIndex].transform.GetChild(2).transform.position, Quaternion.identity);
        m_listText.Add(obj);
        obj.GetComponent<TextMesh>().text = m_listTopic[topicIndex].transform.GetChild(2).GetComponent<TextMesh>().text;
        m_listTopic[topicIndex].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(201, 201, 201, 255);
        iTween.MoveTo(obj, iTween.Hash("x", vec.x, "y", vec.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.9f);
        if (m_listTopic[topicIndex].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            Init10border(pos, list);
            for (int i = 0; i < list.Count; i++)
            {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(obj.transform.position.x, obj.transform.position.y - 1));
            }
        }
        else if (m_listTopic[topicIndex].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            Init100border(pos, list);
            for (int i = 0; i < list.Count; i++)
            {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(obj.transform.position.x, obj.transform.position.y - 1));
            }
        }
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        obj.transform.localScale = new Vector2(0, 0);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        GameObject obj1 = Instantiate(m_text, m_listTopic[topicIndex].transform.GetChild(0).transform.position, Quaternion.identity);
        m_listText.Add(obj1);
        obj1.GetComponent<TextMesh>().text = m_listTopic[topicIndex].transform.GetChild(0).GetComponent<TextMesh>().text;
        m_listTopic[topicIndex].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(201, 201, 201, 255);
        iTween.MoveTo(obj1, iTween.Hash("x", vec.x, "y", vec.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.9f);
        if (m_listTopic[topicIndex].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
        {
            for (int i = 0; i < int.Parse(obj1.GetComponent<TextMesh>().text); i++)
            {
                for (int j = 1; j < list[i].transform.childCount; j++)
                {
                    list[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(obj.transform.position.x, obj.transform.position.y - 1));
            }
        }
        else if (m_listTopic[topicIndex].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
        {
            for (int i = 0; i < int.Parse(obj1.GetComponent<TextMesh>().text); i++)
            {
                list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(obj.transform.position.x, obj.transform.position.y - 1));
            }
        }
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        obj1.transform.localScale = new Vector2(0, 0);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
    }

    /// <summary>
    /// Builds the same 100-cell checkerboard as Initcube100 into list, starting at x = startX under
    /// a new holder. The cells are not renamed and show only child 2's sprite, so none is lit until
    /// a caller turns on child 1.
    /// </summary>
    void Init100border(float startX, List<GameObject> list)
    {
        for (int i = 0; i < 50; i++)
        {
            bool firstIsCube1;
            if (i / 5 == 0 || i / 5 == 2 || i / 5 == 4 || i / 5 == 6 || i / 5 == 8 || i / 5 == 10)
            { firstIsCube1 = true; }
            else
            { firstIsCube1 = false; }
            switch (firstIsCube1 ? 1 : 0)
            {
                case 1:
                    var m_temcube11 = GameObject.Instantiate(m_cube1);
                    list.Add(m_temcube11);
                    var m_temcube22 = GameObject.Instantiate(m_cube2);
                    list.Add(m_temcube22);
                    break;
                case 0:
                    var m_temcube33 = GameObject.Instantiate(m_cube2);
                    list.Add(m_temcube33);
                    var m_temcube44 = GameObject.Instantiate(m_cube1);
                    list.Add(m_temcube44);
                    break;
                default:
                    break;
            }
        }

        var m_tempempty1 = GameObject.Instantiate(m_empty);
        m_listempty.Add(m_tempempty1);

        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.parent = m_tempempty1.transform;
            list[i].transform.position = new Vector2(startX + m_cubewidth * (i / 10), -3 + m_cubehieght * (i % 10));
            list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Builds a ten-strip row into list starting at x = startX on y = -1.12. Each part's child 0 is
    /// hidden and the strip's child 0 is activated, the reverse of Initcube10.
    /// </summary>
    void Init10border(float startX, List<GameObject> list)
    {
        for (int i = 0; i < 5; i++)
        {
            var m_temcube1 = GameObject.Instantiate(m_cubeL1);
            list.Add(m_temcube1);
            var m_temcube2 = GameObject.Instantiate(m_cubeL2);
            list.Add(m_temcube2);
        }
        var m_tempempty = GameObject.Instantiate(m_empty);
        m_listempty.Add(m_tempempty);

        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.parent = m_tempempty.transform;
            list[i].transform.position = new Vector2(startX + m_cubewidth * i, -1.12f);
            for (int j = 1; j < list[i].transform.childCount; j++)
            {
                list[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            list[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Disables the colliders on all cells of both player layouts, so no cell can be picked again
    /// until NewTest builds fresh ones.
    /// </summary>
    void TurnOnBox()
    {
        for (int i = 0; i < m_listCube.Count; i++)
        {
            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        for (int i = 0; i < m_listCubeL.Count; i++)
        {
            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// Called from Examine and Examine2 on an exact match.
    /// </summary>
    private void PassTrouble() 
    {
        TurnOnBox();
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Examine and Examine2 reach this through Invoke by its string name, so renaming it breaks the
    /// failure path.
    /// </summary>
    private void Failing() 
    {
        TurnOnBox();
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// Destroys every grid, text, marker, holder and template instance, plus the VectorCanvas
    /// object, and then rebuilds the test at m_currentTest. Values come from the lists drawn in
    /// Start.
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
        m_duringAnimation = false;
        // BuildSectionUI measures these again from the new template instances.
        m_cubewidth = 0;
        m_cubehieght = 0;
        m_llength = 0;
        UnityEngine.Object.Destroy(m_cube1);
        UnityEngine.Object.Destroy(m_cube2);
        UnityEngine.Object.Destroy(m_cubeL1);
        UnityEngine.Object.Destroy(m_cubeL2);
        UnityEngine.Object.Destroy(m_L);
        UnityEngine.Object.Destroy(m_bj);
        UnityEngine.Object.Destroy(m_text);
        UnityEngine.Object.Destroy(m_empty);
        UnityEngine.Object.Destroy(m_grade);
        UnityEngine.Object.Destroy(m_decimals);
        UnityEngine.Object.Destroy(m_symbol);
        if (GameObject.Find("VectorCanvas") != null)
        {
            UnityEngine.Object.Destroy(GameObject.Find("VectorCanvas"));
        }
        // The draw flag is set around the rebuild and cleared afterwards, so the next
        // drawBundleLines call configures the new canvas.
        draw = true;
        BuildSectionUI();
		ChangeiOSConfirmButton(false);
        draw = false;
	}

    /// <summary>
    /// Destroys every object in the list and empties it at once. Unity carries out Destroy at the
    /// end of the frame, but the list no longer refers to the objects.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            UnityEngine.Object.Destroy(list[i]);
        }
        list.Clear();
    }

    private void UpdatePlayerOnFailure()
    {
        // Forwards to the base implementation; Finish calls this on a wrong answer.
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {
    }

    /// <summary>
    /// On success it advances m_currentTest and reports progress as m_currentTest / m_maxTest; for
    /// example, the third correct test gives 3 / 6 = 0.5. On failure m_currentTest stays put.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float p = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(p);
        }
        else
		{
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
		}
    }

	/// <summary>
	/// Waits one second, then hands over to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

    /// <summary>
    /// Replaces the shown lines with one VectorLine per start/stop pair, each 0.05 wide. The two
    /// lists have to have the same length.
    /// </summary>
    private void drawBundleLines()
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = 0; i < m_listvecStart.Count; i++)
        {
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(66, 66, 66, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // When the draw flag is clear, the VectorCanvas found in the scene is set to world space
        // with sorting order 10, and the flag is set.
        if (GameObject.Find("VectorCanvas"))
        {
            if (!draw)
            {
                draw = true;
                GameObject obj = GameObject.Find("VectorCanvas");
                obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                obj.GetComponent<Canvas>().sortingOrder = 10;
            }
        }
    }
}
