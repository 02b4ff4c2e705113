/// <summary>
/// Runs a drill in which two addends, each shown as a fraction or a decimal over 10 or 100, are
/// added by picking a cell on a row of ten strips or a 100-cell grid. InitGameVariables draws six
/// rounds of addends up front, and BuildSectionUI lays out round m_currentTest from them, storing
/// the topic objects in m_listTopic and m_listdecirmais at fixed indices. MouseActions previews a
/// pick and commits it, then SubmitAnswer animates both addends onto model grids and merges them
/// into a sum grid. Examine or Examine2 compares the pick with that sum and ends in PassTrouble or
/// Failing, and NewTest tears everything down and rebuilds from m_currentTest.
/// </summary>
public class FractionsAndDecimalsGridManager : SectionManager {
    /// <summary>
    /// Template for one cell of a 100-cell grid, cloned by Initcube100, Init100border and
    /// SubmitAnswer. BuildSectionUI reads the sprite size of its child 2 to set m_cubewidth and
    /// m_cubehieght, so every grid's spacing depends on this object.
    /// </summary>
    private UnityEngine.GameObject m_cube1;
    /// <summary>
    /// Cell template that alternates with m_cube1 in the 100-cell grids, giving the checkerboard
    /// described at Initcube100.
    /// </summary>
    private UnityEngine.GameObject m_cube2;
    /// <summary>
    /// Strip templates, cloned in alternation with m_cubeL1 first, that build the ten-strip rows in
    /// Initcube10 and Init10border.
    /// </summary>
    private UnityEngine.GameObject m_cubeL1;
    private UnityEngine.GameObject m_cubeL2;
    /// <summary>
    /// Only measured: the width of its sprite becomes m_llength, which is subtracted from a cell's
    /// sprite size so that neighbouring cells sit that much closer than their full size.
    /// </summary>
    private UnityEngine.GameObject m_L;
    /// <summary>
    /// Its sprite is copied onto the scene object named "Background" in BuildSectionUI.
    /// </summary>
    private UnityEngine.GameObject m_bj;
    /// <summary>
    /// Template whose TextMesh carries the moving copy of a decimal in Submit2; InitAllfont sets
    /// the font on its prefab before this object is instantiated from it.
    /// </summary>
    private UnityEngine.GameObject m_text;
    /// <summary>
    /// Template for the parent object that a grid's pieces are placed under; each grid gets its own
    /// clone, which is kept in m_listempty so NewTest can destroy it.
    /// </summary>
    private UnityEngine.GameObject m_empty;
    /// <summary>
    /// Fraction template: child 0 holds the numerator text, child 1 a sprite and child 2 the
    /// denominator text. InitTopicGrade and Submit clone it and read or write those children by
    /// index.
    /// </summary>
    private UnityEngine.GameObject m_grade;



    /// <summary>
    /// Decimal label template; InitTopicDecimals clones it and writes the quotient into its
    /// TextMesh.
    /// </summary>
    private UnityEngine.GameObject m_decimals;
    /// <summary>
    /// Shared rather than cloned: InitTopicGrade appends this one object to m_listTopic right after
    /// the first fraction, so in each of the four levels m_listTopic[1] is this symbol.
    /// </summary>
    private UnityEngine.GameObject m_symbol;
    /// <summary>
    /// Shared like m_symbol and placed at index 1 of m_listdecirmais. BuildSectionUI moves it to
    /// (100, 100), out of view, and Submit2 brings it beside the moving decimal copy for a short
    /// time.
    /// </summary>
    private UnityEngine.GameObject m_equal;
    /// <summary>
    /// Cell most recently entered by the pointer; the number after "C" in its name is the count of
    /// pieces to light.
    /// </summary>
    private UnityEngine.GameObject m_obj;
    /// <summary>
    /// Cell whose name, such as "C37", fixes the submitted count. Examine and Examine2 parse it
    /// when SubmitAnswer ends; MouseActions drops input while m_duringAnimation is set, so it stays
    /// fixed until then.
    /// </summary>
    private UnityEngine.GameObject m_pickedCell;
    /// <summary>
    /// Step between neighbouring cells: the cell sprite size minus m_llength. Column c of a grid
    /// starting at x0 sits at x0 + c * m_cubewidth, and row r of a 100-cell grid sits at -3 + r *
    /// m_cubehieght.
    /// </summary>
    private float m_cubewidth;
    private float m_cubehieght;
    private float m_llength;
    /// <summary>
    /// m_lastTenths, m_lastHundredths and m_lastMixedHundredths keep the previous round's value, so the generator never gives the same
    /// first addend twice in a row.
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
    /// Index of the round being shown into the per-round addend lists. Finish advances it only
    /// after a correct answer, so a rebuild through NewTest after a wrong answer or a redo shows
    /// the same numbers again.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set by PassTrouble or Failing just before Finish reads it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a pick is committed. While it is true MouseActions returns at once, so even the
    /// redo button is ignored; NewTest and CanClick clear it.
    /// </summary>
    private bool m_duringAnimation;


    /// <summary>
    /// Copied from GameController in InitGameVariables. It selects the addend lists and the grid
    /// kind: 0 adds two tenths on a ten-strip row, 1 adds two hundredths, 2 adds tenths to
    /// hundredths, 3 adds hundredths to tenths, and levels 1 to 3 use the 100-cell grid.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Prefabs are loaded once in LoadAssetBundle; BuildSectionUI instantiates the working
    /// templates above from them again for every round, so these references must outlive each
    /// round.
    /// </summary>
    private UnityEngine.GameObject m_textPrefabs;
    private UnityEngine.GameObject m_cube1Prefabs;
    private UnityEngine.GameObject m_cube2Prefabs;
    private UnityEngine.GameObject m_cubeL1Prefabs;
    private UnityEngine.GameObject m_cubeL2Prefabs;
    private UnityEngine.GameObject m_LPrefabs;
    private UnityEngine.GameObject m_bjPrefabs;
    private UnityEngine.GameObject m_emptyPrefabs;
    private UnityEngine.GameObject m_gradePrefabs;

    private UnityEngine.GameObject m_decimalsPrefabs;
    private UnityEngine.GameObject m_symbolPrefabs;
    private UnityEngine.GameObject m_equalPrefabs;

    /// <summary>
    /// Most recent line built by drawBundleLines; every line is also kept in ListLines so it can be
    /// destroyed later.
    /// </summary>
    private Vectrosity.VectorLine line;

    //在屏幕上移动的开始结束坐标
    private System.Collections.Generic.List<UnityEngine.Vector2> m_listvecStart = new System.Collections.Generic.List<UnityEngine.Vector2>();

    /// <summary>
    /// Paired by index with m_listvecStart: drawBundleLines draws one line from m_listvecStart[i]
    /// to m_listvecStop[i], so the two lists must always grow and clear together.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Vector2> m_listvecStop = new System.Collections.Generic.List<UnityEngine.Vector2>();

    /// <summary>
    /// Fraction objects of the round in insertion order: [0] the first fraction, [1] m_symbol, [2]
    /// the second fraction. SubmitAnswer, Examine and Examine2 read numerators and denominators
    /// back from the TextMesh of children 0 and 2 at these indices.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listTopic = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// Decimal objects: [0] the decimal from the first InitTopicDecimals call, [1] m_equal, and, in
    /// level 3 only, [2] a second decimal of the tenths addend.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listdecirmais = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// Moving copies made by Submit and Submit2; they are only hidden there and are destroyed in
    /// NewTest.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listText = new System.Collections.Generic.List<UnityEngine.GameObject>();

    /// <summary>
    /// The player's 100-cell answer grid for levels 1 to 3; the cell at index k - 1 is named "Ck".
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listCube = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// Model grid for the first addend, built at x = -1.35 by Submit or Submit2. m_listCube2 holds
    /// the second addend's grid at x = 3.4, and m_listCube3 the merged sum grid that slides onto
    /// the answer grid.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listCube1 = new System.Collections.Generic.List<UnityEngine.GameObject>();
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listCube2 = new System.Collections.Generic.List<UnityEngine.GameObject>();
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listCube3 = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// The player's ten-strip answer row for level 0, strips named "C1" to "C10".
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listCubeL = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// Parent containers, one for each grid built during the round.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listempty = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// Copies of m_cube1 with only their child 1 sprite shown; in SubmitAnswer they carry the
    /// second addend's pieces over to the first addend's grid.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listflowers = new System.Collections.Generic.List<UnityEngine.GameObject>();

    /// <summary>
    /// Holds 10 at index 0 and 100 at index 1; the a argument of InitTopicGrade and
    /// InitTopicDecimals indexes it.
    /// </summary>
    private System.Collections.Generic.List<int> m_listdenominator = new System.Collections.Generic.List<int>();

    /// <summary>
    /// First tenths addend of each round, 1 to 7; m_listmolecule1 holds the matching second tenths
    /// addend at the same index.
    /// </summary>
    private System.Collections.Generic.List<int> m_listmolecule = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<int> m_listmolecule1 = new System.Collections.Generic.List<int>();

    /// <summary>
    /// First and second hundredths addends of each round, used by level 1.
    /// </summary>
    private System.Collections.Generic.List<int> m_listmolecule100 = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<int> m_listmolecule1100 = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Hundredths addend of each round that goes with m_listmolecule's tenths in levels 2 and 3.
    /// </summary>
    private System.Collections.Generic.List<int> m_listmixtrue100 = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Number of rounds generated, and the divisor of the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 6;

    /// <summary>
    /// Lines now on screen; drawBundleLines and each step of Submit and Submit2 destroy and clear
    /// them before new ones are drawn.
    /// </summary>
    private System.Collections.Generic.List<Vectrosity.VectorLine> ListLines = new System.Collections.Generic.List<Vectrosity.VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every line: drawBundleLines writes each start and stop pair into
    /// it right before constructing a VectorLine.
    /// </summary>
    private UnityEngine.Vector2[] linePoints = new UnityEngine.Vector2[] {
            UnityEngine.Vector2.zero,
            UnityEngine.Vector2.zero
        };

    /// <summary>
    /// Guards the canvas setup in drawBundleLines, which runs only while draw is false and then
    /// sets it. Submit and Submit2 clear it before each drawBundleLines call, so the setup is
    /// applied whenever a canvas is found.
    /// </summary>
    private bool draw;

    // Use this for initialization
    private void Start() {
        // The order matters: the prefabs must be loaded and the six rounds generated before
        // BuildSectionUI instantiates templates and indexes the addend lists with m_currentTest,
        // and InitAllfont must set the text prefab's font before m_text is instantiated from it.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;       
        InitAllfont();
        BuildSectionUI();
    }

    // Update is called once per frame
    private void Update() {

    }

    /// <summary>
    /// Fetches each prefab by name from p_assetBundle. Start calls this once, and every later round
    /// reuses these references.
    /// </summary>
    protected override void LoadAssetBundle() {
        m_textPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_text");
        m_cube1Prefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_cube1");
        m_cube2Prefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_cube2");
        m_cubeL1Prefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_cubeL1");
        m_cubeL2Prefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_cubeL2");
        m_bjPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("BG_section1_bj");
        m_LPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_L");
        m_emptyPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_empty");
        m_gradePrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section2_grade");
        m_decimalsPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_decimals");
        m_symbolPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section1_symbol");
        m_equalPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section2_equal");
    }

    /// <summary>
    /// Draws every round at once, so index i of each value list belongs to round i.
    /// m_listdenominator is appended here, and Start calls this only once, so that list holds
    /// exactly 10 then 100. Example: a round drawing m_tenths = 3 gives a second tenths value in
    /// 1..6 and mixed hundredths in 1..69, keeping 3 + 6 within ten strips and 30 + 69 within 100
    /// cells.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        //10
        m_listdenominator.Add(10);

        //100
        m_listdenominator.Add(100);
        // Each pass appends one value to each of the five value lists, so they all end with
        // m_maxTest entries.
        for (int i = 0; i < m_maxTest; i++) {
            do {
                // m_tenths is 1..7. The do/while draws again while m_tenths equals the previous round's
                // value. In the first round m_lastTenths is 0 and can never match.
                m_tenths = UnityEngine.Random.Range(1, 8);
            } while (m_lastTenths == m_tenths);
            m_lastTenths = m_tenths;
            m_listmolecule.Add(m_tenths);
            // m_secondTenths is 1..(9 - m_tenths), so m_tenths + m_secondTenths is at most 9 and always fits the 10-strip grid.
            // For example, m_tenths = 7 gives m_secondTenths in 1..2.
            m_secondTenths = UnityEngine.Random.Range(1, 10 - m_tenths);
            m_listmolecule1.Add(m_secondTenths);

            //100
            do {
                // m_hundredths is 1..89 and m_secondHundredths is 1..(99 - m_hundredths), so the hundredths sum is at most 99 and
                // always fits the 100-cell grid.
                m_hundredths = UnityEngine.Random.Range(1, 90);
            } while (m_lastHundredths == m_hundredths);
            m_lastHundredths = m_hundredths;
            m_listmolecule100.Add(m_hundredths);
            m_secondHundredths = UnityEngine.Random.Range(1, 100 - m_hundredths);
            m_listmolecule1100.Add(m_secondHundredths);

            //100
            do {
                // m_mixedHundredths is paired with m_tenths from the same round. 10*m_tenths + m_mixedHundredths stays at
                // most 99. For example, m_tenths = 7 gives m_mixedHundredths in 1..29.
                m_mixedHundredths = UnityEngine.Random.Range(1, 100 - m_tenths * 10);
            } while (m_lastMixedHundredths == m_mixedHundredths);
            m_lastMixedHundredths = m_mixedHundredths;
            m_listmixtrue100.Add(m_mixedHundredths);
        }
    }

    /// <summary>
    /// Appends every direct child of obj to list in child order; it does not clear list first.
    /// </summary>
    private void Extract(UnityEngine.GameObject obj, System.Collections.Generic.List<UnityEngine.GameObject> list) {
        for (int i = 0; i < obj.transform.childCount; i++) {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }

    private void SOS() {

    }

    /// <summary>
    /// Clearing m_duringAnimation lets MouseActions handle input again.
    /// </summary>
    private void CanClick() {
        m_duringAnimation = false;
    }

    /// <summary>
    /// Lays out one round from the addend lists at m_currentTest. The working templates are
    /// instantiated at (100, 100), out of view, and the grids are cloned from them. m_cubewidth and
    /// m_cubehieght are measured before the grid builders run, because every cell position is a
    /// multiple of them.
    /// </summary>
    protected override void BuildSectionUI() {
        p_beaconLeft.transform.position = new UnityEngine.Vector2(-12f, 0);
        p_player.transform.position = new UnityEngine.Vector2(-9f, -4.14f);
        // p_beaconMiddle is made thin here; Examine and Examine2 later move it to mark where the
        // correct sum ends.
        p_beaconMiddle.transform.localScale = new UnityEngine.Vector2(0.1f, 12f);

        m_bj = UnityEngine.Object.Instantiate(m_bjPrefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        UnityEngine.GameObject.Find("Background").GetComponent<UnityEngine.SpriteRenderer>().sprite = m_bj.GetComponent<UnityEngine.SpriteRenderer>().sprite;
        m_cube1 = UnityEngine.Object.Instantiate(m_cube1Prefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_cube2 = UnityEngine.Object.Instantiate(m_cube2Prefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_cubeL1 = UnityEngine.Object.Instantiate(m_cubeL1Prefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_cubeL2 = UnityEngine.Object.Instantiate(m_cubeL2Prefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_L = UnityEngine.Object.Instantiate(m_LPrefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_text = UnityEngine.Object.Instantiate(m_textPrefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_empty = UnityEngine.Object.Instantiate(m_emptyPrefabs, new UnityEngine.Vector2(0, 0), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_grade = UnityEngine.Object.Instantiate(m_gradePrefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));

        m_decimals = UnityEngine.Object.Instantiate(m_decimalsPrefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_symbol = UnityEngine.Object.Instantiate(m_symbolPrefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));
        m_equal = UnityEngine.Object.Instantiate(m_equalPrefabs, new UnityEngine.Vector2(100, 100), UnityEngine.Quaternion.Euler(0, 0, 0));

        // Example: with a cell sprite 0.55 wide and an L sprite 0.05 wide, m_cubewidth is 0.5, so
        // column 3 of a grid starting at -6 lands at x = -4.5.
        m_llength = m_L.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.x;
        m_cubewidth = m_cube1.transform.GetChild(2).GetComponent<UnityEngine.SpriteRenderer>().bounds.size.x - m_llength;
        m_cubehieght = m_cube1.transform.GetChild(2).GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y - m_llength;

        // Each case appends in a fixed order that sets the indices later code relies on. Levels 0
        // to 2 add fraction one with m_symbol, its decimal with m_equal, then fraction two. Level
        // 3 adds the hundredths fraction with m_symbol, then the tenths fraction, then the tenths
        // decimal twice, which is why m_listdecirmais[2] exists only there.
        switch (m_currentLevel) {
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
                InitTopicGrade(m_listmixtrue100[m_currentTest], 1, true);
                InitTopicGrade(m_listmolecule[m_currentTest], 0, false);
                InitTopicDecimals(m_listmolecule[m_currentTest], 0, true);
                InitTopicDecimals(m_listmolecule[m_currentTest], 0, false);
                Initcube100();
                break;
            default:
                break;
        }

        // Every fraction was created at scale 0, so only the one scaled to 1 here is visible at
        // the start. Level 3 shows the hundredths fraction on the left and decimal [2] on the
        // right, hiding decimal [0]; the other levels show decimal [0] on the left and fraction
        // [2] on the right. m_equal is parked at (100, 100) until Submit2 uses it.
        if (m_currentLevel == 3) {
            m_listTopic[0].transform.position = new UnityEngine.Vector2(-2.5f, 3.5f);
            m_listTopic[0].transform.localScale = new UnityEngine.Vector2(1f, 1f);
            m_listdecirmais[2].transform.position = new UnityEngine.Vector2(0.5f, 4);
            m_listdecirmais[0].transform.localScale = new UnityEngine.Vector2(0f, 0f);
            m_listTopic[1].transform.position = new UnityEngine.Vector2(-1.29f, 4.1f);
            m_listdecirmais[1].transform.position = new UnityEngine.Vector2(100, 100);
        } else {
            m_listTopic[2].transform.position = new UnityEngine.Vector2(0.5f, 3.5f);
            m_listTopic[2].transform.localScale = new UnityEngine.Vector2(1f, 1f);
            m_listdecirmais[0].transform.position = new UnityEngine.Vector2(-2.5f, 4);
            m_listTopic[1].transform.position = new UnityEngine.Vector2(-1.29f, 4.1f);
            m_listdecirmais[1].transform.position = new UnityEngine.Vector2(100, 100);
        }
    }

    /// <summary>
    /// Builds the 100-cell answer grid as ten columns of ten cells. Each pass adds two cells and i
    /// / 5 is the column, so the five passes of a column add its ten cells; even columns start with
    /// m_cube1 and odd ones with m_cube2, giving a checkerboard.
    /// </summary>
    private void Initcube100() {
        for (int i = 0; i < 50; i++) {
            bool firstIsCube1;

            if (i / 5 == 0 || i / 5 == 2 || i / 5 == 4 || i / 5 == 6 || i / 5 == 8 || i / 5 == 10)
                firstIsCube1 = true;
            else
                firstIsCube1 = false;

            switch (firstIsCube1 ? 1 : 0) {
                case 1:
                    UnityEngine.GameObject m_cube_1 = UnityEngine.Object.Instantiate(m_cube1);
                    m_listCube.Add(m_cube_1);
                    UnityEngine.GameObject m_cube_2 = UnityEngine.Object.Instantiate(m_cube2);
                    m_listCube.Add(m_cube_2);
                    break;

                case 0:
                    UnityEngine.GameObject m_cube_2_1 = UnityEngine.Object.Instantiate(m_cube2);
                    m_listCube.Add(m_cube_2_1);
                    UnityEngine.GameObject m_cube_1_1 = UnityEngine.Object.Instantiate(m_cube1);
                    m_listCube.Add(m_cube_1_1);
                    break;

                default:
                    break;
            }
        }
        UnityEngine.GameObject m_empty_1 = UnityEngine.Object.Instantiate(m_empty);
        m_listempty.Add(m_empty_1);
        // The cell at index k sits in column k / 10 and row k % 10, with rows counting up from y =
        // -3. Example: index 36, named "C37", is in column 3, row 6, so lighting indices 0 to 36
        // fills three columns and the bottom seven cells of the fourth.
        for (int i = 0; i < m_listCube.Count; i++) {
            m_listCube[i].transform.parent = m_empty_1.transform;
            // The name carries the count: "C" plus the 1-based index, which the pointer handlers
            // parse back with Substring(1). Enabling the collider is what lets the cell receive
            // pointer events.
            m_listCube[i].name = "C" + (i + 1) + "";
            m_listCube[i].transform.position = new UnityEngine.Vector2(-6f + m_cubewidth * (i / 10), -3f + m_cubehieght * (i % 10));
            m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Builds the level 0 answer row: ten strips alternating m_cubeL1 and m_cubeL2, placed left to
    /// right at y = -1.12 and named "C1" to "C10". Each strip turns on the first sprite of every
    /// child from 1 on and deactivates its child 0, which is the reverse of what Init10border sets
    /// for the model rows.
    /// </summary>
    private void Initcube10() {
        for (int i = 0; i < 5; i++) {
            UnityEngine.GameObject m_cube_1 = UnityEngine.Object.Instantiate(m_cubeL1);
            m_listCubeL.Add(m_cube_1);
            UnityEngine.GameObject m_cube_2 = UnityEngine.Object.Instantiate(m_cubeL2);
            m_listCubeL.Add(m_cube_2);
        }
        UnityEngine.GameObject m_empty_1 = UnityEngine.Object.Instantiate(m_empty);
        m_listempty.Add(m_empty_1);
        for (int i = 0; i < m_listCubeL.Count; i++) {
            m_listCubeL[i].transform.parent = m_empty_1.transform;
            m_listCubeL[i].name = "C" + (i + 1) + "";
            m_listCubeL[i].transform.position = new UnityEngine.Vector2(-6f + m_cubewidth * i, -1.12f);
            m_listCubeL[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
            for (int n = 1; n < m_listCubeL[i].transform.childCount; n++) {
                m_listCubeL[i].transform.GetChild(n).GetChild(0).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
            }
            m_listCubeL[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds a fraction showing b over m_listdenominator[a], so a = 0 gives tenths and a = 1
    /// hundredths. With bl set, m_symbol is appended right after it, which is how the symbol lands
    /// at index 1. The clone starts at scale 0 and stays hidden until BuildSectionUI or Submit2
    /// scales it to 1.
    /// </summary>
    private void InitTopicGrade(int b, int a, bool bl) {
        UnityEngine.GameObject m_grade_1 = UnityEngine.Object.Instantiate(m_grade);
        m_listTopic.Add(m_grade_1);
        if (bl)
            m_listTopic.Add(m_symbol);
        m_grade_1.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = b + "";
        m_grade_1.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text = m_listdenominator[a] + "";
        m_grade_1.transform.position = new UnityEngine.Vector2(-1f, 4);
        m_grade_1.transform.localScale = new UnityEngine.Vector2(0f, 0f);
    }

    /// <summary>
    /// Adds a decimal label holding b divided by the denominator as a float in its default string
    /// form; b = 7 with a = 0 gives 7 / 10 = 0.7. With bl set, m_equal follows it in
    /// m_listdecirmais.
    /// </summary>
    private void InitTopicDecimals(int b, int a, bool bl) {
        UnityEngine.GameObject m_decimas_1 = UnityEngine.Object.Instantiate(m_decimals);
        m_listdecirmais.Add(m_decimas_1);
        if (bl)
            m_listdecirmais.Add(m_equal);
        m_decimas_1.transform.GetComponent<UnityEngine.TextMesh>().text = (float)b / m_listdenominator[a] + "";
        m_decimas_1.transform.position = new UnityEngine.Vector2(-1f, 4);
    }

    /// <summary>
    /// Marks the round as not correct and rebuilds it through NewTest; m_currentTest is unchanged,
    /// so the addends stay the same.
    /// </summary>
    private void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// On a tablet, "enter" only previews a pick and lights the confirm button. The pick is
    /// committed by a later "down" on p_iOSConfirmButton, which uses m_pickedCell, the last cell
    /// previewed.
    /// </summary>
    private void iOSMouseActions(UnityEngine.GameObject sender, string eventString) {
        // m_obj follows every sender except the confirm button, whether or not the sender is a
        // cell.
        if (sender != p_iOSConfirmButton) {
            m_obj = sender;
        }

        if (sender != p_iOSConfirmButton) {
            string type = sender.name.Substring(0, 1);
            // Each enter first clears the preview, so moving from a higher cell to a lower one
            // shrinks it. In levels 1 to 3 the clearing skips cells whose colliders are off, which
            // are the committed ones.
            if (type == "C" && eventString == "enter") {
                ChangeiOSConfirmButton(true);
                m_obj = sender;
                if (m_currentLevel == 0) {
                    for (int i = 0; i < m_listCubeL.Count; i++) {
                        for (int n = 1; n < m_listCubeL[i].transform.childCount; n++) {
                            m_listCubeL[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                        }
                    }
                } else if (m_currentLevel == 1) {
                    for (int i = 0; i < m_listCube.Count; i++) {
                        if (m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled)
                            m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                    }
                } else if (m_currentLevel > 1) {
                    for (int i = 0; i < m_listCube.Count; i++) {
                        if (m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled)
                            m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                    }
                }

                // Lights the first k pieces, k being the number after "C" in the cell name; in
                // level 0 a piece is a whole strip, lit through the second sprite of each of its
                // children.
                if (m_currentLevel == 0) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        for (int n = 1; n < m_listCubeL[i].transform.childCount; n++) {
                            m_listCubeL[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                        }
                    }
                } else if (m_currentLevel == 1) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                    }
                } else if (m_currentLevel > 1) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                    }
                }
                m_pickedCell = m_obj;
            }
        }

        if (sender == p_iOSConfirmButton) {
            // m_pickedCell must have been set by an earlier "enter" on a cell before the confirm button
            // can be pressed.
            string type = m_pickedCell.name.Substring(0, 1);
            // The confirm press lights the picked pieces again, turns off their colliders so later
            // clearing in levels 1 to 3 leaves them lit, sets m_duringAnimation to drop further
            // input, and starts SubmitAnswer.
            if (type == "C" && eventString == "down") {
                ChangeiOSConfirmButton(false);
                m_duringAnimation = true;
                if (m_currentLevel == 0) {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                        for (int n = 1; n < m_listCubeL[i].transform.childCount; n++) {
                            m_listCubeL[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                        }
                        m_listCubeL[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
                    }
                } else if (m_currentLevel == 1) {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
                    }
                } else if (m_currentLevel > 1) {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
                    }
                }
                StartCoroutine(SubmitAnswer());
            }
        }
    }

    /// <summary>
    /// The order of checks matters: input is dropped during an animation before base.MouseActions
    /// sees it, the redo button is handled before the status-bar filter, and children of
    /// p_statusBar never reach the grid code.
    /// </summary>
    protected override void MouseActions(UnityEngine.GameObject sender, string eventString) {
        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);
        if (p_blocked) {
            return;
        }

        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Tablets go through iOSMouseActions, which previews on enter and commits on the confirm
        // button; other devices preview on enter, commit on down and clear on exit.
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
        } else {
            // Only objects whose name starts with "C" are treated as cells, and the rest of such a
            // name must parse as an int.
            string type = sender.name.Substring(0, 1);
            if (type == "C") {
                // Enter lights pieces 1 to k without clearing first; it relies on the exit event
                // of the previous cell to have cleared that preview.
                if (eventString == "enter") {
                    m_obj = sender;
                    if (m_currentLevel == 0) {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                            for (int n = 1; n < m_listCubeL[i].transform.childCount; n++) {
                                m_listCubeL[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                            }
                        }
                    } else if (m_currentLevel == 1) {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                            m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                        }
                    } else if (m_currentLevel > 1) {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                            m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                        }
                    }
                    m_pickedCell = m_obj;
                }

                // Down commits the pressed cell even without an earlier enter, lights its pieces,
                // disables their colliders and blocks input until NewTest or CanClick runs.
                if (eventString == "down") {
                    m_pickedCell = sender;
                    m_duringAnimation = true;
                    if (m_currentLevel == 0) {
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                            for (int n = 1; n < m_listCubeL[i].transform.childCount; n++) {
                                m_listCubeL[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                            }
                            m_listCubeL[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
                        }
                    } else if (m_currentLevel == 1) {
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                            m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
                        }
                    } else if (m_currentLevel > 1) {
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                            m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
                        }
                    }
                    StartCoroutine(SubmitAnswer());
                }

                // Exit clears the preview; in levels 1 to 3 it spares cells with disabled
                // colliders, so a committed pick stays lit.
                if (eventString == "exit") {
                    if (m_currentLevel == 0) {
                        for (int i = 0; i < m_listCubeL.Count; i++) {
                            for (int n = 1; n < m_listCubeL[i].transform.childCount; n++) {
                                m_listCubeL[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                            }
                        }
                    } else if (m_currentLevel == 1) {
                        for (int i = 0; i < m_listCube.Count; i++) {
                            if (m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled)
                                m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                        }
                    } else if (m_currentLevel > 1) {
                        for (int i = 0; i < m_listCube.Count; i++) {
                            if (m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled)
                                m_listCube[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Changes the prefab itself, so every m_text instantiated afterwards carries this font and its
    /// material.
    /// </summary>
    private void InitAllfont() {
        m_textPrefabs.GetComponent<UnityEngine.TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<UnityEngine.MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Drives the answer animation once a pick is committed. Submit and Submit2 run as separate
    /// coroutines, and each takes 0.9 + 0.5 + 0.9 + 0.5 = 2.8 seconds, so the 3-second waits let
    /// one finish before the next starts and before the merge begins. In both branches m_listCube1
    /// receives the first addend's grid at x = -1.35 and m_listCube2 the second's at x = 3.4.
    /// </summary>
    private System.Collections.IEnumerator SubmitAnswer() {
        // Level 3's first addend is the hundredths fraction, animated by Submit, and its second is
        // decimal [2], animated by Submit2; the other levels animate decimal [0] first and
        // fraction [2] second.
        if (m_currentLevel == 3) {
            StartCoroutine(Submit(0, -1.35f, new UnityEngine.Vector2(0.53f, 2.13f), m_listCube1));

            yield return new UnityEngine.WaitForSeconds(3f);
            StartCoroutine(Submit2(2, 3.4f, new UnityEngine.Vector2(4.25f, 2.77f), m_listCube2));

        } else {
            StartCoroutine(Submit2(0, -1.35f, new UnityEngine.Vector2(-0.76f, 2.77f), m_listCube1));

            yield return new UnityEngine.WaitForSeconds(3f);

            StartCoroutine(Submit(2, 3.4f, new UnityEngine.Vector2(5.42f, 2.77f), m_listCube2));
        }

        yield return new UnityEngine.WaitForSeconds(3f);

        // Creates one piece per small unit of the second addend: tenths give ten pieces each, one
        // per square of a strip, so 3/10 gives 30; hundredths give one piece per cell.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            for (int i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text) * 10; i++) {
                UnityEngine.GameObject m_flower_1 = UnityEngine.Object.Instantiate(m_cube1);
                m_flower_1.transform.GetChild(0).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                m_flower_1.transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                m_flower_1.transform.GetChild(2).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                m_listflowers.Add(m_flower_1);
            }
        } else if (m_listTopic[2].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "100") {
            for (int i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text); i++) {
                UnityEngine.GameObject m_flower_1 = UnityEngine.Object.Instantiate(m_cube1);
                m_flower_1.transform.GetChild(0).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                m_flower_1.transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                m_flower_1.transform.GetChild(2).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
                m_listflowers.Add(m_flower_1);
            }
        }

        // Drops each piece onto the lit part of m_listCube2 and hides that lit sprite, so the
        // pieces look like the second addend's own squares. For tenths, piece i sits on strip i /
        // 10 at child 1 + i % 10.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            for (int i = 0; i < m_listflowers.Count; i++) {
                m_listflowers[i].transform.position = m_listCube2[i / 10].transform.GetChild(1 + i % 10).GetChild(1).transform.position;
                m_listCube2[i / 10].transform.GetChild(1 + i % 10).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
            }
        } else if (m_listTopic[2].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "100") {
            for (int i = 0; i < m_listflowers.Count; i++) {
                m_listflowers[i].transform.position = m_listCube2[i].transform.GetChild(1).transform.position;
                m_listCube2[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
            }
        }

        // Slides the pieces onto the first addend's grid just past its lit part. Level 2 with 3/10
        // and 25/100 sends pieces 0 to 24 to strip 3 + i / 10, filling strips 3 and 4 and the
        // first five squares of strip 5; level 3 with 25/100 and 3/10 sends 30 pieces to cells 25
        // to 54. The generated sums are at most 99, so these indices stay inside the grid.
        if (m_listTopic[0].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            for (int i = 0; i < m_listflowers.Count; i++) {
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash("x", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text) + i / 10].transform.GetChild(1 + i % 10).GetChild(1).transform.position.x,
                                                                                              "y", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text) + i / 10].transform.GetChild(1 + i % 10).GetChild(1).transform.position.y,
                                                                                              "time", 0.8f,
                                                                                              "easetype", iTween.EaseType.linear));
            }
        } else if (m_listTopic[0].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "100") {
            for (int i = 0; i < m_listflowers.Count; i++) {
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash("x", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text) + i].transform.GetChild(1).transform.position.x,
                                                                                              "y", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text) + i].transform.GetChild(1).transform.position.y,
                                                                                              "time", 0.8f,
                                                                                              "easetype", iTween.EaseType.linear));
            }
        }

        // Waits out the 0.8-second move, then hides both model grids by scaling them to zero and
        // parks the pieces at the origin; they are destroyed shortly after, together with the two
        // grids.
        yield return new UnityEngine.WaitForSeconds(0.9f);
        for (int i = 0; i < m_listCube2.Count; i++) {
            m_listCube2[i].transform.localScale = new UnityEngine.Vector2(0, 0);
        }
        for (int i = 0; i < m_listCube1.Count; i++) {
            m_listCube1[i].transform.localScale = new UnityEngine.Vector2(0, 0);
        }
        for (int i = 0; i < m_listflowers.Count; i++) {
            m_listflowers[i].transform.position = new UnityEngine.Vector2(0, 0);
        }

        // Level 0 builds a fresh ten-strip sum row at x = -1.35 and lights its first b + c strips,
        // b and c being the two numerators, so the lit count equals the correct pick.
        if (m_currentLevel == 0) {
            //10
            Init10border(-1.35f, m_listCube3);
            // Example: 3/10 plus 4/10 lights strips 0 to 6, which matches a pick of "C7".
            for (int i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text) + int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text); i++) {
                for (int n = 1; n < m_listCube3[i].transform.childCount; n++) {
                    m_listCube3[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                }
            }
            DesstroyList(m_listCube2);
            DesstroyList(m_listCube1);
            DesstroyList(m_listflowers);

            yield return new UnityEngine.WaitForSeconds(0.3f);
            // Moves each sum strip to the x of the answer strip with the same index; both rows use
            // y = -1.12, so the sum row lands on the player's row before Examine runs.
            for (int i = 0; i < m_listCube3.Count; i++) {
                iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("x", m_listCubeL[i].transform.position.x,
                                                                               "time", 0.8f,
                                                                               "easetype", iTween.EaseType.linear));
            }

            yield return new UnityEngine.WaitForSeconds(0.9f);
            Examine();
        } else {
            //100
            Init100border(-1.35f, m_listCube3);
            // Levels 1 to 3 light 10 * b plus the piece count when the first addend is tenths, or
            // b plus the piece count when it is hundredths. Level 2 with 3/10 and 25/100 lights 30
            // + 25 = 55 cells; level 3 with 25/100 and 3/10 lights 25 + 30 = 55.
            if (m_listTopic[0].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
                for (int i = 0; i < 10 * int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text) + m_listflowers.Count; i++) {
                    m_listCube3[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                }
            } else if (m_listTopic[0].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "100") {
                for (int i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text) + m_listflowers.Count; i++) {
                    m_listCube3[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                }
            }
            DesstroyList(m_listCube2);
            DesstroyList(m_listCube1);
            DesstroyList(m_listflowers);

            yield return new UnityEngine.WaitForSeconds(0.3f);
            // Each sum cell moves to the x of the answer cell with the same index; both grids
            // place row r at -3 + r * m_cubehieght, so the sum grid lands cell for cell on the
            // answer grid.
            for (int i = 0; i < m_listCube3.Count; i++) {
                iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("x", m_listCube[i].transform.position.x,
                                                                               "time", 0.8f,
                                                                               "easetype", iTween.EaseType.linear));
            }

            yield return new UnityEngine.WaitForSeconds(0.9f);

            // Level 1 adds two hundredths, which Examine handles; levels 2 and 3 mix tenths and
            // hundredths, which need the 10 * tenths + hundredths target of Examine2.
            if (m_currentLevel == 1) {
                Examine();
            } else {
                Examine2();
            }
        }
    }

    /// <summary>
    /// Compares the picked count a with the two numerators, scaling the tenths one by 10. The first
    /// block applies when fraction [0] is tenths (level 2, target 10b + c), the second when
    /// fraction [2] is tenths (level 3, target 10c + b); in these levels only one block matches. An
    /// exact hit calls PassTrouble at once, and a miss drops the difference and schedules Failing
    /// after 0.6 seconds, once the 0.5-second drop has played.
    /// </summary>
    private void Examine2() {
        int a = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
        int b = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text);
        int c = int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text);
        if (m_listTopic[0].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            if (a == b * 10 + c) {
                PassTrouble();
            }
            // Too many: the player's cells from the target index up to a - 1 fall away. More than
            // 5 just drop by 2.6; 5 or fewer land in a stack at y = -5.5 + (a - i) * m_cubehieght,
            // so with target 55 and a = 58 cells 55, 56 and 57 end 3, 2 and 1 steps above -5.5.
            // p_beaconMiddle goes just left of the target cell.
            if (a > b * 10 + c) {
                for (int i = b * 10 + c; i < a; i++) {
                    if ((a - (b * 10 + c)) > 5) {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + (a - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new UnityEngine.Vector2(m_listCube[b * 10 + c].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            // Too few: the missing part is shown by dropping cells a to target - 1 of the sum grid
            // m_listCube3 instead, with the beacon just left of cell a.
            if (a < b * 10 + c) {
                for (int i = a; i < b * 10 + c; i++) {
                    if ((b * 10 + c - a) > 5) {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", -5.5f + (b * 10 + c - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new UnityEngine.Vector2(m_listCube3[a].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
        // The same checks for level 3, where the tenths come from fraction [2], so the target is
        // 10c + b; 25/100 plus 3/10 needs a pick of "C55".
        if (m_listTopic[2].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            if (a == c * 10 + b) {
                PassTrouble();
            }
            if (a > c * 10 + b) {
                for (int i = c * 10 + b; i < a; i++) {
                    if ((a - (c * 10 + b)) > 5) {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + (a - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new UnityEngine.Vector2(m_listCube[c * 10 + b].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (a < c * 10 + b) {
                for (int i = a; i < c * 10 + b; i++) {
                    if ((c * 10 + b - a) > 5) {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", -5.5f + (c * 10 + b - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new UnityEngine.Vector2(m_listCube3[a].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
    }
    /// <summary>
    /// Handles levels 0 and 1, where both addends share a denominator and the target is b + c. In
    /// level 0 the count is of strips: too many makes strips of m_listCubeL fall, too few makes
    /// strips of the sum row m_listCube3 fall, each by 2.6. In level 1 the count is of cells, with
    /// the same drop rules as Examine2.
    /// </summary>
    private void Examine() {
        int a = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
        int b = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text);
        int c = int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text);
        if (m_listTopic[0].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10" && m_listTopic[2].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            if (a == b + c) {
                PassTrouble();
            }
            // Example: 3/10 plus 4/10 with a pick of "C9" drops answer strips 7 and 8 and puts the
            // beacon at strip 7.
            if (a > b + c) {
                for (int i = b + c; i < a; i++) {
                    iTween.MoveTo(m_listCubeL[i].gameObject, iTween.Hash("y", m_listCubeL[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                p_beaconMiddle.transform.position = new UnityEngine.Vector2(m_listCubeL[b + c].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (a < b + c) {
                for (int i = a; i < b + c; i++) {
                    iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                p_beaconMiddle.transform.position = new UnityEngine.Vector2(m_listCube3[a].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
        // The hundredths branch: with both denominators 100 the target is plain b + c, so 23/100
        // plus 41/100 needs a pick of "C64".
        if (m_listTopic[2].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text != "10" && m_listTopic[2].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text != "10") {
            if (a == c + b) {
                PassTrouble();
            }
            if (a > c + b) {
                for (int i = c + b; i < a; i++) {
                    if ((a - (c + b)) > 5) {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + (a - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new UnityEngine.Vector2(m_listCube[c + b].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
            if (a < c + b) {
                for (int i = a; i < c + b; i++) {
                    if ((c + b - a) > 5) {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", -5.5f + (c + b - i) * m_cubehieght, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new UnityEngine.Vector2(m_listCube3[a].transform.position.x - 0.3f, 0);
                Invoke("Failing", 0.6f);
            }
        }
    }

    /// <summary>
    /// Shows a decimal addend turning into its fraction and model grid. The original decimal turns
    /// grey while a copy moves to vec over 0.8 seconds; then m_equal and fraction a appear beside
    /// the copy, the grid for its denominator is built into list at x = pos, and lines run from
    /// every piece toward the denominator. Next the first numerator pieces light up with lines
    /// toward the numerator, and finally the copy, the fraction and m_equal are put away.
    /// </summary>
    private System.Collections.IEnumerator Submit2(int a, float pos, UnityEngine.Vector2 vec, System.Collections.Generic.List<UnityEngine.GameObject> list) {
        UnityEngine.GameObject m_text_2 = UnityEngine.Object.Instantiate(m_text, m_listdecirmais[a].transform.position, UnityEngine.Quaternion.identity);
        m_listText.Add(m_text_2);
        m_text_2.GetComponent<UnityEngine.TextMesh>().text = m_listdecirmais[a].GetComponent<UnityEngine.TextMesh>().text;
        m_listdecirmais[a].GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(153, 153, 153, 255);
        iTween.MoveTo(m_text_2, iTween.Hash("x", vec.x,
                                             "y", vec.y,
                                             "time", 0.8f,
                                             "easetype", iTween.EaseType.linear));
        yield return new UnityEngine.WaitForSeconds(0.9f);
        // m_equal and fraction a are placed from the copy's final position, which is why the
        // 0.9-second wait covers the 0.8-second move first.
        m_listdecirmais[1].transform.position = new UnityEngine.Vector2(m_text_2.transform.position.x + 1.5f, m_text_2.transform.position.y + 0.1f);
        m_listTopic[a].transform.position = new UnityEngine.Vector2(m_text_2.transform.position.x + 2.5f, m_text_2.transform.position.y - 0.5f);
        m_listTopic[a].transform.localScale = new UnityEngine.Vector2(1f, 1f);

        // The denominator text selects the grid kind: "10" builds ten strips, "100" a hundred
        // cells, both starting at x = pos; each piece gets one line ending 1 unit below the
        // denominator.
        if (m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            Init10border(pos, list);
            for (int i = 0; i < list.Count; i++) {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new UnityEngine.Vector2(m_listTopic[a].transform.GetChild(2).transform.position.x, m_listTopic[a].transform.GetChild(2).transform.position.y - 1f));
            }
        } else if (m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "100") {
            Init100border(pos, list);
            for (int i = 0; i < list.Count; i++) {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new UnityEngine.Vector2(m_listTopic[a].transform.GetChild(2).transform.position.x, m_listTopic[a].transform.GetChild(2).transform.position.y - 1f));
            }
        }

        // Clearing draw lets drawBundleLines set up the canvas on this call.
        draw = false;
        drawBundleLines();
        yield return new UnityEngine.WaitForSeconds(0.5f);
        m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(153, 153, 153, 255);
        //clear
        m_listvecStart.Clear();
        // Both point lists are emptied before the numerator step appends new pairs, since
        // drawBundleLines draws every pair still in them.
        m_listvecStop.Clear();

        for (int i = 0; i < ListLines.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListLines);
        }

        ListLines.Clear();

        yield return new UnityEngine.WaitForSeconds(0.9f);

        // Lights the first numerator pieces of the grid, such as 3 of the 10 strips for 0.3 or 25
        // cells for 0.25, and pairs each with a line end toward the numerator.
        if (m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            for (int i = 0; i < int.Parse(m_listTopic[a].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text); i++) {
                for (int n = 1; n < list[i].transform.childCount; n++) {
                    list[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                }
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new UnityEngine.Vector2(m_listTopic[a].transform.GetChild(0).transform.position.x, m_text_2.transform.position.y - 1f));
            }
        } else if (m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "100") {
            for (int i = 0; i < int.Parse(m_listTopic[a].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text); i++) {
                list[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new UnityEngine.Vector2(m_listTopic[a].transform.GetChild(0).transform.position.x, m_text_2.transform.position.y - 1f));
            }
        }

        draw = false;
        drawBundleLines();
        yield return new UnityEngine.WaitForSeconds(0.5f);
        m_listTopic[a].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(153, 153, 153, 255);

        // Scaling to zero hides the copy and the fraction without destroying them; NewTest
        // destroys them later through m_listText and m_listTopic.
        m_text_2.transform.localScale = new UnityEngine.Vector2(0, 0);
        m_listTopic[a].transform.localScale = new UnityEngine.Vector2(0, 0);
        m_listdecirmais[1].transform.position = new UnityEngine.Vector2(100, 100);

        //clean lines
        m_listvecStart.Clear();
        m_listvecStop.Clear();

        for (int i = 0; i < ListLines.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListLines);
        }

        ListLines.Clear();
    }

    /// <summary>
    /// Follows the same sequence as Submit2 for a fraction addend: all three parts of
    /// m_listTopic[a] turn grey while a fresh m_grade copy with the same numbers moves to vec.
    /// Lines then run to the copy's denominator and, after the pieces light up, to its numerator;
    /// only the copy is hidden at the end, so the greyed original stays in place.
    /// </summary>
    private System.Collections.IEnumerator Submit(int a, float pos, UnityEngine.Vector2 vec, System.Collections.Generic.List<UnityEngine.GameObject> list) {
        UnityEngine.GameObject m_text_1 = UnityEngine.Object.Instantiate(m_grade, m_listTopic[a].transform.position, UnityEngine.Quaternion.identity);
        m_listText.Add(m_text_1);
        m_text_1.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = m_listTopic[a].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text;
        m_text_1.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text = m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text;

        m_listTopic[a].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(153, 153, 153, 255);
        m_listTopic[a].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().color = new UnityEngine.Color32(153, 153, 153, 255);
        m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(153, 153, 153, 255);
        iTween.MoveTo(m_text_1, iTween.Hash("x", vec.x,
                                             "y", vec.y,
                                             "time", 0.8f,
                                             "easetype", iTween.EaseType.linear));

        yield return new UnityEngine.WaitForSeconds(0.9f);

        // The original's denominator still selects the grid kind, while the line ends are taken
        // from the copy, 1 unit below its denominator text.
        if (m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            Init10border(pos, list);
            for (int i = 0; i < list.Count; i++) {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new UnityEngine.Vector2(m_text_1.transform.GetChild(2).transform.position.x, m_text_1.transform.GetChild(2).transform.position.y - 1f));
            }
        } else if (m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "100") {
            Init100border(pos, list);
            for (int i = 0; i < list.Count; i++) {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new UnityEngine.Vector2(m_text_1.transform.GetChild(2).transform.position.x, m_text_1.transform.GetChild(2).transform.position.y - 1f));
            }
        }

        draw = false;
        drawBundleLines();
        yield return new UnityEngine.WaitForSeconds(0.5f);
        m_text_1.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(153, 153, 153, 255);

        //clean lines
        m_listvecStart.Clear();
        m_listvecStop.Clear();

        for (int i = 0; i < ListLines.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListLines);
        }

        ListLines.Clear();

        yield return new UnityEngine.WaitForSeconds(0.9f);
        if (m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "10") {
            // The count to light comes from the copy's numerator, copied from the original, so
            // 25/100 lights cells 0 to 24.
            for (int i = 0; i < int.Parse(m_text_1.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text); i++) {
                for (int n = 1; n < list[i].transform.childCount; n++) {
                    list[i].transform.GetChild(n).GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                }
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new UnityEngine.Vector2(m_text_1.transform.GetChild(0).transform.position.x, m_text_1.transform.GetChild(0).transform.position.y - 1f));
            }
        } else if (m_listTopic[a].transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text == "100") {
            for (int i = 0; i < int.Parse(m_text_1.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text); i++) {
                list[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new UnityEngine.Vector2(m_text_1.transform.GetChild(0).transform.position.x, m_text_1.transform.GetChild(0).transform.position.y - 1f));
            }
        }

        draw = false;
        drawBundleLines();
        yield return new UnityEngine.WaitForSeconds(0.5f);
        m_text_1.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(153, 153, 153, 255);
        m_text_1.transform.localScale = new UnityEngine.Vector2(0, 0);

        //clean lines
        m_listvecStart.Clear();
        m_listvecStop.Clear();

        for (int i = 0; i < ListLines.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListLines);
        }

        ListLines.Clear();
    }

    /// <summary>
    /// Builds a 100-cell model grid into list with the same checkerboard and column layout as
    /// Initcube100, starting at x = a. Each cell shows only its child 2 sprite at first, and
    /// lighting a cell later turns on child 1. The cells are not renamed and their colliders are
    /// left as the template has them.
    /// </summary>
    private void Init100border(float a, System.Collections.Generic.List<UnityEngine.GameObject> list) {
        for (int i = 0; i < 50; i++) {
            bool firstIsCube1;

            if (i / 5 == 0 || i / 5 == 2 || i / 5 == 4 || i / 5 == 6 || i / 5 == 8 || i / 5 == 10)
                firstIsCube1 = true;
            else
                firstIsCube1 = false;

            switch (firstIsCube1 ? 1 : 0) {
                case 1:
                    UnityEngine.GameObject m_cube_1 = UnityEngine.Object.Instantiate(m_cube1);
                    list.Add(m_cube_1);
                    UnityEngine.GameObject m_cube_2 = UnityEngine.Object.Instantiate(m_cube2);
                    list.Add(m_cube_2);
                    break;

                case 0:
                    UnityEngine.GameObject m_cube_2_1 = UnityEngine.Object.Instantiate(m_cube2);
                    list.Add(m_cube_2_1);
                    UnityEngine.GameObject m_cube_1_1 = UnityEngine.Object.Instantiate(m_cube1);
                    list.Add(m_cube_1_1);
                    break;

                default:
                    break;
            }
        }
        UnityEngine.GameObject m_empty_1 = UnityEngine.Object.Instantiate(m_empty);
        m_listempty.Add(m_empty_1);
        for (int i = 0; i < list.Count; i++) {
            list[i].transform.parent = m_empty_1.transform;
            list[i].transform.position = new UnityEngine.Vector2(a + m_cubewidth * (i / 10), -3f + m_cubehieght * (i % 10));
            list[i].transform.GetChild(0).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(2).GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Builds a ten-strip model row into list at x = a + m_cubewidth * i and y = -1.12, alternating
    /// m_cubeL1 and m_cubeL2. It turns off the first sprite of each child from 1 on and activates
    /// child 0, the reverse of the setup Initcube10 gives the answer row.
    /// </summary>
    private void Init10border(float a, System.Collections.Generic.List<UnityEngine.GameObject> list) {
        for (int i = 0; i < 5; i++) {
            UnityEngine.GameObject m_cube_1 = UnityEngine.Object.Instantiate(m_cubeL1);
            list.Add(m_cube_1);
            UnityEngine.GameObject m_cube_2 = UnityEngine.Object.Instantiate(m_cubeL2);
            list.Add(m_cube_2);
        }

        UnityEngine.GameObject m_empty_1 = UnityEngine.Object.Instantiate(m_empty);
        m_listempty.Add(m_empty_1);
        for (int i = 0; i < list.Count; i++) {
            list[i].transform.parent = m_empty_1.transform;
            list[i].transform.position = new UnityEngine.Vector2(a + m_cubewidth * i, -1.12f);
            for (int n = 1; n < list[i].transform.childCount; n++) {
                list[i].transform.GetChild(n).GetChild(0).GetComponent<UnityEngine.SpriteRenderer>().enabled = false;
            }
            list[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Disables the colliders of every cell in both answer grids, the same colliders the pick
    /// handlers switch off to mark committed cells, so no cell can be picked again this round.
    /// </summary>
    private void TurnOnBox() {
        for (int i = 0; i < m_listCube.Count; i++) {
            m_listCube[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
        }

        for (int i = 0; i < m_listCubeL.Count; i++) {
            m_listCubeL[i].GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// PassTrouble is called directly by Examine or Examine2 on an exact hit, and Failing through
    /// Invoke after the drop animation; both lock the grids and report through Finish.
    /// </summary>
    private void PassTrouble() {
        TurnOnBox();
        m_currentTestIsCorrect = true;
        Finish();
    }

    private void Failing() {
        TurnOnBox();
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// Tears down the round and rebuilds it from m_currentTest. Every list of spawned objects is
    /// destroyed and cleared, the templates are destroyed because BuildSectionUI instantiates a
    /// fresh set from the prefabs, and the sizes are zeroed until it measures them again. The
    /// VectorCanvas object is destroyed too, so the setup in drawBundleLines applies to any canvas
    /// found later.
    /// </summary>
    protected override void NewTest() {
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
        m_cubewidth = 0f;
        m_cubehieght = 0f;
        m_llength = 0f;

        UnityEngine.Object.Destroy(m_equal);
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

        if (UnityEngine.GameObject.Find("VectorCanvas") != null)
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("VectorCanvas"));
        //这个地方就是销毁画布canvas
        draw = true;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
        draw = false;
    }

    /// <summary>
    /// Destroys every object in list and then clears it, so index lookups into the list start from
    /// empty. Unity finishes destroying the objects at the end of the frame, so they stay in the
    /// scene until then.
    /// </summary>
    private void DesstroyList(System.Collections.Generic.List<UnityEngine.GameObject> list) {
        for (int i = 0; i < list.Count; i++) {
            UnityEngine.Object.Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Forwards to the base implementation; Finish calls it on a wrong answer.
    /// </summary>
    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation() {

    }

    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            // m_currentTest has already been advanced, so the first correct round reports 1 / 6,
            // about 0.167, and the sixth reports 1.0. A wrong answer leaves m_currentTest
            // unchanged.
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        } else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private System.Collections.IEnumerator WaitOnFailure() {
        yield return new UnityEngine.WaitForSeconds(1f);
        OnTestFinished();
    }

    private void drawBundleLines() {

        for (int i = 0; i < ListLines.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = 0; i < m_listvecStart.Count; i++) {

            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];

            line = new Vectrosity.VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new UnityEngine.Color32(66, 66, 66, 255));
            line.Draw();

            ListLines.Add(line);
        }

        if (UnityEngine.GameObject.Find("VectorCanvas") && (draw == false)) {
            draw = true;

            UnityEngine.GameObject canvas = UnityEngine.GameObject.Find("VectorCanvas");
            canvas.GetComponent<UnityEngine.Canvas>().renderMode = UnityEngine.RenderMode.WorldSpace;
            canvas.GetComponent<UnityEngine.Canvas>().sortingOrder = 10;
        }
    }
}
