/*
 * Runs a decimal exercise. The player shows a tenths or hundredths fraction by picking a cell
 * count on a row of 10 strips or a grid of 100 cells; an answer grid then slides over the pick and
 * the result is judged. Start loads the prefabs, draws six sets of random numerators once, and
 * builds the first question; NewTest tears everything down and rebuilds it for the current
 * m_currentTest. MouseActions, or iOSMouseActions on tablets, lights cells by the number in their
 * C-name and commits a pick, which starts Submit on levels 0 to 2 or SubmitAnswer on the
 * two-fraction levels. Those coroutines draw Vectrosity lines from grid pieces to the fraction,
 * then call Examine or Examine2, which end in PassTrouble or Failing and then Finish. The steps
 * pass state to each other through the shared lists and m_pickedCell, so they must run in this
 * order.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
/// <summary>
/// Builds on SectionManager for p_assetBundle, the beacons, the player, the status bar, the redo
/// and confirm buttons, and the success and failure hooks that Finish calls.
/// </summary>
public class DecimalGridManager : SectionManager {
    /// <summary>
    /// The template objects are instantiated from the prefabs once per question, parked off-screen
    /// and then cloned. m_obj is the object last hovered. m_pickedCell is the cell whose C-number
    /// is the pending or committed count.
    /// </summary>
    private GameObject m_cube1,m_cube2,m_cubeL1,m_cubeL2,m_L,m_bj,m_text,m_empty,m_grade,m_decimals,m_symbol,m_equal,m_obj,m_pickedCell;
    /// <summary>
    /// Parallel lists of start and end points for connecting lines. Entry i of each list forms one
    /// segment in drawBundleLines, so both lists must always hold the same number of entries.
    /// </summary>
    private List<Vector2> m_listvecStart = new List<Vector2>();
    private List<Vector2> m_listvecStop = new List<Vector2>();
    /// <summary>
    /// Fraction headers, each followed by the shared m_symbol template when InitTopicGrade gets
    /// true. On two-fraction levels it holds fraction, symbol, fraction, symbol, so indices 0 and 2
    /// are the two fractions.
    /// </summary>
    private List<GameObject> m_listTopic = new List<GameObject>();
    /// <summary>
    /// Decimal texts, each followed by the shared m_equal template when added with true: decimal
    /// and equal on levels 0 to 2, and decimal, equal, decimal on the two-fraction levels.
    /// </summary>
    private List<GameObject> m_listdecirmais = new List<GameObject>();
    /// <summary>
    /// Moving copies of the decimal text made by Submit and Submit2, kept here so NewTest can
    /// destroy them.
    /// </summary>
    private List<GameObject> m_listText = new List<GameObject>();
    /// <summary>
    /// The player's clickable 100-cell grid, named C1 to C100 by Initcube100.
    /// </summary>
    private List<GameObject> m_listCube = new List<GameObject>();
    /// <summary>
    /// m_listCube1 and m_listCube2 hold the answer grids for the first and second fraction;
    /// m_listCube3 holds the combined sum grid built by SubmitAnswer.
    /// </summary>
    private List<GameObject> m_listCube1 = new List<GameObject>();
    private List<GameObject> m_listCube2 = new List<GameObject>();
    private List<GameObject> m_listCube3 = new List<GameObject>();
    /// <summary>
    /// The player's clickable row of 10 strips, named C1 to C10 by Initcube10.
    /// </summary>
    private List<GameObject> m_listCubeL = new List<GameObject>();
    /// <summary>
    /// Empty holder objects that every grid is parented to; they are destroyed with the rest in
    /// NewTest.
    /// </summary>
    private List<GameObject> m_listempty = new List<GameObject>();
    /// <summary>
    /// Loose single cells that carry the second fraction's shaded pieces into the first answer grid
    /// during SubmitAnswer.
    /// </summary>
    private List<GameObject> m_listflowers = new List<GameObject>();
    /// <summary>
    /// Filled once with 10 and 100. The int a passed to InitTopicGrade and InitTopicDecimals
    /// indexes this list: 0 for tenths and 1 for hundredths.
    /// </summary>
    private List<int> m_listdenominator = new List<int>();
    /// <summary>
    /// One entry per test, indexed by m_currentTest. m_listmolecule holds tenths numerators from 1
    /// to 9, m_listmolecule100 holds hundredths numerators from 1 to 99, and m_listmixtrue100 holds
    /// the hundredths partner used on the two-fraction levels.
    /// </summary>
    private List<int> m_listmolecule = new List<int>();
    private List<int> m_listmolecule100 = new List<int>();
    private List<int> m_listmixtrue100 = new List<int>();
    /// <summary>
    /// Grid pitch and border width, measured from sprite bounds in BuildSectionUI and used to lay
    /// out every grid.
    /// </summary>
    private float m_cubewidth, m_cubehieght, m_llength;
    /// <summary>
    /// Each last-draw value keeps two consecutive tests from getting the same numerator of that
    /// kind.
    /// </summary>
    private int m_tenths,m_lastTenths,m_hundredths,m_lastHundredths,m_mixedHundredths,m_lastMixedHundredths;
    /// <summary>
    /// Index into the numerator lists; BuildSectionUI reads the entry at m_currentTest.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 6; // 一共六道题
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores every event. It is set when a pick is committed and cleared
    /// in NewTest.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// 0 means tenths only, 1 means hundredths only, 2 alternates between them by test, and
    /// anything above 2 asks for the sum of a tenths and a hundredths fraction.
    /// </summary>
    private int m_currentLevel;
    private GameObject m_textPrefabs,m_cube1Prefabs,m_cube2Prefabs,m_cubeL1Prefabs,m_cubeL2Prefabs,m_LPrefabs,m_bjPrefabs,m_emptyPrefabs,m_gradePrefabs,m_decimalsPrefabs,m_symbolPrefabs,m_equalPrefabs;
    /// <summary>
    /// line and linePoints are reused for every segment. ListLines keeps the drawn lines so they
    /// can be destroyed before the next batch is drawn.
    /// </summary>
    private VectorLine line;
    private List<VectorLine> ListLines = new List<VectorLine>();
    Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};
    /// <summary>
    /// Lets drawBundleLines configure the line canvas only once, until a caller sets it back to
    /// false.
    /// </summary>
    private bool draw = false;

    /// <summary>
    /// The order matters. Prefabs must be loaded and numerators drawn before BuildSectionUI reads
    /// them, and InitAllfont must set the text prefab's font before BuildSectionUI clones that
    /// prefab.
    /// </summary>
    private void Start() {
        BuildCommonUI();
        LoadAssetBundle();
		InitGameVariables();
        m_currentTest = 0;//第一題
        InitAllfont();
        BuildSectionUI();
    }
    private void Update() {
    }

    /// <summary>
    /// Only loads prefab assets from the base class's bundle; nothing appears in the scene until
    /// BuildSectionUI instantiates them.
    /// </summary>
    protected override void LoadAssetBundle() {
        //全局文字
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_text");

        m_cube1Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube1");

        m_cube2Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube2");

        m_cubeL1Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cubeL1");

        m_cubeL2Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cubeL2");

        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section1_bj");

        m_LPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_L");

        m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_empty");

        m_gradePrefabs=  p_assetBundle.LoadAsset<GameObject>("section2_grade");

        m_decimalsPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_decimals");

        m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_symbol");

        m_equalPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_equal");
    }
    /// <summary>
    /// Runs once from Start and adds m_maxTest entries to each of the three numerator lists.
    /// BuildSectionUI and NewTest only read those lists, so redoing a question brings back the same
    /// numbers.
    /// </summary>
    protected override void InitGameVariables() {//随机数
        m_currentLevel = GameController.Instance.currentLevel;
        m_listdenominator.Add(10);//分母10
        m_listdenominator.Add(100);//分母100
        for (int i = 0; i < m_maxTest; i++) {//分子整数和分子小数
            // Each retry loop ends only when the new draw differs from the previous one. Every
            // range has at least nine values, so a different value is always available.
            do {
                m_tenths = Random.Range(1,10);
                // m_lastTenths starts at 0, which Range never returns, so the first draw is always
                // accepted.
                if (m_lastTenths != m_tenths) {
                    m_lastTenths = m_tenths;
                    break;
                }
            } while (true);
            m_listmolecule.Add(m_tenths);
            do {
                m_hundredths = Random.Range(1,100);
                if (m_lastHundredths != m_hundredths) {
                    m_lastHundredths = m_hundredths;
                    break;
                }
            } while (true);
            m_listmolecule100.Add(m_hundredths);
            do {
                // Random.Range with int arguments excludes the upper bound. With m_tenths = 3 this
                // picks 1..69, so 3/10 + c/100 = 30 + c cells stays at or below 99 and fits the
                // 100-cell grid in the two-fraction levels.
                m_mixedHundredths = Random.Range(1,100 - m_tenths*10);
                if (m_lastMixedHundredths != m_mixedHundredths) {
                    m_lastMixedHundredths = m_mixedHundredths;
                    break;
                }
            } while (true);
            m_listmixtrue100.Add(m_mixedHundredths);
        }      
    }
    private void Extract(GameObject obj,List<GameObject> list) {
        for (int i = 0; i < obj.transform.childCount; i++) {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }
    private void SOS() {
    }
    private void CanClick() {
        m_duringAnimation = false;
    }

    /// <summary>
    /// Builds one question for m_currentLevel and m_currentTest. It is called from Start and again
    /// from NewTest after everything, templates included, has been destroyed, so it recreates the
    /// templates as well as the grids and headers.
    /// </summary>
    protected override void BuildSectionUI() {
        p_beaconLeft.transform.position = new Vector2(-12f, 0);
        p_player.transform.position = new Vector2(-9f, -4.14f);
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
        // The templates are parked off-screen at (100, 100) and serve only as sources for
        // Instantiate. The scene background just borrows m_bj's sprite.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_cube1 = Instantiate(m_cube1Prefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));//长的小方块
        m_cube2 = Instantiate(m_cube2Prefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));//宽的小方块
        m_cubeL1 = Instantiate(m_cubeL1Prefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));//竖着下来的10个大方块
        m_cubeL2 = Instantiate(m_cubeL2Prefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));//横着下来的10个大方块
        m_L = Instantiate(m_LPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        m_text = Instantiate(m_textPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));//全局文字
        m_empty = Instantiate(m_emptyPrefabs,new Vector2(0f,0f),Quaternion.Euler(0,0,0));
        m_grade = Instantiate(m_gradePrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));//分的头部
        m_decimals = Instantiate(m_decimalsPrefabs,new Vector2(100f,100f),Quaternion.Euler(0,0,0));//小数的头部
        m_symbol = Instantiate(m_symbolPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));//每个题目分开的符号
        m_equal = Instantiate(m_equalPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));//每个题目小数的头部
        // The cell pitch is the cell sprite's size minus the L sprite's width. For example, a cell
        // 0.6 wide with an L 0.05 wide gives a step of 0.55.
        m_llength = m_L.GetComponent<SpriteRenderer>().bounds.size.x;//长度
        m_cubewidth = m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.x - m_llength;//宽度
        m_cubehieght = m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.y - m_llength;//高度

        // Levels 0 and 1 always use tenths and hundredths respectively. Level 2 uses tenths on
        // even test numbers (0, 2, 4) and hundredths on odd ones.
        switch (m_currentLevel) {//如果是第一关，初始化第一关
            case 0://第一关
                InitTopicGrade(m_listmolecule[m_currentTest],0, false);
                InitTopicDecimals(m_listmolecule[m_currentTest],0, true);
                Initcube10();
                break;
            case 1://第二关
                InitTopicGrade(m_listmolecule100[m_currentTest],1, false);
                InitTopicDecimals(m_listmolecule100[m_currentTest],1, true);
                Initcube100();
                break;
            case 2://第三关
                if (m_currentTest % 2 == 0) {
                    InitTopicGrade(m_listmolecule[m_currentTest], 0, false);
                    InitTopicDecimals(m_listmolecule[m_currentTest],0, true);
                    Initcube10();
                } else {
                    InitTopicGrade(m_listmolecule100[m_currentTest],1, false);
                    InitTopicDecimals (m_listmolecule100[m_currentTest],1, true);
                    Initcube100();
                }  
                break;
            default:
                break;
        }
        // On the two-fraction levels, even tests put the tenths fraction first and odd tests put
        // the hundredths fraction first. The player always answers on the 100-cell grid.
        if (m_currentLevel > 2) {//第四关
            if (m_currentTest % 2 == 0) {
                InitTopicGrade(m_listmolecule[m_currentTest],0, true);//第一个题目
                InitTopicGrade(m_listmixtrue100[m_currentTest],1, true);//第二个题目
                InitTopicDecimals(m_listmolecule[m_currentTest],0, true);
                InitTopicDecimals(m_listmixtrue100[m_currentTest],1, false);
            } else {
                InitTopicGrade(m_listmixtrue100[m_currentTest],1, true);
                InitTopicGrade(m_listmolecule[m_currentTest],0, true);
                InitTopicDecimals(m_listmixtrue100[m_currentTest],1, true);
                InitTopicDecimals(m_listmolecule[m_currentTest],0, false);
            }
            Initcube100();
            // With decimal, equal, decimal this places them at x = -2.5, -1 and 0.5. The equal
            // sign is then sent off-screen, and the symbol at index 1 of m_listTopic takes a spot
            // between the two decimals.
            for (int i = 0; i < m_listdecirmais.Count;i++ ) {
                m_listdecirmais[i].transform.position = new Vector2(-2.5f+i*1.5f,4);
            }
            m_listTopic[1].transform.position = new Vector2(-1.29f, 4.1f);
            m_listdecirmais[1].transform.position = new Vector2(100f, 100f);
        }
    }
    /// <summary>
    /// Builds the player's 100-cell grid as 10 columns of 10, alternating the two cell prefabs.
    /// Columns with an even index start with m_cube1 and odd ones with m_cube2, which gives a
    /// checkerboard.
    /// </summary>
    private void Initcube100() {//初始化100个方块
        // Each pass adds two cells, so i / 5 is the column index from 0 to 9, and every five
        // passes fill one column.
        for (int i = 0; i < 50;i++) {
            switch (i / 5) {
                case 0:
                {
                    GameObject obj1 = Instantiate(m_cube1);//长的小方块
                    m_listCube.Add(obj1);
                    GameObject obj2 = Instantiate(m_cube2);//宽的小方块
                    m_listCube.Add(obj2);
                    break;
                }
                case 2:
                {
                    GameObject obj1 = Instantiate(m_cube1);//长的小方块
                    m_listCube.Add(obj1);
                    GameObject obj2 = Instantiate(m_cube2);//宽的小方块
                    m_listCube.Add(obj2);
                    break;
                }
                case 4:
                {
                    GameObject obj1 = Instantiate(m_cube1);//长的小方块
                    m_listCube.Add(obj1);
                    GameObject obj2 = Instantiate(m_cube2);//宽的小方块
                    m_listCube.Add(obj2);
                    break;
                }
                case 6:
                {
                    GameObject obj1 = Instantiate(m_cube1);//长的小方块
                    m_listCube.Add(obj1);
                    GameObject obj2 = Instantiate(m_cube2);//宽的小方块
                    m_listCube.Add(obj2);
                    break;
                }
                case 8:
                {
                    GameObject obj1 = Instantiate(m_cube1);//长的小方块
                    m_listCube.Add(obj1);
                    GameObject obj2 = Instantiate(m_cube2);//宽的小方块
                    m_listCube.Add(obj2);
                    break;
                }
                case 10:
                {
                    GameObject obj1 = Instantiate(m_cube1);//长的小方块
                    m_listCube.Add(obj1);
                    GameObject obj2 = Instantiate(m_cube2);//宽的小方块
                    m_listCube.Add(obj2);
                    break;
                }
                default:
                {        //竖着的长方形小方块
                    GameObject obj1 = Instantiate(m_cube2);//宽的小方块
                    m_listCube.Add(obj1);
                    GameObject obj2 = Instantiate(m_cube1);//长的小方块
                    m_listCube.Add(obj2);
                }
                    break;
            }
        }
        GameObject emptyobj = Instantiate(m_empty);
        m_listempty.Add(emptyobj);//回归原点的物体
        // A cell's name is C followed by its 1-based index, and the input code parses that number
        // as the count picked. Index 0 is the bottom of the left column, so index 36 is row 6 of
        // column 3 and is named C37, meaning 37 cells.
        for (int i = 0; i < m_listCube.Count; i++) {
            m_listCube[i].transform.parent = emptyobj.transform;
            m_listCube[i].name = "C" + (i + 1) + "";
            // x = -6 + width * column and y = -3 + height * row. For example, i = 36 sits at -6 +
            // 3w, -3 + 6h.
            m_listCube[i].transform.position = new Vector2(-6f + m_cubewidth * (i / 10), -3f + m_cubehieght * (i % 10));
            m_listCube[i].GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Builds the player's row of 10 strips, alternating the two strip prefabs, named C1 to C10 and
    /// placed left to right from x = -6 at y = -1.12.
    /// </summary>
    private void Initcube10() {//初始化10个方块
        for (int i = 0; i < 5; i++) {
            GameObject obj = Instantiate(m_cubeL1);//长的10个大方块
            m_listCubeL.Add(obj);
            GameObject obj1 = Instantiate(m_cubeL2);//宽的10个大方块
            m_listCubeL.Add(obj1);
        }
        GameObject emptyobj = Instantiate(m_empty);
        m_listempty.Add(emptyobj);//回归原点的物体
        for (int i = 0; i < m_listCubeL.Count; i++) {
            m_listCubeL[i].transform.parent = emptyobj.transform;
            m_listCubeL[i].name = "C" + (i + 1) + "";
            m_listCubeL[i].transform.position = new Vector2(-6f + m_cubewidth * i, -1.12f);
            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = true;
            // Turns on sub-sprite 0 of every piece after child 0 and deactivates child 0 itself;
            // Init10border does the reverse for answer strips.
            for (int j = 1; j < m_listCubeL[i].transform.childCount;j++ )
            {
                m_listCubeL[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            m_listCubeL[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Creates a fraction header with numerator b and denominator m_listdenominator[a]. It stays
    /// hidden at scale 0 until Submit or Submit2 enlarges it.
    /// </summary>
    private void InitTopicGrade(int b,int a, bool bl) {
        GameObject m_obj = Instantiate(m_grade);//分的头部
        m_listTopic.Add(m_obj);
        // The shared template itself, not a copy, goes into the list, so clearing m_listTopic in
        // NewTest also destroys m_symbol.
        if (bl == true) {
            m_listTopic.Add(m_symbol);//增加分数符号(/)
        }
        m_obj.transform.GetChild(0).GetComponent<TextMesh>().text = b+"";//分子
        m_obj.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator[a]+"";//分母
        m_obj.transform.position = new Vector2(-1f,4f);
        m_obj.transform.localScale = new Vector2(0f,0f);
    }
    /// <summary>
    /// Shows b divided by the chosen denominator as the decimal the player must model. For example,
    /// b = 3 with a = 0 gives 0.3.
    /// </summary>
    private void InitTopicDecimals(int b,int a,bool bl) {
        GameObject m_obj = Instantiate(m_decimals);//小数的头部
        m_listdecirmais.Add(m_obj);
        if (bl == true) {
            m_listdecirmais.Add(m_equal);//增加等于符号(=)
        }
        m_obj.transform.GetComponent<TextMesh>().text = (float)b/(float)m_listdenominator[a] + "";//增加小数文字部分
        m_obj.transform.position = new Vector2(-1f,4f);
    }
    /// <summary>
    /// Rebuilds the question without advancing m_currentTest, so the same numerators come back.
    /// </summary>
    private void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Tablet input. A hover event on a cell selects it and enables the confirm button; only a
    /// press of the confirm button commits the pick.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString) {
        if (sender != p_iOSConfirmButton) {
            m_obj = sender;
        }
        // On tablets, "enter" works as choosing a cell rather than as a hover preview. Nothing is
        // committed until the confirm button sends "down", which then uses m_pickedCell, the last cell
        // chosen.
        if (sender != p_iOSConfirmButton && sender.name.Substring(0, 1) == "C") {
            if (eventString == "enter") {
                ChangeiOSConfirmButton(true);
                m_obj = sender;
                // Lit pieces from an earlier selection that are still selectable are cleared
                // first, so moving from C8 to C5 leaves exactly five lit.
                if (m_currentLevel == 0) {
                    for (int i = 0; i < m_listCubeL.Count; i++) {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                } else if (m_currentLevel == 1) {
                    for (int i = 0; i < m_listCube.Count; i++) {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                } else if (m_currentLevel == 2) {
                    if (m_currentTest % 2 == 0) {
                        for (int i = 0; i < m_listCubeL.Count; i++) {
                            if (m_listCubeL[i].GetComponent<BoxCollider2D>().enabled == true) {
                                for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                                    m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    } else {
                        for (int i = 0; i < m_listCube.Count; i++) {
                            if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) {
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                } else if (m_currentLevel > 2) {
                    for (int i = 0; i < m_listCube.Count; i++) {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                } 
                // Then the first N pieces are lit, where N is the number after C in the hovered
                // cell's name.
                if (m_currentLevel == 0) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                } else if (m_currentLevel == 1) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                } else if (m_currentLevel == 2) {
                    if (m_currentTest % 2 == 0) {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                            for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                        }
                    } else {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                } else if (m_currentLevel > 2) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                m_pickedCell = m_obj;
            }
        }
        // m_pickedCell must already be set by an earlier "enter" on a cell before the confirm button is
        // pressed here.
        if (sender == p_iOSConfirmButton && m_pickedCell.name.Substring(0, 1) == "C" && eventString == "down") {
            // Commit: lights the first N pieces and disables their colliders so they cannot be
            // picked again. m_duringAnimation blocks MouseActions until NewTest runs.
            ChangeiOSConfirmButton(false);
            m_duringAnimation = true;
            if (m_currentLevel == 0) {
                for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                    for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                        m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                    m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                }
            } else if (m_currentLevel == 1) {
                for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                    m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                }
            } else if (m_currentLevel == 2) {
                if (m_currentTest % 2 == 0) {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                } else {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
            } else if (m_currentLevel > 2) {
                for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                    m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            if (m_currentLevel < 3) {
                StartCoroutine(Submit());
            }
            if (m_currentLevel > 2) {
                StartCoroutine(SubmitAnswer());
            }
        }
    }
    /// <summary>
    /// Desktop handler for enter, down and exit events. Tablet input is forwarded to
    /// iOSMouseActions after the shared checks.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        // Every event, including redo, is dropped while a submission is animating.
        if (m_duringAnimation) return;
        base.MouseActions(sender,eventString);
        if (p_blocked) return;
        if ((sender == p_redo) && eventString == "down") {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);//让确定按钮不可用
        }
        // Children of the status bar are handled by the base call above and never reach the grid
        // logic.
        if (sender.transform.parent == p_statusBar.transform) return;
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
            return;
        }
        // Any sender whose name begins with C is treated as a cell, and the rest of its name must
        // parse as an int count.
        if (sender.name.Substring(0, 1) == "C") {//点击C物体
            // Hover preview: lights the first N pieces, which the exit branch unlights again.
            // Hover also records m_pickedCell, but a down event replaces it with the clicked cell.
            if (eventString == "enter") {//mouselook
                m_obj = sender;
                if (m_currentLevel == 0) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                } else if (m_currentLevel == 1) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                } else if (m_currentLevel == 2) {
                    if (m_currentTest % 2 == 0) {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                            for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                        }
                    } else {
                        for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                } else if (m_currentLevel > 2) {
                    for (int i = 0; i < int.Parse(m_obj.name.Substring(1, m_obj.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                m_pickedCell = m_obj;
            }
            // A click commits N directly. The colliders of the first N pieces are turned off, and
            // the exit branch on levels 1 and up skips pieces with a disabled collider, so
            // committed pieces stay lit.
            if (eventString == "down") {//点击mousedown
                m_pickedCell = sender;
                m_duringAnimation = true;
                if (m_currentLevel == 0) {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                } else if (m_currentLevel == 1) {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                } else if (m_currentLevel == 2) {
                    if (m_currentTest % 2 == 0) {
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                            for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                                m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    } else {
                        for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                } else if (m_currentLevel > 2) {
                    for (int i = 0; i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                        m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                if (m_currentLevel < 3) {
                    StartCoroutine(Submit());
                }
                if (m_currentLevel > 2) {
                    StartCoroutine(SubmitAnswer());
                }
            }
            // Unlights the pieces that are still selectable; on level 0 the branch clears every
            // strip without checking colliders.
            if (eventString == "exit") {//mouseleave
                if (m_currentLevel == 0) {
                    for (int i = 0; i < m_listCubeL.Count; i++) {
                        for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                            m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                } else if (m_currentLevel == 1) {
                    for (int i = 0; i < m_listCube.Count; i++) {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                } else if (m_currentLevel == 2) {
                    if (m_currentTest % 2 == 0) {
                        for (int i = 0; i < m_listCubeL.Count; i++) {
                            if (m_listCubeL[i].GetComponent<BoxCollider2D>().enabled == true) {
                                for (int j = 1; j < m_listCubeL[i].transform.childCount; j++) {
                                    m_listCubeL[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    } else {
                        for (int i = 0; i < m_listCube.Count; i++) {
                            if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) {
                                m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                } else if (m_currentLevel > 2) {
                    for (int i = 0; i < m_listCube.Count; i++) {
                        if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) {
                            m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts the default Chinese font on the text prefab itself, so the m_text template made later
    /// in BuildSectionUI, and every copy of it, inherit the font. The material is swapped as well
    /// because a TextMesh draws its glyphs from its font's material.
    /// </summary>
    private void InitAllfont() {
        //全局文字
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Check sequence for levels 0 to 2. The decimal text slides right, the fraction appears beside
    /// it, and an answer grid m_listCube1 is built at x = 2. Lines first link all its pieces to the
    /// denominator, then its shaded pieces to the numerator, and finally the grid slides onto the
    /// player's grid so Examine can judge the pick.
    /// </summary>
    private IEnumerator Submit() {
        // A copy of the decimal text moves to (1.5, 4) while the original turns grey.
        GameObject obj = Instantiate(m_text,m_listdecirmais[0].transform.position,Quaternion.identity);//上方第二个文字
        m_listText.Add(obj);
        obj.GetComponent<TextMesh>().text = m_listdecirmais[0].GetComponent<TextMesh>().text;
        m_listdecirmais[0].GetComponent<TextMesh>().color = new Color32(153,153,153,255);
        iTween.MoveTo(obj,iTween.Hash("x",1.5f,"y",4,"time",0.8f,"easetype",iTween.EaseType.linear));
        // Waiting 0.9 s lets the 0.8 s tween finish before positions are read from obj.
        yield return new WaitForSeconds(0.9f);
        //列表控制
        m_listdecirmais[1].transform.position = new Vector2(obj.transform.position.x + 1.5f,obj.transform.position.y + 0.1f);
        m_listTopic[0].transform.position = new Vector2(obj.transform.position.x + 2.5f, obj.transform.position.y-0.5f);
        m_listTopic[0].transform.localScale = new Vector2(1f, 1f);
        //连线条
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
            Init10border(2f,m_listCube1);
            for (int i = 0; i < m_listCube1.Count; i++) {
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[0].transform.GetChild(2).transform.position.x, m_listTopic[0].transform.GetChild(2).transform.position.y - 1f));
            }
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1)) {
            Init100border(2f,m_listCube1);
            for (int i = 0; i < m_listCube1.Count; i++) {
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[0].transform.GetChild(2).transform.position.x, m_listTopic[0].transform.GetChild(2).transform.position.y - 1f));
            }
        }
        // draw is reset so drawBundleLines configures the line canvas again.
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        // After half a second the denominator greys out, and the lines and their point lists are
        // cleared before the numerator pass begins.
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count;i++ )
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        yield return new WaitForSeconds(0.9f);
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {//第一关或第三关分子为整数
            // Shades the first T pieces of the answer grid, where T is the numerator text (for
            // example 4 strips for 4/10), and links each of them to the numerator.
            for (int i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);++i) {
                for (int j = 1; j < m_listCube1[i].transform.childCount; j++) {//对每个组成整体的长方体
                    m_listCube1[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[0].transform.GetChild(0).transform.position.x, m_listTopic[0].transform.GetChild(0).transform.position.y - 1f));
            }
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1)) {//第二关或第三关分子为小数
            for (int i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); ++i) {
                m_listCube1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listvecStart.Add(m_listCube1[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[0].transform.GetChild(0).transform.position.x, m_listTopic[0].transform.GetChild(0).transform.position.y - 1f));
            }
        }
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++) {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        // Headers and the moving text are hidden by scale or an off-screen position rather than
        // destroyed; NewTest destroys them later.
        m_listTopic[0].transform.localScale = new Vector2(0f ,0f);
        m_listdecirmais[1].transform.position = new Vector2(100f, 100f);
        obj.transform.localScale = new Vector2(0f, 0f);
        // Only x is tweened. The answer grid was built 8 units to the right of the player's grid
        // (x = 2 against -6) with the same row heights, so piece i lands on piece i.
        for (int i = 0; i < m_listCube1.Count; i++) {
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
                iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("x", m_listCubeL[i].transform.position.x, "time", 1.5f, "easetype", iTween.EaseType.linear));
            } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1)) {
                iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("x", m_listCube[i].transform.position.x, "time", 1.5f, "easetype", iTween.EaseType.linear));
            }
        }
        // The 1.6 s wait covers the 1.5 s slide before the pick is judged.
        yield return new WaitForSeconds(1.6f);
        Examine();//验证
    }

    /// <summary>
    /// Compares the picked count N from m_pickedCell's name with the shown numerator T. A match
    /// passes. Otherwise the mismatched pieces drop away, and Failing runs 0.6 s later, after the
    /// 0.5 s drop has finished.
    /// </summary>
    private void Examine() {//验证是否正确
        //如果点击的方块数量等于文字，直接通过
        if ((m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1) == m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)) {
            PassTrouble();
        }
        //如果高了,把多余的方块消除
        if (int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)) > int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)) {
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {//对于10个格子的情况
                for (int i = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                    iTween.MoveTo(m_listCubeL[i].gameObject, iTween.Hash("y", m_listCubeL[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                // p_beaconMiddle, the thin bar scaled in BuildSectionUI, is placed 0.3 to the left
                // of the first extra piece.
                p_beaconMiddle.transform.position = new Vector2(m_listCubeL[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)].transform.position.x - 0.3f, 0f);
                Invoke("Failing", 0.6f);
            } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1)) {//对于100个格子的情况
                for (int i = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)); i++) {
                    // For a gap of more than 5 cells, the extras drop by 2.6. For 5 or fewer, each
                    // goes to y = -5.5 + h * (N - i), so N = 43 and T = 40 sends cells 40, 41 and
                    // 42 to 3h, 2h and h above -5.5.
                    if (int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)) - int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) > 5) {//下方可以放下
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", m_listCube[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube[i].gameObject, iTween.Hash("y", -5.5f + m_cubehieght * (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) - i), "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)].transform.position.x - 0.3f, 0f);
                Invoke("Failing", 0.6f);
            }
        }
        //如果低了，把用过的方块放下次的时候不可用
        if (int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)) < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)) {
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {//第一关或第三关10个方块
                for (int i = int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i++) {
                    iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("y", m_listCube1[i].transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube1[int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1))].transform.position.x - 0.3f, 0f);
                Invoke("Failing", 0.6f);
            } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1)) {//第二关或第三关100个方块
                for (int i = int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text); i++) {
                    // Here the offsets count down from T. For example, T = 43 and N = 40 puts
                    // answer cells 40 to 42 at 3h, 2h and h above -5.5.
                    if(int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) - int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) > 5){//上方不可逼迫到指定物体
                        iTween.MoveTo(m_listCube1[i].gameObject,iTween.Hash("y", m_listCube1[i].transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }else {
                        iTween.MoveTo(m_listCube1[i].gameObject, iTween.Hash("y", -5.5f + m_cubehieght * (int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) - i), "time", 0.5f, "easetype", iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube1[int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1))].transform.position.x - 0.3f, 0f);
                Invoke("Failing", 0.6f);
            }
        }
    }

    /// <summary>
    /// Check sequence for the two-fraction levels. Each fraction gets its own answer grid through
    /// Submit2. The second fraction's shaded pieces are then carried as loose cells into the first
    /// grid, and the sum is rebuilt as one 100-cell grid, m_listCube3, which slides onto the
    /// player's grid before Examine2.
    /// </summary>
    private IEnumerator SubmitAnswer() {
        // Submit2 takes 0.9 + 0.5 + 0.9 + 0.5 = 2.8 s, so the 3 s waits keep the two runs from
        // overlapping. The two grids sit at x = -1.35 and x = 3.4.
        StartCoroutine(Submit2(0, -1.35f,new Vector2(-0.76f,2.77f),m_listCube1));
        yield return new WaitForSeconds(3f);
        StartCoroutine(Submit2(2, 3.4f,new Vector2(4.25f, 2.77f),m_listCube2));
        yield return new WaitForSeconds(3f);
        // One loose cell per hundredth of the second fraction: a tenths numerator of 3 gives 30
        // cells, and a hundredths numerator of 25 gives 25.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10") {
            for (int i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text)*10;++i ) {
                GameObject obj2 = Instantiate(m_cube1);//小方块
                // Only sub-sprite 1 stays visible, matching the shaded look of a grid piece.
                obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                obj2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                obj2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listflowers.Add(obj2);
            }
        } else if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "100") {
            for (int i = 0; i < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text);++i) {
                GameObject obj2 = Instantiate(m_cube1);//小方块
                obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                obj2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                obj2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_listflowers.Add(obj2);
            }
        }
        // Each loose cell is laid over a shaded piece of the second grid, and that piece's own
        // shading is hidden, so the cell appears to lift off it. With tenths, cell i sits on piece
        // i % 10 of strip i / 10.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10") {
            for (int i = 0; i < m_listflowers.Count; i++) {
                m_listflowers[i].transform.position = m_listCube2[i/10].transform.GetChild(1 + i % 10).GetChild(1).transform.position;
                m_listCube2[i/10].transform.GetChild(1 + i % 10).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        } else if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "100") {
            for (int i = 0; i < m_listflowers.Count;i++ ) {
                m_listflowers[i].transform.position = m_listCube2[i].transform.GetChild(1).transform.position;
                m_listCube2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        // The cells fly to the pieces just after the first fraction's shaded ones. For example,
        // with 3/10 first and 25/100 second, cells 0 to 9 fill strip 3, cells 10 to 19 fill strip
        // 4, and cells 20 to 24 fill the first five pieces of strip 5.
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10") {
            for (int i = 0; i < m_listflowers.Count; i++) {
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash("x", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i/10].transform.GetChild(1 + i % 10).GetChild(1).transform.position.x,
                                                                                                    "y", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i/10].transform.GetChild(1 + i % 10).GetChild(1).transform.position.y,
                                                                                                    "time", 0.8f,
                                                                                                    "easetype", iTween.EaseType.linear));
            }
        } else if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100"){
            for (int i = 0; i < m_listflowers.Count; i++) {
                iTween.MoveTo(m_listflowers[i].gameObject, iTween.Hash("x", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i].transform.GetChild(1).transform.position.x,
                                                                                                    "y", m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + i].transform.GetChild(1).transform.position.y,
                                                                                                    "time", 0.8f,
                                                                                                    "easetype", iTween.EaseType.linear));
            }
        }
        // Both answer grids are hidden and the loose cells are parked at the origin; all three
        // lists are destroyed a few steps below.
        yield return new WaitForSeconds(0.9f);
        for (int i = 0; i < m_listCube2.Count; i++) {
            m_listCube2[i].transform.localScale = new Vector2(0f,0f);
        }
        for (int i = 0; i < m_listCube1.Count; i++) {
            m_listCube1[i].transform.localScale = new Vector2(0f,0f);
        }
        for (int i = 0; i < m_listflowers.Count;i++ ) {
            m_listflowers[i].transform.position = new Vector2(0f,0f);
        }
        // Shows the sum as hundredths on a fresh grid at x = -1.35. With 3/10 and 25 loose cells,
        // 10 * 3 + 25 = 55 cells are shaded, and InitGameVariables keeps this total at 99 or less.
        Init100border(-1.35f,m_listCube3);
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10") {
            for (int i = 0; i < 10 * int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + m_listflowers.Count;i++ ) {
                m_listCube3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
        } else if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100") {
            for (int i = 0; i < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + m_listflowers.Count;i++ ) {
                m_listCube3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        DesstroyList(m_listCube2);
        DesstroyList(m_listCube1);
        DesstroyList(m_listflowers);
        yield return new WaitForSeconds(0.3f);
        // As in Submit, only x moves, because m_listCube3 uses the same rows as the player's grid.
        for (int i = 0; i < m_listCube3.Count; i++) {
            iTween.MoveTo(m_listCube3[i].gameObject,iTween.Hash("x",m_listCube[i].transform.position.x,"time",0.8f,"easetype",iTween.EaseType.linear));
        }
        yield return new WaitForSeconds(0.9f);
        Examine2();
    }

    /// <summary>
    /// Judges the two-fraction answer against the sum in hundredths, counting the tenths fraction's
    /// numerator ten times.
    /// </summary>
    private void Examine2() {
        // chosenCount is the child's count, firstNumerator the first numerator and secondNumerator
        // the second numerator.
        int chosenCount = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
        int firstNumerator = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
        int secondNumerator = int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text);
        // Exactly one of the two blocks applies, because these levels always pair one tenths
        // fraction with one hundredths fraction. For example, 3/10 first and 25 second gives a
        // target of 55.
        if (m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10") {
            //正确
            if (chosenCount == firstNumerator * 10 + secondNumerator) {
                PassTrouble();
            }
            //偏高
            if (chosenCount > firstNumerator * 10 + secondNumerator) {
                for (int i = firstNumerator * 10 + secondNumerator; i < chosenCount; i++) {
                    if (chosenCount - (firstNumerator * 10 + secondNumerator) > 5) {
                        iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("y",m_listCube[i].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("y",-5.5f + (chosenCount - i) * m_cubehieght,"time",0.5f,"easetype",iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube[firstNumerator * 10 + secondNumerator].transform.position.x - 0.3f, 0f);
                Invoke("Failing", 0.6f);
            }
            //偏低
            if (chosenCount < firstNumerator * 10 + secondNumerator) {
                for (int i = chosenCount; i < firstNumerator * 10 + secondNumerator; i++) {
                    if (firstNumerator * 10 + secondNumerator - chosenCount > 5) {
                        iTween.MoveTo(m_listCube3[i].gameObject,iTween.Hash("y",m_listCube3[i].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube3[i].gameObject,iTween.Hash("y",-5.5f + (firstNumerator * 10 + secondNumerator - i) * m_cubehieght,"time",0.5f,"easetype",iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube3[chosenCount].transform.position.x - 0.3f, 0f);
                Invoke("Failing", 0.6f);
            } 
        }
       
        // Same checks with the tenths fraction in second place. For example, 12/100 followed by
        // 4/10 gives 4 * 10 + 12 = 52.
        if (m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10") {
            //正确
            if (chosenCount == secondNumerator * 10 + firstNumerator){
                PassTrouble();
            }
            //偏高
            if (chosenCount > secondNumerator * 10 + firstNumerator) {
                for (int i = secondNumerator * 10 + firstNumerator; i < chosenCount; i++) {
                    if (chosenCount - (secondNumerator * 10 + firstNumerator) > 5) {
                        iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("y",m_listCube[i].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("y",-5.5f + (chosenCount - i) * m_cubehieght,"time",0.5f,"easetype",iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube[secondNumerator * 10 + firstNumerator].transform.position.x - 0.3f, 0f);
                Invoke("Failing", 0.6f);
            }
            //偏低
            if (chosenCount < secondNumerator * 10 + firstNumerator) {
                for (int i = chosenCount; i < secondNumerator * 10 + firstNumerator;i++ ) {
                    if (secondNumerator * 10 + firstNumerator - chosenCount > 5) {
                        iTween.MoveTo(m_listCube3[i].gameObject, iTween.Hash("y", m_listCube3[i].gameObject.transform.position.y - 2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    } else {
                        iTween.MoveTo(m_listCube3[i].gameObject,iTween.Hash("y", -5.5f + (secondNumerator * 10 + firstNumerator -i) * m_cubehieght,"time",0.5f,"easetype",iTween.EaseType.linear));
                    }
                }
                p_beaconMiddle.transform.position = new Vector2(m_listCube3[chosenCount].transform.position.x - 0.3f, 0f);
                Invoke("Failing", 0.6f);
            }
        }
    }

    /// <summary>
    /// One fraction's share of SubmitAnswer. a indexes both m_listdecirmais and m_listTopic (0 or
    /// 2), pos is the answer grid's x, vec is where the decimal copy moves, and list is the grid to
    /// fill. It runs the same denominator-then-numerator line sequence as Submit, but picks strips
    /// or cells from the denominator text.
    /// </summary>
    private IEnumerator Submit2(int a, float pos, Vector2 vec, List<GameObject> list) {
        GameObject obj = Instantiate(m_text, m_listdecirmais[a].transform.position, Quaternion.identity);//上方第二个文字
        m_listText.Add(obj);
        obj.GetComponent<TextMesh>().text = m_listdecirmais[a].GetComponent<TextMesh>().text;
        m_listdecirmais[a].GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        iTween.MoveTo(obj, iTween.Hash("x", vec.x, "y", vec.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.9f);
        // m_listdecirmais[1] is the equal sign that BuildSectionUI parked off-screen; it is placed
        // beside each moved copy in turn.
        m_listdecirmais[1].transform.position = new Vector2(obj.transform.position.x + 1.5f, obj.transform.position.y + 0.1f);
        m_listTopic[a].transform.position = new Vector2(obj.transform.position.x + 2.5f, obj.transform.position.y - 0.5f);
        m_listTopic[a].transform.localScale = new Vector2(1f,1f);
        if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10") {
            Init10border(pos, list);
            for (int i = 0; i < list.Count; i++) {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(2).transform.position.x, m_listTopic[a].transform.GetChild(2).transform.position.y - 1f));
            }
        } else if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100") {
            Init100border(pos, list);
            for (int i = 0; i < list.Count; i++) {
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(2).transform.position.x, m_listTopic[a].transform.GetChild(2).transform.position.y - 1f));
            }
        }
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++) {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        yield return new WaitForSeconds(0.9f);
        if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10") {
            for (int i = 0; i < int.Parse(m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().text); ++i) {
                for (int j = 1; j < list[i].transform.childCount; j++) {
                    list[i].transform.GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
                m_listvecStart.Add(list[i].transform.position);
                // Numerator lines end 1 unit below the moved copy's height instead of below the
                // numerator itself.
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(0).transform.position.x, obj.transform.position.y - 1f));
            }
        } else if (m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100") {
            for (int i = 0; i < int.Parse(m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().text); ++i) {
                list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listvecStart.Add(list[i].transform.position);
                m_listvecStop.Add(new Vector2(m_listTopic[a].transform.GetChild(0).transform.position.x, obj.transform.position.y - 1f));
            }
        }
        draw = false;
        drawBundleLines();
        yield return new WaitForSeconds(0.5f);
        m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(153, 153, 153, 255);
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        for (int i = 0; i < ListLines.Count; i++) {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        // Everything shown here is hidden again, so only the answer grids stay visible for
        // SubmitAnswer's merge step.
        obj.transform.localScale = new Vector2(0f, 0f);
        m_listTopic[a].transform.localScale = new Vector2(0f, 0f);
        m_listdecirmais[1].transform.position = new Vector2(100f,100f);
    }

    /// <summary>
    /// Builds an unlabelled 100-cell grid into list with the same column and checkerboard layout as
    /// Initcube100, starting at x = a. Only sub-sprite 2 is shown, so every cell starts unshaded.
    /// Names and colliders are left as cloned.
    /// </summary>
    private void Init100border(float a, List<GameObject> list) {//10个长方体组成整体
        for (int i = 0; i < 50; i++) {//竖着的长方形小方块
            switch (i / 5) {
                case 0:
                {
                    GameObject obj1 = Instantiate(m_cube1);
                    list.Add(obj1);//长方体
                    GameObject obj2 = Instantiate(m_cube2);
                    list.Add(obj2);//正方体
                    break;
                }
                case 2:
                {
                    GameObject obj1 = Instantiate(m_cube1);
                    list.Add(obj1);//长方体
                    GameObject obj2 = Instantiate(m_cube2);
                    list.Add(obj2);//正方体
                    break;
                }
                case 4:
                {
                    GameObject obj1 = Instantiate(m_cube1);
                    list.Add(obj1);//长方体
                    GameObject obj2 = Instantiate(m_cube2);
                    list.Add(obj2);//正方体
                    break;
                }
                case 6:
                {
                    GameObject obj1 = Instantiate(m_cube1);
                    list.Add(obj1);//长方体
                    GameObject obj2 = Instantiate(m_cube2);
                    list.Add(obj2);//正方体
                    break;
                }
                case 8:
                {
                    GameObject obj1 = Instantiate(m_cube1);
                    list.Add(obj1);//长方体
                    GameObject obj2 = Instantiate(m_cube2);
                    list.Add(obj2);//正方体
                    break;
                }
                case 10:
                {
                    GameObject obj1 = Instantiate(m_cube1);
                    list.Add(obj1);//长方体
                    GameObject obj2 = Instantiate(m_cube2);
                    list.Add(obj2);//正方体
                    break;
                }
                default:
                {
                    GameObject obj1 = Instantiate(m_cube2);
                    list.Add(obj1);//正方体
                    GameObject obj2 = Instantiate(m_cube1);
                    list.Add(obj2);//长方体
                    break;
                }
            }
        }
        GameObject emptyobj = Instantiate(m_empty);
        m_listempty.Add(emptyobj);//回归原点的物体
        for (int i = 0; i < list.Count; i++) {
            list[i].transform.parent = emptyobj.transform;
            list[i].transform.position = new Vector2(a + m_cubewidth * (i / 10), -3f + m_cubehieght * (i % 10));
            list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    /// <summary>
    /// Builds 10 answer strips into list from x = a, at the same height as the player's strips. It
    /// hides each piece's sub-sprite 0 and activates child 0, the reverse of Initcube10.
    /// </summary>
    private void Init10border(float a, List<GameObject> list) {
        for (int i = 0; i < 5; i++) {
            GameObject obj = Instantiate(m_cubeL1);//长的10个大方块
            list.Add(obj);
            GameObject obj1 = Instantiate(m_cubeL2);//宽的10个大方块
            list.Add(obj1);
        }
        GameObject emptyobj = Instantiate(m_empty);
        m_listempty.Add(emptyobj);//回归原点的物体
        for (int i = 0; i < list.Count; i++) {
            list[i].transform.parent = emptyobj.transform;
            list[i].transform.position = new Vector2(a + m_cubewidth * i, -1.12f);
            for (int j = 1; j < list[i].transform.childCount; j++) {
                list[i].transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            list[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Disables the colliders of every piece of the player's grids, which ends picking on this
    /// question until NewTest rebuilds the grids.
    /// </summary>
    private void TurnOnBox() {//关闭Box
        for (int i = 0; i < m_listCube.Count; i++) {
            m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        for (int i = 0; i < m_listCubeL.Count; i++) {
            m_listCubeL[i].GetComponent<BoxCollider2D>().enabled = false;
        }
    }
    /// <summary>
    /// Both outcomes freeze the grids first and then report through Finish.
    /// </summary>
    private void PassTrouble() {
        TurnOnBox();
        m_currentTestIsCorrect = true;
        Finish();
    }
    private void Failing() {
        TurnOnBox();
        m_currentTestIsCorrect = false;
        Finish();
    }
    /// <summary>
    /// Tears down the whole question, templates and the line canvas included, then calls
    /// BuildSectionUI for the current m_currentTest.
    /// </summary>
    protected override void NewTest() {
        m_listvecStop.Clear();
        m_listvecStart.Clear();
        DesstroyList(m_listTopic);
        DesstroyList(m_listText);
        DesstroyList(m_listCube);
        DesstroyList(m_listCube1);
        DesstroyList(m_listCube2);
        DesstroyList(m_listCube3);
        DesstroyList(m_listCubeL);
        DesstroyList(m_listempty);
        DesstroyList(m_listflowers);
        DesstroyList(m_listdecirmais);
        // Clearing this flag re-enables input for the rebuilt question.
        m_duringAnimation = false;
        m_cubewidth = 0;
        m_cubehieght = 0;
        m_llength = 0;
        Destroy(m_equal);
        Destroy(m_cube1);
        Destroy(m_cube2);
        Destroy(m_cubeL1);
        Destroy(m_cubeL2);
        Destroy(m_L);
        Destroy(m_bj);
        Destroy(m_text);
        Destroy(m_empty);
        Destroy(m_grade);
        Destroy(m_decimals);
        Destroy(m_symbol);
        // The line canvas is removed, so callers that set draw to false before drawBundleLines
        // configure whichever canvas exists next.
        if (GameObject.Find("VectorCanvas") != null) {
            Destroy(GameObject.Find("VectorCanvas"));
        }
        draw = true;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
        draw = false;
    }
    /// <summary>
    /// Destroys every object in list and empties it. Destroy takes effect after the current frame's
    /// update, while Clear drops the references at once.
    /// </summary>
    private void DesstroyList(List<GameObject> list) {
        for (int i = 0; i < list.Count;i++ ) {
            Destroy(list[i]);
        }
        list.Clear();
    }
    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }
    private void StartAnimation() {
    }
    /// <summary>
    /// A correct answer advances m_currentTest and fills the status bar to tests done over
    /// m_maxTest, for example 3 / 6 = 0.5. A wrong answer leaves m_currentTest unchanged, so a
    /// rebuilt question reuses the same numerators.
    /// </summary>
    private void Finish() {//完成
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float fill = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(fill);
        } else {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }
    private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    //排列所有的线
    private void drawBundleLines() {
        // Replaces all existing lines with one straight segment per start and stop pair, drawn
        // 0.05 wide in dark grey with the base class's default material.
        for (int i = 0; i < ListLines.Count; i++) {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < m_listvecStart.Count; i++) {
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(66, 66, 66, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // The canvas found by name is switched to world space, so the world positions used as line
        // points line up with the sprites, and it is given sorting order 10. The draw flag makes
        // this run once until a caller resets it.
        if (GameObject.Find("VectorCanvas")) {
            if (draw == false) {
                draw = true;
                GameObject obj = GameObject.Find("VectorCanvas");
                obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                obj.GetComponent<Canvas>().sortingOrder = 10;//sortorder渲染的标准
            }
        }
    }
}
