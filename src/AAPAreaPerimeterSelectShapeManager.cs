/*
 * Runs an area-and-perimeter exercise of seven tests: each test shows loose unit cubes and a pool
 * of wire segments, and the player picks a rectangle on a 5 by 12 grid whose area, perimeter or
 * both must match them. Start loads the prefabs, draws every test's dimensions up front, then has
 * BuildSectionUI lay out the current test. NewTest destroys everything and calls BuildSectionUI
 * again, so m_currentTest alone decides which stored dimensions appear. Hovering a grid cube
 * previews a rectangle from the grid's top-left corner to that cube, and a click (or the tablet
 * confirm button after a hover) starts MoveCube or MoveWire according to m_currentLevel. These
 * coroutines animate the pieces into the chosen shape, compare counts and end in PassTrouble or
 * Failing, which reach the base class through Finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// m_currentLevel picks the mode: 0 checks area only, 1 perimeter only, 2 and 3 area then
/// perimeter, with identical layouts for 2 and 3.
/// </summary>
public class AAPAreaPerimeterSelectShapeManager : SectionManager {
    //var
    private List<GameObject> m_listTopicCube = new List<GameObject>();
    /// <summary>
    /// Outline wires for the committed selection, 2*(rows+columns) of them, ordered left side,
    /// bottom, right side, top.
    /// </summary>
    private List<GameObject> m_listTopicWire = new List<GameObject>();
    /// <summary>
    /// The test's loose cubes, one per unit of the target area; the selection is right only when
    /// its area equals this count.
    /// </summary>
    private List<GameObject> m_listCubeY = new List<GameObject>();
    /// <summary>
    /// When both labels exist, the area label is second to last and the perimeter label last;
    /// MoveCube and MoveWire hide them by these positions.
    /// </summary>
    private List<GameObject> m_listText = new List<GameObject>();
    /// <summary>
    /// Wire pool whose count is the perimeter of one rectangle with the test's area, as chosen in
    /// InitCube.
    /// </summary>
    private List<GameObject> m_listWire = new List<GameObject>();
    private List<GameObject> m_listPole = new List<GameObject>();
    /// <summary>
    /// Per-test columns and rows, filled once in InitGameVariables and indexed by m_currentTest.
    /// </summary>
    private List<int> m_listcubecountX = new List<int>();
    private List<int> m_listcubecountY = new List<int>();
    /// <summary>
    /// Template clones made in BuildSectionUI away from the view; every piece is cloned from them,
    /// and NewTest destroys them.
    /// </summary>
    private GameObject m_bj, m_cube, m_bluebd, m_pole, m_text, m_wire, m_number,m_bd;
    /// <summary>
    /// Cube size measured from the template cube's first child; every grid and pool position is a
    /// multiple of it.
    /// </summary>
    private float m_wirew, m_cubeW, m_cubeH;
    private int m_click;
    /// <summary>
    /// m_cubeDown holds the selected area and m_wireDown the selected perimeter, both computed from
    /// the committed grid cube.
    /// </summary>
    private int m_maxTest = 7, m_cubeDown, m_wireDown;
    /// <summary>
    /// m_obj2 is the last hovered grid cube; MouseDown, MoveCube and MoveWire all act on it.
    /// </summary>
    private GameObject m_obj, m_obj2;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private int m_currentLevel;
    /// <summary>
    /// Set when a selection is committed and cleared only by NewTest, so input stays blocked
    /// through the animations and the result.
    /// </summary>
    private bool m_duringAnimation;
    //pop
    private GameObject m_bjPrefabs, m_cubePrefabs, m_bluebdPrefabs, m_polePrefabs, m_textPrefabs, m_wirePrefabs, m_numberPrefabs, m_bdPrefabs;
    /// <summary>
    /// The previous values survive between InitCubeCount calls, which keeps consecutive tests from
    /// sharing a width or height.
    /// </summary>
    private int m_cubeCountX, m_previousCubeCountX, m_cubeCountY, m_previousCubeCountY, m_cubeCount;
    //内容
    void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        InitAllfont();
        BuildSectionUI();
    }
    void Update() {
    }
    #region SectionManager抽象方法实现..............................................................
    protected override void LoadAssetBundle() {
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section1_bj");
        m_cubePrefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube");
        m_bluebdPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_bluebd");
        m_polePrefabs = p_assetBundle.LoadAsset<GameObject>("section1_pole");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_text");
        m_wirePrefabs = p_assetBundle.LoadAsset<GameObject>("section1_wire");
        m_numberPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_number");
        m_bdPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_bd");
    }
    /// <summary>
    /// Drawing all seven tests here means a redo or a failure rebuilds the same dimensions instead
    /// of drawing new ones.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        for (int i = 0; i < m_maxTest; i++) {
            InitCubeCount();
        }
    }
    /// <summary>
    /// Draws one test's rectangle. m_cubeCountX is 1 to 4 and m_cubeCountY is 1 to 11, because Random.Range with ints
    /// excludes the upper bound. Each value must differ from the previous test's value, and m_previousCubeCountX
    /// and m_previousCubeCountY start at 0, so the first draw is free.
    /// </summary>
    void InitCubeCount() {
        do {
            do {
                m_cubeCountX = UnityEngine.Random.Range(1, 5);
            } while (m_cubeCountX == m_previousCubeCountX);
            // The previous value is updated inside the outer loop, so after a rejected product the
            // redraw must also differ from the rejected value.
            m_previousCubeCountX = m_cubeCountX;
            do {
                m_cubeCountY = UnityEngine.Random.Range(1, 12);
            } while (m_cubeCountY == m_previousCubeCountY);
            m_previousCubeCountY = m_cubeCountY;
            m_cubeCount = m_cubeCountX * m_cubeCountY;
        } while (m_cubeCount > 20 && (m_cubeCount) % 4 != 0);  
        m_listcubecountX.Add(m_cubeCountX);
        m_listcubecountY.Add(m_cubeCountY);
    }
    /// <summary>
    /// Lays out a*b cubes in rows of 15 from the top-left; for example cube 17 lands in column 2 of
    /// the second row, and the largest product, 44, fills three rows.
    /// </summary>
    void InitCube(int a, int b) {
        int c = a * b;
        for (int i = 0; i < a * b; i++) {
            var d = Instantiate(m_cube);
            d.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            d.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            d.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            // Level 1 gets no position here, so its cubes stay at the template's place away from
            // the view.
            if (m_currentLevel == 0) {
                d.transform.position = new Vector2(-4.96f + m_cubeW * (i % 15), 4.66f - m_cubeH * (i / 15));
            }
            if (m_currentLevel == 2) {
                d.transform.position = new Vector2(-4.96f + m_cubeW * (i % 15), 4.66f - m_cubeH * (i / 15));
            }
            if (m_currentLevel == 3) {
                d.transform.position = new Vector2(-4.96f + m_cubeW * (i % 15), 4.66f - m_cubeH * (i / 15));
            }
            m_listCubeY.Add(d);
        }
        // Each InitWire call clears the pool first, so only the last matching call counts: 3 by
        // c/3 if c divides by 3, else 2 by c/2 if even, else 1 by c. For example 12 gives 3 by 4
        // and 14 wires, and 7 gives 1 by 7 and 16 wires.
        if (c < 20) {
            if (c % 1 == 0) {
                InitWire(1, c);
            }
            if (c % 2 == 0) {
                InitWire(2, c / 2);
            }
            if (c % 3 == 0) {
                InitWire(3, c / 3);
            }
        } else {
            // From 20 up InitCubeCount makes c a multiple of 4, so 24 becomes 4 by 6 with 20
            // wires.
            InitWire(4, c / 4);
        }
    }
    /// <summary>
    /// Builds 2*(a+b) pool wires showing their second child and lays them in rows of 15, stepped
    /// 0.3 apart vertically; level 0 leaves them at the template position.
    /// </summary>
    void InitWire(int a, int b) {
        DesstroyList(m_listWire);//销毁上个test的wire
        int c = a * b;
        for (int i = 0; i < (a + b) * 2; i++) {
            var d = Instantiate(m_wire);
            d.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            d.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listWire.Add(d);
        }
        for (int i = 0; i < m_listWire.Count; i++) {
            if (m_currentLevel == 1) {
                m_listWire[i].transform.position = new Vector2(-4.96f - m_cubeW / 2f + m_cubeW * (i % 15), 3.8f - 0.3f * (i / 15));
            } else if (m_currentLevel == 2 || m_currentLevel == 3) {
                m_listWire[i].transform.position = new Vector2(-4.96f - m_cubeW / 2f + m_cubeW * (i % 15), 1.66f - 0.3f * (i / 15));//特殊处理 线条间隔
            }
        }
    }
    /// <summary>
    /// a is the selected rows and b the columns. With a=2 and b=3 the ten wires split as indices
    /// 0-1 left side going down, 2-4 bottom going right, 5-6 right side going up, 7-9 top going
    /// left.
    /// </summary>
    void WirePosition(int a, int b) {
        // Anchors the box at the top-left corner of the first grid cube, half a cube left and up
        // from its centre.
        m_bluebd.transform.position = new Vector2(m_listTopicCube[0].transform.position.x - m_cubeW / 2, m_listTopicCube[0].transform.position.y + m_cubeH / 2);
        // Scaled to columns by rows; the wire positions below read its bounds for the outline's
        // right and bottom edges.
        m_bluebd.transform.localScale = new Vector2(b, a);
        m_bluebd.GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; i < m_listTopicWire.Count; i++) {
            if (i < m_listTopicWire.Count / 2) {
                if (i < a) {
                    m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x - 0.3f, m_bluebd.transform.position.y - m_cubeH * (i));
                    m_listTopicWire[i].transform.rotation = Quaternion.Euler(0, 0, -90);
                } else {
                    m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + (i - a) * m_cubeW, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y - 0.3f);
                    m_listTopicWire[i].transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            } else if (i < a + m_listTopicWire.Count / 2) {
                m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x + 0.3f, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y + m_cubeH * (i - m_listTopicWire.Count / 2));
                m_listTopicWire[i].transform.rotation = Quaternion.Euler(0, 0, 90);
            } else {
                m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x - (i - m_listTopicWire.Count / 2 - a) * m_cubeW, m_bluebd.transform.position.y + 0.3f);
                m_listTopicWire[i].transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            // Starts every outline wire at zero scale so MoveWire's ScaleTo grows them into view.
            m_listTopicWire[i].transform.localScale = new Vector2(0, 0);
        }
    }
    /// <summary>
    /// Names encode the cell as "CC", the row, then the column, for example row 3, column 11 gives
    /// "CC311"; the parsers read one row digit at index 2 and the rest as the column, which holds
    /// because rows stay below 10.
    /// </summary>
    void InitTopicCube(Vector2 vec) {
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 12; j++) {
                var a = Instantiate(m_cube);
                // An enabled collider marks a cube as still selectable; MouseDown turns these off
                // and MouseExit only resets cubes that still have them.
                a.GetComponent<BoxCollider2D>().enabled = true;
                a.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                a.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                a.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                a.name = "CC" + i + "" + j + "";
                a.transform.position = new Vector2(vec.x + m_cubeW * j, vec.y - m_cubeH * i);
                m_listTopicCube.Add(a);
            }
        }
    }
    /// <summary>
    /// Creates the outline wires with their first child shown, in the order WirePosition expects,
    /// then places them.
    /// </summary>
    void InitTopicWire(int a, int b) {
        for (int i = 0; i < (a + b) * 2; i++) {
            var d = Instantiate(m_wire);
            d.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            d.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listTopicWire.Add(d);
        }
        WirePosition(a, b);
    }
    /// <summary>
    /// Stretches the pole's second child by b and moves its third child right by that child's new
    /// width so it sits at the stretched end.
    /// </summary>
    void InitPole(float b) {
        var a = Instantiate(m_pole);
        a.transform.GetChild(1).transform.localScale = new Vector2(b, 1);//绿色横向缩放
        a.transform.GetChild(2).transform.position = new Vector2(a.transform.GetChild(2).transform.position.x + a.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x, a.transform.GetChild(2).transform.position.y);//number
        m_listPole.Add(a);
    }
    /// <summary>
    /// Rebuilds the whole test from the current dimensions; NewTest calls it again after destroying
    /// the previous pieces.
    /// </summary>
    protected override void BuildSectionUI() {
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
        p_player.transform.position = new Vector2(-9.0f, -4.3f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // Templates are parked at (100, 100) so they stay out of view while serving as clone
        // sources.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_cube = Instantiate(m_cubePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_bluebd = Instantiate(m_bluebdPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_pole = Instantiate(m_polePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_wire = Instantiate(m_wirePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_number = Instantiate(m_numberPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_bd = Instantiate(m_bdPrefabs, new Vector2(0, 0), Quaternion.identity);
        // NewTest zeroes these sizes, so they must be measured again here before any cube or wire
        // is placed.
        m_cubeW = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
        m_cubeH = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;
        m_wirew = m_wire.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y / 2;
        InitCube(m_listcubecountX[m_currentTest], m_listcubecountY[m_currentTest]);
        if (m_currentLevel == 0) {
            // The label height follows how many rows of 15 the cubes use: up to 15 one row, 16 to
            // 30 two rows, more three rows.
            if (m_listCubeY.Count <= 15) {
                InitWord("面积=", new Vector2(-6.82f, 4.94f));
            } else if (m_listCubeY.Count <= 30 && m_listCubeY.Count > 15) {
                InitWord("面积=", new Vector2(-6.82f, 4.63f));
            } else {
                InitWord("面积=", new Vector2(-6.82f, 3.4f));
            }
        }
        if (m_currentLevel == 1) {
            InitWord("周长=", new Vector2(-6.82f, 4.0f));
        }
        if (m_currentLevel == 2) {
            if (m_listCubeY.Count <= 15) {
                InitWord("面积=", new Vector2(-6.82f, 5f));
                InitWord("周长=", new Vector2(-6.82f, 1.97f));
            } else if (m_listCubeY.Count <= 30 && m_listCubeY.Count > 15) {
                InitWord("面积=", new Vector2(-6.82f, 4.63f));
                InitWord("周长=", new Vector2(-6.82f, 1.97f));
            } else {
                InitWord("面积=", new Vector2(-6.82f, 4.14f));
                InitWord("周长=", new Vector2(-6.82f, 1.97f));
            }
        }
        if (m_currentLevel == 3) {
            if (m_listCubeY.Count <= 15) {
                InitWord("面积=", new Vector2(-6.82f, 5f));
                InitWord("周长=", new Vector2(-6.82f, 1.97f));
            } else if (m_listCubeY.Count <= 30 && m_listCubeY.Count > 15) {
                InitWord("面积=", new Vector2(-6.82f, 4.63f));
                InitWord("周长=", new Vector2(-6.82f, 1.97f));
            } else {
                InitWord("面积=", new Vector2(-6.82f, 4.14f));
                InitWord("周长=", new Vector2(-6.82f, 1.97f));
            }
        }
        // This origin matches the one MoveCube moves cubes to, so moved cubes land exactly on grid
        // cells.
        InitTopicCube(new Vector2(-4.96f, -1.3f));
    }
    void InitWord(string str, Vector2 vec) {
        var a = Instantiate(m_text);
        a.GetComponent<TextMesh>().text = str;
        a.transform.position = vec;
        m_listText.Add(a);
    }
    /// <summary>
    /// Labels the box with its x scale (columns) centred below it and its y scale (rows) to its
    /// right; these labels are not added to m_listText.
    /// </summary>
    void Inittext() {
        var c = Instantiate(m_text);
        c.GetComponent<TextMesh>().text = m_bluebd.transform.localScale.x + "";
        c.transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x / 2, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y - 0.5f);

        var d = Instantiate(m_text);
        d.GetComponent<TextMesh>().text = m_bluebd.transform.localScale.y + "";
        d.transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x + 0.8f, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 0.3f);
    }
    /// <summary>
    /// m_currentTest is untouched, so NewTest rebuilds the same dimensions.
    /// </summary>
    void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// On tablets hovering only previews and enables the confirm button; a press on that button
    /// commits the last hovered cube.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString) {
        if (sender != p_iOSConfirmButton) {
            m_obj = sender;
        }
        string a = sender.name.Substring(0, 2);
        if (sender != p_iOSConfirmButton && a == "CC" && eventString == "enter") {
            ChangeiOSConfirmButton(true);
            // Clearing the grid first removes the previous preview, since a tablet sends no exit
            // between hovers.
            MouseExit();
            m_obj = sender;
            MouseEnter(m_obj);
            m_obj2 = m_obj;
        }
        // The commit uses m_obj2 from the latest hover, not the confirm button itself.
        if (sender == p_iOSConfirmButton) {
            a = m_obj2.name.Substring(0, 2);
            if (a == "CC" && eventString == "down") {
                m_duringAnimation = true;
                ChangeiOSConfirmButton(false);
                MouseDown(m_obj2);
                if (m_currentLevel == 0) {
                    StartCoroutine(MoveCube(m_obj2));
                }
                if (m_currentLevel == 1) {
                    StartCoroutine(MoveWire(m_obj2));
                }
                if (m_currentLevel == 2 || m_currentLevel == 3) {
                    StartCoroutine(MoveCube(m_obj2));
                }
            }
        }
    }
    protected override void MouseActions(GameObject sender, string eventString) {
        // Any input during an animation is dropped before the base class sees it.
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }
        if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Status bar controls are handled by the base class and never reach the grid logic.
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
        } else {
            // Only grid cubes, whose names start with "CC", drive the selection.
            string a = sender.name.Substring(0, 2);
            if (a == "CC") {
                if (eventString == "enter") {
                    m_obj = sender;
                    MouseEnter(m_obj);
                    m_obj2 = m_obj;
                }
                if (eventString == "down") {
                    m_duringAnimation = true;
                    m_obj2 = sender;
                    MouseDown(m_obj2);
                    if (m_currentLevel == 0) {
                        StartCoroutine(MoveCube(m_obj2));
                    }
                    if (m_currentLevel == 1) {
                        StartCoroutine(MoveWire(m_obj2));
                    }
                    if (m_currentLevel == 2 || m_currentLevel == 3) {
                        StartCoroutine(MoveCube(m_obj2));
                    }
                }
                if (eventString == "exit") {
                    MouseExit();
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Highlights rows 0 to r and columns 0 to c of the hovered cube; for "CC23" that is 3 rows by
    /// 4 columns, indices 0-3, 12-15 and 24-27.
    /// </summary>
    void MouseEnter(GameObject gameobj) {
        var a = int.Parse(gameobj.name.Substring(2, 1)) + 1;
        var b = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3)) + 1;
        for (int i = 0; i < a; i++) {
            for (int j = 0; j < b; j++) {
                m_listTopicCube[i * 12 + j].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_listTopicCube[i * 12 + j].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                m_listTopicCube[i * 12 + j].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Marks the chosen rectangle like a hover, then locks the grid for the rest of the test.
    /// </summary>
    void MouseDown(GameObject gameobj) {
        var a = int.Parse(gameobj.name.Substring(2, 1)) + 1;
        var b = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3)) + 1;
        for (int i = 0; i < a; i++) {
            for (int j = 0; j < b; j++) {
                m_listTopicCube[i * 12 + j].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                m_listTopicCube[i * 12 + j].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                m_listTopicCube[i * 12 + j].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        // Turning off every collider stops further hovers, and MouseExit now skips every cube, so
        // the selection stays shown.
        for (int i = 0; i < m_listTopicCube.Count; i++) {
            m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled = false;
            m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    /// <summary>
    /// Restores the idle look only on cubes that are still selectable.
    /// </summary>
    void MouseExit() {
        for (int i = 0; i < m_listTopicCube.Count; i++) {
            if (m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled == true) {
                m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Area check: moves the loose cubes onto the grid in the selected shape, then compares the
    /// selected area with the cube count.
    /// </summary>
    IEnumerator MoveCube(GameObject gameobj) {
        var a = int.Parse(gameobj.name.Substring(2, 1)) + 1;
        var c = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3)) + 1;
        m_cubeDown = a * c;
        for (int i = 0; i < m_listCubeY.Count; i++) {
            m_listCubeY[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
            // Fills column by column: cube i goes to column i/a, row i%a, so with a=2 cube 5 lands
            // in column 2, row 1.
            iTween.MoveTo(m_listCubeY[i].gameObject, iTween.Hash("x", -4.96f + m_cubeW * ((i) / a),
                "y", -1.3f - m_cubeH * ((i) % a), "time", 1f, "easetype", iTween.EaseType.easeInOutCubic));
        }
        if (m_currentLevel == 0) {
            m_listText[m_listText.Count - 1].transform.position = new Vector2(100, 100);
        }
        if (m_currentLevel == 2 || m_currentLevel == 3) {
            m_listText[m_listText.Count - 2].transform.position = new Vector2(100, 100);
        }
        // Waits slightly longer than the one-second moves so positions are final before the
        // comparison.
        yield return new WaitForSeconds(1.1f);
        if (m_cubeDown > m_listCubeY.Count) {
            for (int i = 0; i < m_listTopicCube.Count; i++) {
                for (int j = 0; j < m_listCubeY.Count; j++) {
                    // Covered grid cells are found by exact position equality with a moved cube
                    // and tagged with sorting order -10.
                    if (m_listTopicCube[i].transform.position == m_listCubeY[j].transform.position) {
                        m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = -10;
                    }
                }
            }
            for (int i = 0; i < m_listTopicCube.Count; i++) {
                if (m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder != -10) {
                    // Every untagged cell, covered by no cube, is dropped off the bottom to show
                    // the missing area.
                    m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 8;
                    iTween.MoveTo(m_listTopicCube[i].gameObject, iTween.Hash("y", -5.36f,
                    "time", 1f, "easetype", iTween.EaseType.easeInOutCubic));
                }
            }
            yield return new WaitForSeconds(0.7f);
            // Count / a is the first column not fully covered; with a=2 and 7 cubes it is column
            // 3, which holds only cube 6, and the beacon goes to its left edge.
            p_beaconMiddle.transform.position = new Vector2(m_listTopicCube[m_listCubeY.Count / a].transform.position.x - m_cubeW / 2, 0);
            Failing();
        } else if (m_cubeDown < m_listCubeY.Count) {
            for (int i = m_cubeDown; i < m_listCubeY.Count; i++) {
                m_listCubeY[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 8;
                iTween.MoveTo(m_listCubeY[i].gameObject, iTween.Hash("y", -5.36f,
                    "time", 1f, "easetype", iTween.EaseType.easeInOutCubic));
            }
            yield return new WaitForSeconds(1.1f);
            // The drop changes only y, so the first excess cube still marks where the selection
            // ended.
            p_beaconMiddle.transform.position = new Vector2(m_listCubeY[m_cubeDown].transform.position.x - m_cubeW / 2, 0);
            Failing();
        } else if (m_cubeDown == m_listCubeY.Count) {
            if (m_currentLevel == 0) {
                PassTrouble();
            }
            if (m_currentLevel == 2 || m_currentLevel == 3) {
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < m_listCubeY.Count; i++) {
                    m_listCubeY[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 6;
                }
                StartCoroutine(MoveWire(m_obj2));
            }
        }
    }
    /// <summary>
    /// Perimeter check: grows the selection's outline, flies pool wires onto it and compares the
    /// outline length with the pool size.
    /// </summary>
    IEnumerator MoveWire(GameObject gameobj) {
        var a = int.Parse(gameobj.name.Substring(2, 1)) + 1;
        var b = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3)) + 1;
        // For example 2 rows by 3 columns gives 10.
        m_wireDown = (a + b) * 2;
        InitTopicWire(a, b);
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < m_listTopicWire.Count; i++) {
            iTween.ScaleTo(m_listTopicWire[i].gameObject, iTween.Hash("x", 1f, "y", 1,
                "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        }
        yield return new WaitForSeconds(0.6f);
        if (m_currentLevel == 1) {
            m_listText[m_listText.Count - 1].transform.position = new Vector2(100, 100);
        }
        if (m_currentLevel == 2 || m_currentLevel == 3) {
            m_listText[m_listText.Count - 1].transform.position = new Vector2(100, 100);
        }
        // Too long an outline: the whole pool takes the first outline slots, position and
        // rotation, and the uncovered rest drops away; the beacon goes to a fixed x.
        if (m_wireDown > m_listWire.Count) {
            for (int i = 0; i < m_listWire.Count; i++) {
                iTween.MoveTo(m_listWire[i].gameObject, iTween.Hash("x", m_listTopicWire[i].transform.position.x,
                    "y", m_listTopicWire[i].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.RotateTo(m_listWire[i].gameObject, iTween.Hash("x", m_listTopicWire[i].transform.eulerAngles.x,
                    "y", m_listTopicWire[i].transform.eulerAngles.y, "z", m_listTopicWire[i].transform.eulerAngles.z,
                    "time", 0.8f, "easetype", iTween.EaseType.easeInOutCubic));
            }
            yield return new WaitForSeconds(0.9f);
            for (int i = m_listWire.Count; i < m_wireDown; i++) {
                iTween.MoveTo(m_listTopicWire[i].gameObject, iTween.Hash(
                    "y", -5.5f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutCubic));
            }
            yield return new WaitForSeconds(0.9f);
            p_beaconMiddle.transform.position = new Vector2(-5.32f, 0);
            Failing();
        } else if (m_wireDown < m_listWire.Count) {
            for (int i = 0; i < m_wireDown; i++) {
                m_listWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 8;
                iTween.MoveTo(m_listWire[i].gameObject, iTween.Hash("x", m_listTopicWire[i].transform.position.x,
                    "y", m_listTopicWire[i].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.RotateTo(m_listWire[i].gameObject, iTween.Hash("x", m_listTopicWire[i].transform.eulerAngles.x,
                    "y", m_listTopicWire[i].transform.eulerAngles.y, "z", m_listTopicWire[i].transform.eulerAngles.z,
                    "time", 0.8f, "easetype", iTween.EaseType.easeInOutCubic));
            }
            yield return new WaitForSeconds(0.9f);
            for (int i = m_wireDown; i < m_listWire.Count; i++) {
                iTween.MoveTo(m_listWire[i].gameObject, iTween.Hash(
                    "y", -5.5f, "time", 1f, "easetype", iTween.EaseType.easeInOutCubic));
            }
            yield return new WaitForSeconds(1.1f);
            // The beacon takes the x of the first leftover wire, which the drop left unchanged,
            // except when the pool has 16 to 30 wires and the outline used 15 or fewer, where a
            // fixed x is used.
            if (m_listWire.Count < 16) {
                p_beaconMiddle.transform.position = new Vector2(m_listWire[m_wireDown].transform.position.x, 0);
            } else if (m_listWire.Count > 15 && m_listWire.Count < 31 && m_wireDown > 15) {
                p_beaconMiddle.transform.position = new Vector2(m_listWire[m_wireDown].transform.position.x, 0);
            } else if (m_listWire.Count > 30) {
                p_beaconMiddle.transform.position = new Vector2(m_listWire[m_wireDown].transform.position.x, 0);
            } else if (m_listWire.Count > 15 && m_wireDown < 16) {
                p_beaconMiddle.transform.position = new Vector2(-5.2f, 0);
            } else if (m_listWire.Count > 30 && m_wireDown < 31) {
                p_beaconMiddle.transform.position = new Vector2(-5.2f, 0);
            }
            Failing();
        } else if (m_wireDown == m_listWire.Count) {
            for (int i = 0; i < m_wireDown; i++) {
                m_listWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 8;
                iTween.MoveTo(m_listWire[i].gameObject, iTween.Hash("x", m_listTopicWire[i].transform.position.x,
                    "y", m_listTopicWire[i].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.RotateTo(m_listWire[i].gameObject, iTween.Hash("x", m_listTopicWire[i].transform.eulerAngles.x,
                    "y", m_listTopicWire[i].transform.eulerAngles.y, "z", m_listTopicWire[i].transform.eulerAngles.z,
                    "time", 0.8f, "easetype", iTween.EaseType.easeInOutCubic));
            }
            yield return new WaitForSeconds(1f);
            PassTrouble();
        }
    }
    void PassTrouble() {
        // Input stays blocked; Finish and the base class take over from here.
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }
    void Failing() {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }
    /// <summary>
    /// Setting the font on the prefab makes every label cloned from it use the default Chinese
    /// font.
    /// </summary>
    void InitAllfont() {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Destroys every piece and template, resets the measurements and counters, then rebuilds for
    /// m_currentTest, which is the next test after a pass and the same one after a failure.
    /// </summary>
    protected override void NewTest() {
        DesstroyList(m_listTopicCube);
        DesstroyList(m_listTopicWire);
        DesstroyList(m_listCubeY);
        DesstroyList(m_listText);
        DesstroyList(m_listWire);
        DesstroyList(m_listPole);
        Destroy(m_bj);
        Destroy(m_cube);
        Destroy(m_bluebd);
        Destroy(m_pole);
        Destroy(m_text);
        Destroy(m_wire);
        Destroy(m_number);
        Destroy(m_bd);
        m_wirew = 0f;
        m_cubeW = 0f;
        m_cubeH = 0f;
        m_click = 0;
        m_cubeDown = m_wireDown = 0;
        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }
    /// <summary>
    /// Clears the list after destroying its objects so later code never indexes destroyed entries.
    /// </summary>
    void DesstroyList(List<GameObject> list) {
        for (int i = 0; i < list.Count; i++) {
            Destroy(list[i]);
        }
        list.Clear();
    }
    /// <summary>
    /// Forwards to the base class's failure update.
    /// </summary>
    void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }
    void StartAnimation() {
    }
    void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;      
            // For example after the third pass progress is 3 / 7, about 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        } else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
            
        }
    }
    /// <summary>
    /// Waits one second, then tells the base class the test has ended.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
}
