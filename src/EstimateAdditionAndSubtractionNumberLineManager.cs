/*
 * Runs a number-line estimation game for adding or subtracting decimals. Six tests are generated
 * up front, and each shows an expression above eleven labelled poles and a bomb that the player
 * drags along the line. Start loads the prefabs, generates the numbers and builds the first test.
 * While a drag on the click area is active, Update moves the bomb with the pointer. Releasing
 * starts submitanswer, which animates two jump arcs as Vectrosity splines through Submit, PointAdd
 * and SParat; Examine then checks whether the second arc lands within the bomb's width and ends in
 * PassTrouble or Failing, both of which reach Finish. NewTest tears down every spawned object and
 * rebuilds the scene for m_currentTest, and the level-and-parity table in BuildSectionUI,
 * submitanswer and Examine must stay in step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
/// <summary>
/// Uses inherited members such as p_assetBundle, p_player, the beacons, p_redo, p_defaultMaterial
/// and p_blocked, and overrides LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions
/// and NewTest.
/// </summary>
public class EstimateAdditionAndSubtractionNumberLineManager : SectionManager
{
    //加载预设物体
    GameObject m_arrows;
    /// <summary>
    /// Live bomb for the current test; Update moves it during a drag, Examine reads its x to judge
    /// the answer, and NewTest destroys it before the next build.
    /// </summary>
    GameObject m_bomb;
    /// <summary>
    /// Scene copy of the pole prefab, parked at (100, 100); Initpole clones this instance rather
    /// than the prefab.
    /// </summary>
    GameObject m_pole;
    /// <summary>
    /// Result marker that Examine places under the bomb and then either labels with the full
    /// equation or flies away on a miss.
    /// </summary>
    GameObject m_ellipse;
    /// <summary>
    /// Operator sign placed between the operands; InitTopic2 shows plus or minus by toggling its
    /// children's renderers.
    /// </summary>
    GameObject m_symbol;
    /// <summary>
    /// Only this copy's sprite is used; BuildSectionUI moves it onto the scene Background and hides
    /// the copy.
    /// </summary>
    GameObject m_bj;
    /// <summary>
    /// Scene copy of the text prefab, parked at (100, 100), used as the template for operand and
    /// jump labels.
    /// </summary>
    GameObject m_text;
    /// <summary>
    /// Container for the expression; its children in creation order are operand a at index 0, the
    /// sign at 1 and operand c at 2, and Submit reads indices 0 and 2.
    /// </summary>
    GameObject m_empty;
    /// <summary>
    /// Drag area the player grabs to move the bomb; its collider is switched off once an answer is
    /// submitted.
    /// </summary>
    GameObject m_click;

    /// <summary>
    /// Scratch value for one random bomb x; the values that are kept go into m_listbombpos.
    /// </summary>
    float m_bombPos;

    //柱子的偏移
    float m_polelength;
    /// <summary>
    /// Hit tolerance: half the width of the bomb's second child plus 0.1, allowed on each side of
    /// the bomb's x in Examine.
    /// </summary>
    float m_bomblength;

    /// <summary>
    /// Digits drawn for the current and previous test; the last-value copies stop a digit repeating
    /// in consecutive tests. All start at 0, which Random.Range(1, 10) never returns, so the first
    /// draw is always accepted.
    /// </summary>
    int m_firstDigit, m_lastFirstDigit, m_secondDigit, m_lastSecondDigit, m_thirdDigit, m_lastThirdDigit;

    /// <summary>
    /// True while a drag that began on the click area is in progress; Update moves m_obj only then.
    /// </summary>
    bool enter;
    bool enter1;
    /// <summary>
    /// Object that Update moves during a drag; it is set to m_bomb on enter, so it must be non-null
    /// whenever enter is true.
    /// </summary>
    GameObject m_obj;

    //测试次数
    int m_currentTest;

    //该题答案的正确性
    bool m_currentTestIsCorrect;

    //答题是否完成
    bool m_duringAnimation;

    //关卡级别
    int m_currentLevel;

    //导入prefabs
    GameObject m_bjPrefabs;
    GameObject m_textPrefabs;
    GameObject m_arrowsPrefabs;
    GameObject m_bombPrefabs;
    GameObject m_polePrefabs;
    GameObject m_ellipsePrefabs;
    GameObject m_symbolPrefabs;
    GameObject m_emptyPrefabs;
    GameObject m_clickPrefabs;    

    bool m_drawline;
    
    /// <summary>
    /// Most recent VectorLine; drawBundleLines and SParat both reuse this field while creating
    /// their lines.
    /// </summary>
    VectorLine line;
    /// <summary>
    /// Guards the one-time VectorCanvas setup: it is cleared before each spline is added and set
    /// once the canvas has been configured, and NewTest sets it again after rebuilding.
    /// </summary>
    bool draw;
   
    Material lineMaterial;
    Vector2 m_vecfirst, m_vecsecond, m_vecthird;
    /// <summary>
    /// Point buffer for each new spline; PointAdd allocates m_segment + 1 entries, so 101 points
    /// describe 100 segments.
    /// </summary>
    Vector2[] lin;

    /// <summary>
    /// Start and end points for drawBundleLines' straight segments, paired by index; NewTest clears
    /// both.
    /// </summary>
    List<Vector2> m_listvecStart = new List<Vector2>();
    List<Vector2> m_listvecStop = new List<Vector2>();
    List<GameObject> m_listarrows = new List<GameObject>();
    List<GameObject> m_listpole = new List<GameObject>();
    List<GameObject> m_listsymbol = new List<GameObject>();
    List<GameObject> m_listtext = new List<GameObject>();
    List<GameObject> m_listempty = new List<GameObject>();
    /// <summary>
    /// Pre-generated per-test data, one entry per test and indexed by m_currentTest: a bomb x in
    /// [-6, 6] and three digits from 1 to 9.
    /// </summary>
    List<float> m_listbombpos = new List<float>();
    List<int> m_listfirst = new List<int>();
    List<int> m_listsecond = new List<int>();
    List<int> m_listthird = new List<int>();
    /// <summary>
    /// Divisors 10 and 100 that turn a digit into tenths or hundredths.
    /// </summary>
    List<int> m_listrank = new List<int>();

    float m_polepos = 1.4f;
    /// <summary>
    /// Number of tests; it sizes the generated lists and is the denominator of the progress
    /// fraction in Finish.
    /// </summary>
    int m_maxTest = 6;

    /// <summary>
    /// Straight segments drawn by drawBundleLines, which destroys and rebuilds them on each call.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every straight segment.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

    //画两个点之间插值的曲线
    int m_segment = 100;
    /// <summary>
    /// Every arc spline drawn in the current test, kept so that NewTest can destroy them.
    /// </summary>
    List<VectorLine> ListParatline = new List<VectorLine>();
    /// <summary>
    /// Start, apex and end of the arc being drawn; each list holds one point while Submit builds an
    /// arc, and m_listvecthird[0] is the landing point that Examine checks.
    /// </summary>
    List<Vector2> m_listvecfirst = new List<Vector2>();
    List<Vector2> m_listvecsecond = new List<Vector2>();
    List<Vector2> m_listvecthird = new List<Vector2>();
    /// <summary>
    /// Shared three-point buffer handed to MakeSpline, overwritten in place by each PointAdd call.
    /// </summary>
    Vector2[] lineParatPoints = new Vector2[3] { Vector2.zero, Vector2.zero, Vector2.zero };
    /// <summary>
    /// Control-point sets that SParat turns into splines; Submit clears it before the second arc,
    /// so each SParat call draws one new curve.
    /// </summary>
    List<Vector2[]> m_listarray = new List<Vector2[]>();

    /// <summary>
    /// Order matters. Prefabs must be loaded before InitAllfont sets the font on the text prefab,
    /// and both must happen before BuildSectionUI instantiates from them. InitGameVariables must
    /// fill the per-test lists first because BuildSectionUI indexes them with m_currentTest.
    /// </summary>
    void Start()
    { 
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        InitAllfont();
        BuildSectionUI();
    }

    /// <summary>
    /// Runs only while the section is not blocked: it pins the click area at the origin each frame
    /// and, during a drag, follows the pointer horizontally.
    /// </summary>
    void Update()
    {
        if (!p_blocked)
        {
            if (m_click != null)
            {
                m_click.transform.position = Vector2.zero;
            }

            if (enter)
            {
                Vector3 v3TouchPos = Camera.main.WorldToScreenPoint(m_obj.transform.position);
                // Converts the pointer at a depth of 10 from the camera into world space; only the
                // resulting x is used.
                Vector3 v3ScreenTouchPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
                Vector3 worldcoord = Camera.main.ScreenToWorldPoint(v3ScreenTouchPos);
                // The bomb stays on the line at y = -1.216, and only x follows the pointer.
                m_obj.transform.position = new Vector3(worldcoord.x, -1.216f, -1.216f);
                // Clamps x to the ends of the number line, where the first and last poles sit at
                // -7 and 7.
                if (worldcoord.x > 7)
                {
                    m_obj.transform.position = new Vector3(7, m_obj.transform.position.y, -1.216f);
                }
                if (worldcoord.x < -7)
                {
                    m_obj.transform.position = new Vector3(-7, m_obj.transform.position.y, -1.216f);
                }
                // These y checks set y to the same fixed -1.216, so vertical pointer movement
                // never lifts the bomb off the line.
                if (worldcoord.y > 4.5f)
                {
                    m_obj.transform.position = new Vector3(m_obj.transform.position.x, -1.216f, -1.216f);
                }
                if (worldcoord.y < -5.7f)
                {
                    m_obj.transform.position = new Vector3(m_obj.transform.position.x, -1.216f, -1.216f);
                };

                // m_obj is m_bomb during a drag, so the bomb takes the clamped position.
                m_bomb.transform.position = m_obj.transform.position;
            }
        } 
    }

    //加载prefab
    protected override void LoadAssetBundle(){
        // Asset names must match entries in the bundle; LoadAsset returns null for a missing name,
        // which would break the later Instantiate calls.
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section2_bj");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_text");
        m_arrowsPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_arrows");
        m_bombPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_bomb");
        m_polePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_pole");
        m_ellipsePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_ellipse");
        m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_symbol");
        m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_empty");
        m_clickPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_click");
    }

    protected override void InitGameVariables()
    {
        // Generates all six tests up front, so redoing a test rebuilds it with the same numbers.
        m_currentLevel = GameController.Instance.currentLevel;
        //分母
        m_listrank.Add(10);
        m_listrank.Add(100);

        //这个循环控制炸弹出现位置和数据随机生成
        for(int j = 0; j < m_maxTest; j++)
        {
            // Random.Range with floats includes both ends, so the bomb x lies in [-6, 6], inside
            // the pole span of -7 to 7.
            m_bombPos = UnityEngine.Random.Range(-6f, 6f);
            m_listbombpos.Add(m_bombPos);

            // Integer Random.Range excludes its upper bound, so each digit is 1 to 9. The loop
            // redraws until the digit differs from the previous test's; for example 4, 4 is
            // rejected but 4, 7, 4 is allowed.
            do
            {
                m_firstDigit = UnityEngine.Random.Range(1, 10);
            } while (m_lastFirstDigit == m_firstDigit);
            m_lastFirstDigit = m_firstDigit;
            m_listfirst.Add(m_firstDigit);

            do
            {
                m_secondDigit = UnityEngine.Random.Range(1, 10);
            } while (m_lastSecondDigit == m_secondDigit);
            m_lastSecondDigit = m_secondDigit;
            m_listsecond.Add(m_secondDigit);

            do
            {
                m_thirdDigit = UnityEngine.Random.Range(1, 10);
            } while (m_lastThirdDigit == m_thirdDigit);
            m_lastThirdDigit = m_thirdDigit;
            m_listthird.Add(m_thirdDigit);
        }
    }

#region 提取数据

    //将物体的子物体添加到列表
    void Extract(GameObject obj, List<GameObject> list)
    {
        // Adds each direct child of obj to list in child order; grandchildren are skipped, and the
        // list is not cleared first.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }
    #endregion

    void SOS()
    {

    }

    void CanClick()
    {
        // Reopens input, since MouseActions returns at once while m_duringAnimation is set.
        m_duringAnimation = false;
    }

    protected override void BuildSectionUI()
    {
        // Builds one test for m_currentTest: it places the beacons and player, moves this
        // section's background sprite onto the scene, parks templates at (100, 100), and puts the
        // bomb at this test's random x before the poles and expression.
        p_beaconLeft.transform.position = new Vector2(-12, 0);
        p_player.transform.position = new Vector2(-9, -20);
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);

        m_bj = Instantiate(m_bjPrefabs, new Vector2(0f, 0f), Quaternion.Euler(0, 0, 0));
        // Copies the prefab's sprite onto the existing Background object and hides the copy, so
        // only one background renders.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_bj.GetComponent<SpriteRenderer>().enabled = false;

        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_arrows = Instantiate(m_arrowsPrefabs, new Vector2(100, 100), Quaternion.identity);

        m_bomb = Instantiate(m_bombPrefabs, new Vector2(m_listbombpos[m_currentTest], -1.216f), Quaternion.identity);
        // For example, a second child 0.8 wide gives 0.4 + 0.1 = 0.5 of tolerance on each side.
        m_bomblength = m_bomb.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x / 2 + 0.1f;
        m_bomb.name = "bomb";

        m_pole = Instantiate(m_polePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_ellipse = Instantiate(m_ellipsePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_symbol = Instantiate(m_symbolPrefabs, new Vector2(100, 100), Quaternion.identity);

        m_empty = Instantiate(m_emptyPrefabs, new Vector2(0, 0), Quaternion.identity);
        m_click = Instantiate(m_clickPrefabs, new Vector2(0, 0), Quaternion.identity);
        m_click.name = "click";

        // Half the height of the pole's first child sprite.
        m_polelength = m_pole.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y / 2;

        // The level picks the operator: levels 0 and 2 add, and levels 1 and 3 subtract. The
        // parity of m_currentTest picks the scale: poles 0 to 10 in steps of 1 with first +
        // second/10, or poles 0 to 1 in steps of 0.1 with second/10 + third/100. Levels 2 and 3
        // swap which parity gets which scale.
        switch (m_currentLevel)
        {
            case (0):
                if (m_currentTest % 2 == 0)
                {
                    Initpole(1);
                    // For example, digits 3 and 5 give 3 + 0.5 over poles labelled 0 to 10.
                    InitTopic2(m_listfirst[m_currentTest], true, (float)m_listsecond[m_currentTest] / m_listrank[0]);
                }
                else
                {
                    Initpole(0.1f);
                    // For example, digits 4 and 7 give 0.4 + 0.07 over poles labelled 0 to 1.
                    InitTopic2((float)m_listsecond[m_currentTest] / m_listrank[0], true, (float)m_listthird[m_currentTest] / m_listrank[1]);
                }
                break;
            case (1):
                if (m_currentTest % 2 == 0)
                {
                    Initpole(1);
                    InitTopic2(m_listfirst[m_currentTest], false, (float)m_listsecond[m_currentTest] / m_listrank[0]);
                }
                else
                {
                    Initpole(0.1f);
                    InitTopic2((float)m_listsecond[m_currentTest] / m_listrank[0], false, (float)m_listthird[m_currentTest] / m_listrank[1]);
                }
                break;
            case (2):
                if (m_currentTest % 2 == 0)
                {
                    Initpole(0.1f);
                    InitTopic2((float)m_listsecond[m_currentTest] / m_listrank[0], true, (float)m_listthird[m_currentTest] / m_listrank[1]);
                }
                else
                {
                    Initpole(1);
                    InitTopic2(m_listfirst[m_currentTest], true, (float)m_listsecond[m_currentTest] / m_listrank[0]);
                }
                break;
            case (3):
                if (m_currentTest % 2 == 0)
                {
                    Initpole(0.1f);
                    InitTopic2((float)m_listsecond[m_currentTest] / m_listrank[0], false, (float)m_listthird[m_currentTest] / m_listrank[1]);
                }
                else
                {
                    Initpole(1);
                    InitTopic2(m_listfirst[m_currentTest], false, (float)m_listsecond[m_currentTest] / m_listrank[0]);
                }
                break;
        }
    }

    /// <summary>
    /// Lays out a three-operand expression under m_empty: text a, the shared sign, text b, a cloned
    /// sign and text c, spaced 1.5 apart from x = -4 at y = 5, so at -4, -2.5, -1, 0.5 and 2. Both
    /// signs have children 1 and 2 hidden.
    /// </summary>
    void InitTopic3(float a, float b, float c)
    {
        GameObject obj1 = UnityEngine.Object.Instantiate(m_text);
        obj1.transform.parent = m_empty.transform;
        // Appending empty strings converts the float to text with default formatting.
        obj1.GetComponent<TextMesh>().text = a + "" + "";

        m_symbol.transform.parent = m_empty.transform;
        m_symbol.transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
        m_symbol.transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;

        GameObject obj2 = UnityEngine.Object.Instantiate(m_text);
        obj2.transform.parent = m_empty.transform;
        obj2.GetComponent<TextMesh>().text = b + "" + "";

        GameObject obj3 = UnityEngine.Object.Instantiate(m_symbol);
        obj3.transform.parent = m_empty.transform;
        obj3.transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
        obj3.transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;

        GameObject obj4 = UnityEngine.Object.Instantiate(m_text);
        obj4.transform.parent = m_empty.transform;
        obj4.GetComponent<TextMesh>().text = c + "" + "";

        for (int j = 0; j < m_empty.transform.childCount; j++)
        {
            m_empty.transform.GetChild(j).transform.position = new Vector2(-4 + j * 1.5f, 5);
        }
    }

    /// <summary>
    /// Builds the two-operand expression under m_empty. When b is true, children 1 and 2 of the
    /// sign are hidden; when false, child 1 is shown and children 0 and 2 are hidden. Children are
    /// then spaced 1.5 apart from x = -2 at y = 5, giving -2, -0.5 and 1.
    /// </summary>
    void InitTopic2(float a, bool b, float c)
    {
        GameObject obj1 = UnityEngine.Object.Instantiate(m_text);
        obj1.transform.parent = m_empty.transform;
        obj1.GetComponent<TextMesh>().text = a + "" + "";

        // Reparenting the sign after obj1 puts it between the two operands in child order, which
        // is where Submit expects it.
        m_symbol.transform.parent = m_empty.transform;
        if (b)
        {
            m_symbol.transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
            m_symbol.transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
        }
        else
        {
            m_symbol.transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
            m_symbol.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            m_symbol.transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
        }

        GameObject obj2 = UnityEngine.Object.Instantiate(m_text);
        obj2.transform.parent = m_empty.transform;
        obj2.GetComponent<TextMesh>().text = c + "" + "";
        for (int j = 0; j < m_empty.transform.childCount; j++)
        {
            m_empty.transform.GetChild(j).transform.position = new Vector2(-2 + j * 1.5f, 5);
        }
    }

    /// <summary>
    /// Spawns eleven poles spaced 1.4 apart from x = -7 to 7 at y = -0.758 and labels pole j with a
    /// * j, so a step of 1 gives 0 to 10 and a step of 0.1 gives 0 to 1. Submit uses the same -7
    /// origin and 1.4 spacing to turn a value into an x position.
    /// </summary>
    void Initpole(float a)
    {
        
        //生成柱子
        for (int i = 0; i < 11; i++)
        {
            GameObject obj = UnityEngine.Object.Instantiate(m_pole);
            m_listpole.Add(obj);
        }

        //调整位置
        for (int j = 0; j < m_listpole.Count; j++)
        {
            // Repositions every pole in m_listpole, so the list must be empty beforehand; NewTest
            // empties it with DesstroyList.
            m_listpole[j].transform.position = new Vector2(-7 + 1.4f * j, -0.758f);
            m_listpole[j].transform.GetChild(1).GetComponent<TextMesh>().text = (a * j) + "" + "";
            
        }
    }

    void RedoCurrentTest()
    {
        // Marks the answer wrong and rebuilds without calling Finish, so m_currentTest stays put
        // and the same pre-generated numbers reappear.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet variant: any sender other than the confirm button becomes m_obj. On the click
        // area, enter starts a drag, up submits only if a drag was active, and exit cancels the
        // drag and clears m_obj.
        if (sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }
        switch (sender.name)
            {
                case ("click"):
                    if (eventString == "enter")
                    {
                        m_obj = m_bomb;
                        enter = true;
                    }
                    if (eventString == "up")
                    {
                        if (enter)
                        {
                            enter = false;
                            // Locks input and disables the click collider so the answer cannot be
                            // submitted again while the animation runs.
                            m_duringAnimation = true;
                            m_click.GetComponent<BoxCollider2D>().enabled = false;
                            StartCoroutine(submitanswer());
                        }
                    }
                    if (eventString == "exit")
                    {
                        if (sender.name.Equals("click"))
                        {
                            enter = false;
                            m_obj = null;
                        }
                    }
                    break;
            }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Ignores all input while an answer animates. Otherwise the base handles it first; then
        // redo is handled on press, status-bar children are ignored, and the click area is routed
        // to the tablet handler or the desktop branch.
        if (m_duringAnimation) { return; }
        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Status-bar buttons are handled only by the base call.
        if (sender.transform.parent == p_statusBar.transform) { return; }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else {
            switch (sender.name)
            {
                case ("click"):
                    if (eventString == "enter")
                    {
                        m_obj = m_bomb;
                        enter = true;
                    }
                    if (eventString == "up")
                    {
                        // On desktop, a release on the click area submits whether or not enter is
                        // set; the tablet path requires an active drag.
                        enter = false;
                        m_duringAnimation = true;
                        m_click.GetComponent<BoxCollider2D>().enabled = false;
                        StartCoroutine(submitanswer());
                    }
                    if (eventString == "exit")
                    {
                        enter = false;
                    }
                    break;
                }
        }
    }
       
    void InitAllfont()
    {
        // Sets the font and its material on the text prefab itself, so every later instance,
        // including m_text and its clones, uses the default Chinese font.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    IEnumerator submitanswer()
    {
        //等待按钮复位时间
        yield return new WaitForSeconds(0.1f);
       
        //根据关卡和题号决定参数
        if (m_currentLevel == 0)
        {
            if (m_currentTest % 2 == 0)
            {
                // The arguments are the first operand, the pole step, the second operand, and true
                // for addition.
                StartCoroutine(Submit(m_listfirst[m_currentTest], 1, (float)m_listsecond[m_currentTest] / m_listrank[0], true));
            }
            else
            {
                StartCoroutine(Submit((float)m_listsecond[m_currentTest] / m_listrank[0], 0.1f, (float)m_listthird[m_currentTest] / m_listrank[1], true));
            }
        }
        if (m_currentLevel == 1)
        {
            if (m_currentTest % 2 == 0)
            {
                StartCoroutine(Submit(m_listfirst[m_currentTest], 1, (float)m_listsecond[m_currentTest] / m_listrank[0], false));
            }
            else
            {
                StartCoroutine(Submit((float)m_listsecond[m_currentTest] / m_listrank[0], 0.1f, (float)m_listthird[m_currentTest] / m_listrank[1], false));
            }
        }
        if (m_currentLevel == 2)
        {
            if (m_currentTest % 2 == 0)
            {
                StartCoroutine(Submit((float)m_listsecond[m_currentTest] / m_listrank[0], 0.1f, (float)m_listthird[m_currentTest] / m_listrank[1], true));
            }
            else
            {
                StartCoroutine(Submit(m_listfirst[m_currentTest], 1, (float)m_listsecond[m_currentTest] / m_listrank[0], true));
            }
        }
        if (m_currentLevel == 3)
        {
            if (m_currentTest % 2 == 0)
            {
                StartCoroutine(Submit((float)m_listsecond[m_currentTest] / m_listrank[0], 0.1f, (float)m_listthird[m_currentTest] / m_listrank[1], false));
            }
            else
            {
                StartCoroutine(Submit(m_listfirst[m_currentTest], 1, (float)m_listsecond[m_currentTest] / m_listrank[0], false));
            }
        }
        yield return new WaitForSeconds(2.3f);
        StartCoroutine(Examine());
    }

    IEnumerator Examine()
    {
        // Judges the answer by m_listvecthird[0], the end of the second arc. For example, with the
        // bomb at 1.0 and a tolerance of 0.5, any landing x from 0.5 to 1.5 is a hit; anything
        // else runs the miss animation and then calls Failing.
        if (m_listvecthird[0].x < m_bomb.transform.position.x - m_bomblength || m_listvecthird[0].x > m_bomb.transform.position.x + m_bomblength)
        {
            m_ellipse.transform.position = new Vector2(m_bomb.transform.position.x, -0.931f);

            // Moves the bomb's second child onto the ellipse so they travel together, and lines up
            // ellipse child 2 horizontally with child 1.
            m_bomb.transform.GetChild(1).gameObject.transform.parent = m_ellipse.transform;
            m_ellipse.transform.GetChild(2).transform.position = new Vector2(m_ellipse.transform.GetChild(1).transform.position.x, m_ellipse.transform.GetChild(2).transform.position.y);
            yield return new WaitForSeconds(0.1f);
            // Bomb child 0 rises 10 units over 2 s, while the ellipse drops to y = -5 and doubles
            // in scale over 1 s.
            iTween.MoveTo(m_bomb.transform.GetChild(0).gameObject, iTween.Hash(
            "y", m_bomb.transform.GetChild(0).gameObject.transform.position.y + 10f,
            "time", 2f,
            "easetype", iTween.EaseType.easeInBack));
            // The target x is -4.2 + |bomb x + 7| / 4; a bomb at 1 gives -4.2 + 2 = -2.2, so bombs
            // farther right land farther right.
            iTween.MoveTo(m_ellipse, iTween.Hash(
            "x", -4.2f + Mathf.Abs(m_bomb.transform.position.x+7)/4,
            "y", -5f,
            "time", 1f,
            "easetype", iTween.EaseType.easeInBack));

            iTween.ScaleTo(m_ellipse, iTween.Hash(
                "x", 2f,
                "y", 2f,
                "time", 1f, 
                "easetype", iTween.EaseType.easeInBack));

            yield return new WaitForSeconds(1.1f);
            // After the tweens, the middle beacon goes to the ellipse's left edge: its centre x
            // minus half the width of child 0.
            p_beaconMiddle.transform.position = new Vector2(m_ellipse.transform.position.x - m_ellipse.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            Failing();
        }
        else
        {
            m_ellipse.transform.position = new Vector2(m_bomb.transform.position.x, -0.931f);
            // On a hit, the ellipse is parented under the bomb's second child so it rises with the
            // bomb.
            m_ellipse.transform.parent = m_bomb.transform.GetChild(1).gameObject.transform;
        // Writes "a op c = result" on ellipse child 1 using the same table as BuildSectionUI, with
        // the result computed in float; for example, 3 and 0.5 give 3+0.5=3.5.
        switch (m_currentLevel)
        {
            case (0):
                if (m_currentTest % 2 == 0)
                {
                    m_ellipse.transform.GetChild(1).GetComponent<TextMesh>().text = m_listfirst[m_currentTest] + "+" + (float)m_listsecond[m_currentTest] / m_listrank[0] + "=" + (m_listfirst[m_currentTest] + (float)m_listsecond[m_currentTest] / m_listrank[0]) + "";
                }
                else
                {
                    m_ellipse.transform.GetChild(1).GetComponent<TextMesh>().text = (float)m_listsecond[m_currentTest] / m_listrank[0] + "+" + (float)m_listthird[m_currentTest] / m_listrank[1] + "=" + ((float)m_listsecond[m_currentTest] / m_listrank[0] + (float)m_listthird[m_currentTest] / m_listrank[1]) + "";
                }
                break;
            case (1):
                if (m_currentTest % 2 == 0)
                {
                    m_ellipse.transform.GetChild(1).GetComponent<TextMesh>().text = m_listfirst[m_currentTest] + "-" + (float)m_listsecond[m_currentTest] / m_listrank[0] + "=" + (m_listfirst[m_currentTest] - (float)m_listsecond[m_currentTest] / m_listrank[0]) + "";
                }
                else
                {
                    m_ellipse.transform.GetChild(1).GetComponent<TextMesh>().text = (float)m_listsecond[m_currentTest] / m_listrank[0] + "-" + (float)m_listthird[m_currentTest] / m_listrank[1] + "=" + ((float)m_listsecond[m_currentTest] / m_listrank[0] - (float)m_listthird[m_currentTest] / m_listrank[1]) + "";
                }
                break;
            case (2):
                if (m_currentTest % 2 == 0)
                {
                    m_ellipse.transform.GetChild(1).GetComponent<TextMesh>().text = (float)m_listsecond[m_currentTest] / m_listrank[0] + "+" + (float)m_listthird[m_currentTest] / m_listrank[1] + "=" + ((float)m_listsecond[m_currentTest] / m_listrank[0] + (float)m_listthird[m_currentTest] / m_listrank[1]) + "";
                }
                else
                {
                    m_ellipse.transform.GetChild(1).GetComponent<TextMesh>().text = m_listfirst[m_currentTest] + "+" + (float)m_listsecond[m_currentTest] / m_listrank[0] + "=" + (m_listfirst[m_currentTest] + (float)m_listsecond[m_currentTest] / m_listrank[0]) + "";
                }
                break;
            case (3):
                if (m_currentTest % 2 == 0)
                {
                    m_ellipse.transform.GetChild(1).GetComponent<TextMesh>().text = (float)m_listsecond[m_currentTest] / m_listrank[0] + "-" + (float)m_listthird[m_currentTest] / m_listrank[1] + "=" + ((float)m_listsecond[m_currentTest] / m_listrank[0] - (float)m_listthird[m_currentTest] / m_listrank[1]) + "";
                }
                else
                {
                    m_ellipse.transform.GetChild(1).GetComponent<TextMesh>().text = m_listfirst[m_currentTest] + "-" + (float)m_listsecond[m_currentTest] / m_listrank[0] + "=" + (m_listfirst[m_currentTest] - (float)m_listsecond[m_currentTest] / m_listrank[0]) + "";
                }
                break;
        }

            // The whole bomb rises 10 units over 2 s; the 2.1 s wait lets it finish before the
            // success result.
            iTween.MoveTo(m_bomb, iTween.Hash(
            "y", m_bomb.transform.position.y + 10f,
            "time", 2f,
            "easetype", iTween.EaseType.easeInBack));
            yield return new WaitForSeconds(2.1f);
            PassTrouble();
        }
    }

    IEnumerator Submit(float a, float b, float c,bool bl)
    {
        // Maps a value v to x = -7 + (v / b) * 1.4, so v / b counts pole gaps. The first arc runs
        // from pole 0 to a, and the else branch keeps a zero operand's arc and arrow at pole 0.
        if (a != 0)
        {
            m_listvecfirst.Add(new Vector2(-7, m_listpole[0].transform.position.y - 0.3f));
            // The end stops 0.1 short of a's pole. For example, a = 3 with b = 1 gives -7 + 4.2 -
            // 0.1 = -2.9; a = 0.4 with b = 0.1 also spans 4 gaps and ends at -1.5.
            m_listvecthird.Add(new Vector2(-7 + (a / b) * 1.4f - 0.1f, m_listpole[0].transform.position.y - 0.15f));

            // The apex is halfway along and 1 unit above the poles.
            m_listvecsecond.Add(new Vector2((m_listvecfirst[0].x + m_listvecthird[0].x) / 2, m_listpole[0].transform.position.y + 1));
            GameObject obj = UnityEngine.Object.Instantiate(m_arrows);
            m_listarrows.Add(obj);
            obj.transform.position = new Vector2(-7 + (a / b) * 1.4f - 0.12f, m_listpole[0].transform.position.y - 0.1f);
            // The arrow angle comes from the start-to-apex rise over the apex-to-end run, offset
            // by 70 degrees; a jump of exactly one gap uses a fixed 29.54 degrees.
            obj.transform.rotation = Quaternion.Euler(0, 0, -Mathf.Atan2(m_listvecsecond[0].y - m_listvecfirst[0].y, m_listvecthird[0].x - m_listvecsecond[0].x) * Mathf.Rad2Deg + 70);
            if ((a / b) == 1)
            {
                obj.transform.rotation = Quaternion.Euler(0, 0, 29.54f);
            }
        }
        else
        {
            m_listvecfirst.Add(new Vector2(-7, m_listpole[0].transform.position.y - 0.3f));
            m_listvecthird.Add(new Vector2(-7, m_listpole[0].transform.position.y - 0.15f));

            m_listvecsecond.Add(new Vector2((m_listvecfirst[0].x + m_listvecthird[0].x) / 2, m_listpole[0].transform.position.y + 1));
            GameObject obj = UnityEngine.Object.Instantiate(m_arrows);
            m_listarrows.Add(obj);
            obj.transform.position = new Vector2(-7, m_listpole[0].transform.position.y - 0.1f);
            obj.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        // Clearing draw lets SParat configure VectorCanvas once the first spline exists.
        draw = false;
        PointAdd();
        //添加文本
        GameObject text = UnityEngine.Object.Instantiate(m_text);
        // The label starts on operand a's text (m_empty child 0), which is greyed out, then grows
        // from zero scale while moving to 1 unit above the apex. It is always prefixed with "+"
        // because the first jump goes right.
        text.transform.position = m_empty.transform.GetChild(0).transform.position;
        m_empty.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(161, 169, 169, 255);
        m_listtext.Add(text);
        text.GetComponent<TextMesh>().text = "+" + a + "";
        text.GetComponent<TextMesh>().fontSize = 80;
        text.transform.localScale = new Vector2(0, 0);
        iTween.MoveTo(text, iTween.Hash(
                    "x", m_listvecsecond[0].x,
                    "y", m_listvecsecond[0].y + 1,  
                    "time", 1f,
                    "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(text, iTween.Hash(
                   "x", 1,
                   "y", 1,
                   "time", 1f,
                   "easetype", iTween.EaseType.easeInBack));

        // Waits for the first label's tweens before starting the second jump.
        yield return new WaitForSeconds(1.1f);
        if (bl)
        {
            // The old points are cleared so that index 0 refers to the second arc; the first arc's
            // spline stays in ListParatline.
            m_listvecfirst.Clear();
            m_listvecsecond.Clear();
            m_listvecthird.Clear();
            m_listarray.Clear();
            // Starts exactly at a's pole and ends c/b gaps further right, less 0.01. For example,
            // 3 + 0.5 at step 1 runs from -2.8 to -2.11, and 0.4 + 0.07 at step 0.1 runs from -1.4
            // to -0.43.
            m_listvecfirst.Add(new Vector2(-7 + (a / b) * 1.4f, m_listpole[0].transform.position.y - 0.3f));
            m_listvecthird.Add(new Vector2(-7 + (a / b) * 1.4f + (float)(c / b) * 1.4f - 0.01f, m_listpole[0].transform.position.y - 0.2f));

            // The second arc's apex is higher, 1.5 units above the poles.
            m_listvecsecond.Add(new Vector2((m_listvecfirst[0].x + m_listvecthird[0].x) / 2, m_listpole[0].transform.position.y + 1.5f));

            GameObject obj1 = UnityEngine.Object.Instantiate(m_arrows);
            m_listarrows.Add(obj1);
            obj1.transform.position = new Vector2(-7 + (a / b) * 1.4f + (float)(c / b) * 1.4f - 0.012f, m_listpole[0].transform.position.y - 0.1f);
            obj1.transform.rotation = Quaternion.Euler(0, 0, 0);

            draw = false;
            PointAdd();

            //添加文本
            GameObject text1 = UnityEngine.Object.Instantiate(m_text);
            // The second label starts from operand c's text, m_empty child 2.
            text1.transform.position = m_empty.transform.GetChild(2).transform.position;
            m_empty.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(161, 169, 169, 255);
            m_listtext.Add(text1);
            text1.GetComponent<TextMesh>().text = "+" + c + "";
            text1.GetComponent<TextMesh>().fontSize = 80;
            text1.transform.localScale = new Vector2(0, 0);
            iTween.MoveTo(text1, iTween.Hash(
                        "x", m_listvecsecond[0].x,
                        "y", m_listvecsecond[0].y + 1,
                        "time", 1f,
                        "easetype", iTween.EaseType.easeInBack));
            iTween.ScaleTo(text1, iTween.Hash(
                       "x", 1,
                       "y", 1,
                       "time", 1f,
                       "easetype", iTween.EaseType.easeInBack));
        }
        else
        {
            m_listvecfirst.Clear();
            m_listvecsecond.Clear();
            m_listvecthird.Clear();
            m_listarray.Clear();
            m_listvecfirst.Add(new Vector2(-7 + (a / b) * 1.4f, m_listpole[0].transform.position.y - 0.3f));
            // Subtraction runs left from a by c/b gaps; for example, 3 - 0.5 at step 1 ends at
            // -2.8 - 0.7 - 0.01 = -3.51.
            m_listvecthird.Add(new Vector2(-7 + (a / b) * 1.4f - (float)(c / b) * 1.4f - 0.01f, m_listpole[0].transform.position.y - 0.2f));

            m_listvecsecond.Add(new Vector2((m_listvecfirst[0].x + m_listvecthird[0].x) / 2, m_listpole[0].transform.position.y + 1.5f));

            GameObject obj1 = UnityEngine.Object.Instantiate(m_arrows);
            m_listarrows.Add(obj1);
            obj1.transform.position = new Vector2(-7 + (a / b) * 1.4f - (float)(c / b) * 1.4f - 0.012f, m_listpole[0].transform.position.y - 0.1f);
            obj1.transform.rotation = Quaternion.Euler(0, 0, 0);

            draw = false;
            PointAdd();

            //添加文本
            GameObject text1 = UnityEngine.Object.Instantiate(m_text);
            text1.transform.position = m_empty.transform.GetChild(2).transform.position;
            m_empty.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(161, 169, 169, 255);
            m_listtext.Add(text1);
            text1.GetComponent<TextMesh>().text = "-" + c + "";
            text1.GetComponent<TextMesh>().fontSize = 80;
            text1.transform.localScale = new Vector2(0, 0);
            iTween.MoveTo(text1, iTween.Hash(
                        "x", m_listvecsecond[0].x,
                        "y", m_listvecsecond[0].y + 1,
                        "time", 1f,
                        "easetype", iTween.EaseType.easeInBack));
            iTween.ScaleTo(text1, iTween.Hash(
                       "x", 1,
                       "y", 1,
                       "time", 1f,
                       "easetype", iTween.EaseType.easeInBack));
        }
    }

    void PassTrouble()
    {
        // Puts the player back in its standing pose at (-9, -4.12) and records a correct answer,
        // so Finish advances.
        p_player.transform.position = new Vector2(-9, -4.12f);
        p_player.transform.rotation = Quaternion.Euler(0, 0, 0);
        m_currentTestIsCorrect = true;
        Finish();
    }

    void Failing()
    {
        // Same player reset as PassTrouble, but it records a wrong answer, so Finish leaves
        // m_currentTest unchanged.
        p_player.transform.position = new Vector2(-9, -4.12f);
        p_player.transform.rotation = Quaternion.Euler(0, 0, 0);
        m_currentTestIsCorrect = false;
        Finish();
    }

    #region 新的测试

    /// <summary>
    /// Tears down the test: it destroys spawned objects and template copies, clears the point
    /// lists, removes VectorCanvas and the arcs, and resets input flags, then rebuilds with
    /// BuildSectionUI. That builds the next test if Finish advanced m_currentTest, and the same one
    /// otherwise.
    /// </summary>
    protected override void NewTest(){
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        // Destroys and empties each list, which Initpole and Submit rely on before they add to
        // them again.
        DesstroyList(m_listarrows);
        DesstroyList(m_listpole);
        DesstroyList(m_listsymbol);
        DesstroyList(m_listtext);
        DesstroyList(m_listempty);
        m_listvecfirst.Clear();
        m_listvecsecond.Clear();
        m_listvecthird.Clear();
        m_listarray.Clear();
        Destroy(m_arrows);
        Destroy(m_ellipse);
        Destroy(m_bomb);
        Destroy(m_pole);
        Destroy(m_symbol);
        Destroy(m_bj);
        Destroy(m_text);
        Destroy(m_empty);
        Destroy(m_click);
        m_polepos = 0;
        m_polelength = 0;
        m_bomblength = 0;
        // Destroying VectorCanvas removes the lines drawn on it; after later splines are drawn,
        // SParat looks it up again and reapplies the render mode and sort order.
        if (GameObject.Find("VectorCanvas") != null)
        {
            Destroy(GameObject.Find("VectorCanvas"));
        }

        // Destroys the arcs through Vectrosity's list overload, then empties the list.
        for(int i = 0; i < ListParatline.Count; i++)
        {
            VectorLine.Destroy(ListParatline);
        }
        ListParatline.Clear();
        m_drawline = false;
        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
        // Set so that the canvas setup waits until Submit clears it.
        draw = true;
    }
    #endregion

    #region 基本方法
    void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Destroy takes effect at the end of the frame, but the list is emptied at once so no
            // references to dying objects remain.
            Destroy(list[i]);
        }
        list.Clear();
    }

    //答错时配角的动作
    void UpdatePlayerOnFailure()
    {
        // Declared without override, so it hides the base method and simply forwards to it.
        base.UpdatePlayerOnFailure();
    }

    void StartAnimation()
    {
       
    }

    void Finish()
    {
        // On success, m_currentTest is incremented before progress is computed; finishing the
        // third test gives 3 / 6 = 0.5. On failure, only the failure updates run. The lists hold
        // m_maxTest entries, so BuildSectionUI and submitanswer need m_currentTest below 6.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentageComplete = (float)(m_currentTest) / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentageComplete);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second, then hands control to OnTestFinished.
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }
    #endregion

    //绘制起点到终点的线段
    void drawBundleLines(List<Vector2> list1, List<Vector2> list2)
    {
        // Destroys the previous straight segments, then draws one grey 0.05-wide segment per
        // start/stop pair; pairs are matched by index, so m_listvecStop needs at least as many
        // entries as m_listvecStart.
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int j = 0; j < m_listvecStart.Count; j++)
        {
            linePoints[0] = m_listvecStart[j];
            linePoints[1] = m_listvecStop[j];
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(66, 66, 66, 255));
            line.Draw();
            ListLines.Add(line);
        }

        // One-time canvas setup: once VectorCanvas exists and draw is false, it switches to a
        // screen-space camera with sort order 10, and setting draw keeps this from repeating until
        // Submit clears it.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    void PointAdd()
    {
        //Draw a spline through three points
        //通过三个点创建曲线
        lineParatPoints[0] = m_listvecfirst[0];
        lineParatPoints[1] = m_listvecsecond[0];
        lineParatPoints[2] = m_listvecthird[0];
        m_listarray.Add(lineParatPoints);

        // A fresh buffer for every line; m_segment + 1 points give the spline 100 segments.
        lin = new Vector2[m_segment + 1];
        lineMaterial = p_defaultMaterial;
        SParat();
    }

    void SParat()
    {
        // For each queued control-point set, creates a white 0.04-wide continuous line with welded
        // joins, lets MakeSpline fill its points with a curve through the three points, draws it,
        // and keeps it in ListParatline for NewTest to destroy.
        for (int i = 0; i < m_listarray.Count; i++)
        {
            line = new VectorLine("line", lin, lineMaterial, 0.04f, LineType.Continuous, Joins.Weld);
            line.SetColor(Color.white);
            line.MakeSpline(m_listarray[i]);
            line.Draw();
            ListParatline.Add(line);
        }

        // Same one-time canvas setup as drawBundleLines, guarded by draw.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
     }
}
