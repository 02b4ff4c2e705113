/*
 * Runs one number-line exercise scene in which each test is either a multiplication (pick a light
 * above a tick) or a division (pick a numbered box on a tree car). Start loads the prefabs,
 * generates all six factor pairs up front and builds the scene for the current test index. Clicks
 * and touches go from MouseActions, through the tablet or desktop branch, to SubmitAnswerMul or
 * SubmitAnswerDiv. Those coroutines animate the result and end in Finish, which advances the test
 * index only on success. NewTest destroys every created object and calls BuildSectionUI again,
 * while m_duringAnimation blocks input whenever a slide or submission is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class NumberLineDivisionManager : SectionManager
{
    /// <summary>
    /// Background template: it is instantiated off-screen only so its sprite can be copied onto the
    /// scene's "Background" renderer.
    /// </summary>
    GameObject m_bj;
    /// <summary>
    /// Coordinate strip placed under the number line; it is destroyed and recreated on every
    /// NewTest.
    /// </summary>
    GameObject m_corrdinate;
    /// <summary>
    /// Off-screen template (at 100,100) for the eleven tick objects; m_flashlight, m_text,
    /// m_treecar and m_box are templates used the same way.
    /// </summary>
    GameObject m_number;
    /// <summary>
    /// In multiplication mode this is the template for the eleven clickable lights; in division
    /// mode it is the single non-clickable light placed over the divisor tick.
    /// </summary>
    GameObject m_light;
    GameObject m_flashlight;
    GameObject m_car;
    GameObject m_text;
    GameObject m_obstracle;
    GameObject m_window;
    GameObject m_treecar;
    GameObject m_box;
    GameObject m_topic;
    GameObject m_answer;
    /// <summary>
    /// Empty object that each new topic row is cloned from; the row's text children are parented to
    /// that clone.
    /// </summary>
    GameObject m_empty;
    /// <summary>
    /// Object currently pressed or hovered; on tablets an "up" or "exit" event acts only if its
    /// sender equals this.
    /// </summary>
    GameObject m_obj;

    /// <summary>
    /// Index into the per-test lists below; Finish increments it only after a correct answer, so a
    /// failed test replays the same problem.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions returns at once; it is set during answer coroutines and the
    /// tree-car slide, and cleared by CanClick or NewTest.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;

    /// <summary>
    /// Number of problems generated in InitGameVariables and the denominator of the progress
    /// percentage in Finish.
    /// </summary>
    int m_maxTest = 6;

    /// <summary>
    /// Tick objects 0..10 in left-to-right order; each tick's child 0 is its mark sprite and child
    /// 1 its TextMesh label.
    /// </summary>
    private List<GameObject> m_listNumber = new List<GameObject>();
    /// <summary>
    /// Flashlights 1..10 sit in the gaps between consecutive ticks; index 0 is created but never
    /// positioned, so it stays at the template's off-screen spot.
    /// </summary>
    private List<GameObject> m_listFlashlight = new List<GameObject>();
    /// <summary>
    /// Filled only in multiplication mode; index i sits above tick i and is named "light"+i so its
    /// index can be parsed back from the name.
    /// </summary>
    private List<GameObject> m_listlight = new List<GameObject>();
    private List<GameObject> m_listText = new List<GameObject>();
    /// <summary>
    /// Boxes labelled 1..9 stacked on the tree car in division mode; each is named "boxxx"+label.
    /// </summary>
    private List<GameObject> m_listbox = new List<GameObject>();

    /*数据统计*/
    private List<Vector2> m_listvecStart = new List<Vector2>();
    /// <summary>
    /// Paired with m_listvecStart by index: entry j is the end of the j-th bundle line, and every
    /// entry added in one RecordPositon call shares the same end point.
    /// </summary>
    private List<Vector2> m_listvecStop = new List<Vector2>();

    /// <summary>
    /// Second factor per test, 2..9; in division mode it is the expected quotient (m_listdivireult
    /// holds the same values).
    /// </summary>
    private List<int> m_listmultiplier1 = new List<int>();
    private List<int> m_listmultiplier2 = new List<int>();
    private List<int> m_listmultresult = new List<int>();

    /// <summary>
    /// Dividend per test, equal to the product, so every division comes out exact.
    /// </summary>
    private List<int> m_listdividend = new List<int>();
    /// <summary>
    /// Divisor per test, equal to the first factor (1..9); in division mode it is also the tick
    /// index that gets the light and the dividend label.
    /// </summary>
    private List<int> m_listdivisior = new List<int>();
    private List<int> m_listdivireult = new List<int>();

    /// <summary>
    /// Index 0..9 of the light that is lit at the start of a multiplication test.
    /// </summary>
    private List<int> m_listlightposX = new List<int>();
    /*prefabs*/
    GameObject m_bjPrefabs;
    GameObject m_corrdinatePrefabs;
    GameObject m_numberPrefabs;
    GameObject m_lightPrefabs;
    GameObject m_flashlightPrefabs;
    GameObject m_carPrefabs;
    GameObject m_textPrefabs;
    GameObject m_emptyPrefabs;
    GameObject m_obstraclePrefabs;
    GameObject m_windowPrefabs;
    GameObject m_answerPrefabs;
    GameObject m_treecarPrefabs;
    GameObject m_boxPrefabs;

    int m_firstFactor;
    int m_secondFactor;
    int m_product;
    int m_d;
    /// <summary>
    /// Target value that SubmitAnswerMul compares against: the product in multiplication mode, the
    /// dividend in division mode.
    /// </summary>
    int m_numberReult;
    /// <summary>
    /// Width of a flashlight sprite, used as the gap between adjacent ticks; it must be measured
    /// before InitInterface lays out the ticks.
    /// </summary>
    float m_flashlightlength;
    /// <summary>
    /// While true and the scene isn't blocked, Update redraws the bundle lines every frame; when
    /// false, Update destroys the line canvas.
    /// </summary>
    bool m_drawline;
    bool m_enter;
    bool m_click;
    public bool m_windownColor = true;

    VectorLine line;

    string m_str = "×";
    string m_str1 = "÷";
    string m_str2 = "=";
    /// <summary>
    /// Ensures drawBundleLines reconfigures the line canvas only once per test; NewTest resets it.
    /// </summary>
    private bool draw;

    List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// Reused two-point buffer: every VectorLine in drawBundleLines is built from it after its two
    /// entries are overwritten.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
   
    void Start()
    {
        // The order matters: prefabs must be loaded and the per-test lists filled before
        // BuildSectionUI reads them with m_currentTest as the index.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        // Sets the font on the shared text prefab before BuildSectionUI clones any topic text from
        // it.
        InitAllfont();
        BuildSectionUI();
    }

    void Update()
    {
        if (!p_blocked)
        {
            if (m_drawline)
            {
                // Recreates every line each frame from the recorded start and stop points while
                // the bundle is meant to be visible.
                drawBundleLines(m_listvecStart, m_listvecStop);
            }
            else
            {
                if (GameObject.Find("VectorCanvas") != null)
                {
                    // Removing the canvas clears the lines once the bundle phase of a
                    // multiplication answer is over.
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section4_bj");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_text");
        m_corrdinatePrefabs = p_assetBundle.LoadAsset<GameObject>("section4_corrdinate");
        m_numberPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_number");
        m_lightPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_light");
        m_flashlightPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_flashlight");
        m_carPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_car");
        m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_empty");
        m_obstraclePrefabs = p_assetBundle.LoadAsset<GameObject>("section4_obstracle");
        m_windowPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_window");
        m_answerPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_answer");
        m_treecarPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_treecar");
        m_boxPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_box");
    }

    protected override void InitGameVariables()
    {
        // Six problems are drawn at once, so a replayed or later test reads fixed values; the
        // lists aren't refilled in NewTest.
        m_currentLevel = GameController.Instance.currentLevel;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Unity's integer Random.Range excludes the maximum, so the first factor is 1..9 and
            // the second is 2..9; for example 3 and 4 give the product 12.
            m_firstFactor = UnityEngine.Random.Range(1, 10);
            m_listmultiplier1.Add(m_firstFactor);
            m_secondFactor = UnityEngine.Random.Range(2, 10);
            m_listmultiplier2.Add(m_secondFactor);
            m_product = m_firstFactor * m_secondFactor;
            m_listmultresult.Add(m_product);

            m_listdividend.Add(m_product);
            m_listdivisior.Add(m_firstFactor);
            m_listdivireult.Add(m_secondFactor);

            // Range(0,10) yields 0..9, which never picks light 10.
            int lightIndex = UnityEngine.Random.Range(0, 10);
            m_listlightposX.Add(lightIndex);
        }


    }
    void Extract(GameObject obj, List<GameObject> list)
    {
        // Copies the direct children of obj, in order, into list without clearing the list first.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }

    void SOS() { }

    /// <summary>
    /// iTween oncomplete callback for the tree-car slide in division mode; it reopens input once
    /// the car has stopped.
    /// </summary>
    void CanClick()
    {
        m_duringAnimation = false;
    }

    protected override void BuildSectionUI()
    {
        // Places the beacons and the player for this section; success and failure later move the
        // player to the right or left beacon.
        p_beaconLeft.transform.position = new Vector2(-12f, 0f);
        p_player.transform.position = new Vector2(-8.6f, -10f);
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);

        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        // Only the sprite is reused; the instantiated background itself stays off-screen at
        // (100,100).
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;

        m_corrdinate = Instantiate(m_corrdinatePrefabs, new Vector2(0, -2.08f), Quaternion.Euler(0, 0, 0));
        m_number = Instantiate(m_numberPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_light = Instantiate(m_lightPrefabs, new Vector2(100, -0.33f), Quaternion.Euler(0, 0, 0));

        m_flashlight = Instantiate(m_flashlightPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_car = Instantiate(m_carPrefabs, new Vector2(-10f, -3.23f), Quaternion.Euler(0, 0, 0));
        m_empty = Instantiate(m_emptyPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_obstracle = Instantiate(m_obstraclePrefabs);

        // The window starts 0.19 right of and 0.315 above the car and is then parented to it, so
        // it rides along with the car's iTween moves.
        m_window = Instantiate(m_windowPrefabs, new Vector2(m_car.transform.position.x + 0.19f, m_car.transform.position.y + 0.315f), Quaternion.Euler(0, 0, 0));
        m_treecar = Instantiate(m_treecarPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_box = Instantiate(m_boxPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));

        m_window.transform.parent = m_car.transform;

        // The window prefab has two sprite children, and exactly one of them is shown depending on
        // m_windownColor.
        if (m_windownColor)
        {
            m_window.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            m_window.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            m_window.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            m_window.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }


        m_flashlightlength = m_flashlight.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
        InitInterface();

        // && binds tighter than ||, so this reads: level 0 always multiplies, level 2 multiplies
        // on even test indices, level 3 on odd ones, and every other case divides.
        if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1) // 乘法
        {
            InitTopicMul();
        }
        else // 除法
        {
            initTopicDiv();

            // Input stays closed until the tree car reaches x -6.33 and CanClick runs.
            m_duringAnimation = true;
            // The division light starts semi-transparent (alpha 88 of 255); SubmitAnswerDiv makes
            // it opaque when the answer resolves.
            m_light.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 88);
            m_light.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 88);
            iTween.MoveTo(m_treecar, iTween.Hash("x", -6.33f, "speed", 2, "easetype", iTween.EaseType.linear, "oncomplete", "CanClick", "oncompletetarget", this.gameObject));
        }
    }

    private void InitInterface()
    {
        // Eleven ticks give positions 0..10, with ten flashlight gaps between them.
        for (int i = 0; i < 11; i++)
        {
            GameObject number = Instantiate(m_number);
            number.name = "number" + i;
            m_listNumber.Add(number);
            GameObject flashlight = Instantiate(m_flashlight);
            flashlight.name = "fligh" + i;
            m_listFlashlight.Add(flashlight);
            //乘法和除法是否存在下面的内容，0是乘法关，1是除法关，2，3是交替的
            if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1)
            {
                GameObject light = Instantiate(m_light);
                light.name = "light" + i;
                m_listlight.Add(light);
            }
        }
        // Tick 0 is enlarged, then placed so that its right edge lands at x -7.
        m_listNumber[0].transform.GetChild(0).localScale = new Vector2(1.5f, 1.5f);
        m_listNumber[0].transform.position = new Vector2(-7 - m_listNumber[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x, -2.274f);

        m_listNumber[0].transform.GetChild(1).GetComponent<TextMesh>().text = 0 + "";
        // Ticks are laid out from left to right, each one after the previous tick's width plus one
        // flashlight length, so the order of this loop matters.
        for (int i = 1; i < m_listNumber.Count; i++)
        {
            // Ticks 5 and 10 are enlarged; in multiplication mode they are labelled with index
            // times the first factor, for example 15 and 30 when that factor is 3.
            if (i % 5 == 0)
            {
                m_listNumber[i].transform.GetChild(0).localScale = new Vector2(1.5f, 1.5f);
                if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1)
                {
                    m_listNumber[i].transform.GetChild(1).GetComponent<TextMesh>().text = (i * m_listmultiplier1[m_currentTest]) + "";
                }
            }
            m_listNumber[i].transform.position = new Vector2(
            m_listNumber[i - 1].transform.position.x + m_flashlightlength + m_listNumber[i - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x,
                m_listNumber[i - 1].transform.position.y);

            // Flashlight i starts where tick i-1 ends, so it fills the gap between ticks i-1 and
            // i.
            m_listFlashlight[i].transform.position = new Vector2(
                m_listNumber[i - 1].transform.position.x + m_listNumber[i - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x,
                -1.59f);
        }

        if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1)
        {

            for (int i = 0; i < m_listlight.Count; i++)
            {
                // Each light is centred above its tick at y -0.33.
                m_listlight[i].transform.position = new Vector2(m_listNumber[i].transform.position.x + m_listNumber[i].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x / 2, -0.33f);
            }

            m_listlight[m_listlightposX[m_currentTest]].GetComponent<SpriteRenderer>().enabled = true;
            m_listlight[m_listlightposX[m_currentTest]].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            // In division mode, the one light is centred over the tick whose index equals the
            // divisor, and that tick is labelled with the dividend; for 12 ÷ 3, tick 3 shows 12.
            m_light.transform.position = new Vector2(
                m_listNumber[m_listdivisior[m_currentTest]].transform.position.x + m_listNumber[m_listdivisior[m_currentTest]].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x / 2,
                -0.33f);

            m_light.GetComponent<SpriteRenderer>().enabled = true;
            m_light.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            // Its collider is turned off so that only the boxes can be picked in division mode.
            m_light.GetComponent<BoxCollider2D>().enabled = false;

            m_listNumber[m_listdivisior[m_currentTest]].transform.GetChild(1).GetComponent<TextMesh>().text = (m_listdividend[m_currentTest]) + "";

        }

    }
    /// <summary>
    /// 加载相关数字
    /// </summary>
    private void InitTopicMul()
    {
        // The topic row's children end up in a fixed order that later code indexes: 0 first
        // operand, 1 operator, 2 second operand, 3 "=", 4 result.
        m_topic = Instantiate(m_empty);
        m_topic.name = "topic";
        GameObject topicmultiplier1 = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicmultiplier1.GetComponent<TextMesh>().text = m_listmultiplier1[m_currentTest] + "";
        topicmultiplier1.transform.parent = m_topic.transform;

        GameObject topicstr = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicstr.GetComponent<TextMesh>().text = m_str + "";
        topicstr.transform.parent = m_topic.transform;

        GameObject topicmultiplier2 = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicmultiplier2.GetComponent<TextMesh>().text = m_listmultiplier2[m_currentTest] + "";
        topicmultiplier2.transform.parent = m_topic.transform;

        GameObject topicstr2 = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicstr2.GetComponent<TextMesh>().text = "=";
        topicstr2.transform.parent = m_topic.transform;
        // "=" and the result start hidden and are revealed only when the answer is resolved.
        topicstr2.GetComponent<MeshRenderer>().enabled = false;

        GameObject topicresult = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicresult.GetComponent<TextMesh>().text = m_listmultresult[m_currentTest] + "";
        topicresult.transform.parent = m_topic.transform;
        topicresult.GetComponent<MeshRenderer>().enabled = false;

        for (int i = 0; i < m_topic.transform.childCount; i++)
        {
            m_topic.transform.GetChild(i).GetComponent<TextMesh>().color = Color.black;
            m_topic.transform.GetChild(i).GetComponent<TextMesh>().fontSize = 100;
            // Children are spaced 1.5 apart from x -2, so they land at -2, -0.5, 1, 2.5 and 4, all
            // at y 4.5.
            m_topic.transform.GetChild(i).transform.position = new Vector2(-2 + i * 1.5f, 4.5f);
        }

        m_numberReult = m_listmultiplier1[m_currentTest] * m_listmultiplier2[m_currentTest];
    }

    /// <summary>
    /// 初始化上方div的数据
    /// </summary>
    private void initTopicDiv()
    {
        m_topic = Instantiate(m_empty);
        m_topic.name = "topic";
        GameObject topicdividend = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicdividend.GetComponent<TextMesh>().text = m_listdividend[m_currentTest] + "";
        topicdividend.transform.parent = m_topic.transform;

        GameObject topicstr = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicstr.GetComponent<TextMesh>().text = m_str1 + "";
        topicstr.transform.parent = m_topic.transform;

        GameObject topicdivisor = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicdivisor.GetComponent<TextMesh>().text = m_listdivisior[m_currentTest] + "";
        topicdivisor.transform.parent = m_topic.transform;

        GameObject topicstr2 = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        topicstr2.GetComponent<TextMesh>().text = "=";
        topicstr2.transform.parent = m_topic.transform;
        topicstr2.GetComponent<MeshRenderer>().enabled = false;

        GameObject topicresult = Instantiate(m_text, m_topic.transform.position, Quaternion.Euler(0, 0, 0));
        // The hidden result slot holds the quotient, which is the expected answer.
        topicresult.GetComponent<TextMesh>().text = m_listdivireult[m_currentTest] + "";
        topicresult.transform.parent = m_topic.transform;
        topicresult.GetComponent<MeshRenderer>().enabled = false;

        for (int i = 0; i < m_topic.transform.childCount; i++)
        {
            m_topic.transform.GetChild(i).GetComponent<TextMesh>().color = Color.black;
            m_topic.transform.GetChild(i).GetComponent<TextMesh>().fontSize = 100;
            m_topic.transform.GetChild(i).transform.position = new Vector2(-2 + i * 1.5f, 4.5f);
        }

        m_numberReult = m_listdividend[m_currentTest];

        // The tree car starts at x -8; BuildSectionUI then slides it to -6.33.
        m_treecar.transform.position = new Vector2(-8f, -1.55f);

        // Nine boxes cover the possible quotients 2..9 plus 1.
        for (int i = 0; i < 9; i++)
        {
            GameObject box = Instantiate(m_box);
            int j = i + 1;
            box.name = "boxxx" + j;
            box.transform.GetChild(2).GetComponent<TextMesh>().text = j +"";
            m_listbox.Add(box);
        }
        for (int i = 0; i < m_listbox.Count;i++)
        {
            // Boxes are stacked upward from the top edge of the tree car, box i centred (i + 0.5)
            // box heights above it; parenting makes them move and scale with the car.
            m_listbox[i].transform.position = new Vector2(m_treecar.transform.position.x, m_treecar.transform.position.y + m_treecar.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listbox[i].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
            m_listbox[i].transform.parent = m_treecar.transform;
        }
    }

    void RedoCurrentTest()
    {
        // Clears the result flag and rebuilds the same test without changing m_currentTest.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    #region 底层判断
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Click targets are told apart by the first five characters of their names ("light" or
        // "boxxx"), so each sender reaching here needs a name at least five characters long.
        string str = sender.name.Substring(0, 5);
        if (str == "light")
        {
            // On touch-down the pressed light becomes the only lit one: all four sprite layers of
            // every light are hidden, then the pressed one's base and child 0 are shown.
            if (eventString == "down")
            {
                m_obj = sender;
                m_enter = false;

                //灯失效
                for (int i = 0; i < m_listlight.Count; i++)
                {
                    m_listlight[i].GetComponent<SpriteRenderer>().enabled = false;
                    m_listlight[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listlight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    m_listlight[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                }

                m_obj.GetComponent<SpriteRenderer>().enabled = true;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

            }

            // Releasing on the same light submits it; all light colliders are turned off so no
            // further light can be picked.
            if (eventString == "up" && sender == m_obj)
            {
                m_duringAnimation = true;
                m_click = true;
                for (int i = 0; i < m_listlight.Count; i++)
                {
                    m_listlight[i].GetComponent<BoxCollider2D>().enabled = false;
                }
                StartCoroutine(SubmitAnswerMul(m_obj));
            }

            // Sliding off the pressed light cancels it and unlights it, unless it was already
            // submitted.
            if (eventString == "exit" && sender == m_obj)
            {
                m_enter = true;

                if (!m_click)
                {
                    m_obj.GetComponent<SpriteRenderer>().enabled = false;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                m_obj = null;
            }

        }
        if (str == "boxxx")
        {
            if (eventString == "down")
            {
                m_obj = sender;
                m_enter = false;
                m_click = false;


                // Only the highlight (child 1) of the pressed box stays on; all others are turned
                // off.
                for (int i = 0; i < m_treecar.transform.childCount; i++)
                {
                    m_treecar.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }

                m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

            }
            // Releasing on the same box hides its highlight and starts the division check.
            if (eventString == "up" && sender == m_obj)
            {
                m_duringAnimation = true;
                m_click = true;
                m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                StartCoroutine(SubmitAnswerDiv(m_obj));
            }

            if (eventString == "exit" && sender == m_obj)
            {
                m_enter = true;

                if (!m_click)
                {
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
                m_obj = null;
            }
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // This check comes before base.MouseActions, so during animations even the common UI
        // handled by the base gets no events.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // The redo button replays the current test at once on press.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Other status-bar buttons are left to the base handler.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Tablets use press, release and exit; the desktop branch below uses hover to highlight
        // and a press to submit at once.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            string str = sender.name.Substring(0, 5);

            if (str == "light")
            {
                // m_obj follows whichever light the pointer is over, so the "exit" handling below
                // always acts on the last light entered.
                m_obj = sender;
                if (eventString == "enter")
                {
                    for (int i = 0; i < m_listlight.Count; i++)
                    {
                        m_listlight[i].GetComponent<SpriteRenderer>().enabled = false;
                        m_listlight[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        m_listlight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        m_listlight[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    }

                    m_obj.GetComponent<SpriteRenderer>().enabled = true;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }

                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    m_click = true;
                    for (int i = 0; i < m_listlight.Count; i++)
                    {
                        m_listlight[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                    StartCoroutine(SubmitAnswerMul(m_obj));
                }

                if (eventString == "exit" && !m_click)
                {
                    m_obj.GetComponent<SpriteRenderer>().enabled = false;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }

            }

            if (str == "boxxx")
            {
                m_obj = sender;
                if (eventString == "enter")
                {
                    // Entering a box resets m_click, so the exit that follows can remove the
                    // highlight again.
                    m_click = false;
                    for (int i = 0; i < m_treecar.transform.childCount; i++)
                    {
                        m_treecar.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }

                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                }

                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    m_click = true;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    StartCoroutine(SubmitAnswerDiv(m_obj));
                }

                if (eventString == "exit" && !m_click)
                {
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }

            }
        }
    }
    #endregion
    #region Resource manager functions


    void InitAllfont()
    {
        // This changes the shared prefab asset, so only text created after this call takes the
        // font, for example in BuildSectionUI.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }


    #endregion

    #region 乘法相关
    IEnumerator SubmitAnswerMul(GameObject obj)
    {
        int n = 0;
        // Light names are "light" plus 0..10, so a length of 6 means one index digit and a length
        // of 7 means two; the parsed index is the chosen factor.
        if (obj.name.Length == 6)
        {
            n = System.Int32.Parse(obj.name.Substring(5, 1));
        }
        else if(obj.name.Length == 7)
        {
            n = System.Int32.Parse(obj.name.Substring(5, 2));
        }
        // Tick 10's label is 10 × first factor, so m / 10 gives back the first factor; with factor
        // 3 the label is "30" and m / 10 is 3.
        int m = int.Parse(m_listNumber[m_listNumber.Count - 1].transform.GetChild(1).GetComponent<TextMesh>().text);
        if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1)
        {
            // Each gap up to the chosen index lights its flashlight, shows "+first factor" and
            // leaves child 1 on, 0.4 s per step.
            for (int i = 1; i < n + 1; i++)
            {
                m_listFlashlight[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(.2f);

                m_listFlashlight[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                m_listFlashlight[i].transform.GetChild(3).GetComponent<TextMesh>().text = "+" + m_listmultiplier1[m_currentTest] + "";
                yield return new WaitForSeconds(.2f);

                m_listFlashlight[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listFlashlight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

            }

            yield return new WaitForSeconds((n + 1) * 0.2f - 0.5f);

            // n + 1 gives n bundle lines from flashlights 1..n, all meeting at one point below the
            // line; for n = 0 a single line is recorded instead.
            RecordPositon(n + 1);

            m_drawline = true;

            yield return new WaitForSeconds(.5f);
            // The chosen number appears just left of and below the shared end point of the bundle.
            m_answer = Instantiate(m_answerPrefabs, new Vector2(m_listvecStop[0].x - 0.2f, m_listvecStop[0].y - 0.1f), Quaternion.Euler(0, 0, 0));
            m_answer.name = "answer";

            m_answer.GetComponent<TextMesh>().text = n + "";
            m_answer.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);

            yield return new WaitForSeconds(.5f);

            m_drawline = false;

            // The answer travels to one unit below the topic's second operand (child 2) over 1.5
            // s; the following 1.55 s wait covers that move.
            iTween.MoveTo(m_answer, iTween.Hash(
              "x", m_topic.transform.GetChild(2).transform.position.x,
              "y", m_topic.transform.GetChild(2).transform.position.y - 1,
              "time", 1.5f,
              "easetype", iTween.EaseType.linear));

            // Correct exactly when first factor × n equals the product; for example 3 × 4 with the
            // light at index 4 gives 3 × 4 == 12.
            if (m / 10 * n == m_numberReult)
            {
                yield return new WaitForSeconds(1.55f);

                obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;


                iTween.MoveTo(m_answer, iTween.Hash(
                    "x", m_topic.transform.GetChild(2).transform.position.x,
                    "y", m_topic.transform.GetChild(2).transform.position.y,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(0.55f);
                m_topic.transform.GetChild(3).GetComponent<MeshRenderer>().enabled = true;
                m_topic.transform.GetChild(4).GetComponent<MeshRenderer>().enabled = true;

                // The car drives off to x 15 over 4 s, and the 4.1 s wait lets it finish before
                // the result is reported.
                iTween.MoveTo(m_car, iTween.Hash("x", 15f, "time", 4.0f, "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(4.1f);
                m_currentTestIsCorrect = true;
                p_player.transform.position = p_beaconRight.transform.position;

                Finish();

            }
            else
            {
                yield return new WaitForSeconds(1.55f);
                // A wrong answer turns dark red, drops to y -3, and has the obstacle placed just
                // left of it; the car then drives to x -2 and back to -10.
                m_answer.GetComponent<TextMesh>().color = new Color32(143, 0, 0, 255);
                iTween.MoveTo(m_answer, iTween.Hash("y", -3, "time", 2f, "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(2.1f);
                obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                m_obstracle.transform.position = new Vector2(m_answer.transform.position.x - 0.5f, -3);
                iTween.MoveTo(m_car, iTween.Hash("x", -2, "time", 1.1f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(1.1f);
                iTween.MoveTo(m_car, iTween.Hash("x", -10, "time", 2.0f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(2.1f);

                m_currentTestIsCorrect = false;
                p_player.transform.position = p_beaconLeft.transform.position;

                Finish();

            }
        }
    }
    #endregion

    #region 除法相关
    IEnumerator SubmitAnswerDiv(GameObject obj)
    {
        int n = 0;
        //小于10
        if (obj.name.Length == 6)
        {
            // Box names are "boxxx" plus 1..9, always six characters long, so the one-digit branch
            // applies.
            n = System.Int32.Parse(obj.name.Substring(5, 1));
        }
        else if (obj.name.Length == 7)
        {
            n = System.Int32.Parse(obj.name.Substring(5, 2));
        }
        yield return new WaitForSeconds(.5f);
        // "=" and the result slot are shown in blue while the choice is checked; the correct path
        // sets them back to black.
        m_topic.transform.GetChild(3).GetComponent<MeshRenderer>().enabled = true;
        m_topic.transform.GetChild(4).GetComponent<MeshRenderer>().enabled = true;
        m_topic.transform.GetChild(3).GetComponent<TextMesh>().color = new Color32(91, 186, 233, 255);
        m_topic.transform.GetChild(4).GetComponent<TextMesh>().color = new Color32(91, 186, 233, 255);


        yield return new WaitForSeconds(.5f);
        if (n == 1)
        {
            // The answer for box 1 appears two units above the box; every other box's answer
            // appears at the box's own position.
            m_answer = Instantiate(m_answerPrefabs, new Vector2(obj.transform.position.x, obj.transform.position.y + 2f), Quaternion.Euler(0, 0, 0));
        }
        else
        {
            m_answer = Instantiate(m_answerPrefabs, new Vector2(obj.transform.position.x, obj.transform.position.y), Quaternion.Euler(0, 0, 0));
        }
        m_answer.name = "answer";
        m_answer.GetComponent<TextMesh>().text = n + "";
        m_answer.GetComponent<TextMesh>().color = new Color32(47, 47, 47, 255);
        // The answer grows from scale 0 to 1 while shifting one unit right, and the tree car
        // shrinks to nothing with its boxes.
        m_answer.transform.localScale = new Vector2(0f, 0f);

        iTween.ScaleTo(m_answer, iTween.Hash("x", 1, "y", 1, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_answer, iTween.Hash(
          "x", obj.transform.position.x + 1,
          "time", 0.5f,
          "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(m_treecar, iTween.Hash("x", 0, "y", 0, "time", .5f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);

        // The product divided by the quotient is the divisor; for 12 ÷ 3 the quotient is 4, so m =
        // 3 flashlight gaps are animated.
        int m = m_listdividend[m_currentTest] / m_listdivireult[m_currentTest];

        // Correct when the chosen box matches the quotient; the gaps up to the divisor then each
        // show "+quotient", reaching the dividend tick.
        if (n == m_listdivireult[m_currentTest])
        {
            for (int i = 1; i < m + 1; i++)
            {
                m_listFlashlight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listFlashlight[i].transform.GetChild(3).GetComponent<TextMesh>().text = "+" + m_listdivireult[m_currentTest] + "";

                yield return new WaitForSeconds(.2f);
            }
            yield return new WaitForSeconds(m * 0.2f);
            m_answer.transform.position = new Vector2(m_answer.transform.position.x + 1.5f, m_answer.transform.position.y);
            iTween.MoveTo(m_answer, iTween.Hash(
              "x", m_topic.transform.GetChild(4).transform.position.x,
              "y", m_topic.transform.GetChild(4).transform.position.y - 1,
              "time", 1.5f,
              "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(1.55f);

            iTween.MoveTo(m_answer, iTween.Hash(
                 "x", m_topic.transform.GetChild(4).transform.position.x,
                 "y", m_topic.transform.GetChild(4).transform.position.y,
                 "time", 0.5f,
                 "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.55f);

            m_topic.transform.GetChild(3).GetComponent<TextMesh>().color = Color.black;
            m_topic.transform.GetChild(4).GetComponent<TextMesh>().color = Color.black;

            m_light.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            // On success the light becomes opaque and shows child 2; on failure it shows child 1.
            m_light.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

            iTween.MoveTo(m_car, iTween.Hash("x", 15f, "time", 4.0f, "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(4.1f);

            PassTrouble();
        }
        else
        {
            for (int i = 1; i < m + 1; i++)
            {

                m_listFlashlight[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                // On a wrong pick the same number of gaps show "+chosen box" instead, so they
                // don't add up to the dividend label.
                m_listFlashlight[i].transform.GetChild(3).GetComponent<TextMesh>().text = "+" + n + "";

                yield return new WaitForSeconds(.2f);
            }
            yield return new WaitForSeconds(m * 0.2f);
            m_answer.transform.position = new Vector2(m_answer.transform.position.x + 1.5f, m_answer.transform.position.y);
            iTween.MoveTo(m_answer, iTween.Hash(
              "x", m_topic.transform.GetChild(4).transform.position.x,
              "y", m_topic.transform.GetChild(4).transform.position.y - 1,
              "time", 1.5f,
              "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(1.55f);

            m_answer.GetComponent<TextMesh>().color = new Color32(143, 0, 0, 255);
            iTween.MoveTo(m_answer, iTween.Hash("y", -3, "time", 2f, "easetype", iTween.EaseType.linear));

            m_light.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            m_light.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

            yield return new WaitForSeconds(2.1f);
            m_obstracle.transform.position = new Vector2(m_answer.transform.position.x - 0.5f, -3);
            // The car moves to x 1 and back to -10 over 4 s in total before the failure is
            // reported.
            iTween.MoveTo(m_car, iTween.Hash("x", 1, "time", 1.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(1.5f);
            iTween.MoveTo(m_car, iTween.Hash("x", -10, "time", 2.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2.5f);

            Failing();
        }


    }
    #endregion

    void PassTrouble()
    {
        // Success hand-off shared with the division path: mark the test correct, move the player
        // to the right beacon, then report.
        m_currentTestIsCorrect = true;
        p_player.transform.position = p_beaconRight.transform.position;

        Finish();
    }

    void Failing()
    {
        // Failure hand-off: mark the test wrong, move the player to the left beacon, then report.
        m_currentTestIsCorrect = false;
        p_player.transform.position = p_beaconLeft.transform.position;

        Finish();
    }

    /// <summary>
    /// 记录油筒下边的坐标位置
    /// </summary>
    private void RecordPositon(int a)
    {
        // For a == 1 one line runs from below flashlight 1's label down to 2 units under
        // flashlight 1 itself.
        if (a == 1)
        {
            m_listvecStart.Add(new Vector2(m_listFlashlight[1].transform.GetChild(3).transform.position.x - m_flashlightlength / 2, m_listFlashlight[1].transform.GetChild(3).transform.position.y - 1f));
            m_listvecStop.Add(new Vector2(m_listFlashlight[1].transform.position.x, m_listFlashlight[1].transform.position.y - 2f));
        }
        else
        {
            // Otherwise a − 1 lines start 0.8 below the labels of flashlights 1..a−1 and all end 2
            // units under flashlight a/2 (integer division).
            for (int i = 1; i < a; i++)
            {
                m_listvecStart.Add(new Vector2(m_listFlashlight[i].transform.GetChild(3).transform.position.x, m_listFlashlight[i].transform.GetChild(3).transform.position.y - .8f));
                // For an even a the end point is moved right by half a flashlight length, for an
                // odd a by a full length; for a = 4 all three lines meet half a length right of
                // flashlight 2.
                if (a % 2 == 0)
                {
                    m_listvecStop.Add(new Vector2(m_listFlashlight[a / 2].transform.position.x + m_flashlightlength / 2, m_listFlashlight[a / 2].transform.position.y - 2f));
                }
                else
                {
                    m_listvecStop.Add(new Vector2(m_listFlashlight[a / 2].transform.position.x + m_flashlightlength, m_listFlashlight[a / 2].transform.position.y - 2f));
                }
            }
        }
    }


    protected override void NewTest()
    {
        // Clears the recorded line points so that a new answer's bundle doesn't include the
        // previous test's lines.
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        // Clones held in lists are destroyed and the lists emptied; BuildSectionUI appends to them
        // again, so skipping this would double every list.
        DesstroyList(m_listNumber);
        DesstroyList(m_listFlashlight);
        DesstroyList(m_listlight);
        DesstroyList(m_listText);
        DesstroyList(m_listbox);
        Destroy(m_bj);
        Destroy(m_corrdinate);
        Destroy(m_number); 
        Destroy(m_light);
        Destroy(m_flashlight);
        Destroy(m_car);
        Destroy(m_text);
        Destroy(m_obstracle);
        Destroy(m_window);
        Destroy(m_treecar);
        Destroy(m_box);
        if (m_topic != null)
        {
            Destroy(m_topic);
        }
        if (m_answer != null)
        {
            Destroy(m_answer);
        }
        if (m_empty != null)
        {
            Destroy(m_empty);
        }
        // Removes any line canvas left from the previous answer.
        if (GameObject.Find("VectorCanvas") != null)
        {
            Destroy(GameObject.Find("VectorCanvas"));
        }

        // Puts per-test state back to its starting values before rebuilding, including the input
        // gate and the hover and click flags.
        m_numberReult = 0;
        m_str = "×";
        m_str1 = "÷";
        m_str2 = "=";
        m_flashlightlength = 0;
        m_drawline = false;
        m_windownColor = true;
        m_click = false;
        m_enter = false;
        m_duringAnimation = false;

        // Rebuilds with the current m_currentTest, which selects the next problem after a success
        // or the same one after a failure.
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
        draw = false;
    }
    void DesstroyList(List<GameObject> list)
    {
        // Destroys every entry, then clears the list so it can be refilled.
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    void UpdatePlayerOnFailure()
    {
        // Only forwards to the base implementation.
        base.UpdatePlayerOnFailure();
    }

    void StartAnimation()
    {
    }

    void Finish()
    {
        // Only a correct test advances the index; progress is tests passed over six, so after
        // three successes it reports 0.5.
        if (m_currentTestIsCorrect)
        {
            m_currentTest ++;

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



    IEnumerator WaitOnFailure()
    {
        // Waits one second before calling OnTestFinished.
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
    private void drawBundleLines(List<Vector2> list1, List<Vector2> list2)
    {
        // Old lines are destroyed and the list emptied before new ones are built from the current
        // point lists.
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        // One line per recorded start/stop pair, drawn in dark grey with width 0.05 using the
        // section's default material.
        for (int j = 0; j < m_listvecStart.Count; j++)
        {
            linePoints[0] = m_listvecStart[j];
            linePoints[1] = m_listvecStop[j];
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(66, 66, 66, 255));
            line.Draw();
            ListLines.Add(line);
        }

        // The first time the line canvas exists in a test, it is switched to world space with
        // sorting order 10 so the lines use world coordinates and draw above lower-ordered
        // sprites.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            var p = GameObject.Find("VectorCanvas");
            p.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            p.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
}
