/*
 * Runs a seven-round number-comparison exercise. Each round shows two values, as stacks of ball
 * objects at level 0 or as number labels at other levels, plus three symbol frames for the player
 * to pick from. Start loads prefabs, generates all seven number pairs, then builds the round under
 * one root object named rect. A click passes through MouseActions to MouseDown, which scores it
 * and starts a chain of iTween callbacks and coroutines (ShowSign, ScaleSing, CreateQiu, MoveRect,
 * endMove) that ends in Finish. NewTest destroys rect and rebuilds the round, and
 * m_duringAnimation blocks input from the click until then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Desc: Child class of Section manager and implemented the following virtual methods
///     - Loadassetbundle
///     - InitGameVariablees
///     - BuildSectionUI
///     - MouseActions
///     - NewTest
/// </summary>
public class ComparisonSignsLIManager : SectionManager
{
    //GameObject Section Variables
    List<GameObject> RQiu = new List<GameObject>();
    /// <summary>
    /// LQiu and RQiu hold each side's balls for the current round. CreateScene fills them at level
    /// 0 and CreateQiu at other levels; NewTest clears them. UpdatePlayerOnFailure reads LQiu[0],
    /// which exists because every left value is at least 1.
    /// </summary>
    List<GameObject> LQiu = new List<GameObject>();
    /// <summary>
    /// Number labels shown instead of balls when the level is not 0; CreateQiu and MoveRect move,
    /// hide and show them.
    /// </summary>
    GameObject Llabel;
    GameObject Rlabel;

    /// <summary>
    /// The three symbol instances of the current round; CreateScene names them DaYu, XiaoYu and
    /// DengYu, the names ShowSign switches on.
    /// </summary>
    private GameObject DaYu;
    private GameObject DengYu;
    private GameObject XiaoYu;
    /// <summary>
    /// Three answer frames stacked at y 3.3, 0.3 and -2.7. CreateScene renames each to dayu, xiaoyu
    /// or dengyu after the symbol placed on it. MouseDown both scores a click by that name and
    /// finds the frames to destroy by it.
    /// </summary>
    private GameObject kuang;
    private GameObject kuang1;
    private GameObject kuang2;
    /// <summary>
    /// Frame at (-2, 1.6), between the two values, where the chosen symbol is moved; MoveRect
    /// destroys it.
    /// </summary>
    private GameObject PanDuanKuang;
    private GameObject Qiu;
    /// <summary>
    /// Root of every per-round object except the dish, so destroying it in NewTest removes the
    /// whole round at once.
    /// </summary>
    private GameObject rect;
    private GameObject Lrect;
    private GameObject Rrect;
    /// <summary>
    /// The symbol the player picked, kept after the other two are destroyed and animated from
    /// ShowSign through endMove.
    /// </summary>
    private GameObject tepSymbol;
    /// <summary>
    /// A fresh copy of the symbol that matches the true comparison, created at the dish. In
    /// MoveRect it either receives the picked symbol or swaps places with it.
    /// </summary>
    private GameObject MoveSymbol;
    /// <summary>
    /// Created once in BuildSectionUI and kept outside rect, so it survives NewTest.
    /// </summary>
    private GameObject m_dish;
    /// <summary>
    /// On tablets, the object highlighted by a touch down and waiting for the matching up event;
    /// null when nothing is pending.
    /// </summary>
    private GameObject m_iosClickObj;

    // internal use
    private int m_maxTest = 7;
    /// <summary>
    /// Index into LNum and RNum. It advances only in Finish on a correct answer, so a wrong or
    /// redone round repeats the same pair.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set by MouseDown from the comparison and read by MoveRect, endMove and Finish.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a frame is clicked and cleared only in NewTest, so MouseActions ignores every
    /// event, redo included, while a round animates.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// 0 lays out balls; any other value shows number labels first.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Left and right values for all m_maxTest rounds, each from 1 to 9, generated once in
    /// InitGameVariables.
    /// </summary>
    private int[] RNum, LNum;

    /// <summary>
    /// Lines from a label to its balls, drawn by drawBundleLines and removed in CreateQiu.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer refilled for each line in drawBundleLines.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

    /// <summary>
    /// Prefab assets loaded in LoadAssetBundle. Their fonts are set on the assets themselves, so
    /// every instance made afterwards inherits them.
    /// </summary>
    GameObject DaYuPrefab;
    GameObject DengYuPrefab;
    GameObject XiaoYuPrefab;
    GameObject kuangPrefab;
    GameObject PanDuanKuangPrefab;
    GameObject QiuPrefab;
    GameObject LabelPrefab;
    GameObject m_dishPrefab;
    /// <summary>
    /// Prefab whose sprite InitGameVariables copies onto the scene object named Background.
    /// </summary>
    GameObject m_BK;

    VectorLine line;
    /// <summary>
    /// Makes the VectorCanvas setup in drawBundleLines run only once per manager.
    /// </summary>
    bool draw;
    static Dictionary<string, int> cne;

    /// <summary>
    /// Desc: Standard Unity function for initializations
    /// </summary>
    private void Start()
    {
        //if common root exists, build and initialize all common UI components
        BuildCommonUI();

        //load assetbundles
        LoadAssetBundle();
        //initialize all vars and lists
        InitGameVariables();
        //initialize all testing variables
        m_currentTest = 0;

        //build section specific UI components
        BuildSectionUI();
    }

    /// <summary>
    /// Desc: Standard Unity function called on every frame
    /// </summary>
    private void Update()
    {

    }

    /// <summary>
    /// Desc: Loads all the assets related to this game from the section's asset bundle
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Each TextMesh gets the default Chinese font and that font's material. TextMesh draws
        // glyphs through the renderer's material, so both must be set together.
        Font fnt = ResourceManager.Instance.defaultChineseFont;

        // Each symbol prefab needs a child named text; if Find returns null, the GetComponent call
        // on the next part of the line throws.
        DaYuPrefab = p_assetBundle.LoadAsset<GameObject>("DaYu_section3");
        ((DaYuPrefab.transform.Find("text")).GetComponent<TextMesh>()).font = fnt;
        ((DaYuPrefab.transform.Find("text")).GetComponent<MeshRenderer>()).material = fnt.material;
        DengYuPrefab = p_assetBundle.LoadAsset<GameObject>("DengYu_section3");
        ((DengYuPrefab.transform.Find("text")).GetComponent<TextMesh>()).font = fnt;
        ((DengYuPrefab.transform.Find("text")).GetComponent<MeshRenderer>()).material = fnt.material;
        XiaoYuPrefab = p_assetBundle.LoadAsset<GameObject>("XiaoYu_section3");
        ((XiaoYuPrefab.transform.Find("text")).GetComponent<TextMesh>()).font = fnt;
        ((XiaoYuPrefab.transform.Find("text")).GetComponent<MeshRenderer>()).material = fnt.material;
        kuangPrefab = p_assetBundle.LoadAsset<GameObject>("kuang");
        PanDuanKuangPrefab = p_assetBundle.LoadAsset<GameObject>("JudgeFrame");
        QiuPrefab = p_assetBundle.LoadAsset<GameObject>("Qiu");

        // The label prefab holds nested digit children (one, ten, hundred, thousand and their
        // sub-digits). Each gets the same font and material as the root TextMesh.
        LabelPrefab = p_assetBundle.LoadAsset<GameObject>("label");
        LabelPrefab.GetComponent<TextMesh>().font = fnt;
        LabelPrefab.GetComponent<MeshRenderer>().material = fnt.material;
        (LabelPrefab.transform.Find("one")).GetComponent<TextMesh>().font = fnt;
        ((LabelPrefab.transform.Find("one")).GetComponent<MeshRenderer>()).material = fnt.material;
        (LabelPrefab.transform.Find("ten")).GetComponent<TextMesh>().font = fnt;
        ((LabelPrefab.transform.Find("ten")).GetComponent<MeshRenderer>()).material = fnt.material;
        (LabelPrefab.transform.Find("ten").Find("one")).GetComponent<TextMesh>().font = fnt;
        ((LabelPrefab.transform.Find("ten").Find("one")).GetComponent<MeshRenderer>()).material = fnt.material;
        (LabelPrefab.transform.Find("hundred")).GetComponent<TextMesh>().font = fnt;
        (LabelPrefab.transform.Find("hundred")).GetComponent<MeshRenderer>().material = fnt.material;
        (LabelPrefab.transform.Find("hundred").Find("ten")).GetComponent<TextMesh>().font = fnt;
        (LabelPrefab.transform.Find("hundred").Find("ten")).GetComponent<MeshRenderer>().material = fnt.material;
        (LabelPrefab.transform.Find("hundred").Find("one")).GetComponent<TextMesh>().font = fnt;
        (LabelPrefab.transform.Find("hundred").Find("one")).GetComponent<MeshRenderer>().material = fnt.material;
        (LabelPrefab.transform.Find("thousand")).GetComponent<TextMesh>().font = fnt;
        (LabelPrefab.transform.Find("thousand")).GetComponent<MeshRenderer>().material = fnt.material;
        (LabelPrefab.transform.Find("thousand").Find("hundred")).GetComponent<TextMesh>().font = fnt;
        (LabelPrefab.transform.Find("thousand").Find("hundred")).GetComponent<MeshRenderer>().material = fnt.material;
        (LabelPrefab.transform.Find("thousand").Find("ten")).GetComponent<TextMesh>().font = fnt;
        (LabelPrefab.transform.Find("thousand").Find("ten")).GetComponent<MeshRenderer>().material = fnt.material;
        (LabelPrefab.transform.Find("thousand").Find("one")).GetComponent<TextMesh>().font = fnt;
        (LabelPrefab.transform.Find("thousand").Find("one")).GetComponent<MeshRenderer>().material = fnt.material;

        // Used later: the dish in BuildSectionUI and the background in InitGameVariables.
        m_dishPrefab = p_assetBundle.LoadAsset<GameObject>("dish");
        m_BK = p_assetBundle.LoadAsset<GameObject>("BK1");
    }

    /// <summary>
    /// Desc: Intializes all variables/lists for a new section
    /// </summary>
    protected override void InitGameVariables()
    {
        // Read once per section; CreateScene, ScaleSing and MoveRect branch on it.
        m_currentLevel = GameController.Instance.currentLevel;
        LNum = new int[m_maxTest];
        RNum = new int[m_maxTest];
        // Random.Range with int arguments excludes the upper bound, so every value runs from 1 to
        // 9.
        for (int i = 0; i < m_maxTest; i++)
        {
            LNum[i] = Random.Range(1, 10);
            RNum[i] = Random.Range(1, 10);
            // If a pair equals the one before it, i-- makes the loop redraw that index. Only
            // adjacent pairs are compared, so a repeat further back is allowed.
            if (i > 0 && LNum[i] == LNum[i - 1] && RNum[i] == RNum[i - 1])
            i--;
        }
        // Starting value; MouseDown overwrites it on every scored click.
        m_currentTestIsCorrect = true;
        // Needs a scene object named Background with a SpriteRenderer.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }


    /// <summary>
    /// Desc: Builds the UI elements that are unique/appearing in this section
    /// </summary>
    protected override void BuildSectionUI()
    {
        // BuildSectionUI runs on every NewTest, so this guard keeps a single dish.
        if (!m_dish)
            m_dish = Instantiate(m_dishPrefab);

        // Puts the player at x -9 with its bottom edge on y -4.5 by raising its centre half its
        // rendered height. It stays hidden until Finish.
        p_player.transform.position = new Vector3(-9, -4.5f + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0);
        p_player.SetActive(false);
        // Drops any pending tablet selection left from the previous round.
        m_iosClickObj = null;

        CreateScene();
    }

    /// <summary>
    /// Desc: Function to capture all mouse events related to ui components of this section
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventString"></param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Ignores all input, the redo button included, while a round's animation chain is running.
        if (m_duringAnimation)
            return;

        // The base handler may set p_blocked, and then nothing here reacts.
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;

        //common action buttons
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }


        // Children of the status bar stop here, so they are never highlighted or scored as
        // answers.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Tablets have no hover. A down event highlights and remembers the object, the matching up
        // scores it, and an exit from that object cancels it.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // Only one object stays highlighted; the previous one is unscaled before the
                    // new one grows.
                    if (m_iosClickObj)
                        MouseExit(m_iosClickObj);

                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }

                if (eventString == "exit" && m_iosClickObj == sender)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }

                // The up event scores the remembered object, not the object that sent the up.
                if (eventString == "up" && m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // With a mouse, hover scales the object and a press scores it at once.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }

            if (eventString == "exit")
            {
                MouseExit(sender);
            }

            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Hover highlight that enlarges the object to 1.2 in x and y; MouseExit restores 1.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        sender.transform.localScale = new Vector3(1.2f, 1.2f, 1);
    }

    void MouseExit(GameObject sender)
    {
        sender.transform.localScale = new Vector3(1f, 1f, 1);
    }

    /// <summary>
    /// Scores a click on an answer frame by its name and keeps the chosen symbol. It removes the
    /// other two symbols and their frames, then starts the animation chain.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        sender.transform.localScale = new Vector3(1f, 1f, 1);
        // From here, input stays blocked until NewTest.
        m_duringAnimation = true;
        // Example: with LNum 7 and RNum 3, a click on the frame named dayu is correct, and xiaoyu
        // or dengyu is not.
        if (sender.name.Equals("dayu"))
        {
            if (LNum[m_currentTest] > (RNum[m_currentTest]))
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            tepSymbol = DaYu;
            Destroy(XiaoYu);
            Destroy(DengYu);
            // Frames are looked up under rect by the names CreateScene gave them.
            Destroy(rect.transform.Find("xiaoyu").gameObject);
            Destroy(rect.transform.Find("dengyu").gameObject);
        }
        else if (sender.name.Equals("xiaoyu"))
        {
            if (LNum[m_currentTest] < (RNum[m_currentTest]))
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            tepSymbol = XiaoYu;
            Destroy(DaYu);
            Destroy(DengYu);
            Destroy(rect.transform.Find("dayu").gameObject);
            Destroy(rect.transform.Find("dengyu").gameObject);
        }
        else if (sender.name.Equals("dengyu"))
        {
            if (LNum[m_currentTest] == (RNum[m_currentTest]))
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            tepSymbol = DengYu;
            Destroy(DaYu);
            Destroy(XiaoYu);
            Destroy(rect.transform.Find("dayu").gameObject);
            Destroy(rect.transform.Find("xiaoyu").gameObject);
        }
        Destroy(sender);

        // Creates the symbol for the true relation, whatever was picked, at the dish position,
        // with HK shown and K hidden.
        if (LNum[m_currentTest] > (RNum[m_currentTest]))
        {
            MoveSymbol = Instantiate(DaYuPrefab);
        }
        else if (LNum[m_currentTest] < (RNum[m_currentTest]))
        {
            MoveSymbol = Instantiate(XiaoYuPrefab);
        }
        else {
            MoveSymbol = Instantiate(DengYuPrefab);
        }
        MoveSymbol.transform.position = m_dish.transform.position;
        MoveSymbol.transform.SetParent(rect.transform);
        (MoveSymbol.transform.Find("K")).gameObject.SetActive(false);
        (MoveSymbol.transform.Find("HK")).gameObject.SetActive(true);
           
        Destroy(sender);
        // Starts the chain of tweens and coroutines that ends in Finish.
        ShowSign();
    }

    /// <summary>
    /// Desc: Resets for for new test cases and generates a new game for the next test
    /// </summary>
    protected override void NewTest()
    {
        // Destroying rect removes the symbols, frames, balls, labels and MoveSymbol of the round;
        // the lists are cleared because their entries go with it.
        if (rect)
        {
            Destroy(rect);
        }
        RQiu.Clear();
        LQiu.Clear();
        // Rebuilds with the same m_currentTest unless Finish advanced it.
        BuildSectionUI();
        // Re-enables input only after the new round exists.
        m_duringAnimation = false;
    }

    /// <summary>
    /// Desc: On redo event, resets all parameters and marks the current test as incorrect
    /// </summary>
    void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            base.ChangeiOSConfirmButton(false);
        }


        // Marks the round incorrect and rebuilds it with the same pair, since m_currentTest does
        // not change; the next click's scoring overwrites this flag.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Desc: Positions player on road for current test game number 
    /// Note: Implement section specific player update logic here. 
    ///     Eg. You would not want to update player here if you are displaying a score board before updating player
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        // Moves the player to x -10 and the middle beacon to the x of the first left ball, -4 in
        // both layouts, before the base failure handling.
        p_player.transform.position = new Vector3(-10, p_player.transform.position.y, 0);
        p_beaconMiddle.transform.position = new Vector3(LQiu[0].transform.position.x, 0, 0);
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Desc: Finish and update road and player position on success or on failure
    /// </summary>
    void Finish() {
        // Shows the player that BuildSectionUI hid, then branches on the score.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress fraction after the increment; for example, 3 of 7 gives about 0.43.
            float statusBarLength = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(statusBarLength);

        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }

    }

    /// <summary>
    /// Desc: Positions player on road for next test case
    /// </summary>
    void UpdatePlayerOnSuccess()
    {
        // The player move is delayed one second by a coroutine.
        StartCoroutine(PlayerOnSucces());
    }

    private IEnumerator PlayerOnSucces()
    {
        yield return new WaitForSeconds(1);
        // Moves the player to x 9 before the base class handles success.
        p_player.transform.position = new Vector3(9, p_player.transform.position.y, 0);
        base.UpdatePlayerOnSuccess();
    }

    /// <summary>
    /// Builds one round under a new rect: three frames, the three symbols shuffled into them, the
    /// judge frame and the two values.
    /// </summary>
    private void CreateScene() {
        rect = new GameObject("rect");
        kuang = Instantiate(kuangPrefab);
        kuang.transform.position = new Vector3(4.55f, 3.3f, 0);
        kuang.transform.SetParent(rect.transform);
        kuang1 = Instantiate(kuangPrefab);
        kuang1.transform.position = new Vector3(4.55f, 0.3f, 0);
        kuang1.transform.SetParent(rect.transform);
        kuang2 = Instantiate(kuangPrefab);
        kuang2.transform.position = new Vector3(4.55f, -2.7f, 0);
        kuang2.transform.SetParent(rect.transform);

        // Each symbol shows its text child with K hidden.
        DaYu = Instantiate(DaYuPrefab);
        DaYu.transform.Find("text").gameObject.SetActive(true);
        DaYu.transform.Find("K").gameObject.SetActive(false);
        DaYu.name = "DaYu";
        XiaoYu = Instantiate(XiaoYuPrefab);
        XiaoYu.transform.Find("text").gameObject.SetActive(true);
        XiaoYu.transform.Find("K").gameObject.SetActive(false);
        XiaoYu.name = "XiaoYu";
        DengYu = Instantiate(DengYuPrefab);
        DengYu.transform.Find("text").gameObject.SetActive(true);
        DengYu.transform.Find("K").gameObject.SetActive(false);
        DengYu.name = "DengYu";

        // Random.Range(1, 15) yields 1 to 14. Values 1-5 put DaYu in the top frame (5 in 14), 6-9
        // in the middle (4 in 14) and 10-14 in the bottom (5 in 14). A second draw of 1 to 9
        // orders the other two, and values below 6 (5 in 9) take the first layout listed.
        int tepCi = Random.Range(1, 15);
        if (tepCi < 6)
        {
            DaYu.transform.position = kuang.transform.position;
            // Each frame takes the lowercase name of the symbol over it; MouseDown relies on these
            // names.
            kuang.name = "dayu";
            tepCi = Random.Range(1, 10);
            if (tepCi < 6)
            {
                XiaoYu.transform.position = kuang1.transform.position;
                kuang1.name = "xiaoyu";
                DengYu.transform.position = kuang2.transform.position;
                kuang2.name = "dengyu";
            }
            else
            {
                XiaoYu.transform.position = kuang2.transform.position;
                kuang2.name = "xiaoyu";
                DengYu.transform.position = kuang1.transform.position;
                kuang1.name = "dengyu";
            }
        }
        else if (tepCi < 10)
        {
            DaYu.transform.position = kuang1.transform.position;
            kuang1.name = "dayu";
            tepCi = Random.Range(1, 10);
            if (tepCi < 6)
            {
                XiaoYu.transform.position = kuang.transform.position;
                kuang.name = "xiaoyu";
                DengYu.transform.position = kuang2.transform.position;
                kuang2.name = "dengyu";
            }
            else
            {
                XiaoYu.transform.position = kuang2.transform.position;
                kuang2.name = "xiaoyu";
                DengYu.transform.position = kuang.transform.position;
                kuang.name = "dengyu";
            }
        }
        else
        {
            DaYu.transform.position = kuang2.transform.position;
            kuang2.name = "dayu";
            tepCi = Random.Range(1, 10);
            if (tepCi < 6)
            {
                XiaoYu.transform.position = kuang.transform.position;
                kuang.name = "xiaoyu";
                DengYu.transform.position = kuang1.transform.position;
                kuang1.name = "dengyu";
            }
            else
            {
                XiaoYu.transform.position = kuang1.transform.position;
                kuang1.name = "xiaoyu";
                DengYu.transform.position = kuang.transform.position;
                kuang.name = "dengyu";
            }

        }

        DaYu.transform.SetParent(rect.transform);
        XiaoYu.transform.SetParent(rect.transform);
        DengYu.transform.SetParent(rect.transform);
        PanDuanKuang = Instantiate(PanDuanKuangPrefab);
        PanDuanKuang.transform.position = new Vector3(-2, 1.6f, 0);
        PanDuanKuang.transform.SetParent(rect.transform);
        // Lrect and Rrect group each side's objects so MoveRect can reparent a whole side at once.
        Lrect = new GameObject("Lrect");
        Lrect.transform.SetParent(rect.transform);
        Rrect = new GameObject("Rrect");
        Rrect.transform.SetParent(rect.transform);

        // Level 0 lays out balls now; other levels show labels and add balls later in CreateQiu.
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < LNum[m_currentTest]; i++)
            {
                Qiu = Instantiate(QiuPrefab);
                // x is -4.52/1.13 = -4. y starts below 1.6 by N/2*0.4 (integer division), plus 0.2
                // more when N is odd, then rises 0.55 per ball. For N = 5 the balls sit at 0.6,
                // 1.15, 1.7, 2.25 and 2.8.
                Qiu.transform.position = new Vector3(-4.52f / 1.13f, 1.6f - LNum[m_currentTest] / 2 * 0.4f - LNum[m_currentTest] % 2 * 0.2f + i * 0.55f, 0);
                Qiu.transform.SetParent(Lrect.transform);
                LQiu.Add(Qiu);
            }
            for (int i = 0; i < RNum[m_currentTest]; i++)
            {
                Qiu = Instantiate(QiuPrefab);
                Qiu.transform.position = new Vector3(0, 1.6f - RNum[m_currentTest] / 2 * 0.4f - RNum[m_currentTest] % 2 * 0.2f + i * 0.55f, 0);
                Qiu.transform.SetParent(Rrect.transform);
                RQiu.Add(Qiu);
            }
        }
        else
        {
            // Labels use the ball stacks' x positions, -4 and 0, at the judge frame's height.
            Llabel = Instantiate(LabelPrefab);
            Llabel.GetComponent<TextMesh>().text = LNum[m_currentTest].ToString();
            Llabel.transform.position = new Vector3(-4.52f / 1.13f, 1.6f, 0);
            Llabel.transform.SetParent(Lrect.transform);
            Rlabel = Instantiate(LabelPrefab);
            Rlabel.GetComponent<TextMesh>().text = RNum[m_currentTest].ToString();
            Rlabel.transform.position = new Vector3(0, 1.6f, 0);
            Rlabel.transform.SetParent(Rrect.transform);
        }
    }

    /// <summary>
    /// Splits the chosen symbol into two text characters cloned from its text child and animates
    /// them for DaYu and XiaoYu. A timer then calls ScaleSing.
    /// </summary>
    void ShowSign() {
        switch (tepSymbol.name) {
            case "DaYu":
                // Lv is stretched here and brought back to 1 in ScaleSing.
                tepSymbol.transform.Find("Lv").localScale = new Vector3(3.5f, 2, 1);
                // Clones are named textD and textY so ScaleSing can find and hide them.
                GameObject textD = Instantiate(tepSymbol.transform.Find("text").gameObject);
                textD.GetComponent<TextMesh>().text = "大";
                textD.name = "textD";
                textD.transform.SetParent(tepSymbol.transform);
                textD.transform.localPosition = new Vector3(-0.4f, 0, 0);
                GameObject textY = Instantiate(textD);
                textY.GetComponent<TextMesh>().text = "于";
                textY.name = "textY";
                textY.transform.SetParent(tepSymbol.transform);
                textY.transform.localPosition = new Vector3(0.4f, 0, 0);
                        // Over 0.5 s, textD moves 1 left and grows 1.5 times while textY moves 0.8
                        // left.
                        iTween.MoveBy(tepSymbol.transform.Find("textD").gameObject, iTween.Hash("x", -1f, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleBy(tepSymbol.transform.Find("textD").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.5f));
                        iTween.MoveBy(textY, iTween.Hash("x", -0.8f, "easeType", "linear", "time", 0.5f));
                break;
            case "XiaoYu":
                tepSymbol.transform.Find("Lv").localScale = new Vector3(3.5f, 2, 1);
                textD = Instantiate(tepSymbol.transform.Find("text").gameObject);
                textD.GetComponent<TextMesh>().text = "小";
                textD.name = "textD";
                textD.transform.SetParent(tepSymbol.transform);
                textD.transform.localPosition = new Vector3(-0.4f, 0, 0);
                textY = Instantiate(textD);
                textY.GetComponent<TextMesh>().text = "于";
                textY.name = "textY";
                textY.transform.SetParent(tepSymbol.transform);
                textY.transform.localPosition = new Vector3(0.4f, 0, 0);
                        // Mirrors the DaYu case: textD moves 1 right and shrinks to 0.6, and textY
                        // moves 1 right.
                        iTween.MoveBy(tepSymbol.transform.Find("textD").gameObject, iTween.Hash("x", 1f, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleBy(tepSymbol.transform.Find("textD").gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5f));
                        iTween.MoveBy(textY, iTween.Hash("x", 1f, "easeType", "linear", "time", 0.5f));
                break;
            // DengYu's characters are placed but not animated.
            case "DengYu":
                tepSymbol.transform.Find("Lv").localScale = new Vector3(2.5f, 2.5f, 1);
                textD = Instantiate(tepSymbol.transform.Find("text").gameObject);
                textD.GetComponent<TextMesh>().text = "等";
                textD.name = "textD";
                textD.transform.SetParent(tepSymbol.transform);
                textD.transform.localPosition = new Vector3(-0.4f, 0, 0);
                textY = Instantiate(textD);
                textY.GetComponent<TextMesh>().text = "于";
                textY.name = "textY";
                textY.transform.SetParent(tepSymbol.transform);
                textY.transform.localPosition = new Vector3(0.4f, 0, 0);
                break;
        }
        // Hides the original text so only the clones show.
        tepSymbol.transform.Find("text").gameObject.SetActive(false);
        // No destination is given, so this tween moves nothing and acts as a 0.5 s delay before
        // iTween calls ScaleSing on this object.
        iTween.MoveTo(this.gameObject,iTween.Hash("time", 0.5,"oncomplete", "ScaleSing", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Shows Lv, hides the text clones and shrinks Lv back to 1. It then sends the symbol to the
    /// judge frame at level 0, or starts the label-to-ball animation at other levels.
    /// </summary>
    private IEnumerator ScaleSing()
    {
        tepSymbol.transform.Find("Lv").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        tepSymbol.transform.Find("textD").gameObject.SetActive(false);
        tepSymbol.transform.Find("textY").gameObject.SetActive(false);
        iTween.ScaleTo(tepSymbol.transform.Find("Lv").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
        // 0.75 s covers the 0.5 s scale tween with a margin before the next move.
        yield return new WaitForSeconds(0.75f);

        if (m_currentLevel == 0)
        {
            // (-2, 1.6) is the judge frame's position; the tween on this object is again only a
            // timer, leading to MoveRect.
            iTween.MoveTo(tepSymbol, iTween.Hash("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));
        }
        else
        {
            // Slides the left label from -4 to -5.5, making room for balls at x -4, then calls
            // CreateQiu.
            iTween.MoveBy(Llabel, iTween.Hash("x", -1.5f, "easeType", "linear", "time", 0.5,"oncomplete","CreateQiu","onCompleteTarget",gameObject));
        }


    }

    /// <summary>
    /// For levels other than 0: builds each side's balls beside its label and joins them with
    /// lines. It then removes the lines, hides the labels and moves the symbol to the judge frame.
    /// </summary>
    private IEnumerator CreateQiu()
    {
        for (int i = 0; i < LNum[m_currentTest]; i++)
        {
            Qiu = Instantiate(QiuPrefab);
            // Same formula as CreateScene but 0.4 apart with a 0.2 lift, which centres the stack
            // on 1.6; for N = 4 the balls sit at 1.0, 1.4, 1.8 and 2.2.
            Qiu.transform.position = new Vector3(-4.52f / 1.13f, 1.6f - LNum[m_currentTest] / 2 * 0.4f - LNum[m_currentTest] % 2 * 0.2f + i * 0.4f + 0.2f, 0);
            Qiu.transform.SetParent(Lrect.transform);
            LQiu.Add(Qiu);
        }
        // Lines start 0.3 right of the label and end 0.2 left of each ball.
        drawBundleLines(Llabel,LQiu);
        yield return new WaitForSeconds(0.5f);

        iTween.MoveBy(Rlabel, iTween.Hash("x", -1.5f, "easeType", "linear", "time", 0.5));
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < RNum[m_currentTest]; i++)
        {
            Qiu = Instantiate(QiuPrefab);
            Qiu.transform.position = new Vector3(0, 1.6f - RNum[m_currentTest] / 2 * 0.4f - RNum[m_currentTest] % 2 * 0.2f + i * 0.4f + 0.2f, 0);
            Qiu.transform.SetParent(Rrect.transform);
            RQiu.Add(Qiu);
        }

        drawBundleLines(Rlabel, RQiu);
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        // Emptied so the next drawBundleLines call and later rounds start with no lines.
        ListLines.Clear();
        yield return new WaitForSeconds(0.2f);
        // Labels are hidden here; MoveRect shows them again only at level 1.
        Llabel.SetActive(false);
        Rlabel.SetActive(false);
        iTween.MoveTo(tepSymbol, iTween.Hash("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5));
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));

    }

    /// <summary>
    /// Removes the judge frame and moves the symbols according to the score, calling endMove
    /// afterwards.
    /// </summary>
    void MoveRect()
    {
        // Only level 1 restores the labels at their starting positions and hides the balls; other
        // non-zero levels keep the balls shown.
        if (m_currentLevel == 1)
        {
            Llabel.SetActive(true);
            Rlabel.SetActive(true);
            Llabel.transform.position = new Vector3(-4.52f / 1.13f, 1.6f, 0);
            Rlabel.transform.position = new Vector3(0, 1.6f, 0);
            for (int i = 0; i < LQiu.Count; i++)
            {
                LQiu[i].SetActive(false);
            }
            for (int i = 0; i < RQiu.Count; i++)
            {
                RQiu[i].SetActive(false);
            }
        }
        Destroy(PanDuanKuang);
        if (m_currentTestIsCorrect)
        {
            // Correct: both sides become children of the chosen symbol, so they travel with it to
            // the dish over 1 s.
            Lrect.transform.SetParent(tepSymbol.transform);
            Rrect.transform.SetParent(tepSymbol.transform);
            iTween.MoveTo(tepSymbol, iTween.Hash("x", MoveSymbol.transform.position.x, "y", MoveSymbol.transform.position.y, "easeType", "linear", "time", 1, "oncomplete", "endMove", "onCompleteTarget", gameObject));
        }
        else
        {
            // Wrong: the chosen and correct symbols swap places over 0.5 s, and a 1 s timer on
            // this object then calls endMove.
            iTween.MoveTo(tepSymbol, iTween.Hash("x", MoveSymbol.transform.position.x, "y", MoveSymbol.transform.position.y, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(MoveSymbol, iTween.Hash("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f, "oncomplete", "endMove", "onCompleteTarget", gameObject));
        }

    }

    void endMove()
    {
        // Correct: removes the dish copy, shows Lv and hides La, then a 1 s timer leads to Finish.
        if (m_currentTestIsCorrect)
        {
            Destroy(MoveSymbol);
            tepSymbol.transform.Find("Lv").gameObject.SetActive(true);
            tepSymbol.transform.Find("La").gameObject.SetActive(false);
            iTween.MoveTo(tepSymbol, iTween.Hash("easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
        else
        {
            // Wrong: the correct symbol switches from HK to K, and the chosen symbol shows H
            // instead of K and Lv. H then scales down from 1.5 times before Finish.
            MoveSymbol.transform.Find("HK").gameObject.SetActive(false);
            MoveSymbol.transform.Find("K").gameObject.SetActive(true);
            tepSymbol.transform.Find("K").gameObject.SetActive(false);
            tepSymbol.transform.Find("H").gameObject.SetActive(true);
            tepSymbol.transform.Find("Lv").gameObject.SetActive(false);
            iTween.ScaleFrom(tepSymbol.transform.Find("H").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f,"delay", 0.3f, "easeType", "linear", "time", 0.8, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }

    }

    /// <summary>
    /// Replaces any existing lines with one blue line of width 0.05 from obj to each object in T.
    /// </summary>
    void drawBundleLines(GameObject obj,List<GameObject> T)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < T.Count; i++)
        {
            linePoints[0] = new Vector2(obj.transform.position.x + 0.3f, obj.transform.position.y);
            linePoints[1] = new Vector2(T[i].transform.position.x - 0.2f, T[i].transform.position.y);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // The first time a VectorCanvas exists, it is set to world space with sorting order 2 so
        // the lines are placed in world coordinates.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 2;
        }

    }
}
