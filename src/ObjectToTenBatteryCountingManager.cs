/*
 * Runs a counting section of six tests in which the player matches a number of cells to a row of
 * light slots; the number of slots is the test's target, from 1 to 10. Start loads prefabs from
 * the asset bundle and draws every test's numbers up front in InitGameVariables. BuildSectionUI
 * then lays out the slots, the tick marks and the level's own cells for m_currentTest. The level
 * picks the mode: level 0 counts cells one by one, level 1 picks how many of ten cells to take,
 * level 2 picks one of three rows and level 3 picks one of three numbered boxes. MouseActions
 * routes pointer events by the first three characters of an object's name to handlers that start
 * coroutines; these fly cells into the slots and end in PassTrouble or Failing, with Cell
 * comparing the count to the target, and both report through Finish. From the committing input
 * until NewTest rebuilds, m_duringAnimation makes MouseActions ignore all input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectToTenBatteryCountingManager : SectionManager
{
    /// <summary>
    /// Instance kept only so its sprite can be copied onto the scene's Background object; NewTest
    /// destroys it with the rest.
    /// </summary>
    private GameObject m_bj;

    /// <summary>
    /// Visible ground strip; at the end of each test MoveCell1 and Cell tween it up from y -7.06 to
    /// y -5.
    /// </summary>
    private GameObject m_ground;
    /// <summary>
    /// m_light through m_text are template instances that BuildSectionUI parks offscreen at
    /// (100,100); InitLightBorder, the InitCell methods and InitCellPosition clone them or their
    /// children, and NewTest destroys and recreates them for each build.
    /// </summary>
    private GameObject m_light;
    private GameObject m_border;
    private GameObject m_cell;
    private GameObject m_gan;
    private GameObject m_writeborder;
    private GameObject m_text;

    /// <summary>
    /// The tablet handler sets this on every event except one from the confirm button; the desktop
    /// handlers set it on hover.
    /// </summary>
    private GameObject m_obj;  //点到的空间
    /// <summary>
    /// The object a tablet release must match. The tablet handler sets it on press and clears it on
    /// exit, and the desktop handlers set it on hover and click. MoveCell3 reads its name to know
    /// which row was picked; this works because m_duringAnimation stops later input from changing
    /// it.
    /// </summary>
    private GameObject m_obj2;
    private bool m_enter;
    /// <summary>
    /// Also the spacing step for slots, tick marks and the row and box cells; BuildSectionUI takes
    /// it from the width of child 0 of the first cell variant.
    /// </summary>
    private float m_cellW; //宽度
    /// <summary>
    /// Scratch values for drawing the level 0 and 1 targets in InitGameVariables.
    /// </summary>
    private int m_cellCount;
    private int m_lastCellCount;

    /// <summary>
    /// Correct answer of the previous level 2 or 3 test, kept so InitAnswer never gives two tests
    /// in a row the same target; it starts at 0, which no draw can equal.
    /// </summary>
    private int m_comNumber;

    /// <summary>
    /// Number of cells counted so far in level 0; each counted cell shows this running number, and
    /// reaching the target starts MoveCell1.
    /// </summary>
    private int m_click;  //点几次

    /// <summary>
    /// Index of the test being played, 0 to m_maxTest - 1; it selects the entries of every per-test
    /// list, and only Finish advances it, on success.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;  //Test表示测试
    /// <summary>
    /// While true, MouseActions returns at once, so no hover, press or redo is handled; it is set
    /// when a choice is committed and cleared only by NewTest.
    /// </summary>
    private bool m_duringAnimation;//动画
    /// <summary>
    /// Copied from GameController in InitGameVariables; the values 0 to 3 choose which of the four
    /// modes is built and handled.
    /// </summary>
    private int m_currentLevel;//表示当前第几关
    /// <summary>
    /// LoadAssetBundle overwrites these prefab fields at Start, so whatever the inspector assigns
    /// is replaced with the bundle assets.
    /// </summary>
    [SerializeField]
    private GameObject m_bjPrefabs;
    [SerializeField]
    private GameObject m_groundPrefabs;
    [SerializeField]
    private GameObject m_lightPrefabs;
    [SerializeField]
    private GameObject m_borderPrefabs;
    [SerializeField]
    private GameObject m_cellPrefabs;
    [SerializeField]
    private GameObject m_ganPrefabs;
    [SerializeField]
    private GameObject m_writeborderPrefabs;
    [SerializeField]
    private GameObject m_textPrefabs; 

    /// <summary>
    /// Holds the root object built by InitLightBorder; NewTest clears the list before rebuilding,
    /// so each build has one entry, and code reaches the light through m_listempty[0].
    /// </summary>
    private List<GameObject> m_listempty = new List<GameObject>();
    /// <summary>
    /// Target slots, one per unit of the target count, in left-to-right order; index i is where the
    /// i-th chosen cell flies.
    /// </summary>
    private List<GameObject> m_listcelllight = new List<GameObject>();
    /// <summary>
    /// Cells the player chooses from: the level 0 and 1 cells, level 2's Y row, and the level 3
    /// cells that InitCell4 creates after a box is picked.
    /// </summary>
    private List<GameObject> m_listcellY = new List<GameObject>();
    /// <summary>
    /// Level 2's P row; in level 0 it instead collects the cells in the order they were counted,
    /// and MoveCell1 flies them into the slots in that order.
    /// </summary>
    private List<GameObject> m_listcellP = new List<GameObject>();
    private List<GameObject> m_listcellB = new List<GameObject>();
    /// <summary>
    /// The three level 3 number boxes, named WW41 to WW43.
    /// </summary>
    private List<GameObject> m_listwirteborder = new List<GameObject>();
    /// <summary>
    /// Tick marks and their number labels under the slots, one more than the target so both ends of
    /// the slot row are marked.
    /// </summary>
    private List<GameObject> m_listgan = new List<GameObject>();
    private List<GameObject> m_listtext = new List<GameObject>();

    /// <summary>
    /// One target per test, filled for all m_maxTest tests by InitGameVariables and never cleared,
    /// so a redo replays the same number.
    /// </summary>
    private List<int> m_listcellcount = new List<int>();
    /// <summary>
    /// Three options per test, stored correct first and then the two others; test t's options sit
    /// at indexes 3t to 3t+2.
    /// </summary>
    private List<int> m_listcellanswer = new List<int>();
    private List<int> m_listcellYcount = new List<int>();
    private List<int> m_listcellPcount = new List<int>();
    private List<int> m_listcellBcount = new List<int>();
    /// <summary>
    /// One permutation of 0, 1 and 2 per test, stored at 3t to 3t+2; entry k tells which option
    /// appears in row or box k, so the correct one lands in a random place.
    /// </summary>
    private List<int> m_listanswernumber = new List<int>();

    /// <summary>
    /// Tests per section; it sizes the pre-drawn lists and is the denominator of the progress value
    /// in Finish.
    /// </summary>
    private int m_maxTest = 6;

    /// <summary>
    /// Order matters: the prefabs must be loaded before InitAllfont edits the text prefab, and the
    /// targets and m_currentTest must exist before BuildSectionUI reads
    /// m_listcellcount[m_currentTest].
    /// </summary>
    private void Start()
    {//Start初始化
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        InitAllfont();
        BuildSectionUI();
    }
    private void Update()
    {
    }

    /// <summary>
    /// Fetches each prefab by asset name from p_assetBundle, replacing the serialized values.
    /// </summary>
    protected override void LoadAssetBundle() 
    {//资源网络调动包
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section1_bj");
        m_groundPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_ground");
        m_lightPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_light");
        m_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_border");
        m_cellPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_cell");
        m_ganPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_gan");
        m_writeborderPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_writeborder");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_text");
    }

    /// <summary>
    /// Draws the numbers for all m_maxTest tests at once, appending one target per test to
    /// m_listcellcount and, in levels 2 and 3, three options and one order per test.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Levels 0 and 1 use a single target per test, from 1 to 10 inclusive. The loop
            // redraws until it differs from m_lastCellCount, the previous test's target, so no two tests in a
            // row share a count.
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                do
                {
                    m_cellCount = Random.Range(1, 11);
                } while (m_lastCellCount == m_cellCount);
                m_lastCellCount = m_cellCount;
                m_listcellcount.Add(m_cellCount);
            }
            // Levels 2 and 3 need a target plus two other options per test, and a random order in
            // which to show them.
            if (m_currentLevel == 2 || m_currentLevel == 3)
            {
                InitAnswer();
                InitNumber();
            }
        }
    }

    /// <summary>
    /// Draws three different counts from 1 to 10; a becomes the test's target and is also stored
    /// first among the three options.
    /// </summary>
    private void InitAnswer()
    {//答案
        int a = 0;
        int b = 0;
        int c = 0;
        do
        {
            a = Random.Range(1, 11);
            b = Random.Range(1, 11);
            c = Random.Range(1, 11);
        } while (a == b || b == c || a == c || m_comNumber == a);
        m_comNumber = a;
        m_listcellcount.Add(a);
        m_listcellanswer.Add(a);
        m_listcellanswer.Add(b);
        m_listcellanswer.Add(c);
    }
    /// <summary>
    /// Draws a random order of the three option places by rejection: only the six arrangements of
    /// 0, 1 and 2 pass.
    /// </summary>
    private void InitNumber()
    {
        int a = 0;
        int b = 0;
        int c = 0;
        do
        {
            a = Random.Range(0, 3);
            b = Random.Range(0, 3);
            c = Random.Range(0, 3);
        } while (a == b || b == c || a == c);
        m_listanswernumber.Add(a);
        m_listanswernumber.Add(b);
        m_listanswernumber.Add(c);
    }

    /// <summary>
    /// Builds the target display for a count of a under a new root: a border sized to a slots, a
    /// light made of two parts, a slots and a+1 numbered tick marks. Everything is created around
    /// the offscreen template position and moves together when BuildSectionUI repositions the root.
    /// </summary>
    private void InitLightBorder(int a)
    {
        // Stretches border pieces 1 and 2 horizontally on the template, at 0.25 per slot, before
        // it is cloned, so the clone inherits the scale; a=4 gives scale 1 and a=10 gives 2.5.
        m_border.transform.GetChild(1).transform.localScale = new Vector2(0.25f * a, 1); //上的一条右边
        m_border.transform.GetChild(2).transform.localScale = new Vector2(0.25f * a, 1); //下的一条右边
        // borderlong is the width of piece 3, which sits at the vertical piece's position, so the
        // stretched pieces start right after it; borderheight is the vertical piece's height and
        // separates the top edge from the bottom one.
        float borderlong = m_border.transform.GetChild(3).GetComponent<SpriteRenderer>().bounds.size.x; //右边一条的长度
        float borderheight = m_border.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y; //竖的一条高度

        // Root of this test's display, created at (100,100) like the templates so everything can
        // be laid out offscreen and then moved as one by BuildSectionUI.
        GameObject empty = new GameObject();
        empty.transform.position = new Vector2(100, 100);
        empty.name = "LL1";

        GameObject border = Instantiate(m_border);

        border.transform.GetChild(1).transform.position = new Vector2(border.transform.GetChild(0).transform.position.x + borderlong,
                       border.transform.GetChild(0).transform.position.y);
        border.transform.GetChild(2).transform.position = new Vector2(border.transform.GetChild(0).transform.position.x + borderlong,
                       border.transform.GetChild(0).transform.position.y - borderheight);
        border.transform.GetChild(3).transform.position = new Vector2(border.transform.GetChild(0).transform.position.x,
                       border.transform.GetChild(0).transform.position.y);
        border.transform.GetChild(4).transform.position = new Vector2(border.transform.GetChild(0).transform.position.x,
                       border.transform.GetChild(0).transform.position.y - borderheight);

        // Children are added in a fixed order (border, light, slot container, tick container), so
        // the light is child 1 of the root; MoveCell1 and Cell rely on that index to switch the
        // lamp on.
        border.transform.parent = empty.transform;

        GameObject light = Instantiate(m_light);

        // Light part 0 goes at the border's left, halfway down; part 1 goes at border piece 1's x
        // plus that piece's width, level with part 0.
        light.transform.GetChild(0).transform.position = new Vector2(border.transform.GetChild(0).transform.position.x,
                  border.transform.GetChild(0).transform.position.y - borderheight / 2);

        light.transform.GetChild(1).transform.position = 
                new Vector2(border.transform.GetChild(1).transform.position.x + border.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x,
                light.transform.GetChild(0).transform.position.y);

        light.transform.parent = empty.transform;

        m_listempty.Add(empty);
        // Container for the slots, child 2 of the root.
        GameObject child = new GameObject();
        for (int i = 0; i < a; i++)
        {
            // Each slot is a clone of child 1 of the first cell variant, and the slots are spaced
            // by m_cellW, the width of that variant's child 0.
            GameObject cell = Instantiate(m_cell.transform.GetChild(0).GetChild(1).gameObject);

            // With more than 8 slots the whole row shifts right by 0.02; the spacing between slots
            // is the same either way.
            if (a > 8)
            {
                cell.transform.position = new Vector2(light.transform.GetChild(0).transform.position.x
                + light.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x + i * m_cellW + 0.02f,
                light.transform.GetChild(0).transform.position.y);

            }
            else
            {
                cell.transform.position = new Vector2(light.transform.GetChild(0).transform.position.x
                + light.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x + i * m_cellW,
                light.transform.GetChild(0).transform.position.y);
                
            }
            cell.transform.parent = child.transform;
            // Slots are appended in increasing x, so index i is the i-th position from the light.
            m_listcelllight.Add(cell);
        }
        child.transform.parent = empty.transform;
        
        GameObject childt = new GameObject();
        // a+1 ticks, labelled 0 to a, so there is a tick at each edge of every slot.
        for (int i = 0; i < a + 1; i++)
        {
            GameObject gan = Instantiate(m_gan);

            gan.transform.parent = childt.transform;

            GameObject text = Instantiate(m_text);

            text.transform.parent = gan.transform;

            // The label is placed 0.2 below the tick while both are still at the template
            // position; as the tick's child it keeps that offset when the tick is moved below.
            text.transform.position = new Vector2(gan.transform.position.x, gan.transform.position.y - 0.2f);

            text.GetComponent<TextMesh>().fontSize = 50;
            text.GetComponent<TextMesh>().text = i + "";

            m_listtext.Add(text);
            m_listgan.Add(gan);
        }
        childt.transform.parent = empty.transform;

        // Tick i sits at the first slot's x plus i cell widths, half a border height lower; with
        // m_cellW = 1 and the first slot at x 0, the ticks for a=3 land at x 0, 1, 2 and 3.
        for (int i = 0; i < m_listgan.Count; i++)
        {
            m_listgan[i].transform.position = new Vector2(m_listcelllight[0].transform.position.x + m_cellW * i,
                  m_listcelllight[0].transform.position.y - borderheight / 2);
        }

    }
    /// <summary>
    /// Level 0 setup: the target number of cells, spread evenly from x -6 to x 6 at y -2.6; a count
    /// of 5 gives a step of 3 and x -6, -3, 0, 3, 6.
    /// </summary>
    private void InitCell0()
    {
        float cw = 0;
        // With a single cell the step would divide by zero, so it keeps step 0 and the cell sits
        // at x -6.
        if (m_listcellcount[m_currentTest] > 1)
        {
            cw = 12f / (m_listcellcount[m_currentTest] - 1);
        }
        // The test index modulo 3 picks one of three cell variants, children 0 to 2 of the cell
        // template, so consecutive tests alternate looks.
        switch (m_currentTest % 3)
        {
            case 0:
                for (int i = 0; i < m_listcellcount[m_currentTest]; i++)
                {
                    GameObject cell = Instantiate(m_cell.transform.GetChild(0).gameObject);
                    cell.transform.position = new Vector2(-6 + cw * i ,-2.6f);
                    // The CC1 prefix routes these cells to the level 0 handlers; the suffix is the
                    // 1-based position.
                    cell.name = "CC1" + (i + 1);
                    m_listcellY.Add(cell);
                }
                break;
            case 1:
                for (int i = 0; i < m_listcellcount[m_currentTest]; i++)
                {
                    GameObject cell = Instantiate(m_cell.transform.GetChild(1).gameObject);
                    cell.transform.position = new Vector2(-6 + cw * i, -2.6f);
                    cell.name = "CC1" + (i + 1);
                    m_listcellY.Add(cell);
                }
                break;
            case 2:
                for (int i = 0; i < m_listcellcount[m_currentTest]; i++)
                {
                    GameObject cell = Instantiate(m_cell.transform.GetChild(2).gameObject);
                    cell.transform.position = new Vector2(-6 + cw * i, -2.6f);
                    cell.name = "CC1" + (i + 1);
                    m_listcellY.Add(cell);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Level 1 setup: always ten cells from x -6 to x 6, a step of 12/9 (about 1.33), whatever the
    /// target.
    /// </summary>
    private void InitCell1()
    {
        float cw = 0;

        cw = 12f / (9 );
        switch (m_currentTest % 3)
        {
            case 0:
                for (int i = 0; i < 10; i++)
                {
                    GameObject cell = Instantiate(m_cell.transform.GetChild(0).gameObject);
                    cell.transform.position = new Vector2(-6 + cw * i, -2.6f);
                    // The number after CC2 is how many cells a press on this cell chooses;
                    // pressing CC27 takes the first seven.
                    cell.name = "CC2" + (i + 1);
                    m_listcellY.Add(cell);
                }
                break;
            case 1:
                for (int i = 0; i < 10; i++)
                {
                    GameObject cell = Instantiate(m_cell.transform.GetChild(1).gameObject);
                    cell.transform.position = new Vector2(-6 + cw * i, -2.6f);
                    cell.name = "CC2" + (i + 1);
                    m_listcellY.Add(cell);
                }
                break;
            case 2:
                for (int i = 0; i < 10; i++)
                {
                    GameObject cell = Instantiate(m_cell.transform.GetChild(2).gameObject);
                    cell.transform.position = new Vector2(-6 + cw * i, -2.6f);
                    cell.name = "CC2" + (i + 1);
                    m_listcellY.Add(cell);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Level 2 setup: builds three rows whose sizes are the three options in the order given by the
    /// permutation, so row k holds m_listcellanswer[3t + m_listanswernumber[3t + k]] cells. For t=1
    /// with options 6, 3, 9 at indexes 3 to 5 and permutation 1, 2, 0, the Y row gets 3 cells, P
    /// gets 9 and B gets 6. InitCellPosition sets their positions afterwards.
    /// </summary>
    private void InitCell2()
    {
        // Y
        for (int i = 0; i < m_listcellanswer[m_currentTest * 3 + m_listanswernumber[m_currentTest*3]]; i++)
        {
            GameObject cell = Instantiate(m_cell.transform.GetChild(0).gameObject);
            cell.name = "YY3" + (i + 1);
            m_listcellY.Add(cell);
        }

        // P
        for (int i = 0; i < m_listcellanswer[m_currentTest * 3 + m_listanswernumber[m_currentTest * 3+1]]; i++)
        {
            GameObject cell = Instantiate(m_cell.transform.GetChild(1).gameObject);
            cell.name = "PP3" + (i + 1);
            m_listcellP.Add(cell);
        }

        // B
        for (int i = 0; i < m_listcellanswer[m_currentTest * 3 + m_listanswernumber[m_currentTest * 3 + 2]]; i++)
        {
            GameObject cell = Instantiate(m_cell.transform.GetChild(2).gameObject);
            cell.name = "BB3" + (i + 1);
            m_listcellB.Add(cell);
        }

    }
    /// <summary>
    /// Places the level 2 rows, or builds level 3's boxes; levels 0 and 1 are left alone.
    /// </summary>
    private void InitCellPosition()
    {
        // Level 2 stacks the rows at y -1.5, -3 and -4.5, each starting at x -5.5 and stepping by
        // m_cellW.
        if (m_currentLevel == 2) //不能消失
        {
            for (int i = 0; i < m_listcellY.Count; i++)
            {
                m_listcellY[i].transform.position = new Vector2(-5.5f + m_cellW * i, -1.5f);
            }
            for (int i = 0; i < m_listcellP.Count; i++)
            {
                m_listcellP[i].transform.position = new Vector2(-5.5f + m_cellW * i, -3f);
            }
            for (int i = 0; i < m_listcellB.Count; i++)
            {
                m_listcellB[i].transform.position = new Vector2(-5.5f + m_cellW * i, -4.5f);
            }
        }
        // Level 3 builds three boxes that show only a number, each labelled with one option in
        // permutation order and carrying a single cell of this test's variant as an icon.
        if (m_currentLevel == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject writeborder = Instantiate(m_writeborder);
                writeborder.name = "WW4" + (i + 1);
                writeborder.transform.GetChild(0).GetComponent<TextMesh>().text =
                    m_listcellanswer[m_currentTest * 3 + m_listanswernumber[m_currentTest * 3 + i]] + "";

                GameObject cell = Instantiate(m_cell.transform.GetChild(m_currentTest % 3).gameObject);
                // With the icon's collider off, clicks reach the box itself, whose name carries
                // the WW4 prefix.
                cell.GetComponent<BoxCollider2D>().enabled = false;
                cell.transform.parent = writeborder.transform;
                cell.transform.position = new Vector2(writeborder.transform.position.x, writeborder.transform.position.y);
                // The icon is placed on the box before the box moves, so as its child it follows;
                // the boxes end up at x -5.5, -1.5 and 2.5.
                writeborder.transform.position = new Vector2(-5.5f + 4 * i, -2);
                m_listwirteborder.Add(writeborder);
            }            
        }
    }

    /// <summary>
    /// Builds the whole scene for m_currentTest; it is called from Start and from NewTest after the
    /// previous build is destroyed, and it needs m_listcellcount already filled.
    /// </summary>
    protected override void BuildSectionUI()
    {//整体

        p_player.transform.position = new Vector2(-9, -3.8f);//p_player人物位置的信息

        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
        // Only the sprite is used: it is copied to the existing Background object, while the
        // instance stays offscreen.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;//Background画布贴图改变

        m_ground = Instantiate(m_groundPrefabs, new Vector2(0, -7.06f), Quaternion.identity); //地面黑色

        m_light = Instantiate(m_lightPrefabs, new Vector2(100, 100), Quaternion.identity); //灯图片

        m_border = Instantiate(m_borderPrefabs, new Vector2(100, 100), Quaternion.identity); //边框

        m_cell = Instantiate(m_cellPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_gan = Instantiate(m_ganPrefabs, new Vector2(100, 100), Quaternion.identity);

        m_writeborder = Instantiate(m_writeborderPrefabs, new Vector2(100, 100), Quaternion.identity); //填写白色框框

        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);

        // Must be set before InitLightBorder, which spaces the slots and ticks by it.
        m_cellW = m_cell.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;

        InitLightBorder(m_listcellcount[m_currentTest]);

        float borderlong = m_border.transform.GetChild(3).GetComponent<SpriteRenderer>().bounds.size.x;

        // Moves the root, and with it every piece InitLightBorder built offscreen, into view.
        m_listempty[0].transform.position = new Vector2(-6.5f, 2.48f);
        switch (m_currentLevel) {
            case 0 : InitCell0(); break;
            case 1 : InitCell1(); break;
            case 2 : InitCell2(); InitCellPosition(); break;
            // Level 3 builds no selectable cells until a box is picked, and it moves the tick
            // labels offscreen, so in this level the slots are shown without numbers.
            case 3 : InitCellPosition();
            for (int i = 0; i < m_listtext.Count; i++) {
                    m_listtext[i].transform.position = new Vector2(100,100);
            }
            break;
            default : break;
        }
    }

    /// <summary>
    /// Replays the same test: NewTest rebuilds from m_currentTest, which only advances on success,
    /// and reuses the pre-drawn target.
    /// </summary>
    private void RedoCurrentTest()
    {//错就
        m_currentTestIsCorrect = false;//表示现在的测试对了吗 确定撤销 
        NewTest();
    }
    /// <summary>
    /// Tablet input: a choice is committed on release (up) rather than on press, and only if the
    /// release lands on the object that was pressed. A press highlights, and exit undoes the
    /// highlight.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString) //每一关的有几个 怎么樣會生成几个 拖改变 生成的个数 怎么算 点确定按钮
    {
        if (sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }

        // Routing uses only the first three characters of the name, which the Init methods set as
        // the mode prefix.
        string m_objname = sender.name.Substring(0, 3);
        if (m_objname == "CC1")
        {
            if (eventString == "down") //实现
            {
                m_enter = true;
                m_obj = sender;

                // Child 2 of a cell holds two sprites and a number label; sprite 1 is turned on
                // for hovered, pressed or counted cells and sprite 0 is shown otherwise.
                m_obj.transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_obj2 = m_obj;
            }
            if (eventString == "up")  //后面不能在多点
            {
                // A release counts only on the cell that was pressed; leaving it first clears
                // m_obj2 through exit, so a later release elsewhere does nothing.
                if (sender == m_obj2)
                {
                    m_obj2 = sender;

                    m_listcellP.Add(m_obj2);
                    m_click++;

                    // Turning the collider off stops the same cell from being counted twice, and
                    // it marks the cell as counted for the exit handler.
                    m_obj2.GetComponent<BoxCollider2D>().enabled = false;

                    m_obj2.transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2.transform.GetChild(2).GetChild(2).GetComponent<TextMesh>().text = m_click + "";
                    // Reaching the target completes the choice; in level 0 this path always ends
                    // in PassTrouble through MoveCell1.
                    if (m_click == m_listcellcount[m_currentTest])
                    {
                        m_duringAnimation = true;
                        StartCoroutine(MoveCell1());
                    }            
                }
            }
            if (eventString == "exit")
            {
                if (sender == m_obj2)
                {
                    m_enter = false;
                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        // Only cells whose collider is still on lose the highlight, so counted
                        // cells stay lit.
                        if (m_listcellY[i].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                    m_obj2 = null;
                }
            }
        }
        if (m_objname == "CC2")
        {
            if (eventString == "down")
            {
                m_enter = true;
                m_obj = sender;

                // The suffix after CC2 is the chosen count; every cell up to and including the
                // pressed one is highlighted.
                int i = int.Parse(m_obj.name.Substring(3, m_obj.name.Length - 3));

                for (int j = 0; j < i; j++)
                {
                    m_listcellY[j].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcellY[j].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
                m_obj2 = m_obj;
            }
            if (eventString == "up")
            {
                if (sender == m_obj2)
                {
                    m_obj2 = sender;/*框      图              cell    */
                    m_duringAnimation = true;
                    int cc = int.Parse(m_obj2.name.Substring(3, m_obj2.name.Length - 3));

                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }

                    // The first cc cells stay but stop reacting, and the rest are hidden; with
                    // cc=7, cells 0 to 6 remain and 7 to 9 disappear.
                    for (int i = 0; i < cc; i++)
                    {
                        m_listcellY[i].GetComponent<BoxCollider2D>().enabled = false;
                    }

                    for (int i = cc; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].gameObject.SetActive(false);
                    }

                    StartCoroutine(MoveCell2(m_obj2));
                }
            }
            if (eventString == "exit")
            {
                if (sender == m_obj2)
                {
                    m_enter = false;
                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    m_obj2 = null;
                }
            }
        }
        // Level 2: pressing any cell of a row highlights the whole row, because the choice is a
        // row.
        if (m_objname == "YY3" || m_objname == "PP3" || m_objname == "BB3")
        {
            if (eventString == "down")
            {
                m_enter = true;
                if (m_objname == "YY3")
                {
                    m_obj = sender;

                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                    m_obj2 = m_obj;
                }
                if (m_objname == "PP3")
                {
                    m_obj = sender;

                    for (int i = 0; i < m_listcellP.Count; i++)
                    {
                        m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                    m_obj2 = m_obj;
                }
                if (m_objname == "BB3")
                {
                    m_obj = sender;

                    for (int i = 0; i < m_listcellB.Count; i++)
                    {
                        m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                    m_obj2 = m_obj;
                }

            }
            if (eventString == "up")
            {
                if (sender == m_obj2)
                {
                    m_duringAnimation = true;
                    m_obj2 = sender;

                    // On commit every row is reset and made unclickable, then the two rows not
                    // chosen are moved offscreen to (100,100).
                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listcellB.Count; i++)
                    {
                        m_listcellB[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listcellP.Count; i++)
                    {
                        m_listcellP[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    if (m_objname == "YY3")
                    {
                        for (int i = 0; i < m_listcellP.Count; i++)
                        {
                            m_listcellP[i].transform.position = new Vector2(100, 100);
                        }
                        for (int i = 0; i < m_listcellB.Count; i++)
                        {
                            m_listcellB[i].transform.position = new Vector2(100, 100);
                        }
                    }
                    if (m_objname == "PP3")
                    {
                        for (int i = 0; i < m_listcellY.Count; i++)
                        {
                            m_listcellY[i].transform.position = new Vector2(100, 100);
                        }
                        for (int i = 0; i < m_listcellB.Count; i++)
                        {
                            m_listcellB[i].transform.position = new Vector2(100, 100);
                        }
                    }
                    if (m_objname == "BB3")
                    {
                        for (int i = 0; i < m_listcellP.Count; i++)
                        {
                            m_listcellP[i].transform.position = new Vector2(100, 100);
                        }
                        for (int i = 0; i < m_listcellY.Count; i++)
                        {
                            m_listcellY[i].transform.position = new Vector2(100, 100);
                        }
                    }
                    StartCoroutine(MoveCell3(m_obj2));
                }
                
            }
            if (eventString == "exit")
            {
                if (sender == m_obj2)
                {
                    m_enter = false;
                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listcellB.Count; i++)
                    {
                        m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listcellP.Count; i++)
                    {
                        m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                // Unlike the cell handlers above, m_obj2 is cleared on every exit event for these
                // names.
                m_obj2 = null;
            }
        }
        if (m_objname == "WW4")
        {
            if (eventString == "down")
            {
                m_enter = true;
                m_obj = sender;

                // Tints the pressed box's child 1 sprite light blue; exit sets all boxes back to
                // white.
                m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(154, 219, 246, 255);
                m_obj2 = m_obj;
            }
            if (eventString == "up")
            {
                if (sender == m_obj2)    //动画的时候，就不能点击啦！！！
                {
                    m_obj2 = sender;
                    m_duringAnimation = true;
                    // The picked box's collider goes off first, so the loop below finds only the
                    // other two boxes still enabled and moves them offscreen.
                    m_obj2.GetComponent<BoxCollider2D>().enabled = false;
                    for (int i = 0; i < m_listwirteborder.Count; i++)
                    {
                        if (m_listwirteborder[i].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_listwirteborder[i].transform.position = new Vector2(100, 100);
                        }
                    }
                    StartCoroutine(MoveCell4(m_obj2));
                }
            }
            if (eventString == "exit")
            {
                if (sender == m_obj2)
                {
                    m_enter = false;
                    for (int i = 0; i < m_listwirteborder.Count; i++)
                    {
                        m_listwirteborder[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    }
                }
                m_obj2 = null;
            }
        }
    }

    /// <summary>
    /// Entry point for pointer events. The order of checks matters: the animation lock comes before
    /// the base handler, the redo button is handled before the status bar filter, and only then are
    /// game objects routed by platform.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)//鼠标点击事件
    {
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        // After the base handler runs, a set p_blocked stops everything below, including redo.
        if (p_blocked)
        {
            return;
        }

        // Redo acts on press on both platforms and also hides the confirm button.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);//不确定即不显示只用的确定勾勾
        }

        // Other status bar objects are left to the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Tablets use press and release handling; desktop treats hover (enter) as the preview and
        // a click (down) as the commit.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            string m_objname = sender.name.Substring(0, 3);
            if (m_objname == "CC1")//圆球生成1
            {
                if (eventString == "enter")
                {
                    m_obj = sender;

                    m_obj.transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
                }
                // On desktop the click commits at once; the disabled collider is what stops a
                // second click on the same cell.
                if (eventString == "down")  //后面不能在多点
                {
                    m_obj2 = sender;
                    m_listcellP.Add(m_obj2);
                    m_click++;

                    m_obj2.GetComponent<BoxCollider2D>().enabled = false;

                    m_obj2.transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2.transform.GetChild(2).GetChild(2).GetComponent<TextMesh>().text = m_click + "";
                    if (m_click == m_listcellcount[m_currentTest])
                    {
                        m_duringAnimation = true;
                        StartCoroutine(MoveCell1());
                    }
                }
                // Hover ended: uncounted cells lose their highlight.
                if (eventString == "exit")
                {
                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        if (m_listcellY[i].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
            }
            if (m_objname == "CC2")
            {
                if (eventString == "enter")
                {
                    m_obj = sender;

                    int i = int.Parse(m_obj.name.Substring(3, m_obj.name.Length - 3));

                    for (int j = 0; j < i; j++)
                    {
                        m_listcellY[j].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        m_listcellY[j].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                    m_obj2 = m_obj;
                }
                // Same commit as the tablet release: keep the first cc cells, hide the rest, then
                // run MoveCell2.
                if (eventString == "down")
                {
                    m_obj2 = sender;/*框      图              cell    */
                    m_duringAnimation = true;
                    int cc = int.Parse(m_obj2.name.Substring(3, m_obj2.name.Length - 3));

                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }

                    for (int i = 0; i < cc; i++)
                    {
                        m_listcellY[i].GetComponent<BoxCollider2D>().enabled = false;
                    }

                    for (int i = cc; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].gameObject.SetActive(false);
                    }

                    StartCoroutine(MoveCell2(m_obj2));
                }
                if (eventString == "exit")
                {
                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
            }
            if (m_objname == "YY3" || m_objname == "PP3" || m_objname == "BB3")
            {
                if (eventString == "enter")
                {
                    if (m_objname == "YY3")
                    {
                        m_obj = sender;

                        for (int i = 0; i < m_listcellY.Count; i++)
                        {
                            m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                            m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        m_obj2 = m_obj;
                    }
                    if (m_objname == "PP3")
                    {
                        m_obj = sender;

                        for (int i = 0; i < m_listcellP.Count; i++)
                        {
                            m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                            m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        m_obj2 = m_obj;
                    }
                    if (m_objname == "BB3")
                    {
                        m_obj = sender;

                        for (int i = 0; i < m_listcellB.Count; i++)
                        {
                            m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                            m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        m_obj2 = m_obj;
                    }

                }
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    m_obj2 = sender;

                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listcellB.Count; i++)
                    {
                        m_listcellB[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listcellP.Count; i++)
                    {
                        m_listcellP[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    if (m_objname == "YY3")
                    {
                        for (int i = 0; i < m_listcellP.Count; i++)
                        {
                            m_listcellP[i].transform.position = new Vector2(100, 100);
                        }
                        for (int i = 0; i < m_listcellB.Count; i++)
                        {
                            m_listcellB[i].transform.position = new Vector2(100, 100);
                        }
                    }
                    if (m_objname == "PP3")
                    {
                        for (int i = 0; i < m_listcellY.Count; i++)
                        {
                            m_listcellY[i].transform.position = new Vector2(100, 100);
                        }
                        for (int i = 0; i < m_listcellB.Count; i++)
                        {
                            m_listcellB[i].transform.position = new Vector2(100, 100);
                        }
                    }
                    if (m_objname == "BB3")
                    {
                        for (int i = 0; i < m_listcellP.Count; i++)
                        {
                            m_listcellP[i].transform.position = new Vector2(100, 100);
                        }
                        for (int i = 0; i < m_listcellY.Count; i++)
                        {
                            m_listcellY[i].transform.position = new Vector2(100, 100);
                        }
                    }
                    StartCoroutine(MoveCell3(m_obj2));
                }
                if (eventString == "exit")
                {
                    for (int i = 0; i < m_listcellY.Count; i++)
                    {
                        m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listcellB.Count; i++)
                    {
                        m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listcellP.Count; i++)
                    {
                        m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
            }
            if (m_objname == "WW4")
            {
                if (eventString == "enter")
                {
                    m_obj = sender;

                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(154, 219, 246, 255);
                    m_obj2 = m_obj;
                }
                // Same commit as the tablet release, triggered by the click itself.
                if (eventString == "down")
                {
                    m_obj2 = sender;
                    m_duringAnimation = true;
                    m_obj2.GetComponent<BoxCollider2D>().enabled = false;
                    for (int i = 0; i < m_listwirteborder.Count; i++)
                    {
                        if (m_listwirteborder[i].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_listwirteborder[i].transform.position = new Vector2(100, 100);
                        }
                    }
                    StartCoroutine(MoveCell4(m_obj2));
                }
                if (eventString == "exit")
                {
                    for (int i = 0; i < m_listwirteborder.Count; i++)
                    {
                        m_listwirteborder[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Level 0 success animation: the counted cells fly to the slots one by one in the order they
    /// were counted, flick their sprites, then the lamp lights, the ground rises and the test
    /// passes.
    /// </summary>
    private IEnumerator MoveCell1()  //球球出现 进度条
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < m_listcellP.Count; i++)
        {
            m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            m_listcellP[i].transform.GetChild(2).GetChild(2).GetComponent<MeshRenderer>().enabled = true;
        }
        for (int i = 0; i < m_listcellP.Count; i++)
        {
            // Counting order decides the slot: the i-th counted cell goes to slot i, each tween
            // lasting 0.5s and starting 0.3s after the previous one.
            iTween.MoveTo(m_listcellP[i].gameObject, iTween.Hash("x", m_listcelllight[i].transform.position.x, "y", m_listcelllight[i].transform.position.y,
                          "time", 0.5F, "easetype", iTween.EaseType.easeInOutQuad));
            yield return new WaitForSeconds(0.3f);
        }
        // An extra wait scaled by the cell count; for 4 cells it is 0.5 + 3 × 0.25 = 1.25s.
        yield return new WaitForSeconds(0.5f + (m_listcellP.Count - 1) * 0.25f);

        // Each cell in turn switches to sprite 0 with its label hidden for 0.15s, then back for
        // 0.15s.
        for (int i = 0; i < m_listcellP.Count; i++)
        {
            m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listcellP[i].transform.GetChild(2).GetChild(2).GetComponent<MeshRenderer>().enabled = false;
            yield return new WaitForSeconds(0.15f);
            m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            m_listcellP[i].transform.GetChild(2).GetChild(2).GetComponent<MeshRenderer>().enabled = true;
            yield return new WaitForSeconds(0.15f);
        }
        yield return new WaitForSeconds(m_listcellP.Count * 0.15f + 0.1f);
        // Root child 1 is the light; turning on child 0 of its part 1 lights it, the same step
        // Cell takes on success.
        m_listempty[0].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        // The ground rises to y -5 over 0.5s, and the 0.55s wait lets it finish before the result
        // is reported.
        iTween.MoveTo(m_ground, iTween.Hash("y", -5f, "time", 0.5F, "easetype", iTween.EaseType.easeInOutQuad));
        yield return new WaitForSeconds(0.55f);
        PassTrouble();
    }
    /// <summary>
    /// Level 1: the chosen count is read back from the pressed cell's name suffix and passed to
    /// Cell with the ten-cell list, whose first n cells are the ones kept.
    /// </summary>
    private IEnumerator MoveCell2(GameObject gameobj)//点这里
    {
        yield return new WaitForSeconds(0.1f);

        int n = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3));

        // Cell runs as its own coroutine; this one ends right away.
        StartCoroutine(Cell(n, m_listcellY));
    }
    /// <summary>
    /// Level 2: the picked row is found from m_obj2's prefix rather than from the gameobj argument,
    /// and the row's whole size is the count passed to Cell.
    /// </summary>
    private IEnumerator MoveCell3(GameObject gameobj)
    {
        yield return new WaitForSeconds(0.1f);
        int n = 0;
        if (m_obj2.name.Substring(0, 3) == "YY3")
        {
            n = m_listcellY.Count;
            StartCoroutine(Cell(n, m_listcellY));
        }
        if (m_obj2.name.Substring(0, 3) == "PP3")
        {
            n = m_listcellP.Count;
            StartCoroutine(Cell(n, m_listcellP));
        }  
        if (m_obj2.name.Substring(0, 3) == "BB3")
        {
            n = m_listcellB.Count;
            StartCoroutine(Cell(n, m_listcellB));
        }    
    }
    /// <summary>
    /// Level 3: the number on the picked box becomes a count of new cells that grow out of the box
    /// into a row, after which the boxes leave and Cell checks the count.
    /// </summary>
    private IEnumerator MoveCell4(GameObject gameobj)
    {
        yield return new WaitForSeconds(0.1f);

        int n = 0;
        // Reads the label set by InitCellPosition, so the count is the option shown in that box.
        n = int.Parse(gameobj.transform.GetChild(0).GetComponent<TextMesh>().text);

        InitCell4(n);

        for (int i = 0; i < m_listcellY.Count; i++)
        {
            // Starting at scale 0 on the box makes the cells appear to grow out of it as they
            // move.
            m_listcellY[i].transform.position = gameobj.transform.position;
            m_listcellY[i].transform.localScale = new Vector2(0, 0);  //出现前的位置 小与m_cellw 位置有效；
        }

        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < m_listcellY.Count; i++)
        {
            // The row starts at x -5, y -4.3, one cell width apart; each cell starts 0.1s after
            // the previous one.
            iTween.MoveTo(m_listcellY[i].gameObject, iTween.Hash("x", -5 + m_cellW * i , "y", -4.3f,
                "time", 0.5F, "easetype", iTween.EaseType.easeInOutQuad));
            iTween.ScaleTo(m_listcellY[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5F,
                "easetype", iTween.EaseType.easeInOutQuad));
            yield return new WaitForSeconds(0.1f);
        }
        // A further wait that grows with n, for example 1.05s for 5 cells, so the last tween can
        // finish.
        yield return new WaitForSeconds(n * 0.1f + 0.55f);
        // Moves all three boxes offscreen, the picked one included.
        for (int i = 0; i < m_listwirteborder.Count; i++)
        {
            m_listwirteborder[i].transform.position = new Vector2(100, 100);
        }

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(Cell(n, m_listcellY));
    }
    /// <summary>
    /// Appends a new non-clickable cells of this test's variant to m_listcellY, which holds nothing
    /// in level 3 before this.
    /// </summary>
    private void InitCell4(int a)
    {
        for (int i = 0; i < a; i++)
        {
            GameObject cell = Instantiate(m_cell.transform.GetChild(m_currentTest % 3).gameObject);
            cell.GetComponent<BoxCollider2D>().enabled = false;
            m_listcellY.Add(cell);
        }
    }
    /// <summary>
    /// Moves the first cells of list into the slots and decides the test: a equal to the target
    /// passes, while a below the target (empty slots) or above it (cells left over) fails. list
    /// must hold at least a items, and m_listcelllight has exactly as many entries as the target.
    /// </summary>
    private IEnumerator Cell(int a, List<GameObject> list)
    {
        // Not more than the target: every chosen cell has a slot.
        if (a <= m_listcellcount[m_currentTest])
        {
            for (int i = 0; i < a; i++)
            {
                iTween.MoveTo(list[i].gameObject, iTween.Hash("x", m_listcelllight[i].transform.position.x, "y", m_listcelllight[i].transform.position.y,
                               "time", 0.8F, "easetype", iTween.EaseType.easeInOutQuad));
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.9f + a * 0.1f);
            // Exact match: each cell gets its number, 1 to a, on its label and flicks, then the
            // lamp lights, the ground rises and the test passes.
            if (a == m_listcellcount[m_currentTest])
            {
                for (int i = 0; i < a; i++)
                {
                    list[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    list[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    list[i].transform.GetChild(2).GetChild(2).GetComponent<TextMesh>().text = (i + 1) + "";
                    yield return new WaitForSeconds(0.15f);
                    list[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    list[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.15f);
                }
                yield return new WaitForSeconds(a * 0.15f + 0.1f);
                m_listempty[0].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                iTween.MoveTo(m_ground, iTween.Hash("y", -5f, "time", 0.5F, "easetype", iTween.EaseType.easeInOutQuad));
                yield return new WaitForSeconds(0.55f);
                PassTrouble();
            }
            else
            {
                // Too few: the empty slots from a to target - 1 are shown one by one, then the
                // ground rises and those slots drop to y -4.7; with target 5 and a=3, slots 3 and
                // 4 appear and fall.
                for (int i = a; i < m_listcellcount[m_currentTest]; i++)
                {
                    m_listcelllight[i].GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds((m_listcellcount[m_currentTest] - a) * 0.1f + 0.1f);
                iTween.MoveTo(m_ground, iTween.Hash("y", -5f, "time", 0.5F, "easetype", iTween.EaseType.easeInOutQuad));
                for (int i = a; i < m_listcellcount[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_listcelllight[i].gameObject, iTween.Hash("y", -4.7f, "time", 0.9F, "easetype", iTween.EaseType.easeInOutQuad));
                }
                yield return new WaitForSeconds(0.95f);
                // The beacon is narrowed to a vertical bar at slot a, the first unfilled slot.
                p_beaconMiddle.transform.position = new Vector2(m_listcelllight[a].transform.position.x, 0);
                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
                Failing();
            }
        }
        else
        {
            // Too many: only the first target cells fly into slots, then the surplus cells from
            // index target to a - 1 drop to y -4.7; with target 4 and a=6, cells 4 and 5 fall and
            // the beacon marks cell 4.
            for (int i = 0; i < m_listcellcount[m_currentTest]; i++)
            {
                iTween.MoveTo(list[i].gameObject, iTween.Hash("x", m_listcelllight[i].transform.position.x, "y", m_listcelllight[i].transform.position.y,
                               "time", 0.8F, "easetype", iTween.EaseType.easeInOutQuad));
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.1f * m_listcellcount[m_currentTest] + 0.9f);
            iTween.MoveTo(m_ground, iTween.Hash("y", -5f, "time", 0.5F, "easetype", iTween.EaseType.easeInOutQuad));
            yield return new WaitForSeconds(0.3f);
            for (int i = m_listcellcount[m_currentTest]; i < a; i++)
            {
                iTween.MoveTo(list[i].gameObject, iTween.Hash("y", -4.7f, "time", 0.5F, "easetype", iTween.EaseType.easeInOutQuad));
            }
            yield return new WaitForSeconds(0.55f);
            // The bar marks the first surplus cell, list[target], which exists because a is larger
            // than the target.
            p_beaconMiddle.transform.position = new Vector2(list[m_listcellcount[m_currentTest]].transform.position.x, 0);
            p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
            Failing();
        }//若果x 小于 答案index   
    }//关卡的推进

    /// <summary>
    /// Both outcomes keep m_duringAnimation set, so input stays locked until the next NewTest, and
    /// record the result for Finish.
    /// </summary>
    private void PassTrouble()
    {//通过测试 
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Leaves m_currentTest unchanged through Finish, so a rebuild by NewTest shows the same test
    /// again.
    /// </summary>
    private void Failing()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// Sets the default Chinese font and its material on the text prefab itself, so every later
    /// clone, such as the tick labels, uses them; it must run after LoadAssetBundle and before
    /// BuildSectionUI.
    /// </summary>
    private void InitAllfont()
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }


    /// <summary>
    /// Tears down everything from the current build and builds the scene again for m_currentTest;
    /// the per-test number lists are kept, so the build shows the next test after a pass or the
    /// same one otherwise.
    /// </summary>
    protected override void NewTest()
    {//玩一次测试的时候就会生成
        // Clones are destroyed along with the templates they came from, and every list is cleared,
        // so the new build indexes only its own objects.
        DesstroyList(m_listempty);
        DesstroyList(m_listcelllight);
        DesstroyList(m_listcellY);
        DesstroyList(m_listcellP);
        DesstroyList(m_listcellB);
        DesstroyList(m_listwirteborder);
        DesstroyList(m_listgan);
        DesstroyList(m_listtext);

        Destroy(m_bj);
        Destroy(m_ground);
        Destroy(m_light);
        Destroy(m_border);
        Destroy(m_cell);
        Destroy(m_gan);
        Destroy(m_writeborder);
        Destroy(m_text);

        // Resets per-build state; m_duringAnimation going false here is what unlocks input again.
        m_enter = false;
        m_cellW = 0;
        m_cellCount = 0;
        m_lastCellCount = 0;
        m_click = 0;
        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }
    /// <summary>
    /// Destroys every object in the list and then empties it, since Destroy does not remove the
    /// entries.
    /// </summary>
    private void DesstroyList(List<GameObject> list)//所有的list移除
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Forwards to the base implementation; Finish calls this one on a failed test.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {//前往小恶魔失败的情况下
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()//开始动画
    {
    }

    /// <summary>
    /// Reports the test's result to the base class: a pass advances m_currentTest and the progress
    /// bar, and a fail reports failure and leaves the index as it is.
    /// </summary>
    private void Finish()
    {//结束
        if (m_currentTestIsCorrect)
        {//测试对了
            m_currentTest++;//第几次测试怎么样怎么样

            // Progress is the share of tests passed: after the third pass of six, percent is 3/6 =
            // 0.5, and after the sixth it is 1.
            float percent = (float)m_currentTest / m_maxTest; //计算第几次成功了，然后转化为进度条的长度
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        { //若果错了就需要更新
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {//延迟
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
}
