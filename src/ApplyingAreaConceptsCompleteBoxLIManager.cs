/*
 * Runs a seven-round exercise in which the player picks a rectangle on a 7x7 grid whose area and
 * perimeter must match the targets shown at the top. InitGameVariables generates all rounds up
 * front and stores each round's area and perimeter, and BuildSectionUI shows the current round's
 * targets in grey and builds the grid. Choosing a cell highlights the block from the top-left
 * corner to that cell, locks input and starts MoveCube, which labels the sides, forms a × b and,
 * on a match, chains into MoveWire for the perimeter sum. A mismatch at either stage turns the
 * result red and reports failure through Failing. PassTrouble and Failing both end in Finish,
 * which advances m_currentTest only on success, while NewTest destroys every spawned object and
 * rebuilds the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class ApplyingAreaConceptsCompleteBoxLIManager : SectionManager {
    /// <summary>
    /// Template instances that BuildSectionUI creates off-screen at (100,100) and that are cloned
    /// with Instantiate. m_cube is also moved on-screen as a legend cell, and m_bd stays at the
    /// origin as the board.
    /// </summary>
    private GameObject m_bj, m_cube, m_bluebd, m_pole, m_text, m_wire, m_number, m_bd, m_meter;
    /// <summary>
    /// m_cubeW and m_cubeH are measured from a cell sprite's bounds and set all grid spacing and
    /// wire offsets. NewTest zeroes them and BuildSectionUI measures them again.
    /// </summary>
    private float m_wirew, m_cubeW, m_cubeH;
    /// <summary>
    /// m_click counts the selections committed this round. It is incremented before MoveCube
    /// starts, so the first selection reads 1 and its results fly to the first target slots.
    /// </summary>
    private int m_click, m_cubeDown, m_wireDown;
    /// <summary>
    /// Grid cells are stored in row-major order, so the cell at row r and column c sits at index r
    /// * 7 + c, matching the digits in its name.
    /// </summary>
    private List<GameObject> m_listTopicCube = new List<GameObject>();
    /// <summary>
    /// Wire segments around the chosen block, ordered counterclockwise from the top of the left
    /// side. WirePosition and MoveWire both depend on that order.
    /// </summary>
    private List<GameObject> m_listTopicWire = new List<GameObject>();
    private List<GameObject> m_listCubeY = new List<GameObject>();
    /// <summary>
    /// Filled by InitWord in a fixed order: area label, area value, perimeter label, perimeter
    /// value. Later code reaches the two values by index 1 and 3.
    /// </summary>
    private List<GameObject> m_listText = new List<GameObject>();
    private List<GameObject> m_listWire = new List<GameObject>();
    private List<GameObject> m_listPole = new List<GameObject>();
    /// <summary>
    /// Collects the texts spawned by the animations so that NewTest can destroy them with the rest
    /// of the round.
    /// </summary>
    private List<GameObject> m_listText1 = new List<GameObject>();
    /// <summary>
    /// Target area for each round, indexed by m_currentTest.
    /// </summary>
    private List<int> m_listcubeA = new List<int>();
    /// <summary>
    /// Target perimeter for each round, indexed by m_currentTest.
    /// </summary>
    private List<int> m_listcubeP1 = new List<int>();
    private List<int> m_listcubeP2 = new List<int>();
    private GameObject m_obj, m_obj2;
    /// <summary>
    /// Number of rounds. It sets how many targets InitGameVariables generates and is the
    /// denominator of the progress value in Finish.
    /// </summary>
    private int m_currentTest, m_maxTest = 7;
    /// <summary>
    /// m_duringAnimation is the input lock: MouseActions ignores every event while it is set, and
    /// only NewTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect, m_duringAnimation;
    private int m_currentLevel;
    private GameObject m_bjPrefabs;
    private GameObject m_cubePrefabs;
    private GameObject m_bluebdPrefabs;
    private GameObject m_polePrefabs;
    private GameObject m_textPrefabs;
    private GameObject m_wirePrefabs;
    private GameObject m_numberPrefabs;
    private GameObject m_bdPrefabs;
    private GameObject m_meterPrefabs;
    /// <summary>
    /// Guide-line endpoints, paired by index: drawBundleLines joins m_listvecStart[i] to
    /// m_listvecStop[i], so the stop list must be at least as long as the start list.
    /// </summary>
    private List<Vector2> m_listvecStop = new List<Vector2>();
    private List<Vector2> m_listvecStart = new List<Vector2>();
    /// <summary>
    /// Two-element buffer that is refilled for each guide line before that line is constructed.
    /// </summary>
    private Vector2[] linePoints = { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Guide lines currently on screen. They are destroyed and the list cleared before each redraw
    /// and again once the side labels have been placed.
    /// </summary>
    private List <VectorLine> ListLines = new List<VectorLine>();
    private List<VectorLine> ListParatline = new List<VectorLine>();
    private VectorLine line;
    /// <summary>
    /// Once true, drawBundleLines skips the canvas setup. Both coroutines reset it to false just
    /// before drawing.
    /// </summary>
    private bool draw;
    /// <summary>
    /// m_previousCubeCountX and m_previousCubeCountY keep the previous round's sides so the next round differs from it on both
    /// sides.
    /// </summary>
    private int m_cubeCountX, m_previousCubeCountX, m_cubeCountY, m_previousCubeCountY, m_cubeCount;

    /// <summary>
    /// The call order matters. The prefabs must be loaded before InitAllfont sets the font on the
    /// text prefab and before BuildSectionUI clones them, and InitGameVariables must fill the
    /// per-round targets before BuildSectionUI reads the entry at m_currentTest.
    /// </summary>
    private void Start () {
        this.BuildCommonUI();

        this.LoadAssetBundle();

        this.InitGameVariables();

        this.m_currentTest = 0;

        // Runs before BuildSectionUI so that every text cloned afterwards inherits the font.
        InitAllfont();

        this.BuildSectionUI();
    }

    private void Update() {
    }

    /// <summary>
    /// Fetches nine prefabs by name from p_assetBundle. Nothing is instantiated here;
    /// BuildSectionUI clones them later.
    /// </summary>
    protected override void LoadAssetBundle() {
        this.m_bjPrefabs = this.p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
        this.m_cubePrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_cube");
        this.m_bluebdPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_bluebd");
        this.m_polePrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_pole");
        this.m_textPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_text");
        this.m_wirePrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_wire");
        this.m_numberPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_number");
        this.m_bdPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_bd");
        this.m_meterPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_meter");
    }

    protected override void InitGameVariables() {
        this.m_currentLevel = GameController.Instance.currentLevel;
        // Generates every round at once. Each call compares against the previous call's sides, so
        // consecutive rounds always differ in both width and height; for example, a 3x4 round
        // cannot be followed by any round with width 3 or height 4.
        for (int i = 0; i < m_maxTest; i++) {
            InitCubeCount();
        }
    }

    private void InitCubeCount() {
        // Redraws until the side differs from last round's; m_cubeCountX is 1..6 and m_cubeCountY is 2..6 because
        // the upper bound of Random.Range(int, int) is exclusive. Neither exceeds 7, so the target
        // block always fits the 7x7 grid.
        do {
            m_cubeCountX = UnityEngine.Random.Range(1, 7);
        } while (m_cubeCountX == m_previousCubeCountX);
        m_previousCubeCountX = m_cubeCountX;

        do {
            m_cubeCountY = UnityEngine.Random.Range(2, 7);
        } while (m_cubeCountY == m_previousCubeCountY);
        m_previousCubeCountY = m_cubeCountY;

        // Example: m_cubeCountX = 3, m_cubeCountY = 4 gives area 12 and perimeter (3 + 4) * 2 = 14.
        m_cubeCount = m_cubeCountX * m_cubeCountY;

        m_listcubeA.Add(m_cubeCount);       //乒乓球的 个数
        m_listcubeP1.Add((m_cubeCountX + m_cubeCountY) * 2);  //铁丝围成的 图形的 周长
    }

    /// <summary>
    /// 初始化摆乒乓球
    /// </summary>
    /// <param name="a"> 长 </param>
    /// <param name="b"> 宽 </param>
    private void InitCube(int a, int b) {
        int minNum = a * b;
        for (int i = 0; i < a * b; i++) {
            GameObject m_obj = Instantiate(this.m_cube);
            m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.position = new Vector2(-4.96f + m_cubeW * (i % 15), 4.66f - m_cubeH * (i / 15));
            m_listCubeY.Add(m_obj);
        }

        //对铅笔得到的数据分配铁丝  若cube可被数整除，则对其进行铁丝初始化（铅笔最大值）
        if (minNum < 20) {
            if (minNum % 1 == 0) {
                InitWire(1, minNum);
            }
            if (minNum % 2 == 0) {
                InitWire(2, minNum / 2);
            }
            if (minNum % 3 == 0) {
                InitWire(3, minNum / 3);
            }
        } else {
            InitWire(4, minNum / 4);
        }
    }

    /// <summary>
    /// 对铅笔得到的数据分配铁丝
    /// </summary>
    private void InitWire(int a, int b) {
        DesstroyList(m_listWire);
        int minWire = a * b;
        for (int i = 0; i < (a + b) * 2; i++) {
            GameObject _obj = Instantiate(this.m_wire);
            _obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            _obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listWire.Add(_obj);
        }
    }

    /// <summary>
    /// 铁丝位置
    /// </summary>
    /// <param name="a">长</param>
    /// <param name="b">宽</param>
    private void WirePosition(int a, int b) {
        //蓝色方块样式  +  缩放倍数
        m_bluebd.transform.position = new Vector2(m_listTopicCube[0].transform.position.x - m_cubeW / 2, m_listTopicCube[0].transform.position.y + m_cubeH / 2);
        // The rectangle sits at the outer top-left corner of grid cell 0 and is scaled to b
        // columns wide by a rows tall. It stays hidden and is used only for measuring: its bounds
        // give the right and bottom edges of the chosen block.
        m_bluebd.transform.localScale = new Vector2(b, a);
        m_bluebd.GetComponent<SpriteRenderer>().enabled = false;

        //每条铁丝的初始位置
        for (int i = 0; i < m_listTopicWire.Count; i++) {
            if (i < m_listTopicWire.Count / 2) {
                if (i < a) {
                    m_listTopicWire[(i)].transform.position = new Vector2(m_bluebd.transform.position.x - 0.3f, m_bluebd.transform.position.y - m_cubeH * (i));
                    m_listTopicWire[(i)].transform.rotation = Quaternion.Euler(0, 0, -90);
                } else {
                    m_listTopicWire[(i)].transform.position = new Vector2(m_bluebd.transform.position.x + (i - a) * m_cubeW, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y - 0.3f);
                    m_listTopicWire[(i)].transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            } else if (i < a + m_listTopicWire.Count / 2) {
                m_listTopicWire[(i)].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x + 0.3f,
                                                             m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y + m_cubeH * (i - m_listTopicWire.Count / 2));
                m_listTopicWire[(i)].transform.rotation = Quaternion.Euler(0, 0, 90);
            } else {
                m_listTopicWire[(i)].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x - (i - m_listTopicWire.Count / 2 - a) * m_cubeW,
                                                             m_bluebd.transform.position.y + 0.3f);
                m_listTopicWire[(i)].transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            // Every segment starts at zero scale so that MoveWire can grow them into view.
            m_listTopicWire[i].transform.localScale = new Vector2(0, 0);
        }
    }



    /// <summary>
    /// 初始化二维数组
    /// </summary>
    /// <param name="vec"></param>
    private void InitTopicCube(Vector2 vec) {
        // Builds the 7x7 selectable grid. Rows go downward and columns go rightward from vec. Each
        // cell gets an enabled collider so it receives mouse events, and only child 1, the idle
        // look, is shown.
        for (int i = 0; i < 7; i++) {
            for (int j = 0; j < 7; j++) {
                GameObject m_objCube = Instantiate(this.m_cube);
                m_objCube.GetComponent<BoxCollider2D>().enabled = true;
                m_objCube.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_objCube.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_objCube.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                // Row and column are each a single digit from 0 to 6, so the parsers read the row
                // at character 2 and the column from character 3 on. The "CC" prefix is how
                // MouseActions recognises a grid cell.
                m_objCube.name = "CC" + i + "" + j + "";
                m_objCube.transform.position = new Vector2(vec.x + m_cubeW * j, vec.y - m_cubeH * i);
                m_listTopicCube.Add(m_objCube);
            }
        }
    }

    /// <summary>
    /// 初始化铁丝
    /// </summary>
    /// <param name="a">长</param>
    /// <param name="b">宽</param>
    private void InitTopicWire(int a, int b) {
        // Creates one segment per unit of perimeter, 2 * (a + b); a 2x3 block gets 10.
        for (int i = 0; i < (a + b) * 2; i++) {
            GameObject _obj = Instantiate(this.m_wire);
            _obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            _obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listTopicWire.Add(_obj);
        }
        // WirePosition indexes the list by its count, so it has to run after all segments exist.
        this.WirePosition(a, b);
    }

    /// <summary>
    /// Stretches the bar (child 1) horizontally by a, then shifts the end piece (child 2) right by
    /// the stretched bar's width so that it moves with the bar's far end.
    /// </summary>
    private void InitPole(float a) {
        GameObject _obj = Instantiate(this.m_pole);
        _obj.transform.GetChild(1).transform.localScale = new Vector2(a, 1);
        _obj.transform.GetChild(2).transform.position = new Vector2(_obj.transform.GetChild(2).transform.position.x + _obj.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x, _obj.transform.GetChild(2).transform.position.y);
        m_listPole.Add(_obj);
    }

    protected override void BuildSectionUI() {
        // A thin, tall marker. When a result is wrong, MoveCube and MoveWire move it to that
        // result's x position before calling Failing.
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);

        p_player.transform.position = new Vector2(-9f, -4.3f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // Each template is created at (100,100) so that it stays out of view while serving as a
        // clone source.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
        // Copies the section's background sprite onto the scene object named Background.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_cube = Instantiate(m_cubePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_bluebd = Instantiate(m_bluebdPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_pole = Instantiate(m_polePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_wire = Instantiate(m_wirePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_number = Instantiate(m_numberPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_meter = Instantiate(m_meterPrefabs, new Vector2(100, 100), Quaternion.identity);

        m_bd = Instantiate(m_bdPrefabs, new Vector2(0, 0), Quaternion.identity);
        m_bd.transform.GetChild(0).transform.position = new Vector2(0, -1.4f);
        m_bd.transform.GetChild(1).transform.position = new Vector2(0, -5.5f);
        m_bd.transform.GetChild(2).transform.position = new Vector2(0, 3.18f);

        // Cell size comes from child 0's sprite bounds. All grid spacing and the wire and
        // guide-line offsets are derived from these two values.
        m_cubeW = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
        m_cubeH = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;

        m_wirew = m_wire.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y / 2;

        // Called in this order so that m_listText holds label, value, label, value; the values
        // read the current round's targets.
        InitWord("面积=", new Vector2(-1.71f, 4.95f));
        InitWord(m_listcubeA[m_currentTest] + "", new Vector2(-0.24f, 4.95f));
        InitWord("周长=", new Vector2(-1.71f, 4.14f));
        InitWord(m_listcubeP1[m_currentTest] + "", new Vector2(-0.24f, 4.14f));

        //单位换算 
        for (int i = 1; i < m_listText.Count; i += 2) {
            GameObject m_meter1 = Instantiate(m_meter);
            if (m_listText[i].GetComponent<TextMesh>().text.Length == 1) {
                m_meter1.transform.position = new Vector2(m_listText[i].transform.position.x + 0.62f - 0.16f, m_listText[i].transform.position.y - 0.16f);
            } else if (m_listText[i].GetComponent<TextMesh>().text.Length == 2) {
                m_meter1.transform.position = new Vector2(m_listText[i].transform.position.x + 0.62f, m_listText[i].transform.position.y - 0.16f);
            }
            // Grey marks a target as unanswered. MoveCube and MoveWire switch it to dark grey when
            // the player's result matches.
            m_meter1.GetComponent<TextMesh>().color = new Color32(147, 147, 147, 255);
            m_meter1.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(147, 147, 147, 255);
            m_meter1.transform.parent = m_listText[i].transform;
            m_listText[i].GetComponent<TextMesh>().color = new Color32(147, 147, 147, 255);
            // For i = 1, (1 + 1) % 4 is 2, so the area's unit gets the superscript "2". For i = 3,
            // (3 + 1) % 4 is 0, so the perimeter keeps a plain unit.
            if ((i + 1) % 2 == 0 && (i + 1) % 4 != 0) {
                m_listText[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = 2 + "";
            }
        }

        // The grid's top-left cell is placed at (-2.86, 1.25).
        InitTopicCube(new Vector2(-2.86f, 1.25f));

        // The cube template is reused on-screen as a one-cell legend beside the scale pole.
        m_cube.transform.position = new Vector2(7.32f, 1.79f);
        m_cube.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        m_cube.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;

        // Builds a scale bar of length 1 labelled "m". The label is parented to the pole so that
        // destroying the pole removes it too.
        InitPole(1);
        m_listPole[0].transform.position = new Vector2(6.93f, 1.16f);
        GameObject _obj = Instantiate(m_text);
        _obj.GetComponent<TextMesh>().text = "m";
        _obj.transform.position = new Vector2(7.35f, 1.22f);
        _obj.transform.parent = m_listPole[0].transform;
    }

    /// <summary>
    /// 生成文字说明
    /// </summary>
    /// <param name="str">文字内容</param>
    /// <param name="vec">预制件位置</param>
    private void InitWord(string str, Vector2 vec) {
        // Appends to m_listText, so the call order decides each text's index.
        GameObject _obj = Instantiate(m_text);
        _obj.GetComponent<TextMesh>().text = str;
        _obj.transform.position = vec;
        m_listText.Add(_obj);
    }

    private void Inittext() {
        GameObject _obj = Instantiate(m_text);
        _obj.GetComponent<TextMesh>().text = m_bluebd.transform.localScale.x + "";
        _obj.transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x / 2,
                                                     m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y - 0.5f);

        GameObject _obj1 = Instantiate(m_text);
        _obj1.GetComponent<TextMesh>().text = m_bluebd.transform.localScale.y + "";
        _obj1.transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x + 0.8f,
                                                     m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 0.3f);
    }

    //对练习错误时使用  重生成  新的方法
    private void RedoCurrentTest() {
        // Rebuilds the scene without advancing m_currentTest, so the same targets return. It is
        // only reachable while no animation runs, because MouseActions returns earlier when the
        // lock is set.
        this.m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet input works in two steps: entering a cell previews its block and enables the confirm
    /// button, and pressing confirm commits m_obj2, the last previewed cell.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString) {
        if (sender != this.p_iOSConfirmButton) {
            m_obj = sender;
        }
        string _temp3 = sender.name.Substring(0, 2);
        if (sender != this.p_iOSConfirmButton && _temp3 == "CC" && eventString == "enter") {
            this.ChangeiOSConfirmButton(true);

            // This branch handles no exit events, so the old preview is cleared here before the
            // new block is highlighted.
            MouseExit();
            m_obj = sender;
            MouseEnter(m_obj);
            m_obj2 = m_obj;
        }
        if (sender == this.p_iOSConfirmButton) {
            string _temp4 = m_obj2.name.Substring(0, 2);
            // The lock is set and the button disabled before the coroutine starts, so a second
            // confirm cannot start another animation.
            if (_temp4 == "CC" && eventString == "down") {
                this.m_duringAnimation = true;
                this.ChangeiOSConfirmButton(false);
                this.m_click++;
                MouseDown(m_obj2);
                StartCoroutine(MoveCube(m_obj2));
            }
        }
    }

    /// <summary>
    /// 鼠标点击事件后相应事件
    /// </summary>
    /// <param name="sender">点击的物体</param>
    /// <param name="eventString">物体触发的内部事件</param>
    protected override void MouseActions(GameObject sender, string eventString) {
        // Checked before the base handling, so nothing at all reaches the section while an
        // animation plays.
        if (this.m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);

        // Checked after the base call, so the base class still sees events while the section is
        // blocked.
        if (this.p_blocked) {
            return;
        }

        // Redo is handled before the status-bar filter and the cell checks, and it only fires on a
        // press.
        if (sender == this.p_redo && eventString == "down") {
            RedoCurrentTest();
            this.ChangeiOSConfirmButton(false);
        }
		
        //父物体如果为 "Status Bar"  则 return  不执行下述脚本
        if (sender.transform.parent == this.p_statusBar.transform) {
            return;
        }

        //若为iOS设备  
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
        } else {
            //获取预制件名的短连字符串  判断为可操作对象  即 CC
            string _temp = sender.name.Substring(0, 2);
            if (_temp == "CC") {
                //当鼠标进入时 显示红色
                if (eventString == "enter") {
                    m_obj = sender;
                    MouseEnter(m_obj);
                    m_obj2 = m_obj;
                }
                //当鼠标点击并松开时 乒乓球摆放与铁丝缩放变化 显示绿色
                if (eventString == "down") {
                    // The counter is raised before MoveCube reads it, so the first click is
                    // treated as selection 1.
                    m_click++;
                    m_duringAnimation = true;//避免对快速点击的判断问题 不会有点击的同时输入同一变量值  或 直接停止此动作
                    m_obj2 = sender;
                    MouseDown(m_obj2);
                    StartCoroutine(MoveCube(m_obj2));
                }
                if (eventString == "exit") {
                    MouseExit();
                }
            }
        }
    }

    /// <summary>
    /// 鼠标进入  显示红色
    /// </summary>
    /// <param name="gameobj">实例化预制件</param>
    private void MouseEnter(GameObject gameobj) {
        // Parses the hovered cell's row and column and adds 1 to turn them into counts. For
        // "CC34", j = 4 rows and k = 5 columns, so cells in rows 0–3 and columns 0–4 switch to
        // child 2. Cells outside the block are not touched; MouseExit resets them.
        int j = int.Parse(gameobj.name.Substring(2, 1)) + 1;
        int k = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3)) + 1;

        for (int i = 0; i < j; i++) {
            for (int o = 0; o < k; o++) {
                m_listTopicCube[i * 7 + o].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_listTopicCube[i * 7 + o].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                m_listTopicCube[i * 7 + o].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// 鼠标点击  显示绿色
    /// </summary>
    /// <param name="gameobj">实例化预制件</param>
    private void MouseDown(GameObject gameobj) {
        // Uses the same parsing as MouseEnter. Cells in the chosen block switch to child 0, which
        // marks the committed selection.
        int j = int.Parse(gameobj.name.Substring(2, 1)) + 1;
        int k = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3)) + 1;
        for (int i = 0; i < j; i++) {
            for (int o = 0; o < k; o++) {
                m_listTopicCube[i * 7 + o].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                m_listTopicCube[i * 7 + o].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                m_listTopicCube[i * 7 + o].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        //让所有图块失活 以改变颜色
        for (int i = 0; i < m_listTopicCube.Count; i++) {
            m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled = false;
            m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// 鼠标移出  显示白色
    /// </summary>
    private void MouseExit() {
        // Only cells that still have colliders are reset, so after MouseDown this does nothing and
        // the committed colors stay.
        for (int i = 0; i < m_listTopicCube.Count; i++) {
            if (m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled) {
                m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }



    /// <summary>
    /// 动画环节1：摆乒乓球 当iOS 且在鼠标点击并松开时触发( 点击移动到点击外) 
    /// </summary>
    /// <param name="gameobj">被点击的预制件</param>
    /// <returns></returns>
    private IEnumerator MoveCube(GameObject gameobj) {
        // Parses the chosen cell into a rows and b columns. The coroutine then draws guide lines
        // to one side and to the bottom, labels them a and b, slides them into an a × b = area
        // equation, and flies the product to the area target.
        int a = int.Parse(gameobj.name.Substring(2, 1)) + 1;
        int b = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3)) + 1;

        m_cubeDown = a * b;

        yield return new WaitForSeconds(0.1f);
        //期间变化数据
        for (int i = 0; i < a; i++) {
            // For each chosen row, the start point is the right edge of its last chosen column,
            // found at index 7 * i + b - 1.
            m_listvecStart.Add(new Vector2(m_listTopicCube[7 * i + b - 1].transform.position.x + m_cubeW / 2, m_listTopicCube[7 * i + b - 1].transform.position.y));
        }
        for (int i = 0; i < m_listvecStart.Count; i++) {
            // Every right-side line ends at one common point, 1 unit right of the first start and
            // halfway between the first and last starts vertically, so the a lines converge like a
            // brace.
            m_listvecStop.Add(new Vector2(m_listvecStart[0].x + 1f, (m_listvecStart[0].y + m_listvecStart[m_listvecStart.Count - 1].y) / 2));
        }

        for (int i = 0; i < b; i++) {
            // Adds one start point at the bottom edge of each chosen column in the last chosen
            // row, a - 1.
            m_listvecStart.Add(new Vector2(m_listTopicCube[7 * (a - 1) + i].transform.position.x, m_listTopicCube[7 * (a - 1) + i].transform.position.y - m_cubeH / 2));
        }
        for (int i = 0; i < m_listvecStart.Count; i++) {
            // This loop covers the whole start list, a + b entries, and adds that many copies of
            // one point below the bottom edge, so the stop list ends with 2a + b entries. Starts a
            // to a + b - 1 all pair with copies of that point. For a = 2 and b = 3: 5 starts and 7
            // stops, of which 5 lines are drawn.
            m_listvecStop.Add(new Vector2((m_listvecStart[a].x + m_listvecStart[m_listvecStart.Count - 1].x) / 2, m_listvecStart[m_listvecStart.Count - 1].y - 0.5f));
        }

        yield return new WaitForSeconds(0.1f);

        // Resetting draw lets drawBundleLines configure the canvas again.
        draw = false;
        drawBundleLines();


        yield return new WaitForSeconds(0.2f);
        GameObject _obj = Instantiate(m_text);
        _obj.GetComponent<TextMesh>().text = a + "";
        // The row count a is placed just right of the side convergence point, with its unit as a
        // child so that they move together.
        _obj.transform.position = new Vector2(m_listvecStop[0].x + 0.5f, m_listvecStop[0].y + 0.3f);
        //添加单位  文字的子物体
        GameObject _obj1 = Instantiate(m_meter);
        // A one-digit number gets its unit 0.16 closer than a two-digit number does.
        if (a < 10) {
            _obj1.transform.position = new Vector2(_obj.transform.position.x + 0.62f - 0.16f, _obj.transform.position.y - 0.16f);
        } else {
            _obj1.transform.position = new Vector2(_obj.transform.position.x + 0.62f, _obj.transform.position.y - 0.16f);
        }
        _obj1.transform.parent = _obj.transform;

        m_listText1.Add(_obj);

        GameObject _obj2 = Instantiate(m_text);
        _obj2.GetComponent<TextMesh>().text = b + "";
        // The column count b goes under the bottom convergence point, which is the last stop
        // entry.
        _obj2.transform.position = new Vector2(m_listvecStop[m_listvecStop.Count - 1].x, m_listvecStop[m_listvecStop.Count - 1].y - 0.5f);
        //添加单位  文字的子物体
        GameObject _obj3 = Instantiate(m_meter);
        if (b < 10) {
            _obj3.transform.position = new Vector2(_obj2.transform.position.x + 0.62f - 0.16f, _obj2.transform.position.y - 0.16f);
        } else {
            _obj3.transform.position = new Vector2(_obj2.transform.position.x + 0.62f, _obj2.transform.position.y - 0.16f);
        }
        _obj3.transform.parent = _obj2.transform;


        yield return new WaitForSeconds(0.3f);
        ////框图缩去，数字回归，数字与乘号位置调整
        m_listvecStart.Clear();
        m_listvecStop.Clear();

        //Line Remove
        for (var i = 0; i < ListLines.Count; i++)
        {
            // Uses Vectrosity's list overload to destroy every line in ListLines; the list is
            // cleared afterwards.
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        // Both labels slide into the equation row at y = -5.15. The × sign later appears at
        // -2.165, the midpoint of -3.25 and -1.08, and the = sign at -0.035, between -1.08 and
        // 1.01.
        iTween.MoveTo(_obj, iTween.Hash("x", -3.25f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_obj2, iTween.Hash("x", -1.08f, "y", -5.15f, "time", 0.7f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.95f);
        GameObject _obj4 = Instantiate(m_text);
        _obj4.GetComponent<TextMesh>().text = "×";
        _obj4.transform.position = new Vector2(-2.165f, -5.15f);
        yield return new WaitForSeconds(0.1f);
        GameObject _obj5 = Instantiate(m_text);
        _obj5.GetComponent<TextMesh>().text = "=";
        _obj5.transform.position = new Vector2(-0.035f, -5.15f);


        GameObject _obj6 = Instantiate(m_text);
        _obj6.GetComponent<TextMesh>().text = (a * b) + "";
        _obj6.transform.position = new Vector2(1.01f, -5.15f);
        //添加单位  文字的子物体
        GameObject _obj7 = Instantiate(m_meter);
        // The product's unit gets the superscript "2" because it is an area.
        _obj7.transform.GetChild(0).GetComponent<TextMesh>().text = 2 + "";
        // The product can reach 49, so the unit offset depends on its digit count.
        if (a * b < 10) {
            _obj7.transform.position = new Vector2(_obj6.transform.position.x + 0.62f - 0.16f, _obj6.transform.position.y - 0.16f);
        } else {
            _obj7.transform.position = new Vector2(_obj6.transform.position.x + 0.62f, _obj6.transform.position.y - 0.16f);
        }
        _obj7.transform.parent = _obj6.transform;

        yield return new WaitForSeconds(0.4f);

        // The committed selection number picks the target: selection 1 sends the product to 0.5
        // below the area value at m_listText[1].
        if (m_click == 1) {
            iTween.MoveTo(_obj6, iTween.Hash("x", m_listText[1].transform.position.x, "y", m_listText[1].transform.position.y - 0.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        } else if (m_click == 2) {
            iTween.MoveTo(_obj6, iTween.Hash("x", m_listText[5].transform.position.x, "y", m_listText[5].transform.position.y - 0.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        }
        // The operands and signs shrink to zero scale instead of being destroyed; they go into
        // m_listText1 and are destroyed by NewTest.
        iTween.ScaleTo(_obj, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj2, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj4, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj5, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1.55f);
        m_listText1.Add(_obj);
        m_listText1.Add(_obj2);
        m_listText1.Add(_obj4);
        m_listText1.Add(_obj5);
        m_listText1.Add(_obj6);


        // Compares the player's a × b with this round's target area.
        if (a * b == m_listcubeA[m_currentTest]) {
            // The product rises the last 0.5 units. Just before the tween ends it snaps off-screen
            // and the grey target turns dark, so the target appears to be filled in by the result.
            iTween.MoveTo(_obj6, iTween.Hash("y", m_listText[1].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));

            if (m_click == 1) {
                yield return new WaitForSeconds(0.49f);
                _obj6.transform.position = new Vector2(100, 100);//瞬间移开物体  造成文字正常的效果
                m_listText[1].GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                m_listText[1].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                m_listText[1].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                yield return new WaitForSeconds(0.5f);
                // The perimeter stage starts only after a correct area and reuses the same cell,
                // so it works with the same a and b.
                StartCoroutine(MoveWire(gameobj));

            } else if (m_click == 2) {
                yield return new WaitForSeconds(0.49f);
                _obj6.transform.position = new Vector2(100, 100);
                m_listText[5].GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                m_listText[5].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                m_listText[5].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(MoveWire(gameobj));
            }

        } else {
            // On a mismatch the product turns red, slides back down to the equation row over 2
            // seconds, the beacon is placed just left of it, and the round fails without ever
            // reaching MoveWire.
            _obj6.GetComponent<TextMesh>().color = Color.red;
            _obj6.transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
            _obj6.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo(_obj6, iTween.Hash("y", -5.15f, "time", 2f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2.05f);
            p_beaconMiddle.transform.position = new Vector2(_obj6.transform.position.x - 0.3f, 0);
            Failing();
        }
    }

    /// <summary>
    /// 动画环节2：摆铁丝 当iOS 且在鼠标点击并松开时触发 ( 从点击外移动到点击处外)
    /// </summary>
    /// <param name="gameobj">被点击的预制件</param>
    /// <returns></returns>
    private IEnumerator MoveWire(GameObject gameobj) {
        // Draws the wire outline of the a-by-b block, labels all four sides, forms a + b + a + b,
        // and compares the sum with the round's target perimeter.
        int a = int.Parse(gameobj.name.Substring(2, 1)) + 1;
        int b = int.Parse(gameobj.name.Substring(3, gameobj.name.Length - 3)) + 1;
        m_wireDown = (a + b) * 2;

        // The segments start at zero scale; easeOutBack overshoots slightly before settling at
        // scale 1.
        InitTopicWire(a, b);
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < m_listTopicWire.Count; i++) {
            iTween.ScaleTo(m_listTopicWire[i], iTween.Hash("x", 1f, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        }
        yield return new WaitForSeconds(0.6f);
        //引导线  
        for (int i = 0; i < m_listTopicWire.Count; i++) {
            if (i < m_listTopicWire.Count / 2) {
                if (i < a) {
                    m_listvecStart.Add(new Vector2(m_listTopicWire[i].transform.position.x - 0.1f, m_listTopicWire[i].transform.position.y - m_cubeH / 2));
                } else {
                    m_listvecStart.Add(new Vector2(m_listTopicWire[i].transform.position.x + m_cubeW / 2, m_listTopicWire[i].transform.position.y - 0.1f));
                }
            } else if (i < a + m_listTopicWire.Count / 2) {
                m_listvecStart.Add(new Vector2(m_listTopicWire[i].transform.position.x + 0.1f, m_listTopicWire[i].transform.position.y + m_cubeH / 2));
            } else {
                m_listvecStart.Add(new Vector2(m_listTopicWire[i].transform.position.x - m_cubeW / 2, m_listTopicWire[i].transform.position.y + 0.1f));
            }
        }

        // Each side's lines converge on one point 0.5 outside the midpoint of that side's first
        // and last start. Unlike MoveCube, the stop list has the same length as the start list.
        // For a = 2 and b = 3 the sides use indices 0–1, 2–4, 5–6 and 7–9.
        for (int i = 0; i < m_listvecStart.Count; i++) {
            if (i < m_listvecStart.Count / 2) {
                if (i < a) {
                    m_listvecStop.Add(new Vector2(m_listvecStart[0].x - 0.5f, (m_listvecStart[0].y + m_listvecStart[a - 1].y) / 2));
                } else {
                    m_listvecStop.Add(new Vector2((m_listvecStart[a].x + m_listvecStart[m_listvecStart.Count / 2 - 1].x) / 2, m_listvecStart[i].y - 0.5f));
                }
            } else if (i < a + m_listvecStart.Count / 2) {
                m_listvecStop.Add(new Vector2(m_listvecStart[m_listvecStart.Count / 2].x + 0.5f, (m_listvecStart[m_listvecStart.Count / 2].y + m_listvecStart[a + m_listvecStart.Count / 2 - 1].y) / 2));
            } else {
                m_listvecStop.Add(new Vector2((m_listvecStart[a + m_listvecStart.Count / 2].x + m_listvecStart[m_listvecStart.Count - 1].x) / 2, m_listvecStart[i].y + 0.5f));
            }
        }

        yield return new WaitForSeconds(0.1f);

        draw = false;

        drawBundleLines();

        yield return new WaitForSeconds(0.2f);
        // The four side labels read a on the left (stop 0), b on the bottom (stop a), a on the
        // right (the first stop of the second half) and b on the top (the last stop).
        GameObject _obj = Instantiate(m_text);
        _obj.GetComponent<TextMesh>().text = a + "";
        _obj.transform.position = new Vector2(m_listvecStop[0].x - 0.8f, m_listvecStop[0].y + 0.2f);
        //添加单位  文字的子物体
        GameObject _obj1 = Instantiate(m_meter);
        if (a < 10) {
            _obj1.transform.position = new Vector2(_obj.transform.position.x + 0.62f - 0.16f, _obj.transform.position.y - 0.16f);
        } else {
            _obj1.transform.position = new Vector2(_obj.transform.position.x + 0.62f, _obj.transform.position.y - 0.16f);
        }
        _obj1.transform.parent = _obj.transform;
        m_listText1.Add(_obj);

        GameObject _obj2 = Instantiate(m_text);
        _obj2.GetComponent<TextMesh>().text = b + "";
        _obj2.transform.position = new Vector2(m_listvecStop[a].x, m_listvecStop[a].y - 0.3f);
        //添加单位  文字的子物体
        GameObject _obj3 = Instantiate(m_meter);
        if (b < 10) {
            _obj3.transform.position = new Vector2(_obj2.transform.position.x + 0.62f - 0.16f, _obj2.transform.position.y - 0.16f);
        } else {
            _obj3.transform.position = new Vector2(_obj2.transform.position.x + 0.62f, _obj2.transform.position.y - 0.16f);
        }
        _obj3.transform.parent = _obj2.transform;

        GameObject _obj4 = Instantiate(m_text);
        _obj4.GetComponent<TextMesh>().text = a + "";
        _obj4.transform.position = new Vector2(m_listvecStop[m_listvecStop.Count / 2].x + 0.5f, m_listvecStop[m_listvecStop.Count / 2].y + 0.2f);
        //添加单位  文字的子物体
        GameObject _obj5 = Instantiate(m_meter);
        if (a < 10) {
            _obj5.transform.position = new Vector2(_obj4.transform.position.x + 0.62f - 0.16f, _obj4.transform.position.y - 0.16f);
        } else {
            _obj5.transform.position = new Vector2(_obj4.transform.position.x + 0.62f, _obj4.transform.position.y - 0.16f);
        }
        _obj5.transform.parent = _obj4.transform;

        GameObject _obj6 = Instantiate(m_text);
        _obj6.GetComponent<TextMesh>().text = b + "";
        _obj6.transform.position = new Vector2(m_listvecStop[m_listvecStop.Count - 1].x, m_listvecStop[m_listvecStop.Count - 1].y + 0.7f);
        //添加单位  文字的子物体
        GameObject _obj7 = Instantiate(m_meter);
        if (b < 10) {
            _obj7.transform.position = new Vector2(_obj6.transform.position.x + 0.62f - 0.16f, _obj6.transform.position.y - 0.16f);
        } else {
            _obj7.transform.position = new Vector2(_obj6.transform.position.x + 0.62f, _obj6.transform.position.y - 0.16f);
        }
        _obj7.transform.parent = _obj6.transform;


        yield return new WaitForSeconds(0.3f);
        ////引导框图缩去，数字回归，数字运算
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        //Line Remove
        for (var i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        // Builds a + b + a + b = sum along y = -5.15. The plus signs sit at the midpoints between
        // neighbouring terms; for a = 2 and b = 3 this reads 2 + 3 + 2 + 3 = 10.
        iTween.MoveTo(_obj, iTween.Hash("x", -5.46f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_obj2, iTween.Hash("x", -3.25f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_obj4, iTween.Hash("x", -1.08f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_obj6, iTween.Hash("x", 1.01f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.95f);

        GameObject _obj8 = Instantiate(m_text);
        _obj8.GetComponent<TextMesh>().text = "+";
        _obj8.transform.position = new Vector2(-4.355f, -5.15f);

        GameObject _obj9 = Instantiate(m_text);
        _obj9.GetComponent<TextMesh>().text = "+";
        _obj9.transform.position = new Vector2(-2.165f, -5.15f);

        GameObject _obj10 = Instantiate(m_text);
        _obj10.GetComponent<TextMesh>().text = "+";
        _obj10.transform.position = new Vector2(-0.035f, -5.15f);

        yield return new WaitForSeconds(0.1f);
        GameObject _obj11 = Instantiate(m_text);
        _obj11.GetComponent<TextMesh>().text = "=";
        _obj11.transform.position = new Vector2(2.125f, -5.15f);

        GameObject _obj12 = Instantiate(m_text);
        _obj12.GetComponent<TextMesh>().text = (2 * (a + b)) + "";
        _obj12.transform.position = new Vector2(3.24f, -5.15f);
        //添加单位  文字的子物体
        GameObject _obj13 = Instantiate(m_meter);
        // The sum can reach 28, so the unit offset depends on its digit count.
        if ((a + b) * 2 < 10) {
            _obj13.transform.position = new Vector2(_obj12.transform.position.x + 0.62f - 0.16f, _obj12.transform.position.y - 0.16f);
        } else {
            _obj13.transform.position = new Vector2(_obj12.transform.position.x + 0.62f, _obj12.transform.position.y - 0.16f);
        }
        _obj13.transform.parent = _obj12.transform;

        yield return new WaitForSeconds(0.4f);


        // Selection 1 sends the sum to 0.5 below the perimeter value at m_listText[3].
        if (m_click == 1) {
            iTween.MoveTo(_obj12, iTween.Hash("x", m_listText[3].transform.position.x, "y", m_listText[3].transform.position.y - 0.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        } else if (m_click == 2) {
            iTween.MoveTo(_obj12, iTween.Hash("x", m_listText[7].transform.position.x, "y", m_listText[7].transform.position.y - 0.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        }
        iTween.ScaleTo(_obj, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj2, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj4, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj6, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj8, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj9, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj10, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(_obj11, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1.55f);
        m_listText1.Add(_obj);
        m_listText1.Add(_obj2);
        m_listText1.Add(_obj4);
        m_listText1.Add(_obj6);
        m_listText1.Add(_obj8);
        m_listText1.Add(_obj9);
        m_listText1.Add(_obj10);
        m_listText1.Add(_obj11);
        m_listText1.Add(_obj12);


        if (m_click == 1) {
            // A match fills the perimeter target the same way the area was filled, then reports
            // the round as passed.
            if (2 * (a + b) == m_listcubeP1[m_currentTest]) {
                iTween.MoveTo(_obj12, iTween.Hash("y", m_listText[3].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.49f);
                _obj12.transform.position = new Vector2(100, 100);//瞬间移开物体  造成文字正常的效果
                m_listText[3].GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                m_listText[3].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                m_listText[3].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                yield return new WaitForSeconds(0.2f);
                //数字上升  且上升后文字  单位  运算符号 颜色恢复  直至场景1穿出圈圈  场景2出现   
                PassTrouble();
            } else {
                // A mismatch repeats the failure animation used for the area, then reports
                // failure.
                _obj12.GetComponent<TextMesh>().color = Color.red;
                _obj12.transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
                _obj12.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(_obj12, iTween.Hash("y", -5.15f, "time", 2f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(2.05f);
                p_beaconMiddle.transform.position = new Vector2(_obj12.transform.position.x - 0.3f, 0);
                Failing();
            }
        } else if (m_click == 2) {
            if (2 * (a + b) == m_listcubeP2[m_currentTest]) {
                iTween.MoveTo(_obj12, iTween.Hash("y", m_listText[7].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.49f);
                _obj12.transform.position = new Vector2(100, 100);//瞬间移开物体  造成文字正常的效果
                m_listText[7].GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                m_listText[7].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                m_listText[7].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 41, 41, 255);
                yield return new WaitForSeconds(0.2f);
                //数字上升  且上升后文字  单位  运算符号 颜色恢复  直至场景1穿出圈圈  场景2出现    
                m_duringAnimation = true;
                PassTrouble();
            } else {
                _obj12.GetComponent<TextMesh>().color = Color.red;
                _obj12.transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
                _obj12.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(_obj12, iTween.Hash("y", -5.15f, "time", 2f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(2.05f);
                p_beaconMiddle.transform.position = new Vector2(_obj12.transform.position.x - 0.3f, 0);  
                Failing();
            }
        }
    }


    /// <summary>
    /// 页面刷新(正确)
    /// </summary>
    private void PassTrouble() {
        // The lock stays set, so no input is accepted until NewTest rebuilds the scene.
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// 页面刷新(错误)
    /// </summary>
    private void Failing() {
        // Keeps the lock set and records the wrong answer before finishing.
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }

    private void InitAllfont() {
        // The font is set on the prefab itself, so every text instance cloned from it afterwards
        // uses it.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    protected override void NewTest() {
        // Every list is destroyed and cleared before BuildSectionUI repopulates it. Otherwise new
        // entries would be appended after the old ones and fixed indices such as m_listText[1]
        // would point at stale objects.
        DesstroyList(m_listTopicCube);
        DesstroyList(m_listTopicWire);
        DesstroyList(m_listCubeY);
        DesstroyList(m_listText);
        DesstroyList(m_listWire);
        DesstroyList(m_listPole);
        DesstroyList(m_listText1);
        Destroy(m_bj);
        Destroy(m_cube);
        Destroy(m_bluebd);
        Destroy(m_pole);
        Destroy(m_text);
        Destroy(m_wire);
        Destroy(m_number);
        Destroy(m_bd);
        Destroy(m_meter);

        this.m_wirew = 0;
        this.m_cubeW = 0;
        this.m_cubeH = 0;
        this.m_click = 0;
        this.m_cubeDown = 0;
        this.m_wireDown = 0;
        // This is the only place that releases the input lock.
        this.m_duringAnimation = false;

        // The rebuild reads m_currentTest, so the round after a pass shows the next targets, while
        // after a failure the same ones return.
        BuildSectionUI();

        // The confirm button stays hidden until a cell is previewed again.
        this.ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// 销毁列表内容
    /// </summary>
    private void DesstroyList(List<GameObject> list) {
        // Destroys each object and then clears the list, so the list can be refilled from index 0.
        for (int i = 0; i < list.Count; i++) {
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
    /// Success advances the round and reports progress as rounds done over seven, so a third
    /// success reports 3 / 7 ≈ 0.43. Failure leaves m_currentTest unchanged.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            this.m_currentTest++;
            float _progress = (float)this.m_currentTest / (float)this.m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(_progress);
        } else {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();

    }

    /// <summary>
    /// Removes any lines still drawn, then draws one line per start point to the stop point at the
    /// same index. The stop list therefore needs at least as many entries as the start list.
    /// </summary>
    private void drawBundleLines() {
        for (var i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (var i = 0; i < m_listvecStart.Count; i++) {
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];
            // Each line is 0.05 wide, uses the section's default material, and is drawn
            // immediately in dark grey.
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(43, 42, 42, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // Runs only when draw has been reset and an object named VectorCanvas exists. It switches
        // that canvas to world space so the lines use scene coordinates, then sets draw so the
        // setup is not repeated until the next reset.
        if (GameObject.Find("VectorCanvas") && !draw) {
            draw = true;
            GameObject en = GameObject.Find("VectorCanvas");
            en.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;       //  背景条的半透明界面的层级
            en.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
}
