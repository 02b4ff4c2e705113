/*
 * Runs a balancing puzzle of up to seven tests. Boats are tied to the left and right of a bridge,
 * the player moves boats across one at a time, then taps the penguin to check that both sides hold
 * the same number. InitGameVariables rolls every test's counts up front, BuildSectionUI spawns the
 * boats for m_currentTest, and MouseActions sends hover, press and release events to MouseEnter,
 * MouseDown and MouseExit. Each move is an iTween that ends in ChangeBoatDirection, which releases
 * the m_down and m_controlRodo locks. A balanced check plays CorrectAnimation, which builds the
 * next test and scrolls into MoveToUp; an unbalanced one drags the bridge sideways into
 * ErrorAnimation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Overrides the SectionManager hooks for loading, setup, building, input and new tests; the p_
/// fields it uses (asset bundle, buttons, beacons, player, status bar) come from the base class.
/// </summary>
public class TugBoatManager : SectionManager {
    /// <summary>
    /// Ground instance, created once and kept across tests. Its children "0" and "1" are the two
    /// backgrounds. Each has a Bridge with slots named "0" to "4", and each slot has a Point0 used
    /// by right-side boats and a Point1 used by left-side boats.
    /// </summary>
    private GameObject m_ground;
    /// <summary>
    /// Most recently instantiated boat; NewTest destroys it along with the row containers.
    /// </summary>
    private GameObject m_boat;
    /// <summary>
    /// Most recently spawned grey preview boat; every preview is also tracked in m_greyBoatList or
    /// m_greyBoatList1.
    /// </summary>
    private GameObject m_greyBoat;
    private GameObject m_penguin;
    /// <summary>
    /// Containers for each side and row. MouseActions, MouseDown and ChangeBoatDirection find a
    /// boat's side and row by comparing its parent with these. The ...1 containers are only created
    /// on levels 1 and 2.
    /// </summary>
    private GameObject m_boatLeftParent;
    private GameObject m_boatRightParent;
    private GameObject m_boatLeftParent1;
    private GameObject m_boatRightParent1;
    private GameObject m_bgForMenu;
    /// <summary>
    /// Prefabs and sprites read from the section's asset bundle in LoadAssetBundle.
    /// </summary>
    private GameObject m_groundPrefab;
    private GameObject m_boatPrefab;
    private GameObject m_greyBoatPrefab;
    private GameObject m_penguinPrefab;
    private Sprite m_BGPrefab;
    private GameObject m_bgForMenuPrefab;
    /// <summary>
    /// Live first-row boats per side. A boat's name always equals its index in its list, which
    /// MouseDown depends on. After the penguin check these lists also take in the second-row boats,
    /// so the totals can be compared.
    /// </summary>
    private List<GameObject> m_leftBoatList = new List<GameObject> ();
    private List<GameObject> m_rightBoatList = new List<GameObject>();
    /// <summary>
    /// Live second-row boats per side, used only on levels 1 and 2.
    /// </summary>
    private List<GameObject> m_leftBoatList0 = new List<GameObject>();
    private List<GameObject> m_rightBoatList0 = new List<GameObject>();
    /// <summary>
    /// Staging lists that BuildSectionUI fills per background (1/11 for background 0, 2/21 for
    /// background 1) before copying them into the live lists.
    /// </summary>
    private List<GameObject> m_leftBoatList1 = new List<GameObject>();
    private List<GameObject> m_rightBoatList1 = new List<GameObject>();
    private List<GameObject> m_leftBoatList2 = new List<GameObject>();
    private List<GameObject> m_rightBoatList2 = new List<GameObject>();
    /// <summary>
    /// Boats of a solved test. CorrectAnimation records them so they can scroll away with the
    /// ground, and MoveToUp destroys them afterwards.
    /// </summary>
    private List<GameObject> m_leftBoatList3 = new List<GameObject>();
    private List<GameObject> m_rightBoatList3 = new List<GameObject>();
    private List<GameObject> m_leftBoatList11 = new List<GameObject> ();
    private List<GameObject> m_rightBoatList11 = new List<GameObject>();
    private List<GameObject> m_leftBoatList21 = new List<GameObject>();
    private List<GameObject> m_rightBoatList21 = new List<GameObject>();
    private List<GameObject> m_leftBoatList31 = new List<GameObject>();
    private List<GameObject> m_rightBoatList31 = new List<GameObject>();
    /// <summary>
    /// Grey preview boats for row one and row two, shown on hover at the slot the boat would move
    /// to.
    /// </summary>
    private List<GameObject> m_greyBoatList = new List<GameObject>();
    private List<GameObject> m_greyBoatList1 = new List<GameObject>();

    /// <summary>
    /// Index into every per-test array. Only Finish increments it, and only on success.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Number of tests in the section and the length of every per-test array.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Set by CorrectAnimation and cleared by ErrorAnimation and RedoCurrentTest. BuildSectionUI
    /// also reads it to decide whether to spawn a new penguin.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set while the solved test scrolls away; MouseActions ignores all input while it is true.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Level 0 uses one row of boats; levels 1 and 2 use two rows on different bridge slots.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Temporary holder for swapping the two ground children in MoveToUp.
    /// </summary>
    private Vector3 m_groundPos;

    /// <summary>
    /// Per-test total, right count and left count for row one; the ...1 arrays hold the same for
    /// row two.
    /// </summary>
    private int[] m_randomSumNum, m_randomRightNum, m_randomLeftNum;
    private int[] m_randomSumNum1, m_randomRightNum1, m_randomLeftNum1;
    /// <summary>
    /// Per-test bridge slot (0 to 4) for row one and row two.
    /// </summary>
    private int[] m_randomBoatPos, m_randomBoatPos1;
    private int[] m_randomNum1, m_randomNum2;
    /// <summary>
    /// Width of the boat prefab's renderer. Slots are spaced at this width plus 0.05.
    /// </summary>
    private float m_boatWidth;
    /// <summary>
    /// m_down is true from a boat press until its move ends. It blocks new presses and keeps
    /// previews alive in MouseExit.
    /// </summary>
    private bool m_down, m_objectActive, m_objectActive1;
    /// <summary>
    /// Per-test choice of ground child, 0 or 1.
    /// </summary>
    private int[] m_bgNum;
    /// <summary>
    /// Set when a move or the penguin check starts. It blocks redo and the return, info and gold
    /// buttons. ChangeBoatDirection, NewTest and MoveToUp clear it.
    /// </summary>
    private bool m_controlRodo;
    /// <summary>
    /// On tablets, the object pressed and not yet released. The release only acts when this is
    /// still set.
    /// </summary>
    private GameObject m_iosObj;
    private GameObject m_confirmedResult;

    // Use this for initialization
    void Start () {
        // The order matters: InitGameVariables reads m_boatPrefab, which LoadAssetBundle loads,
        // and BuildSectionUI needs both the arrays and m_currentTest.
        BuildCommonUI ();
        LoadAssetBundle ();
        LoadFont ();
        InitGameVariables ();

        // Test 0 is built first; BuildSectionUI indexes every per-test array with this value.
        m_currentTest = 0;
        BuildSectionUI ();
    }

    // Update is called once per frame
    void Update () {

    }

    // Section permier action, load assets from assetbundle
    protected override void LoadAssetBundle () {
        // Each asset is looked up by name in p_assetBundle, so every name has to exist in the
        // bundle.
        m_groundPrefab = p_assetBundle.LoadAsset<GameObject> ("TugBoatBG");
        m_boatPrefab = p_assetBundle.LoadAsset<GameObject> ("Boat");
        m_greyBoatPrefab = p_assetBundle.LoadAsset<GameObject> ("GreyBoat");
        m_penguinPrefab = p_assetBundle.LoadAsset<GameObject> ("Penguin");
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BgForMenu");
    }

    // Section second action, load fonts from resourceManager
    protected void LoadFont () {
        Font font = ResourceManager.Instance.defaultChineseFont;
    }

    // use this function to initialize game variables
    protected override void InitGameVariables()
    {
        // The level is read once; it decides whether the second-row arrays get filled.
        m_currentLevel = GameController.Instance.currentLevel;
        // Slot spacing comes from this width. For example, a width of 1.0 puts left boats at x =
        // -1.5, -2.55, -3.6.
        m_boatWidth = m_boatPrefab.GetComponent<Renderer> ().bounds.size.x;
        // Every array has m_maxTest entries, so all tests are rolled before the first one is
        // shown.
        m_randomSumNum = new int[m_maxTest];
        m_randomRightNum = new int[m_maxTest];
        m_randomLeftNum = new int[m_maxTest];

        m_randomSumNum1 = new int[m_maxTest];
        m_randomRightNum1 = new int[m_maxTest];
        m_randomLeftNum1 = new int[m_maxTest];

        m_randomBoatPos = new int[m_maxTest];
        m_randomBoatPos1 = new int[m_maxTest];
        m_bgNum = new int[m_maxTest];
        // Any level other than 0, 1 or 2 fills only m_bgNum, so all counts stay zero and no boats
        // are built.
        for (int i = 0; i < m_maxTest; i++) {
            if (m_currentLevel == 0) {               
                // Random.Range with ints excludes the upper bound, so the total is 1 or 2 times 2,
                // that is 2 or 4. Because the total is even, moving one boat changes left minus
                // right by 2, so the sides can always be balanced.
                m_randomSumNum [i] = Random.Range(1, 3) * 2;
                // The right count lies in 0 to total inclusive and the left side takes the rest.
                // For example, total 4 and right 1 gives left 3.
                m_randomRightNum[i] = Random.Range(0, m_randomSumNum[i] + 1);
                m_randomLeftNum[i] = m_randomSumNum[i] - m_randomRightNum[i];

                // Row one's slot on the bridge, 0 to 4.
                m_randomBoatPos [i] = Random.Range (0, 5);

                // A balanced start is rerolled. For total 2 only right = 1 is rejected; for total
                // 4 only right = 2 is.
                while(m_randomLeftNum[i] == m_randomRightNum[i]){
                    m_randomRightNum[i] = Random.Range(0, m_randomSumNum[i] + 1);
                    m_randomLeftNum[i] = m_randomSumNum[i] - m_randomRightNum[i];
                }
            }else if(m_currentLevel == 1 || m_currentLevel == 2){
                // On levels 1 and 2, row one is rolled exactly as on level 0.
                m_randomSumNum [i] = Random.Range(1, 3) * 2;
                m_randomRightNum[i] = Random.Range(0, m_randomSumNum[i] + 1);
                m_randomLeftNum[i] = m_randomSumNum[i] - m_randomRightNum[i];
                m_randomBoatPos [i] = Random.Range (0, 5);
                while(m_randomLeftNum[i] == m_randomRightNum[i]){
                    m_randomRightNum[i] = Random.Range(0, m_randomSumNum[i] + 1);
                    m_randomLeftNum[i] = m_randomSumNum[i] - m_randomRightNum[i];
                }

                // Row two uses the same even totals, so the combined difference is also even and
                // can reach zero.
                m_randomSumNum1 [i] = Random.Range(1, 3) * 2;
                m_randomRightNum1[i] = Random.Range(0, m_randomSumNum1[i] + 1);
                m_randomLeftNum1[i] = m_randomSumNum1[i] - m_randomRightNum1[i];
                // Row two's slot is rerolled until it differs from row one's, so the two rows
                // never share a bridge slot.
                m_randomBoatPos1 [i] = Random.Range (0, 5);
                while(m_randomBoatPos[i] == m_randomBoatPos1[i]){
                    m_randomBoatPos1 [i] = Random.Range (0, 5);
                }

                // Each row is unbalanced on its own. The check in MouseActions, however, compares
                // the totals of both rows, so the totals must not match either.
                while(m_randomLeftNum1[i] == m_randomRightNum1[i]
                    || m_randomLeftNum[i] + m_randomLeftNum1[i] == m_randomRightNum[i] + m_randomRightNum1[i]){
                    // For example, row one with left 3 and right 1, and row two with left 0 and
                    // right 2, gives totals 3 and 3, so row two is rolled again.
                    m_randomRightNum1[i] = Random.Range(0, m_randomSumNum1[i] + 1);
                    m_randomLeftNum1[i] = m_randomSumNum1[i] - m_randomRightNum1[i];
                }
            }
                // Tests alternate backgrounds: test 0 uses child 0, test 1 uses child 1, test 2
                // uses child 0, and so on.
                if (i % 2 == 0) {
                    m_bgNum[i] = 0;
                } else {
                    m_bgNum[i] = 1;
                }
        }
    }

    // build the UI controls of the section, according to random params
    protected override void BuildSectionUI () {
        // Puts the bundle's BG sprite on the scene object named "Background".
        GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
        // A menu background is instantiated on every build.
        this.m_bgForMenu = GameObject.Instantiate (m_bgForMenuPrefab);
        this.m_bgForMenu.name = "BgForMenu";

        ChangeiOSConfirmButton (false);

        // The ground is created only on the first build; later builds reuse it and only spawn
        // boats on it.
        if (m_ground == null) {
            this.m_ground = GameObject.Instantiate (m_groundPrefab);
            m_ground.name = "Ground";
        }
        // After a correct test the existing penguin is kept, because CorrectAnimation flies it out
        // and back. Otherwise a new one is spawned to replace the one NewTest destroyed.
        if(!m_currentTestIsCorrect){
            this.m_penguin = GameObject.Instantiate (m_penguinPrefab);
            this.m_penguin.name = "Penguin";
            // Drops the penguin 0.85 below the prefab's own position.
            m_penguin.transform.position = new Vector3 (m_penguin.transform.position.x, m_penguin.transform.position.y - 0.85f, 0);
        }

        // A new left container is created on every build; NewTest destroys the previous one.
        m_boatLeftParent = new GameObject ("BoatLeftParent");

        // Builds row one's left boats. Each is named by its index, which MouseDown later parses.
        for (int i = 0; i < m_randomLeftNum[m_currentTest] ;i ++) {
            this.m_boat = GameObject.Instantiate (m_boatPrefab);
            m_boat.name = i.ToString ();
            // Left boats are rotated 180 degrees; right boats keep 0.
            m_boat.transform.localEulerAngles = new Vector3 (0, 0, 180);
            // X steps outward from -1.5 by one slot per index, and y matches Point1 of this test's
            // slot on this test's background.
            m_boat.transform.position = new Vector3 (-1.5f - (i) * (m_boatWidth + 0.05f), m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").position.y, 0);
            // Only the boat next to the bridge turns on the slot's Point1; every boat further out
            // shows its own Anchor instead.
            if(i == 0){
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (true);
            }else{
                m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
            }
            m_boat.transform.SetParent (m_boatLeftParent.transform);
            // Boats are staged by background here and copied into the live lists at the end of
            // this method.
            if(m_bgNum[m_currentTest] == 0){
                m_leftBoatList1.Add (m_boat);
            }else{
                m_leftBoatList2.Add (m_boat);
            }
        }
        // Second row, built only on levels 1 and 2, at the slot from m_randomBoatPos1.
        if(m_currentLevel == 1 || m_currentLevel == 2){
            m_boatLeftParent1 = new GameObject ("BoatLeftParent1");
            for (int i = 0; i < m_randomLeftNum1[m_currentTest] ;i ++) {
                this.m_boat = GameObject.Instantiate (m_boatPrefab);
                m_boat.name = i.ToString ();
                m_boat.transform.localEulerAngles = new Vector3 (0, 0, 180);
                m_boat.transform.position = new Vector3 (-1.5f - (i) * (m_boatWidth + 0.05f), m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").position.y, 0);
                if(i == 0){
                    m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (true);
                }else{
                    m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
                }
                m_boat.transform.SetParent (m_boatLeftParent1.transform);
                if(m_bgNum[m_currentTest] == 0){
                    m_leftBoatList11.Add (m_boat);
                }else{
                    m_leftBoatList21.Add (m_boat);
                }
            }

        }

        // Right boats mirror the left ones: x steps outward from +1.5, y comes from Point0, and
        // the nearest boat turns on Point0.
        this.m_boatRightParent = new GameObject ("BoatRightParent");
        for (int i = 0; i < m_randomRightNum[m_currentTest];i ++) {
            this.m_boat = GameObject.Instantiate (m_boatPrefab);
            m_boat.name = i.ToString ();
            m_boat.transform.localEulerAngles = new Vector3 (0, 0, 0);
            m_boat.transform.position = new Vector3 (1.5f + (i) * (m_boatWidth + 0.05f), m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").position.y, 0);
            if(i == 0){
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (true);
            }else{
                m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
            }
            m_boat.transform.SetParent (m_boatRightParent.transform);
            if(m_bgNum[m_currentTest] == 0){
                m_rightBoatList1.Add (m_boat);
            }else{
                m_rightBoatList2.Add (m_boat);
            }
        }
        // Right side of row two, again only on levels 1 and 2.
        if(m_currentLevel == 1 || m_currentLevel == 2){
            this.m_boatRightParent1 = new GameObject ("BoatRightParent1");
            for (int i = 0; i < m_randomRightNum1[m_currentTest];i ++) {
                this.m_boat = GameObject.Instantiate (m_boatPrefab);
                m_boat.name = i.ToString ();
                m_boat.transform.localEulerAngles = new Vector3 (0, 0, 0);
                m_boat.transform.position = new Vector3 (1.5f + (i) * (m_boatWidth + 0.05f), m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").position.y, 0);
                if(i == 0){
                    m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (true);
                }else{
                    m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
                }
                m_boat.transform.SetParent (m_boatRightParent1.transform);
                if(m_bgNum[m_currentTest] == 0){
                    m_rightBoatList11.Add (m_boat);
                }else{
                    m_rightBoatList21.Add (m_boat);
                }
            }
        }

        // Copies the staged boats into the live lists. The callers clear those lists first, so
        // afterwards they hold exactly this test's boats in index order.
        if(m_bgNum[m_currentTest] == 0){
            for (int i = 0; i < m_leftBoatList1.Count; i++) {
                m_leftBoatList.Add (m_leftBoatList1 [i]);
            }
            for (int i = 0; i < m_rightBoatList1.Count; i++) {
                m_rightBoatList.Add (m_rightBoatList1 [i]);
            }
            for(int i = 0; i < m_leftBoatList11.Count; i++){
                m_leftBoatList0.Add(m_leftBoatList11 [i]);
            }
            for(int i = 0; i < m_rightBoatList11.Count; i++){
                m_rightBoatList0.Add(m_rightBoatList11 [i]);
            }
        }else{
            for (int i = 0; i < m_leftBoatList2.Count; i++) {
                m_leftBoatList.Add (m_leftBoatList2 [i]);
            }
            for (int i = 0; i < m_rightBoatList2.Count; i++) {
                m_rightBoatList.Add (m_rightBoatList2 [i]);
            }
            for(int i = 0; i < m_leftBoatList21.Count; i++){
                m_leftBoatList0.Add(m_leftBoatList21 [i]);
            }
            for(int i = 0; i < m_rightBoatList21.Count; i++){
                m_rightBoatList0.Add(m_rightBoatList21 [i]);
            }
        }
  
    }

    // handle the mouse action
    protected override void MouseActions (GameObject sender, string eventString) {
        // During the scroll between tests every event is dropped, including those the base class
        // would handle.
        if (m_duringAnimation) {
            return;
        }
        // While a move or check is running, the return, info and gold buttons are ignored before
        // the base class sees them.
        if(m_controlRodo){
            if(sender == p_returnToLevels
              || sender == p_info
              || sender == p_gold){
                return;
            }
        }
        // The base class handles the shared controls first. When it reports p_blocked, this
        // section does nothing more.
        base.MouseActions (sender, eventString);
        if (p_blocked) {
            return;
        }

        // Redo acts only on a press, and only when no move or check is pending.
        if (sender == p_redo
            && eventString == "down"
            && !m_controlRodo) {
            
            this.RedoCurrentTest ();
        }

        // Status bar children are left entirely to the base handler.
        if(sender.transform.parent == p_statusBar.transform){
            return;
        }
        // The level check comes first because on level 0 the row-two containers are never created,
        // and reading .transform from them would throw.
        if(sender.transform.parent == m_boatLeftParent.transform
            || sender.transform.parent == m_boatRightParent.transform
            ||(m_currentLevel != 0 &&sender.transform.parent == m_boatLeftParent1.transform)
            ||(m_currentLevel != 0 &&sender.transform.parent == m_boatRightParent1.transform)){

            // Hover previews, the highlight and a grey boat, appear only on non-tablet devices;
            // tablets show them on press instead.
            if(eventString == "enter" && !ResourceManager.Instance.isTablet){

                MouseEnter (sender);
            }
            // Leaving a boat hides its preview. On tablets, leaving the pressed boat also clears
            // m_iosObj, so releasing elsewhere does not trigger a move.
            if(eventString == "exit"){
               
                MouseExit (sender);
                if(ResourceManager.Instance.isTablet && sender == m_iosObj){
                    m_iosObj = null;
                }
            }

            // On tablets a press shows the preview and the release on the same boat commits the
            // move. Presses during a move (m_down) are ignored.
            if(ResourceManager.Instance.isTablet){
                if(eventString == "down" && !m_down){
                    MouseEnter (sender);
                    m_iosObj = sender;
                }
                // Unity objects test true only while non-null and alive. The commit locks input,
                // removes the preview (m_down is still false, so MouseExit destroys the grey
                // boats) and starts the move.
                if(eventString == "up" && !m_down && m_iosObj){
                    m_controlRodo = true;
                    this.MouseExit (sender);
                    this.MouseDown (sender);

                    m_iosObj = null;
                }
            }else if(eventString == "down" && !m_down){
                // On the desktop a single press commits the move at once, with any hover preview
                // left in place for ChangeBoatDirection to trim.
                m_controlRodo = true;
                this.MouseDown (sender);  
            }            
        }

        // The penguin's clicked child runs the balance check. Its "Button" child is the press
        // highlight.
        if (sender.transform.parent == m_penguin.transform) {
            if(eventString == "enter" && !ResourceManager.Instance.isTablet){
                sender.transform.Find ("Button").gameObject.SetActive (true);
            }

            if(eventString == "exit"){
                sender.transform.Find ("Button").gameObject.SetActive (false);
                if(ResourceManager.Instance.isTablet && sender == m_iosObj){
                    m_iosObj = null;
                }
            }

            // On tablets the check happens on release of the same penguin child, following the
            // same press and release pattern as the boats.
            if(ResourceManager.Instance.isTablet){
                if(eventString == "down" && !m_down){
                    sender.transform.Find ("Button").gameObject.SetActive (true);
                    m_iosObj = sender;
                }
                if(eventString == "up" && !m_down && m_iosObj){
                    m_iosObj = null;

                    sender.transform.Find ("Button").gameObject.SetActive (false);
                    m_controlRodo = true;
                    // Row two's boats are appended to the row one lists, so the comparison below
                    // uses totals. For example, row one at 2 and 2 plus row two at 1 and 1 gives 3
                    // against 3, which counts as correct.
                    for (int i = 0; i < m_leftBoatList0.Count; i++) {
                        m_leftBoatList.Add (m_leftBoatList0 [i]);
                    }
                    for (int i = 0; i < m_rightBoatList0.Count; i++) {
                        m_rightBoatList.Add (m_rightBoatList0 [i]);
                    }
                    // Hides the pressed penguin child and disables every boat collider, so nothing
                    // can be clicked while the result plays.
                    sender.SetActive (false);
                    for (int i = 0; i < m_leftBoatList.Count; i++) {
                        m_leftBoatList [i].GetComponent<BoxCollider2D> ().enabled = false;
                    }
                    for (int i = 0; i < m_rightBoatList.Count; i++) {
                        m_rightBoatList [i].GetComponent<BoxCollider2D> ().enabled = false;
                    }
                    // Equal totals: every boat moves 0.1 further out, and each used slot swaps its
                    // Line for the BeeLine before CorrectAnimation starts.
                    if (m_leftBoatList.Count == m_rightBoatList.Count) {
                        for (int i = 0; i < m_leftBoatList.Count; i++) {
                            m_leftBoatList [i].transform.position = new Vector3 (m_leftBoatList [i].transform.position.x - 0.1f, m_leftBoatList [i].transform.position.y, 0);
                        }
                        for (int i = 0; i < m_rightBoatList.Count; i++) {
                            m_rightBoatList [i].transform.position = new Vector3 (m_rightBoatList [i].transform.position.x + 0.1f, m_rightBoatList [i].transform.position.y, 0);
                        }
                        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
                        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
                        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
                        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);

                        // On two-row levels the second row's slot gets the same Line to BeeLine
                        // swap.
                        if(m_currentLevel == 1 || m_currentLevel ==2){
                            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
                            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
                            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
                            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
                        }
                        StartCoroutine (CorrectAnimation ());
                    } else if (m_leftBoatList.Count > m_rightBoatList.Count) {
                        // The heavier left side shows Error on its boats. Then every boat and the
                        // bridge slide 14 units left over 2 seconds.
                        for (int i = 0; i < m_leftBoatList.Count; i++) {
                            m_leftBoatList [i].transform.Find ("Error").gameObject.SetActive (true);
                        }
                        for (int i = 0; i < m_leftBoatList.Count; i++) {
                            iTween.MoveTo (m_leftBoatList [i], iTween.Hash ("x", m_leftBoatList [i].transform.position.x - 14, "time", 2.0f, "EaseType", iTween.EaseType.linear));
                        }
                        for (int i = 0; i < m_rightBoatList.Count; i++) {
                            iTween.MoveTo (m_rightBoatList [i], iTween.Hash ("x", m_rightBoatList [i].transform.position.x - 14, "time", 2.0f, "EaseType", iTween.EaseType.linear));

                        }
                        // Only the bridge tween has an oncomplete, so ErrorAnimation is called
                        // once, on this object, when the slide ends.
                        iTween.MoveTo (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").gameObject, iTween.Hash ("x", m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x - 14, "time", 2.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "ErrorAnimation", "oncompletetarget", this.gameObject));
                    } else {
                        // The right side is heavier, since equal totals were handled above. It
                        // mirrors the left case: Error on the right boats and a 14-unit slide to
                        // the right.
                        for (int i = 0; i < m_rightBoatList.Count; i++) {
                            m_rightBoatList [i].transform.Find ("Error").gameObject.SetActive (true);
                        }
                        for (int i = 0; i < m_leftBoatList.Count; i++) {
                            iTween.MoveTo (m_leftBoatList [i], iTween.Hash ("x", m_leftBoatList [i].transform.position.x + 14, "time", 2.0f, "EaseType", iTween.EaseType.linear));
                        }
                        for (int i = 0; i < m_rightBoatList.Count; i++) {
                            iTween.MoveTo (m_rightBoatList [i], iTween.Hash ("x", m_rightBoatList [i].transform.position.x + 14, "time", 2.0f, "EaseType", iTween.EaseType.linear));

                        }
                        iTween.MoveTo (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").gameObject, iTween.Hash ("x", m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x + 14, "time", 2.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "ErrorAnimation", "oncompletetarget", this.gameObject));
                    }
                }

            }

            else if(eventString == "down" && !m_down){
                // Desktop version of the check, run on a single press. Its steps are the same as
                // the tablet release branch above.
                m_controlRodo = true;
                for (int i = 0; i < m_leftBoatList0.Count; i++) {
                    
                    m_leftBoatList.Add (m_leftBoatList0 [i]);
                }
                for (int i = 0; i < m_rightBoatList0.Count; i++) {
                    m_rightBoatList.Add (m_rightBoatList0 [i]);
                }
                // Hiding the pressed child and disabling the colliders stops any further clicks
                // until the next test is built.
                sender.SetActive (false);
                for (int i = 0; i < m_leftBoatList.Count; i++) {
                    m_leftBoatList [i].GetComponent<BoxCollider2D> ().enabled = false;
                }
                for (int i = 0; i < m_rightBoatList.Count; i++) {
                    m_rightBoatList [i].GetComponent<BoxCollider2D> ().enabled = false;
                }
                // Equal totals nudge the boats outward and swap Line for BeeLine on each used slot
                // before the correct animation.
                if (m_leftBoatList.Count == m_rightBoatList.Count) {
                    for (int i = 0; i < m_leftBoatList.Count; i++) {
                        m_leftBoatList [i].transform.position = new Vector3 (m_leftBoatList [i].transform.position.x - 0.1f, m_leftBoatList [i].transform.position.y, 0);
                    }
                    for (int i = 0; i < m_rightBoatList.Count; i++) {
                        m_rightBoatList [i].transform.position = new Vector3 (m_rightBoatList [i].transform.position.x + 0.1f, m_rightBoatList [i].transform.position.y, 0);
                    }
                    m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
                    m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
                    m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
                    m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);

                    if(m_currentLevel == 1 || m_currentLevel ==2){
                        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
                        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
                        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
                        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
                    }
                    StartCoroutine (CorrectAnimation ());
                } else if (m_leftBoatList.Count > m_rightBoatList.Count) {
                    for (int i = 0; i < m_leftBoatList.Count; i++) {
                        m_leftBoatList [i].transform.Find ("Error").gameObject.SetActive (true);
                    }
                    for (int i = 0; i < m_leftBoatList.Count; i++) {
                        iTween.MoveTo (m_leftBoatList [i], iTween.Hash ("x", m_leftBoatList [i].transform.position.x - 14, "time", 2.0f, "EaseType", iTween.EaseType.linear));
                    }
                    for (int i = 0; i < m_rightBoatList.Count; i++) {
                        iTween.MoveTo (m_rightBoatList [i], iTween.Hash ("x", m_rightBoatList [i].transform.position.x - 14, "time", 2.0f, "EaseType", iTween.EaseType.linear));

                    }
                    // The bridge's tween ends the slide and calls ErrorAnimation.
                    iTween.MoveTo (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").gameObject, iTween.Hash ("x", m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x - 14, "time", 2.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "ErrorAnimation", "oncompletetarget", this.gameObject));
                } else {
                    for (int i = 0; i < m_rightBoatList.Count; i++) {
                        m_rightBoatList [i].transform.Find ("Error").gameObject.SetActive (true);
                    }
                    for (int i = 0; i < m_leftBoatList.Count; i++) {
                        iTween.MoveTo (m_leftBoatList [i], iTween.Hash ("x", m_leftBoatList [i].transform.position.x + 14, "time", 2.0f, "EaseType", iTween.EaseType.linear));
                    }
                    for (int i = 0; i < m_rightBoatList.Count; i++) {
                        iTween.MoveTo (m_rightBoatList [i], iTween.Hash ("x", m_rightBoatList [i].transform.position.x + 14, "time", 2.0f, "EaseType", iTween.EaseType.linear));

                    }
                    iTween.MoveTo (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").gameObject, iTween.Hash ("x", m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x + 14, "time", 2.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "ErrorAnimation", "oncompletetarget", this.gameObject));
                }
            }

                
        }

    }

    // handle the boat mouse down action
    void MouseDown(GameObject sender){
        // The boat's name is its index in its side list. A name that is not an integer would make
        // int.Parse throw.
        int string1 = int.Parse (sender.name);
        // Blocks further presses and keeps the previews alive until ChangeBoatDirection clears it.
        m_down = true;
        // Hides the hover highlight on the boat that is leaving.
        sender.transform.Find ("Enter").gameObject.SetActive (false);
        // A row-one left boat moves to the right side of row one.
        if (sender.transform.parent == m_boatLeftParent.transform) {
            // The new name is the destination count before Add, which is the boat's index after it
            // is added.
            sender.name = m_rightBoatList.Count.ToString ();
            m_rightBoatList.Add (sender);
            m_leftBoatList.Remove (sender);
            // Sorting order 10 draws the travelling boat above the others; ChangeBoatDirection
            // sets it back to 5.
            sender.GetComponent<SpriteRenderer> ().sortingOrder = 10;
            sender.transform.SetParent (m_boatRightParent.transform);

            // When the left side has no boats left, the slot's Point1 is hidden.
            if(m_leftBoatList.Count == 0){
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);
            }
            // The target is the last right slot. For example, with width 1.0 and three right boats
            // after the Add, x = 1.5 + 2 * 1.05 = 3.6. ChangeBoatDirection runs with this boat
            // when the 1-second tween ends.
            iTween.MoveTo (sender, iTween.Hash ("x", 1.5f + (m_rightBoatList.Count - 1) * (m_boatWidth + 0.05f), "time", 1.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
            // Boats that were behind the moved one have shifted down one index after Remove. Each
            // is renamed one lower and slides one slot toward the bridge. For example, taking "1"
            // from 0, 1, 2 renames "2" to "1".
            for (int i = string1; i < m_leftBoatList.Count; i++) {
                m_leftBoatList [i].transform.Find ("LeftShadow").gameObject.SetActive (true);
                m_leftBoatList [i].name = (int.Parse (m_leftBoatList [i].name) - 1).ToString ();
                // Left boats have negative x, so adding one slot width moves them toward the
                // bridge.
                iTween.MoveTo (m_leftBoatList [i], iTween.Hash ("x", m_leftBoatList [i].transform.position.x + (m_boatWidth + 0.05f), "time", 1.0f, "EaseType", iTween.EaseType.linear));
            }

        } else if (sender.transform.parent == m_boatRightParent.transform) {
            // A row-one right boat moves to the left side, mirroring the branch above.
            sender.name = m_leftBoatList.Count.ToString ();
            m_leftBoatList.Add (sender);
            m_rightBoatList.Remove (sender);
            sender.GetComponent<SpriteRenderer> ().sortingOrder = 10;
            sender.transform.SetParent (m_boatLeftParent.transform);

            if(m_rightBoatList.Count == 0){
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
            }
            // The target is the last left slot. For example, with width 1.0 and two left boats
            // after the Add, x = -1.5 - 1.05 = -2.55.
            iTween.MoveTo (sender, iTween.Hash ("x", -1.5f - (m_leftBoatList.Count - 1) * (m_boatWidth + 0.05f), "time", 1.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
            // Right boats behind the moved one slide one slot toward the bridge (decreasing x) and
            // are renamed one lower.
            for (int i = string1; i < m_rightBoatList.Count; i++) {
                m_rightBoatList [i].transform.Find ("RightShadow").gameObject.SetActive (true);
                m_rightBoatList [i].name = (int.Parse (m_rightBoatList [i].name) - 1).ToString ();
                iTween.MoveTo (m_rightBoatList [i], iTween.Hash ("x", m_rightBoatList [i].transform.position.x - (m_boatWidth + 0.05f), "time", 1.0f, "EaseType", iTween.EaseType.linear));
            }
        }

        // Row two is checked separately. A row-one boat has just been parented to a row-one
        // container, so it cannot match here. The level check avoids reading the row-two
        // containers, which are null on level 0.
        if(m_currentLevel != 0 && sender.transform.parent == m_boatLeftParent1.transform){
            sender.name = m_rightBoatList0.Count.ToString ();
            m_rightBoatList0.Add (sender);
            m_leftBoatList0.Remove (sender);
            sender.GetComponent<SpriteRenderer> ().sortingOrder = 10;
            sender.transform.SetParent (m_boatRightParent1.transform);

            if(m_leftBoatList0.Count == 0){
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);
            }
            // Same slot arithmetic as row one, using the row-two lists and Point1 of row two's
            // slot.
            iTween.MoveTo (sender, iTween.Hash ("x", 1.5f + (m_rightBoatList0.Count - 1) * (m_boatWidth + 0.05f), "time", 1.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
            for (int i = string1; i < m_leftBoatList0.Count; i++) {
                m_leftBoatList0 [i].transform.Find ("LeftShadow").gameObject.SetActive (true);
                m_leftBoatList0 [i].name = (int.Parse (m_leftBoatList0 [i].name) - 1).ToString ();
                iTween.MoveTo (m_leftBoatList0 [i], iTween.Hash ("x", m_leftBoatList0 [i].transform.position.x + (m_boatWidth + 0.05f), "time", 1.0f, "EaseType", iTween.EaseType.linear));
            }
        }else if(m_currentLevel != 0 && sender.transform.parent == m_boatRightParent1.transform){
            // A row-two right boat moves to the left side of row two.
            sender.name = m_leftBoatList0.Count.ToString ();
            m_leftBoatList0.Add (sender);
            m_rightBoatList0.Remove (sender);
            sender.GetComponent<SpriteRenderer> ().sortingOrder = 10;
            sender.transform.SetParent (m_boatLeftParent1.transform);

            if(m_rightBoatList0.Count == 0){
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
            }
            iTween.MoveTo (sender, iTween.Hash ("x", -1.5f - (m_leftBoatList0.Count - 1) * (m_boatWidth + 0.05f), "time", 1.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
            for (int i = string1; i < m_rightBoatList0.Count; i++) {
                m_rightBoatList0 [i].transform.Find ("RightShadow").gameObject.SetActive (true);
                m_rightBoatList0 [i].name = (int.Parse (m_rightBoatList0 [i].name) - 1).ToString ();
                iTween.MoveTo (m_rightBoatList0 [i], iTween.Hash ("x", m_rightBoatList0 [i].transform.position.x - (m_boatWidth + 0.05f), "time", 1.0f, "EaseType", iTween.EaseType.linear));
            }
        }
    }

    // handle the boat mouse enter action
    void MouseEnter(GameObject sender){
        // Shows the hover highlight on the boat.
        sender.transform.Find ("Enter").gameObject.SetActive (true);
        // A preview grey boat is placed where the hovered boat would land on the opposite side.
        if (sender.transform.parent == m_boatLeftParent.transform) {
            this.m_greyBoat = GameObject.Instantiate (m_greyBoatPrefab);
            if (m_rightBoatList.Count != 0) {
                // The next free right slot sits at the current count. For example, two right boats
                // and width 1.0 give x = 1.5 + 2 * 1.05 = 3.6, at the height of the last right
                // boat.
                m_greyBoat.transform.position = new Vector3 (1.5f + (m_rightBoatList.Count) * (m_boatWidth + 0.05f), m_rightBoatList [m_rightBoatList.Count - 1].transform.position.y, 0);
            } else {
                // With the right side empty, the preview goes next to the bridge at x = 1.5. Its
                // height comes from the first left boat, which always exists because the hovered
                // boat is in that list.
                m_greyBoat.transform.position = new Vector3 (1.5f, m_leftBoatList [0].transform.position.y, 0);
            }
            m_greyBoatList.Add (m_greyBoat);
                
        } else if (sender.transform.parent == m_boatRightParent.transform) {
            this.m_greyBoat = GameObject.Instantiate (m_greyBoatPrefab);
            m_greyBoat.transform.localEulerAngles = new Vector3 (0, 0, 180);
            // The mirrored case: the preview is rotated like a left boat and placed at the next
            // free left slot, or at -1.5 when the left side is empty.
            if (m_leftBoatList.Count != 0) {
                m_greyBoat.transform.position = new Vector3 (-1.5f - (m_leftBoatList.Count) * (m_boatWidth + 0.05f), m_leftBoatList [m_leftBoatList.Count - 1].transform.position.y, 0);
            } else {
                m_greyBoat.transform.position = new Vector3 (-1.5f, m_rightBoatList [0].transform.position.y, 0);
            }
            m_greyBoatList.Add (m_greyBoat);

        }
        // Row-two previews go into m_greyBoatList1 so they can be destroyed separately from row
        // one's.
        if(m_currentLevel != 0 && sender.transform.parent == m_boatLeftParent1.transform){
            this.m_greyBoat = GameObject.Instantiate (m_greyBoatPrefab);
            if (m_rightBoatList0.Count != 0) {
                m_greyBoat.transform.position = new Vector3 (1.5f + (m_rightBoatList0.Count) * (m_boatWidth + 0.05f), m_rightBoatList0 [m_rightBoatList0.Count - 1].transform.position.y, 0);
            } else {
                m_greyBoat.transform.position = new Vector3 (1.5f, m_leftBoatList0 [0].transform.position.y, 0);
            }
            m_greyBoatList1.Add (m_greyBoat);

        }else if(m_currentLevel != 0 && sender.transform.parent == m_boatRightParent1.transform){
            this.m_greyBoat = GameObject.Instantiate (m_greyBoatPrefab);
            m_greyBoat.transform.localEulerAngles = new Vector3 (0, 0, 180);
            if (m_leftBoatList0.Count != 0) {
                m_greyBoat.transform.position = new Vector3 (-1.5f - (m_leftBoatList0.Count) * (m_boatWidth + 0.05f), m_leftBoatList0 [m_leftBoatList0.Count - 1].transform.position.y, 0);
            } else {
                m_greyBoat.transform.position = new Vector3 (-1.5f, m_rightBoatList0 [0].transform.position.y, 0);
            }
            m_greyBoatList1.Add (m_greyBoat);

        }
    }

    // handle the boat mouse exit action
    void MouseExit(GameObject sender){
        // The highlight is always hidden on exit.
        sender.transform.Find ("Enter").gameObject.SetActive (false);
        // Previews are destroyed only when no move is in progress. During a move they stay until
        // ChangeBoatDirection trims them.
        if(!m_down){
            for (int i = 0; i < m_greyBoatList.Count; i++) {
                Destroy (m_greyBoatList [i]);
            }
            for (int i = 0; i < m_greyBoatList1.Count; i++) {
                Destroy (m_greyBoatList1 [i]);
            }
        }
    }

    // init to a new test for section
    protected override void NewTest()
    {
        // Destroying the containers also removes the boats parented to them.
        Destroy (m_boat);
        Destroy (this.m_bgForMenu);
        Destroy (m_greyBoat);
        Destroy (m_penguin);
        Destroy (m_boatLeftParent);
        Destroy (m_boatLeftParent1);
        Destroy (m_boatRightParent);
        Destroy (m_boatRightParent1);

        // Hides both bridge points of the current test's slot, and of the row-two slot below on
        // two-row levels, so the next build starts from hidden points.
        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);

        if(m_currentLevel == 1 || m_currentLevel == 2){
            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);
        }

        // A bridge away from x = 0 was dragged by an error. The left-heavy case moved it -14, so
        // +14 restores it; otherwise -14 restores it. The lists still hold the failed check's
        // boats at this point.
        if (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x != 0) {
            if (m_leftBoatList.Count > m_rightBoatList.Count) {
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x + 14, m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.y, 0);
            } else {
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x - 14, m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.y, 0);
            }
        }
        // These lists may include boats that were merged in from row two by the check.
        for (int i = 0; i < m_leftBoatList.Count; i++) {
            Destroy (m_leftBoatList [i]);
        }
        for (int i = 0; i < m_rightBoatList.Count; i++) {
            Destroy (m_rightBoatList [i]);
        }
        for (int i = 0; i < m_greyBoatList.Count; i++) {
            Destroy (m_greyBoatList [i]);
        }
        // Every boat list is emptied so BuildSectionUI refills them from scratch.
        m_leftBoatList1.Clear ();
        m_leftBoatList2.Clear ();
        m_leftBoatList3.Clear ();
        m_rightBoatList1.Clear ();
        m_rightBoatList2.Clear ();
        m_rightBoatList3.Clear ();
        m_leftBoatList.Clear ();
        m_rightBoatList.Clear ();
        m_greyBoatList.Clear ();

        m_leftBoatList11.Clear ();
        m_leftBoatList21.Clear ();
        m_leftBoatList31.Clear ();
        m_rightBoatList11.Clear ();
        m_rightBoatList21.Clear ();
        m_rightBoatList31.Clear ();
        m_leftBoatList0.Clear ();
        m_rightBoatList0.Clear ();
        m_greyBoatList1.Clear ();
        // m_currentTest is unchanged after a failure, so the same counts are built again. With
        // m_currentTestIsCorrect false, as ErrorAnimation and RedoCurrentTest leave it, a new
        // penguin replaces the destroyed one.
        BuildSectionUI ();
        // Input is released only after the rebuild.
        m_duringAnimation = false;
        m_down = false;
        m_controlRodo = false;
    }

    // handle the reset action
    void RedoCurrentTest()
    {
        // start to mark player result in this section
        this.m_currentTestIsCorrect = false;
        // Clearing the flag first makes NewTest's rebuild spawn a fresh penguin.
        this.NewTest ();
        // If the bridge is still away from zero after NewTest, it is shifted 14 units again, with
        // the direction chosen from the rebuilt lists' counts.
        if (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x != 0) {
            if (m_leftBoatList.Count > m_rightBoatList.Count) {
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x - 14, m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.y, 0);
            } else {
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.x + 14, m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").position.y, 0);
            }
        }
    }

    // local event - wrong answer event
    void UpdatePlayerOnFailure () {
        // Passes the failure straight to the base class.
        base.UpdatePlayerOnFailure ();
    }

    // local event - finish action
    void Finish () {
        // Hides p_player before the result is reported.
        this.p_player.SetActive (false);
        if (m_currentTestIsCorrect) {
            // The test index advances only on success. CorrectAnimation calls this before building
            // the next test, so that build uses the new index.
            m_currentTest++;
            // Progress is the share of tests solved. For example, after the third success it is 3
            // / 7, about 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess ();
            base.UpdateStatusBarOnSuccess (progress);
        } else {
            // On failure the status bar gets no progress value and the index stays the same.
            UpdatePlayerOnFailure ();
            base.UpdateStatusBarOnFailure ();
        }
    }

    // wait and finish the section
    IEnumerator WaitOnFailure () {
        // Waits one second, then hands control to the base class's OnTestFinished.
        yield return new WaitForSeconds (1.0f);
        base.OnTestFinished ();
    }

    // local event - move to up action
    void MoveToUp () {
        // Finish has already advanced m_currentTest, so m_currentTest - 1 is the test that was
        // just solved, whose bridge is reset here.
        float birdgeWidth = m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find ("OpenBirdge").GetComponent<Renderer> ().bounds.size.x;

        // Swaps the world positions of children "0" and "1", then zeros the ground after its
        // 16-unit drop. The ground returns to its origin with the two backgrounds exchanged.
        m_groundPos = m_ground.transform.Find ("0").position;
        m_ground.transform.Find ("0").position = m_ground.transform.Find ("1").position;
        m_ground.transform.Find ("1").position = m_groundPos;
        m_ground.transform.position = Vector3.zero;
        // Shows the penguin's Button child and hides the Button nested inside it.
        m_penguin.transform.Find ("Button").gameObject.SetActive (true);
        m_penguin.transform.Find ("Button").Find ("Button").gameObject.SetActive (false);
        // Resets the solved slot: both points hidden, Line back on, BeeLine off.
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point0").gameObject.SetActive (false);
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point1").gameObject.SetActive (false);

        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point0").Find ("Line").gameObject.SetActive (true);
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (false);
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point1").Find ("Line").gameObject.SetActive (true);
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (false);
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point1").gameObject.SetActive (false);
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point1").gameObject.SetActive (false);

        // Restores the closed bridge sprite and hides the open one, undoing CorrectAnimation.
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").GetComponent<SpriteRenderer> ().enabled = true;

        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find ("OpenBirdge").gameObject.SetActive (false);

        // Moves each point back by half the open-bridge width minus 0.07, reversing
        // CorrectAnimation's outward shift. For example, width 2.0 gives 0.93.
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point0").position.x - 0.5f * birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point0").position.y, 0);
        m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point1").position.x + 0.5f * birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest - 1].ToString ()).Find ("Point1").position.y, 0);

        // On two-row levels, row two's slot of the solved test is reset the same way.
        if(m_currentLevel == 1 || m_currentLevel == 2){
            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point0").gameObject.SetActive (false);
            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point1").gameObject.SetActive (false);

            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point0").Find ("Line").gameObject.SetActive (true);
            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (false);
            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point1").Find ("Line").gameObject.SetActive (true);
            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (false);
            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point1").gameObject.SetActive (false);
            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point1").gameObject.SetActive (false);

            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point0").position.x - 0.5f * birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point0").position.y, 0);
            m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point1").position.x + 0.5f * birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum[m_currentTest - 1].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest - 1].ToString ()).Find ("Point1").position.y, 0);
        }



        // Destroys the containers of the solved test's boats, reached through the first and last
        // recorded boats. Those lists were filled row one first and row two last.
        Destroy (m_leftBoatList3 [0].transform.parent.gameObject);
        Destroy (m_rightBoatList3 [0].transform.parent.gameObject);
        Destroy (m_leftBoatList3 [m_leftBoatList3.Count - 1].transform.parent.gameObject);
        Destroy (m_rightBoatList3 [m_leftBoatList3.Count - 1].transform.parent.gameObject);
        // The old-boat lists are emptied so the next correct answer records only its own boats.
        m_leftBoatList3.Clear ();
        m_rightBoatList3.Clear ();
        // The scroll is over, so input is accepted again.
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    // local event - change boat direction action
    void ChangeBoatDirection (GameObject sender) {
        int numL = 0, numR = 0;
        // On arrival the boat turns to face its new side: 180 degrees on the left, 0 on the right.
        if (sender.transform.parent == this.m_boatLeftParent.transform) {
            sender.transform.localEulerAngles = new Vector3 (0, 0, 180);
        } else if (sender.transform.parent == this.m_boatRightParent.transform) {
            sender.transform.localEulerAngles = new Vector3 (0, 0, 0);
        }

        // Row-two containers exist only on levels 1 and 2, so they are compared only there.
        if(m_currentLevel ==1 || m_currentLevel ==2){
            if (sender.transform.parent == this.m_boatLeftParent1.transform) {
                sender.transform.localEulerAngles = new Vector3 (0, 0, 180);
            } else if (sender.transform.parent == this.m_boatRightParent1.transform) {
                sender.transform.localEulerAngles = new Vector3 (0, 0, 0);
            }
        }

        // Each of these checks turns on the slot's point when that side holds exactly one boat, or
        // otherwise shows the arrived boat's Anchor.
        if (m_leftBoatList.Count == 1) {
            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (true);
        } else {
            sender.transform.Find ("Anchor").gameObject.SetActive (true);
        }
        if(m_currentLevel ==1 || m_currentLevel ==2){
            if (m_leftBoatList0.Count == 1) {
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (true);
            } else {
                sender.transform.Find ("Anchor").gameObject.SetActive (true);
            }
        }
        // The same check for the right side, with Point0.
        if (m_rightBoatList.Count == 1) {
            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (true);
        } else {
            sender.transform.Find ("Anchor").gameObject.SetActive (true);
        }
        if(m_currentLevel ==1 || m_currentLevel ==2){
            if (m_rightBoatList0.Count == 1) {
                m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (true);
            } else {
                sender.transform.Find ("Anchor").gameObject.SetActive (true);
            }
        }
        // Hides both shadows on every boat and switches off the Anchor of the first boat in the
        // list, so the boat nearest the bridge has no anchor. An empty list skips the loop, so
        // index 0 is never read then.
        for (int i = 0; i < m_leftBoatList.Count; i++) {
            m_leftBoatList [i].transform.Find ("LeftShadow").gameObject.SetActive (false);
            m_leftBoatList [i].transform.Find ("RightShadow").gameObject.SetActive (false);
            m_leftBoatList [0].transform.Find ("Anchor").gameObject.SetActive (false);
            if (m_leftBoatList [i].transform.Find ("Enter").gameObject.activeSelf) {
                numL++;
            }
        }
        if(m_currentLevel ==1 || m_currentLevel ==2){
            for (int i = 0; i < m_leftBoatList0.Count; i++) {
                m_leftBoatList0 [i].transform.Find ("LeftShadow").gameObject.SetActive (false);
                m_leftBoatList0 [i].transform.Find ("RightShadow").gameObject.SetActive (false);
                m_leftBoatList0 [0].transform.Find ("Anchor").gameObject.SetActive (false);
                if (m_leftBoatList0 [i].transform.Find ("Enter").gameObject.activeSelf) {
                    numL++;
                }
            }
        }
        for (int i = 0; i < m_rightBoatList.Count; i++) {
            m_rightBoatList [i].transform.Find ("LeftShadow").gameObject.SetActive (false);
            m_rightBoatList [i].transform.Find ("RightShadow").gameObject.SetActive (false);
            m_rightBoatList [0].transform.Find ("Anchor").gameObject.SetActive (false);
            if (m_rightBoatList [i].transform.Find ("Enter").gameObject.activeSelf) {
                numR++;
            }
        }
        if(m_currentLevel ==1 || m_currentLevel ==2){
            for (int i = 0; i < m_rightBoatList0.Count; i++) {
                m_rightBoatList0 [i].transform.Find ("LeftShadow").gameObject.SetActive (false);
                m_rightBoatList0 [i].transform.Find ("RightShadow").gameObject.SetActive (false);
                m_rightBoatList0 [0].transform.Find ("Anchor").gameObject.SetActive (false);
                if (m_rightBoatList0 [i].transform.Find ("Enter").gameObject.activeSelf) {
                    numR++;
                }
            }
        }

        // Destroys every preview except the last in each list.
        for (int i = 0; i < m_greyBoatList.Count - 1; i++) {
            Destroy (m_greyBoatList [i]);
        }
        if(m_currentLevel ==1 || m_currentLevel ==2){
            for (int i = 0; i < m_greyBoatList1.Count - 1; i++) {
                Destroy (m_greyBoatList1 [i]);
            }
        }
        // Returns the boat to the normal sorting order after travelling at 10.
        sender.GetComponent<SpriteRenderer> ().sortingOrder = 5;
        // Clearing both locks lets the next boat press or penguin check through.
        m_down = false;
        m_controlRodo = false;
    }

    // play correct animation
    IEnumerator CorrectAnimation () {
        // Removes any remaining previews before the bridge opens.
        for (int i = 0; i < m_greyBoatList.Count; i++) {
            Destroy (m_greyBoatList [i]);
        }
        for (int i = 0; i < m_greyBoatList1.Count; i++) {
            Destroy (m_greyBoatList1 [i]);
        }
        // Set before Finish runs, so Finish reports success and the next build keeps the penguin.
        m_currentTestIsCorrect = true;
        // Measured once, so all the shifts below use the same half-width.
        float m_birdgeWidth = m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find ("OpenBirdge").GetComponent<Renderer> ().bounds.size.x;
        yield return new WaitForSeconds (0.5f);

        // Boats step 0.05 toward the bridge and are recorded as the solved test's boats, so they
        // can scroll away and be destroyed in MoveToUp.
        for (int i = 0; i < m_leftBoatList.Count; i++) {
            m_leftBoatList [i].transform.position = new Vector3 (m_leftBoatList [i].transform.position.x + 0.05f, m_leftBoatList [i].transform.position.y, 0);
            m_leftBoatList3.Add (m_leftBoatList [i]);
        }
        for (int i = 0; i < m_rightBoatList.Count; i++) {
            m_rightBoatList [i].transform.position = new Vector3 (m_rightBoatList [i].transform.position.x - 0.05f, m_rightBoatList [i].transform.position.y, 0);
            m_rightBoatList3.Add (m_rightBoatList [i]);
        }
        // After half a second the boats step back out. This in-and-out step, with the 0.4 s pause,
        // comes before the bridge opens.
        yield return new WaitForSeconds (0.5f);
        for (int i = 0; i < m_leftBoatList.Count; i++) {
            m_leftBoatList [i].transform.position = new Vector3 (m_leftBoatList [i].transform.position.x - 0.05f, m_leftBoatList [i].transform.position.y, 0);
        }
        for (int i = 0; i < m_rightBoatList.Count; i++) {
            m_rightBoatList [i].transform.position = new Vector3 (m_rightBoatList [i].transform.position.x + 0.05f, m_rightBoatList [i].transform.position.y, 0);
        }
        yield return new WaitForSeconds (0.4f);
        // Swaps the closed bridge sprite for the open one.
        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").GetComponent<SpriteRenderer> ().enabled = false;
        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find ("OpenBirdge").gameObject.SetActive (true);
        // Boats move outward by half the open width minus 0.07. For example, width 2.0 moves left
        // boats 0.93 left and right boats 0.93 right.
        for (int i = 0; i < m_leftBoatList.Count; i++) {
            m_leftBoatList [i].transform.position = new Vector3 (m_leftBoatList [i].transform.position.x - m_birdgeWidth * 0.5f + 0.07f, m_leftBoatList [i].transform.position.y, 0);
        }
        for (int i = 0; i < m_rightBoatList.Count; i++) {
            m_rightBoatList [i].transform.position = new Vector3 (m_rightBoatList [i].transform.position.x + m_birdgeWidth * 0.5f - 0.07f, m_rightBoatList [i].transform.position.y, 0);
        }
        // The slot points move outward by the same amount, so they stay with the boats; MoveToUp
        // undoes this.
        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").position.x + 0.5f * m_birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point0").position.y, 0);
        m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").position.x - 0.5f * m_birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos[m_currentTest].ToString ()).Find ("Point1").position.y, 0);

        if(m_currentLevel ==1 || m_currentLevel ==2){
            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").position.x + 0.5f * m_birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point0").position.y, 0);
            m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").position.x - 0.5f * m_birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum[m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1[m_currentTest].ToString ()).Find ("Point1").position.y, 0);
        }
        // After a pause the penguin rises 10 units over 2 seconds, and Finish records the success.
        yield return new WaitForSeconds (0.5f);
        iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y + 10, "time", 2.0f, "EaseType", iTween.EaseType.linear));
        Finish ();
        // Finish has already advanced m_currentTest, so this is true while tests remain. The 7
        // matches m_maxTest's starting value.
        if (m_currentTest < 7) {
            // Input stays locked through the scroll until MoveToUp clears both flags.
            m_duringAnimation = true;
            m_controlRodo = true;
            // The live lists are emptied so BuildSectionUI fills them with only the next test's
            // boats. The solved boats stay reachable through the old-boat lists.
            m_leftBoatList.Clear ();
            m_rightBoatList.Clear ();
            m_leftBoatList1.Clear ();
            m_rightBoatList1.Clear ();
            m_leftBoatList2.Clear ();
            m_rightBoatList2.Clear ();
            m_leftBoatList0.Clear();
            m_rightBoatList0.Clear();
            m_leftBoatList11.Clear();
            m_rightBoatList11.Clear();
            m_leftBoatList21.Clear();
            m_rightBoatList21.Clear();
            // Builds the next test on the other background. The penguin is kept because
            // m_currentTestIsCorrect is true.
            BuildSectionUI ();
            // The 2.1-second wait outlasts the penguin's 2-second rise before everything moves
            // down.
            yield return new WaitForSeconds (2.1f);
            iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y - 10, "time", 2.0f, "EaseType", iTween.EaseType.linear));
            // The ground, the new boats and the old boats all drop 16 units in the same 2 seconds.
            // MoveToUp runs when the ground's tween ends.
            iTween.MoveTo (m_ground, iTween.Hash ("y", m_ground.transform.position.y - 16, "time", 2.0f, "EaseType", iTween.EaseType.linear, "oncomplete", "MoveToUp", "oncompletetarget", this.gameObject));
            for (int i = 0; i < m_leftBoatList.Count; i++) {
                iTween.MoveTo (m_leftBoatList [i], iTween.Hash ("y", m_leftBoatList [i].transform.position.y - 16, "time", 2.0f, "EaseType", iTween.EaseType.linear));
            }
            for (int i = 0; i < m_rightBoatList.Count; i++) {
                iTween.MoveTo (m_rightBoatList [i], iTween.Hash ("y", m_rightBoatList [i].transform.position.y - 16, "time", 2.0f, "EaseType", iTween.EaseType.linear));
            }
            if(m_currentLevel ==1 || m_currentLevel ==2){
                for (int i = 0; i < m_leftBoatList0.Count; i++) {
                    iTween.MoveTo (m_leftBoatList0 [i], iTween.Hash ("y", m_leftBoatList0 [i].transform.position.y - 16, "time", 2.0f, "EaseType", iTween.EaseType.linear));
                }
                for (int i = 0; i < m_rightBoatList0.Count; i++) {
                    iTween.MoveTo (m_rightBoatList0 [i], iTween.Hash ("y", m_rightBoatList0 [i].transform.position.y - 16, "time", 2.0f, "EaseType", iTween.EaseType.linear));
                }
            }
            for (int i = 0; i < m_leftBoatList3.Count; i++) {
                iTween.MoveTo (m_leftBoatList3 [i], iTween.Hash ("y", m_leftBoatList3 [i].transform.position.y - 16, "time", 2.0f, "EaseType", iTween.EaseType.linear));
            }
            for (int i = 0; i < m_rightBoatList3.Count; i++) {
                iTween.MoveTo (m_rightBoatList3 [i], iTween.Hash ("y", m_rightBoatList3 [i].transform.position.y - 16, "time", 2.0f, "EaseType", iTween.EaseType.linear));
            }
        } else {
            // After the last test the penguin gets a collider and a Rigidbody2D with zero gravity,
            // and the right beacon is turned 90 degrees and placed at (0, 5.5).
            m_penguin.AddComponent<BoxCollider2D> ();
            m_penguin.AddComponent<Rigidbody2D> ().gravityScale = 0;
            p_beaconRight.transform.localEulerAngles = new Vector3 (0, 0, 90);
            p_beaconRight.transform.position = new Vector3 (0, 5.5f, 0);
           
        }
    }

    // play error animation
    IEnumerator ErrorAnimation () {
        // Removes all previews before the failure sequence.
        for (int i = 0; i < m_greyBoatList.Count; i++) {
            Destroy (m_greyBoatList [i]);
        }
        for (int i = 0; i < m_greyBoatList1.Count; i++) {
            Destroy (m_greyBoatList1 [i]);
        }
        // Cleared so that Finish reports failure and the rebuild in NewTest spawns a new penguin.
        m_currentTestIsCorrect = false;
       
        // The penguin hops 1.5 units over 0.5 seconds, and Finish runs when the hop ends.
        iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y + 1.5f, "time", 0.5f, "EaseType", iTween.EaseType.linear, "oncomplete", "Finish", "oncompletetarget", this.gameObject));
        // The 0.6-second wait lets the hop and Finish complete before the penguin is flipped.
        yield return new WaitForSeconds (0.6f);

        // Hides the middle beacon, flips the penguin, and gives it a collider and a Rigidbody2D
        // with zero gravity. The left beacon is turned 90 degrees and placed at (0, -8).
        p_beaconMiddle.SetActive (false);
        m_penguin.transform.localEulerAngles = new Vector3 (0, 0, 180);
        m_penguin.AddComponent<BoxCollider2D> ();
        m_penguin.AddComponent<Rigidbody2D> ().gravityScale = 0;
        p_beaconLeft.transform.localEulerAngles = new Vector3 (0, 0, 90);
        p_beaconLeft.transform.position = new Vector3 (0, -8, 0);
        // The flipped penguin moves down 5 units over one second.
        iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y - 5, "time", 1.0f, "EaseType", iTween.EaseType.linear));
    }
}
