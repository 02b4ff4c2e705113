/*
 * Runs a fact-family exercise: the player picks a number, an operator, a number and a result from
 * tiles showing two factors, their product, × and ÷. Each finished equation is animated with bars,
 * judged and laid on a ground strip until four distinct true equations fill it. Start loads
 * prefabs, draws seven factor pairs and builds the first board. Clicks pass through MouseActions
 * to MouseDown, then iTween callbacks and coroutines chain ContinueClick, SetRect, Chu or Cheng,
 * MoveRect and SetScene. m_duringAnimation blocks input throughout, and a false or repeated
 * equation ends the test through Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class GMADRMultiplicationDivisionFactFamilyManager : SectionManager
{
    /// <summary>
    /// Root of the current board: the five pickable tiles and, once an equation is complete, its
    /// sign and the bars built from it. Destroying it clears the board, so bars that must survive
    /// are detached from it first.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// Ground strip built once and kept across boards and tests; its child pieces L, R and 1 give
    /// the anchor, the right end and the height used to lay finished equations.
    /// </summary>
    private GameObject m_ground;
    /// <summary>
    /// Equation frame with slots named 0 to 3 plus a sign child; each slot has an enter child that
    /// is shown on the slot to fill next.
    /// </summary>
    private GameObject m_equation;
    /// <summary>
    /// Tiles placed into slots 0 to 3, in the order number, operator, number, result number; null
    /// means the slot is empty.
    /// </summary>
    private GameObject m_clickRect1;
    private GameObject m_clickRect2;
    private GameObject m_clickRect3;
    private GameObject m_clickRect4;
    /// <summary>
    /// World positions the tiles had before moving into their slots, so clicking a placed tile can
    /// send it back.
    /// </summary>
    private Vector3 m_clickPos1;
    private Vector3 m_clickPos2;
    private Vector3 m_clickPos3;
    private Vector3 m_clickPos4;
    /// <summary>
    /// Copy of the equation sign that leads the result bar during MoveRect and is destroyed at the
    /// end of it.
    /// </summary>
    private GameObject m_moveSign;
    /// <summary>
    /// Blue number-and-operator label that Update keeps linked by lines to m_moveRect while the
    /// multiplication copies spread out.
    /// </summary>
    private GameObject m_moveText;
    /// <summary>
    /// On tablets, the tile touched down on and enlarged but not yet confirmed by a touch up.
    /// </summary>
    private GameObject m_iosClickObj;

    // Test State
    private int m_currentTest;
    /// <summary>
    /// Cleared when an equation is false or repeats an earlier one; Finish reads it to choose
    /// between success and failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from a tile click until the resulting animation chain settles; MouseActions drops all
    /// input meanwhile.
    /// </summary>
    private bool m_duringAnimation;

    //Parameter
    private int m_currentLevel;
    /// <summary>
    /// Per test, the slot 0 to 4 of each tile: indices 0 to 2 are the two factors and the product,
    /// 3 is × and 4 is ÷; slot s is drawn at x = -4 + 2s.
    /// </summary>
    private int[][] m_Num;
    /// <summary>
    /// Two factors per test, each from 2 to 9 and never equal, with their product in m_product.
    /// </summary>
    private int[] m_multiplier;
    private int[] m_multiplier1;
    private int[] m_product;
    /// <summary>
    /// Lift level for narrow division labels: each division raises its label 0.75 more than the one
    /// before so stacked labels stay apart; reset to 1 for every new test.
    /// </summary>
    private int m_JSDivide;

    /// <summary>
    /// Number of tests in the section and the denominator of the progress fraction reported in
    /// Finish.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Holds only the result bar of the equation in progress, at index 0.
    /// </summary>
    private List<GameObject> m_clickRect = new List<GameObject>();
    /// <summary>
    /// Equations already laid on the ground, filled in order: index 0 is the result bar, the rest
    /// are the pieces parented to it; an empty list marks the next free place.
    /// </summary>
    private List<GameObject> m_setRect1 = new List<GameObject>();
    private List<GameObject> m_setRect2 = new List<GameObject>();
    private List<GameObject> m_setRect3 = new List<GameObject>();
    private List<GameObject> m_setRect4 = new List<GameObject>();
    /// <summary>
    /// Pieces that accompany the result bar: one labelled piece for division, one copy of the
    /// factor bar per unit of the multiplier for multiplication.
    /// </summary>
    private List<GameObject> m_moveRect = new List<GameObject>();

    /// <summary>
    /// While true, Update redraws lines from m_moveText to every piece in m_moveRect each frame.
    /// </summary>
    private bool m_isDrawLines;
    //Prefab
    private GameObject m_diPrefab;
    private GameObject m_changPrefab;
    private GameObject m_zhongPrefab;
    private GameObject m_duanPrefab;
    private GameObject m_quanPrefab;
    private GameObject m_rectPrefab;
    private GameObject m_moveTextPrefab;
    private GameObject m_equationPrefab;
    private GameObject m_BK;

    /// <summary>
    /// Latest line created; every line is also recorded in ListLines so DestroyLine can remove them
    /// together.
    /// </summary>
    private VectorLine line;
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer refilled for each line drawBundleLines creates.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

    // Use this for initialization
    void Start()
    {
        // The order matters: prefabs must be loaded before InitGameVariables reads m_BK and before
        // BuildSectionUI instantiates them, and m_currentTest must be 0 before the board reads
        // test 0's numbers.
        BuildCommonUI();

        // Get reference to our AssetBundle
        LoadAssetBundle();

        // Set game variables
        InitGameVariables();

        // Starting test
        m_currentTest = 0;

        // Build section UI
        BuildSectionUI();
    }

    /// <summary>
    /// Serves only the multiplication spread in Cheng; the list overload of drawBundleLines
    /// destroys the previous lines first, so each frame the lines follow the moving copies without
    /// piling up.
    /// </summary>
    void Update()
    {
        if (m_moveRect.Count > 0 && m_isDrawLines)
        {
            if (m_moveText && !p_blocked)
                drawBundleLines(m_moveRect, m_moveText);
        }
    }

    /// <summary>
    /// Loads every prefab the section uses and gives their text meshes the default Chinese font and
    /// its material; the loaded prefab assets themselves are changed, so every instance made from
    /// them later carries that font.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font m_ChineseFont = ResourceManager.Instance.defaultChineseFont;

        m_diPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Di");

        m_changPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_chang");
        m_changPrefab.transform.Find("text").GetComponent<TextMesh>().font = m_ChineseFont;
        m_changPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = m_ChineseFont.material;

        m_zhongPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_zhong");
        m_zhongPrefab.transform.Find("text").GetComponent<TextMesh>().font = m_ChineseFont;
        m_zhongPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = m_ChineseFont.material;

        m_duanPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_duan");
        m_duanPrefab.transform.Find("text").GetComponent<TextMesh>().font = m_ChineseFont;
        m_duanPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = m_ChineseFont.material;

        m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_quan");
        m_quanPrefab.transform.Find("text").GetComponent<TextMesh>().font = m_ChineseFont;
        m_quanPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = m_ChineseFont.material;

        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");
        m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = m_ChineseFont;
        m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = m_ChineseFont.material;

        // This prefab has its TextMesh on the root rather than on a text child.
        m_moveTextPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_moveText");
        m_moveTextPrefab.GetComponent<TextMesh>().font = m_ChineseFont;
        m_moveTextPrefab.GetComponent<MeshRenderer>().material = m_ChineseFont.material;

        // Only the sign child of the equation frame holds text; the four slots get no font here.
        m_equationPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_equation");
        m_equationPrefab.transform.Find("sign").GetComponent<TextMesh>().font = m_ChineseFont;
        m_equationPrefab.transform.Find("sign").GetComponent<MeshRenderer>().material = m_ChineseFont.material;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK");
    }

    /// <summary>
    /// Draws all numbers for the section at once: a tile layout and a factor pair for each of the
    /// seven tests, so redoing a test brings back the same numbers and positions.
    /// </summary>
    protected override void InitGameVariables() 
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++)
        {
            m_Num[i] = new int[5];

            List<int> list = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                list.Add(j);
            }
            for (int j = 0; j < 5; j++)
            {
                // For the three number tiles, r covers only the first list.Count - 2 entries.
                // Traced from the list 0..4: j = 0 draws from [0,1,2] by Range(0,3), j = 1 from
                // the two of those left by Range(0,2), j = 2 takes the last one by Range(0,1). The
                // numbers therefore always get slots 0 to 2 in random order.
                if (j < 3)
                {
                    int r = Random.Range(0, list.Count - 2);
                    m_Num[i][j] = list[r];
                    list.Remove(list[r]);
                }
                else
                {
                    // The two operators then fill the remaining slots 3 and 4 in random order.
                    int r = Random.Range(0, list.Count);
                    m_Num[i][j] = list[r];
                    list.Remove(list[r]);
                }
            }
        }

        m_multiplier = new int[m_maxTest];
        m_multiplier1 = new int[m_maxTest];
        m_product = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its upper bound, so each factor is 2 to 9 and the
            // product, with distinct factors, lies between 6 and 72.
            m_multiplier[i] = Random.Range(2, 10);
            m_multiplier1[i] = Random.Range(2, 10);
            m_product[i] = m_multiplier[i] * m_multiplier1[i];
            // Equal factors repeat the draw at the same index, so the factors always differ, the
            // product exceeds both, and the three tiles show three different numbers.
            if (m_multiplier[i] == m_multiplier1[i]) i--;
        }

        m_JSDivide = 1;

        m_currentTestIsCorrect = true;

        // Replaces the scene background sprite with the section's own.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Builds one board for the current test: a new parent with the five tiles, the ground's right
    /// end, an empty equation frame and the player. It runs at the start of each test and again
    /// after each correct equation, giving the same numbers and layout until m_currentTest changes.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parend");

        // The ground survives board rebuilds, so it is made once and equations already laid on it
        // stay.
        if (!m_ground)
        {
            m_ground = Instantiate(m_diPrefab);
            m_ground.transform.position = new Vector3(0, -6, 0);
        }

        m_isDrawLines = false;
        m_duringAnimation = false;
        
        GameObject num;
        for (int i = 0; i < 5; i++)
        {
            if (i < 3)
            {
                num = Instantiate(m_quanPrefab);
                if (i == 0)
                {
                    num.transform.Find("text").GetComponent<TextMesh>().text = m_multiplier[m_currentTest] + "";
                    // Tile names hold their number or operator sign; Chu, Cheng and MoveRect parse
                    // these names, so a name must stay equal to the shown value.
                    num.name = m_multiplier[m_currentTest] + "";
                }
                else if (i == 1)
                {
                    num.transform.Find("text").GetComponent<TextMesh>().text = m_multiplier1[m_currentTest] + "";
                    num.name = m_multiplier1[m_currentTest] + "";
                }
                else
                {
                    num.transform.Find("text").GetComponent<TextMesh>().text = m_product[m_currentTest] + "";
                    num.name = m_product[m_currentTest] + "";
                }
                num.AddComponent<OnMouseAction>();
                num.transform.SetParent(m_parent.transform);
                // The slot from m_Num decides x: slot 0 sits at -4, slot 4 at 4, all at y 4 in the
                // parent.
                num.transform.position = new Vector3(-4 + m_Num[m_currentTest][i] * 2, 4, 0);
            }
            else
            {
                num = Instantiate(m_rectPrefab);
                if (i == 3)
                { num.transform.Find("text").GetComponent<TextMesh>().text = "×"; num.name = "×"; }
                else
                { num.transform.Find("text").GetComponent<TextMesh>().text = "÷"; num.name = "÷"; }
                num.AddComponent<OnMouseAction>();
                num.transform.SetParent(m_parent.transform);
                num.transform.position = new Vector3(-4 + m_Num[m_currentTest][i] * 2, 4, 0);
            }
        }

        // Places the ground's right end to close off exactly the length the four true equations
        // cover. Each bar's middle is value / Max of the prefab width w, and Max is the product,
        // so both multiplication results are w wide and the division results are a/p·w and b/p·w.
        // For 3 and 4 with 12 this gives L.x + 2w + 0.25w + 0.333w plus the width of the end piece
        // R.
        float LX = m_ground.transform.Find("L").position.x + m_changPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x * 2;
        LX += m_multiplier[m_currentTest] * (1 / (float)m_product[m_currentTest]) * m_changPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
        LX += m_multiplier1[m_currentTest] * (1 / (float)m_product[m_currentTest]) * m_changPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
        LX += m_ground.transform.Find("R").GetComponent<Renderer>().bounds.size.x;
        m_ground.transform.Find("R").position = new Vector3(LX, m_ground.transform.Find("R").position.y, 0);

        m_equation = Instantiate(m_equationPrefab);
        m_equation.transform.position = new Vector3(0, 1, 0);
        // Marks slot 0 as the first slot to fill.
        m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);

        m_currentTestIsCorrect = true;

        // Shrinks the player and stands it on the ground's left piece: half the player's height
        // plus half of L's height above L's centre, less 0.05, drawn at order 100.
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-7, m_ground.transform.Find("L").position.y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_ground.transform.Find("L").GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Filters and routes tile input. During an animation nothing is handled, not even the base
    /// class. After base processing, blocked input is dropped, a redo press restarts the test,
    /// status bar children are ignored, and the rest becomes hover and click calls.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        
        // Ignore clicks on beacon buttons
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Touch has no hover, so a touch down enlarges the touched tile, leaving that tile undoes
        // it, and a touch up clicks the tile last touched down. Example: down on a tile, slide off
        // it, then up: no click happens because the exit cleared m_iosClickObj.
        if (ResourceManager.Instance.isTablet)
        {
            // The confirm button is kept out of this tile handling.
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }

                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }

                if (eventString == "exit")
                {
                    if (m_iosClickObj && sender == m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }

                if (eventString == "up")
                {
                    if (m_iosClickObj)
                    {
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
        }
        else
        {
            // With a mouse, events map directly: enter grows the tile, exit restores it, down
            // clicks it.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "exit")
            {
                MouseExit(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Places a tile into the equation or takes it back. Slots fill as number, operator, number,
    /// number; a tile only goes to the first empty slot, and a tile of the wrong kind is refused
    /// and that slot's marker returns. A placed tile clicked again returns to its saved spot. Every
    /// move is a 0.5 s tween ending in ContinueClick.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        // Set before any tween so clicks during the move are dropped; each refusal branch clears
        // it again because no tween callback will.
        m_duringAnimation = true;
        // Drops the hover enlargement before the tile moves.
        sender.transform.localScale = new Vector3(1, 1, 1);
        
        // Hides every slot marker; the right one is shown again below.
        foreach (Transform t in m_equation.transform)
        {
            if (t.name != "sign")
            {
                t.transform.Find("enter").gameObject.SetActive(false);
            }
        }
        // The sender is a tile not yet in any slot.
        if (sender != m_clickRect1 && sender != m_clickRect2 && sender != m_clickRect3 && sender != m_clickRect4)
        {
            if (!m_clickRect1)
            {
                if (sender.name != "×" && sender.name != "÷")
                {
                    m_clickRect1 = sender;
                    m_clickPos1 = sender.transform.position;

                    // The marker goes to the next slot still empty, not always the following one,
                    // because taking a tile back can leave a gap earlier in the equation.
                    if (!m_clickRect2)
                        m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
                    else if (!m_clickRect3)
                        m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
                    else if (!m_clickRect4)
                        m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);
                    iTween.MoveTo(sender, iTween.Hash("x", m_equation.transform.Find("0").position.x, "y", m_equation.transform.Find("0").position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
                    m_duringAnimation = false;
                }
            }
            else if (!m_clickRect2)
            {
                // Slot 1 accepts only an operator.
                if (sender.name == "×" || sender.name == "÷")
                {
                    m_clickRect2 = sender;
                    m_clickPos2 = sender.transform.position;

                    if (!m_clickRect1)
                        m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
                    else if (!m_clickRect3)
                        m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
                    else if (!m_clickRect4)
                        m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);
                    iTween.MoveTo(sender, iTween.Hash("x", m_equation.transform.Find("1").position.x, "y", m_equation.transform.Find("1").position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
                    m_duringAnimation = false;
                }
            }
            else if (!m_clickRect3)
            {
                // Slots 2 and 3 accept only numbers.
                if (sender.name != "×" && sender.name != "÷")
                {
                    m_clickRect3 = sender;
                    m_clickPos3 = sender.transform.position;

                    if (!m_clickRect1)
                        m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
                    else if (!m_clickRect2)
                        m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
                    else if (!m_clickRect4)
                        m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);
                    iTween.MoveTo(sender, iTween.Hash("x", m_equation.transform.Find("2").position.x, "y", m_equation.transform.Find("2").position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
                    m_duringAnimation = false;
                }
            }
            else if (!m_clickRect4)
            {
                if (sender.name != "×" && sender.name != "÷")
                {
                    m_clickRect4 = sender;
                    m_clickPos4 = sender.transform.position;

                    if (!m_clickRect1)
                        m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
                    else if (!m_clickRect2)
                        m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
                    else if (!m_clickRect3)
                        m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
                    iTween.MoveTo(sender, iTween.Hash("x", m_equation.transform.Find("3").position.x, "y", m_equation.transform.Find("3").position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // The slot reference is cleared before the tween, so ContinueClick sees an incomplete
            // equation and only unlocks input.
            if (sender == m_clickRect1)
            {
                m_clickRect1 = null;
                iTween.MoveTo(sender, iTween.Hash("x", m_clickPos1.x, "y", m_clickPos1.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
            }
            else if (sender == m_clickRect2)
            {
                m_clickRect2 = null;
                iTween.MoveTo(sender, iTween.Hash("x", m_clickPos2.x, "y", m_clickPos2.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
            }
            else if (sender == m_clickRect3)
            {
                m_clickRect3 = null;
                iTween.MoveTo(sender, iTween.Hash("x", m_clickPos3.x, "y", m_clickPos3.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
            }
            else if (sender == m_clickRect4)
            {
                m_clickRect4 = null;
                iTween.MoveTo(sender, iTween.Hash("x", m_clickPos4.x, "y", m_clickPos4.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
            }
            // Shows the marker on the first empty slot, which after a take-back is at latest the
            // slot just emptied.
            if (!m_clickRect1)
                m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
            else if (!m_clickRect2)
                m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
            else if (!m_clickRect3)
                m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
            else if (!m_clickRect4)
                m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hover grows the tile by 10%; MouseExit and MouseDown set the scale back to 1.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        sender.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }

    private void MouseExit(GameObject sender)
    {
        sender.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Clears everything the current test built and rebuilds the board. Only index 0 of each laid
    /// equation is destroyed, because its pieces are parented to that bar and go with it; the lists
    /// are then emptied so MoveRect fills from the first place again. The ground is kept.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        m_clickRect.Clear();
        m_moveRect.Clear();

        if (m_equation)
        {
            Destroy(m_equation);
        }
        if (m_setRect1.Count > 0)
        {
            Destroy(m_setRect1[0]);
        }
        m_setRect1.Clear();
        if (m_setRect2.Count > 0)
        {
            Destroy(m_setRect2[0]);
        }
        m_setRect2.Clear();
        if (m_setRect3.Count > 0)
        {
            Destroy(m_setRect3[0]);
        }
        m_setRect3.Clear();
        if (m_setRect4.Count > 0)
        {
            Destroy(m_setRect4[0]);
        }
        m_setRect4.Clear();
        m_JSDivide = 1;
        m_duringAnimation = false;
        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the current test without changing m_currentTest, so the same numbers and tile
    /// layout return.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        // NewTest rebuilds the board, and BuildSectionUI sets this flag back to true.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Hides the base method of the same name and only forwards to it; Finish calls this version.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Ends the test after the fourth correct equation or on a false or repeated one. Success
    /// advances m_currentTest and reports progress, for example 1 / 7 ≈ 0.14 after the first test;
    /// failure leaves m_currentTest unchanged.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Completion callback of every tile tween. If any slot is still empty it only unlocks input.
    /// With all four filled it removes the unused operator tile, hides the chosen tiles' sprites
    /// but keeps their text, moves the equation sign into m_parent so it survives the frame's
    /// destruction, then lifts the board and continues in SetRect.
    /// </summary>
    private void ContinueClick()
    {
        if (m_clickRect1 && m_clickRect2 && m_clickRect3 && m_clickRect4)
        {
            foreach (Transform t in m_parent.transform)
            {
                // The four slots always hold three numbers and one operator, so the only other
                // child is the operator not chosen.
                if (t.gameObject != m_clickRect1 && t.gameObject != m_clickRect2 && t.gameObject != m_clickRect3 && t.gameObject != m_clickRect4)
                {
                    Destroy(t.gameObject);
                }
                else
                {
                    // The sprite is hidden but the number stays visible; Chu and Cheng reuse the
                    // tile text and position.
                    t.GetComponent<SpriteRenderer>().enabled = false;
                }
            }

            //等号显式
            m_equation.transform.Find("sign").Find("sign").gameObject.SetActive(true);
            // The sign's own text is hidden for now; MoveRect later writes = or ≠ into it and
            // shows it.
            m_equation.transform.Find("sign").GetComponent<MeshRenderer>().enabled = false;
            m_equation.transform.Find("sign").SetParent(m_parent.transform);

            Destroy(m_equation);

            // The board root starts at the origin, so this lifts tiles and sign by 2 before the
            // bars appear below them.
            iTween.MoveTo(m_parent, iTween.Hash("y", 2, "easeType", "linear", "time", 0.5f, "oncomplete", "SetRect", "onCompleteTarget", gameObject));
        }
        else
        {
            // m_duringAnimation stays true through the whole bar chain once all four slots are
            // filled.
            m_duringAnimation = false;
        }
    }

    /// <summary>
    /// Picks the bar animation from the operator in slot 1.
    /// </summary>
    private void SetRect()
    {
        if ((m_clickRect2).name == "×")
        {
            StartCoroutine(Cheng());
        }
        else
        {
            StartCoroutine(Chu());
        }
    }
    /// <summary>
    /// Animates a division c1 ÷ c3 = c4 as bars scaled so the largest number has full width. The
    /// dividend bar is cut into c3 equal pieces, one piece is kept and labelled such as 12÷3, and
    /// MoveRect then sets the result bar under it. Example: 12 ÷ 3 = 4 with Max 12 gives a dividend
    /// bar of width w, pieces of w/3 and a result bar of 4/12·w, equal to one piece.
    /// </summary>
    private IEnumerator Chu()
    {
        // Max is the largest chosen number; since the tiles are two factors and their product, it
        // is always the product.
        float Max = float.Parse(m_clickRect1.name);
        if (Max < float.Parse(m_clickRect3.name))
        {
            Max = float.Parse(m_clickRect3.name);
        }
        if (Max < float.Parse(m_clickRect4.name))
        {
            Max = float.Parse(m_clickRect4.name);
        }

        // The result bar's prefab depends on whether the divisor is smaller than the result.
        if (int.Parse(m_clickRect3.name) < int.Parse(m_clickRect4.name))
        {
            m_clickRect.Add(Instantiate(m_zhongPrefab));
        }
        else
        {
            m_clickRect.Add(Instantiate(m_duanPrefab));
        }
        m_clickRect[0].transform.SetParent(m_parent.transform);
        // The middle is scaled by value / Max; the root is placed half the bar's width left of the
        // result tile and 1.5 below it.
        m_clickRect[0].transform.Find("M").localScale = new Vector3(float.Parse(m_clickRect4.name) * (1 / Max), 1, 1);
        m_clickRect[0].transform.position = new Vector3(m_clickRect4.transform.position.x - m_clickRect[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, m_clickRect4.transform.position.y - 1.5f, 0);
        // End caps and label are positioned after the root because SetRectLine works from M's
        // current world position.
        m_clickRect[0].transform.Find("L").transform.position = SetRectLine(m_clickRect[0], "L");
        m_clickRect[0].transform.Find("R").transform.position = SetRectLine(m_clickRect[0], "R");
        m_clickRect[0].transform.Find("text").transform.position = SetRectLine(m_clickRect[0], "text");
        m_clickRect[0].transform.Find("text").GetComponent<TextMesh>().text = m_clickRect4.name;
        m_clickRect[0].name = m_clickRect4.name;

        GameObject Temp = Instantiate(m_changPrefab);
        Temp.transform.SetParent(m_parent.transform);
        Temp.transform.Find("M").localScale = new Vector3(float.Parse(m_clickRect1.name) * (1 / Max), 1, 1);
        Temp.transform.position = new Vector3(m_clickRect1.transform.position.x - Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, m_clickRect1.transform.position.y - 1.5f, 0);
        Temp.transform.Find("L").transform.position = SetRectLine(Temp, "L");
        Temp.transform.Find("R").transform.position = SetRectLine(Temp, "R");
        Temp.transform.Find("text").transform.position = SetRectLine(Temp, "text");
        Temp.transform.Find("text").GetComponent<TextMesh>().text = m_clickRect1.name;
        Temp.name = m_clickRect1.name;

        // One line per unit of each tile's number, each reaching the centre of an equal segment of
        // its bar.
        drawBundleLines(m_clickRect4, m_clickRect[0]);
        drawBundleLines(m_clickRect1, Temp);

        // Lines stay for one second.
        yield return new WaitForSeconds(1f);
        DestroyLine();

        m_clickRect4.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        m_clickRect1.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        // Blue copies of the ÷ sign and the divisor will travel down while the originals turn
        // gray.
        GameObject MoveText = Instantiate(m_clickRect2.transform.Find("text").gameObject);
        MoveText.transform.position = m_clickRect2.transform.position;
        MoveText.GetComponent<TextMesh>().color = Color.blue;
        m_clickRect2.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        GameObject T = Instantiate(m_clickRect3.transform.Find("text").gameObject);
        T.transform.position = m_clickRect3.transform.position;
        T.GetComponent<TextMesh>().color = Color.blue;
        m_clickRect3.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

        yield return new WaitForSeconds(0.5f);
        // Both copies land at y 0, 0.5 either side of the dividend bar's centre.
        iTween.MoveTo(MoveText, iTween.Hash("x", Temp.transform.position.x - 0.5f + Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", 0, "easeType", "linear", "time", 1f));
        iTween.MoveTo(T, iTween.Hash("x", Temp.transform.position.x + 0.5f + Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", 0, "easeType", "linear", "time", 1f));

        // Waits just past the 1 s tween so the copies have arrived before the divisor copy is tied
        // to the sign copy; destroying MoveText later removes both.
        yield return new WaitForSeconds(1.05f);
        T.transform.SetParent(MoveText.transform);

        List<GameObject> TempList = new List<GameObject>();
        // Each piece's M scale is divided by the divisor, the width terms cancelling, so for 12 ÷
        // 3 a scale of 1 becomes 0.333. Pieces go left to right from the dividend bar's position,
        // one piece width apart, without labels.
        for (int i = 0; i < int.Parse(m_clickRect3.name); i++)
        {
            TempList.Add(Instantiate(Temp));
            TempList[i].transform.Find("M").localScale = new Vector3(TempList[i].transform.Find("M").localScale.x * (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / float.Parse(m_clickRect3.name) / TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x), 1, 1);
            TempList[i].transform.Find("L").transform.position = SetRectLine(TempList[i], "L");
            TempList[i].transform.Find("R").transform.position = SetRectLine(TempList[i], "R");
            Destroy(TempList[i].transform.Find("text").gameObject);
            TempList[i].transform.position = new Vector3(Temp.transform.position.x + i * TempList[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x, Temp.transform.position.y, 0);
        }
        // The dividend's label moves to the first piece before the dividend bar is destroyed.
        Temp.transform.Find("text").SetParent(TempList[0].transform);
        Destroy(Temp);
        // Links the sign-and-divisor label to the bottom of every piece.
        drawBundleLines(TempList, MoveText);

        yield return new WaitForSeconds(0.75f);
        // Renames the kept piece to the division, such as 12÷3; MoveRect compares this name to
        // detect repeats.
        TempList[0].transform.Find("text").GetComponent<TextMesh>().text = m_clickRect1.name + m_clickRect2.name + m_clickRect3.name;
        TempList[0].name = m_clickRect1.name + m_clickRect2.name + m_clickRect3.name;
        // The label is centred on the piece; a narrow piece (scale below 0.4) lifts it m_JSDivide
        // × 0.75, so the first division's label sits at 0.75 and the second's at 1.5.
        TempList[0].transform.Find("text").localPosition = new Vector3(TempList[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, TempList[0].transform.Find("M").localScale.x < 0.4f ? m_JSDivide * 0.75f : 0);
        DestroyLine();
        Destroy(MoveText);
        // Destroys every piece but the first; the i-- keeps i at 1 because Remove shifts the list
        // down.
        for (int i = 1; i < TempList.Count; i++)
        {
            Destroy(TempList[i]);
            TempList.Remove(TempList[i]);
            i--;
        }
        m_JSDivide++;
        // Only the labelled first piece goes on to MoveRect as the result bar's companion.
        m_moveRect = TempList;
        StartCoroutine(MoveRect());
    }
    /// <summary>
    /// Animates a multiplication c1 × c3 = c4: a result bar for c4, a bar for c3, and c1 copies of
    /// the c3 bar spread leftward so MoveRect can set the result bar under them. Example: 3 × 4 =
    /// 12 with Max 12 gives a result bar of width w and three bars of w/3 that together span w.
    /// </summary>
    private IEnumerator Cheng()
    {
        float Max = float.Parse(m_clickRect1.name);
        if (Max < float.Parse(m_clickRect3.name))
        {
            Max = float.Parse(m_clickRect3.name);
        }
        if (Max < float.Parse(m_clickRect4.name))
        {
            Max = float.Parse(m_clickRect4.name);
        }

        m_clickRect.Add(Instantiate(m_changPrefab));
        m_clickRect[0].transform.SetParent(m_parent.transform);
        m_clickRect[0].transform.Find("M").localScale = new Vector3(float.Parse(m_clickRect4.name) * (1 / Max), 1, 1);
        // The result bar is centred under its tile and shifted 0.5 right, leaving room for the
        // factor bar on its left.
        m_clickRect[0].transform.position = new Vector3(m_clickRect4.transform.position.x - m_clickRect[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2 + 0.5f, m_clickRect4.transform.position.y - 1.5f, 0);
        m_clickRect[0].transform.Find("L").transform.position = SetRectLine(m_clickRect[0], "L");
        m_clickRect[0].transform.Find("R").transform.position = SetRectLine(m_clickRect[0], "R");
        m_clickRect[0].transform.Find("text").transform.position = SetRectLine(m_clickRect[0], "text");
        m_clickRect[0].transform.Find("text").GetComponent<TextMesh>().text = m_clickRect4.name;
        m_clickRect[0].name = m_clickRect4.name;

        GameObject Temp;
        // The factor bar's prefab depends on whether the multiplier is smaller than the
        // multiplicand.
        if (int.Parse(m_clickRect1.name) < int.Parse(m_clickRect3.name))
        {
            Temp = Instantiate(m_zhongPrefab);
        }
        else
        {
            Temp = Instantiate(m_duanPrefab);
        }
        Temp.transform.SetParent(m_parent.transform);
        Temp.transform.Find("M").localScale = new Vector3(float.Parse(m_clickRect3.name) * (1 / Max), 1, 1);
        // The factor bar's root is set its own width plus 0.5 left of the result bar's root, at
        // 1.5 below the c3 tile.
        Temp.transform.position = new Vector3(m_clickRect[0].transform.position.x - Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x - 0.5f, m_clickRect3.transform.position.y - 1.5f, 0);
        Temp.transform.Find("L").transform.position = SetRectLine(Temp, "L");
        Temp.transform.Find("R").transform.position = SetRectLine(Temp, "R");
        Temp.transform.Find("text").transform.position = SetRectLine(Temp, "text");
        Temp.transform.Find("text").GetComponent<TextMesh>().text = m_clickRect3.name;
        Temp.name = m_clickRect3.name;

        // One line per unit of each number, as in Chu.
        drawBundleLines(m_clickRect4, m_clickRect[0]);
        drawBundleLines(m_clickRect3, Temp);

        yield return new WaitForSeconds(1f);
        DestroyLine();

        m_clickRect4.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        m_clickRect3.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        // Blue copies of the multiplier and the × sign will move next to the factor bar while the
        // originals turn gray.
        GameObject MoveText = Instantiate(m_clickRect1.transform.Find("text").gameObject);
        MoveText.transform.position = m_clickRect1.transform.position;
        MoveText.GetComponent<TextMesh>().color = Color.blue;
        m_clickRect1.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        GameObject T = Instantiate(m_clickRect2.transform.Find("text").gameObject);
        T.transform.position = m_clickRect2.transform.position;
        T.GetComponent<TextMesh>().color = Color.blue;
        m_clickRect2.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(MoveText, iTween.Hash("x", Temp.transform.position.x - 0.5f + Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", 0, "easeType", "linear", "time", 1f));
        iTween.MoveTo(T, iTween.Hash("x", Temp.transform.position.x + 0.5f + Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", 0, "easeType", "linear", "time", 1f));

        yield return new WaitForSeconds(1.05f);
        // The operator copy becomes a child of the multiplier copy, so destroying m_moveText
        // removes both.
        T.transform.SetParent(MoveText.transform);

        List<GameObject> TempList = new List<GameObject>();
        TempList.Add(Temp);
        // Adds c1 - 1 copies at the factor bar's place, kept in m_parent, so there are c1 bars in
        // total.
        for (int i = 0; i < int.Parse(m_clickRect1.name) - 1; i++)
        {
            TempList.Add(Instantiate(Temp));
            TempList[TempList.Count - 1].transform.position = Temp.transform.position;
            TempList[TempList.Count - 1].name = Temp.name;
            TempList[TempList.Count - 1].transform.SetParent(Temp.transform.parent);
        }
        // Stored in fields so Update can draw lines from the label to each copy while they move.
        m_moveRect = TempList;
        m_moveText = MoveText;

        m_isDrawLines = true;

        // Width is read once before any move; bar i is sent i widths left of the original, so bar
        // 0 stays and the row grows leftward.
        float tempX = Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x;     
        for (int i = 0; i < TempList.Count; i++)
        {
            iTween.MoveTo(TempList[i], iTween.Hash("x", Temp.transform.position.x - i * tempX, "easeType", "linear", "time", 1f));
        }

        // Waits 0.5 s beyond the 1 s spread before stopping the per-frame lines and removing the
        // label.
        yield return new WaitForSeconds(1.5f);
        m_isDrawLines = false;
        Destroy(m_moveText);
        DestroyLine();

        StartCoroutine(MoveRect());
    }

    /// <summary>
    /// Brings the result bar to its companion pieces, shows the verdict and lays the equation on
    /// the ground. A copy of the sign leads the result bar to a spot below the last piece in
    /// m_moveRect, which for multiplication is the leftmost copy and for division the only piece.
    /// The bar group then goes to the first free ground place.
    /// </summary>
    private IEnumerator MoveRect()
    {
        // ContinueClick moved the sign into m_parent, so it is found there.
        m_moveSign = Instantiate(m_parent.transform.Find("sign").gameObject);
        m_moveSign.transform.position = m_parent.transform.Find("sign").position;
        m_moveSign.transform.Find("sign").gameObject.SetActive(false);
        m_moveSign.transform.Find("BSign").gameObject.SetActive(true);
        iTween.MoveTo(m_moveSign, iTween.Hash("x", m_clickRect[0].transform.position.x - 0.25f, "y", m_clickRect[0].transform.position.y, "easeType", "linear", "time", 0.5f));

        yield return new WaitForSeconds(0.55f);
        //处理图层
        m_clickRect[0].transform.Find("L").GetComponent<SpriteRenderer>().sortingOrder = 6;
        m_clickRect[0].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = 6;
        m_clickRect[0].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = 5;
        // The label's SetSortingOrder component is replaced by one carrying order 6.
        Destroy(m_clickRect[0].transform.Find("text").GetComponent<SetSortingOrder>());
        m_clickRect[0].transform.Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;

        // The target lies one piece height below the last piece, with the sign 0.5 to its left.
        iTween.MoveTo(m_moveSign, iTween.Hash("x", m_moveRect[m_moveRect.Count - 1].transform.position.x - 0.5f, "y", m_moveRect[m_moveRect.Count - 1].transform.position.y - m_moveRect[m_moveRect.Count - 1].transform.Find("M").GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 1f));
        iTween.MoveTo(m_clickRect[0], iTween.Hash("x", m_moveRect[m_moveRect.Count - 1].transform.position.x, "y", m_moveRect[m_moveRect.Count - 1].transform.position.y - m_moveRect[m_moveRect.Count - 1].transform.Find("M").GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 1f));

        yield return new WaitForSeconds(1.05f);
        // Both sign glyphs on the copy are hidden and its text is shown in blue instead.
        m_moveSign.transform.Find("sign").gameObject.SetActive(false);
        m_moveSign.transform.Find("BSign").gameObject.SetActive(false);
        m_moveSign.GetComponent<TextMesh>().color = Color.blue;
        m_parent.transform.Find("sign").Find("sign").gameObject.SetActive(false);

        // The verdict comes from the tile numbers, not from bar lengths. Division is integer
        // division, but with tiles a, b and a×b (distinct factors 2 to 9) only a×b ÷ a and a×b ÷ b
        // match; 9 ÷ 2 truncates to 4, not the remaining tile 18.
        if ((m_clickRect2).name == "×")
        {
            if ((int.Parse(m_clickRect1.name) * int.Parse(m_clickRect3.name)) == int.Parse(m_clickRect4.name))
            {
                m_currentTestIsCorrect = true;
                m_parent.transform.Find("sign").GetComponent<TextMesh>().text = "=";
                m_parent.transform.Find("sign").GetComponent<MeshRenderer>().enabled = true;
                m_parent.transform.Find("sign").GetComponent<TextMesh>().color = Color.gray;
                m_moveSign.GetComponent<TextMesh>().text = "=";
                m_moveSign.GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
                m_parent.transform.Find("sign").GetComponent<TextMesh>().text = "≠";
                m_parent.transform.Find("sign").GetComponent<MeshRenderer>().enabled = true;
                m_parent.transform.Find("sign").GetComponent<TextMesh>().color = Color.red;
                m_moveSign.GetComponent<TextMesh>().text = "≠";
                m_moveSign.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if ((int.Parse(m_clickRect1.name) / int.Parse(m_clickRect3.name)) == int.Parse(m_clickRect4.name))
            {
                m_currentTestIsCorrect = true;
                m_parent.transform.Find("sign").GetComponent<TextMesh>().text = "=";
                m_parent.transform.Find("sign").GetComponent<MeshRenderer>().enabled = true;
                m_parent.transform.Find("sign").GetComponent<TextMesh>().color = Color.gray;
                m_moveSign.GetComponent<TextMesh>().text = "=";
                m_moveSign.GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
                m_parent.transform.Find("sign").GetComponent<TextMesh>().text = "≠";
                m_parent.transform.Find("sign").GetComponent<MeshRenderer>().enabled = true;
                m_parent.transform.Find("sign").GetComponent<TextMesh>().color = Color.red;
                m_moveSign.GetComponent<TextMesh>().text = "≠";
                m_moveSign.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        // Keeps the verdict visible for half a second.
        yield return new WaitForSeconds(0.5f);
        Destroy(m_moveSign);

        // The first free ground place takes this equation: the result bar is detached from
        // m_parent to survive the next board's destruction, and the pieces are parented to it to
        // move with it.
        if (m_setRect1.Count < 1)
        {
            m_setRect1.Add(m_clickRect[0]);
            m_setRect1[0].transform.parent = null;
            for (int i = 0; i < m_moveRect.Count; i++)
            {
                m_setRect1.Add(m_moveRect[i]);
                m_moveRect[i].transform.SetParent(m_setRect1[0].transform);
            }

            // Y lifts the bar so it rests on top of the ground piece 1.
            float Y = m_ground.transform.Find("1").GetComponent<Renderer>().bounds.size.y / 2 + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2;
            // A true first equation goes to the ground's left end and SetScene continues; a false
            // one goes there too, lifted twice as high for multiplication, with the beacon at it
            // and Finish next.
            if (m_currentTestIsCorrect)
            {
                iTween.MoveTo(m_setRect1[0], iTween.Hash("x", m_ground.transform.Find("L").position.x, "y", m_ground.transform.Find("1").position.y + Y, "easeType", "linear", "time", 1f, "oncomplete", "SetScene", "onCompleteTarget", gameObject));
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector3(m_ground.transform.Find("L").position.x + 0.5f, 0, 0);
                iTween.MoveTo(m_setRect1[0], iTween.Hash("x", m_ground.transform.Find("L").position.x, "y", m_ground.transform.Find("1").position.y + Y * (m_clickRect2.name == "×" ? 2 : 1), "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }

        }
        else if (m_setRect2.Count < 1)
        {
            m_setRect2.Add(m_clickRect[0]);
            m_setRect2[0].transform.parent = null;
            for (int i = 0; i < m_moveRect.Count; i++)
            {
                m_setRect2.Add(m_moveRect[i]);
                m_moveRect[i].transform.SetParent(m_setRect2[0].transform);
            }

            float Y = m_ground.transform.Find("1").GetComponent<Renderer>().bounds.size.y / 2 + m_setRect2[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2;
            // Each later equation starts where the previous result bar ends.
            float X = m_setRect1[0].transform.position.x + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x;
            if (m_currentTestIsCorrect)
            {
                // A repeat has the same result bar name and first piece name as an earlier
                // equation. For multiplication the piece name is the multiplicand, so 3 × 4 and 4
                // × 3 differ; for division it is a label such as 12÷3. A repeat counts as false
                // and is stacked two bar heights above the earlier one.
                if (m_setRect1[0].name == m_setRect2[0].name && m_setRect1[1].name == m_setRect2[1].name)
                {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_ground.transform.Find("L").position.x + 0.5f, 0, 0);
                    iTween.MoveTo(m_setRect2[0], iTween.Hash("x", m_setRect1[0].transform.position.x, "y", m_setRect1[0].transform.position.y + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
                else
                {
                    iTween.MoveTo(m_setRect2[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y, "easeType", "linear", "time", 1f, "oncomplete", "SetScene", "onCompleteTarget", gameObject));
                }
            }
            else
            {
                // On a false equation the beacon is set 0.5 right of where this place starts.
                p_beaconMiddle.transform.position = new Vector3(X + 0.5f, 0, 0);
                iTween.MoveTo(m_setRect2[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y * (m_clickRect2.name == "×" ? 2 : 1), "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
        else if (m_setRect3.Count < 1)
        {
            m_setRect3.Add(m_clickRect[0]);
            m_setRect3[0].transform.parent = null;
            for (int i = 0; i < m_moveRect.Count; i++)
            {
                m_setRect3.Add(m_moveRect[i]);
                m_moveRect[i].transform.SetParent(m_setRect3[0].transform);
            }

            float Y = m_ground.transform.Find("1").GetComponent<Renderer>().bounds.size.y / 2 + m_setRect3[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2;
            float X = m_setRect2[0].transform.position.x + m_setRect2[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x;
            if (m_currentTestIsCorrect)
            {
                // Earlier places are checked in order, and the first match decides where the
                // beacon and the bar go.
                if (m_setRect1[0].name == m_setRect3[0].name && m_setRect1[1].name == m_setRect3[1].name)
                {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_ground.transform.Find("L").position.x + 0.5f, 0, 0);
                    iTween.MoveTo(m_setRect3[0], iTween.Hash("x", m_setRect1[0].transform.position.x, "y", m_setRect1[0].transform.position.y + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
                else if (m_setRect2[0].name == m_setRect3[0].name && m_setRect2[1].name == m_setRect3[1].name)
                {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_setRect2[0].transform.position.x + 0.5f, 0, 0);
                    iTween.MoveTo(m_setRect3[0], iTween.Hash("x", m_setRect2[0].transform.position.x, "y", m_setRect2[0].transform.position.y + m_setRect2[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
                else
                {
                    iTween.MoveTo(m_setRect3[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y, "easeType", "linear", "time", 1f, "oncomplete", "SetScene", "onCompleteTarget", gameObject)); ;
                }
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector3(X + 0.5f, 0, 0);
                iTween.MoveTo(m_setRect3[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y * (m_clickRect2.name == "×" ? 2 : 1), "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
        else if (m_setRect4.Count < 1)
        {
            m_setRect4.Add(m_clickRect[0]);
            m_setRect4[0].transform.parent = null;
            for (int i = 0; i < m_moveRect.Count; i++)
            {
                m_setRect4.Add(m_moveRect[i]);
                m_moveRect[i].transform.SetParent(m_setRect4[0].transform);
            }

            float Y = m_ground.transform.Find("1").GetComponent<Renderer>().bounds.size.y / 2 + m_setRect4[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2;
            float X = m_setRect3[0].transform.position.x + m_setRect3[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x;
            if (m_currentTestIsCorrect)
            {
                if (m_setRect1[0].name == m_setRect4[0].name && m_setRect1[1].name == m_setRect4[1].name)
                {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_ground.transform.Find("L").position.x + 0.5f, 0, 0);
                    iTween.MoveTo(m_setRect4[0], iTween.Hash("x", m_setRect1[0].transform.position.x, "y", m_setRect1[0].transform.position.y + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
                else if (m_setRect2[0].name == m_setRect4[0].name && m_setRect2[1].name == m_setRect4[1].name)
                {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_setRect2[0].transform.position.x + 0.5f, 0, 0);
                    iTween.MoveTo(m_setRect4[0], iTween.Hash("x", m_setRect2[0].transform.position.x, "y", m_setRect2[0].transform.position.y + m_setRect2[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
                else if (m_setRect3[0].name == m_setRect4[0].name && m_setRect3[1].name == m_setRect4[1].name)
                {
                    m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(m_setRect3[0].transform.position.x + 0.5f, 0, 0);
                    iTween.MoveTo(m_setRect4[0], iTween.Hash("x", m_setRect3[0].transform.position.x, "y", m_setRect3[0].transform.position.y + m_setRect3[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
                else
                {
                    iTween.MoveTo(m_setRect4[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y, "easeType", "linear", "time", 1f, "oncomplete", "SetScene", "onCompleteTarget", gameObject));
                }
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector3(X + 0.5f, 0, 0);
                iTween.MoveTo(m_setRect4[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y * (m_clickRect2.name == "×" ? 2 : 1), "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
    }

    /// <summary>
    /// Returns the world position of a bar part from M's position, which serves as the bar's left
    /// edge: L 0.01 inside the left edge, R 0.01 inside the right edge, text at the middle, all at
    /// M's height. Any other name gives the origin.
    /// </summary>
    private Vector3 SetRectLine(GameObject temp, string str)
    {
        Vector3 V = Vector3.zero;
        if (str == "L")
        {
            V = new Vector3(temp.transform.Find("M").position.x + 0.01f, temp.transform.Find("M").position.y, 0);
        }
        else if (str == "R")
        {
            V = new Vector3(temp.transform.Find("M").position.x - 0.01f + temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x, temp.transform.Find("M").position.y, 0);
        }
        else if (str == "text")
        {
            V = new Vector3(temp.transform.Find("M").position.x + temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, temp.transform.Find("M").position.y, 0);
        }
        return V;
    }
    /// <summary>
    /// Runs when a true equation has landed on the ground. It sets the bar back to the low sorting
    /// orders, grays a division label whose world y is above -3, then rebuilds the board for the
    /// next equation of the same test or, when the fourth place is taken, calls Finish.
    /// </summary>
    private void SetScene()
    {
        m_clickRect[0].transform.Find("L").GetComponent<SpriteRenderer>().sortingOrder = 2;
        m_clickRect[0].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = 2;
        m_clickRect[0].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = 1;
        Destroy(m_clickRect[0].transform.Find("text").GetComponent<SetSortingOrder>());
        m_clickRect[0].transform.Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 2;

        if ((m_clickRect2).name == "÷") 
        {
            if (m_moveRect[0].transform.Find("text").position.y > -3)
            {
                m_moveRect[0].transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
            }
        }

        // Destroying m_parent removes the tiles and sign, while the laid bars, detached in
        // MoveRect, stay; the rebuilt board shows the same test's numbers and layout.
        if (m_setRect4.Count < 1)
        {
            Destroy(m_parent);
            m_clickRect.Clear();
            m_moveRect.Clear();

            BuildSectionUI();
        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// Draws one blue line per unit of t1's number, from just under t1 to the top edge of t2's bar
    /// at the centre of an equal segment. Example: t1 named 12 over a bar of width 6 gives segments
    /// of 0.5 and end points 0.25, 0.75 up to 5.75 right of t2's position. t1's name must parse as
    /// an int; lines accumulate in ListLines until DestroyLine.
    /// </summary>
    private void drawBundleLines(GameObject t1, GameObject t2)
    {
        float Temp = t2.transform.Find("M").GetComponent<Renderer>().bounds.size.x / int.Parse(t1.name);
        for (int i = 0; i < int.Parse(t1.name); i++)
        {
            linePoints[0] = new Vector2(t1.transform.position.x, t1.transform.position.y - 0.5f);
            linePoints[1] = new Vector2(t2.transform.position.x + Temp / 2 + i * Temp, t2.transform.position.y + t2.transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        // The line canvas is switched to world space so lines share the sprites' coordinates, with
        // sorting order 4.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject g = GameObject.Find("VectorCanvas");
            g.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            g.GetComponent<Canvas>().sortingOrder = 4;
        }
    }

    /// <summary>
    /// Draws one line from 0.5 above and right of t2 to the bottom centre of each object in t1. It
    /// destroys the previous lines first, so Update can call it every frame and only the current
    /// set remains.
    /// </summary>
    private void drawBundleLines(List<GameObject> t1, GameObject t2)
    {
        DestroyLine();
        for (int i = 0; i < t1.Count; i++)
        {
            linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y + 0.5f);
            linePoints[1] = new Vector2(t1[i].transform.position.x + t1[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, t1[i].transform.position.y - t1[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        if (GameObject.Find("VectorCanvas"))
        {
            GameObject g = GameObject.Find("VectorCanvas");
            g.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            g.GetComponent<Canvas>().sortingOrder = 4;
        }
    }

    /// <summary>
    /// Removes all recorded lines and empties the list so the next drawing starts fresh.
    /// </summary>
    private void DestroyLine()
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
    }
}
