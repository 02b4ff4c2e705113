/*
 * Runs a seven-round comparison quiz where the player picks greater-than, less-than or equal for
 * two random numbers from 1 to 9. At level 0 the numbers are shown as stacks of balls, and at
 * other levels as number labels. Start loads the prefabs, draws all seven number pairs up front,
 * then builds each round's scene under one root object, rect, which NewTest destroys and rebuilds.
 * A click on one of three answer boxes goes through MouseActions to MouseDown, which grades the
 * choice and starts a chain of iTween completion callbacks: CreateQiu (label levels only), then
 * MoveRect, endMove and Finish. m_duringAnimation blocks input from that click until NewTest
 * clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;  

public class CTDNComparisonSignsManager : SectionManager 
{
   
    private GameObject Llabel, Rlabel;
    private GameObject DaYu;
    private GameObject DengYu; //相同
    private GameObject XiaoYu;
    private GameObject Go;
    /// <summary>
    /// CreateScene renames each box to "dayu", "xiaoyu" or "dengyu" after the symbol placed in it,
    /// and MouseActions and MouseDown identify the player's choice only by those names.
    /// </summary>
    private GameObject kuang; // three item
    private GameObject kuang1;
    private GameObject kuang2;
    private GameObject PanDuanKuang;
    private GameObject Qiu;
    private GameObject rect, Lrect, Rrect;

    /// <summary>
    /// The symbol the player picked. It slides into the judge frame and later either travels to the
    /// dish (right answer) or swaps places with MoveSymbol (wrong answer).
    /// </summary>
    private GameObject tepSymbol; // temporary symbol

    /// <summary>
    /// A fresh instance of the symbol that is actually correct for this pair, created at the dish
    /// position.
    /// </summary>
    private GameObject MoveSymbol; //the symbol in dish

    private GameObject m_dish;
    /// <summary>
    /// On tablets, the box awaiting confirmation. It is shown at full scale and acted on when the
    /// next "up" event arrives.
    /// </summary>
    private GameObject m_iosClickObj; // iOS objects that within clicking range


    private int m_currentTest; // current question number
    private bool m_currentTestIsCorrect; // if the current test is correct
    /// <summary>
    /// Set in MouseDown and cleared only in NewTest; while true, MouseActions ignores every event.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Sizes LNum and RNum and is the divisor for progress, so it must be set before
    /// InitGameVariables runs.
    /// </summary>
    private int m_maxTest = 7;


    private int m_currentLevel;

    /// <summary>
    /// One left/right pair per round, indexed by m_currentTest; the round answer compares LNum
    /// against RNum.
    /// </summary>
    private int[] RNum, LNum;

    //prefabs
    private Sprite m_bgChangePrefab;
    private GameObject DaYuPrefab;
    private GameObject DengYuPrefab;
    private GameObject XiaoYuPrefab;
    private GameObject kuangPrefab;
    private GameObject PanDuanKuangPrefab;
    private GameObject QiuPrefab;
    private GameObject LabelPrefab;
    private GameObject m_dishPrefab;

    /// <summary>
    /// Balls created for the current round. NewTest clears both lists, and UpdatePlayerOnFailure
    /// reads LQiu[0].
    /// </summary>
    private List<GameObject> RQiu = new List<GameObject>();
    private List<GameObject> LQiu = new List<GameObject>();

    /// <summary>
    /// Connector lines from a label to its balls; drawBundleLines replaces them and CreateQiu
    /// removes them.
    /// </summary>
    [SerializeField]List<VectorLine> ListLines = new List<VectorLine> ();
    /// <summary>
    /// A two-point buffer reused for every line drawBundleLines builds.
    /// </summary>
    [SerializeField]Vector2[] linePoints = new Vector2[] {Vector2.zero ,Vector2.zero};
    private  VectorLine line;

    /// <summary>
    /// Becomes true once VectorCanvas has been configured, so that setup happens at most once.
    /// </summary>
    private bool draw = false;

    //---------------------------------------------------------
    // SectionManager overriding methods
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle(); // load asset bundle and load section prefab 
        // Must run before BuildSectionUI, because CreateScene reads LNum and RNum at
        // m_currentTest.
        InitGameVariables(); // init round maximum, correct answer etc
        m_currentTest = 0;
        BuildSectionUI(); // set up any section UI
    }
    void Update() // update is called once per frame
    {
        
    }
    protected override void LoadAssetBundle() // override this method for specific section
    {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;

        m_bgChangePrefab = p_assetBundle.LoadAsset<Sprite>("BG_section6");
        DaYuPrefab = p_assetBundle.LoadAsset<GameObject>("DaYu_section6");
        DengYuPrefab = p_assetBundle.LoadAsset<GameObject>("DengYu_section6");
        XiaoYuPrefab = p_assetBundle.LoadAsset<GameObject>("XiaoYu_section6");
        kuangPrefab = p_assetBundle.LoadAsset<GameObject>("kuang");
        PanDuanKuangPrefab = p_assetBundle.LoadAsset<GameObject>("JudgeFrame");
        QiuPrefab = p_assetBundle.LoadAsset<GameObject>("Qiu");
        LabelPrefab = p_assetBundle.LoadAsset<GameObject>("label");
        // Changes the loaded prefab itself, so every label instantiated from it uses the Chinese
        // font. The material is taken from that font so the TextMesh draws its glyphs from the
        // matching atlas.
        LabelPrefab.GetComponent<TextMesh>().font = chineseFont;
        LabelPrefab.GetComponent<MeshRenderer>().material = chineseFont.material;
        m_dishPrefab = p_assetBundle.LoadAsset<GameObject>("dish");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
       
        LNum = new int[m_maxTest];
        RNum = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Unity's integer Random.Range excludes the upper bound, so each value is 1 to 9.
            LNum[i] = Random.Range(1, 10);
            RNum[i] = Random.Range(1, 10);
            // A pair identical to the previous round's is redrawn by repeating the index. For
            // example, 4 and 7 twice in a row makes i go back and draw again. Identical pairs that
            // are not adjacent are still allowed.
            if (i > 0 && LNum[i] == LNum[i - 1] && RNum[i] == RNum[i - 1])
            {
                i--;
            }
        }
        // Starts as true so a first Redo or grading step has a defined value.
        m_currentTestIsCorrect = true;
    }
    private void ChangeBackground()
    {
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_bgChangePrefab;
    }

    protected override void BuildSectionUI()
    {
        ChangeBackground();
        // A new dish is created on every call. It is not a child of rect, so destroying rect in
        // NewTest leaves it in place.
        m_dish = Instantiate(m_dishPrefab);
        // Places the player's centre half its height above y = -4.5, so its bottom edge sits at
        // -4.5. The player stays hidden until a result is shown.
        p_player.transform.position = new Vector3(-9, -4.5f + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0);
        p_player.SetActive(false);

        CreateScene();
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        // Redo rebuilds the round without advancing m_currentTest, so the same pair is asked
        // again.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Clicks on any child of the status bar never reach the answer handling below.
        if (sender.transform.parent == p_statusBar.transform)
        { // if it is the status bar, do nothing
            return;
        }

        // On tablets, "down" only selects a box and enlarges it to full scale, shrinking any
        // previous selection back to 0.8. "exit" cancels the selection, and "up" submits the
        // selected box through MouseDown.
        if (ResourceManager.Instance.isTablet)
        { // for ipad. behaviour is different from mouse environment
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down" && m_iosClickObj)
                {
                    m_iosClickObj.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                }
                if (eventString == "down")
                {
                    sender.transform.localScale = new Vector3(1f, 1f, 1f);
                    m_iosClickObj = sender;
                }
                if (eventString == "exit" && m_iosClickObj == sender)
                {
                    m_iosClickObj.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    m_iosClickObj = null;
                }
                if (eventString == "up" && m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        { // DTW, PC or other mouse environment
            // Hover events come from the boxes, which carry the lowercase names. Hovering the
            // "dayu" box, for example, enlarges the DaYu symbol inside it to full scale, and
            // "exit" shrinks it back to 0.8.
            if (eventString == "enter")
            {
                if (sender.name == "dengyu")
                {
                    DengYu.transform.localScale = new Vector3(1, 1, 1);
                }
                if (sender.name == "xiaoyu")
                {
                    XiaoYu.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                if (sender.name == "dayu")
                {
                    DaYu.transform.localScale = new Vector3(1, 1, 1);
                }   
            }
            else if (eventString == "exit")
            {
                if (sender.name == "dengyu")
                {
                    DengYu.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                }
                if (sender.name == "xiaoyu")
                {
                    XiaoYu.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }
                if (sender.name == "dayu")
                {
                    DaYu.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }
    void MouseDown(GameObject sender)
    {
        // Ignores anything but the three answer boxes; the symbols themselves are named with
        // capitals and never pass this check.
        if (sender.name != "dayu" && sender.name != "xiaoyu" && sender.name != "dengyu")
        {
            return;
        }
        // Locks input for the whole animation chain that follows.
        m_duringAnimation = true;
        if (sender.name == "dayu")
        {
            // Grades the pick against the current pair. For example, with left 7 and right 3,
            // "dayu" is correct and both other choices are wrong.
            if (LNum[m_currentTest] > RNum[m_currentTest])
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
            // Find matches the lowercase box names only, so this removes the other two boxes and
            // not the symbols.
            Destroy(rect.transform.Find("xiaoyu").gameObject);
            Destroy(rect.transform.Find("dengyu").gameObject);
        }
        else if (sender.name == "xiaoyu")
        {
            if (LNum[m_currentTest] < RNum[m_currentTest])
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
        else if (sender.name == "dengyu")
        {
            if (LNum[m_currentTest] == RNum[m_currentTest])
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
        // Removes the chosen box itself, leaving only the chosen symbol on screen.
        Destroy(sender);

        if (m_currentLevel == 0)
        {
            if (LNum[m_currentTest] > RNum[m_currentTest])
            {
                // Creates the correct symbol by comparing the pair again, independent of what the
                // player chose.
                MoveSymbol = Instantiate(DaYuPrefab);
            }
            else if (LNum[m_currentTest] < RNum[m_currentTest])
            {
                MoveSymbol = Instantiate(XiaoYuPrefab);
            }
            else
            {
                MoveSymbol = Instantiate(DengYuPrefab);
            }

            MoveSymbol.transform.position = m_dish.transform.position;
            MoveSymbol.transform.SetParent(rect.transform);
            // Switches which of the child objects K and HK is shown; endMove reverses this when
            // the answer was wrong.
            MoveSymbol.transform.Find("K").gameObject.SetActive(false);
            MoveSymbol.transform.Find("HK").gameObject.SetActive(true);

            iTween.MoveTo(tepSymbol, iTween.Hash("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5f));
            // A MoveTo on this object with no target position acts as a one-second timer that then
            // calls MoveRect.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));
        }

        else
        {
            // At label levels, the left label first shifts one unit left; its completion callback
            // then starts CreateQiu, which builds the balls.
            iTween.MoveBy(Llabel, iTween.Hash("x", -1f, "easeType", "linear", "time", 0.5f, "oncomplete", "CreateQiu", "onCompleteTarget", gameObject));
        }
    }

    protected override void NewTest()
    {
        // Destroying rect removes everything parented under it: boxes, symbols, judge frame,
        // labels and balls.
        if (rect)
        {
            Destroy(rect);
        }
        
        RQiu.Clear();
        LQiu.Clear();      
        BuildSectionUI();

        // Unlocks input only after the new scene exists.
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        
        // Marks the round as not passed before rebuilding it.
        m_currentTestIsCorrect = false;
        NewTest();
    }
    private void UpdatePlayerOnFailure()
    {
        p_player.SetActive(true);
        p_player.transform.position = new Vector3(-9, p_player.transform.position.y, 0);
        // Moves the middle beacon to the x position of the first left ball, which is -4 wherever
        // that ball is created.
        p_beaconMiddle.transform.position = new Vector3(LQiu[0].transform.position.x, 0,0);
        base.UpdatePlayerOnFailure();
    }
    private void Finish()
    {
       
        if (m_currentTestIsCorrect)
        { // correct choice
            // Only a correct answer advances the round; after a failure, the same pair is asked
            // again.
            m_currentTest++;
            // Gives the fraction of rounds done, for example 3 / 7.0 ≈ 0.43 after the third
            // correct round.
            float progress = m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        { // wrong choice
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    private void UpdatePlayerOnSuccess()
    {
        StartCoroutine(PlayerOnSucces());
    }

    private IEnumerator PlayerOnSucces()
    {
        // Waits one second before showing the player at x = 9 and handing over to the base success
        // handling.
        yield return new WaitForSeconds(1);
        p_player.SetActive(true);
        p_player.transform.position = new Vector3(9, p_player.transform.position.y, 0);
        base.UpdatePlayerOnSuccess();
    }

    private void CreateScene()
    {
        // The root for everything this round creates, so that NewTest can remove the whole round
        // in one Destroy call.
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

        
        DaYu = Instantiate(DaYuPrefab);
        DaYu.name = "DaYu";
        XiaoYu = Instantiate(XiaoYuPrefab);
        XiaoYu.name = "XiaoYu";
        DengYu = Instantiate(DengYuPrefab);
        DengYu.name = "DengYu"; 

        // The value falls in 1 to 14, so DaYu lands in the top box with odds 5/14, the middle box
        // with 4/14 and the bottom box with 5/14. The inner draw of 1 to 9 then orders XiaoYu and
        // DengYu with odds 5/9 and 4/9.
        int tepint = Random.Range(1, 15);
        if (tepint < 6)
        {
            DaYu.transform.position = kuang.transform.position;
            kuang.name = "dayu";
            tepint = Random.Range(1, 10);
            if (tepint < 6)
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
        else if (tepint < 10)
        {
            DaYu.transform.position = kuang1.transform.position;
            kuang1.name = "dayu";
            tepint = Random.Range(1, 10);
            if (tepint < 6)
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
            tepint = Random.Range(1, 10);
            if (tepint < 6)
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
        // Parenting the symbols to rect happens after positioning, so they keep their world
        // positions.
        DaYu.transform.SetParent(rect.transform);
        XiaoYu.transform.SetParent(rect.transform);
        DengYu.transform.SetParent(rect.transform);

        
        PanDuanKuang = Instantiate(PanDuanKuangPrefab);
        // The judge frame sits at (-2, 1.6), the same point the chosen symbol is tweened to.
        PanDuanKuang.transform.position = new Vector3(-2f, 1.6f, 0);
        PanDuanKuang.transform.SetParent(rect.transform);
        Lrect = new GameObject("Lrect");
        Lrect.transform.SetParent(rect.transform);
        Rrect = new GameObject("Rrect");
        Rrect.transform.SetParent(rect.transform);

        // Level 0 shows balls immediately; other levels show only labels until an answer is
        // picked.
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < LNum[m_currentTest]; i++)
            {
                Qiu = Instantiate(QiuPrefab);
                // Stacks the balls upward from a base that lowers as the count grows. For 5 balls:
                // 1.6 - 2*0.4 - 1*0.2 = 0.6, so the top ball sits at 0.6 + 4*0.55 = 2.8. For 4
                // balls, the base is 0.8 and the top ball is at 2.45.
                Qiu.transform.position = new Vector3(-3.9999998f, 1.6f - (LNum[m_currentTest] / 2) * 0.4f - (LNum[m_currentTest] % 2) * 0.2f + i * 0.55f, 0);
                Qiu.transform.SetParent(Lrect.transform);
                // Only the left balls get colliders here, while CreateQiu gives colliders to both
                // sides.
                Qiu.AddComponent<BoxCollider2D>();
                LQiu.Add(Qiu);
            }
                
             for (int i = 0; i < RNum[m_currentTest]; i++)
             {
                    Qiu = Instantiate(QiuPrefab);
                    Qiu.transform.position = new Vector3(0, 1.6f - (RNum[m_currentTest] / 2) * 0.4f - (RNum[m_currentTest] % 2) * 0.2f + i * 0.55f, 0);
                    Qiu.transform.SetParent(Rrect.transform);
                    RQiu.Add(Qiu);
             }
        }
        else
        {
            // Labels sit at the same x positions as the ball columns: -4 on the left and 0 on the
            // right.
            Llabel = Instantiate(LabelPrefab);
            Llabel.GetComponent<TextMesh>().text = LNum[m_currentTest].ToString();
            Llabel.transform.position = new Vector3(-3.9999998f, 1.6f, 0);
            Llabel.transform.SetParent(Lrect.transform);
            Rlabel = Instantiate(LabelPrefab);
            Rlabel.GetComponent<TextMesh>().text = RNum[m_currentTest].ToString();
            Rlabel.transform.position = new Vector3(0, 1.6f, 0);
            Rlabel.transform.SetParent(Rrect.transform);
        }
        

    }

    /// <summary>
    /// Started as the completion callback of the left label's shift. It plays the following
    /// timeline: left balls with connector lines, then 0.5 s, the right label's shift, 0.5 s, right
    /// balls with lines, 0.5 s, line removal, 0.2 s, and finally the hidden labels and the grading
    /// move.
    /// </summary>
    IEnumerator CreateQiu()
    {

        for (int i = 0; i < LNum[m_currentTest]; i++)
         {
             Qiu = Instantiate(QiuPrefab);
             Qiu.transform.position = new Vector3(-3.9999998f, 1.6f - (LNum[m_currentTest] / 2) * 0.4f - (LNum[m_currentTest] % 2) * 0.2f + i * 0.55f, 0);
             Qiu.transform.SetParent(Lrect.transform);
             Qiu.AddComponent<BoxCollider2D>();
             LQiu.Add(Qiu);
         }
        // Llabel is now one unit left of its column, so the lines run from it toward balls at x =
        // -4.
        drawBundleLines(Llabel,LQiu);

        yield return new WaitForSeconds(0.5f);

        // Rlabel starts at x = 0, so this moves it about one unit left, matching the left label's
        // shift.
        iTween.MoveTo(Rlabel, iTween.Hash("x", -1.0000005f, "easeType", "linear", "time", 0.5f));

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < RNum[m_currentTest]; i++)
        {
            Qiu = Instantiate(QiuPrefab);
            Qiu.transform.position = new Vector3(0, 1.6f - (RNum[m_currentTest] / 2) * 0.4f - (RNum[m_currentTest] % 2) * 0.2f + i * 0.55f, 0);
            Qiu.transform.SetParent(Rrect.transform);          
            Qiu.AddComponent<BoxCollider2D>();     
            RQiu.Add(Qiu);
        }

        drawBundleLines(Rlabel, RQiu);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        // Empties the list so later drawBundleLines calls start from nothing.
        ListLines.Clear();
        yield return new WaitForSeconds(0.2f);
        Llabel.SetActive(false);
        Rlabel.SetActive(false);

        // Creates the correct symbol at the dish, exactly as the level 0 branch of MouseDown does.
        if (LNum[m_currentTest] > RNum[m_currentTest])
        {
            MoveSymbol = Instantiate(DaYuPrefab);
        }
        else if (LNum[m_currentTest] < RNum[m_currentTest])
        {
            MoveSymbol = Instantiate(XiaoYuPrefab);
        }
        else
        {
            MoveSymbol = Instantiate(DengYuPrefab);
        }

        MoveSymbol.transform.position = m_dish.transform.position;
        MoveSymbol.transform.SetParent(rect.transform);

        MoveSymbol.transform.Find("K").gameObject.SetActive(false);
        MoveSymbol.transform.Find("HK").gameObject.SetActive(true);

        iTween.MoveTo(tepSymbol, iTween.Hash("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5f));
        // One-second timer, after which MoveRect runs once the chosen symbol has reached the judge
        // frame.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));

    }
    
    void MoveRect()
    {
        
        // At level 1, shows the labels again and shifts each back by one unit to its column. The
        // balls are hidden, so only the numbers travel with the symbol.
        if (m_currentLevel == 1)
        {
            Llabel.SetActive(true);
            Llabel.AddComponent<BoxCollider2D>();
            Rlabel.SetActive(true);
            Rlabel.AddComponent<BoxCollider2D>();
            Llabel.transform.position = new Vector3(Llabel.transform.position.x + 1, Llabel.transform.position.y, 0);
            Rlabel.transform.position = new Vector3(Rlabel.transform.position.x + 1, Rlabel.transform.position.y, 0);
            for(int i = 0; i < LQiu.Count; i++)
            {
                LQiu[i].SetActive(false);
            }
            for(int i = 0; i < RQiu.Count; i++)
            {
                RQiu[i].SetActive(false);
            }
        }
        
        // The chosen symbol now takes over the judge frame's place.
        Destroy(PanDuanKuang);
        if (m_currentTestIsCorrect)
        {
            // Parenting both number groups to the chosen symbol makes them move with it into the
            // dish.
            Lrect.transform.SetParent(tepSymbol.transform);
            Rrect.transform.SetParent(tepSymbol.transform);
            iTween.MoveTo(tepSymbol, iTween.Hash("x", MoveSymbol.transform.position.x, "y", MoveSymbol.transform.position.y, "easeType", "linear", "time", 1, "oncomplete", "endMove", "onCompleteTarget", gameObject));
        }
        else
        {
            // On a wrong answer, the two symbols swap places: the chosen one goes to the dish and
            // the correct one to the judge frame.
            iTween.MoveTo(tepSymbol, iTween.Hash("x", MoveSymbol.transform.position.x, "y", MoveSymbol.transform.position.y, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(MoveSymbol, iTween.Hash("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "endMove", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Called once both symbols have stopped; it shows the result marks and then calls Finish.
    /// </summary>
    void endMove()
    {
        if (m_currentTestIsCorrect)
        {

            Destroy(MoveSymbol);
            // Shows the Lv child and hides La on the chosen symbol; the correct copy at the dish
            // is no longer needed and is destroyed.
            tepSymbol.transform.Find("Lv").gameObject.SetActive(true);
            tepSymbol.transform.Find("La").gameObject.SetActive(false);

            // A MoveTo with no target, used as a one-second pause before Finish.
            iTween.MoveTo(tepSymbol, iTween.Hash("easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
        else
        {
            MoveSymbol.transform.Find("HK").gameObject.SetActive(false);
            MoveSymbol.transform.Find("K").gameObject.SetActive(true);
            tepSymbol.transform.Find("K").gameObject.SetActive(false);
            tepSymbol.transform.Find("H").gameObject.SetActive(true);

            // ScaleFrom starts the H child at 1.5 times size and shrinks it back over one second
            // after a 0.3 s delay. Finish runs when it completes.
            iTween.ScaleFrom(tepSymbol.transform.Find("H").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "delay", 0.3f, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Removes any earlier lines, then draws one black line from obj to each ball in T.
    /// </summary>
    private void drawBundleLines(GameObject obj,List <GameObject> T)
    {
        for (int i = 0; i < ListLines.Count; i++)
         {
             VectorLine.Destroy (ListLines);
         }
         ListLines.Clear ();
        for (int i = 0; i < T.Count; i++) 
        {     
            // Starts 0.3 units right of the label and ends 0.2 units left of the ball's centre.
            linePoints[0] = new Vector2 (obj.transform.position.x + 0.3f, obj.transform.position.y);     
            linePoints[1] = new Vector2 (T[i].transform.position.x - 0.2f, T[i].transform.position.y );
            line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.03f);
            line.SetColor (Color.black);
            line.Draw ();     
            ListLines.Add (line);
            
        }

        // The first time VectorCanvas exists, switches it to world space with sorting layer "item"
        // and order 2. The flag prevents this from running again.
        if(GameObject.Find("VectorCanvas")&&!draw)
        {
            draw = true;
            GameObject t = GameObject.Find("VectorCanvas");
            t.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            t.GetComponent<Canvas>().sortingLayerName = "item";
            t.GetComponent<Canvas>().sortingOrder = 2;
        }
    }
}
