/*
 * Runs a counting puzzle on a row of bird sprites: the player builds an expression such as 8 + 5 −
 * 4 by picking birds, and each pick is checked against randomly drawn operands. newPuzzle and
 * createScene build a puzzle; MouseActions takes the input, and MouseDown moves through a pick
 * stage (clicks 0, 1, 2) that records each run end in js, js1 and js2. Each pick becomes a digit
 * label that iTween carries toward its slot. The tween callbacks moveNum, goOn, goOn1,
 * BuildSumNum, moveEnd and moveEnd1 then judge the pick, lay out the next operand and finally the
 * sum. A wrong count ends in Finish on the failure path, and NewTest tears the scene down and
 * rebuilds it, keeping the operands when the test failed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks for asset loading, variable setup, UI building, mouse input
/// and new tests; the p_-prefixed members it uses, such as p_blocked, p_player, p_assetBundle and
/// p_beaconMiddle, come from that base.
/// </summary>
public class BirdExpressionsManager : SectionManager {

    /// <summary>
    /// Outlined glyphs taken from the OutLined instance in BuildSectionUI: indices 0–9 hold the
    /// digits, 10 is '+', 11 is '-' and 12 is '='. createNum and createString index into it by
    /// these positions, so the order of the Add calls must stay as it is.
    /// </summary>
    private List<GameObject> NumsPrefab = new List<GameObject>();

    /// <summary>
    /// Number of correctly finished tests; Finish divides it by m_maxTest for the status bar, and
    /// its parity picks the operator on levels 1, 2 and 4.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set false by a wrong count or a redo; newPuzzle then keeps the previous operands so the same
    /// puzzle returns, and NewTest uses it to restore AAS.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True while a label or line animation runs; MouseActions and MouseDown ignore input until
    /// goOn or NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;
    private bool m_buttonFlag;
    private bool bCorrect = true;

    private int m_currentLevel;
    private GameObject telegraphPolePrefab;
    private GameObject BirdPrefab;
    private GameObject NumLabelPrefab;
    private GameObject NumPrefab;
    private GameObject m_outLinedPrefab;
    private GameObject m_bgPrefab;
    private GameObject m_bg;
    private GameObject m_outLined;
    private GameObject telegraphPole;
    private GameObject NumLabel;
    private GameObject Button;
    /// <summary>
    /// Puzzle operands drawn by newPuzzle; moveNum compares the player's first, second and third
    /// counts with addend, augend and augend1 in turn.
    /// </summary>
    private int sum;
    /// <summary>
    /// Previous level-0 target, kept so the next target is drawn different from it.
    /// </summary>
    private int sum1;
    private int addend;
    private int augend;
    private int augend1;
    private int m_tempAddend;
    private int m_tempAugend;
    /// <summary>
    /// Length of the current run after the last pick (its end index plus one); MouseEnter and
    /// MouseExit compare the hovered index with it to choose between an add preview and a delete
    /// preview.
    /// </summary>
    private int xunhuanshu;

    /// <summary>
    /// Birds in row order; each is named by its index, which MouseActions and MouseDown parse back
    /// with int.Parse.
    /// </summary>
    private List<GameObject> BirdArray = new List<GameObject>();
    /// <summary>
    /// Parent of all birds; MouseActions and MouseDown recognise a bird click by this parent's
    /// name.
    /// </summary>
    GameObject BirdRect;
    /// <summary>
    /// Working label object, reassigned for each operand slot holder, each moving count label and
    /// the sum label.
    /// </summary>
    GameObject sunRect;
    /// <summary>
    /// Containers that createNum makes for the sum digits and for the first, second and third
    /// operand digits; goOn slides them left to make room for the next slot.
    /// </summary>
    GameObject sumNum;
    GameObject addendNum;
    GameObject augendNum;
    GameObject augendNum1;

    /// <summary>
    /// '=' glyphs from createString plus any digits created for a holder named NumHe; moveEnd1
    /// restyles the '=' at index 0.
    /// </summary>
    private List<GameObject> NumHe = new List<GameObject>();
    /// <summary>
    /// Guard for the delete preview: MouseEnter runs the deleteBird swap only while this is true
    /// and then clears it, and MouseExit undoes the swap and sets it again. Because MouseActions
    /// calls MouseEnter once per bird up to the hovered one, this makes the swap run once per
    /// hover.
    /// </summary>
    private bool KZ = true;
    /// <summary>
    /// Glyphs of the first, second and third operand slots in creation order: tens digit, ones
    /// digit, then the sign, because createNum runs before createString.
    /// </summary>
    private List<GameObject> NumJ = new List<GameObject>();
    private List<GameObject> NumBJ = new List<GameObject>();
    private List<GameObject> NumBJ1 = new List<GameObject>();
    /// <summary>
    /// Glyphs attached to the label that is currently moving; the wrong-answer path restyles them,
    /// and moveEnd1 restyles the sum digits through it.
    /// </summary>
    private List<GameObject> move = new List<GameObject>();
    /// <summary>
    /// Endpoints for drawBundleLines: start points are temporary objects that tween toward the
    /// label, and end points are bird sprites. Both lists are filled over the same bird range, so
    /// index i pairs them.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
    /// <summary>
    /// Pick stage: 0 expects the first count, 1 the second, 2 the third. MouseDown advances it and
    /// wraps 2 back to 0, so the callbacks see 1, 2 and then 0 when handling the first, second and
    /// third answer.
    /// </summary>
    int clicks;
    /// <summary>
    /// Run ends (bird index plus one) recorded at the first, second and third pick; their
    /// differences give the counts that moveNum judges.
    /// </summary>
    int js = 0;
    int js1 = 0;
    int js2 = 0;
    /// <summary>
    /// Correct tests needed to fill the status bar.
    /// </summary>
    int m_maxTest = 7;

    /// <summary>
    /// While true, Update redraws the lines every frame so they follow their tweening start points.
    /// </summary>
    bool m_isDrawLine = false;
    /// <summary>
    /// Index of the bird most recently handled by MouseDown, MouseEnter or MouseExit.
    /// </summary>
    int coverNum;
    VectorLine line;
    VectorLine line1;
    /// <summary>
    /// Lines of the current frame; drawBundleLines destroys and refills it on each call.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every line that drawBundleLines builds.
    /// </summary>
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };

    List<VectorLine> ListLines1 = new List<VectorLine>();
    Vector2[] linePoints1 = { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Final position of the sum label, saved in goOn1 and used by PrepareSumDrawLine and moveEnd
    /// as its destination.
    /// </summary>
    Vector3 m_tempPos;

    /// <summary>
    /// Tablet only: the bird tapped as a pending choice, which the confirm button commits; null
    /// while nothing is pending.
    /// </summary>
    GameObject m_iosObj = null;

    enum AddAndSubtract
    {
        add,
        subtract,
    }

    /// <summary>
    /// Operator of the step being answered; goOn1 flips it between the second and third operand on
    /// levels 4 and 5, so NewTest must restore it before a replay.
    /// </summary>
    AddAndSubtract AAS;

    GameObject m_confirmedResult;

    /// <summary>
    /// Use this to initialize stuff
    /// </summary>
    private void Start () {
        // Order matters: LoadFont writes into prefabs that LoadAssetBundle has just loaded, and
        // BuildSectionUI relies on the level that InitGameVariables reads.
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }


	// Update is called once per frame
	void Update () {
        // While lines are active they are rebuilt each frame; otherwise any remaining VectorCanvas
        // object is destroyed so no lines stay on screen.
        if (p_blocked == false) {
            if (m_isDrawLine)
            {
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }
            else
            {
                if (GameObject.Find("VectorCanvas"))
                {
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
        }
    }

    /// <summary>
    /// Load prefabs from asset bundle
    /// </summary>
    protected override void LoadAssetBundle() {
        // Prefabs are looked up by asset name; the as-cast yields null when an asset is missing or
        // is not a GameObject.
        BirdPrefab = p_assetBundle.LoadAsset("Bird") as GameObject;
        NumLabelPrefab = p_assetBundle.LoadAsset("NumLabel") as GameObject;
        NumPrefab = p_assetBundle.LoadAsset("Num") as GameObject;
        m_outLinedPrefab = p_assetBundle.LoadAsset("OutLined") as GameObject;
        m_bgPrefab = p_assetBundle.LoadAsset("lvyiao") as GameObject;
    }

    /// <summary>
    /// Set all texts to chinese
    /// </summary>
    protected void LoadFont() {
        // Changes the prefabs themselves, so every label instantiated from them later inherits the
        // font and its material.
        Font font = ResourceManager.Instance.defaultChineseFont;
        NumLabelPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        NumLabelPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;
        NumPrefab.GetComponent<TextMesh>().font = font;
        NumPrefab.GetComponent<MeshRenderer>().material = font.material;   
    }
    
    /// <summary>
    /// Initialize game variables
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        // Starting as correct makes the first newPuzzle draw fresh operands instead of keeping the
        // default zeros.
        m_currentTestIsCorrect = true;
    }

    /// <summary>
    /// Create playground and textures
    /// </summary>
    protected override void BuildSectionUI()
    {

        // Runs at start and again from NewTest after the background and outline objects were
        // destroyed, so both are recreated and NumsPrefab is refilled here.
        ChangeiOSConfirmButton(false);
        p_player.transform.position = new Vector3(
                p_player.transform.position.x,
                -4.18f,
                -3f);

        m_bg = Instantiate(m_bgPrefab);
        m_bg.name = "bg";
        // Levels above 1 use 20 smaller birds, so the bigBG child replaces the default background
        // sprite.
        if (m_currentLevel > 1)
        {
            m_bg.GetComponent<SpriteRenderer>().enabled = false;
            m_bg.transform.Find("bigBG").gameObject.SetActive(true);
        }

        m_outLined = Instantiate(m_outLinedPrefab);

        // Digits go in first so that a glyph's index in NumsPrefab equals its digit value.
        for (int i = 0; i < 10; i++)
        {
            NumsPrefab.Add(m_outLined.transform.Find(i.ToString()).gameObject);
        }

        NumsPrefab.Add(m_outLined.transform.Find("+").gameObject);
        NumsPrefab.Add(m_outLined.transform.Find("-").gameObject);
        NumsPrefab.Add(m_outLined.transform.Find("=").gameObject);
        // newPuzzle needs NumsPrefab filled, because createScene builds the first operand's glyphs
        // from it.
        newPuzzle();   
    }

    /// <summary>
    /// Handles the mouse actions.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="eventString">Mouse state.</param>
    protected override void MouseActions(GameObject sender, string eventString) {
        // Input is dropped while an animation runs, before the base class sees it.
        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        // redo button
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }
        // Other status bar elements are handled only by the base class.
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        // Any other sender is treated as a bird whose name is its index in BirdArray.
        if (sender != p_iOSConfirmButton)
        {
            int coverNum = int.Parse(sender.name);
            if (sender.transform.parent.name == "BirdRect" && m_buttonFlag == false)
            {
                // Desktop: a click commits the pick at once. Tablet: a tap only previews it, and
                // the confirm button commits it later.
                if (eventString == "down" && m_duringAnimation == false && ResourceManager.Instance.isTablet == false)
                {
                    MouseDown(sender);
                }
                else if (m_duringAnimation == false)
                {
                    // Hover effects cover birds 0 through the hovered one, so MouseEnter or
                    // MouseExit runs once per bird; hovering bird 3 calls them for birds 0, 1, 2
                    // and 3.
                    for (int i = 0; i <= coverNum; i++)
                    {
                        Transform temp = BirdArray[i].transform;
                        if (eventString == "enter" || (eventString == "down" && ResourceManager.Instance.isTablet == true))
                        {
                            // On tablet the previous preview is cleared first: before each enter,
                            // birds from i up to the old tapped index are exited. After moving
                            // from bird 6 to bird 3, birds 0–3 are highlighted and birds 4–6 are
                            // cleared.
                            if (m_iosObj)
                            {
                                for (int j = i; j <= int.Parse(m_iosObj.name); j++)
                                {
                                    MouseExit(BirdArray[j].transform, m_iosObj, j);
                                }
                            }
                            MouseEnter(temp, sender, i);
                            if (ResourceManager.Instance.isTablet == true)
                            {
                                m_iosObj = sender;
                                ChangeiOSConfirmButton(true);
                            }
                        }
                        else if (eventString == "exit" && ResourceManager.Instance.isTablet == false)
                        {
                            MouseExit(temp, sender, i);
                        }
                    }
                }
            }
        }
        else
        {
            // The confirm button commits the pending tablet choice: it hides the button, clears
            // m_iosObj and sends the stored bird through MouseDown as if it had been clicked.
            if (ResourceManager.Instance.isTablet == true && sender == p_iOSConfirmButton && m_iosObj.transform.parent.name == "BirdRect" && m_buttonFlag == false && eventString == "down" && m_duringAnimation == false)
            {
                sender = m_iosObj;
                ChangeiOSConfirmButton(false);
                m_iosObj = null;
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Commits a pick at bird coverNum according to clicks. Stage 0 turns the hover label into the
    /// first count. Later stages create a count label above the added or removed birds and animate
    /// it toward its operand slot, where moveNum judges it when the tween ends.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        coverNum = int.Parse(sender.name);
        if (sender.transform.parent.name == "BirdRect" && m_buttonFlag == false)
        {
            if (clicks == 0)
            {
                // NumLabel exists only if a hover created it, so a first click with no preceding
                // enter does nothing.
                if (NumLabel) {
                    js = coverNum + 1; xunhuanshu = js;
                    clicks++;
                    m_duringAnimation = true;
                    for (int i = 0; i < BirdArray.Count; i++)
                    {
                        // Birds after the chosen one lose their white sprite, so only the green
                        // run of js birds remains visible.
                        if (i > coverNum)
                        {
                            BirdArray[i].transform.Find("whiteBird").gameObject.SetActive(false);
                        }
                    }
                    
                    // The hover label becomes a moving label: its sprite and text are removed, and
                    // createNum attaches outlined digits to it. Because its name is now 'Move',
                    // createNum keeps the object instead of destroying it.
                    Destroy(NumLabel.GetComponent<SpriteRenderer>());                   
                    Destroy(NumLabel.transform.Find("Num").gameObject);
                    NumLabel.name = "Move";
                    move.Clear();
                    createNum(NumLabel, coverNum + 1, 1);
                        // The label stops 1 unit below the first operand's slot; moveNum then
                        // compares js with the expected count.
                        if (m_currentLevel == 0)
                        {
                        iTween.MoveTo(NumLabel, iTween.Hash("x", NumJ[0].transform.position.x, "y", NumJ[0].transform.position.y - 1f, "easeType", "linear",
                                                                                   "speed", 5f, "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
                    }
                    if (m_currentLevel == 1 || m_currentLevel == 2) {
                        iTween.MoveTo(NumLabel, iTween.Hash("x", NumJ[0].transform.position.x, "y", NumJ[0].transform.position.y - 1f, "easeType", "linear",
                                                                               "speed", 5f, "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(NumLabel, iTween.Hash("x", NumJ[0].transform.position.x, "y", NumJ[0].transform.position.y - 1f, "easeType", "linear",
                                                                                 "speed", 6f, "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
                    }
                }
            }
            else if (clicks == 1)
            {
                clicks++;
                js1 = coverNum + 1; xunhuanshu = js1;
                m_duringAnimation = true;
                KZ = true;
                // A pick past the run end adds birds; a pick at or before the run end removes
                // birds from the pick to the run end.
                if (coverNum > js - 1)
                {
                    // trans is the middle of the added range. Example: js 5 and pick 7 add birds
                    // 5–7 (count 3), trans = 3/2 + 4 = 5, and the odd count centres on bird trans
                    // + 1 = 6. With pick 8 the count is 4, trans = 6, and the label sits a
                    // level-specific offset right of bird 6.
                    int trans = (coverNum - js + 1) / 2 + js - 1;

                    sunRect = Instantiate(NumPrefab);
                    if (m_currentLevel == 1 || m_currentLevel == 2) {
                        if (m_currentLevel == 1)
                        {
                            if ((coverNum - js + 1) % 2 == 1)
                            {
                                sunRect.transform.position = new Vector3(BirdArray[trans + 1].transform.position.x, BirdArray[trans].transform.position.y + 2f, 0f);
                            }
                            else
                            {
                                sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0.625f, BirdArray[trans].transform.position.y + 2f, 0f);
                            }
                        }
                        else if(m_currentLevel == 2)
                        {
                            if ((coverNum - js + 1) % 2 == 1)
                            {
                                sunRect.transform.position = new Vector3(BirdArray[trans + 1].transform.position.x, BirdArray[trans].transform.position.y + 2f, 0f);
                            }
                            else
                            {
                                sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0.4375f, BirdArray[trans].transform.position.y + 2f, 0f);
                            }
                        }
                    }
                    else
                    {
                        if ((coverNum - js + 1) % 2 == 1)
                        {
                            sunRect.transform.position = new Vector3(BirdArray[trans + 1].transform.position.x, BirdArray[trans].transform.position.y + 2f, 0f);
                        }
                        else
                        {
                            sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0.35f, BirdArray[trans].transform.position.y + 2f, 0f);
                        }
                    }
                    // Only the position is kept: the text mesh goes, and the label is 0.5 higher,
                    // filled with glyphs for the added count and a '+' placed 0.9 to the left.
                    Destroy(sunRect.GetComponent<TextMesh>());
                    sunRect.name = "Move";
                    sunRect.transform.position = new Vector3(sunRect.transform.position.x, sunRect.transform.position.y+0.5f, 0f);
                    move.Clear();
                    createNum(sunRect, coverNum - js + 1, 1);
                    createString(sunRect, "+", 1);
                    // On levels above 0 the label stays hidden until PrepareDrawLine has pulled
                    // lines from the added birds onto it.
                    if (m_currentLevel != 0)
                    {
                        sunRect.SetActive(false);
                        StartCoroutine(PrepareDrawLine(js, js1));
                    }
                }
                else
                {
                    // Removal includes the picked bird, so the run shrinks to coverNum birds.
                    // Example: js 8 and pick 5 give js1 6, remove birds 5–7 and leave 5 birds.
                    xunhuanshu--;
                    // trans locates the middle of the removed birds: js 8 and js1 6 give trans = 5
                    // + (8 − 6 − 1)/2 = 5, and the odd remainder puts the label right of bird 6.
                    // When js − js1 − 1 is 0, two birds are removed and the label goes right of
                    // bird trans.
                    int trans = js1 - 1 + ((js - js1 - 1) / 2);
                    sunRect = Instantiate(NumPrefab);
                    if (m_currentLevel == 1 || m_currentLevel == 2) {
                        if (js - js1 - 1 == 0) {
                            sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0.625f + 0.5f, BirdArray[trans].transform.position.y + 1.8f - 0.5f, 0f);
                        }
                        else if ((js - js1 - 1) % 2 == 1)
                        {
                            sunRect.transform.position = new Vector3(BirdArray[trans + 1].transform.position.x + 0.5f, BirdArray[trans].transform.position.y + 1.8f - 0.5f, 0f);
                        }
                        else
                        {
                            sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0.5f, BirdArray[trans].transform.position.y + 1.8f - 0.5f, 0f);
                        }
                    }
                    else
                    {
                        if ((js - js1 - 1) % 2 == 1)
                        {
                            sunRect.transform.position = new Vector3(BirdArray[trans + 1].transform.position.x + 0.25f, BirdArray[trans].transform.position.y + 1.8f - 0.5f, 0f);
                        }
                        else
                        {
                            sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0.35f + 0.25f, BirdArray[trans].transform.position.y + 1.8f - 0.5f, 0f);
                        }                       
                    }
                    Destroy(sunRect.GetComponent<TextMesh>());
                    sunRect.name = "Move";
                    move.Clear();
                    // PencilToNum fades the removed birds, then fills the label with the count and
                    // a '-' and sends it toward the second slot.
                    StartCoroutine(PencilToNum(js1 - 1, js - 1));
                }

            }
            else if (clicks == 2)
            {
                // On level-4 odd tests the second step was a subtraction, which leaves js1 one
                // above the run length; decrementing it makes the third count measure from the
                // real run end.
                if (m_currentLevel == 4 && m_currentTest % 2 != 0) { js1 -= 1; }
                // clicks wraps to 0 here, so the callbacks see 0 when they handle the third
                // answer.
                clicks = 0;
                js2 = coverNum + 1; xunhuanshu = js2;
                m_duringAnimation = true;
                KZ = true;
                if (coverNum > js1 - 1)
                {
                    // Same centring rule as the second pick, with js1 as the run end: an odd added
                    // count centres on bird trans + 1, an even one sits 0.35 right of bird trans.
                    int trans = (coverNum - js1 + 1) / 2 + js1 - 1;

                    sunRect = Instantiate(NumPrefab);

                    if ((coverNum - js1 + 1) % 2 == 0)
                    {
                        sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0.35f, BirdArray[trans].transform.position.y + 2f, 0f);
                    }
                    else
                    {
                        sunRect.transform.position = new Vector3(BirdArray[trans + 1].transform.position.x, BirdArray[trans].transform.position.y + 2f, 0f);
                    }

                    Destroy(sunRect.GetComponent<TextMesh>());
                    sunRect.name = "Move";
                    move.Clear();
                    // Both branches build the same hidden '+' label and start the line animation
                    // for birds js1 through coverNum.
                    if (AAS == AddAndSubtract.subtract)
                    {
                        createNum(sunRect, coverNum - js1 + 1, 1);
                        createString(sunRect, "+", 1);
                        
                        sunRect.SetActive(false);
                        StartCoroutine(PrepareDrawLine(js1, js2));
                    }
                    else
                    {
                        createNum(sunRect, coverNum - js1 + 1, 1);
                        createString(sunRect, "+", 1);
                        
                        sunRect.SetActive(false);
                        StartCoroutine(PrepareDrawLine(js1, js2));
                    }
                }
                else
                {
                    // Same removal centring as the second pick, measured from the pick up to js1.
                    int trans = js2 - 1 + ((js1 - js2 - 1) / 2);
                    sunRect = Instantiate(NumPrefab);
                    if ((js1 - js2 - 1) == 0)
                    {
                        sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0, BirdArray[trans].transform.position.y + 2f - 0.5f, 0f);
                    }
                    else if ((js1 - js2) % 2 == 0)
                    {
                        sunRect.transform.position = new Vector3(BirdArray[trans].transform.position.x + 0.35f + 0.25f, BirdArray[trans].transform.position.y + 2f - 0.5f, 0f);
                    }
                    else
                    {
                        sunRect.transform.position = new Vector3(BirdArray[trans + 1].transform.position.x, BirdArray[trans].transform.position.y + 2f - 0.5f, 0f);
                    }
                    Destroy(sunRect.GetComponent<TextMesh>());
                    sunRect.name = "Move";
                    move.Clear();
                    // With AAS still add, a leftward pick gets its count glyphs directly and
                    // PencilToNum is not started.
                    if (AAS == AddAndSubtract.add)
                    {
                        createNum(sunRect, js1 - js2 + 1, 1);
                    }
                    else
                    {
                        StartCoroutine(PencilToNum(js2 - 1, js1 - 1));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the hover preview to bird i. At stage 0 the bird turns green, and a count label
    /// appears above the hovered bird. Later stages show an AddBird overlay past the run end, or a
    /// deleteBird overlay from the hovered bird to the run end.
    /// </summary>
    private void MouseEnter(Transform trans, GameObject sender, int i)
    {
        coverNum = int.Parse(sender.name);
        if (clicks == 0)
        {
            trans.transform.Find("greenBird").gameObject.SetActive(true);
            trans.transform.Find("whiteBird").gameObject.SetActive(false);
            // Only the hovered bird gets the label, and its text is the run length, the index plus
            // one.
            if (i == coverNum)
            {
                NumLabel = Instantiate(NumLabelPrefab);
                // Levels above 1 use birds scaled to 0.7, so the label is placed with a smaller
                // fixed offset; the height is read from the unscaled prefab.
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    NumLabel.transform.position = new Vector3(sender.transform.position.x,
                        sender.transform.position.y + BirdPrefab.transform.Find("whiteBird").GetComponent<Renderer>().bounds.size.y * 0.7f + 0.18f, 0f);
                }
                else
                {
                    NumLabel.transform.position = new Vector3(sender.transform.position.x,
                        sender.transform.position.y + BirdPrefab.transform.Find("whiteBird").GetComponent<Renderer>().bounds.size.y * 0.7f + 0.13f - 0.2f, 0f);
                }
                NumLabel.transform.Find("Num").GetComponent<TextMesh>().text = (coverNum + 1).ToString();
            }

        }
        else if (coverNum > xunhuanshu - 1)
        {
            if (i > xunhuanshu - 1)
            {
                trans.transform.Find("AddBird").gameObject.SetActive(true);
            }

        }
        else if (KZ)
        {
            KZ = false;
            for (int j = coverNum; j < xunhuanshu; j++)
            {
                BirdArray[j].transform.Find("greenBird").gameObject.SetActive(false);
                BirdArray[j].transform.Find("deleteBird").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reverses MouseEnter's preview for bird i; at stage 0 it also destroys the hover label, which
    /// the next enter recreates.
    /// </summary>
    private void MouseExit(Transform trans, GameObject sender, int i)
    {
        coverNum = int.Parse(sender.name);
        if (clicks == 0)
        {
            trans.transform.Find("whiteBird").gameObject.SetActive(true);
            trans.transform.Find("greenBird").gameObject.SetActive(false);
            Destroy(NumLabel);

        }
        else if (coverNum > xunhuanshu - 1)
        {
            if (i > xunhuanshu - 1)
            {
                trans.transform.Find("AddBird").gameObject.SetActive(false);
            }

        }
        else if (KZ == false)
        {
            KZ = true;
            for (int j = coverNum; j < xunhuanshu; j++)
            {
                BirdArray[j].transform.Find("greenBird").gameObject.SetActive(true);
                BirdArray[j].transform.Find("deleteBird").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Start a new puzzle regardless of if the test is correct
    /// </summary>
    protected override void NewTest()
    {
        // Removes everything the previous puzzle created before BuildSectionUI rebuilds the scene.
        // NumsPrefab is cleared as well, because its entries belonged to the destroyed outline
        // object.
        if (BirdRect)
        {
            Destroy(BirdRect);
        }
        if(sumNum)
        {
            Destroy(sumNum);
        }
        if (addendNum)
        {
            Destroy(addendNum);
        }
        if (augendNum)
        {
            Destroy(augendNum);
        }
        if (augendNum1)
        {
            Destroy(augendNum1);
        }
        if (sunRect)
        {
            Destroy(sunRect);
        }
        for (int i = 0; i < move.Count; i++)
        {
            Destroy(move[i]);
        }
        for (int i = 0; i < NumHe.Count; i++)
        {
            Destroy(NumHe[i]);
        }
        if (Button)
        {
            Destroy(Button);
        }
        Destroy(NumLabel);
        Destroy(m_bg);
        Destroy(m_outLined);
        move.Clear();
        NumHe.Clear();
        NumJ.Clear();
        NumBJ.Clear();
        NumBJ1.Clear();
        NumsPrefab.Clear();
        // A replay keeps the old operands, but goOn1 may have flipped AAS mid-puzzle. This
        // restores the starting operator: add for level-4 even tests and every level-5 test,
        // subtract for level-4 odd tests.
        if (m_currentTestIsCorrect == false)
        {
            if (m_currentTest % 2 == 0)
            {
                if (m_currentLevel == 4 || m_currentLevel == 5)
                {
                    AAS = AddAndSubtract.add;
                }
            }
            if (m_currentTest % 2 != 0)
            {
                if (m_currentLevel == 4)
                {
                    AAS = AddAndSubtract.subtract;
                }
                if (m_currentLevel == 5)
                {
                    AAS = AddAndSubtract.add;
                }
            }
        }
        BuildSectionUI();
        // Input reopens only after the new scene exists.
        m_duringAnimation = false;
        m_buttonFlag = false;
    }

    /// <summary>
    /// Redo current test on red button
    /// </summary>
    private void RedoCurrentTest() {
        // Marking the test failed makes newPuzzle keep the same operands.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Update player on wrong puzzle
    /// </summary>
    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Update player and status bar on puzzle complete
    /// </summary>
    private void Finish() {
        // Success advances the counter before computing progress: the third correct test gives 3/7
        // ≈ 0.43, and the seventh gives 1.
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else {
            // Failure leaves m_currentTest unchanged, so the same test number and its operator
            // parity come back.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Coroutine that waits one second before calling OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
    /// <summary>
    /// Animates a subtraction. It fades the deleteBird overlays of birds num..num1 to transparent
    /// over 0.5 s, then fills sunRect with the removed count num1 − num + 1 and a '-', and tweens
    /// it to 1 unit below the operand slot, where moveNum takes over.
    /// </summary>
    IEnumerator PencilToNum(int num, int num1)
    {
        for (int i = num; i <= num1; i++)
        {
            iTween.ColorTo(BirdArray[i].transform.Find("deleteBird").gameObject, iTween.Hash("a", 0, "time", 0.5f, "easeType", "linear"));
        }
        yield return new WaitForSeconds(0.5f);
        createNum(sunRect, num1 - num + 1, 1);
        createString(sunRect, "-", 1);
        yield return new WaitForSeconds(0.3f);
        // clicks has already moved on: 2 after a second pick selects slot NumBJ, and 0 after a
        // third pick selects NumBJ1.
        if (clicks != 0)
        {
            iTween.MoveTo(sunRect, iTween.Hash("x", NumBJ[0].transform.position.x, "y", NumBJ[0].transform.position.y - 1f, "easeType", "linear",
                                                                                                    "speed", 5f, "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
        }
        else
        {
            iTween.MoveTo(sunRect, iTween.Hash("x", NumBJ1[0].transform.position.x, "y", NumBJ1[0].transform.position.y - 1f, "easeType", "linear",
                                                                                                     "speed", 5f, "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
        }

    }

    /// <summary>
    /// Animates an addition for birds num..num1 − 1, the added ones (5, 6 and 7 for num 5 and num1
    /// 8). Each gets a line from a point above its AddBird sprite; the point tweens onto the hidden
    /// label over 0.5 s while Update redraws the lines.
    /// </summary>
    IEnumerator PrepareDrawLine(int num, int num1)
    {
        for (int i = 0; i < BirdArray.Count; i++)
        {
            if (i >= num && i <= num1 - 1)
            {
                // Temporary objects serve as moving line starts and are destroyed once drawing
                // stops.
                GameObject temp = new GameObject(i.ToString());
                temp.transform.position = BirdArray[i].transform.Find("AddBird").position + new Vector3(0f, 0.2f + (BirdArray[i].transform.Find("AddBird").GetComponent<Renderer>().bounds.size.y * 0.5f * 0.8f), 0f);
                m_lineStartPos.Add(temp);
            }
        }
        for (int i = 0; i < BirdArray.Count; i++)
        {
            if (i >= num && i <= num1 - 1)
            {
                m_lineEndPos.Add(BirdArray[i].transform.Find("AddBird").gameObject);
            }
        }
        // Enabled only after both lists are filled, because drawBundleLines indexes them in pairs.
        m_isDrawLine = true;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", sunRect.transform.position.x, "y", sunRect.transform.position.y - 0.5f, "time", 0.5f, "easeType", "linear"));
        }
        yield return new WaitForSeconds(0.5f);
        // The label appears when the lines meet it; 0.3 s later drawing stops, and Update removes
        // the line canvas.
        sunRect.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        yield return new WaitForSeconds(0.3f);
        // Nonzero clicks means the second slot NumBJ is the target, zero means the third slot
        // NumBJ1; moveNum judges the label on arrival.
        if (clicks != 0)
        {
            iTween.MoveTo(sunRect, iTween.Hash("x", NumBJ[0].transform.position.x, "y", NumBJ[0].transform.position.y - 1f, "easeType", "linear",
                                                                                                    "speed", 5f, "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
        }
        else
        {
            iTween.MoveTo(sunRect, iTween.Hash("x", NumBJ1[0].transform.position.x, "y", NumBJ1[0].transform.position.y - 1f, "easeType", "linear",
                                                                                                     "speed", 5f, "oncomplete", "moveNum", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Same line animation for the final result over birds num..num1 − 1 of the green run;
    /// afterwards the sum label travels to m_tempPos with moveEnd as its callback.
    /// </summary>
    IEnumerator PrepareSumDrawLine(int num, int num1)
    {
        for (int i = 0; i < BirdArray.Count; i++)
        {
            if (i >= num && i <= num1 - 1)
            {
                GameObject temp = new GameObject(i.ToString());
                temp.transform.position = BirdArray[i].transform.Find("greenBird").position + new Vector3(0f, 0.2f + (BirdArray[i].transform.Find("greenBird").GetComponent<Renderer>().bounds.size.y * 0.5f * 0.8f), 0f);
                m_lineStartPos.Add(temp);
            }
        }
        for (int i = 0; i < BirdArray.Count; i++)
        {
            if (i >= num && i <= num1 - 1)
            {
                m_lineEndPos.Add(BirdArray[i].transform.Find("greenBird").gameObject);
            }
        }
        m_isDrawLine = true;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            // Ten or more lines mean a two-digit label whose tens glyph sits at the label position
            // and whose ones glyph sits 0.6 right. The line ends are therefore shifted right,
            // toward the middle of the number.
            if (m_lineStartPos.Count >= 10)
            {
                if (m_currentLevel == 1)
                {
                    iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", sunRect.transform.position.x + 0.25f, "y", sunRect.transform.position.y - 0.56f, "time", 0.5f, "easeType", "linear"));
                }
                else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4 || m_currentLevel == 5)
                {
                    if (m_lineStartPos.Count % 2 == 0)
                    {
                        iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", sunRect.transform.position.x + 0.190f + 0.125f, "y", sunRect.transform.position.y - 0.5f, "time", 0.5f, "easeType", "linear"));
                    }
                    else
                    {
                        iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", sunRect.transform.position.x + 0.190f + 0.125f, "y", sunRect.transform.position.y - 0.5f, "time", 0.5f, "easeType", "linear"));
                    }
                }
            }
            else
            {
                iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", sunRect.transform.position.x, "y", sunRect.transform.position.y - 0.5f, "time", 0.5f, "easeType", "linear"));
            }

        }
        yield return new WaitForSeconds(0.5f);
        sunRect.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(sunRect, iTween.Hash("x", m_tempPos.x, "y", m_tempPos.y - 1f, "easeType", "linear",
                                                  "speed", 7f, "oncomplete", "moveEnd", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Draws the operands for the current level and builds the row; after a failed test the
    /// previous values are kept, so the same puzzle returns. UnityEngine.Random.Range with int
    /// bounds excludes the upper bound, so Range(1, 11) yields 1–10.
    /// </summary>
    void newPuzzle()
    {
        clicks = 0;
        bCorrect = true;
        if (m_currentLevel == 0)
        {
            if (m_currentTestIsCorrect)
            {
                {
                    sum = UnityEngine.Random.Range(1, 11);
                    // Redraws until the level-0 target differs from the previous one.
                    while (sum == sum1)
                    {
                        sum = UnityEngine.Random.Range(1, 11);
                    }
                    sum1 = sum;
                }
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            if (m_currentTestIsCorrect)
            {
                // Levels 1 and 2 alternate: even tests ask addend + augend, odd tests ask addend −
                // augend.
                if (m_currentTest % 2 == 0)
                {
                    AAS = AddAndSubtract.add;
                }
                else
                {
                    AAS = AddAndSubtract.subtract;
                }
                if (m_currentLevel == 1)
                {
                    addend = UnityEngine.Random.Range(4, 7);
                    augend = UnityEngine.Random.Range(1, 6);
                    sum = addend + augend;
                }
                else if (m_currentLevel == 2)
                {
                    addend = UnityEngine.Random.Range(7, 10);
                    augend = UnityEngine.Random.Range(1, 6);
                    sum = addend + augend;
                }
                // Redraws while level 1's sum would exceed its 10 birds, while addend − augend
                // would not be positive, or while augend equals m_tempAugend. Level 2 sums reach
                // at most 9 + 5 = 14, which fits its 20 birds.
                while ((m_currentLevel == 1 && sum > 10) || (addend - augend <= 0||augend == m_tempAugend))
                {
                    if (m_currentLevel == 1)
                    {
                        addend = UnityEngine.Random.Range(4, 7);
                        augend = UnityEngine.Random.Range(1, 6);
                        sum = addend + augend;
                    }
                    else if (m_currentLevel == 2)
                    {
                        addend = UnityEngine.Random.Range(7, 10);
                        augend = UnityEngine.Random.Range(1, 6);
                        sum = addend + augend;
                    }
                }
                m_tempAddend = addend;
            }
        }
        else if (m_currentLevel == 3)
        {
            AAS = AddAndSubtract.add;
            if (m_currentTestIsCorrect)
            {
                addend = UnityEngine.Random.Range(7, 10);
                augend = UnityEngine.Random.Range(3, 7);
                augend1 = UnityEngine.Random.Range(3, 7);
                sum = addend + augend + augend1;
                // Level 3 asks addend + augend + augend1; since 9 + 6 + 6 = 21 exceeds the 20
                // birds, values are redrawn until the sum is below 20.
                while (sum >= 20)
                {
                    addend = UnityEngine.Random.Range(7, 10);
                    augend = UnityEngine.Random.Range(3, 7);
                    augend1 = UnityEngine.Random.Range(3, 7);
                    sum = addend + augend + augend1;
                }
           }
        }
        else if (m_currentLevel == 4)
        {
            if (m_currentTestIsCorrect)
            {
                if (m_currentTest % 2 == 0)
                {
                    AAS = AddAndSubtract.add;
                    // Even level-4 tests ask addend + augend − augend1, for example 8 + 5 − 4 = 9.
                    addend = UnityEngine.Random.Range(7, 10);
                    augend = UnityEngine.Random.Range(3, 7);
                    augend1 = UnityEngine.Random.Range(3, 7);
                    sum = addend + augend - augend1;
                    print(augend1);
                    print(sum);
                }
                else
                {
                    AAS = AddAndSubtract.subtract;
                    // Odd level-4 tests redraw only augend and augend1 and reuse addend from the
                    // previous test, asking addend − augend + augend1, for example 8 − 5 + 4 = 7.
                    augend = UnityEngine.Random.Range(3, 7);
                    augend1 = UnityEngine.Random.Range(3, 7);
                    sum = addend - augend + augend1;
                }
            }
        }
        else if (m_currentLevel == 5)
        {
            if (m_currentTestIsCorrect)
            {
                AAS = AddAndSubtract.add;
                addend = UnityEngine.Random.Range(7, 10);
                augend = UnityEngine.Random.Range(3, 7);
                // Level 5 adds and then removes the same amount, so sum equals addend.
                augend1 = augend;
                sum = addend + augend - augend1;
            }
        }

        // createScene reads sum on level 0 and addend on other levels, so the operands must be set
        // first.
        createScene();
    }

    void createScene()
    {

        int trans = 0;
        // Levels 0 and 1 get 10 full-size birds; other levels get 20 birds.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            trans = 10;
        }
        else
        {
            trans = 20;
        }

        BirdRect = new GameObject("BirdRect").gameObject;
        BirdArray.Clear();
        for (int i = 0; i < trans; i++)
        {
            GameObject temp = Instantiate(BirdPrefab);
            temp.name = i.ToString();
            if (m_currentLevel > 1)
            {
                // Small birds are scaled to 0.7 and spaced 0.7579 apart from x = −7.2.
                temp.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                temp.transform.position = new Vector3(i * 0.7579f - 7.2f, -1.07f, 0f);
            }
            else
            {
                // Full-size spacing is the white bird's width plus 0.385, so bird i sits at x =
                // −4.7 + i × (width + 0.385).
                temp.transform.position = new Vector3(2.5f + i * (BirdPrefab.transform.Find("whiteBird").GetComponent<Renderer>().bounds.size.x + 0.385f) - 7.2f, -0.87f, 0f);
            }
            // Only the white sprite stays visible; hover previews and answers switch the green,
            // add and delete overlays.
            temp.transform.Find("deleteBird").gameObject.SetActive(false);
            temp.transform.Find("greenBird").gameObject.SetActive(false);
            temp.transform.Find("AddBird").gameObject.SetActive(false);
            temp.transform.SetParent(BirdRect.transform);
            BirdArray.Add(temp);
        }

        // The holder is named NumJ, so createNum files the digits into NumJ under addendNum and
        // then destroys the holder; level 0 shows the target sum, other levels the addend.
        sunRect = Instantiate(NumPrefab);
        sunRect.name = "NumJ";
        sunRect.transform.position = new Vector3(0f, 2.8f, 0f);
        if (m_currentLevel == 0)
        {
            sunRect.GetComponent<TextMesh>().text = sum.ToString();
            createNum(sunRect, sum, 0);
        }
        else
        {
            sunRect.GetComponent<TextMesh>().text = addend.ToString();
            createNum(sunRect, addend, 0);
        }

    }

    /// <summary>
    /// Adds a sign glyph 0.9 left of obj and files it by obj's name, the same way createNum does;
    /// with b == 1 the highlighted '_hs' child replaces the base sprite. Callers run createNum
    /// first, so augendNum or augendNum1 already exists. obj still gives its position although
    /// createNum destroyed it, because Unity's Destroy takes effect at the end of the frame.
    /// </summary>
    void createString(GameObject obj, string t, int b)
    {
        GameObject temp;
        if (t == "-")
        {
            temp = Instantiate(NumsPrefab[11]);
            temp.SetActive(true);
            temp.transform.position = new Vector3(obj.transform.position.x - 0.9f, obj.transform.position.y, 0f);
            temp.name = "-";
            if (b == 1)
            {
                temp.transform.Find("-_hs").gameObject.SetActive(true);
                temp.transform.GetComponent<SpriteRenderer>().enabled = false;
            }
            // The sign is parented to obj first, then moved under the operand container for NumBJ
            // and NumBJ1 holders.
            temp.transform.SetParent(obj.transform);
            if (obj.name == "NumBJ")
            {
                temp.transform.SetParent(augendNum.transform);
                NumBJ.Add(temp);
            }
            if (obj.name == "NumBJ1")
            {
                temp.transform.SetParent(augendNum1.transform);
                NumBJ1.Add(temp);
            }
            if (obj.name == "Move")
            {
                temp.transform.SetParent(obj.transform);
                move.Add(temp);
            }
        }
        else if (t == "+")
        {
            temp = Instantiate(NumsPrefab[10]);
            temp.SetActive(true);
            temp.transform.position = new Vector3(obj.transform.position.x - 0.9f, obj.transform.position.y, 0f);
            temp.name = "+";
            if (b == 1)
            {
                temp.transform.Find("+_hs").gameObject.SetActive(true);
                temp.transform.GetComponent<SpriteRenderer>().enabled = false;
            }
            temp.transform.SetParent(obj.transform);
            if (obj.name == "NumBJ")
            {
                temp.transform.SetParent(augendNum.transform);
                NumBJ.Add(temp);
            }
            if (obj.name == "NumBJ1")
            {
                temp.transform.SetParent(augendNum1.transform);
                NumBJ1.Add(temp);
            }
            if (obj.name == "Move")
            {
                temp.transform.SetParent(obj.transform);
                move.Add(temp);
            }
        }
        else if (t == "=")
        {
            temp = Instantiate(NumsPrefab[12]);
            temp.SetActive(true);
            temp.transform.position = new Vector3(obj.transform.position.x - 0.9f, obj.transform.position.y, 0f);
            temp.name = "=";
            if (b == 1)
            {
                temp.transform.Find("-?").gameObject.SetActive(false);
                temp.transform.Find("=l").gameObject.SetActive(true);
            }
            // '=' glyphs stay unparented and are tracked in NumHe, so NewTest and moveEnd1 can
            // reach them.
            NumHe.Add(temp);
        }
    }

    /// <summary>
    /// oncomplete of each count label's first tween, with the label 1 unit below its slot. clicks
    /// tells which answer arrived (1 first, 2 second, 0 third), and judge compares it with addend,
    /// augend or augend1. A right count lifts the label into its slot; a wrong one restyles the
    /// digits, marks the test failed, moves the beacon to the number and drops the label before
    /// Finish.
    /// </summary>
    void moveNum()
    {
        if (clicks == 1)
        {
            if (m_currentLevel == 0)
            {
                // Level 0 asks only for the sum, so it is copied into addend for the comparison.
                addend = sum;
            }
            if (judge(addend, js))
            {
                if (m_currentLevel == 0)
                {
                    iTween.MoveTo(NumLabel, iTween.Hash("y", NumJ[0].transform.position.y, "easeType", "linear",
                                                                             "time", 0.5f, "oncomplete", "MyFinish", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    // Level 0 ends with MyFinish after one correct count; other levels continue
                    // through goOn to the next operand.
                    iTween.MoveTo(NumLabel, iTween.Hash("y", NumJ[0].transform.position.y, "easeType", "linear",
                                                                             "time", 0.5f, "oncomplete", "goOn", "onCompleteTarget", this.gameObject));
                }
            }
            else
            {
                bCorrect = false;
                if (move.Count > 1)
                {
                    // A two-digit tens glyph is named like '10', so dividing its parsed name by 10
                    // gives the child prefix '1'.
                    move[0].transform.Find((int.Parse(move[0].name) / 10).ToString() + "_hs").gameObject.SetActive(false);
                    move[0].transform.Find((int.Parse(move[0].name) / 10).ToString() + "_h1").gameObject.SetActive(true);
                    move[0].AddComponent<BoxCollider2D>(); move[0].AddComponent<OnPlayerCollideBoundary>();
                    move[1].transform.Find(move[1].name + "_hs").gameObject.SetActive(false);
                    move[1].transform.Find(move[1].name + "_h1").gameObject.SetActive(true);
                    move[1].AddComponent<BoxCollider2D>(); move[1].AddComponent<OnPlayerCollideBoundary>();
                }
                else
                {
                    move[0].transform.Find(move[0].name + "_hs").gameObject.SetActive(false);
                    move[0].transform.Find(move[0].name + "_h1").gameObject.SetActive(true);
                    move[0].AddComponent<BoxCollider2D>(); move[0].AddComponent<OnPlayerCollideBoundary>();
                }                
                m_currentTestIsCorrect = false;
                // The beacon marks the label's last digit, shifted left for runs of exactly 10 or
                // 20.
                if (js >= 10)
                {
                    if(js == 10)
                    {
                        p_beaconMiddle.transform.position = new Vector3(move[move.Count - 1].transform.position.x - 0.25f, 0f, 0f);
                    }
                    if (js == 20)
                    {
                        p_beaconMiddle.transform.position = new Vector3(move[move.Count - 1].transform.position.x - 0.35f, 0f, 0f);
                    }
                }
                else
                {
                    p_beaconMiddle.transform.position = new Vector3(move[move.Count - 1].transform.position.x, 0f, 0f);
                }
                // The label drops to y = −5.3 over 1 s, then Finish reports the failure.
                iTween.MoveTo(NumLabel, iTween.Hash("y", -5.3f, "easeType", "linear", "time", 1f,
                                                                                  "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
            }
        }

        if (clicks == 2)
        {
            for (int i = 0; i < ListLines.Count; i++)
            {
                VectorLine.Destroy(ListLines);
            }
            ListLines.Clear();
            int temp = 0;
            // Expected second count: the birds added, js1 − js (8 − 5 = 3), or the birds removed,
            // js − js1 + 1 (8 − 6 + 1 = 3).
            if (AAS == AddAndSubtract.add)
            {
                temp = js1 - js;
            }
            else
            {
                temp = js - js1 + 1;
            }
            if (judge(augend, temp))
            {
                for (int i = 0; i < BirdArray.Count; i++)
                {
                    // On success the added birds turn green with their AddBird overlay off, or the
                    // removed birds lose both green and delete sprites, leaving only the new run
                    // coloured.
                    if (js < js1)
                    {
                        if (i < js1 && i > js - 1)
                        {
                            BirdArray[i].transform.Find("greenBird").gameObject.SetActive(true);
                            BirdArray[i].transform.Find("AddBird").gameObject.SetActive(false);
                        }
                    }
                    if (js >= js1)
                    {
                        if (i >= js1 - 1 && i < js)
                        {
                            BirdArray[i].transform.Find("greenBird").gameObject.SetActive(false);
                            BirdArray[i].transform.Find("deleteBird").gameObject.SetActive(false);
                        }
                    }
                }
                // The label rises into the second slot, and goOn then styles that operand.
                iTween.MoveTo(sunRect, iTween.Hash("y", NumBJ[0].transform.position.y, "easeType", "linear",
                                                                                         "time", 0.5f, "oncomplete", "goOn", "onCompleteTarget", this.gameObject));
            }
            else
            {
                bCorrect = false;
                // With more than 2 glyphs the first is a tens glyph, so its child prefix comes
                // from dividing its name by 10.
                for (int i = 0; i < move.Count; i++)
                {
                    if (move.Count > 2 && i == 0)
                    {
                        move[i].transform.Find((int.Parse(move[i].name) / 10).ToString() + "_hs").gameObject.SetActive(false);
                        move[i].transform.Find((int.Parse(move[i].name) / 10).ToString() + "_h1").gameObject.SetActive(true);
                        move[i].AddComponent<BoxCollider2D>(); move[i].AddComponent<OnPlayerCollideBoundary>();
                    }
                    else
                    {
                        move[i].transform.Find(move[i].name + "_hs").gameObject.SetActive(false);
                        move[i].transform.Find(move[i].name + "_h1").gameObject.SetActive(true);
                        move[i].AddComponent<BoxCollider2D>(); move[i].AddComponent<OnPlayerCollideBoundary>();
                    }
                }
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(move[move.Count - 1].transform.position.x, 0f, 0f);
                iTween.MoveTo(sunRect, iTween.Hash("y", -5.3f, "easeType", "linear", "time", 1f,
                                                                                  "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
            }
        }

        if (clicks == 0)
        {
            for (int i = 0; i < ListLines.Count; i++)
            {
                VectorLine.Destroy(ListLines);
            }
            ListLines.Clear();
            int temp = 0;
            // Third count, measured from js1 as the run end: removed js1 − js2 + 1, or added js2 −
            // js1.
            if (AAS == AddAndSubtract.subtract)
            {
                temp = js1 - js2 + 1;
            }
            else
            {
                temp = js2 - js1;
            }
            if (judge(augend1, temp))
            {
                for (int i = 0; i < BirdArray.Count; i++)
                {
                    // Same recolouring as the second answer, using js1 and js2 as the range
                    // bounds.
                    if (js1 < js2)
                    {
                        if (i < js2 && i > js1 - 1)
                        {
                            BirdArray[i].transform.Find("greenBird").gameObject.SetActive(true);
                            BirdArray[i].transform.Find("AddBird").gameObject.SetActive(false);
                        }
                    }
                    if (js1 >= js2)
                    {
                        if (i >= js2 - 1 && i < js1)
                        {
                            BirdArray[i].transform.Find("greenBird").gameObject.SetActive(false);
                            BirdArray[i].transform.Find("deleteBird").gameObject.SetActive(false);
                        }
                    }
                }
                iTween.MoveTo(sunRect, iTween.Hash("y", NumBJ1[0].transform.position.y, "easeType", "linear",
                                                                                         "time", 0.5f, "oncomplete", "goOn", "onCompleteTarget", this.gameObject));
            }
            else
            {
                bCorrect = false;
                for (int i = 0; i < move.Count; i++)
                {
                    if (move.Count > 2 && i == 0)
                    {
                        move[i].transform.Find((int.Parse(move[i].name) / 10).ToString() + "_hs").gameObject.SetActive(false);
                        move[i].transform.Find((int.Parse(move[i].name) / 10).ToString() + "_h1").gameObject.SetActive(true);
                        move[i].AddComponent<BoxCollider2D>(); move[i].AddComponent<OnPlayerCollideBoundary>();
                    }
                    else
                    {
                        move[i].transform.Find(move[i].name + "_hs").gameObject.SetActive(false);
                        move[i].transform.Find(move[i].name + "_h1").gameObject.SetActive(true);
                        move[i].AddComponent<BoxCollider2D>(); move[i].AddComponent<OnPlayerCollideBoundary>();
                    }
                }
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(move[move.Count - 1].transform.position.x, 0f, 0f);
                iTween.MoveTo(sunRect, iTween.Hash("y", -5.3f, "easeType", "linear", "time", 1f,
                                                                                  "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
            }
        }

    }

    /// <summary>
    /// Level-0 success: switches the first operand's glyphs to the '_l1' style (the tens glyph's
    /// child found by dividing its name by 10) and reports a correct test.
    /// </summary>
    void MyFinish()
    {
        m_currentTestIsCorrect = true;
        for (int i = 0; i < NumJ.Count; i++)
        {
            if (NumJ.Count > 1 && i == 0)
            {
                NumJ[i].GetComponent<SpriteRenderer>().enabled = false;
                NumJ[i].transform.Find((int.Parse(NumJ[i].name) / 10).ToString() + "_hs").gameObject.SetActive(false);
                NumJ[i].transform.Find((int.Parse(NumJ[i].name) / 10).ToString() + "_l1").gameObject.SetActive(true);
            }
            else
            {
                NumJ[i].GetComponent<SpriteRenderer>().enabled = false;
                NumJ[i].transform.Find(NumJ[i].name + "_hs").gameObject.SetActive(false);
                NumJ[i].transform.Find(NumJ[i].name + "_l1").gameObject.SetActive(true);
            }
        }
        Finish();
    }

    /// <summary>
    /// Runs after a correct count has settled in its slot. Stage 1 styles the first operand, then
    /// either finishes when a sum container exists, or reopens input and slides the operand left so
    /// goOn1 can build the next slot.
    /// </summary>
    void goOn()
    {
        if (clicks == 1)
        {
            Destroy(NumLabel);
            for (int i = 0; i < NumJ.Count; i++)
            {
                if (NumJ.Count > 1 && i == 0)
                {                    
                    NumJ[i].GetComponent<SpriteRenderer>().enabled = false;
                    NumJ[i].transform.Find((int.Parse(NumJ[i].name) / 10).ToString() + "_hs").gameObject.SetActive(false);
                    NumJ[i].transform.Find((int.Parse(NumJ[i].name) / 10).ToString() + "_l1").gameObject.SetActive(true);
                }
                else
                {
                    NumJ[i].GetComponent<SpriteRenderer>().enabled = false;
                    NumJ[i].transform.Find(NumJ[i].name + "_hs").gameObject.SetActive(false);
                    NumJ[i].transform.Find(NumJ[i].name + "_l1").gameObject.SetActive(true);
                }
            }
            if (sumNum)
            {
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                m_duringAnimation = false;
                // Two-digit operands slide 2.3 instead of 2.0, leaving the same gap before the
                // next slot.
                if (NumJ.Count > 1)
                {
                    iTween.MoveBy(addendNum, iTween.Hash("x", -2.3f, "easeType", "linear",
                                                                     "time", 0.5, "oncomplete", "goOn1", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    iTween.MoveBy(addendNum, iTween.Hash("x", -2.0f, "easeType", "linear",
                                                                     "time", 0.5, "oncomplete", "goOn1", "onCompleteTarget", this.gameObject));
                }
            }
        }

        // Stage 2: NumBJ holds the digits plus the sign, so more than 2 entries means two digits.
        // Levels above 2 need a third operand, so both earlier operands slide left; levels 1 and 2
        // keep input blocked and go on to the sum.
        if (clicks == 2)
        {
            Destroy(sunRect);
            for (int i = 0; i < NumBJ.Count; i++)
            {
                if (NumBJ.Count > 2 && i == 0)
                {
                    NumBJ[i].GetComponent<SpriteRenderer>().enabled = false;
                    NumBJ[i].transform.Find((int.Parse(NumBJ[i].name) / 10).ToString() + "_hs").gameObject.SetActive(false);
                    NumBJ[i].transform.Find((int.Parse(NumBJ[i].name) / 10).ToString() + "_l1").gameObject.SetActive(true);
                }
                else
                {
                    NumBJ[i].GetComponent<SpriteRenderer>().enabled = false;
                    NumBJ[i].transform.Find(NumBJ[i].name + "_hs").gameObject.SetActive(false);
                    NumBJ[i].transform.Find(NumBJ[i].name + "_l1").gameObject.SetActive(true);
                }
            }
            if (m_currentLevel > 2)
            {
                m_duringAnimation = false;
                if (NumBJ.Count > 2)
                {
                    iTween.MoveBy(addendNum, iTween.Hash("x", -2.3f, "easeType", "linear",
                                                                    "time", 0.5));
                    iTween.MoveBy(augendNum, iTween.Hash("x", -2.3f, "easeType", "linear",
                                                                  "time", 0.5, "oncomplete", "goOn1", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    iTween.MoveBy(addendNum, iTween.Hash("x", -2.0f, "easeType", "linear",
                                                                     "time", 0.5));
                    iTween.MoveBy(augendNum, iTween.Hash("x", -2.0f, "easeType", "linear",
                                                                     "time", 0.5, "oncomplete", "goOn1", "onCompleteTarget", this.gameObject));
                }
            }
            else
            {
                goOn1();
            }
        }
        // Third answer: all three operands shift 0.3 left when the second one had two digits; then
        // goOn1 places '=' and starts the sum.
        if (clicks == 0)
        {
            Destroy(sunRect);
            for (int i = 0; i < NumBJ1.Count; i++)
            {
                if (NumBJ1.Count > 2 && i == 0)
                {
                    NumBJ1[i].GetComponent<SpriteRenderer>().enabled = false;
                    NumBJ1[i].transform.Find((int.Parse(NumBJ1[i].name) / 10).ToString() + "_hs").gameObject.SetActive(false);
                    NumBJ1[i].transform.Find((int.Parse(NumBJ1[i].name) / 10).ToString() + "_l1").gameObject.SetActive(true);
                }
                else
                {
                    NumBJ1[i].GetComponent<SpriteRenderer>().enabled = false;
                    NumBJ1[i].transform.Find(NumBJ1[i].name + "_hs").gameObject.SetActive(false);
                    NumBJ1[i].transform.Find(NumBJ1[i].name + "_l1").gameObject.SetActive(true);
                }
            }

            if (NumBJ.Count > 2)
            {
                iTween.MoveBy(addendNum, iTween.Hash("x", -0.3f, "easeType", "linear",
                                                                 "time", 0.5));
                iTween.MoveBy(augendNum, iTween.Hash("x", -0.3f, "easeType", "linear",
                                                                  "time", 0.5));
                iTween.MoveBy(augendNum1, iTween.Hash("x", -0.3f, "easeType", "linear",
                                                                  "time", 0.5, "oncomplete", "goOn1", "onCompleteTarget", this.gameObject));
            }
            else
            {
                goOn1();
            }
        }
    }

    /// <summary>
    /// Builds what follows a settled answer: after the first answer the second operand with its
    /// sign; after the second, the third operand on levels above 2 or the '=' and sum on levels
    /// 1–2; after the third, the '=' and sum.
    /// </summary>
    void goOn1()
    {
        if (clicks == 1)
        {
            sunRect = Instantiate(NumPrefab);
            sunRect.transform.position = new Vector3(0f, 2.8f, 0f);
            sunRect.GetComponent<TextMesh>().text = addend.ToString();
            sunRect.name = "NumBJ";
            // The holder is named NumBJ, so createNum files augend's glyphs under augendNum and
            // destroys the holder; createString then places the sign 0.9 to its left.
            createNum(sunRect, augend, 0);
            if (AAS == AddAndSubtract.add)
            {
                createString(sunRect, "+", 0);
            }
            else
            {
                createString(sunRect, "-", 0);
            }

        }
        if (clicks == 2)
        {
            if (m_currentLevel > 2)
            {
                // Levels 4 and 5 change operator for the third step, so AAS now describes that
                // step; level 5's add becomes subtract.
                if (m_currentLevel == 4 || m_currentLevel == 5)
                {
                    if (AAS == AddAndSubtract.add)
                    {
                        AAS = AddAndSubtract.subtract;
                    }
                    else
                    {
                        AAS = AddAndSubtract.add;
                    }
                }
                sunRect = Instantiate(NumPrefab);
                sunRect.transform.position = new Vector3(0f, 2.8f, 0f);
                sunRect.GetComponent<TextMesh>().text = augend1.ToString();
                sunRect.name = "NumBJ1";
                createNum(sunRect, augend1, 0);
                if (AAS == AddAndSubtract.add)
                {
                    createString(sunRect, "+", 0);
                }
                else
                {
                    createString(sunRect, "-", 0);
                }
            }
            else
            {
                sunRect = Instantiate(NumPrefab);
                sunRect.transform.position = new Vector3(1.8f, 2.800f, 0f);
                // m_tempPos is where the sum label will end; BuildSumNum runs when this 0.5 s
                // tween on the manager completes.
                m_tempPos = sunRect.transform.position;

                sunRect.SetActive(false);
                createString(sunRect, "=", 0);
                iTween.MoveBy(gameObject, iTween.Hash("time", 0.5, "oncomplete", "BuildSumNum", "onCompleteTarget", this.gameObject));

            }

        }
        if (clicks == 0)
        {
            sunRect = Instantiate(NumPrefab);
            sunRect.transform.position = new Vector3(2.0f, 2.8f, 0f);
            m_tempPos = sunRect.transform.position;
            sunRect.SetActive(false);
            createString(sunRect, "=", 0);
            iTween.MoveBy(gameObject, iTween.Hash("time", 0.5, "oncomplete", "BuildSumNum", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Places the sum label above the middle of the final green run, fills it with the run length
    /// and starts the converging lines. The run end is js1 on levels 1–2 and js2 otherwise; after a
    /// subtraction that value is one above the run length, so it is lowered for placement and
    /// restored afterward.
    /// </summary>
    void BuildSumNum()
    {
        sunRect = Instantiate(NumPrefab);
        if (m_currentLevel == 1 || m_currentLevel == 2)
        {          
            if(AAS == AddAndSubtract.subtract)
            {
                js1 = js1 - 1;
            }
            // Odd run: bird js1/2 is the middle, so run 7 centres on bird 3. Even run: the label
            // moves left of bird js1/2, toward the gap between the two middle birds. Two-digit
            // results move further left because the number is wider.
            if (js1 % 2 == 1)
            {
                if (js1 >= 10)
                {
                    sunRect.transform.position = new Vector3(BirdArray[js1 / 2].transform.position.x - 0.315f, BirdArray[js1 / 2].transform.position.y + 2f, 0f);
                }
                else
                {
                    sunRect.transform.position = new Vector3(BirdArray[js1 / 2].transform.position.x, BirdArray[js1 / 2].transform.position.y + 2f, 0f);
                }
            }
            if (js1 % 2 == 0)
            {
                if (js1 >= 10)
                {
                    if (m_currentLevel == 1)
                    {
                        sunRect.transform.position = new Vector3(BirdArray[js1 / 2].transform.position.x - 0.625f - 0.35f, BirdArray[js1 / 2].transform.position.y + 2f, 0f);
                    }
                    else if (m_currentLevel == 2)
                    {
                        sunRect.transform.position = new Vector3(BirdArray[js1 / 2].transform.position.x - 0.4375f - 0.315f, BirdArray[js1 / 2].transform.position.y + 2f, 0f);
                    }
                }
                else
                {
                    if (m_currentLevel == 1)
                    {
                        sunRect.transform.position = new Vector3(BirdArray[js1 / 2].transform.position.x - 0.625f, BirdArray[js1 / 2].transform.position.y + 2f, 0f);
                    }
                    else if (m_currentLevel == 2)
                    {
                        sunRect.transform.position = new Vector3(BirdArray[js1 / 2].transform.position.x - 0.4375f, BirdArray[js1 / 2].transform.position.y + 2f, 0f);
                    }
                }
            }
            if (AAS == AddAndSubtract.subtract)
            {
                js1 = js1 + 1;
            }
        }
        else
        {
            if (AAS == AddAndSubtract.subtract)
            {
                js2 = js2 - 1;
            }
            if (js2 % 2 == 1)
            {
                // Here the two-digit test uses sum instead of the run length.
                if (sum >= 10)
                {
                    sunRect.transform.position = new Vector3(BirdArray[js2 / 2].transform.position.x - 0.315f, BirdArray[js2 / 2].transform.position.y + 2f, 0f);
                }
                else
                {
                    sunRect.transform.position = new Vector3(BirdArray[js2 / 2].transform.position.x, BirdArray[js2 / 2].transform.position.y + 2f, 0f);
                }
            }
            if (js2 % 2 == 0)
            {
                if (sum >= 10)
                {
                    sunRect.transform.position = new Vector3(BirdArray[js2 / 2].transform.position.x - 0.4375f - 0.315f, BirdArray[js2 / 2].transform.position.y + 2f, 0f);
                }
                else
                {
                    sunRect.transform.position = new Vector3(BirdArray[js2 / 2].transform.position.x - 0.35f, BirdArray[js2 / 2].transform.position.y + 2f, 0f);
                }
            }
            if (AAS == AddAndSubtract.subtract)
            {
                js2 = js2 + 1;
            }
        }
        Destroy(sunRect.GetComponent<TextMesh>());
        sunRect.name = "Move";
        move.Clear();
        // For addition the result is js1 or js2 itself; for subtraction it is one less. Example:
        // on levels 1–2 js1 is 6 after removing birds 5–7, which gives 5 and lines from birds 0–4.
        if (AAS == AddAndSubtract.add)
        {
            if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                createNum(sunRect, js1, 1);
            }
            else
            {
                createNum(sunRect, js2, 1);
            }
            if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                sunRect.SetActive(false);
                StartCoroutine(PrepareSumDrawLine(0, js1));
            }
            else
            {
                sunRect.SetActive(false);
                StartCoroutine(PrepareSumDrawLine(0, js2));
            }
            
        }
        else
        {
            if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                createNum(sunRect, js1 - 1, 1);
            }
            else
            {
                createNum(sunRect, js2 - 1, 1);
            }
            if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                sunRect.SetActive(false);
                StartCoroutine(PrepareSumDrawLine(0, js1 - 1));
            }
            else
            {
                sunRect.SetActive(false);
                StartCoroutine(PrepareSumDrawLine(0, js2 - 1));
            }
            
        }

    }

    /// <summary>
    /// Every branch returns A == B, so clicks and AAS do not change the result.
    /// </summary>
    bool judge(int A, int B)
    {
        if (clicks == 1)
        {
            if (A == B)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (AAS == AddAndSubtract.add)
            {
                if (A == B)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (A == B)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Builds outlined glyphs for t at obj's position: for t ≥ 10 a tens glyph named t/10×10 ('10'
    /// for 14) plus a ones glyph 0.6 to the right named t%10, otherwise one glyph. The name of obj
    /// decides the destination: NumHe, NumJ, NumBJ and NumBJ1 route into their list and container,
    /// while Move keeps the glyphs on obj. The indexing limits t to 0–99.
    /// </summary>
    void createNum(GameObject obj, int t, int b)
    {
        GameObject temp;
        if (t >= 10)
        {
            temp = Instantiate(NumsPrefab[t / 10]);
            temp.SetActive(true);
            temp.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, 0f);
            temp.name = (t / 10 * 10).ToString();
            if (b == 1)
            {
                temp.transform.Find((t / 10).ToString() + "_hs").gameObject.SetActive(true);
                temp.transform.GetComponent<SpriteRenderer>().enabled = false;
            }
            // sumNum is created only if missing, so both digits of a sum share one container.
            if (obj.name == "NumHe")
            {
                if (!sumNum)
                {
                    sumNum = new GameObject("sumNum");
                }
                temp.transform.SetParent(sumNum.transform);
                NumHe.Add(temp);
            }
            if (obj.name == "NumJ")
            {
                // A new container is made at the tens glyph and reused for the ones glyph, which
                // must therefore follow in the same call.
                addendNum = new GameObject("addendNum");
                temp.transform.SetParent(addendNum.transform);
                NumJ.Add(temp);
            }
            if (obj.name == "NumBJ")
            {
                augendNum = new GameObject("augendNum");
                temp.transform.SetParent(augendNum.transform);
                NumBJ.Add(temp);
            }
            if (obj.name == "NumBJ1")
            {
                augendNum1 = new GameObject("augendNum1");
                temp.transform.SetParent(augendNum1.transform);
                NumBJ1.Add(temp);
            }
            if (obj.name == "Move")
            {
                temp.transform.SetParent(obj.transform);
                move.Add(temp);
            }
            temp = Instantiate(NumsPrefab[t % 10]);
            temp.SetActive(true);
            temp.transform.position = new Vector3(obj.transform.position.x + 0.6f, obj.transform.position.y, 0f);
            temp.name = (t % 10).ToString();
            if (b == 1)
            {
                temp.transform.Find((t % 10).ToString() + "_hs").gameObject.SetActive(true);
                temp.transform.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (obj.name == "NumHe")
            {
                temp.transform.SetParent(sumNum.transform);
                NumHe.Add(temp);
            }
            if (obj.name == "NumJ")
            {
                temp.transform.SetParent(addendNum.transform);
                NumJ.Add(temp);
            }
            if (obj.name == "NumBJ")
            {
                temp.transform.SetParent(augendNum.transform);
                NumBJ.Add(temp);
            }
            if (obj.name == "NumBJ1")
            {
                temp.transform.SetParent(augendNum1.transform);
                NumBJ1.Add(temp);
            }
            if (obj.name == "Move")
            {
                temp.transform.SetParent(obj.transform);
                move.Add(temp);
            }
        }
        if (t < 10)
        {
            temp = Instantiate(NumsPrefab[t]);
            temp.SetActive(true);
            temp.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, 0f);
            temp.name = (t).ToString();
            if (b == 1)
            {
                temp.transform.Find(t.ToString() + "_hs").gameObject.SetActive(true);
                temp.transform.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (obj.name == "NumHe")
            {
                if (!sumNum)
                {
                    sumNum = new GameObject("sumNum");
                }
                temp.transform.SetParent(sumNum.transform);
                NumHe.Add(temp);
            }
            if (obj.name == "NumJ")
            {
                addendNum = new GameObject("addendNum");
                temp.transform.SetParent(addendNum.transform);
                NumJ.Add(temp);
            }
            if (obj.name == "NumBJ")
            {
                augendNum = new GameObject("augendNum");
                temp.transform.SetParent(augendNum.transform);
                NumBJ.Add(temp);
            }
            if (obj.name == "NumBJ1")
            {
                augendNum1 = new GameObject("augendNum1");
                temp.transform.SetParent(augendNum1.transform);
                NumBJ1.Add(temp);
            }
            if (obj.name == "Move")
            {
                temp.transform.SetParent(obj.transform);
                move.Add(temp);
            }
        }
        // Every holder except a moving label is destroyed once its glyphs exist; callers then work
        // with the named containers.
        if (obj.name != "Move")
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Second leg of the sum animation: lifts the label from 1 below into m_tempPos, then calls
    /// moveEnd1.
    /// </summary>
    void moveEnd()
    {
        iTween.MoveTo(sunRect, iTween.Hash("y", m_tempPos.y, "easeType", "linear",
                                                                                 "time", 0.5f, "oncomplete", "moveEnd1", "onCompleteTarget", this.gameObject));
        
    }

    /// <summary>
    /// Restyles the sum glyphs to '_l1' (two glyphs when the first glyph's name is 10 or more),
    /// waits 0.3 s, switches the '=' from its '-?' child to '=l', and reports a correct test.
    /// </summary>
    IEnumerator moveEnd1() {
        if (int.Parse(move[0].name) >= 10)
        {
            move[0].transform.Find((int.Parse(move[0].name) / 10).ToString() + "_hs").gameObject.SetActive(false);
            move[1].transform.Find((int.Parse(move[1].name) % 10).ToString() + "_hs").gameObject.SetActive(false);
            move[0].transform.Find((int.Parse(move[0].name) / 10).ToString() + "_l1").gameObject.SetActive(true);
            move[1].transform.Find((int.Parse(move[1].name) % 10).ToString() + "_l1").gameObject.SetActive(true);
        }
        else
        {
            move[0].transform.Find(move[0].name + "_hs").gameObject.SetActive(false);
            move[0].transform.Find(move[0].name + "_l1").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        NumHe[0].transform.Find("=l").gameObject.SetActive(true);
        NumHe[0].transform.Find("-?").gameObject.SetActive(false);
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Rebuilds all lines from scratch: the previous lines are destroyed, then one 0.05-wide blue
    /// VectorLine joins each start point to a spot above its paired bird, 40% of the bird's height
    /// plus 0.16 over its position. Both lists must have the same length.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + (tempEnd[i].GetComponent<Renderer>().bounds.size.y * 0.5f * 0.8f) + 0.16f);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // The VectorCanvas is switched to world space with sorting order 15; the check on its
        // current order skips this on later frames once it is set.
        if (GameObject.Find("VectorCanvas"))
        {
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
            {
                GameObject temp = GameObject.Find("VectorCanvas");
                temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                temp.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }
}
