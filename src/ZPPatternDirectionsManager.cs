/*
 * Runs a pattern-continuation exercise: each test draws a numeric code whose digits name direction
 * tiles, lays those tiles out again and again as a chained trail inside a white frame, and checks
 * the player's answer against that trail. Start loads prefabs, picks seven codes of rising length
 * and builds the first scene; NewTest destroys everything under m_parent and rebuilds for
 * m_currentTest. At level 0 the player fills hidden trail tiles one by one from a four-button bar,
 * each tap going through MouseDown1 and judge1. At higher levels the player picks one of four
 * candidate trails; MouseDown slides it into place and judge compares it with a row of eight
 * answer tiles. Both paths end in ToFinish or Finish, and m_duringAnimation blocks input from a
 * commit until play may continue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Relies on SectionManager members such as p_assetBundle, p_player, p_redo, p_statusBar and
/// p_iOSConfirmButton, and on the status-bar and test-finished callbacks it provides.
/// </summary>
public class ZPPatternDirectionsManager : SectionManager {
    GameObject m_parent;

    /// <summary>
    /// Choice currently highlighted on tablets. It is set on enter or down and committed on up or
    /// by the confirm button; it is null when nothing is selected.
    /// </summary>
    GameObject m_clickObj;
    GameObject m_bubble;
    /// <summary>
    /// Marker of the trail choice highlighted at level 1 and above; MouseActions keeps only one
    /// marker visible at a time.
    /// </summary>
    GameObject m_movePlaye;
    GameObject m_clickRect;//上面点击的行动轨迹-根节点

    GameObject m_whiteRect;//白色底框
    GameObject m_whiteRect1;
    GameObject m_whiteRect2;
    GameObject m_whiteRect3;
    GameObject m_whiteRect4;

    GameObject m_p;
    GameObject m_whiteInputRect;
    /// <summary>
    /// Number of tests per session; it sizes m_lvIndex and m_lvIndexs and is the denominator of the
    /// progress percentage.
    /// </summary>
    int m_maxTest = 7;

    /// <summary>
    /// Index of the test being shown; it advances only in ToFinish, so a failed test leaves it
    /// unchanged.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Stays true until judge finds a mismatch or RedoCurrentTest clears it; SetScene1 also reads
    /// it to decide whether to draw a new m_rectIndex.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when an answer is committed; while it is true MouseActions ignores all input.
    /// ContinueClick and NewTest clear it.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Catalogue of 32 pattern codes filled in InitGameVariables; each decimal digit of a code
    /// names one child of the direction prefab.
    /// </summary>
    List<int> Lv = new List<int>();
    int m_currentLevel;

    /// <summary>
    /// Digits of the current test's code in order, e.g. 1113 gives 1,1,1,3. MouseDown refills it
    /// with the chosen trail's digits.
    /// </summary>
    List<int> m_rectNane = new List<int>();
    /// <summary>
    /// Digits of the four candidate codes shown at level 1 and above, one list per white frame.
    /// </summary>
    List<int> m_rectNane1 = new List<int>();
    List<int> m_rectNane2 = new List<int>();
    List<int> m_rectNane3 = new List<int>();
    List<int> m_rectNane4 = new List<int>();

    /// <summary>
    /// At level 0, how many leading trail tiles are shown before the blanks the player must fill.
    /// </summary>
    int m_rectIndex;

    List<GameObject> m_clickRectArray = new List<GameObject>();//当前选中的轨迹
    List<GameObject> m_hideRectArray = new List<GameObject>();//需要隐藏的轨迹
    /// <summary>
    /// Per-frame trails for the four candidates; MouseDown points m_hideRectArray at the chosen
    /// one, so both names then refer to one list.
    /// </summary>
    List<GameObject> m_hideRectArray1 = new List<GameObject>();//需要隐藏的轨迹
    List<GameObject> m_hideRectArray2 = new List<GameObject>();//需要隐藏的轨迹
    List<GameObject> m_hideRectArray3 = new List<GameObject>();//需要隐藏的轨迹
    List<GameObject> m_hideRectArray4 = new List<GameObject>();//需要隐藏的轨迹

    List<GameObject> m_inputRect = new List<GameObject>();//所有下排的轨迹
    int[] m_lvIndex;//所选的关卡选择index
    int[][] m_lvIndexs;//关卡2的关卡转移index
    int m_clickNum = 3;//当前还可点击的轨迹数量
    /// <summary>
    /// Position of the tapped button; judge1 flies a wrong tile back here.
    /// </summary>
    Vector3 m_clickPos = Vector3.zero;

    private GameObject m_directionPrefab;
    private GameObject m_whiteRectPrefab;
    private GameObject m_whiteInputPrefab;
    private GameObject m_ButtonPrefab;

    private GameObject m_BKPrefab;
    private GameObject m_BK1Prefab;

    /// <summary>
    /// The four button children of the level 0 bar, filled in SetScene1.
    /// </summary>
    private GameObject[] m_buttonBubble = new GameObject[4];

    // Use this for initialization
    void Start () {
        // Order matters: prefabs must be loaded before InitGameVariables uses the background
        // prefabs, and codes must be picked before BuildSectionUI reads m_lvIndex[m_currentTest].
        BuildCommonUI();

        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update () {
    }

    /// <summary>
    /// Every later Instantiate depends on these names resolving in p_assetBundle; a missing asset
    /// leaves its field null and fails at first use.
    /// </summary>
    protected override void LoadAssetBundle ()
    {
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BJ");
        m_BK1Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_BJ1");
        m_ButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Button");
        m_directionPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Direction");
        m_whiteRectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_WhiteRect");
        m_whiteInputPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_DownWhiteRect");
    }

    protected override void InitGameVariables ()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTestIsCorrect = true;
        m_duringAnimation = false;

        // Codes come in blocks of four that share a length: indices 0-7 hold two-digit codes, 8-15
        // three-digit codes and 16-31 four-digit codes. The block layout matters because
        // m_lvIndexs takes a whole block.
        Lv.Add (12);
        Lv.Add (13);
        Lv.Add (42);
        Lv.Add (43);
        Lv.Add (34);
        Lv.Add (24);
        Lv.Add (21);
        Lv.Add (31);

        Lv.Add (221);
        Lv.Add (224);
        Lv.Add (331);
        Lv.Add (334);
        Lv.Add (113);
        Lv.Add (112);
        Lv.Add (443);
        Lv.Add (442);

        Lv.Add (1113);
        Lv.Add (1112);
        Lv.Add (4442);
        Lv.Add (4443);
        Lv.Add (1333);
        Lv.Add (1222);
        Lv.Add (4333);
        Lv.Add (4222);

        Lv.Add (2221);
        Lv.Add (2224);
        Lv.Add (3331);
        Lv.Add (3334);
        Lv.Add (2111);
        Lv.Add (2444);
        Lv.Add (3111);
        Lv.Add (3444);


        // Tests 0-1 draw from the two-digit codes, tests 2-3 from the three-digit ones and tests
        // 4-6 from the four-digit ones, so difficulty rises. Random.Range with ints excludes its
        // upper bound.
        m_lvIndex = new int[m_maxTest];
        m_lvIndexs = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++) {          
            int rand = 0;
            if (i < 2) {
                rand = Random.Range (0, 8);
            } else if (i < 4) {
                rand = Random.Range (8, 16);
            } else {
                rand = Random.Range (16, Lv.Count);
            }
            m_lvIndex [i] = Lv[rand];
            // At level 1 and above the row holds the whole block of four that contains the chosen
            // code. For example, rand 10 gives 10/4*4 = 8, so the row is Lv[8..11] = 221, 224,
            // 331, 334, and the test code is always one of them.
            if (m_currentLevel > 0) {
                m_lvIndexs [i] = new int[4];
                for (int j = 0; j < 4; j++) {               
                    m_lvIndexs [i] [j] = Lv[rand / 4 * 4 + j];
                }
            }
            // A code already used by an earlier test is rejected by decrementing i, so the slot is
            // drawn again and m_lvIndexs[i] is overwritten. Each range holds at least as many
            // codes as the tests drawn from it, so the retries end.
            bool ifRepeat = false;
            for (int j = 0; j < i; j++) {
                if (m_lvIndex [j] == m_lvIndex [i]) {
                    ifRepeat = true;
                }
            }
            if (ifRepeat) {
                i--;
            }
        }

        // The background sprite is swapped for the prefab's, and the overlay is placed at sorting
        // order 99 so it draws above the scene.
        GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;

        GameObject BK1 = Instantiate (m_BK1Prefab);
        BK1.transform.position = new Vector3 (0, 5.6f, 0);
        BK1.GetComponent<SpriteRenderer>().sortingOrder = 99;

    }

    /// <summary>
    /// Everything built here is parented to m_parent, so NewTest can remove a test with one
    /// Destroy. Level 0 goes to SetScene1; higher levels build four candidate trails and a row of
    /// eight answer tiles.
    /// </summary>
    protected override void BuildSectionUI ()
    {
        m_parent = new GameObject ("Parent");//父对象

        m_clickRect = new GameObject ("ClickRect");
        m_clickRect.transform.SetParent (m_parent.transform);
        if (m_currentLevel > 0) {//level 2＋

            // Four frames from the same prefab, all at the origin; a choice is made by clicking
            // each frame's child "1".
            m_whiteRect1 = Instantiate (m_whiteRectPrefab);
            m_whiteRect1.transform.SetParent (m_parent.transform);
            m_whiteRect1.transform.position = Vector3.zero;
            m_whiteRect2 = Instantiate (m_whiteRectPrefab);
            m_whiteRect2.transform.SetParent (m_parent.transform);
            m_whiteRect2.transform.position = Vector3.zero;
            m_whiteRect3 = Instantiate (m_whiteRectPrefab);
            m_whiteRect3.transform.SetParent (m_parent.transform);
            m_whiteRect3.transform.position = Vector3.zero;
            m_whiteRect4 = Instantiate (m_whiteRectPrefab);
            m_whiteRect4.transform.SetParent (m_parent.transform);
            m_whiteRect4.transform.position = Vector3.zero;
            // Digits are split off from the most significant end, and the comparisons with 1000,
            // 100 and 10 set the length. For example, 221 skips the first branch and yields 2,2,1.
            // The same split repeats for the four candidates.
            int rectName = m_lvIndex [m_currentTest];
            if (rectName > 1000) {
                m_rectNane.Add (rectName / 1000);
            }
            if (rectName > 100) {
                m_rectNane.Add (rectName % 1000 / 100);
            }

            if (rectName > 10) {
                m_rectNane.Add (rectName % 100 / 10);
            }
            m_rectNane.Add (rectName % 10);

            rectName = m_lvIndexs [m_currentTest] [0];
            if (rectName > 1000) {
                m_rectNane1.Add (rectName / 1000);
            }
            if (rectName > 100) {
                m_rectNane1.Add (rectName % 1000 / 100);
            }

            if (rectName > 10) {
                m_rectNane1.Add (rectName % 100 / 10);
            }
            m_rectNane1.Add (rectName % 10);

            rectName = m_lvIndexs [m_currentTest] [1];
            if (rectName > 1000) {
                m_rectNane2.Add (rectName / 1000);
            }
            if (rectName > 100) {
                m_rectNane2.Add (rectName % 1000 / 100);
            }

            if (rectName > 10) {
                m_rectNane2.Add (rectName % 100 / 10);
            }
            m_rectNane2.Add (rectName % 10);

            rectName = m_lvIndexs [m_currentTest] [2];
            if (rectName > 1000) {
                m_rectNane3.Add (rectName / 1000);
            }
            if (rectName > 100) {
                m_rectNane3.Add (rectName % 1000 / 100);
            }

            if (rectName > 10) {
                m_rectNane3.Add (rectName % 100 / 10);
            }
            m_rectNane3.Add (rectName % 10);

            rectName = m_lvIndexs [m_currentTest] [3];
            if (rectName > 1000) {
                m_rectNane4.Add (rectName / 1000);
            }
            if (rectName > 100) {
                m_rectNane4.Add (rectName % 1000 / 100);
            }

            if (rectName > 10) {
                m_rectNane4.Add (rectName % 100 / 10);
            }
            m_rectNane4.Add (rectName % 10);
            int rectFirst = 0;
            for (int i = 0; i < m_rectNane.Count; i++) {
                if (i == 0) {
                    rectFirst = m_rectNane [i];
                }
                if (rectFirst != m_rectNane [i] && rectFirst < 10) {
                    rectFirst = rectFirst * 10 + m_rectNane [i];
                }
            }
            m_rectIndex = m_rectNane.Count == 3 ? 3 : 4;
            // Each pass appends one full copy of every candidate pattern and stops once the first
            // list holds at least 30 tiles: 30 for two- or three-digit codes, 32 for four-digit
            // ones. Codes in a block share a length, so the four lists grow alike.
            while (m_hideRectArray1.Count < 30) {//循环添加隐藏轨迹
                for (int i = 0; i < m_rectNane1.Count; i++) {
                    m_hideRectArray1.Add (GameObject.Instantiate (m_directionPrefab.transform.Find (m_rectNane1 [i].ToString ()).gameObject));


                    // Tiles sit under the frame's "Rect" child and stay hidden until ToFinish;
                    // their names carry the digit that judge compares.
                    m_hideRectArray1 [m_hideRectArray1.Count - 1].transform.parent = m_whiteRect1.transform.Find ("Rect");
                    m_hideRectArray1 [m_hideRectArray1.Count - 1].name = m_rectNane1 [i].ToString ();
                    m_hideRectArray1 [m_hideRectArray1.Count - 1].SetActive (false);


                    // The first tile sits at the Rect origin. Each later tile is placed so its
                    // Dot1 point lands on the previous tile's Dot2, using the new tile's local
                    // Dot1 offset, which chains the tiles into one continuous path.
                    if (m_hideRectArray1.Count == 1) {
                        m_hideRectArray1 [m_hideRectArray1.Count - 1].transform.localPosition = Vector3.zero;
                    } else {
                        m_hideRectArray1 [m_hideRectArray1.Count - 1].transform.position = new Vector3 (m_hideRectArray1 [m_hideRectArray1.Count - 2].transform.Find ("Dot2").position.x - m_hideRectArray1 [m_hideRectArray1.Count - 1].transform.Find ("Dot1").localPosition.x,
                            m_hideRectArray1 [m_hideRectArray1.Count - 2].transform.Find ("Dot2").position.y - m_hideRectArray1 [m_hideRectArray1.Count - 1].transform.Find ("Dot1").localPosition.y, 0);      
                    }
                }

                for (int i = 0; i < m_rectNane2.Count; i++) {
                    m_hideRectArray2.Add (GameObject.Instantiate (m_directionPrefab.transform.Find (m_rectNane2 [i].ToString ()).gameObject));

                    m_hideRectArray2 [m_hideRectArray2.Count - 1].transform.parent = m_whiteRect2.transform.Find ("Rect");
                    m_hideRectArray2 [m_hideRectArray2.Count - 1].name = m_rectNane2 [i].ToString ();
                    m_hideRectArray2 [m_hideRectArray2.Count - 1].SetActive (false);

                    if (m_hideRectArray2.Count == 1) {
                        m_hideRectArray2 [m_hideRectArray2.Count - 1].transform.localPosition = Vector3.zero;
                    } else {
                        m_hideRectArray2 [m_hideRectArray2.Count - 1].transform.position = new Vector3 (m_hideRectArray2 [m_hideRectArray2.Count - 2].transform.Find ("Dot2").position.x - m_hideRectArray2 [m_hideRectArray2.Count - 1].transform.Find ("Dot1").localPosition.x,
                            m_hideRectArray2 [m_hideRectArray2.Count - 2].transform.Find ("Dot2").position.y - m_hideRectArray2 [m_hideRectArray2.Count - 1].transform.Find ("Dot1").localPosition.y, 0);      
                    }
                }

                for (int i = 0; i < m_rectNane3.Count; i++) {
                    m_hideRectArray3.Add (GameObject.Instantiate (m_directionPrefab.transform.Find (m_rectNane3 [i].ToString ()).gameObject));

                    m_hideRectArray3 [m_hideRectArray3.Count - 1].transform.parent = m_whiteRect3.transform.Find ("Rect");
                    m_hideRectArray3 [m_hideRectArray3.Count - 1].name = m_rectNane3 [i].ToString ();
                    m_hideRectArray3 [m_hideRectArray3.Count - 1].SetActive (false);

                    if (m_hideRectArray3.Count == 1) {
                        m_hideRectArray3 [m_hideRectArray3.Count - 1].transform.localPosition = Vector3.zero;
                    } else {
                        m_hideRectArray3 [m_hideRectArray3.Count - 1].transform.position = new Vector3 (m_hideRectArray3 [m_hideRectArray3.Count - 2].transform.Find ("Dot2").position.x - m_hideRectArray3 [m_hideRectArray3.Count - 1].transform.Find ("Dot1").localPosition.x,
                            m_hideRectArray3 [m_hideRectArray3.Count - 2].transform.Find ("Dot2").position.y - m_hideRectArray3 [m_hideRectArray3.Count - 1].transform.Find ("Dot1").localPosition.y, 0);      
                    }
                }

                for (int i = 0; i < m_rectNane4.Count; i++) {
                    m_hideRectArray4.Add (GameObject.Instantiate (m_directionPrefab.transform.Find (m_rectNane4 [i].ToString ()).gameObject));

                    m_hideRectArray4 [m_hideRectArray4.Count - 1].transform.parent = m_whiteRect4.transform.Find ("Rect");
                    m_hideRectArray4 [m_hideRectArray4.Count - 1].name = m_rectNane4 [i].ToString ();
                    m_hideRectArray4 [m_hideRectArray4.Count - 1].SetActive (false);

                    if (m_hideRectArray4.Count == 1) {
                        m_hideRectArray4 [m_hideRectArray4.Count - 1].transform.localPosition = Vector3.zero;
                    } else {
                        m_hideRectArray4 [m_hideRectArray4.Count - 1].transform.position = new Vector3 (m_hideRectArray4 [m_hideRectArray4.Count - 2].transform.Find ("Dot2").position.x - m_hideRectArray4 [m_hideRectArray4.Count - 1].transform.Find ("Dot1").localPosition.x,
                            m_hideRectArray4 [m_hideRectArray4.Count - 2].transform.Find ("Dot2").position.y - m_hideRectArray4 [m_hideRectArray4.Count - 1].transform.Find ("Dot1").localPosition.y, 0);      
                    }
                }              
            }
            // Points the frame's start piece at the first tile of the last repetition. The
            // direction from child "1" to that tile goes through Atan2 into a z rotation; for
            // example, a vector of (1,1) gives 45 degrees.
            Vector3 vectorDirction2 = m_hideRectArray1 [m_hideRectArray1.Count - m_rectNane1.Count].transform.position - m_whiteRect1.transform.Find ("1").position;
            vectorDirction2.Normalize ();
            float angle2 = Mathf.Atan2 (vectorDirction2.y, vectorDirction2.x) * Mathf.Rad2Deg;
            m_whiteRect1.transform.Find ("1").rotation = Quaternion.Euler (0f, 0f, angle2);
            // Only frame 1 keeps its start-piece sprite and marker visible, which makes it the
            // initially highlighted choice; its marker becomes m_movePlaye.
            m_whiteRect1.transform.Find ("1").GetComponent<BoxCollider2D> ().enabled = true;
            m_whiteRect1.transform.Find ("1").GetComponent<OnMouseAction> ().enabled = true;
            m_movePlaye = m_whiteRect1.transform.Find ("1").Find ("MovePlaye").gameObject;

            // Drops the first three tiles for three-digit patterns and four otherwise (two copies
            // of a two-digit pattern). The remaining list therefore still starts at the pattern's
            // first digit and lines up with the answer row. The dropped tiles stay in the scene,
            // inactive.
            for (int i = 0; i < (m_rectNane1.Count == 3 ? 3 : 4); i++) {
                m_hideRectArray1 [0].SetActive (false);
                m_hideRectArray1.Remove (m_hideRectArray1 [0]);
            }

            // MouseDown identifies the chosen frame by this name, reached through the clicked
            // child's parent.
            m_whiteRect1.name = "1";
            Vector3 vectorDirction = m_hideRectArray2 [m_hideRectArray2.Count - m_rectNane2.Count].transform.position - m_whiteRect2.transform.Find ("1").position;
            vectorDirction.Normalize ();
            float angle = Mathf.Atan2 (vectorDirction.y, vectorDirction.x) * Mathf.Rad2Deg;
            m_whiteRect2.transform.Find ("1").rotation = Quaternion.Euler (0f, 0f, angle);
            // Frames 2-4 start with their marker and start-piece sprite hidden; hovering a frame's
            // child "1" turns them on in MouseActions.
            m_whiteRect2.transform.Find ("1").Find ("MovePlaye").gameObject.SetActive (false);
            m_whiteRect2.transform.Find ("1").GetComponent<SpriteRenderer> ().enabled = false;
            m_whiteRect2.transform.Find ("1").GetComponent<BoxCollider2D> ().enabled = true;
            m_whiteRect2.transform.Find ("1").GetComponent<OnMouseAction> ().enabled = true;
            for (int i = 0; i < (m_rectNane2.Count == 3 ? 3 : 4); i++) {
                m_hideRectArray2 [0].SetActive (false);
                m_hideRectArray2.Remove (m_hideRectArray2 [0]);
            }

            m_whiteRect2.name = "2";
            Vector3 vectorDirction1 = m_hideRectArray3 [m_hideRectArray3.Count - m_rectNane3.Count].transform.position - m_whiteRect3.transform.Find ("1").position;
            vectorDirction1.Normalize ();
            float angle1 = Mathf.Atan2 (vectorDirction1.y, vectorDirction1.x) * Mathf.Rad2Deg;
            m_whiteRect3.transform.Find ("1").rotation = Quaternion.Euler (0f, 0f, angle1);
            m_whiteRect3.transform.Find ("1").Find ("MovePlaye").gameObject.SetActive (false);
            m_whiteRect3.transform.Find ("1").GetComponent<SpriteRenderer> ().enabled = false;
            m_whiteRect3.transform.Find ("1").GetComponent<BoxCollider2D> ().enabled = true;
            m_whiteRect3.transform.Find ("1").GetComponent<OnMouseAction> ().enabled = true;

            for (int i = 0; i < (m_rectNane3.Count == 3 ? 3 : 4); i++) {
                m_hideRectArray3 [0].SetActive (false);
                m_hideRectArray3.Remove (m_hideRectArray3 [0]);
            }

            m_whiteRect3.name = "3";
            Vector3 vectorDirction3 = m_hideRectArray4 [m_hideRectArray4.Count - m_rectNane4.Count].transform.position - m_whiteRect4.transform.Find ("1").position;
            vectorDirction3.Normalize ();
            float angle3 = Mathf.Atan2 (vectorDirction3.y, vectorDirction3.x) * Mathf.Rad2Deg;
            m_whiteRect4.transform.Find ("1").rotation = Quaternion.Euler (0f, 0f, angle3);
            m_whiteRect4.transform.Find ("1").Find ("MovePlaye").gameObject.SetActive (false);
            m_whiteRect4.transform.Find ("1").GetComponent<SpriteRenderer> ().enabled = false;
            m_whiteRect4.transform.Find ("1").GetComponent<BoxCollider2D> ().enabled = true;
            m_whiteRect4.transform.Find ("1").GetComponent<OnMouseAction> ().enabled = true;

            for (int i = 0; i < (m_rectNane4.Count == 3 ? 3 : 4); i++) {
                m_hideRectArray4 [0].SetActive (false);
                m_hideRectArray4.Remove (m_hideRectArray4 [0]);
            }

            m_whiteRect4.name = "4";

            m_whiteInputRect = Instantiate (m_whiteInputPrefab);
            m_whiteInputRect.transform.SetParent (m_parent.transform);
            // Eight answer tiles spaced by the input slot width plus 2 are centred on x = 0: with
            // spacing s, the first sits at -3.5s and the last at +3.5s.
            float first = -7 * (m_whiteInputRect.transform.Find ("1").GetComponent<Renderer> ().bounds.size.x + 2) / 2;
            for (int i = 0; i < 8; i++) {      
                // The row repeats the test's own code, with tile i taking digit i mod length; for
                // example, 12 gives 1,2,1,2,1,2,1,2. judge compares these names with the chosen
                // trail.
                m_clickRectArray.Add (Instantiate (m_directionPrefab.transform.Find ((m_rectNane [i % m_rectNane.Count]).ToString ()).gameObject));
                m_clickRectArray [m_clickRectArray.Count - 1].transform.SetParent (m_parent.transform);
                m_clickRectArray [m_clickRectArray.Count - 1].name = m_rectNane [i % m_rectNane.Count].ToString ();
                m_clickRectArray [m_clickRectArray.Count - 1].transform.Find ("index").GetComponent<SpriteRenderer> ().sortingOrder = 6;
                m_clickRectArray [m_clickRectArray.Count - 1].transform.Find ("red").GetComponent<SpriteRenderer> ().sortingOrder = 7;
                m_clickRectArray [m_clickRectArray.Count - 1].transform.position = new Vector3 ((first + i * (m_whiteInputRect.transform.Find ("1").GetComponent<Renderer> ().bounds.size.x + 2)), m_whiteInputRect.transform.position.y + 0.2f, 0);
            }
        } else {
            SetScene1 ();

        }

        m_currentTestIsCorrect = true;
        ChangeiOSConfirmButton (false);//隐藏确定按钮
        // The player figure is scaled, parked at the lower right and hidden until Finish shows it
        // on success.
        p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
        p_player.transform.position = new Vector3 (9f, -4.1f, 0f);
        p_player.SetActive (false);
    }

    /// <summary>
    /// Handles input in two branches. On tablets, hover or touch selects and release or the confirm
    /// button commits; on pointer devices, enter and exit only highlight and a press commits.
    /// Senders are the level 0 buttons or the start pieces of the level 1+ frames.
    /// </summary>
    protected override void MouseActions (GameObject sender, string eventString)
    {
        // Runs before base.MouseActions, so during an animation even the base class sees no
        // events.
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions (sender, eventString);

        if (p_blocked) {
            return;
        }
        if (sender == p_redo && eventString == "down" && !m_duringAnimation) {//重做
            RedoCurrentTest ();
        }

        // Other status bar items are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }
        if (ResourceManager.Instance.isTablet) {
            if (sender != p_iOSConfirmButton) {//如果不是确定按钮
                if (eventString == "enter" || eventString == "down") {        
                    // Only one choice is highlighted at a time: the previous selection's "enter"
                    // child is hidden before the new one is shown.
                    if (m_clickObj) {
                        m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
                    }
                    sender.transform.Find ("enter").gameObject.SetActive (true);
                    // At level 1 and above, the hovered frame's start piece and marker become
                    // visible and those of the previously shown frame are hidden.
                    if (m_currentLevel > 0) {
                        if (m_movePlaye) {
                            m_movePlaye.SetActive (false);
                            m_movePlaye.transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
                        }        
                        m_movePlaye = sender.transform.Find ("MovePlaye").gameObject;
                        m_movePlaye.SetActive (true);
                        m_movePlaye.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
                    }
                    m_clickObj = sender;

                }

                // Leaving the selected choice clears the selection, so a later release or confirm
                // does nothing.
                if (eventString == "exit" && sender == m_clickObj) {
                    m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
                    m_clickObj = null;
                }

                // Releasing over a selection commits it and locks input until the animation path
                // clears m_duringAnimation.
                if (eventString == "up"  && m_clickObj) {
                    m_duringAnimation = true;
                    // Level 0 flies a copy of the button's tile, found as the child named like the
                    // button. Sorting orders 10 and 11 make it draw above the trail, and the copy
                    // loses its collider and mouse script so it cannot be clicked. The button's
                    // position goes into m_clickPos for the return flight.
                    if (m_currentLevel == 0) {//level 1
                        m_clickPos = m_clickObj.transform.position;    
                        m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
                        GameObject whiteRect = Instantiate (m_clickObj.transform.Find (m_clickObj.name).gameObject);
                        whiteRect.name = m_clickObj.name;
                        whiteRect.transform.Find ("index").GetComponent<SpriteRenderer> ().sortingOrder = 10;
                        whiteRect.transform.Find ("red").GetComponent<SpriteRenderer> ().sortingOrder = 11;
                        Destroy (whiteRect.GetComponent<BoxCollider2D> ());
                        Destroy (whiteRect.GetComponent<OnMouseAction> ());
                        MouseDown1 (whiteRect);
                    } else {
                        // Level 1 and above commits the clicked frame's start piece itself,
                        // removing its collider and mouse script so it cannot be chosen twice.
                        Destroy (m_clickObj.GetComponent<BoxCollider2D> ());
                        Destroy (m_clickObj.GetComponent<OnMouseAction> ());
                        MouseDown (m_clickObj);
                    }
                    m_clickObj = null;
                }
            }

            // The confirm button commits the current selection the same way. It starts the copy at
            // the confirm button's own tile child and turns the button off again afterwards.
            if (sender == p_iOSConfirmButton && m_clickObj && eventString == "down") {//点击确定按钮
                m_duringAnimation = true;
                if (m_currentLevel == 0) {//level 1
                    m_clickPos = m_clickObj.transform.position;
                    m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
                    GameObject whiteRect = Instantiate (m_clickObj.transform.Find (m_clickObj.name).gameObject);
                    whiteRect.transform.position = sender.transform.Find (sender.name).position;
                    whiteRect.name = m_clickObj.name;
                    whiteRect.transform.Find ("index").GetComponent<SpriteRenderer> ().sortingOrder = 10;
                    whiteRect.transform.Find ("red").GetComponent<SpriteRenderer> ().sortingOrder = 11;
                    Destroy (whiteRect.GetComponent<BoxCollider2D> ());
                    Destroy (whiteRect.GetComponent<OnMouseAction> ());
                    MouseDown1 (whiteRect);
                } else {
                    Destroy (m_clickObj.GetComponent<BoxCollider2D> ());
                    Destroy (m_clickObj.GetComponent<OnMouseAction> ());
                    MouseDown (m_clickObj);
                }
                ChangeiOSConfirmButton (false);
                m_clickObj = null;
            }
        } else {
            // Pointer branch: no selection is kept, and the sender of a press is committed
            // directly.
            if (eventString == "enter") {   
                sender.transform.Find ("enter").gameObject.SetActive (true);            
                if (m_currentLevel > 0) {
                    if (m_movePlaye) {
                        m_movePlaye.SetActive (false);
                        m_movePlaye.transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
                    }        
                    m_movePlaye = sender.transform.Find ("MovePlaye").gameObject;
                    m_movePlaye.SetActive (true);
                    m_movePlaye.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
                }
            }
            if (eventString == "exit") {
                sender.transform.Find ("enter").gameObject.SetActive (false);
            }
            if (eventString == "down") {
                m_duringAnimation = true;
                if (m_currentLevel == 0) {
                    m_clickPos = sender.transform.position;
                    sender.transform.Find ("enter").gameObject.SetActive (false);
                    GameObject whiteRect = Instantiate (sender.transform.Find (sender.name).gameObject);
                    whiteRect.transform.position = sender.transform.Find (sender.name).position;
                    whiteRect.name = sender.name;
                    whiteRect.transform.Find ("index").GetComponent<SpriteRenderer> ().sortingOrder = 10;
                    whiteRect.transform.Find ("red").GetComponent<SpriteRenderer> ().sortingOrder = 11;
                    Destroy (whiteRect.GetComponent<BoxCollider2D> ());
                    Destroy (whiteRect.GetComponent<OnMouseAction> ());
                    MouseDown1 (whiteRect);
                } else {
                    Destroy (sender.GetComponent<BoxCollider2D> ());
                    Destroy (sender.GetComponent<OnMouseAction> ());
                    MouseDown (sender);
                }
            }
        }
    }

    /// <summary>
    /// Destroying m_parent removes the frames, trails and answer row built for the last test. The
    /// lists are cleared because the build loops add to them and index from their counts; clearing
    /// m_hideRectArray also clears whichever per-frame list it points at.
    /// </summary>
    protected override void NewTest ()
    {            
        Destroy (m_parent);

        m_clickRectArray.Clear ();
        m_hideRectArray.Clear ();
        m_rectNane.Clear ();
        m_inputRect.Clear ();
        m_hideRectArray1.Clear ();
        m_hideRectArray2.Clear ();
        m_hideRectArray3.Clear ();
        m_hideRectArray4.Clear ();
        m_rectNane1.Clear ();
        m_rectNane2.Clear ();
        m_rectNane3.Clear ();
        m_rectNane4.Clear ();

        BuildSectionUI ();
        // Input is unlocked only after the new scene exists.
        m_duringAnimation = false;
    }

    /// <summary>
    /// Marking the test as failed also makes SetScene1 keep the previous m_rectIndex, so a redo
    /// shows the same number of visible tiles. The flag is cleared again after the rebuild,
    /// because BuildSectionUI sets it to true.
    /// </summary>
    void RedoCurrentTest ()
    {
        m_currentTestIsCorrect = false;
        NewTest ();
        m_currentTestIsCorrect = false;
    }

    /// <summary>
    /// A failed test waits 0.5 s and then reports through OnTestFinished.
    /// </summary>
    void UpdatePlayerOnFailure ()
    {                      
        StartCoroutine (OnFinsh ());
    }

    /// <summary>
    /// Picks the outcome from m_currentTestIsCorrect; at level 0 only a redo clears it, since
    /// judge1 never sets it.
    /// </summary>
    void Finish ()
    {     
        if (m_currentTestIsCorrect) {
            p_player.SetActive (true);
            UpdatePlayerOnSuccess ();
        } else {
            UpdatePlayerOnFailure ();
        }
    }

    IEnumerator OnFinsh ()
    {
        yield return new WaitForSeconds (0.5f);
        OnTestFinished ();
    }

    /// <summary>
    /// Commits a choice at level 1 and above: keeps the clicked frame, destroys the other three,
    /// and makes its trail and digits the current ones before sliding the frame to a corner. The
    /// sender is the start piece, whose parent is the frame renamed "1"-"4" in BuildSectionUI.
    /// </summary>
    void MouseDown (GameObject sender)
    {
        m_rectNane.Clear ();

        float x = 0.0f;
        float y = 0.0f;
        if (sender.transform.parent.name == "1") {
            Destroy (m_whiteRect2);
            Destroy (m_whiteRect3);
            Destroy (m_whiteRect4);
            // Assigns the list itself, so later changes through m_hideRectArray also affect
            // m_hideRectArray1.
            m_hideRectArray = m_hideRectArray1;
            for (int i = 0; i < m_rectNane1.Count; i++) {
                m_rectNane.Add (m_rectNane1 [i]);
            }
            m_whiteRect = m_whiteRect1;
        } else if (sender.transform.parent.name == "2") {
            Destroy (m_whiteRect1);
            Destroy (m_whiteRect3);
            Destroy (m_whiteRect4);
            m_hideRectArray = m_hideRectArray2;
            for (int i = 0; i < m_rectNane2.Count; i++) {
                m_rectNane.Add (m_rectNane2 [i]);
            }
            m_whiteRect = m_whiteRect2;
        } else if (sender.transform.parent.name == "3") {
            Destroy (m_whiteRect2);
            Destroy (m_whiteRect1);
            Destroy (m_whiteRect4);
            m_hideRectArray = m_hideRectArray3;
            for (int i = 0; i < m_rectNane3.Count; i++) {
                m_rectNane.Add (m_rectNane3 [i]);
            }
            m_whiteRect = m_whiteRect3;
        } else if (sender.transform.parent.name == "4") {
            Destroy (m_whiteRect2);
            Destroy (m_whiteRect3);
            Destroy (m_whiteRect1);
            m_hideRectArray = m_hideRectArray4;
            for (int i = 0; i < m_rectNane4.Count; i++) {
                m_rectNane.Add (m_rectNane4 [i]);
            }
            m_whiteRect = m_whiteRect4;
        }

        m_whiteRect.transform.Find ("1").Find ("enter").gameObject.SetActive (false);
        m_whiteRect.transform.Find ("1").GetComponent<SpriteRenderer> ().enabled = true;

        // rectFirst is the first digit, extended once with the first different digit; for example,
        // 1,1,1,3 gives 1 and then 13. Once it exceeds 9 it stops changing, so only the first two
        // distinct digits pick the corner, in either order.
        int rectFirst = 0;
        for (int i = 0; i < m_rectNane.Count; i++) {
            if (i == 0) {
                rectFirst = m_rectNane [i];
            }
            if (rectFirst != m_rectNane [i] && rectFirst < 10) {
                rectFirst = rectFirst * 10 + m_rectNane [i];
            }
        }



        // Every code in Lv yields one of these eight pairs; any other pair would leave x and y at
        // 0.
        if (rectFirst == 12 || rectFirst == 21) {
            x = 5;
            y = -4;				
        }
        if (rectFirst == 13 || rectFirst == 31) {
            x = -5;
            y = -4;				
        }
        if (rectFirst == 24 || rectFirst == 42) {
            x = 5;
            y = 4;				
        }
        if (rectFirst == 34 || rectFirst == 43) {
            x = -5;
            y = 4;				
        }

        // After the 0.5 s slide, iTween calls judge on this component, which compares the answer
        // row with the trail.
        iTween.MoveTo (m_whiteRect, iTween.Hash ("x", x, "y", y, "easeType", "linear", "time", 0.5f, "oncomplete", "judge", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Runs the success sequence: reveals the trail, trims its end, sends the marker along to the
    /// bubble and reports progress before Finish.
    /// </summary>
    IEnumerator ToFinish ()
    {
        m_whiteRect.transform.Find ("1").Find ("MovePlaye").gameObject.SetActive (true);
        m_whiteRect.transform.Find ("1").Find ("WhiteLine1").gameObject.SetActive (false);
        // temp is the number of tiles cut from the end: 12 for a three-digit pattern, 10 for two
        // digits and 14 for four. For example, a level 0 three-digit trail of 30 keeps 18 tiles.
        int temp = 0;
        if (m_rectNane.Count == 3) {
            temp = 12;
        } else if (m_rectNane.Count == 2) {
            temp = 10;
        } else {
            temp = 14;
        }
        // Destroy takes effect only at frame end and does not shrink the list, so the indices
        // Count-1-i stay valid while the last temp tiles are marked for removal.
        for (int i = 0; i < m_hideRectArray.Count; i++) {
            m_hideRectArray [i].SetActive (true);
            m_hideRectArray [i].transform.Find ("index").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
            if (i < temp) {
                Destroy (m_hideRectArray [m_hideRectArray.Count - 1 - i]);
            }
        }

        m_whiteRect.transform.Find ("1").Find ("2").gameObject.SetActive (true);
        // The marker travels to the bubble of child "2" over 2 s; the 2.1 s wait below lets that
        // finish before Finish runs.
        iTween.MoveTo (m_whiteRect.transform.Find ("1").Find ("MovePlaye").gameObject, iTween.Hash ("x", m_whiteRect.transform.Find ("1").Find ("2").Find ("bubble").position.x, "y", m_whiteRect.transform.Find ("1").Find ("2").Find ("bubble").position.y, "easeType", "linear", "time", 2f));

        m_currentTest++;
        // Progress is the share of tests passed; for example, 3 of 7 gives about 0.43.
        float percentage = (float)m_currentTest / (float)m_maxTest;

        UpdateStatusBarOnSuccess (percentage);
        yield return new WaitForSeconds (2.1f);
        Finish ();
    }

    /// <summary>
    /// Walks the eight answer tiles in order, comparing tile i with trail tile i, which the earlier
    /// removal aligned to the pattern start. Matching tiles fly onto their trail slots; the first
    /// mismatch also flies, then blinks and ends the walk.
    /// </summary>
    IEnumerator judge ()
    {
        for (int i = 0; i < m_clickRectArray.Count; i++) {
            // Names carry the digits, so this compares digits. For example, with test code 12 and
            // a chosen trail of 13, tile 1 is "2" against "3" and fails.
            if (m_clickRectArray [i].name == m_hideRectArray [i].name) {
                m_clickRectArray [i].transform.Find ("gray").gameObject.SetActive (true);
                m_clickRectArray [i].transform.Find ("gray").GetComponent<SpriteRenderer> ().sortingOrder = 50;
                // The gray child is detached into m_parent at sorting order 50, so it stays behind
                // in the answer slot as the tile leaves.
                m_clickRectArray [i].transform.Find ("gray").SetParent (m_parent.transform);
                iTween.MoveTo (m_clickRectArray [i], iTween.Hash ("x", m_hideRectArray [i].transform.position.x, "y", m_hideRectArray [i].transform.position.y, "easeType", "linear", "time", 0.5f));
            } else {                

                m_currentTestIsCorrect = false;
                m_clickRectArray [i].transform.Find ("gray").gameObject.SetActive (true);
                m_clickRectArray [i].transform.Find ("gray").GetComponent<SpriteRenderer> ().sortingOrder = 50;
                m_clickRectArray [i].transform.Find ("gray").SetParent (m_parent.transform);
                // The wrong trail slot is revealed so the blink can show both tiles.
                m_hideRectArray [i].SetActive (true);
                iTween.MoveTo (m_clickRectArray [i], iTween.Hash ("x", m_hideRectArray [i].transform.position.x, "y", m_hideRectArray [i].transform.position.y, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds (0.75f);
                // Six steps of 0.15 s give three red/gray blinks, about 0.9 s in all.
                for (int j = 0; j < 6; j++) {
                    if (j % 2 == 0) {
                        m_clickRectArray [i].transform.Find ("red").gameObject.SetActive (true);
                        m_hideRectArray [i].transform.Find ("gray").gameObject.SetActive (true);
                    } else {
                        m_clickRectArray [i].transform.Find ("red").gameObject.SetActive (false);
                        m_hideRectArray [i].transform.Find ("gray").gameObject.SetActive (false);
                    }
                    yield return new WaitForSeconds (0.15f);
                }
                // Only the first wrong tile is shown; later tiles stay in the row.
                break;
            }
        }
        if (m_currentTestIsCorrect) {
            yield return new WaitForSeconds (0.75f);
            // Order 49 puts the answer frame just under the detached gray pieces.
            m_whiteInputRect.GetComponent<SpriteRenderer> ().sortingOrder = 49;
            StartCoroutine (ToFinish ());
        } else {            
            UpdateStatusBarOnFailure ();
            yield return new WaitForSeconds (0.5f);
            Finish ();
        }
    }

    /// <summary>
    /// Unlocks input after a level 0 tile has been judged and more answers are still needed.
    /// </summary>
    void ContinueClick ()
    {
        m_duringAnimation = false;
    }

    /// <summary>
    /// Commits a level 0 answer by flying the copied tile to the next blank. The blank is at index
    /// m_clickRectArray.Count because that list holds the shown prefix plus every correct answer so
    /// far.
    /// </summary>
    void MouseDown1 (GameObject sender)
    {
        if (m_currentLevel < 2) {
            iTween.MoveTo (sender, iTween.Hash ("x", m_hideRectArray [m_clickRectArray.Count].transform.position.x, "y", m_hideRectArray [m_clickRectArray.Count].transform.position.y, "easeType", "linear", "time", 0.55f));

        } else {
            iTween.MoveTo (sender, iTween.Hash ("x", m_inputRect [m_inputRect.Count - m_clickNum].transform.position.x, "y", m_inputRect [m_inputRect.Count - m_clickNum].transform.position.y, "easeType", "linear", "time", 0.55f));

        }
        // A second tween on this object with the same 0.55 s time is used for its oncomplete,
        // which calls judge1 with the flying tile as its argument.
        iTween.MoveTo (this.gameObject, iTween.Hash ("easeType", "linear", "time", 0.55f, "oncomplete", "judge1", "onCompleteTarget", this.gameObject, "oncompleteparams", sender));
    }

    /// <summary>
    /// Checks one level 0 answer against the next blank. For example, code 221 with m_rectIndex 10
    /// needs slots 10, 11 and 12, which take pattern digits at 10 mod 3 = 1, then 2, then 0: that
    /// is 2, 1, 2.
    /// </summary>
    IEnumerator judge1 (GameObject sender)
    {
        if (sender.name == m_hideRectArray [m_clickRectArray.Count].name) {
            // A correct tile reveals the slot by making its index sprite opaque and appends the
            // slot, so the next answer targets the following one; the flying copy is then removed.
            // m_clickNum counts the answers still needed.
            m_clickNum--;          
            m_hideRectArray [m_clickRectArray.Count].transform.Find ("index").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
            m_clickRectArray.Add (m_hideRectArray [m_clickRectArray.Count]);
            Destroy (sender);
            if (m_clickNum > 0) {
                ContinueClick ();
            } else {
                StartCoroutine (ToFinish ());
            }
        } else {

                
            // A wrong tile raises its red sprite one order, blinks three times with the slot's
            // gray, flies back to m_clickPos and is destroyed. The slot index does not advance and
            // m_currentTestIsCorrect is unchanged.
            SpriteRenderer sprite = sender.transform.Find ("red").GetComponent<SpriteRenderer> ();
            sprite.sortingOrder = sprite.sortingOrder + 1;
            for (int i = 0; i < 6; i++) {
                if (i % 2 == 0) {
                    sender.transform.Find ("red").gameObject.SetActive (true);
                    m_hideRectArray [m_clickRectArray.Count].transform.Find ("gray").gameObject.SetActive (true);
                } else {
                    sender.transform.Find ("red").gameObject.SetActive (false);
                    m_hideRectArray [m_clickRectArray.Count].transform.Find ("gray").gameObject.SetActive (false);
                }
                yield return new WaitForSeconds (0.15f);           
            }
            iTween.MoveTo (sender, iTween.Hash ("x", m_clickPos.x, "y", m_clickPos.y, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds (0.55f);
            Destroy (sender);

            ContinueClick ();
        }
    }

    /// <summary>
    /// Builds the level 0 scene: one trail for the test code in a corner frame, a shown prefix of
    /// m_rectIndex tiles, and a four-button bar below at (0,-5.4).
    /// </summary>
    void SetScene1 ()
    {
        m_whiteRect = Instantiate (m_whiteRectPrefab);
        m_whiteRect.transform.SetParent (m_parent.transform);

        GameObject button = Instantiate (m_ButtonPrefab);
        button.transform.position = new Vector3 (0, -5.4f);

        for (int i = 1; i <= 4; i++) {            

            m_buttonBubble [i - 1] = button.transform.Find (i.ToString ()).gameObject;           
        }

        int rectName = m_lvIndex [m_currentTest];
        if (rectName > 1000) {
            m_rectNane.Add (rectName / 1000);
        }
        if (rectName > 100) {
            m_rectNane.Add (rectName % 1000 / 100);
        }

        if (rectName > 10) {
            m_rectNane.Add (rectName % 100 / 10);
        }
        m_rectNane.Add (rectName % 10);

        // Answers needed per test: five for two-digit codes, three for three-digit codes and four
        // for four-digit codes.
        if (m_rectNane.Count == 2) {       
            m_clickNum = 5;
        } else if (m_rectNane.Count == 3) {
            m_clickNum = 3;
        } else if (m_rectNane.Count == 4) {
            m_clickNum = 4;
        }

        int rectFirst = 0;
        for (int i = 0; i < m_rectNane.Count; i++) {
            if (i == 0) {
                rectFirst = m_rectNane [i];
            }
            if (rectFirst != m_rectNane [i] && rectFirst < 10) {
                rectFirst = rectFirst * 10 + m_rectNane [i];
            }
        }
        // A new prefix length between 8 and 14 is drawn only at start or after a passed test;
        // after a redo the previous length is kept.
        if (m_currentTestIsCorrect) {
            if (m_currentLevel < 2) {
                m_rectIndex = Random.Range (8, 15);
            } else {
                m_rectIndex = m_rectNane.Count == 3 ? 3 : 4;
            }
        }


        if (rectFirst == 12 || rectFirst == 21) {
            m_whiteRect.transform.position = new Vector3 (5, -4);				
        }
        if (rectFirst == 13 || rectFirst == 31) {
            m_whiteRect.transform.position = new Vector3 (-5, -4);				
        }
        if (rectFirst == 24 || rectFirst == 42) {
            m_whiteRect.transform.position = new Vector3 (5, 4);				
        }
        if (rectFirst == 34 || rectFirst == 43) {
            m_whiteRect.transform.position = new Vector3 (-5, 4);				
        }

        while (m_hideRectArray.Count < 30) {//循环添加隐藏轨迹
            for (int i = 0; i < m_rectNane.Count; i++) {
                m_hideRectArray.Add (GameObject.Instantiate (m_directionPrefab.transform.Find (m_rectNane [i].ToString ()).gameObject));

                m_hideRectArray [m_hideRectArray.Count - 1].transform.parent = m_whiteRect.transform.Find ("Rect");
                m_hideRectArray [m_hideRectArray.Count - 1].name = m_rectNane [i].ToString ();
                // Tiles beyond the prefix get a transparent index sprite and become the blanks.
                // Tiles within it go to m_clickRectArray, whose count then marks the first blank.
                if (m_hideRectArray.Count > m_rectIndex) {//绘制并填充m_hideRectArray
                    m_hideRectArray [m_hideRectArray.Count - 1].transform.Find ("index").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
                } else {
                    m_clickRectArray.Add (m_hideRectArray [m_hideRectArray.Count - 1]);
                }

                if (m_hideRectArray.Count == 1) {
                    m_hideRectArray [m_hideRectArray.Count - 1].transform.localPosition = Vector3.zero;
                } else {
                    m_hideRectArray [m_hideRectArray.Count - 1].transform.position = new Vector3 (m_hideRectArray [m_hideRectArray.Count - 2].transform.Find ("Dot2").position.x - m_hideRectArray [m_hideRectArray.Count - 1].transform.Find ("Dot1").localPosition.x,
                        m_hideRectArray [m_hideRectArray.Count - 2].transform.Find ("Dot2").position.y - m_hideRectArray [m_hideRectArray.Count - 1].transform.Find ("Dot1").localPosition.y, 0);      
                }
            }

        }
        // Uses the same start-piece orientation as BuildSectionUI, pointing at the first tile of
        // the last repetition.
        Vector3 vectorDirction2 = m_hideRectArray [m_hideRectArray.Count - m_rectNane.Count].transform.position - m_whiteRect.transform.Find ("1").position;
        vectorDirction2.Normalize ();
        float angle2 = Mathf.Atan2 (vectorDirction2.y, vectorDirction2.x) * Mathf.Rad2Deg;
        m_whiteRect.transform.Find ("1").rotation = Quaternion.Euler (0f, 0f, angle2);

    }

}
