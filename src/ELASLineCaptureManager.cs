/*
 * Runs one section's line-aiming puzzle in six tests: each test shows two dots (three on level 2),
 * and the player places and turns a road so that its band covers all of them. InitGameVariables
 * plans every test's dot positions up front, BuildSectionUI instantiates the pieces for
 * m_currentTest, and Update follows the pointer while MouseActions flags which piece is held.
 * Releasing the arrow drops the road at the arrow's point, and releasing the road calls Submit,
 * which tests each dot against the aimed line and starts Correcteffect or ErrorEffect. The tween
 * callbacks PassTrouble or Failing then move p_player onto a side beacon and report through
 * Finish, and NewTest destroys every piece and rebuilds the test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The p_ fields (beacons, player, asset bundle, status bar, redo button) come from SectionManager,
/// as do the hooks this class overrides.
/// </summary>
public class ELASLineCaptureManager : SectionManager
{
    /// <summary>
    /// Arrow piece being dragged; Update moves it only while m_enter is set and its name is "arro".
    /// </summary>
    GameObject m_obj;
    /// <summary>
    /// Road piece being held; Update turns the road only while m_enter1 is set and this piece's
    /// name is "road".
    /// </summary>
    GameObject m_obj1;
    /// <summary>
    /// Set to the "cent" piece the first time the pointer reports on it in level 2; until then
    /// Update skips its level 2 tracking.
    /// </summary>
    GameObject m_obj2;
    /// <summary>
    /// Handle placed at the origin in level 2; while the pointer is over it the third dot follows
    /// the pointer, and pressing it fixes the dot in place.
    /// </summary>
    GameObject m_cirenter;
    GameObject m_bj;
    GameObject m_bj_border;
    GameObject m_symmetry;
    /// <summary>
    /// Three dot pieces made from the same prefab: m_circle sits on x = 0, m_circle1 on a grid
    /// point, and m_circle2 is placed by the player in level 2. Update shows either child 0 or
    /// child 1, and Submit uses child 2 as the miss mark.
    /// </summary>
    GameObject m_circle;
    GameObject m_circle1;
    GameObject m_circle2;
    /// <summary>
    /// Road that the player turns; children 0 and 1 are its two looks, and children 2 and 3 are its
    /// two ends, used as tween endpoints.
    /// </summary>
    GameObject m_road;
    GameObject m_arrowa;
    /// <summary>
    /// Placed on the first missed dot by ErrorEffect, and its pose is copied onto p_beaconMiddle.
    /// </summary>
    GameObject m_obstacle;
    /// <summary>
    /// Moves along the road in the result animation; its tween callbacks end the test.
    /// </summary>
    GameObject m_play;
    Vector2 m_empty = Vector2.zero;
    /// <summary>
    /// Dot currently being measured; StraightDis reads it as the point whose distance from the line
    /// it computes.
    /// </summary>
    Vector2 m_linedixXY = Vector2.zero;
    /// <summary>
    /// x at which StraightLine evaluates its line; only ever set to 0 in the shown code.
    /// </summary>
    float m_lineXY = 0;
    /// <summary>
    /// Set to 100 by StraightDis when the road's z angle is exactly 0 or 180, meaning the road runs
    /// vertically and dots are tested by x alone; StraightLine also sets it for a vertical segment.
    /// </summary>
    int m_vecX = 0;
    /// <summary>
    /// Set to 100 when the road's z angle is exactly 90 or 270, so dots are tested by y alone.
    /// </summary>
    int m_vecY = 0;
    /// <summary>
    /// Signed perpendicular distance of m_linedixXY from the aimed line, whose sign tells which
    /// side the dot lies on; StraightDis does not update it for axis-aligned roads.
    /// </summary>
    float m_linedis = 0;
    /// <summary>
    /// Widths of the road's child 1 and child 0 sprites, taken at build time; m_roadwidth1 sets the
    /// hit band and m_roadwidth pads the obstacle length.
    /// </summary>
    float m_roadwidth = 0;
    float m_roadwidth1 = 0;
    /// <summary>
    /// Applied to m_play's rotation in BuildSectionUI; only ever set to 0 in the shown code.
    /// </summary>
    float m_rotation = 0;
    /// <summary>
    /// While true, Update redraws the guide lines every frame; while false, it removes the
    /// VectorCanvas.
    /// </summary>
    bool m_drawline = false;
    /// <summary>
    /// Scratch value for the random y drawn in InitGameVariables.
    /// </summary>
    float m_circle1poY = 0;
    /// <summary>
    /// Grid index drawn for the current test and the one drawn for the previous test; the draw
    /// repeats until the two differ.
    /// </summary>
    int m_circle2numnber = 0;
    int m_circle2numnber1 = 0;
    /// <summary>
    /// Set on pointer down over the arrow or the road and cleared on up, so Update drags only the
    /// held piece.
    /// </summary>
    bool m_enter = false;
    bool m_enter1 = false;
    /// <summary>
    /// True in a frame where the pointer had to be clamped, which freezes the road's rotation for
    /// that frame.
    /// </summary>
    bool m_move = false;
    /// <summary>
    /// Level 2 only: when true, the third dot stops following the pointer; enter on "cent" clears
    /// it, while exit and down set it.
    /// </summary>
    bool m_forbid = false;
    /// <summary>
    /// y value produced by StraightLine.
    /// </summary>
    float m_result = 0;


    /// <summary>
    /// Parallel start and end points of the guide lines; index i of each list forms line i, so
    /// drawBundleLines needs the start list to hold at least as many entries as the stop list.
    /// </summary>
    private List<Vector2> m_listvecStart = new List<Vector2>();
    private List<Vector2> m_listvecStop = new List<Vector2>();
    /// <summary>
    /// Per-test plans filled once by InitGameVariables and indexed by m_currentTest: the first
    /// dot's y and the second dot's grid index.
    /// </summary>
    private List<float> m_listcircle1PosY = new List<float>();
    /// <summary>
    /// Candidate positions for the second dot, built by CirclePosition.
    /// </summary>
    private List<Vector2> m_listcircle2 = new List<Vector2>();
    private List<int> m_listcirclenumber = new List<int>();
    /// <summary>
    /// Number of tests in the section, which is also the denominator of the progress value in
    /// Finish.
    /// </summary>
    private int m_maxTest = 6;


    bool m_collision = false;

    /// <summary>
    /// Index of the test being shown; Finish advances it only on success, so a rebuild after a
    /// failure uses the same dots.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Set by PassTrouble and cleared by Failing and RedoCurrentTest; Finish branches on it.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// True from Submit until NewTest or CanClick clears it, and MouseActions ignores all input
    /// while it is set.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Level read from GameController; level 2 adds the third dot and its handle.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Prefabs loaded by LoadAssetBundle; BuildSectionUI instantiates them again for each test.
    /// </summary>
    GameObject m_bjPrefabs;
    GameObject m_bj_borderPrefabs;
    GameObject m_symmetryPrefabs;
    GameObject m_circlePrefabs;
    GameObject m_roadPrefabs;
    GameObject m_arrowaPrefabs;
    GameObject m_obstaclePrefabs;
    GameObject m_cirenterPrefabs;
    GameObject m_textPrefabs;
    GameObject m_playPrefabs;


    /// <summary>
    /// Order matters: the assets must be loaded before BuildSectionUI instantiates them, and
    /// InitGameVariables must fill the per-test lists before BuildSectionUI indexes them with
    /// m_currentTest, which is 0 for the first build.
    /// </summary>
    void Start()
    {
        //標準流程step1 init
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
        InitAllfont();
    }

    void Update()
    {
        // While the base class blocks input, nothing is dragged or drawn.
        if (p_blocked)
            return;
        // Lines are rebuilt every frame from the two point lists, so changing the lists is enough
        // to move a line.
        if (m_drawline == true)
            drawBundleLines(m_listvecStart, m_listvecStop);
        else
        {
            // Removing the canvas is how the guide line disappears once the arrow is released.
            if (GameObject.Find("VectorCanvas")!=null) Destroy(GameObject.Find("VectorCanvas"));
        }
        // Flips the arrow so it points away from the origin: upward above y = 0 and downward below
        // it.
        if (m_arrowa.transform.position.y > 0)
        {
            m_arrowa.transform.localScale = new Vector2(1, 1);
        }
        else
        {
            m_arrowa.transform.localScale = new Vector2(1, -1);
        }
        if (m_enter == true)
        {
            if (m_obj.name == "arro")
            {
                // The pointer is projected 10 units in front of the camera to get a world point;
                // only its y is used, so the arrow slides along x = 0.
                Vector3 vec = Camera.main.WorldToScreenPoint(m_obj.transform.position);
                Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
                Vector3 instartlugon = Camera.main.ScreenToWorldPoint(v);
                m_obj.transform.position = new Vector3(0, instartlugon.y, m_obj.transform.position.y);
                // Keeps the arrow within y in [-3, 3]; a pointer at y = 4 leaves the arrow at 3.
                if (instartlugon.y > 3f)
                {
                    m_obj.transform.position = new Vector3(0, 3, m_obj.transform.position.y);
                }
                if (instartlugon.y < -3f)
                {
                    m_obj.transform.position = new Vector3(0, -3, m_obj.transform.position.y);
                }
                // The end list is replaced with the arrow's single point, so the one guide line
                // runs from the origin to the arrow; the arrow release later reads this point as
                // the road's position.
                m_drawline = false;
                m_listvecStop.Clear();
                m_listvecStop.Add(m_obj.transform.position);
                m_drawline = true;
            }
        }
        else if (m_enter1 == true)
        {
            if (m_obj1.name == "road")
            {
                Vector3 vec = Camera.main.WorldToScreenPoint(m_obj1.transform.position);
                Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
                Vector3 instartlugon = Camera.main.ScreenToWorldPoint(v);
                m_move = false;
                
                // Clamps the pointer to the box x in [-7.1, 7.1], y in [-5.94, 5.31], and records
                // in m_move that clamping happened.
                if (instartlugon.y > 5.31f)
                {
                    m_move = true;
                    instartlugon = new Vector3(instartlugon.x, 5.31f, instartlugon.z);
                }
                if (instartlugon.y < -5.94f)
                {
                    m_move = true;
                    instartlugon = new Vector3(instartlugon.x, -5.94f, instartlugon.z);

                }
                if (instartlugon.x > 7.1f)
                {
                    m_move = true;
                    instartlugon = new Vector3(7.1f, instartlugon.y, instartlugon.z);
                }
                if (instartlugon.x < -7.1f)
                {
                    m_move = true;
                    instartlugon = new Vector3(-7.1f, instartlugon.y, instartlugon.z);
                }
                // While the pointer is outside the clamp box, the road keeps its last rotation.
                // m_empty keeps the last point the road was aimed at, and Submit uses that point.
                if (m_move == false)
                {
                    // Atan2 takes x before y, so the angle is measured clockwise from +y; negating
                    // it gives Unity's counter-clockwise z rotation, which turns the road's up
                    // axis toward the pointer. A pointer straight above gives z = 0, and one
                    // straight to the right gives rad = pi/2 and z = -90, which Unity reports as
                    // 270.
                    float vex = instartlugon.x - m_road.transform.position.x;
                    float vey = instartlugon.y - m_road.transform.position.y;
                    float rad = Mathf.Atan2(vex, vey);
                    m_road.transform.rotation = Quaternion.Euler(0, 0, -rad * 180 / Mathf.PI);
                    m_empty = instartlugon;
                }
            }

        }
        // Level 2 only: once "cent" has been reported, the third dot follows the pointer until
        // m_forbid is set. The return here ends Update, which is harmless because this block comes
        // last.
        if (m_currentLevel == 2 && m_obj2 != null)
        {
            if (m_forbid == true)
                return;
            Vector3 vec = Camera.main.WorldToScreenPoint(m_obj2.transform.position);
            Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
            Vector3 instartlugon = Camera.main.ScreenToWorldPoint(v);
            // When the pointer lines up with the first dot within 0.2 in x or in y, it is pushed
            // 0.2 further away on that axis, and the dot switches to its child 1 sprite. Example:
            // first dot at (0, 1), pointer at (0.1, -2); x is within 0.2 and right of 0, so the
            // point becomes (0.3, -2).
            if (Mathf.Abs(instartlugon.x - m_circle.transform.position.x) < 0.2f || Mathf.Abs(instartlugon.y - m_circle.transform.position.y) < 0.2f)
            {
                if (instartlugon.x > m_circle.transform.position.x - 0.2f && instartlugon.x < m_circle.transform.position.x)
                {
                    instartlugon = new Vector2(instartlugon.x - 0.2f, instartlugon.y);
                }
                if (instartlugon.x < m_circle.transform.position.x + 0.2f && instartlugon.x > m_circle.transform.position.x)
                {
                    instartlugon = new Vector2(instartlugon.x + 0.2f, instartlugon.y);
                }
                if (instartlugon.y < m_circle.transform.position.y + 0.2f && instartlugon.y > m_circle.transform.position.y)
                {
                    instartlugon = new Vector2(instartlugon.x, instartlugon.y + 0.2f);
                }
                if (instartlugon.y > m_circle.transform.position.y - 0.2f && instartlugon.y < m_circle.transform.position.y)
                {
                    instartlugon = new Vector2(instartlugon.x, instartlugon.y - 0.2f);
                }
                m_circle.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_circle.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                m_circle.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                m_circle.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            // Same nudge and highlight against the second dot, applied after the first, so both
            // dots can shift the point.
            if (Mathf.Abs(instartlugon.x - m_circle1.transform.position.x) < 0.2f || Mathf.Abs(instartlugon.y - m_circle1.transform.position.y) < 0.2f)
            {
                if (instartlugon.x > m_circle1.transform.position.x - 0.2f && instartlugon.x < m_circle1.transform.position.x)
                {
                    instartlugon = new Vector2(instartlugon.x - 0.2f, instartlugon.y);
                }
                if (instartlugon.x < m_circle1.transform.position.x + 0.2f && instartlugon.x > m_circle1.transform.position.x)
                {
                    instartlugon = new Vector2(instartlugon.x + 0.2f, instartlugon.y);
                }
                if (instartlugon.y < m_circle1.transform.position.y + 0.2f && instartlugon.y > m_circle1.transform.position.y)
                {
                    instartlugon = new Vector2(instartlugon.x, instartlugon.y + 0.2f);
                }
                if (instartlugon.y > m_circle1.transform.position.y - 0.2f && instartlugon.y < m_circle1.transform.position.y)
                {
                    instartlugon = new Vector2(instartlugon.x, instartlugon.y - 0.2f);
                }
                m_circle1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_circle1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

            }
            else
            {
                m_circle1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                m_circle1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            // The third dot is clamped to x in [-6, 6] and y in [-5, 4]; each clamp rebuilds the
            // position from the nudged pointer point.
            m_circle2.transform.position = instartlugon;
            if (instartlugon.y > 4f)
            {
                m_circle2.transform.position = new Vector3(instartlugon.x, 4, instartlugon.z);
            }
            if (instartlugon.y < -5f)
            {
                m_circle2.transform.position = new Vector3(instartlugon.x, -5, instartlugon.z);
            }
            if (instartlugon.x > 6f)
            {
                m_circle2.transform.position = new Vector3(6, instartlugon.y, instartlugon.z);
            }
            if (instartlugon.x < -6f)
            {
                m_circle2.transform.position = new Vector3(-6, instartlugon.y, instartlugon.z);
            }
        }
    }




    /// <summary>
    /// BuildSectionUI instantiates every prefab loaded here, so this must run first.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_text");
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section2_bj");
        m_bj_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section2_bj_border");
        m_symmetryPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_symmetry");
        m_circlePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_circle");
        m_roadPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_road");
        m_arrowaPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_arrowa");
        m_obstaclePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_obstacle");
        m_playPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_play");
        m_cirenterPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_cirenter");
    }

    /// <summary>
    /// 除了variables
    /// 還要做亂數順序的事
    /// </summary>
    protected override void InitGameVariables()
    {
        // The level is read once here; NewTest does not read it again.
        m_currentLevel = GameController.Instance.currentLevel;
        // The grid must exist before the loop draws indices into it.
        CirclePosition();
        for (int i = 0; i < m_maxTest; i++)
        {
            // First dot's y for each test, uniform in [-3, 3].
            m_circle1poY = UnityEngine.Random.Range(-3f, 3f);
            m_listcircle1PosY.Add(m_circle1poY);
            do
            {
                // The int overload of Random.Range excludes its max, so with the 180-point grid
                // the index is 0 to 178. The loop draws again until the index differs from the
                // previous test's; m_circle2numnber1 starts at 0, so test 0 never gets index 0.
                m_circle2numnber = UnityEngine.Random.Range(0, m_listcircle2.Count - 1);
            } while (m_circle2numnber1 == m_circle2numnber);
            m_circle2numnber1 = m_circle2numnber;
            m_listcirclenumber.Add(m_circle2numnber);

        }
    }
    /// <summary>
    /// Builds the grid of candidate second-dot positions, column by column: x from -4.5 to 4.0 and
    /// y from -2.0 to 2.5 in steps of 0.5, which gives 18 by 10 = 180 points.
    /// </summary>
    void CirclePosition()
    {
        for (float i = -4.5f; i < 4.5f;i+=0.5f)
        {
            for(float j=-2f;j<3;j+=0.5f)
            {
                Vector2 vec = new Vector2(i, j);
                m_listcircle2.Add(vec);
            }
        }
    }

    /// <summary>
    /// Appends each direct child of obj to list in child order; deeper descendants are not visited.
    /// </summary>
    void Extract(GameObject obj, List<GameObject> list)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }

    void SOS()
    {
    }



    /// <summary>
    /// Reopens input by clearing the animation flag.
    /// </summary>
    void CanClick()
    {
        m_duringAnimation = false;
    }

    /// <summary>
    /// Builds the scene for m_currentTest; NewTest calls it again after destroying the previous
    /// pieces.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // 將beacon都先擺到視野外
        p_beaconLeft.transform.position = new Vector2(-100, 0);
        // The beacons and the player are parked far outside the view; p_beaconMiddle is stretched
        // into a thin tall bar that ErrorEffect later moves onto the obstacle.
        p_player.transform.position = new Vector2(-50, -50);
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
        p_beaconRight.transform.position = new Vector2(100, 0);

        // Pieces spawn at (100, 100), off screen, and only those this test needs are moved into
        // view; the scene's "Background" copies this piece's sprite.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_bj_border = Instantiate(m_bj_borderPrefabs, new Vector2(0, 5.85f), Quaternion.identity);
        m_symmetry = Instantiate(m_symmetryPrefabs, new Vector2(0, -0.44f), Quaternion.identity);
        m_circle = Instantiate(m_circlePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_circle1 = Instantiate(m_circlePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_circle2 = Instantiate(m_circlePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_road = Instantiate(m_roadPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_arrowa = Instantiate(m_arrowaPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_obstacle = Instantiate(m_obstaclePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_play = Instantiate(m_playPrefabs, new Vector2(100, 100), Quaternion.identity);
        // Names matter: MouseActions dispatches on the first four characters, so "arro", "road"
        // and "cent" are the draggable pieces.
        m_play.name = "play";
        m_cirenter = Instantiate(m_cirenterPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_circle.name = "cir1";
        m_circle1.name = "cir2";
        m_circle2.name = "cir3";
        m_road.name = "road";
        m_arrowa.name = "arro";
        // The widths are taken from the sprite bounds while the road is still unrotated.
        m_roadwidth = m_road.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x;
        m_roadwidth1 = m_road.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;

        m_circle.transform.position = new Vector2(0, m_listcircle1PosY[m_currentTest]);
        // The second dot is taken from the grid by the index drawn for this test.
        m_circle1.transform.position = m_listcircle2[m_listcirclenumber[m_currentTest]];
        // Levels 0 and 1 show the arrow at once, halfway from the origin to the first dot's y,
        // with a guide line from the origin to it; for example, a dot at y = 2.4 puts the arrow at
        // (0, 1.2). Level 2 waits until the third dot has been placed.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            if (m_listcircle1PosY[m_currentTest] < 0)
            {
                m_arrowa.transform.localScale = new Vector2(1, -1);
            }
            else
                m_arrowa.transform.localScale = new Vector2(1, 1);
            m_arrowa.transform.position = new Vector2(0, m_listcircle1PosY[m_currentTest] / 2);
            m_listvecStart.Add(Vector2.zero);
            m_listvecStop.Add(m_arrowa.transform.position);
            m_drawline = true;
        }
        // Level 2 shows the third dot's child 1 sprite and puts the "cent" handle at the origin.
        if (m_currentLevel == 2)
        {
            m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_circle2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            m_cirenter.transform.position = new Vector2(0, 0);
            m_cirenter.name = "cent";
        }
        m_play.transform.rotation = Quaternion.Euler(0, 0, m_rotation);
    }

    /// <summary>
    /// m_currentTest is not advanced, so the same planned dots are rebuilt.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet version of the handling in MouseActions, with the same steps for each piece; it also
    /// records any sender other than the confirm button in m_obj first. A sender name shorter than
    /// four characters makes Substring throw.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }
        string name = sender.name.Substring(0, 4);
        if (name == "arro")
        {
            m_obj = sender;
            m_obj1 = null;
            if (eventString == "enter")
            {

            }
            if (eventString == "down")
            {
                m_enter = true;
            }
            if (eventString == "up")
            {
                // On release the road is dropped at the arrow's last point, the guide line is
                // cleared, and the arrow is moved off screen with its collider disabled, so it
                // cannot be grabbed again in this test.
                m_enter = false;
                m_drawline = false;
                m_arrowa.GetComponent<BoxCollider2D>().enabled = false;
                m_road.transform.position = m_listvecStop[0];
                m_arrowa.transform.position = new Vector2(100, 100);
                m_arrowa.GetComponent<BoxCollider2D>().enabled = false;
            }
            if (eventString == "exit")
            {

            }

        }
        if (name == "road")
        {
            m_obj = null;
            m_obj1 = sender;

            if (eventString == "enter")
            {
            }
            if (eventString == "down")
            {
                m_enter1 = true;
            }
            if (eventString == "up")
            {
                // The road's collider is disabled before Submit, so one release yields one verdict
                // per test.
                m_enter1 = false;
                m_road.GetComponent<BoxCollider2D>().enabled = false;
                Submit();
            }

            if (eventString == "exit")
            {

            }
        }
        // Level 2 handle: enter lets the third dot follow the pointer, down fixes it and swaps its
        // sprites, and up shows the arrow and its guide line as levels 0 and 1 do at build time.
        if (m_currentLevel == 2)
        {
            if (name == "cent")
            {
                m_obj2 = sender;
                if (eventString == "enter")
                {
                    m_forbid = false;
                }
                if (eventString == "down")
                {
                    m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_circle2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    // The handle's collider is disabled so it cannot be pressed again in this
                    // test.
                    m_cirenter.GetComponent<BoxCollider2D>().enabled = false;
                    m_forbid = true;
                    m_circle2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
                if (eventString == "up")
                {
                    if (m_listcircle1PosY[m_currentTest] < 0)
                    {
                        m_arrowa.transform.localScale = new Vector2(1, -1);
                    }
                    else
                        m_arrowa.transform.localScale = new Vector2(1, 1);
                    m_arrowa.transform.position = new Vector2(0, m_listcircle1PosY[m_currentTest] / 2);
                    // Adds the one start and end pair that drawBundleLines draws; in level 2 the
                    // guide line comes only from here.
                    m_listvecStart.Add(Vector2.zero);
                    m_listvecStop.Add(m_arrowa.transform.position);
                    m_drawline = true;
                }
                if (eventString == "exit")
                {
                    m_forbid = true;
                }

            }
        }
    }

    /// <summary>
    /// Entry point for pointer events on pieces. Input is dropped while an animation runs or while
    /// the base class blocks it; redo is handled before the status-bar filter, and status-bar
    /// children never reach the code for the pieces.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation == true)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked == true) return;
        // Redo rebuilds the current test and resets the confirm button.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }
      
        if (sender.transform.parent == p_statusBar.transform)
            return;
        // Tablets go through iOSMouseActions; other devices run the same handling inline.
        if (ResourceManager.Instance.isTablet == true)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Dispatch uses the first four characters of the name, so every sender that reaches
            // this point needs a name at least four characters long.
            string name = sender.name.Substring(0, 4);
            if (name == "arro")
            {
                m_obj = sender;
                m_obj1 = null;
                if (eventString == "enter")
                {
                }
                if (eventString == "down")
                {
                    m_enter = true;
                }
                if (eventString == "up")
                {
                    // Same release steps as the tablet path: the road takes the position in
                    // m_listvecStop[0].
                    m_enter = false;
                    m_drawline = false;
                    m_arrowa.GetComponent<BoxCollider2D>().enabled = false;
                    m_road.transform.position = m_listvecStop[0];
                    m_arrowa.transform.position = new Vector2(100, 100);
                    m_arrowa.GetComponent<BoxCollider2D>().enabled = false;
                }
                if (eventString == "exit")
                {
                }

            }
            if (name == "road")
            {
                m_obj = null;
                m_obj1 = sender;
                if (eventString == "enter")
                {

                }
                if (eventString == "down")
                {
                    m_enter1 = true;
                }
                if (eventString == "up")
                {
                    // One release of the road ends aiming and submits.
                    m_enter1 = false;
                    m_road.GetComponent<BoxCollider2D>().enabled = false;
                    Submit();
                }
                if (eventString == "exit")
                {

                }
            }
            // Same level 2 handle steps as the tablet path.
            if (m_currentLevel == 2)
            {
                if (name == "cent")
                {
                    m_obj2 = sender;
                    if (eventString == "enter")
                    {
                        m_forbid = false;
                    }
                    if (eventString == "down")
                    {
                        m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_circle2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        m_cirenter.GetComponent<BoxCollider2D>().enabled = false;
                        m_forbid = true;
                        m_circle2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    if (eventString == "up")
                    {
                        if (m_listcircle1PosY[m_currentTest] < 0)
                        {
                            m_arrowa.transform.localScale = new Vector2(1, -1);
                        }
                        else
                            m_arrowa.transform.localScale = new Vector2(1, 1);
                        m_arrowa.transform.position = new Vector2(0, m_listcircle1PosY[m_currentTest] / 2);
                        m_listvecStart.Add(Vector2.zero);
                        m_listvecStop.Add(m_arrowa.transform.position);
                        m_drawline = true;
                    }
                    if (eventString == "exit")
                    {
                        m_forbid = true;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Sets the default Chinese font and its material on the text prefab asset itself, so any
    /// instance made from it afterwards uses them.
    /// </summary>
    void InitAllfont()
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Sets m_duringAnimation so input stays off until NewTest. A dot counts as hit when its
    /// perpendicular distance from the aimed line is at most half of m_roadwidth1.
    /// </summary>
    void Submit()
    {
        m_duringAnimation = true;
        m_linedixXY = m_circle.transform.position;
        // Each dot is tested against the line from the road's pivot through the last point the
        // road was aimed at, not the road sprite itself. Child 2 of a dot stays enabled only when that
        // dot is missed, and the verdict below and ErrorEffect read that flag later.
        StraightDis(m_road.transform.position, m_empty);
        // Worked case: road pivot at (0, 0), aimed at (1, 1), dot at (1, 0) gives m_linedis =
        // -1/sqrt(2), about -0.71; with m_roadwidth1 = 2 the half band is 1, so the dot is hit.
        if (Mathf.Abs(m_linedis) <= m_roadwidth1 / 2)
        {
            m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled =false;
            m_circle.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_circle.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            m_circle.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }
        // For a vertical road StraightDis leaves m_linedis from the previous call, so this x test
        // overrides the verdict just made: the dot is hit when its x lies within m_roadwidth1 / 2
        // of the aimed point's x.
        if (m_vecX == 100)
        {
            if ((m_empty.x - m_roadwidth1 / 2) <= m_linedixXY.x && m_linedixXY.x <= (m_empty.x + m_roadwidth1 / 2))
            {
                m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_circle.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_circle.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                m_circle.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        // For a horizontal road the same check is made on y.
        if (m_vecY == 100)
        {
            if ((m_empty.y - m_roadwidth1 / 2) <= m_linedixXY.y && m_linedixXY.y <= (m_empty.y + m_roadwidth1 / 2))
            {
                m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_circle.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_circle.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                m_circle.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        // The second dot is tested exactly as the first.
        m_linedixXY = m_circle1.transform.position;
        StraightDis(m_road.transform.position, m_empty);
        if (Mathf.Abs(m_linedis) <= m_roadwidth1 / 2)
        {
            m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            m_circle1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_circle1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            m_circle1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }
        if (m_vecX == 100)
        {
            if ((m_empty.x - m_roadwidth1 / 2) <= m_linedixXY.x && m_linedixXY.x <= (m_empty.x + m_roadwidth1 / 2))
            {
                m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_circle1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_circle1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                m_circle1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        if (m_vecY == 100)
        {
            if ((m_empty.y - m_roadwidth1 / 2) <= m_linedixXY.y && m_linedixXY.y <= (m_empty.y + m_roadwidth1 / 2))
            {
                m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_circle1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_circle1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                m_circle1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        // Level 2 also tests the third dot, the one the player placed.
        if (m_currentLevel == 2)
        {
            m_linedixXY = m_circle2.transform.position;
            StraightDis(m_road.transform.position, m_empty);
            if (Mathf.Abs(m_linedis) <= m_roadwidth1 / 2)
            {
                m_circle2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_circle2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                m_circle2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            if (m_vecX == 100)
            {
                if ((m_empty.x - m_roadwidth1 / 2) <= m_linedixXY.x && m_linedixXY.x <= (m_empty.x + m_roadwidth1 / 2))
                {
                    m_circle2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_circle2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    m_circle2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            if (m_vecY == 100)
            {
                if ((m_empty.y - m_roadwidth1 / 2) <= m_linedixXY.y && m_linedixXY.y <= (m_empty.y + m_roadwidth1 / 2))
                {
                    m_circle2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_circle2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    m_circle2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    m_circle2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }



        // All tested dots must be hit for Correcteffect; a single miss leads to ErrorEffect.
        if (m_currentLevel == 2)
        {
            if (m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled == false && m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled == false && m_circle2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled == false)
            {
                Correcteffect();
            }
            else
                ErrorEffect();
        }
        else if (m_currentLevel != 2)
        {
            if (m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled == false && m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled == false)
            {
                Correcteffect();
            }
            else
                ErrorEffect();
        }
    }
    /// <summary>
    /// Shows a failed run: the road switches its look, the obstacle and p_beaconMiddle are placed
    /// on the first missed dot (checked in the order m_circle, m_circle1, m_circle2), and m_play
    /// starts along the road with no completion callback. The run is cut short when
    /// OnPlayerCollideWithBeacon reports a beacon other than the two side ones.
    /// </summary>
    void ErrorEffect()
    {
        // Child 0 is hidden and child 1 is shown, each with its own first child; Correcteffect
        // does the same.
        m_road.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        m_road.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        m_road.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        m_road.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

        if (m_circle.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled == true)
        {
            m_obstacle.transform.position = m_circle.transform.position;
            // m_linedis is computed again for the missed dot; for an axis-aligned road it is
            // replaced by the dot's plain x or y offset from the aimed point.
            m_linedixXY = m_circle.transform.position;
            StraightDis(m_road.transform.position, m_empty);
            if (m_vecX == 100)
            {
                m_linedis = m_circle.transform.position.x-m_empty.x;
            }
            if (m_vecY == 100)
            {
                m_linedis = m_circle.transform.position.y-m_empty.y;
            }
            // The sign picks which way the obstacle turns (road angle -90 or +90); its scale grows
            // with distance and is negative on both sides. Example with m_roadwidth = 0.5:
            // distance 1 gives -(1.5 + 0.5) = -2, distance -1 gives -1.5 - 0.5 = -2, and distance
            // 4 or -4 gives -8.
            if (m_linedis > 0)
            {
                m_obstacle.transform.localRotation = Quaternion.Euler(0, 0, m_road.transform.localEulerAngles.z - 90);
                if (Mathf.Abs(m_linedis) > 3f)
                    m_obstacle.transform.localScale =  -(m_linedis)*2* Vector2.one;
                else
                    m_obstacle.transform.localScale = -(m_linedis * 1.5f + m_roadwidth) * Vector2.one;
            }
            else
            {
                m_obstacle.transform.localRotation = Quaternion.Euler(0, 0, m_road.transform.localEulerAngles.z + 90);
                if (Mathf.Abs(m_linedis) < 3f)
                    m_obstacle.transform.localScale = (m_linedis*1.5f - m_roadwidth) * Vector2.one;
                else
                    m_obstacle.transform.localScale = (m_linedis*2) * Vector2.one;
            }
        }
        else if (m_circle1.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled == true)
        {
            // Same placement for the second dot, reached only when the first dot was hit.
            m_obstacle.transform.position = m_circle1.transform.position;
            m_linedixXY = m_circle1.transform.position;
            StraightDis(m_road.transform.position, m_empty);
            if (m_vecX == 100)
            {
                m_linedis = m_circle1.transform.position.x - m_empty.x;
            }
            if (m_vecY == 100)
            {
                m_linedis = m_circle1.transform.position.y - m_empty.y;
            }

            if (m_linedis > 0)
            {
                m_obstacle.transform.localRotation = Quaternion.Euler(0, 0, m_road.transform.localEulerAngles.z - 90);
                if (Mathf.Abs(m_linedis) > 3f)
                    m_obstacle.transform.localScale = -(m_linedis) * 2 * Vector2.one;
                else
                    m_obstacle.transform.localScale = -(m_linedis * 1.5f + m_roadwidth) * Vector2.one;
            }
            else
            {
                m_obstacle.transform.localRotation = Quaternion.Euler(0, 0, m_road.transform.localEulerAngles.z + 90);
                if (Mathf.Abs(m_linedis) < 3f)
                    m_obstacle.transform.localScale = (m_linedis * 1.5f - m_roadwidth) * Vector2.one;
                else
                    m_obstacle.transform.localScale = (m_linedis * 2) * Vector2.one;
            }
        }
        else if (m_circle2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled == true)
        {
            // Same placement for the third dot, reached only when the first two were hit.
            m_obstacle.transform.position = m_circle2.transform.position;
            m_linedixXY = m_circle2.transform.position;
            StraightDis(m_road.transform.position, m_empty);
            if (m_vecX == 100)
            {
                m_linedis = m_circle2.transform.position.x - m_empty.x;
            }
            if (m_vecY == 100)
            {
                m_linedis = m_circle2.transform.position.y - m_empty.y;
            }
            if (m_linedis > 0)
            {
                m_obstacle.transform.localRotation = Quaternion.Euler(0, 0, m_road.transform.localEulerAngles.z - 90);
                if (Mathf.Abs(m_linedis) > 3f)
                    m_obstacle.transform.localScale = -(m_linedis) * 2 * Vector2.one;
                else
                    m_obstacle.transform.localScale = -(m_linedis * 1.5f + m_roadwidth) * Vector2.one;
            }
            else
            {
                m_obstacle.transform.localRotation = Quaternion.Euler(0, 0, m_road.transform.localEulerAngles.z + 90);
                if (Mathf.Abs(m_linedis) < 3f)
                    m_obstacle.transform.localScale = (m_linedis * 1.5f - m_roadwidth) * Vector2.one;
                else
                    m_obstacle.transform.localScale = (m_linedis * 2) * Vector2.one;
            }
        }
        // For a horizontal road the y scale is negated; x is then set to 1, so only the y scale
        // carries the computed length.
        if (m_vecY == 100)
        {
            m_obstacle.transform.localScale = new Vector2(1,-m_obstacle.transform.localScale.y);
        }
        m_obstacle.transform.localScale = new Vector2(1, m_obstacle.transform.localScale.y);
        // The tall bar set up in BuildSectionUI takes the obstacle's pose, so it lies across the
        // obstacle.
        p_beaconMiddle.transform.rotation = m_obstacle.transform.rotation;
        p_beaconMiddle.transform.position = m_obstacle.transform.position;
        p_beaconMiddle.SetActive(true);
        // The road's z angle picks the direction: below 180, m_play runs from child 3 to child 2,
        // flipped in y; otherwise it runs from child 2 to child 3. The run moves at speed 3 with
        // linear easing.
        if (m_road.transform.localEulerAngles.z < 180)
        {
            m_play.transform.position = m_road.transform.GetChild(3).transform.position;
            m_play.transform.rotation = m_road.transform.rotation;
            m_play.transform.localScale = new Vector2(1, -1);
            iTween.MoveTo(m_play, iTween.Hash("x", m_road.transform.GetChild(2).transform.position.x, "y", m_road.transform.GetChild(2).transform.position.y, "speed", 3f, "easetype", iTween.EaseType.linear));

        }
        else if (m_road.transform.localEulerAngles.z >= 180)
        {
            m_play.transform.position = m_road.transform.GetChild(2).transform.position;
            m_play.transform.rotation = m_road.transform.rotation;
            iTween.MoveTo(m_play, iTween.Hash("x", m_road.transform.GetChild(3).transform.position.x, "y", m_road.transform.GetChild(3).transform.position.y, "speed", 3, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Same road look and run as ErrorEffect, but with no obstacle, and PassTrouble is called on
    /// this object when the run ends.
    /// </summary>
    void Correcteffect()
    {
        m_road.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        m_road.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        m_road.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        m_road.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        if (m_road.transform.localEulerAngles.z < 180)
        {
            m_play.transform.position = m_road.transform.GetChild(3).transform.position;
            m_play.transform.rotation = m_road.transform.rotation;
            m_play.transform.localScale = new Vector2(1, -1);
            iTween.MoveTo(m_play, iTween.Hash("x", m_road.transform.GetChild(2).transform.position.x, "y", m_road.transform.GetChild(2).transform.position.y, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "PassTrouble", "oncompletetarget", this.gameObject));

        }
        else if (m_road.transform.localEulerAngles.z >= 180)
        {
            m_play.transform.position = m_road.transform.GetChild(2).transform.position;
            m_play.transform.rotation = m_road.transform.rotation;
            iTween.MoveTo(m_play, iTween.Hash("x", m_road.transform.GetChild(3).transform.position.x, "y", m_road.transform.GetChild(3).transform.position.y, "speed", 3, "easetype", iTween.EaseType.linear, "oncomplete", "PassTrouble", "oncompletetarget", this.gameObject));
        }


    }

    /// <summary>
    /// Reached from the success tween; records the result and puts p_player on the right beacon.
    /// The shown collision handler calls OnTestFinished for either side beacon.
    /// </summary>
    void PassTrouble()
    {
        m_currentTestIsCorrect = true;
        p_player.transform.position = p_beaconRight.transform.position;
        Finish();
    }

    /// <summary>
    /// Reached from the reversed tween in NewPauseAndTurn; records the failure and puts p_player on
    /// the left beacon.
    /// </summary>
    void Failing()
    {
        m_currentTestIsCorrect = false;
        p_player.transform.position = p_beaconLeft.transform.position;
        Finish();
    }

    /// <summary>
    /// A side beacon ends the test through OnTestFinished; any other beacon means the run reached
    /// the obstacle bar, so m_play is turned back.
    /// </summary>
    protected void OnPlayerCollideWithBeacon(GameObject beacon)
    {
        if(beacon == p_beaconLeft || beacon == p_beaconRight)
        {
            OnTestFinished();
            return;
        }
        StartCoroutine(NewPauseAndTurn());
    }

    /// <summary>
    /// After 0.1 s, stops the running tweens and sends m_play back to the end it started from with
    /// its y scale flipped, then calls Failing on arrival. Example: for z below 180 the run went
    /// from child 3 to child 2, so it returns to child 3.
    /// </summary>
    IEnumerator NewPauseAndTurn()
    {
        yield return new WaitForSeconds(0.1f);
        // iTween.Stop with no arguments stops every running tween, not only m_play's.
        iTween.Stop();
        if (m_road.transform.localEulerAngles.z < 180)
        {
            m_play.transform.localScale = new Vector2(1, 1);
            iTween.MoveTo(m_play, iTween.Hash("x", m_road.transform.GetChild(3).transform.position.x, "y", m_road.transform.GetChild(3).transform.position.y, "speed", 3, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", this.gameObject));

        }
        else if (m_road.transform.localEulerAngles.z >= 180)
        {
            m_play.transform.localScale = new Vector2(1, -1);
            iTween.MoveTo(m_play, iTween.Hash("x", m_road.transform.GetChild(2).transform.position.x, "y", m_road.transform.GetChild(2).transform.position.y, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", this.gameObject));

        }



    }


    /// <summary>
    /// Evaluates the line through vec1 and vec2 at x = m_lineXY and writes the result to m_result;
    /// for a vertical segment it sets m_vecX instead and leaves m_result unchanged. Example: the
    /// line through (0, 0) and (2, 4) at x = 1 gives 2.
    /// </summary>
    void StraightLine(Vector2 vec1, Vector2 vec2)
    {
        m_vecX = 0;
        if (vec2.x - vec1.x == 0)
        {
            m_vecX = 100;
        }
        else
            m_result = (m_lineXY - vec1.x) * ((vec2.y - vec1.y) / (vec2.x - vec1.x)) + vec1.y;
    }

    /// <summary>
    /// Writes the signed perpendicular distance of m_linedixXY from the line through vec1 and vec2
    /// to m_linedis. The branch follows the road's angle, not the points: exactly 0 or 180 sets
    /// m_vecX, exactly 90 or 270 sets m_vecY, and in both of those cases m_linedis keeps its old
    /// value.
    /// </summary>
    void StraightDis(Vector2 vec1, Vector2 vec2)
    {
        m_vecX = 0;
        m_vecY = 0;
        if (m_road.transform.localEulerAngles.z == 180 || m_road.transform.localEulerAngles.z == 0)
        {
            m_vecX = 100;

        }
        else if (m_road.transform.localEulerAngles.z == 90 || m_road.transform.localEulerAngles.z == 270)
        {
            m_vecY = 100;
        }
        else
            m_linedis = ((vec2.x - vec1.x) * m_linedixXY.y - (vec2.y - vec1.y) * m_linedixXY.x - vec2.x * vec1.y + vec1.x * vec2.y) / Mathf.Sqrt((vec2.x - vec1.x) * (vec2.x - vec1.x) + (vec2.y - vec1.y) * (vec2.y - vec1.y));

    }

    /// <summary>
    /// Rebuilds the current test from scratch: clears the guide lines and the canvas, destroys
    /// every piece, resets all per-test state, and then calls BuildSectionUI for m_currentTest.
    /// draw is cleared so that the next VectorCanvas found is set up again.
    /// </summary>
    protected override void NewTest()
    {
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        if (GameObject.Find("VectorCanvas")!=null)  Destroy(GameObject.Find("VectorCanvas"));
        Destroy(m_cirenter);
        Destroy(m_bj);
        Destroy(m_bj_border);
        Destroy(m_symmetry);
        Destroy(m_circle);
        Destroy(m_circle1);
        Destroy(m_circle2);
        Destroy(m_road);
        Destroy(m_arrowa);
        Destroy(m_obstacle);
        Destroy(m_play);
        m_empty = Vector2.zero;
        m_linedixXY = Vector2.zero;
        m_lineXY = 0;
        m_vecX = 0;
        m_vecY = 0;
         m_linedis = 0 ;
         m_roadwidth = 0 ;
         m_roadwidth1 = 0 ;
         m_rotation = 0 ;
         m_drawline = false ;
         m_circle1poY = 0 ;
         m_circle2numnber = 0 ;
         m_circle2numnber1 = 0 ;
         m_enter = false ;
         m_enter1 = false ;
         m_move = false;
         m_forbid = false ;
         m_result = 0;
        m_drawline = false;
        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
        draw = false;
    }

    /// <summary>
    /// Destroys each object in list, then empties the list so that no destroyed references remain
    /// in it.
    /// </summary>
    void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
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
    /// On success, advances m_currentTest and reports progress (after the first success 1 / 6,
    /// about 0.17); on failure the index stays where it is.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
            
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second before ending the test.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
    /// <summary>
    /// Last line created; draw records whether the VectorCanvas has been set up since the last
    /// NewTest.
    /// </summary>
    VectorLine line;
    bool draw = false;
    /// <summary>
    /// Called every frame while m_drawline is set: removes the previous frame's lines and draws one
    /// blue line of width 0.05 from each start point to the stop point with the same index. The
    /// first time it finds the VectorCanvas, it switches that canvas to world space with sorting
    /// order 10, so the lines are placed in world coordinates.
    /// </summary>
    void drawBundleLines(List<Vector2> list1, List<Vector2> list2)
    {

        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < m_listvecStop.Count; i++)
        {
            // linePoints is reused as the point array for every new line.
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(41, 162, 255, 255));
            line.Draw();
            ListLines.Add(line);
        }
        if (GameObject.Find("VectorCanvas")&&draw==false)
        {
            draw = true;
            GameObject obj_canvasTestScreen = GameObject.Find("VectorCanvas");
            obj_canvasTestScreen.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            obj_canvasTestScreen.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
    /// <summary>
    /// Lines drawn in the current frame; the next call destroys them before drawing again.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    Vector2[] linePoints =
        {
            Vector2.zero, Vector2.zero
        };
}
