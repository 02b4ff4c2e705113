/*
 * Runs a drag-and-drop shape matching test: a few random shapes sit along the bottom of the
 * screen, and the player drags each onto its matching outline among six outlines scattered around
 * the centre. Start loads the prefabs, picks how many shapes each of the five tests uses, and
 * builds the first test. Mouse or tablet input drives a drag: "down" picks a shape up, Update
 * makes it follow the pointer, and "up" calls ComparePosition, which either snaps the shape onto a
 * free outline and runs Estection or sends it back. Estection decides whether the drop was right,
 * and PassTrouble ends the test when every shape is placed or on the first wrong drop. NewTest
 * then tears the scene down and rebuilds it, keeping the same shapes when the test is redone or
 * was failed.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;




public class PositionMatchShapeManager : SectionManager {
    /// <summary>
    /// Shapes that were not chosen for the current test; chosen ones are moved out into
    /// m_listRabbitForwad.
    /// </summary>
    public List<GameObject> m_listGraph = new List<GameObject>();
    /// <summary>
    /// Free outline slots; BuildSectionUI removes one slot as it places each outline, so it ends
    /// each build empty.
    /// </summary>
    private List<Vector2> m_vecPosition = new List<Vector2>();

    /// <summary>
    /// All six outlines. An outline whose sortingOrder is 1 has already been filled correctly;
    /// ComparePosition and Estection only treat outlines with a sortingOrder above 1 as free.
    /// </summary>
    private List<GameObject> m_listGraphBorder = new List<GameObject>();
    /// <summary>
    /// One entry per test, read by BuildSectionUI as one less than the number of shapes to deal for
    /// that test.
    /// </summary>
    private List<int> m_listInitGraph = new List<int>();


    private GameObject m_delta;
    private GameObject m_circle;
    private GameObject m_cube;
    private GameObject m_fivePointStar;
    private GameObject m_pentagon;
    private GameObject m_ellipse;
    private GameObject m_back;
    private GameObject m_tree;
    /// <summary>
    /// Shape currently being dragged, or the last one dragged.
    /// </summary>
    private GameObject m_obj;
    private GameObject m_bj;
    private bool m_enter = false;

    private GameObject m_deltaBorder;
    private GameObject m_circleBorder;
    private GameObject m_cubeBorder;
    private GameObject m_fivePointStarBorder;
    private GameObject m_pentagonBorder;
    private GameObject m_ellipseBorder;


    private int m_currentTest;
    private int m_maxTest = 5;

    private bool m_currentTestIsCorrect = false;
    private bool m_duringAnimation = false;

    private int m_currentLevel;

  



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

    private bool m_isDown;
    private bool m_isGraphPositionCorrect = false;

    /// <summary>
    /// Result of the last finished test; when false, NewTest keeps the same shapes so the test is
    /// replayed.
    /// </summary>
    private bool m_currerroy = true;

    /// <summary>
    /// Set by RedoCurrentTest so NewTest and BuildSectionUI reuse the current shapes instead of
    /// dealing new ones.
    /// </summary>
    private bool m_isShuaXin = false;
    private bool m_isSubmit;
    private bool m_isPass;

    private int m_graphCount = 6;
    /// <summary>
    /// 100 while no wrong drop has happened; 1 after a wrong drop, which blocks further input until
    /// NewTest resets it.
    /// </summary>
    private int m_errorGraphCount = 100;

    /// <summary>
    /// Position the dragged shape had when it was picked up, used to send it back when it lands on
    /// no free outline.
    /// </summary>
    private Vector2 m_vec2;

    /// <summary>
    /// Shapes still waiting to be placed; a shape leaves this list when it snaps onto an outline,
    /// and an empty list means every shape has been dropped.
    /// </summary>
    public List<GameObject> m_listRabbitForwad = new List<GameObject>();
    /// <summary>
    /// Every shape dealt for the current test.
    /// </summary>
    public List<GameObject> m_listrabbit = new List<GameObject>();
    private List<Vector2> m_vecPositionCopy = new List<Vector2>();
    private List<int> m_listGraphCountForward = new List<int>();
    /// <summary>
    /// Shapes dealt for the current test together with their start positions in m_pos, kept so a
    /// redo or failed test can put the same shapes back.
    /// </summary>
    private List<GameObject> m_listJ = new List<GameObject>();
    private List<Vector2> m_pos = new List<Vector2>();
    private List<int> m_listbb = new List<int>();

    private bool m_first = false;

    private int m_initGraphCount;

    private Vector2 m_vecPos;

    private int m_bb;

    /// <summary>
    /// LoadAssetBundle must run before BuildSectionUI because the build instantiates the prefabs it
    /// loads, and InitGameVariables must run first too because the build indexes m_listInitGraph by
    /// m_currentTest.
    /// </summary>
    void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// While a shape is held, moves it to the pointer projected 10 units in front of the camera,
    /// then clamps it to x in [-7.4, 7.4] and y in [-5, 4.5] so it cannot be dragged off the play
    /// area.
    /// </summary>
    void Update() {
        if (!p_blocked) {
            if (m_obj == null)
            {
                return;
            }
            if (m_isDown)
            {
                Vector3 v3 = Camera.main.WorldToScreenPoint(m_obj.transform.position);
                Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
                Vector3 v1 = Camera.main.ScreenToWorldPoint(v);
                m_obj.transform.position = v1;
                if (m_obj.transform.position.x > 7.4f) {
                    m_obj.transform.position = new Vector2(7.4f, m_obj.transform.position.y);
                }
                if (m_obj.transform.position.x < -7.4f) {
                    m_obj.transform.position = new Vector2(-7.4f, m_obj.transform.position.y);
                }
                if (m_obj.transform.position.y > 4.5f) {
                    m_obj.transform.position = new Vector2(m_obj.transform.position.x,4.5f);
                }
                if (m_obj.transform.position.y < -5) {
                    m_obj.transform.position = new Vector2(m_obj.transform.position.x, -5);
                }
            }
        }
    }

    /// <summary>
    /// Snaps the dropped shape onto a free outline whose centre lies within 0.5 units on both axes;
    /// for example a drop at (1.3, 0.2) fits an outline at (1.0, 0.0). Any free outline counts,
    /// whatever its kind, so a wrong drop still snaps and Estection decides correctness. With no
    /// free outline in range, the shape goes back to its pick-up point and its collider, disabled
    /// on release, is turned back on.
    /// </summary>
    private void ComparePosition() {
        for (int i = 0; i < m_listGraphBorder.Count; i++)
        {
            if (m_obj.transform.position.x < m_listGraphBorder[i].transform.position.x + 0.5f)
            {
                if (m_obj.transform.position.x > m_listGraphBorder[i].transform.position.x - 0.5f) {
                    if (m_obj.transform.position.y < m_listGraphBorder[i].transform.position.y + 0.5f) {
                        if (m_obj.transform.position.y > m_listGraphBorder[i].transform.position.y - 0.5f ) {

                            if (m_listGraphBorder[i].GetComponent<SpriteRenderer>().sortingOrder > 1)
                            {
                                m_isPass = true;
                                m_obj.transform.position = m_listGraphBorder[i].transform.position;
                                m_listRabbitForwad.Remove(m_obj);

                                Estection();
                            }
                        }
                    }
                }
            }
        }
        if (!m_isPass) {
            m_obj.transform.position = m_vec2;
            m_obj.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Loads the scenery prefabs, the six shapes and their six outlines by asset name; each shape's
    /// outline name differs from the shape's name by one extra character.
    /// </summary>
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
    /// Fills m_listInitGraph with one value per test. Integer Random.Range leaves out its upper
    /// bound, so level 0 always stores 1, level 1 stores 2 or 3, and level 2 stores 4 or 5.
    /// BuildSectionUI deals one shape more than the stored value, so the levels give 2, 3–4 and 5–6
    /// shapes.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
		p_beaconMiddle.GetComponent<BoxCollider2D> ().size =  new Vector2(0.1f, 1f);
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0) {
                m_initGraphCount = 2;
                
                int j = Random.Range(1, 2);
                m_listInitGraph.Add(j);
            }
            if (m_currentLevel == 1)
            {
                m_initGraphCount = 4;
                
                int j = Random.Range(2, 4);
                m_listInitGraph.Add(j);
            }
            if (m_currentLevel == 2)
            {
                m_initGraphCount = 6;
                
                int j = Random.Range(4, 6);
                m_listInitGraph.Add(j);
            }
        }

        // Runs one step past the number of tests, so with five tests six values are stored; the
        // bound 6-k drops to 1 on the last step, where Random.Range(0, 1) gives 0.
        for (int k = 0; k <= m_listInitGraph.Count; k++) {
            int bb = Random.Range(0, 6-k);
            m_listbb.Add(bb);
        }

    }
        
    /// <summary>
    /// Builds one test: scenery, six outlines on shuffled slots, and the shapes to drag. New shapes
    /// are dealt only when the test is not a redo and the last test was passed; otherwise
    /// m_listRabbitForwad is empty after NewTest and the shapes saved in m_listJ are put back at
    /// their saved m_pos positions.
    /// </summary>
    protected override void BuildSectionUI()
    {

        // Parks the player far off screen until PassTrouble moves it back into view at the end of
        // the test.
        p_player.transform.position = new Vector2(100f, 100f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        m_back = Instantiate(m_backPrefab,new Vector2(0f,0f),Quaternion.Euler(0f,0f,0f));
        // Only the sprite is used from the instantiated back object; it replaces the sprite on the
        // scene's "Background" object.
        GameObject.Find("Background").GetComponent<SpriteRenderer> ().sprite = m_back.GetComponent<SpriteRenderer> ().sprite;
        m_tree = Instantiate(m_treePrefab, new Vector2(0f, -0.2f), Quaternion.Euler(0f, 0f, 0f));
        m_bj = Instantiate(m_bjPrefabs, new Vector2(0f, 5.68f), Quaternion.Euler(0f, 0f, 0f));



        // Outlines and shapes are created at (100, 100), off screen, and moved into place further
        // down.
        m_deltaBorder  = Instantiate(m_deltaBorderPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_deltaBorder);
        m_circleBorder = Instantiate(m_circleBorderPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_circleBorder);
        m_cubeBorder = Instantiate(m_cubeBorderPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_cubeBorder);
        m_pentagonBorder = Instantiate(m_pentagonBorderPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_pentagonBorder);
        m_fivePointStarBorder = Instantiate(m_fivePointStarBorderPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_fivePointStarBorder);
        m_ellipseBorder = Instantiate(m_ellipseBorderPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        m_listGraphBorder.Add(m_ellipseBorder);

        for (int i = 0; i < m_listGraphBorder.Count; i++)
        {
            m_listGraphBorder[i].transform.localScale = new Vector2(1.2f, 1.2f);
        }
         
        InitGraphBorderPosition();

        // Draws slots without replacement: each Random.Range bound matches the slots left, from 6
        // down to 1, and the used slot is removed, so the six outlines always land on six
        // different slots.
        int index = Random.Range(0, 6);
        m_deltaBorder.transform.position = m_vecPosition[index];
        m_vecPosition.RemoveAt(index);
        int index1 = Random.Range(0, 5);
        m_circleBorder.transform.position = m_vecPosition[index1];
        m_vecPosition.RemoveAt(index1);
        int index2 = Random.Range(0, 4);
        m_cubeBorder.transform.position = m_vecPosition[index2];
        m_vecPosition.RemoveAt(index2);
        int index3 = Random.Range(0, 3);
        m_pentagonBorder.transform.position = m_vecPosition[index3];
        m_vecPosition.RemoveAt(index3);
        int index4 = Random.Range(0, 2);
        m_fivePointStarBorder.transform.position = m_vecPosition[index4];
        m_vecPosition.RemoveAt(index4);
        int index5 = Random.Range(0,1);
        m_ellipseBorder.transform.position = m_vecPosition[index5];
        m_vecPosition.RemoveAt(index5);

        if (!m_isShuaXin && m_currerroy)
        {
            m_delta = Instantiate(m_deltaPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
            m_listGraph.Add(m_delta);
            m_circle = Instantiate(m_circlePrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
            m_circle.transform.localScale = new Vector2(1.2f,1.2f);
            m_listGraph.Add(m_circle);
            m_cube = Instantiate(m_cubePrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
            m_cube.transform.localScale = new Vector2(1.5f, 1.5f);
            m_listGraph.Add(m_cube);
            m_pentagon = Instantiate(m_pentagonPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
            m_listGraph.Add(m_pentagon);
            m_fivePointStar = Instantiate(m_fivePointStarPrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
            m_listGraph.Add(m_fivePointStar);
            m_ellipse = Instantiate(m_ellipsePrefab, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
            m_listGraph.Add(m_ellipse);

            // Deals m_listInitGraph[m_currentTest] + 1 shapes. The random upper bound shrinks both
            // because k grows and because each pick is removed from m_listGraph, so later picks
            // come from the front of the list, and a negative result is clamped to 0. The inner
            // loop always runs exactly once.
            for (int k = 0; k <= m_listInitGraph[m_currentTest]; k++)
            {
                int initGraph = Random.Range(0, m_listGraph.Count-k);
                
                if (initGraph < 0) {
                    initGraph = 0;
                }
                for (int l = initGraph; l < initGraph + 1; l++) {
                    m_listRabbitForwad.Add(m_listGraph[l]);
                    m_listJ.Add(m_listGraph[l]);
                    m_listGraph.RemoveAt(l);
                }

            }


            for (int m = 0; m < m_listRabbitForwad.Count; m++)
            {
                m_listrabbit.Add(m_listRabbitForwad[m].gameObject);
            
                // Spaces the shapes along y = -4.5 with a small random jitter; at level 0, shape 0
                // lands at x between -2 and -1 and shape 1 at x between 1 and 2. Each start
                // position is saved in m_pos for replays.
                switch (m_currentLevel)
                {
                case 0:
                    m_listRabbitForwad[m].transform.position = new Vector2(-2 + 3 * m + Random.Range(0f, 1f), -4.5f);
                    m_pos.Add(m_listRabbitForwad[m].transform.position);
                    break;
                case 1:
                    m_listRabbitForwad[m].transform.position = new Vector2(-4.5f + 2.5f * m + Random.Range(0f, 1f), -4.5f);
                    m_pos.Add(m_listRabbitForwad[m].transform.position);
                    break;
                case 2:
                    m_listRabbitForwad[m].transform.position = new Vector2(-5.5f + 2 * m + Random.Range(0f, 0.5f), -4.5f);
                    m_pos.Add(m_listRabbitForwad[m].transform.position);
                    break;
                default:
                    break;
                }
                
            }
            
        }
        // Replay path: restores the saved shapes, turns their colliders back on and returns each
        // to its original start position.
        if (m_listRabbitForwad.Count < 1) {
            
            for (int k = 0; k < m_listJ.Count; k++) {
                m_listRabbitForwad.Add(m_listJ[k]);
                m_listRabbitForwad[k].GetComponent<BoxCollider2D>().enabled = true;
                m_listRabbitForwad[k].transform.position = m_pos[k];
            }
        }
        if (m_isShuaXin) {
            for (int n = 0; n < m_listRabbitForwad.Count; n++) {
                m_listrabbit.Add(m_listRabbitForwad[n].gameObject);
            }
        }
        m_isShuaXin = false;
    }

    /// <summary>
    /// The new object reaches the caller only through the list, since obj is a by-value parameter.
    /// </summary>
    private void InitPermanentGraph(GameObject obj, GameObject objPrefabs, string name, List<GameObject> m_list){
        obj = Instantiate(objPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        obj.name = name;
        m_list.Add(obj);
    }

    /// <summary>
    /// Flags a redo so NewTest keeps the current shapes, clears the result, and rebuilds the test.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_isShuaXin = true;
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Tablet input path with the same drag logic as the desktop branch of MouseActions. Only
    /// objects whose name has a digit from 1 to 6 at index 4 are handled as shapes, and no shape
    /// can be picked up once every shape has been placed.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString) {
        string name = sender.name.Substring(4, 1);
        if (name == "1" || name == "2" || name == "3" || name == "4" || name == "5"|| name == "6")
        {
            if (m_listRabbitForwad.Count == 0) {
                return;
            }

            if (eventString == "enter") {
                  
            }

            if (eventString == "down") {
                // The pick-up position is saved so ComparePosition can send the shape back, and
                // sortingOrder 10 draws the dragged shape above everything else.
                m_vecPos = sender.transform.position;   
                m_vec2 = m_vecPos;  
                m_isPass = false;       
                m_isDown = true;
                m_obj = sender;  
                m_obj.GetComponent<SpriteRenderer>().sortingOrder = 10;

            }
            if (eventString == "up") {
                m_isDown = false;
                // The collider is turned off on release so a placed shape cannot be grabbed again;
                // ComparePosition turns it back on if the drop is rejected.
                m_obj.GetComponent<BoxCollider2D>().enabled = false;
                m_obj.GetComponent<SpriteRenderer>().sortingOrder = 4;
                
                ComparePosition();

            } 
        }
        StartAnimation ();
    }
    /// <summary>
    /// Judges a drop that has already been snapped onto an outline. The shape matches an outline
    /// when the character at index 4 of the shape's name equals the one at index 5 of the outline's
    /// name. If the matching outline is at the shape's position, the drop is right and that outline
    /// is marked filled with sortingOrder 1; if not, an error is recorded.
    /// </summary>
    private void Estection() {
        

        Vector2 vec = m_obj.transform.position;

        for (int i = 0; i < m_listGraphBorder.Count; i++) {
            if (m_obj.name.Substring(4, 1) == m_listGraphBorder[i].name.Substring(5, 1)) {
                
                if (m_obj.transform.position == m_listGraphBorder[i].transform.position) {
                    m_isGraphPositionCorrect = true;
                    m_listGraphBorder[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
                } else {
                    m_errorGraphCount = 1;
                    if (m_listRabbitForwad.Count == 0) {
                        m_obj.transform.position = m_vecPos;
                    }

                }
            }
        }
        // Once every shape has been dropped, any still-free outline within 0.2 units of the last
        // drop point is tinted red to show the wrong placement.
        if (m_listRabbitForwad.Count == 0)
        {
            for (int i = 0; i < m_listGraphBorder.Count; i++)
            {
                if (m_listGraphBorder[i].transform.position.x < vec.x + 0.2f) {
                    if (m_listGraphBorder[i].transform.position.x > vec.x - 0.2f) {
                        if (m_listGraphBorder[i].transform.position.y < vec.y + 0.2f) {
                            if (m_listGraphBorder[i].transform.position.y > vec.y - 0.2f) {

                                if (m_listGraphBorder[i].GetComponent<SpriteRenderer>().sortingOrder > 1)
                                {
                                    m_listGraphBorder[i].GetComponent<SpriteRenderer>().color = new Color32(248,36,36,255);

                                }
                            }
                        }
                    }
                }
            }
        }
        PassTrouble();

    }
    /// <summary>
    /// Input is ignored during the end-of-test animation and after a wrong drop, but the redo
    /// button is checked before the wrong-drop block, so a redo still works after a mistake. Clicks
    /// on status bar children are not treated as shape drags.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {

        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        if (sender == p_redo  && eventString == "down") {
            RedoCurrentTest();
            if (ResourceManager.Instance.isTablet)
            {
                ChangeiOSConfirmButton(false);
            }
        }

        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (m_errorGraphCount == 1)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else {
            string name = sender.name.Substring(4, 1);
            if (name == "1" || name == "2" || name == "3" || name == "4" || name == "5" || name == "6")
            {
                if (m_listRabbitForwad.Count == 0)
                {
                    return;
                }

                if (eventString == "enter") {

                }

                if (eventString == "down")
                {
                    m_vecPos = sender.transform.position;
                    m_vec2 = m_vecPos;
                    m_isPass = false;
                    m_isDown = true;
                    m_obj = sender;
                    m_obj.GetComponent<SpriteRenderer>().sortingOrder = 10;

                }
                if (eventString == "up")
                {
                    m_isDown = false;
                    m_obj.GetComponent<BoxCollider2D>().enabled = false;
                    m_obj.GetComponent<SpriteRenderer>().sortingOrder = 4;

                    ComparePosition();

                }
            }
            StartAnimation ();
        }
    }

    /// <summary>
    /// Tears down the current test and builds the next one. Scenery and outlines are always
    /// destroyed. Shapes and the saved replay lists are destroyed only when the test is not a redo
    /// and the last test was passed, so a redo or a failed test rebuilds with the same shapes. All
    /// drag and result flags are reset before BuildSectionUI runs.
    /// </summary>
    protected override void NewTest() {
        p_player.transform.SetParent(null);
        


        Destroy (m_back);
        Destroy (m_tree);
        Destroy (m_bj);

        Destroy(m_deltaBorder);
        Destroy(m_circleBorder);
        Destroy(m_cubeBorder);
        Destroy(m_fivePointStarBorder);
        Destroy(m_pentagonBorder);
        Destroy(m_ellipseBorder);

        
        m_listRabbitForwad.Clear();
        m_listrabbit.Clear();

        m_enter = false;
        if (!m_isShuaXin && m_currerroy)
        {
            Destroy(m_obj);
            Destroy(m_delta);
            Destroy(m_circle);
            Destroy(m_cube);
            Destroy(m_fivePointStar);
            Destroy(m_pentagon);
            Destroy(m_ellipse);
            m_isSubmit = false;
            m_pos.Clear();
            m_listJ.Clear();
            
            DesstroyList(m_listRabbitForwad);
            DesstroyList(m_listrabbit);
            DesstroyList(m_listGraph);
            m_first = false;
            
            
        }
        DesstroyList(m_listrabbit);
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
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Empties a list of positions; Clear at the end leaves it empty whatever the loop removed.
    /// </summary>
    private void DesstroyListVec(List<Vector2> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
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
    /// Ends the current test and blocks input. A pass moves on to the next test and reports
    /// progress as tests passed over m_maxTest, for example 2 / 5 = 0.4. A fail leaves
    /// m_currentTest unchanged, so the same test is shown again.
    /// </summary>
    private void Finish()
    {
        m_duringAnimation = true;

        if (m_currentTestIsCorrect)
        {
            m_currerroy = true;
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            m_currerroy = false;
            UpdatePlayerOnFailure();

            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Builds six slots: three stacked near x = 0 at y 3.7, 2.5 and 1.2, one at y = 0 with up to
    /// ±1.2 of x jitter, and two at x = -1 and x = 1 with y between -2 and -1.5. Horizontal jitter
    /// grows further down the stack.
    /// </summary>
    private void InitGraphBorderPosition() {
        Vector2 vec = new Vector2(0f, 3.7f);
        m_vecPosition.Add(vec);
        Vector2 vec1 = new Vector2(Random.Range(-0.5f,0.5f), 2.5f);
        m_vecPosition.Add(vec1);
        Vector2 vec2 = new Vector2(Random.Range(-0.7f,0.7f), 1.2f);
        m_vecPosition.Add(vec2);
        Vector2 vec3 = new Vector2(Random.Range(-1.2f,1.2f), 0f);
        m_vecPosition.Add(vec3);
        Vector2 vec4 = new Vector2(-1f, Random.Range(-2f,-1.5f));
        m_vecPosition.Add(vec4);
        Vector2 vec5 = new Vector2(1f, Random.Range(-2f,-1.5f));
        m_vecPosition.Add(vec5);

        for (int i = 0; i < m_vecPosition.Count; i++)
        {
            m_vecPositionCopy.Add(m_vecPosition[i]);
        }

    
    }
    /// <summary>
    /// Ends the test once all shapes are placed with no errors, or straight away on the first wrong
    /// drop. On success the outlines are hidden. On failure the outlines go to sortingOrder 5 and
    /// the middle beacon is moved half a collider width plus 0.5 left of the first shape still
    /// waiting. If every shape is placed, it is moved one unit left of the last dropped shape
    /// instead.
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
                m_listGraphBorder[i].GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
            if (m_listRabbitForwad.Count > 0)
            {
                p_beaconMiddle.transform.position = new Vector2(m_listRabbitForwad[0].transform.position.x - m_listRabbitForwad[0].GetComponent<BoxCollider2D>().size.x/2-0.5f,0f);
                m_currentTestIsCorrect = false;
                Finish();
            }
            else {
                p_beaconMiddle.transform.position = new Vector2(m_obj.transform.position.x - 1, 0f);
                m_currentTestIsCorrect = false;
                Finish();
            }

        }
    }
}
