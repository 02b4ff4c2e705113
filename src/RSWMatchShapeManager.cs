/*
 * Runs a drag-and-drop game over m_maxTest rounds: the player moves shapes from a bottom row onto
 * outlines dealt into six shuffled slots. Start loads the prefabs and draws each round's shape
 * count from the level, then BuildSectionUI places the outlines and the chosen shapes; NewTest
 * tears the scene down and calls BuildSectionUI again. A mouse or touch down starts a drag that
 * Update follows, and releasing calls ComparePosition, which snaps the shape to a free outline and
 * hands off to Estection to judge the match. PassTrouble then ends the round through Finish once
 * every shape is placed or a wrong placement is seen; when NewTest follows a failure, the same
 * shapes are kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RSWMatchShapeManager : SectionManager {
    private GameObject m_delta;
    private GameObject m_circle;
    private GameObject m_cube;
    private GameObject m_fivePointStar;
    private GameObject m_pentagon;
    private GameObject m_ellipse;
    private GameObject m_back;
    private GameObject m_tree;
    private GameObject m_obj;
    private GameObject m_bj;
    private bool m_enter;


    private GameObject m_deltaBorder;
    private GameObject m_circleBorder;
    private GameObject m_cubeBorder;
    private GameObject m_fivePointStarBorder;
    private GameObject m_pentagonBorder;
    private GameObject m_ellipseBorder;

    /// <summary>
    /// Index of the current round into m_listInitGraph; only Finish advances it, and only on
    /// success.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a round ends so that MouseActions drops all input until NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Number of rounds; it sets how many entries m_listInitGraph gets and is the denominator of
    /// the progress in Finish.
    /// </summary>
    private int m_maxTest = 5;
    private int m_graphCount = 6;
    /// <summary>
    /// Error flag kept as a number: 100 means no wrong placement this round and 1 means one was
    /// seen; NewTest restores 100, and MouseActions ignores shape input while it is 1.
    /// </summary>
    private int m_errorGraphCount = 100;

    private GameObject m_deltaPrefab;
    private GameObject m_circlePrefab;
    private GameObject m_cubePrefab;
    private GameObject m_fivePointStarPrefab;
    private GameObject m_pentagonPrefab;
    private GameObject m_ellipsePrefab;
    private GameObject m_backPrefab;
    private GameObject m_treePrefab;

    private GameObject m_deltaBorderPrefab;
    private GameObject m_circleBorderPrefab;
    private GameObject m_cubeBorderPrefab;
    private GameObject m_fivePointStarBorderPrefab;
    private GameObject m_pentagonBorderPrefab;
    private GameObject m_ellipseBorderPrefab;
    private GameObject m_bjPrefabs;

    /// <summary>
    /// True between a shape's down and up events; Update moves m_obj only while it is set.
    /// </summary>
    private bool m_isDown;
    private bool m_isGraphPositionCorrect;
    /// <summary>
    /// Set by RedoCurrentTest so that NewTest and BuildSectionUI keep the current shapes;
    /// BuildSectionUI clears it at its end.
    /// </summary>
    private bool m_isShuaXin;
    private bool m_isSubmit;
    private bool m_isPass;
    private bool m_first;
    /// <summary>
    /// Position the dragged shape had when it was picked up; ComparePosition returns the shape
    /// there when no outline takes it.
    /// </summary>
    private Vector2 m_vec2;

    private int m_initGraphCount;
    private Vector2 m_vecPos;
    private int m_currentLevel;
    private int m_bb;

    /// <summary>
    /// The six outline slots from InitGraphBorderPosition; BuildSectionUI removes each slot as it
    /// assigns it, so the list is empty afterwards.
    /// </summary>
    private List<Vector2> m_vecPosition = new List<Vector2>();
    private List<Vector2> m_vecPositionCopy = new List<Vector2>();
    private List<GameObject> m_listGraphBorder = new List<GameObject>();
    public List<GameObject> m_listGraph = new List<GameObject>();
    /// <summary>
    /// One entry per round giving the last loop index for shape selection, so a round shows value +
    /// 1 shapes.
    /// </summary>
    private List<int> m_listInitGraph = new List<int>();
    /// <summary>
    /// Shapes still waiting to be placed; a shape leaves this list when it snaps onto an outline,
    /// and an empty list means every placement is done.
    /// </summary>
    public List<GameObject> m_listRabbitForwad = new List<GameObject>();
    public List<GameObject> m_listrabbit = new List<GameObject>();
    private List<int> m_listGraphCountForward = new List<int>();
    /// <summary>
    /// Every shape chosen for the round, kept after placement so that a retry can put them back.
    /// </summary>
    private List<GameObject> m_listJ = new List<GameObject>();
    /// <summary>
    /// Starting bottom-row position of each shape, in the same order as m_listJ.
    /// </summary>
    private List<Vector2> m_pos = new List<Vector2>();
    private List<int> m_listbb = new List<int>();
    /// <summary>
    /// True at first and after a success, which makes NewTest destroy the shapes and BuildSectionUI
    /// pick new ones; false after a failure, which keeps them.
    /// </summary>
    private bool m_currerroy = true;
    /// <summary>
    /// Order matters: BuildSectionUI instantiates the prefabs loaded here and reads
    /// m_listInitGraph[m_currentTest], which InitGameVariables fills.
    /// </summary>
    private void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    public RSWMatchShapeManager() {

    }

    // Update is called once per frame
    private void Update() {
        // While blocked the drag is frozen, and with no shape picked up there is nothing to move.
        if (!p_blocked) {
            if (m_obj == null) {
                return;
            }
            if (m_isDown) {
                Vector3 vec1 = Camera.main.WorldToScreenPoint(m_obj.transform.position);
                // Depth 10 is the distance from the camera at which the pointer's screen point is
                // converted to world coordinates.
                Vector3 Veo2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);
                Vector3 vec2 = Camera.main.ScreenToWorldPoint(Veo2);
                m_obj.transform.position = vec2;
                // Clamps the shape to x in -7.4..7.4 and y in -5..4.5; for example, a pointer at x
                // 9 leaves the shape at 7.4. Assigning a Vector2 also sets z to 0.
                if (m_obj.transform.position.x > 7.4f) {
                    m_obj.transform.position = new Vector2(7.4f, m_obj.transform.position.y);
                }
                if (m_obj.transform.position.x < -7.4f) {
                    m_obj.transform.position = new Vector2(-7.4f, m_obj.transform.position.y);
                }
                if (m_obj.transform.position.y > 4.5f) {
                    m_obj.transform.position = new Vector2(m_obj.transform.position.x, 4.5f);
                }
                if (m_obj.transform.position.y < -5f) {
                    m_obj.transform.position = new Vector2(m_obj.transform.position.x, -5f);
                }
            }
        }
    }

    /// <summary>
    /// A drop counts when the shape's centre is within 0.5 on both axes of an outline whose sorting
    /// order is above 1. Estection sets order 1 on filled outlines, so a filled outline can't take
    /// a second shape. The slots are at least 1.2 apart in y or 2 apart in x, so these 1-wide boxes
    /// don't overlap and at most one outline can match.
    /// </summary>
    private void ComparePosition() {
        for (int i = 0; i < m_listGraphBorder.Count; i++) {
            // Example: an outline at (0, 1.2) accepts a drop at (0.3, 0.9), since both offsets are
            // under 0.5.
            if (m_obj.transform.position.x < (m_listGraphBorder[i].transform.position.x + 0.5f)) {
                if (m_obj.transform.position.x > (m_listGraphBorder[i].transform.position.x - 0.5f)) {
                    if (m_obj.transform.position.y < (m_listGraphBorder[i].transform.position.y + 0.5f)) {
                        if (m_obj.transform.position.y > (m_listGraphBorder[i].transform.position.y - 0.5f) &&
                        m_listGraphBorder[i].GetComponent<SpriteRenderer>().sortingOrder > 1) {
                            m_isPass = true;
                            // Snapping copies the outline's exact position, and Estection relies
                            // on this when it compares positions for equality.
                            m_obj.transform.position = m_listGraphBorder[i].transform.position;
                            // Removing the shape from the waiting list is what lets PassTrouble
                            // treat the round as complete.
                            m_listRabbitForwad.Remove(m_obj);
                            Estection();
                        }
                    }
                }
            }
        }
        // No outline took the shape, so it goes back to its pickup spot and gets back the collider
        // the up event disabled. A snapped shape keeps its collider off and can't be dragged
        // again.
        if (!m_isPass) {
            m_obj.transform.position = m_vec2;
            m_obj.GetComponent<BoxCollider2D>().enabled = true;
        }
    }


    // build unity game objects
    protected override void LoadAssetBundle() {
        m_backPrefab = p_assetBundle.LoadAsset<GameObject>("Back2");
        m_treePrefab = p_assetBundle.LoadAsset<GameObject>("Tree");
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("bj");
        m_deltaPrefab = p_assetBundle.LoadAsset<GameObject>("123_5");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("123_6");
        m_cubePrefab = p_assetBundle.LoadAsset<GameObject>("123_1");
        m_fivePointStarPrefab = p_assetBundle.LoadAsset<GameObject>("123_2");
        m_pentagonPrefab = p_assetBundle.LoadAsset<GameObject>("123_3");
        m_ellipsePrefab = p_assetBundle.LoadAsset<GameObject>("123_4");

        m_deltaBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_45");
        m_circleBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_46");
        m_cubeBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_41");
        m_fivePointStarBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_42");
        m_pentagonBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_43");
        m_ellipseBorderPrefab = p_assetBundle.LoadAsset<GameObject>("123_44");

    }

    /// <summary>
    /// Only levels 0, 1 and 2 fill the list, with one value per round. Random.Range with int bounds
    /// excludes the upper bound, so level 0 always gives 1, level 1 gives 2 or 3, and level 2 gives
    /// 4 or 5. BuildSectionUI shows value + 1 shapes: 2, 3 to 4, or 5 to 6.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        // Narrows the beacon's collider to 0.1 by 1.
        p_beaconMiddle.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 1f);
        for (int i = 0; i < m_maxTest; i++) {
            if (m_currentLevel == 0) {
                m_initGraphCount = 2;
                int a = UnityEngine.Random.Range(1, 2);
                m_listInitGraph.Add(a);
            }
            if (m_currentLevel == 1) {
                m_initGraphCount = 4;
                int a = UnityEngine.Random.Range(2, 4);
                m_listInitGraph.Add(a);
            }
            if (m_currentLevel == 2) {
                m_initGraphCount = 6;
                int a = UnityEngine.Random.Range(4, 6);
                m_listInitGraph.Add(a);
            }
        }
        // The <= bound adds one more entry than m_listInitGraph holds, and each entry's upper
        // bound shrinks by one; with 5 rounds there are 6 draws, and the last, Range(0, 1), is
        // always 0.
        for (int i = 0; i <= m_listInitGraph.Count; i++) {
            int a = UnityEngine.Random.Range(0, 6 - i);
            m_listbb.Add(a);
        }
    }
    // build the unity game object
    protected override void BuildSectionUI() {
        // The player and each new object are parked at (100, 100) until placed, which is outside
        // the area a drag can reach.
        p_player.transform.position = new Vector2(100, 100);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        m_back = Instantiate(m_backPrefab, new Vector2(0f, 0f), Quaternion.Euler(0f, 0f, 0f));
        // The scene's Background object takes its sprite from the instantiated back prefab.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_back.GetComponent<SpriteRenderer>().sprite;
        m_tree = Instantiate(m_treePrefab, new Vector2(0f, -0.2f), Quaternion.Euler(0f, 0f, 0f));
        m_bj = Instantiate(m_bjPrefabs, new Vector2(0f, 5.68f), Quaternion.Euler(0f, 0f, 0f));

        m_deltaBorder = Instantiate(m_deltaBorderPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_deltaBorder);
        m_circleBorder = Instantiate(m_circleBorderPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_circleBorder);
        m_cubeBorder = Instantiate(m_cubeBorderPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_cubeBorder);
        m_pentagonBorder = Instantiate(m_pentagonBorderPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_pentagonBorder);
        m_fivePointStarBorder = Instantiate(m_fivePointStarBorderPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_fivePointStarBorder);
        m_ellipseBorder = Instantiate(m_ellipseBorderPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_ellipseBorder);
        // This fixes the order of m_listGraphBorder, which ComparePosition, Estection and
        // PassTrouble walk.
        for (int i = 0; i < m_listGraphBorder.Count; i++) {
            m_listGraphBorder[i].transform.localScale = new Vector2(1.2f, 1.2f);
        }
        // Must run first so that m_vecPosition holds the six slots drawn from below.
        InitGraphBorderPosition();
        // Each outline takes a random remaining slot, and that slot is then removed. The range
        // shrinks 6, 5, 4, 3, 2, 1, which yields a random permutation; the last draw, Range(0, 1),
        // is always 0.
        int a = Random.Range(0, 6); // 随机产生位置
        m_deltaBorder.transform.position = m_vecPosition[a];
        m_vecPosition.RemoveAt(a);

        int b = Random.Range(0, 5);
        m_circleBorder.transform.position = m_vecPosition[b];
        m_vecPosition.RemoveAt(b);

        int c = Random.Range(0, 4);
        m_cubeBorder.transform.position = m_vecPosition[c];
        m_vecPosition.RemoveAt(c);

        int d = Random.Range(0, 3);
        m_pentagonBorder.transform.position = m_vecPosition[d];
        m_vecPosition.RemoveAt(d);

        int e = Random.Range(0, 2);
        m_fivePointStarBorder.transform.position = m_vecPosition[e];
        m_vecPosition.RemoveAt(e);

        int f = Random.Range(0, 1);
        m_ellipseBorder.transform.position = m_vecPosition[f];
        m_vecPosition.RemoveAt(f);
        // New shapes are made only when this is not a redo and the previous round did not fail.
        if (!m_isShuaXin && m_currerroy) {
            m_delta = Instantiate(m_deltaPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
            m_listGraph.Add(m_delta);
            m_circle = Instantiate(m_circlePrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
            m_circle.transform.localScale = new Vector2(1.2f, 1.2f);
            m_listGraph.Add(m_circle);
            m_cube = Instantiate(m_cubePrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
            m_cube.transform.localScale = new Vector2(1.5f, 1.5f);
            m_listGraph.Add(m_cube);
            m_pentagon = Instantiate(m_pentagonPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
            m_listGraph.Add(m_pentagon);
            m_fivePointStar = Instantiate(m_fivePointStarPrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
            m_listGraph.Add(m_fivePointStar);
            m_ellipse = Instantiate(m_ellipsePrefab, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
            m_listGraph.Add(m_ellipse);

            // Draws value + 1 shapes without repeats, moving each one from m_listGraph to the
            // waiting list and m_listJ. The bound is Count - m while Count itself drops by one
            // each pass, so it falls by two: pass 0 draws from 0..5, pass 1 from 0..3, and pass 2
            // from 0..1.
            for (int m = 0; m <= m_listInitGraph[m_currentTest]; m++) {
                int index = UnityEngine.Random.Range(0, m_listGraph.Count - m);
                // Once the bound reaches zero or below, the index is held at 0, the first
                // remaining shape.
                if (index < 0) {
                    index = 0;
                }
                // Runs exactly once, with n equal to index.
                for (int n = index; n < index + 1; n++) {
                    m_listRabbitForwad.Add(m_listGraph[n]);
                    m_listJ.Add(m_listGraph[n]);
                    m_listGraph.RemoveAt(n);
                }
            }
            // Lays the waiting shapes left to right along y -4.5 with a random jitter. Level 0
            // uses spacing 3 from x -2, so the first shape lands in -2..-1 and the second in 1..2.
            // Level 1 uses spacing 2.5 from -4.5. Level 2 uses spacing 2 from -5.5 with jitter up
            // to 0.5, so the sixth shape lands in 4.5..5.
            for (int i = 0; i < m_listRabbitForwad.Count; i++) {
                m_listrabbit.Add(m_listRabbitForwad[i].gameObject);

                switch (m_currentLevel) {
                    case 0: {
                            m_listRabbitForwad[i].transform.position = new Vector2(-2 + 3 * i + UnityEngine.Random.Range(0f, 1f), -4.5f);
                            m_pos.Add(m_listRabbitForwad[i].transform.position);
                            break;
                        }
                    case 1: {
                            m_listRabbitForwad[i].transform.position = new Vector2(-4.5f + 2.5f * i + UnityEngine.Random.Range(0f, 1f), -4.5f);
                            m_pos.Add(m_listRabbitForwad[i].transform.position);
                            break;
                        }
                    case 2: {
                            m_listRabbitForwad[i].transform.position = new Vector2(-5.5f + 2 * i + UnityEngine.Random.Range(0f, 0.5f), -4.5f);
                            m_pos.Add(m_listRabbitForwad[i].transform.position);
                            break;
                        }
                    default: break;
                }
            }
        }
        // The waiting list is empty here only when no shapes were made, because NewTest cleared
        // it. The kept shapes then return from m_listJ to their start positions in m_pos, and
        // their colliders are re-enabled, since each snapped drop had turned its collider off.
        if (m_listRabbitForwad.Count < 1) {
            for (int i = 0; i < m_listJ.Count; i++) {
                m_listRabbitForwad.Add(m_listJ[i]);
                m_listRabbitForwad[i].GetComponent<BoxCollider2D>().enabled = true;
                m_listRabbitForwad[i].transform.position = m_pos[i];
            }
        }
        // On a redo this refills m_listrabbit, because the creation block that normally fills it
        // was skipped.
        if (m_isShuaXin) {
            for (int i = 0; i < m_listRabbitForwad.Count; i++) {
                m_listrabbit.Add(m_listRabbitForwad[i].gameObject);
            }
        }

        m_isShuaXin = false;
    }

    /// <summary>
    /// Instantiates, names and appends a prefab copy; obj is a value parameter, so the caller sees
    /// the instance only through m_list.
    /// </summary>
    private void InitPermanentGraph(GameObject obj, GameObject objPrefabs, string name, List<GameObject> m_list) {
        obj = Instantiate(objPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        obj.name = name;
        m_list.Add(obj);
    }

    /// <summary>
    /// Marks the round as a redo so that NewTest keeps the current shapes, then rebuilds the scene
    /// with freshly shuffled outline slots.
    /// </summary>
    private void RedoCurrentTest() {
        m_isShuaXin = true;
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Same drag handling as the desktop branch of MouseActions. Only senders whose fifth name
    /// character is 1 to 6 count as shapes; down picks a shape up and up drops it and tests the
    /// spot.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString) {
        string name = sender.name.Substring(4, 1);
        
        if (name == "1" || name == "2" || name == "3" || name == "4" || name == "5" || name == "6") {
            // Once every shape is placed, further events on shapes are ignored.
            if (m_listRabbitForwad.Count == 0) {
                return;
            }
            if (eventString == "enter") {
            }
            if (eventString == "down") {
                // Estection uses m_vecPos to send back a wrong final shape; m_vec2 is the return
                // spot for a drop that hits no outline.
                m_vecPos = sender.transform.position;
                m_vec2 = m_vecPos;  //记录最后位置
                m_isPass = false;
                m_isDown = true;
                m_obj = sender;
                // Order 10 draws the dragged shape above the rest; it drops to 4 once released.
                m_obj.GetComponent<SpriteRenderer>().sortingOrder = 10;
            }
            if (eventString == "up") {
                m_isDown = false;
                // The collider stays off while ComparePosition decides, and is turned back on only
                // if the shape returns.
                m_obj.GetComponent<BoxCollider2D>().enabled = false;
                m_obj.GetComponent<SpriteRenderer>().sortingOrder = 4;
                ComparePosition();
            }
        }

        StartAnimation();
    }

    /// <summary>
    /// Judges a snapped shape: the outline whose sixth name character equals the shape's fifth must
    /// sit exactly where the shape now is. A match sets that outline's order to 1, marking it
    /// filled; otherwise m_errorGraphCount becomes 1. If this was the last waiting shape, an
    /// unfilled outline within 0.2 of the drop spot is tinted red, and PassTrouble then decides
    /// whether the round is over.
    /// </summary>
    private void Estection() {
        Vector2 v = m_obj.transform.position;
        for (int i = 0; i < m_listGraphBorder.Count; i++) {
            if (m_obj.name.Substring(4, 1) == m_listGraphBorder[i].name.Substring(5, 1)) {
                if (m_obj.transform.position == m_listGraphBorder[i].transform.position) {
                    m_isGraphPositionCorrect = true;
                    m_listGraphBorder[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
                } else {
                    // Wrong outline: this flags the error that PassTrouble turns into a failure,
                    // and a wrong last shape is also sent back to where it was picked up.
                    m_errorGraphCount = 1;
                    if (m_listRabbitForwad.Count == 0) {
                        m_obj.transform.position = m_vecPos;
                    }
                }
            }
        }
        // v holds the drop spot captured before the shape may have been moved back, so this finds
        // the outline it was wrongly dropped on; after a correct drop that outline has order 1 and
        // is skipped.
        if (m_listRabbitForwad.Count == 0) {
            for (int i = 0; i < m_listGraphBorder.Count; i++) {
                if (m_listGraphBorder[i].transform.position.x < (v.x + 0.2f)) {
                    if (m_listGraphBorder[i].transform.position.x > (v.x - 0.2f)) {
                        if (m_listGraphBorder[i].transform.position.y < (v.y + 0.2f)) {
                            if (m_listGraphBorder[i].transform.position.y > (v.y - 0.2f) &&
                            m_listGraphBorder[i].GetComponent<SpriteRenderer>().sortingOrder > 1) {
                                m_listGraphBorder[i].GetComponent<SpriteRenderer>().color = new Color32(248, 36, 36, 255);
                            }
                        }
                    }
                }
            }
        }
        PassTrouble();
    }

    /// <summary>
    /// Filters input in order: the end-of-round state, anything the base handling blocks,
    /// status-bar children, and input after a wrong placement. The redo button is handled before
    /// the last two filters. Tablets route to iOSMouseActions; other devices run the same logic
    /// inline.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);
        if (p_blocked) {
            return;
        }
        //check for redo button
        if (sender == p_redo && eventString == "down") {
            // On tablets the confirm button is reset after a redo.
            RedoCurrentTest();
            if (ResourceManager.Instance.isTablet) {
                ChangeiOSConfirmButton(false);
            }
        }

        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }
        if (m_errorGraphCount == 1) {
            return;
        }
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
        } else {
            string name = sender.name.Substring(4, 1);
            
            if (name == "1" || name == "2" || name == "3" || name == "4" || name == "5" || name == "6") {
                if (m_listRabbitForwad.Count == 0) {
                    return;
                }
                if (eventString == "enter") {
                }
                if (eventString == "down") {
                    m_vecPos = sender.transform.position;
                    m_vec2 = m_vecPos;  //记录最后位置
                    m_isPass = false;
                    m_isDown = true;
                    m_obj = sender;
                    m_obj.GetComponent<SpriteRenderer>().sortingOrder = 10;
                }
                if (eventString == "up") {
                    m_isDown = false;
                    m_obj.GetComponent<BoxCollider2D>().enabled = false;
                    m_obj.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    ComparePosition();
                }
            }

            StartAnimation();
        }
    }

    /// <summary>
    /// Background, outlines and slot lists are always torn down. Shapes are destroyed only when the
    /// round is not a redo and the last result was not a failure, which matches the choice
    /// BuildSectionUI makes on rebuild. The flags and error count are reset before BuildSectionUI,
    /// so the new round starts with input allowed and no error.
    /// </summary>
    protected override void NewTest() {
        // Detaches the player, so that destroying a scene object it may be parented to does not
        // take it along.
        p_player.transform.SetParent(null);
        Object.Destroy(this.m_back);

        Object.Destroy(this.m_tree);
        Object.Destroy(this.m_bj);
        Object.Destroy(this.m_deltaBorder);
        Object.Destroy(this.m_circleBorder);
        Object.Destroy(this.m_cubeBorder);
        Object.Destroy(this.m_fivePointStarBorder);
        Object.Destroy(this.m_pentagonBorder);
        Object.Destroy(this.m_ellipseBorder);

        m_listRabbitForwad.Clear();
        m_listrabbit.Clear();
        m_enter = false;
        if (!m_isShuaXin && m_currerroy) {
            Object.Destroy(this.m_obj);
            Object.Destroy(this.m_delta);

            Object.Destroy(this.m_circle);

            Object.Destroy(this.m_cube);

            Object.Destroy(this.m_fivePointStar);

            Object.Destroy(this.m_pentagon);

            Object.Destroy(this.m_ellipse);

            m_isSubmit = false;
            m_pos.Clear();
            m_listJ.Clear();
            DesstroyList(m_listRabbitForwad);
            DesstroyList(m_listrabbit);
            DesstroyList(m_listGraph);
            m_first = false;
        }

        DesstroyList(m_listrabbit);

        // Both slot lists must end empty so that InitGraphBorderPosition starts from scratch.
        DesstroyListVec(m_vecPosition);
        DesstroyListVec(m_vecPositionCopy);
        DesstroyList(m_listGraphBorder);
        m_isDown = false;
        m_isGraphPositionCorrect = false;
        m_isSubmit = true;
        m_isPass = false;
        m_first = false;

        m_graphCount = 6;
        m_errorGraphCount = 100;

        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Destroys each object in the list, then empties the list.
    /// </summary>
    private void DesstroyList(List<GameObject> list) {
        for (int i = 0; i < list.Count; i++) {
            Object.Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// The final Clear makes sure the list ends empty.
    /// </summary>
    private void DesstroyListVec(List<Vector2> list) {
        for (int i = 0; i < list.Count; i++) {
            list.RemoveAt(i);
        }
        list.Clear();
    }

    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation() {

    }

    /// <summary>
    /// Locks input, then reports the round. On success m_currentTest advances and the status bar
    /// gets the fraction done; for example, 2 of 5 rounds gives 0.4. On failure the round index
    /// stays put and m_currerroy is cleared, so the next NewTest keeps the same shapes.
    /// </summary>
    private void Finish() {
        m_duringAnimation = true;
        if (m_currentTestIsCorrect) {
            m_currerroy = true;
            m_currentTest += 1;
            float proportion = (float)m_currentTest / (float)m_maxTest;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(proportion);
        } else {
            m_currerroy = false;
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
            
        }
    }

    /// <summary>
    /// Waits one second before telling the base class the round is over.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
    }

    /// <summary>
    /// Builds six outline slots near x 0: a fixed top slot at y 3.7, three below it whose random x
    /// spread widens, and two bottom slots at x -1 and 1 with random y. m_vecPositionCopy keeps a
    /// copy that BuildSectionUI does not consume.
    /// </summary>
    private void InitGraphBorderPosition() {
        Vector2 v1 = new Vector2(0, 3.7f);
        m_vecPosition.Add(v1);
        Vector2 v2 = new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f), 2.5f);
        m_vecPosition.Add(v2);
        Vector2 v3 = new Vector2(UnityEngine.Random.Range(-0.7f, 0.7f), 1.2f);
        m_vecPosition.Add(v3);
        Vector2 v4 = new Vector2(UnityEngine.Random.Range(-1.2f, 1.2f), 0f);
        m_vecPosition.Add(v4);
        Vector2 v5 = new Vector2(-1f, UnityEngine.Random.Range(-2f, -1.5f));
        m_vecPosition.Add(v5);
        Vector2 v6 = new Vector2(1f, UnityEngine.Random.Range(-2f, -1.5f));
        m_vecPosition.Add(v6);
        for (int i = 0; i < m_vecPosition.Count; i++) {
            m_vecPositionCopy.Add(m_vecPosition[i]);
        }
    }

    /// <summary>
    /// Ends the round in one of two exclusive ways, since m_errorGraphCount only ever holds 100 or
    /// 1. If every shape is placed with no error, the outlines are hidden and the round finishes as
    /// a success. Any error finishes the round as a failure at once, even with shapes still
    /// waiting. Either way the player moves to (-8.44, -3.8).
    /// </summary>
    private void PassTrouble() {
        if (m_listRabbitForwad.Count == 0 && m_errorGraphCount == 100) {
            p_player.transform.position = new Vector2(-8.44f, -3.8f);
            for (int i = 0; i < m_listGraphBorder.Count; i++) {
                m_listGraphBorder[i].GetComponent<SpriteRenderer>().enabled = false;
            }
            m_currentTestIsCorrect = true;
            m_duringAnimation = true;
            Finish();
        }
        if (m_errorGraphCount == 1) {
            m_duringAnimation = true;
            p_player.transform.position = new Vector2(-8.44f, -3.8f);
            for (int i = 0; i < m_listGraphBorder.Count; i++) {
                // Raises every outline's order to 5, including filled ones that were set to 1.
                m_listGraphBorder[i].GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
            if (m_listRabbitForwad.Count > 0) {
                m_currentTestIsCorrect = false;
                // Places the beacon just left of the first waiting shape, at its x minus half the
                // collider width minus 0.5; for example, a shape at x 2 with width 1 gives 2 - 0.5
                // - 0.5 = 1.
                p_beaconMiddle.transform.position = new Vector2(m_listRabbitForwad[0].transform.position.x - m_listRabbitForwad[0].GetComponent<BoxCollider2D>().size.x / 2f - 0.5f, 0f);
                Finish();
            } else {
                // With no shape waiting, the beacon goes 1 to the left of the last dropped shape.
                p_beaconMiddle.transform.position = new Vector2(m_obj.transform.position.x - 1f, 0f);
                m_currentTestIsCorrect = false;
                Finish();
            }
        }
    }
}
