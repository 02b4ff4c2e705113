/*
 * Runs a number-line exercise: for each of seven pre-rolled fractions, the player drags a tree
 * sprite along a line of labelled ticks, and on release a coroutine splits each unit into segments
 * one denominator wide, draws an arc per segment, then counts off the numerator's segments and
 * drops the player at that point. Start loads prefabs, rolls the questions for the current level
 * and builds the scene, while MouseActions and Update handle the drag. PaintAllPatara ends in
 * MovePlay1, whose iTween callbacks pick MovePlay3 (tree within reach) or MovePlay2 (miss). Finish
 * reports to the status bar, and NewTest destroys every scene object and line before rebuilding.
 */
using System.Collections;
using System.Collections.Generic; 

/// <summary>
/// Derives from SectionManager, which supplies p_player, the beacons, p_assetBundle, p_blocked and
/// the status-bar calls used below; the overridden methods are its hooks for loading, setup, input
/// and rebuilding a question.
/// </summary>
public class EstimateFractionsOnANumberLineManager : SectionManager {
    /// <summary>
    /// Scene instances made from the prefabs in BuildSectionUI; NewTest destroys every one of them
    /// and BuildSectionUI makes them again, so references are only good for the current question.
    /// </summary>
    private UnityEngine.GameObject m_bj, m_down, m_symmetry, m_topic, m_text, m_up, m_click, m_parabola, m_head, m_tree,
             m_water, m_sea, m_down2, m_obj;
    /// <summary>
    /// m_currentTest indexes the per-level question lists and moves forward only in Finish on a
    /// success; m_currentLevel is read once from GameController and picks which lists and tick
    /// count are used.
    /// </summary>
    private int m_currentTest, m_currentLevel;
    /// <summary>
    /// m_duringAnimation is set when the answer animation starts and makes MouseActions ignore all
    /// input; only NewTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect, m_duringAnimation;

    /// <summary>
    /// Tick clones along the number line, in left-to-right order; PatarathirdPosition reads the
    /// first and last to get the line's length.
    /// </summary>
    private List<UnityEngine.GameObject> m_listdown = new List<UnityEngine.GameObject>();
    /// <summary>
    /// Per-segment small fraction labels, marks on the bracket line and arrow heads, one entry per
    /// segment, all indexed in step with the point lists below.
    /// </summary>
    private List<UnityEngine.GameObject> m_listtopic = new List<UnityEngine.GameObject>();
    private List<UnityEngine.GameObject> m_listdown2 = new List<UnityEngine.GameObject>();
    private List<UnityEngine.GameObject> m_listhead = new List<UnityEngine.GameObject>();

    private UnityEngine.GameObject m_bjPrefabs, m_downPrefabs, m_symmetryPrefabs, m_topicPrefabs, m_textPrefabs, m_upPrefabs,
            m_clickPrefabs, m_parabolaPrefabs, m_headPrefabs, m_treePrefabs, m_waterPrefabs, m_seaPrefabs, m_down2Prefabs;

    /// <summary>
    /// Start and end of the straight bracket line, one pair at a time; drawBundleLines draws one
    /// line per pair.
    /// </summary>
    private List<UnityEngine.Vector2> m_listvecStart = new List<UnityEngine.Vector2>();
    private List<UnityEngine.Vector2> m_listvecStop = new List<UnityEngine.Vector2>();

    /// <summary>
    /// Question lists per level, m_maxTest entries each, filled once in InitGameVariables; levels 2
    /// and 3 both use the "2" lists.
    /// </summary>
    private List<int> m_listmolecule0 = new List<int>();
    private List<int> m_listdenominator0 = new List<int>();
    private List<int> m_listmolecule1 = new List<int>();
    private List<int> m_listdenominator1 = new List<int>();
    private List<int> m_listmolecule2 = new List<int>();
    private List<int> m_listdenominator2 = new List<int>();
    private List<int> m_listmolecule4 = new List<int>();
    private List<int> m_listdenominator4 = new List<int>();

    /// <summary>
    /// m_shield is true while the tree is held down, and Update drags m_obj only then.
    /// </summary>
    private bool m_drawline, m_shield;
    private int m_maxTest = 7;
    /// <summary>
    /// ListLines holds the straight bracket lines and ListParatline the curved arcs, one per
    /// segment.
    /// </summary>
    private List<Vectrosity.VectorLine> ListLines = new List<Vectrosity.VectorLine>();
    private List<Vectrosity.VectorLine> ListParatline = new List<Vectrosity.VectorLine>();

    /// <summary>
    /// Scratch values for rolling questions; m_downcount is the number of ticks on the line for the
    /// current level.
    /// </summary>
    private int m_numerator0, m_denominator0, m_lastDenominator0, m_denominator1, m_lastDenominator1, m_numerator1, m_denominator2, m_lastDenominator2, m_numerator2, m_denominator4, m_lastDenominator4, m_numerator4, m_downcount;
    private Vectrosity.VectorLine line;
    /// <summary>
    /// One two-point buffer reused for every straight line that drawBundleLines makes.
    /// </summary>
    private UnityEngine.Vector2[] linePoints = new UnityEngine.Vector2[] { UnityEngine.Vector2.zero, UnityEngine.Vector2.zero };
    /// <summary>
    /// draw records that the VectorCanvas object has been set up for this question; PaintAllPatara
    /// and NewTest clear it.
    /// </summary>
    private bool draw;
    private int m_segment = 100;

    /// <summary>
    /// Per-segment start on the line, arc apex and arc end, filled by PatarathirdPosition.
    /// </summary>
    private List<UnityEngine.Vector2> m_listvecfirst = new List<UnityEngine.Vector2>();
    private List<UnityEngine.Vector2> m_listvecsecond = new List<UnityEngine.Vector2>();
    private List<UnityEngine.Vector2> m_listvecthird = new List<UnityEngine.Vector2>();
    private UnityEngine.Material lineMaterial;
    private UnityEngine.Vector2 m_vecfirst;
    private UnityEngine.Vector2 m_vecsecond;
    private UnityEngine.Vector2 m_vecthird;
    /// <summary>
    /// One three-point buffer that PointAdd rewrites for each segment.
    /// </summary>
    private UnityEngine.Vector2[] lineParatPoints = new UnityEngine.Vector2[] { UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero };

    private List<UnityEngine.Vector2[]> m_listarray = new List<UnityEngine.Vector2[]>();
    private UnityEngine.Vector2[] lin;
  
    /// <summary>
    /// Order matters: InitAllfont reads m_textPrefabs, so it runs after LoadAssetBundle, and
    /// BuildSectionUI reads m_downcount and the question lists, so InitGameVariables comes first.
    /// </summary>
    private void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// Carries out the drag while m_shield is on: the grabbed object follows only the pointer's x,
    /// keeps its own y, and m_click follows the same x.
    /// </summary>
    private void Update() {
        if (m_shield && !p_blocked) {
            if (m_obj == null) {
                return;
            }
            UnityEngine.Vector3 touchstart = UnityEngine.Camera.main.WorldToScreenPoint(m_obj.transform.position);
            // z = 10 is the depth handed to ScreenToWorldPoint, the distance from the camera at
            // which the pointer is turned into a world point.
            UnityEngine.Vector3 screenPos = new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, 10f);
            UnityEngine.Vector3 worldPos = UnityEngine.Camera.main.ScreenToWorldPoint(screenPos);

            // Pointer positions outside this box are ignored, so the object stays where it last
            // was rather than being pinned to the edge.
            if (worldPos.x < 7.5f && worldPos.x > -7.31f && worldPos.y > -5.7f && worldPos.y < 4.5f) {
                m_obj.transform.position = new UnityEngine.Vector3(worldPos.x, m_obj.transform.position.y, 0);
            }
            m_click.transform.position = new UnityEngine.Vector2(m_obj.transform.position.x, m_click.transform.position.y);
        }
    }

    /// <summary>
    /// Loads the thirteen prefabs by name from p_assetBundle; everything else here works on
    /// instances or clones of them.
    /// </summary>
    protected override void LoadAssetBundle() {
        m_bjPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("BG_section5_bj");
        m_downPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_down");
        m_symmetryPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_symmetry");
        m_topicPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_topic");
        m_textPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_text");
        m_upPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_up");
        m_clickPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_click");
        m_parabolaPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_parabola");
        m_headPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_head");
        m_treePrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_tree");
        m_waterPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_water");
        m_seaPrefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_sea");
        m_down2Prefabs = p_assetBundle.LoadAsset<UnityEngine.GameObject>("section5_down2");
    }

    /// <summary>
    /// Rolls all m_maxTest questions up front, so a redo or a miss rebuilds the same fraction until
    /// m_currentTest moves on.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        p_player.transform.position = new UnityEngine.Vector2(-3.72f, 7.99f);
        for (int i = 0; i < m_maxTest; i++) {
            // Levels 0 and 1 use two ticks (0 and 1), levels 2 and 3 use three, and level 4 uses
            // four; m_downcount is written on every pass with the same value.
            if (m_currentLevel == 0) {
                m_downcount = 2;
                m_numerator0 = 1;
                // Random.Range with int arguments leaves out the upper bound, so this gives 1..7.
                // Re-rolling while the result equals the previous pick stops two questions in a
                // row from having the same denominator. m_lastDenominator0 starts at 0, so the first roll always
                // passes.
                do {
                    m_denominator0 = UnityEngine.Random.Range(1, 8);
                }
                while (m_lastDenominator0 == m_denominator0);
                m_lastDenominator0 = m_denominator0;
                m_listmolecule0.Add(m_numerator0);
                m_listdenominator0.Add(m_denominator0);
            }
            else if (m_currentLevel == 1) {
                // Denominators run 2..7 and numerators 1..d-1, so every fraction is proper; for
                // example d=5 gives 1/5 up to 4/5.
                m_downcount = 2;
                do {
                    m_denominator1 = UnityEngine.Random.Range(2, 8);
                }
                while (m_lastDenominator1 == m_denominator1);
                m_lastDenominator1 = m_denominator1;
                m_listdenominator1.Add(m_denominator1);
                m_numerator1 = UnityEngine.Random.Range(1, m_denominator1);
                m_listmolecule1.Add(m_numerator1);
            }
            else if (m_currentLevel == 2 || m_currentLevel == 3) {
                m_downcount = 3;
                do {
                    m_denominator2 = UnityEngine.Random.Range(1, 5);
                }
                while (m_lastDenominator2 == m_denominator2);
                m_lastDenominator2 = m_denominator2;
                m_listdenominator2.Add(m_denominator2);
                // The numerator runs d..2d-1, which puts the fraction in [1, 2); for example d=3
                // gives 3/3, 4/3 or 5/3, and d=1 can only give 1/1.
                m_numerator2 = UnityEngine.Random.Range(m_lastDenominator2, m_lastDenominator2 * 2);
                m_listmolecule2.Add(m_numerator2);
            }
            else if (m_currentLevel == 4) {
                m_downcount = 4;
                do {
                    m_denominator4 = UnityEngine.Random.Range(1, 5);
                }
                while (m_lastDenominator4 == m_denominator4);
                m_lastDenominator4 = m_denominator4;
                m_listdenominator4.Add(m_denominator4);
                // The numerator runs 1..3d-1, so the value stays below 3, the last tick on a
                // four-tick line; for example d=2 gives 1/2 up to 5/2.
                m_numerator4 = UnityEngine.Random.Range(1, m_denominator4 * 3);
                m_listmolecule4.Add(m_numerator4);
            }
        }
    }

    /// <summary>
    /// Creates every scene object for the question at m_currentTest and writes its fraction into
    /// m_topic; it runs from Start and again from NewTest after everything was destroyed.
    /// </summary>
    protected override void BuildSectionUI() {
        // The beacons are parked far to each side; Pass and PassN1 later move one of them onto the
        // player.
        p_beaconRight.transform.position = new UnityEngine.Vector2(50f, 0f);
        p_beaconLeft.transform.position = new UnityEngine.Vector2(-50f, 0f);
        p_beaconMiddle.transform.localScale = new UnityEngine.Vector2(0f, 0f);
        m_bj = UnityEngine.Object.Instantiate(m_bjPrefabs, UnityEngine.Vector2.zero, UnityEngine.Quaternion.identity);
        // The scene's Background sprite is replaced by the one from this section's background
        // prefab.
        UnityEngine.GameObject.Find("Background").GetComponent<UnityEngine.SpriteRenderer>().sprite = m_bj.GetComponent<UnityEngine.SpriteRenderer>().sprite;
        // Objects created at (100,100) sit outside the drag area and stay out of view until
        // PaintAllPatara moves them; m_down, m_down2, m_text, m_head and m_topic also serve as
        // templates that are cloned later.
        m_down = UnityEngine.Object.Instantiate(m_downPrefabs, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
        m_down2 = UnityEngine.Object.Instantiate(m_down2Prefabs, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
        m_symmetry = UnityEngine.Object.Instantiate(m_symmetryPrefabs, new UnityEngine.Vector2(0f, -3f), UnityEngine.Quaternion.identity);
        m_topic = UnityEngine.Object.Instantiate(m_topicPrefabs, new UnityEngine.Vector2(0f, 3.79f), UnityEngine.Quaternion.identity);
        m_text = UnityEngine.Object.Instantiate(m_textPrefabs, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
        m_up = UnityEngine.Object.Instantiate(m_upPrefabs, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
        m_click = UnityEngine.Object.Instantiate(m_clickPrefabs, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
        m_parabola = UnityEngine.Object.Instantiate(m_parabolaPrefabs, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
        m_head = UnityEngine.Object.Instantiate(m_headPrefabs, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
        m_tree = UnityEngine.Object.Instantiate(m_treePrefabs, new UnityEngine.Vector2(0f, -5.09f), UnityEngine.Quaternion.identity);
        // The name must begin with "tree" for the four-character prefix test in MouseActions to
        // react to it.
        m_tree.name = "tree";
        m_water = UnityEngine.Object.Instantiate(m_waterPrefabs, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
        m_sea = UnityEngine.Object.Instantiate(m_seaPrefabs, new UnityEngine.Vector2(0f, -5.78f), UnityEngine.Quaternion.identity);
        // The drag handle starts at the tree's x on the line's y and then follows the drag in
        // Update.
        m_click.transform.position = new UnityEngine.Vector2(m_tree.transform.position.x, m_symmetry.transform.position.y);
        InitInterface();

        // Child 0 of m_topic shows the numerator and child 2 the denominator; PaintAllPatara reads
        // these texts back for its flying labels and captions.
        if (m_currentLevel == 0) {
            m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = "" + m_listmolecule0[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text = "" + m_listdenominator0[m_currentTest] + "";
        }
        else if (m_currentLevel == 1) {
            m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = "" + m_listmolecule1[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text = "" + m_listdenominator1[m_currentTest] + "";
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3) {
            m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = "" + m_listmolecule2[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text = "" + m_listdenominator2[m_currentTest] + "";
        }
        else if (m_currentLevel == 4) {
            m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = "" + m_listmolecule4[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text = "" + m_listdenominator4[m_currentTest] + "";
        }
    }

    /// <summary>
    /// Spreads the m_downcount tick clones from x = -7.5 to 7.5, so the line is always 15 units
    /// long: spacing 15 for two ticks, 7.5 for three and 5 for four, with each tick's child text
    /// set to its index.
    /// </summary>
    private void InitInterface() {
        InItGraph(m_down, m_downcount, m_listdown, m_downPrefabs);

        if (m_currentLevel == 0 || m_currentLevel == 1) {
            for (int i = 0; i < m_listdown.Count; i++) {
                // Each tick sits a quarter of the tick sprite's height above the line's y.
                m_listdown[i].transform.position = new UnityEngine.Vector2(-7.5f + i * 15, m_symmetry.transform.position.y + m_down.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 4);
                m_listdown[i].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = "" + i + "";
            }
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3) {
            for (int i = 0; i < m_listdown.Count; i++) {
                m_listdown[i].transform.position = new UnityEngine.Vector2(-7.5f + i * 7.5f, m_symmetry.transform.position.y + m_down.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 4);
                m_listdown[i].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = "" + i + "";
            }
        }
        else if (m_currentLevel == 4) {
            for (int i = 0; i < m_listdown.Count; i++) {
                m_listdown[i].transform.position = new UnityEngine.Vector2(-7.5f + i * 5, m_symmetry.transform.position.y + m_down.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 4);
                m_listdown[i].transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = "" + i + "";
            }
        }
    }

    /// <summary>
    /// Appends count fresh clones of objPrefab to list, each with its index added to its name; obj
    /// is only a local copy of the reference, so the field passed in keeps pointing at its own
    /// instance.
    /// </summary>
    private void InItGraph(UnityEngine.GameObject obj, int count, List<UnityEngine.GameObject> list, UnityEngine.GameObject objPrefab) {
        for (int i = 0; i < count; i++) {
            obj = UnityEngine.Object.Instantiate(objPrefab);
            obj.name = obj.name + i;
            list.Add(obj);
        }
    }

    /// <summary>
    /// m_currentTest is left alone, so NewTest rebuilds the same fraction from the pre-rolled
    /// lists.
    /// </summary>
    private void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Same tree handling as the non-tablet branch of MouseActions: "down" starts the drag that
    /// Update carries out, and "up" ends it, turns off the tree's collider so it can't be grabbed
    /// again this question, and starts the answer animation, whose first step sets
    /// m_duringAnimation.
    /// </summary>
    private void iOSMouseActions(UnityEngine.GameObject sender, string eventString) {
        // Substring(0, 4) needs every sender's name to be at least four characters long.
        string name = sender.name.Substring(0, 4);
        if (name == "tree") {
            if (eventString == "down") {
                m_shield = true;
                m_obj = sender;
            }
            if (eventString == "up") {
                m_shield = false;
                m_obj = null;
                m_tree.GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
                StartCoroutine(PaintAllPatara());
            }
            StartAnimation();
        }
    }

    /// <summary>
    /// Input is dropped during the answer animation; p_blocked is checked only after the base call
    /// has run, and children of the status bar return before the tree test.
    /// </summary>
    protected override void MouseActions(UnityEngine.GameObject sender, string eventString) {
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked) {
            return;
        }
        // Redo rebuilds the current question and resets the confirm button state.
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        // Tablets and other devices take the same tree logic through separate paths.
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
        }
        else {
            string name = sender.name.Substring(0, 4);
            if (name == "tree") {
                if (eventString == "down") {
                    m_shield = true;
                    m_obj = sender;
                }
                if (eventString == "up") {
                    m_shield = false;
                    m_obj = null;
                    m_tree.GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
                    StartCoroutine(PaintAllPatara());
                }
                StartAnimation();
            }
        }
    }

    /// <summary>
    /// Plays the answer in two phases. The denominator phase builds all segment points and arcs,
    /// draws a bracket across d segments captioned with the denominator, and shows arcs 0..d-1; the
    /// numerator phase does the same over n segments, reusing the arcs, and MovePlay1 then drops
    /// the player at n/d. StartCoroutine runs this up to the first yield at once, so input is
    /// blocked before MouseActions returns, and each wait is matched to the 0.5 s tweens so every
    /// step begins after the last one ends.
    /// </summary>
    private IEnumerator PaintAllPatara() {
        m_duringAnimation = true;
        // Hides the drag handle; the tree stays where it was released.
        m_click.transform.position = new UnityEngine.Vector2(100f, 100f);
        // Clearing draw makes the first line drawn below set up the VectorCanvas object again.
        draw = false;
        TransmitPoint();//抛物线的点的位置
        // The bracket starts 2 above the first arc's apex; on level 0 with d=4 the step is 3.75,
        // apex 0 is at (-5.625, -1.5), so the start is (-5.625, 0.5), and the stop uses apex 3 at
        // x 5.625, centring the bracket on x 0.
        m_listvecStart.Add(new UnityEngine.Vector2(m_listvecsecond[0].x, m_listvecsecond[0].y + 2f));
        if (m_currentLevel == 0) {
            m_listvecStop.Add(new UnityEngine.Vector2(m_listvecsecond[m_listdenominator0[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator0[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 1) {
            m_listvecStop.Add(new UnityEngine.Vector2(m_listvecsecond[m_listdenominator1[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator1[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3) {
            m_listvecStop.Add(new UnityEngine.Vector2(m_listvecsecond[m_listdenominator2[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator2[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 4) {
            m_listvecStop.Add(new UnityEngine.Vector2(m_listvecsecond[m_listdenominator4[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator4[m_currentTest] - 1].y + 2f));
        }
        // A clone of m_text with the denominator grows from the topic's denominator and flies to
        // the spot above the bracket where m_text is shown next; it is destroyed after 0.6 s, just
        // after its 0.5 s tweens end.
        UnityEngine.GameObject fenmu = UnityEngine.Object.Instantiate(m_text, m_topic.transform.GetChild(2).transform.position, UnityEngine.Quaternion.identity);
        fenmu.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text;
        fenmu.transform.localScale = new UnityEngine.Vector2(0f, 0f);
        fenmu.name = "fenmu";
        iTween.ScaleTo(fenmu, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
        iTween.MoveTo(fenmu, iTween.Hash("x", (m_listvecStart[0].x + m_listvecStop[0].x) / 2, "y", m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2 + 1.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
        // Greys the denominator in the question to show it has been used.
        m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(170, 170, 170, 255);
        yield return new UnityEngine.WaitForSeconds(0.6f);
        UnityEngine.Object.Destroy(fenmu);
        drawBundleLines(m_listvecStart, m_listvecStop);
        // The four branches differ only in which list gives the segment count; levels 2 and 3
        // share one list.
        if (m_currentLevel == 0) {
            for (int i = 0; i < m_listdenominator0[m_currentTest]; i++) {
                // Marks go at each segment's apex x on the bracket's y; they stay at scale 0 until
                // the tweens below grow them.
                m_listdown2[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }
            m_up.transform.position = new UnityEngine.Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<UnityEngine.TextMesh>().fontSize = 100;
            // The caption reads the denominator followed by "×", for example "4×", placed where
            // the flying clone landed.
            m_text.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text + "×";
            m_text.transform.position = new UnityEngine.Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            for (int i = 0; i < m_listdenominator0[m_currentTest]; i++) {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
            }
            yield return new UnityEngine.WaitForSeconds(0.55f);
            // PointAdd builds arcs for every segment on the line, not only the first d, and parks
            // them all at (100,0); the loop below brings back arcs 0..d-1.
            PointAdd();
            for (int i = 0; i < m_listdenominator0[m_currentTest]; i++) {
                // Every arc is drawn from the last segment's points, which end at 7.5 - 0.1 = 7.4,
                // so setting x to third[i].x - 7.4 shifts a copy by the distance from the last
                // segment to segment i; the VectorCanvas x is taken off because this sets a local
                // position.
                ListParatline[i].rectTransform.localPosition = new UnityEngine.Vector2(m_listvecthird[i].x - UnityEngine.GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                // The negative y scale flips the head sprite vertically as it appears.
                m_listhead[i].transform.localScale = new UnityEngine.Vector2(0.6f, -0.6f);
            }
        }
        else if (m_currentLevel == 1) {
            for (int i = 0; i < m_listdenominator1[m_currentTest]; i++) {
                m_listdown2[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }
            m_up.transform.position = new UnityEngine.Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<UnityEngine.TextMesh>().fontSize = 100;
            m_text.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text + "×";
            m_text.transform.position = new UnityEngine.Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            for (int i = 0; i < m_listdenominator1[m_currentTest]; i++) {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
            }
            yield return new UnityEngine.WaitForSeconds(0.55f);
            PointAdd();
            for (int i = 0; i < m_listdenominator1[m_currentTest]; i++) {
                ListParatline[i].rectTransform.localPosition = new UnityEngine.Vector2(m_listvecthird[i].x - UnityEngine.GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new UnityEngine.Vector2(0.6f, -0.6f);
            }
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3) {
            for (int i = 0; i < m_listdenominator2[m_currentTest]; i++) {
                m_listdown2[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }
            m_up.transform.position = new UnityEngine.Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<UnityEngine.TextMesh>().fontSize = 100;
            m_text.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text + "×";
            m_text.transform.position = new UnityEngine.Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            for (int i = 0; i < m_listdenominator2[m_currentTest]; i++) {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
            }
            yield return new UnityEngine.WaitForSeconds(0.55f);
            PointAdd();
            for (int i = 0; i < m_listdenominator2[m_currentTest]; i++) {
                ListParatline[i].rectTransform.localPosition = new UnityEngine.Vector2(m_listvecthird[i].x - UnityEngine.GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new UnityEngine.Vector2(0.6f, -0.6f);
            }
        }
        else if (m_currentLevel == 4) {
            for (int i = 0; i < m_listdenominator4[m_currentTest]; i++) {
                m_listdown2[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }
            m_up.transform.position = new UnityEngine.Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<UnityEngine.TextMesh>().fontSize = 100;
            m_text.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().text + "×";
            m_text.transform.position = new UnityEngine.Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            for (int i = 0; i < m_listdenominator4[m_currentTest]; i++) {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
            }
            yield return new UnityEngine.WaitForSeconds(0.55f);
            PointAdd();
            for (int i = 0; i < m_listdenominator4[m_currentTest]; i++) {
                ListParatline[i].rectTransform.localPosition = new UnityEngine.Vector2(m_listvecthird[i].x - UnityEngine.GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new UnityEngine.Vector2(0.6f, -0.6f);
            }
        }
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // Clears the denominator display before the numerator phase starts.
        m_listvecStop.Clear();
        m_listvecStart.Clear();
        for (int i = 0; i < ListLines.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        m_listdown2[0].transform.position = new UnityEngine.Vector2(100f, 100f);
        m_listdown2[0].transform.localScale = new UnityEngine.Vector2(0f, 0f);
        // Hiding starts at index 1 for arcs, heads and labels, so segment 0's stay shown; every
        // numerator rolled is at least 1, so the next phase shows them anyway, and
        // m_listvecfirst.Count matches the number of arcs PointAdd made.
        for (int i = 1; i < m_listvecfirst.Count; i++) {
            ListParatline[i].rectTransform.position = new UnityEngine.Vector2(100f, 0f);
            m_listhead[i].transform.localScale = new UnityEngine.Vector2(0f, 0f);
            m_listdown2[i].transform.position = new UnityEngine.Vector2(100f, 100f);
            m_listdown2[i].transform.localScale = new UnityEngine.Vector2(0f, 0f);
            m_listtopic[i].transform.position = new UnityEngine.Vector2(100f, 100f);
        }
        m_up.transform.position = new UnityEngine.Vector2(100f, 100f);
        m_text.GetComponent<UnityEngine.TextMesh>().text = string.Empty;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // Same bracket, now ending at apex n-1; on level 2 with 5/3 the step is 2.5 and apex 4 is
        // at x 3.75, so the bracket runs from -6.25 to 3.75.
        m_listvecStart.Add(new UnityEngine.Vector2(m_listvecsecond[0].x, m_listvecsecond[0].y + 2f));
        if (m_currentLevel == 0) {
            m_listvecStop.Add(new UnityEngine.Vector2(m_listvecsecond[m_listmolecule0[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule0[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 1) {
            m_listvecStop.Add(new UnityEngine.Vector2(m_listvecsecond[m_listmolecule1[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule1[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3) {
            m_listvecStop.Add(new UnityEngine.Vector2(m_listvecsecond[m_listmolecule2[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule2[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 4) {
            m_listvecStop.Add(new UnityEngine.Vector2(m_listvecsecond[m_listmolecule4[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule4[m_currentTest] - 1].y + 2f));
        }
        // This clone starts at the denominator's position but shows the numerator; x and y move in
        // two 0.5 s legs, the second delayed by 0.5 s, which is why the wait below is 1.1 s.
        UnityEngine.GameObject fenzi = UnityEngine.Object.Instantiate(m_text, m_topic.transform.GetChild(2).transform.position, UnityEngine.Quaternion.identity);
        fenzi.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text;
        fenzi.transform.localScale = new UnityEngine.Vector2(0f, 0f);
        fenzi.name = "fenzi";
        iTween.ScaleTo(fenzi, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
        iTween.MoveTo(fenzi, iTween.Hash("x", (m_listvecStart[0].x + m_listvecStop[0].x) / 2, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
        iTween.MoveTo(fenzi, iTween.Hash("y", m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2 + 1.5f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBounce));
        m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(170, 170, 170, 255);
        yield return new UnityEngine.WaitForSeconds(1.1f);
        UnityEngine.Object.Destroy(fenzi);
        drawBundleLines(m_listvecStart, m_listvecStop);
        // No PointAdd in this phase: the arcs built for the denominator are reused and only the
        // first n are moved back in.
        if (m_currentLevel == 0) {
            for (int i = 0; i < m_listmolecule0[m_currentTest]; i++) {
                m_listdown2[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }
            m_up.transform.position = new UnityEngine.Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<UnityEngine.TextMesh>().fontSize = 100;
            m_text.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text + "×";
            m_text.transform.position = new UnityEngine.Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            for (int i = 0; i < m_listmolecule0[m_currentTest]; i++) {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
            }
            yield return new UnityEngine.WaitForSeconds(0.55f);
            for (int i = 0; i < m_listmolecule0[m_currentTest]; i++) {
                ListParatline[i].rectTransform.localPosition = new UnityEngine.Vector2(m_listvecthird[i].x - UnityEngine.GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new UnityEngine.Vector2(0.6f, -0.6f);
            }
        }
        else if (m_currentLevel == 1) {
            for (int i = 0; i < m_listmolecule1[m_currentTest]; i++) {
                m_listdown2[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }
            m_up.transform.position = new UnityEngine.Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<UnityEngine.TextMesh>().fontSize = 100;
            m_text.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text + "×";
            m_text.transform.position = new UnityEngine.Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            for (int i = 0; i < m_listmolecule1[m_currentTest]; i++) {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
            }
            yield return new UnityEngine.WaitForSeconds(0.55f);
            for (int i = 0; i < m_listmolecule1[m_currentTest]; i++) {
                ListParatline[i].rectTransform.localPosition = new UnityEngine.Vector2(m_listvecthird[i].x - UnityEngine.GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new UnityEngine.Vector2(0.6f, -0.6f);
            }
            ListParatline[0].rectTransform.localPosition = new UnityEngine.Vector2(ListParatline[0].rectTransform.localPosition.x, ListParatline[0].rectTransform.localPosition.y);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3) {
            for (int i = 0; i < m_listmolecule2[m_currentTest]; i++) {
                m_listdown2[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }
            m_up.transform.position = new UnityEngine.Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<UnityEngine.TextMesh>().fontSize = 100;
            m_text.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text + "×";
            m_text.transform.position = new UnityEngine.Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            for (int i = 0; i < m_listmolecule2[m_currentTest]; i++) {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
            }
            yield return new UnityEngine.WaitForSeconds(0.55f);
            for (int i = 0; i < m_listmolecule2[m_currentTest]; i++) {
                ListParatline[i].rectTransform.localPosition = new UnityEngine.Vector2(m_listvecthird[i].x - UnityEngine.GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new UnityEngine.Vector2(0.6f, -0.6f);
            }
            ListParatline[0].rectTransform.localPosition = new UnityEngine.Vector2(ListParatline[0].rectTransform.localPosition.x, ListParatline[0].rectTransform.localPosition.y);
        }
        else if (m_currentLevel == 4) {
            for (int i = 0; i < m_listmolecule4[m_currentTest]; i++) {
                m_listdown2[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }
            m_up.transform.position = new UnityEngine.Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<UnityEngine.TextMesh>().fontSize = 100;
            m_text.GetComponent<UnityEngine.TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text + "×";
            m_text.transform.position = new UnityEngine.Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            for (int i = 0; i < m_listmolecule4[m_currentTest]; i++) {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
            }
            yield return new UnityEngine.WaitForSeconds(0.55f);
            for (int i = 0; i < m_listmolecule4[m_currentTest]; i++) {
                ListParatline[i].rectTransform.localPosition = new UnityEngine.Vector2(m_listvecthird[i].x - UnityEngine.GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new UnityEngine.Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new UnityEngine.Vector2(0.6f, -0.6f);
            }
            ListParatline[0].rectTransform.localPosition = new UnityEngine.Vector2(ListParatline[0].rectTransform.localPosition.x, ListParatline[0].rectTransform.localPosition.y);
        }
        // After a short pause the player is dropped onto the point the arcs have counted to.
        yield return new UnityEngine.WaitForSeconds(0.7f);
        MovePlay1();
    }

    /// <summary>
    /// Fills the three point lists with count segments of equal width and makes one label, one mark
    /// and one head per segment. step is the line length over (ticks - 1) × d, so each unit holds d
    /// segments; on level 4 with d=2 that is 15 / (3 × 2) = 2.5. first[i] is the segment's left end
    /// on the line, second[i] sits 1.5 above its middle, and third[i] is 0.1 above the line and 0.1
    /// short of its right end.
    /// </summary>
    private void PatarathirdPosition(List<int> list, int count) {
        float step = (m_listdown[m_listdown.Count - 1].transform.position.x - m_listdown[0].transform.position.x) / ((m_downcount - 1) * list[m_currentTest]);
        for (int i = 0; i < count; i++) {
            m_listvecfirst.Add(new UnityEngine.Vector2(m_listdown[0].transform.position.x + step * i, m_symmetry.transform.position.y));
            m_listvecsecond.Add(new UnityEngine.Vector2(m_listvecfirst[i].x + step / 2, m_listvecfirst[i].y + 1.5f));
            m_listvecthird.Add(new UnityEngine.Vector2(m_listvecsecond[i].x + step / 2 - 0.1f, m_listvecfirst[i].y + 0.1f));
            // Each label is a copy of m_topic, so it keeps the current denominator text while its
            // numerator becomes 1, giving a blue 1/d at 0.6 scale.
            UnityEngine.GameObject topic = UnityEngine.Object.Instantiate(m_topic, new UnityEngine.Vector2(100f, 100f), UnityEngine.Quaternion.identity);
            topic.transform.localScale = new UnityEngine.Vector2(0.6f, 0.6f);
            topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().text = "" + 1 + "";
            topic.transform.GetChild(0).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(41, 162, 255, 255);
            topic.transform.GetChild(2).GetComponent<UnityEngine.TextMesh>().color = new UnityEngine.Color32(41, 162, 255, 255);
            topic.transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().color = new UnityEngine.Color32(41, 162, 255, 255);
            m_listtopic.Add(topic);
            // Marks are made at scale 0 and only grown during the animation.
            UnityEngine.GameObject mark = UnityEngine.Object.Instantiate(m_down2);
            mark.transform.localScale = new UnityEngine.Vector2(0f, 0f);
            m_listdown2.Add(mark);
            float tangent = UnityEngine.Mathf.Atan2(1.5f, step / 2);
            UnityEngine.GameObject head = UnityEngine.Object.Instantiate(m_head, new UnityEngine.Vector2(m_listvecthird[i].x - 0.044f, m_listvecthird[i].y + 0.1f - 0.023f), UnityEngine.Quaternion.identity);
            head.transform.localScale = new UnityEngine.Vector2(0f, 0f);
            // Atan2(1.5, step/2) is the slope angle of the arc's rising half and 57.29578 turns
            // radians into degrees; with step 3.75 that is about 38.7°, so the head is turned to
            // about 31.3°.
            head.transform.rotation = UnityEngine.Quaternion.Euler(0f, 0f, -UnityEngine.Mathf.Atan2(1.5f, step / 2) * 57.29578f + 70);
            head.GetComponent<UnityEngine.SpriteRenderer>().color = new UnityEngine.Color32(41, 162, 255, 255);
            m_listhead.Add(head);
        }
    }

    /// <summary>
    /// Builds points for every segment on the line, (ticks - 1) × d; this also covers the largest
    /// numerator each level rolls (up to 2d - 1 of 2d on levels 2 and 3, 3d - 1 of 3d on level 4),
    /// so MovePlay1's index n - 1 stays in range.
    /// </summary>
    private void TransmitPoint() {
        if (m_currentLevel == 0) {
            PatarathirdPosition(m_listdenominator0, (m_downcount - 1) * m_listdenominator0[m_currentTest]);
        }
        else if (m_currentLevel == 1) {
            PatarathirdPosition(m_listdenominator1, (m_downcount - 1) * m_listdenominator1[m_currentTest]);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3) {
            PatarathirdPosition(m_listdenominator2, (m_downcount - 1) * m_listdenominator2[m_currentTest]);
        }
        else if (m_currentLevel == 4) {
            PatarathirdPosition(m_listdenominator4, (m_downcount - 1) * m_listdenominator4[m_currentTest]);
        }
    }

    /// <summary>
    /// Builds only as many segments as the current numerator; level 3 has no branch here.
    /// </summary>
    private void PartyTransmitPoint() {
        if (m_currentLevel == 0) {
            PatarathirdPosition(m_listdenominator0, m_listmolecule0[m_currentTest]);
        }
        else if (m_currentLevel == 1) {
            PatarathirdPosition(m_listdenominator1, m_listmolecule1[m_currentTest]);
        }
        else if (m_currentLevel == 2) {
            PatarathirdPosition(m_listdenominator2, m_listmolecule2[m_currentTest]);
        }
        else if (m_currentLevel == 4) {
            PatarathirdPosition(m_listdenominator4, m_listmolecule4[m_currentTest]);
        }
    }

    /// <summary>
    /// Drops the player onto the point n/d and sorts it above the lines, whose canvas uses order
    /// 10. third[n-1].x + 0.1 is exactly the right end of segment n-1: for 1/4 on level 0 that is
    /// -3.85 + 0.1 = -3.75 = -7.5 + 15/4.
    /// </summary>
    private void MovePlay1() {
        p_player.GetComponent<UnityEngine.SpriteRenderer>().sortingOrder = 20;
        if (m_currentLevel == 0) {
            p_player.transform.position = new UnityEngine.Vector2(m_listvecthird[m_listmolecule0[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule0[m_currentTest] - 1].y + p_player.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
        }
        else if (m_currentLevel == 1) {
            p_player.transform.position = new UnityEngine.Vector2(m_listvecthird[m_listmolecule1[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule1[m_currentTest] - 1].y + p_player.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3) {
            p_player.transform.position = new UnityEngine.Vector2(m_listvecthird[m_listmolecule2[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule2[m_currentTest] - 1].y + p_player.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
        }
        else if (m_currentLevel == 4) {
            p_player.transform.position = new UnityEngine.Vector2(m_listvecthird[m_listmolecule4[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule4[m_currentTest] - 1].y + p_player.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.y / 2);
        }
        p_playerAnimator.SetInteger("walkstatus", 2);
        // A hit needs the player's x inside (tree.x - 0.8, tree.x + 1.25), meaning the tree lies
        // at most 1.25 to the left of the point or 0.8 to the right. With the point at -3.75, a
        // tree at -4.5 passes both tests and one at -2.5 fails the first. A hit lands on the tree
        // (y + 2.11) and calls MovePlay3; a miss stops at y + 1 and calls MovePlay2.
        if (p_player.transform.position.x > m_tree.transform.position.x - 0.8f) {
            if (p_player.transform.position.x < m_tree.transform.position.x + 1.25f) {
                iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 2.11f, "speed", 4, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "MovePlay3", "oncompletetarget", gameObject));
            }
            else {
                iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 1f, "speed", 4, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "MovePlay2", "oncompletetarget", gameObject));
            }
        }
        else {
            iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 1f, "speed", 4, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "MovePlay2", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Miss: shows the splash under the player and destroys it after 0.5 s, sorts the player behind
    /// other sprites, records the failure, then sinks the player to y -7 and calls PassN1.
    /// </summary>
    private void MovePlay2() {
        m_water.transform.position = new UnityEngine.Vector2(p_player.transform.position.x, p_player.transform.position.y - 0.62f);
        m_water.transform.localScale = new UnityEngine.Vector2(1f, 1f);
        UnityEngine.Object.Destroy(m_water, 0.5f);
        p_player.GetComponent<UnityEngine.SpriteRenderer>().sortingOrder = 2;
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
        iTween.MoveTo(p_player, iTween.Hash("y", -7f, "speed", 4, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "PassN1", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Hit: parenting the player to the tree makes it ride along as the tree moves off to x 10;
    /// Finish counts the success before the move, and Pass runs when it ends.
    /// </summary>
    private void MovePlay3() {
        p_player.transform.parent = m_tree.transform;
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
        iTween.MoveTo(m_tree, iTween.Hash("x", 10f, "speed", 4, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "Pass", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Moves the right beacon onto the player, which by now is riding the tree.
    /// </summary>
    private void Pass() {
        p_beaconRight.transform.position = p_player.transform.position;
    }

    /// <summary>
    /// Moves the left beacon onto the sunken player.
    /// </summary>
    private void PassN1() {
        p_beaconLeft.transform.position = p_player.transform.position;
    }

    /// <summary>
    /// Sets the font on the text prefab itself before any instance exists, so m_text and every
    /// clone made from it carry the same font.
    /// </summary>
    private void InitAllfont() {
        m_textPrefabs.GetComponent<UnityEngine.TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<UnityEngine.MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Rebuilds the current question from scratch: every instance, clone list, point list and line
    /// is destroyed or cleared, the VectorCanvas object is removed, flags are reset, and
    /// BuildSectionUI runs with whatever m_currentTest now holds. The lists must be empty before
    /// BuildSectionUI, because InitInterface and PatarathirdPosition append to them and later code
    /// reads index 0 and Count - 1.
    /// </summary>
    protected override void NewTest() {
        m_shield = false;
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        DesstroyList(m_listdown);
        DesstroyList(m_listtopic);
        DesstroyList(m_listdown2);
        DesstroyList(m_listhead);
        UnityEngine.Object.Destroy(m_bj);
        UnityEngine.Object.Destroy(m_down);
        UnityEngine.Object.Destroy(m_symmetry);
        UnityEngine.Object.Destroy(m_topic);
        UnityEngine.Object.Destroy(m_text);
        UnityEngine.Object.Destroy(m_up);
        UnityEngine.Object.Destroy(m_click);
        UnityEngine.Object.Destroy(m_parabola);
        UnityEngine.Object.Destroy(m_head);
        UnityEngine.Object.Destroy(m_tree);
        UnityEngine.Object.Destroy(m_water);
        UnityEngine.Object.Destroy(m_sea);
        UnityEngine.Object.Destroy(m_down2);
        m_listvecfirst.Clear();
        m_listvecsecond.Clear();
        m_listvecthird.Clear();
        for (int i = 0; i < ListLines.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < ListParatline.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListParatline);
        }
        ListParatline.Clear();
        // The canvas holding the lines is destroyed so the next question sets up a new one through
        // the draw flag.
        if (UnityEngine.GameObject.Find("VectorCanvas") != null) {
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("VectorCanvas"));
        }
        m_listarray.Clear();
        // m_segment sets the arc resolution for PointAdd.
        m_segment = 100;
        m_duringAnimation = false;
        draw = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Destroys each object in list and then empties it, so the list can be refilled from index 0.
    /// </summary>
    private void DesstroyList(List<UnityEngine.GameObject> list) {
        for (int i = 0; i < list.Count; i++) {
            UnityEngine.Object.Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Forwards to the base implementation; Finish calls it on a miss.
    /// </summary>
    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation() {
    }

    /// <summary>
    /// On success, m_currentTest moves on so the next rebuild shows the next fraction, and progress
    /// is reported as a share of m_maxTest, for example 3 of 7 is about 0.43; on a miss
    /// m_currentTest stays put and the same fraction comes back.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float percent = (float)m_currentTest / (float)m_maxTest;
            UpdateStatusBarOnSuccess(percent);
        }
        else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure() {
        yield return new UnityEngine.WaitForSeconds(1f);
        OnTestFinished();
    }

    private void drawBundleLines(List<UnityEngine.Vector2> list1, List<UnityEngine.Vector2> list2) {
        for (int i = 0; i < ListLines.Count; i++) {
            Vectrosity.VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < m_listvecStop.Count; i++) {
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];
            line = new Vectrosity.VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new UnityEngine.Color32(43, 42, 42, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // On the first line after draw was cleared, the canvas named VectorCanvas is switched to
        // world space so lines use the same coordinates as the sprites, and given sorting order
        // 10, below the player's 20.
        if (UnityEngine.GameObject.Find("VectorCanvas") && !draw) {
            draw = true;
            UnityEngine.GameObject obj = UnityEngine.GameObject.Find("VectorCanvas");
            obj.GetComponent<UnityEngine.Canvas>().renderMode = UnityEngine.RenderMode.WorldSpace;
            obj.GetComponent<UnityEngine.Canvas>().sortingOrder = 10;
        }
    }

    /// <summary>
    /// Queues one three-point array per segment for SParat. Each Add stores the same
    /// lineParatPoints array, so after the loop every entry holds the last segment's points, and
    /// PaintAllPatara's shift by third[i].x - 7.4 moves each copy into place. lin is a buffer of
    /// m_segment + 1 points, 101 by default.
    /// </summary>
    private void PointAdd() {
        for (int i = 0; i < m_listvecfirst.Count; i++) {
            lineParatPoints[0] = m_listvecfirst[i];
            lineParatPoints[1] = m_listvecsecond[i];
            lineParatPoints[2] = m_listvecthird[i];
            m_listarray.Add(lineParatPoints);
        }
        lin = new UnityEngine.Vector2[m_segment + 1];
        lineMaterial = p_defaultMaterial;
        SParat();
    }

    /// <summary>
    /// Draws one blue continuous line with welded joins per queued array, bent into a spline
    /// through start, apex and end, then parks every arc at (100,0) until PaintAllPatara moves the
    /// ones it needs.
    /// </summary>
    private void SParat() {
        for (int i = 0; i < m_listarray.Count; i++) {
            line = new Vectrosity.VectorLine("line", lin, lineMaterial, 0.05f, Vectrosity.LineType.Continuous, Vectrosity.Joins.Weld);
            line.SetColor(new UnityEngine.Color32(41, 162, 255, 255));
            line.MakeSpline(m_listarray[i]);
            line.Draw();
            ListParatline.Add(line);
        }
        for (int i = 0; i < ListParatline.Count; i++) {
            ListParatline[i].rectTransform.position = new UnityEngine.Vector2(100f, 0f);
        }
        // Same one-time canvas setup as in drawBundleLines, in case the arcs are drawn first.
        if (UnityEngine.GameObject.Find("VectorCanvas") && !draw) {
            draw = true;
            UnityEngine.GameObject obj = UnityEngine.GameObject.Find("VectorCanvas");
            obj.GetComponent<UnityEngine.Canvas>().renderMode = UnityEngine.RenderMode.WorldSpace;
            obj.GetComponent<UnityEngine.Canvas>().sortingOrder = 10;
        }
    }
}
