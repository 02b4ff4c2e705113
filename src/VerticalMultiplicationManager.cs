/*
 * Runs one two-digit by two-digit vertical multiplication exercise at a time. Each of seven tests
 * draws two numbers from 10 to 99 and lays out a grid of answer cells, which the player fills in a
 * fixed order by clicking swaying digit tiles 0 to 9. Start loads prefabs, draws every test's
 * numbers and tile positions up front and builds the first board; NewTest tears the board down and
 * rebuilds it for m_currentTest. A click goes through MouseActions to MouseDown, which locks input
 * and starts ContinueClick; that coroutine checks the digit, advances m_clickNum along
 * m_inputButton, and either unlocks input or plays the closing sequence and NewScene. Update sways
 * the tiles using m_struct, which the hover, click and return-cycle methods switch on and off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class VerticalMultiplicationManager : SectionManager
{
    /// <summary>
    /// Root for m_sizi, m_kuang and the clones built on them; it slides as one block, and NewTest
    /// destroys it with everything under it.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// Root for the ten digit tiles, moved and destroyed apart from m_parent; it is already
    /// destroyed once a board is completed, hence the null checks in NewScene and NewTest.
    /// </summary>
    private GameObject m_buttonParent;

    /// <summary>
    /// The board instance: factor digits, row labels, lines and answer cells named row_column,
    /// where column 0 is the ones place.
    /// </summary>
    private GameObject m_kuang;
    /// <summary>
    /// Digit clone in flight for the current click; ContinueClick moves and checks it.
    /// </summary>
    private GameObject m_moveText;
    private GameObject m_sizi;

    /// <summary>
    /// The ten digit tiles; list index, GameObject name and shown digit are the same number, and
    /// the name is parsed back into the index of m_struct.
    /// </summary>
    private List<GameObject> m_buttonNum = new List<GameObject>();
    /// <summary>
    /// Answer cells in the order the player must fill them, built row by row in BuildSectionUI and
    /// walked by m_clickNum.
    /// </summary>
    private List<GameObject> m_inputButton = new List<GameObject>();
    /// <summary>
    /// Digit clones flown into cells; cleared when a row is finished correctly, so it normally
    /// holds only the digits of the row being entered.
    /// </summary>
    private List<GameObject> m_moveTexts = new List<GameObject>();

    /// <summary>
    /// Index of the test whose numbers and tile positions are used; it advances only on success in
    /// NewScene, so a failed test comes back with the same numbers.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Number of tests, the length of every per-test array and the denominator of the progress
    /// fraction.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Set true by each build and false on the first wrong digit; once false it stays false for the
    /// rest of the test.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock: MouseActions drops every event while true. Set during the slide-in and by
    /// MouseDown; cleared by Click, by ContinueClick before the next cell, and by NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Chooses the board layout, which row labels show and the order in which cells are filled.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Per-test first factor, 10 to 99; its ones go to text0_0 and its tens to text0_1.
    /// </summary>
    private int[] m_Num;
    /// <summary>
    /// Per-test second factor, 10 to 99, shown in text1_0 and text1_1.
    /// </summary>
    private int[] m_Num1;
    /// <summary>
    /// Per-test home positions of the ten tiles, indexed [test][digit].
    /// </summary>
    private Vector3[][] m_buttonPos;
    /// <summary>
    /// Per-test 0 or 1; at level 0 it picks which rows are given and which must be entered.
    /// </summary>
    private int[] m_hide;

    /// <summary>
    /// Index into m_inputButton of the cell the next click fills.
    /// </summary>
    private int m_clickNum;

    /// <summary>
    /// Sway state of one tile. It is a struct held in a List, whose indexer returns a copy, so
    /// every change builds a whole new value and stores it back.
    /// </summary>
    private struct _struc
    {
        /// <summary>
        /// Centre of the sway; the tile moves between _isPos.x - _isDis and _isPos.x + _isDis.
        /// </summary>
        public Vector3 _isPos;
        /// <summary>
        /// Point MoveUp brings the tile back to; set to the same value as _isPos.
        /// </summary>
        public Vector3 _endPos;
        /// <summary>
        /// Direction: true moves left, false moves right.
        /// </summary>
        public bool _dise;
        /// <summary>
        /// Sway runs only while true; off while the tile is hovered or going through its return
        /// cycle.
        /// </summary>
        public bool _isMove;
        /// <summary>
        /// Sway speed in units per second, 0.05 to 0.1.
        /// </summary>
        public float _speed;
        /// <summary>
        /// Half-width of the sway, 0.1 to 0.3.
        /// </summary>
        public float _isDis;
    }

    /// <summary>
    /// One entry per tile, at the same index as in m_buttonNum.
    /// </summary>
    private List<_struc> m_struct = new List<_struc>();


    /// <summary>
    /// Prefabs loaded by LoadAssetBundle and instantiated by the build methods.
    /// </summary>
    private GameObject m_BK;
    private GameObject m_BK_1;
    private GameObject m_numPrefab;
    /// <summary>
    /// Tile pressed on a tablet, held until the release that commits it.
    /// </summary>
    private GameObject m_iosClickObj;
    private GameObject m_KuangPrefab;
    private GameObject m_siziPrefab;

    private Assembly assembly;

    /// <summary>
    /// The order matters: InitGameVariables needs the loaded background prefabs, and BuildSectionUI
    /// needs the numbers and positions drawn there.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// Sways each tile about its home x. Example: _isPos.x 2.0, _isDis 0.2 and _speed 0.08 take a
    /// tile from 2.0 to 2.2 in 2.5 seconds, where it turns back toward 1.8.
    /// </summary>
    void Update()
    {
        // Nothing sways while p_blocked is set, and the count check keeps the loop from reading
        // m_struct for a tile with no entry.
        if (!p_blocked && m_struct.Count == m_buttonNum.Count)
        {
            for (int b = 0; b < m_buttonNum.Count; b++)
            {
                if (m_struct[b]._isMove)
                {
                    if (m_buttonNum[b] != null)
                    {
                        if (m_struct[b]._dise)
                            m_buttonNum[b].transform.Translate(Vector3.left * Time.deltaTime * m_struct[b]._speed);
                        else
                            m_buttonNum[b].transform.Translate(Vector3.right * Time.deltaTime * m_struct[b]._speed);
                        // Crossing either edge flips _dise; the whole struct is rebuilt because a
                        // field of the List's copy can't be set in place.
                        if (m_buttonNum[b].transform.position.x < m_struct[b]._isPos.x - m_struct[b]._isDis)
                        {
                            _struc _temp = new _struc();
                            _temp._dise = !m_struct[b]._dise;
                            _temp._endPos = m_struct[b]._endPos;
                            _temp._isDis = m_struct[b]._isDis;
                            _temp._isMove = m_struct[b]._isMove;
                            _temp._isPos = m_struct[b]._isPos;
                            _temp._speed = m_struct[b]._speed;
                            m_struct[b] = _temp;
                        }
                        if (m_buttonNum[b].transform.position.x > m_struct[b]._isPos.x + m_struct[b]._isDis)
                        {
                            _struc _temp = new _struc();
                            _temp._dise = !m_struct[b]._dise;
                            _temp._endPos = m_struct[b]._endPos;
                            _temp._isDis = m_struct[b]._isDis;
                            _temp._isMove = m_struct[b]._isMove;
                            _temp._isPos = m_struct[b]._isPos;
                            _temp._speed = m_struct[b]._speed;
                            m_struct[b] = _temp;
                        }
                    }
                }
            }
        }
    }

    //Load Asset Bundle
    protected override void LoadAssetBundle()
    {
        // The font is set on the prefab assets, so every instance made from them afterwards
        // carries it.
        Font _font = ResourceManager.Instance.defaultChineseFont;

        //背景板
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_bg_0");
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section5_bg_1");

        m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Num");
        // A TextMesh draws with its MeshRenderer's material, so the material is switched to the
        // font's together with the font.
        m_numPrefab.transform.Find("text").GetComponent<TextMesh>().font = _font;
        m_numPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = _font.material;

        //框框
        m_KuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Kuang");
        // Covers the X label, the row labels text0 to text3 and their "text" children, and the
        // four factor digits text0_0, text0_1, text1_0 and text1_1.
        SetFont(m_KuangPrefab.transform.Find("X"), _font);
        for (int i = 0; i < 4; i++)
        {
            SetFont(m_KuangPrefab.transform.Find("text" + i), _font);
            SetFont(m_KuangPrefab.transform.Find("text" + i).Find("text"), _font);
            if (i < 2)
            {
                SetFont(m_KuangPrefab.transform.Find("text" + i + "_" + 0), _font);
                SetFont(m_KuangPrefab.transform.Find("text" + i + "_" + 1), _font);
            }
        }

        //字
        m_siziPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_sizi");
    }

    /// <summary>
    /// Sets the font and its material on one TextMesh; the transform must carry both a TextMesh and
    /// a MeshRenderer.
    /// </summary>
    private void SetFont(Transform T, Font font)
    {
        T.GetComponent<TextMesh>().font = font;
        T.GetComponent<MeshRenderer>().material = font.material;
    }

    protected override void InitGameVariables()
    {
        // Read once here; later rebuilds through NewTest keep this level.
        m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new int[m_maxTest];
        m_Num1 = new int[m_maxTest];
        m_hide = new int[m_maxTest];
        m_buttonPos = new Vector3[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its upper bound, so the factors are 10 to 99 and
            // m_hide is 0 or 1.
            m_Num[i] = Random.Range(10, 100);
            m_Num1[i] = Random.Range(10, 100);
            m_hide[i] = Random.Range(0, 2);
            // A test whose pair equals the previous one is drawn again: i-- undoes the loop's i++.
            if (i > 0 && m_Num[i] == m_Num[i - 1] && m_Num1[i] == m_Num1[i - 1])
                i--;
        }
        for (int i = 0; i < m_maxTest; i++)
        {
            // Ten tile positions per test in x -7.2 to -2.2 and y -4 to 2, each at least 1.5 from
            // the ones before it.
            m_buttonPos[i] = new Vector3[10];
            for (int j = 0, draws = 0; j < 10; j++)
            {
                m_buttonPos[i][j] = new Vector3(-7.2f + Random.Range(0.0f, 5.0f), -4 + Random.Range(0.0f, 6.0f), 0.0f);
                // Each earlier tile closer than 1.5 steps j back once, so the slot is redrawn next
                // pass; a draw close to two tiles also sends the slot before it back for another
                // draw.
                for (int k = 0; k < j; k++)
                    if (Vector3.Distance(m_buttonPos[i][j], m_buttonPos[i][k]) < 1.5f)
                        j--;
                // Tiles that leave no room for the next one are all drawn again.
                if (++draws % 1000 == 0)
                    j = -1;
            }
        }

        // The scene object named Background takes m_BK's sprite, and a clone of m_BK_1 is placed
        // at y 5.6.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        GameObject _BK = Instantiate(m_BK_1);
        _BK.transform.position = new Vector3(0.0f, 5.6f);
    }
    
    /// <summary>
    /// Builds the board for m_currentTest: the tiles, the cell grid with hidden answer digits and
    /// the ordered list of cells to fill, then slides m_parent in from x 8.5 and unlocks input when
    /// the slide ends.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");
        m_buttonParent = new GameObject("button");

        //布置字
        m_sizi = Instantiate(m_siziPrefab);
        m_sizi.transform.position = new Vector3(6.0f, 0.45f);
        m_sizi.transform.SetParent(m_parent.transform);


        for (int i = 0; i < 10; i++)
        {
            // The tile's name is its digit and its index here and in m_struct.
            m_buttonNum.Add(Instantiate(m_numPrefab));
            m_buttonNum[i].transform.position = m_buttonPos[m_currentTest][i];
            m_buttonNum[i].transform.SetParent(m_buttonParent.transform);
            m_buttonNum[i].name = i.ToString();
            m_buttonNum[i].transform.Find("text").GetComponent<TextMesh>().text = m_buttonNum[i].name;

            //布置动画Struct
            _struc _temp;
            _temp = new _struc();
            // Home point from m_buttonPos; the tile starts at y -7 below it and rises through
            // MoveDown, MoveUp and IsMove, which then turns its sway on.
            _temp._isPos = m_buttonNum[i].transform.position;
            _temp._endPos = m_buttonNum[i].transform.position;
            // Even odds of starting left or right.
            if (Random.Range(0, 10) < 5)
                _temp._dise = false;
            else
                _temp._dise = true;
            _temp._isMove = false;
            _temp._speed = Random.Range(0.05f, 0.1f);
            _temp._isDis = Random.Range(0.1f, 0.3f);
            m_buttonNum[i].transform.position = new Vector3(_temp._isPos.x, -7.0f);
            m_struct.Add(_temp);
            MoveDown(m_buttonNum[i]);

            m_buttonNum[i].AddComponent<BoxCollider2D>();
            m_buttonNum[i].AddComponent<OnMouseAction>();
        }

        //布置框框
        m_kuang = Instantiate(m_KuangPrefab);
        m_kuang.transform.position = new Vector3(2.5f, -1);
        m_kuang.transform.SetParent(m_parent.transform);
        // Factor digits, ones in _0 and tens in _1. Example: m_Num 47 and m_Num1 36 give text0_0
        // "7", text0_1 "4", text1_0 "6", text1_1 "3".
        m_kuang.transform.Find("text0" + "_" + 0).GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
        m_kuang.transform.Find("text0" + "_" + 1).GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
        m_kuang.transform.Find("text1" + "_" + 0).GetComponent<TextMesh>().text = (m_Num1[m_currentTest] % 10).ToString();
        m_kuang.transform.Find("text1" + "_" + 1).GetComponent<TextMesh>().text = (m_Num1[m_currentTest] / 10).ToString();

        int _Num0;
        // _Num0 is the number of rows built: 5 below level 3, 3 from level 3 up.
        if (m_currentLevel < 3)
            _Num0 = 5;
        else
            _Num0 = 3;
        // Three-row layout: rows 3 and 4 are hidden, line2 moves up two row spacings, and row 2 is
        // set as far under the moved line as row 4 was under the old one, so row 2 holds the
        // total.
        if (_Num0 == 3)
        {
            for (int i = 3; i < 5; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    m_kuang.transform.Find(i + "_" + j).gameObject.SetActive(false);
                }
            }
            float _SizeY = m_kuang.transform.Find("0_0").position.y - m_kuang.transform.Find("1_0").position.y;
            float _SizeY2 = m_kuang.transform.Find("line2").position.y - m_kuang.transform.Find("4_0").position.y;
            m_kuang.transform.Find("line2").position = new Vector3(m_kuang.transform.Find("line2").position.x,m_kuang.transform.Find("line2").position.y + _SizeY * 2);
            for (int i = 0; i < 4; i++)
            {
                m_kuang.transform.Find("2_" + i).position = new Vector3(m_kuang.transform.Find("2_" + i).position.x, m_kuang.transform.Find("line2").position.y - _SizeY2);
            }
            m_kuang.transform.Find("text3").gameObject.SetActive(false);
        }
        // Builds each row's answer string _temp and its label. With 47 and 36 below level 3: row 0
        // is 7×6 = 42 labelled "6×7", row 1 is 7×30 = 210, row 2 is 40×6 = 240, row 3 is 40×30 =
        // 1200, and row 4 is the total 1692, the sum of the four. From level 3 up: row 0 is 7×36 =
        // 252, row 1 is 40×36 = 1440, row 2 is 1692.
        for (int i = 0; i < _Num0; i++)
        {
            string _temp = string.Empty;
            if (i == 0)
            {
                if (m_currentLevel < 3)
                {
                    _temp = (m_Num[m_currentTest] % 10 * (m_Num1[m_currentTest] % 10)).ToString();
                    m_kuang.transform.Find("text0").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] % 10).ToString() + "×" + (m_Num[m_currentTest] % 10).ToString();
                }
                else
                {
                    _temp = (m_Num[m_currentTest] % 10 * m_Num1[m_currentTest]).ToString();
                    m_kuang.transform.Find("text0").GetComponent<TextMesh>().text = (m_Num1[m_currentTest]).ToString() + "×" + (m_Num[m_currentTest] % 10).ToString();
                }
                // Each label is lined up with its row's first cell; from level 2 up labels 0 to 2
                // start hidden, and ContinueClick's failure path shows the one for a wrong row.
                m_kuang.transform.Find("text0").position = new Vector3(m_kuang.transform.Find("text0").position.x, m_kuang.transform.Find("0_0").position.y);
                if (m_currentLevel >= 2)
                    m_kuang.transform.Find("text0").gameObject.SetActive(false);
            }
            if (i == 1)
            {
                if (m_currentLevel < 3)
                {
                    _temp = (m_Num[m_currentTest] % 10 * (m_Num1[m_currentTest] / 10 * 10)).ToString();
                    m_kuang.transform.Find("text1").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] / 10 * 10).ToString() + "×" + (m_Num[m_currentTest] % 10).ToString();
                }
                else
                {
                    _temp = (m_Num[m_currentTest] / 10 * 10 * m_Num1[m_currentTest]).ToString();
                    m_kuang.transform.Find("text1").GetComponent<TextMesh>().text = (m_Num1[m_currentTest]).ToString() + "×" + (m_Num[m_currentTest] / 10 * 10).ToString();
                }
                m_kuang.transform.Find("text1").position = new Vector3(m_kuang.transform.Find("text1").position.x, m_kuang.transform.Find("1_0").position.y);
                if (m_currentLevel >= 2)
                    m_kuang.transform.Find("text1").gameObject.SetActive(false);
            }
            if (i == 2)
            {
                if (m_currentLevel < 3)
                {
                    _temp = (m_Num[m_currentTest] / 10 * 10 * (m_Num1[m_currentTest] % 10)).ToString();
                    m_kuang.transform.Find("text2").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] % 10).ToString() + "×" + (m_Num[m_currentTest] / 10 * 10).ToString();
                }
                else
                {
                    _temp = (m_Num[m_currentTest] * m_Num1[m_currentTest]).ToString();
                }
                m_kuang.transform.Find("text2").position = new Vector3(m_kuang.transform.Find("text2").position.x, m_kuang.transform.Find("2_0").position.y);
                if (m_currentLevel >= 2)
                    m_kuang.transform.Find("text2").gameObject.SetActive(false);
            }
            if (i == 3)
            {
                _temp = (m_Num[m_currentTest] / 10 * 10 * (m_Num1[m_currentTest] / 10 * 10)).ToString();
                // text3 shows below level 2 and is hidden at level 2; from level 3 up the
                // three-row layout already hid it.
                m_kuang.transform.Find("text3").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] / 10 * 10).ToString() + "×" + (m_Num[m_currentTest] / 10 * 10).ToString();
                if(m_currentLevel == 2)
                    m_kuang.transform.Find("text3").gameObject.SetActive(false);
            }
            if (i == 4)
            {
                _temp = (m_Num[m_currentTest] * m_Num1[m_currentTest]).ToString();
            }


            // From level 3 up, and for the total row at every level, cells are entered right to
            // left, ones first, like column addition; every cell holding a digit is asked.
            if (m_currentLevel > 2 || i > 3)
            {
                for (int j = 0; j < 4; j++)
                {
                    GameObject _SiZi = Instantiate(m_numPrefab.transform.Find("text").gameObject);
                    _SiZi.name = "text";
                    GameObject _Kuang = m_kuang.transform.Find(i + "_" + j).gameObject;
                    _SiZi.transform.SetParent(_Kuang.transform);
                    _SiZi.transform.position = _Kuang.transform.position;
                    // Digit j counts from the right, so with 210 row i gets '0' in i_0, '1' in i_1
                    // and '2' in i_2, and i_3 is hidden.
                    if (j < _temp.Length)
                    {
                        _SiZi.GetComponent<TextMesh>().text = _temp[_temp.Length - 1 - j].ToString();
                    }
                    else
                    {
                        _Kuang.SetActive(false);
                    }
                    // The answer digit stays hidden until it is entered correctly or revealed; the
                    // cell is the target of the flown digit.
                    _SiZi.SetActive(false);
                    if (j < _temp.Length)
                    {
                        m_inputButton.Add(_Kuang);
                    }
                }
            }
            else
            {
                // Partial-product rows below level 3 are entered left to right, highest digit
                // first, since j runs down from 3.
                for (int j = 3; j >= 0; j--)
                {
                    GameObject _SiZi = Instantiate(m_numPrefab.transform.Find("text").gameObject);
                    _SiZi.name = "text";
                    GameObject _Kuang = m_kuang.transform.Find(i + "_" + j).gameObject;
                    _SiZi.transform.SetParent(_Kuang.transform);
                    _SiZi.transform.position = _Kuang.transform.position;
                    if (j < _temp.Length)
                    {
                        _SiZi.GetComponent<TextMesh>().text = _temp[_temp.Length - 1 - j].ToString();
                    }
                    else
                    {
                        _Kuang.SetActive(false);
                    }
                    // At level 0 only some rows are asked: m_hide 1 asks rows 0, 2 and 4 and shows
                    // rows 1 and 3 with their cell frames off; m_hide 0 asks rows 1, 3 and 4. At
                    // levels 1 and 2 every row is asked.
                    if (m_currentLevel == 0)
                    {
                        if (m_hide[m_currentTest] == 1)
                        {
                            if (i == 0 || i == 2 || i == 4)
                            {
                                _SiZi.SetActive(false);
                                if (j < _temp.Length)
                                {
                                    m_inputButton.Add(_Kuang);
                                }
                            }
                            else
                            {
                                _Kuang.GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                        else
                        {
                            if (i == 1 || i == 3 || i == 4)
                            {
                                _SiZi.SetActive(false);
                                if (j < _temp.Length)
                                {
                                    m_inputButton.Add(_Kuang);
                                }
                            }
                            else
                            {
                                _Kuang.GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    else
                    {
                        _SiZi.SetActive(false);
                        if (j < _temp.Length)
                        {
                            m_inputButton.Add(_Kuang);
                        }
                    }
                }
            }
        }
        // The total row always adds its cells, so m_inputButton is never empty here; its first
        // cell gets the "enter" marker.
        m_clickNum = 0;
        m_inputButton[0].transform.Find("enter").gameObject.SetActive(true);

        if (ResourceManager.Instance.isTablet) ChangeiOSConfirmButton(false);
        // Each build starts the test as correct; RedoCurrentTest clears this again afterwards.
        m_currentTestIsCorrect = true;
        p_player.SetActive(false);
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        p_player.transform.position = new Vector3(-9f, -1.7f, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
        // Input stays locked until the slide below ends.
        m_duringAnimation = true;

        m_parent.transform.position = new Vector3(8.5f, 0, 0);
        // iTween calls the oncomplete method by name on this GameObject, so Click, MoveUp and
        // IsMove must keep those names.
        iTween.MoveTo(m_parent, iTween.Hash("x", 0, "easeType", "linear", "time", 1.5f, "oncomplete", "Click", "onCompleteTarget", this.gameObject));
    }

    private void Click()
    {
        m_duringAnimation = false;
    }

    /// <summary>
    /// On desktop, enter, exit and down map straight to hover, unhover and click. On a tablet a
    /// press hovers the tile and remembers it, leaving it unhovers and forgets it, and a release
    /// clicks the remembered tile.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Events are dropped while locked, before the base class sees them.
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked) return;
        if (sender == p_redo && eventString == "down") RedoCurrentTest();
        // Anything past this point is handled as a digit tile, since the handlers parse
        // sender.name into an index of m_struct.
        if (sender.transform.transform.parent == p_statusBar.transform) return;

        if (!ResourceManager.Instance.isTablet)
        {
            if (eventString == "enter") MouseEnter(sender);
            if (eventString == "exit") MouseExit(sender);
            if (eventString == "down") MouseDown(sender);
        }
        else
        {
            if (eventString == "down")
            {
                // A new press first unhovers the previously pressed tile.
                if (m_iosClickObj) MouseExit(m_iosClickObj);
                m_iosClickObj = sender;
                MouseEnter(sender);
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
                // The release commits the remembered tile, whichever object reports the release.
                if (m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
    }
    /// <summary>
    /// Stops the tile's sway and enlarges it to 1.1 while hovered.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        _struc _temp;
        _temp._dise = m_struct[int.Parse(sender.name)]._dise;
        _temp._endPos = m_struct[int.Parse(sender.name)]._endPos;
        _temp._isDis = m_struct[int.Parse(sender.name)]._isDis;
        _temp._isMove = false;
        _temp._isPos = m_struct[int.Parse(sender.name)]._isPos;
        _temp._speed = m_struct[int.Parse(sender.name)]._speed;
        m_struct[int.Parse(sender.name)] = _temp;
        sender.transform.localScale = new Vector3(1.1f, 1.1f, 1);
    }
    /// <summary>
    /// Restarts the sway and restores scale 1.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        _struc _temp;
        _temp._dise = m_struct[int.Parse(sender.name)]._dise;
        _temp._endPos = m_struct[int.Parse(sender.name)]._endPos;
        _temp._isDis = m_struct[int.Parse(sender.name)]._isDis;
        _temp._isMove = true;
        _temp._isPos = m_struct[int.Parse(sender.name)]._isPos;
        _temp._speed = m_struct[int.Parse(sender.name)]._speed;
        m_struct[int.Parse(sender.name)] = _temp;
        sender.transform.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// Takes one digit: locks input, flies a clone of the tile's digit toward the current cell,
    /// hides the tile's own digit and sends the tile through MoveDown's shrink, rise and sway
    /// cycle. The clone is parented to the cell, so it leaves with the board.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;
        m_moveText = Instantiate(sender.transform.Find("text").gameObject);
        m_moveTexts.Add(m_moveText);
        m_moveText.transform.localScale = new Vector3(1, 1, 1);
        m_moveText.transform.position = sender.transform.position;
        m_moveText.transform.SetParent(m_inputButton[m_clickNum].transform);
        sender.transform.Find("text").gameObject.SetActive(false);

        MoveDown(sender);

        StartCoroutine(ContinueClick());
    }

    /// <summary>
    /// m_struct is emptied with m_buttonNum because BuildSectionUI appends ten entries to each and
    /// Update needs the counts to match. Flown digits are children of cells under m_parent, so
    /// destroying m_parent removes them too.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        if (m_buttonParent) Destroy(m_buttonParent);
        m_buttonNum.Clear();
        m_inputButton.Clear();
        m_moveTexts.Clear();
        m_struct.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the same test and marks it wrong, so NewScene takes the failure path when this
    /// round ends.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet) ChangeiOSConfirmButton(false);
        // The flag is cleared after the rebuild, because BuildSectionUI sets it to true.
        NewTest();
        m_currentTestIsCorrect = false;
    }

    /// <summary>
    /// Places p_beaconMiddle at x -1.1 before the base failure handling runs.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        p_beaconMiddle.transform.position = new Vector3(-1.1f, 0.0f, 0.0f);
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Hands control back to the base class once the closing animation has run.
    /// </summary>
    private void Finish()
    {
        base.OnTestFinished();
    }

    /// <summary>
    /// Finishes one click: lands the digit, checks it, closes a row or the whole board, and either
    /// unlocks input for the next cell or starts NewScene.
    /// </summary>
    private IEnumerator ContinueClick()
    {
        // The flight takes 1 second; the wait below is slightly longer, so the check runs after
        // the digit lands.
        iTween.MoveTo(m_moveText, iTween.Hash("position", m_inputButton[m_clickNum].transform.position, "easeType", "linear", "time", 1.0f));

        yield return new WaitForSeconds(1.1f);

        m_inputButton[m_clickNum].transform.Find("enter").gameObject.SetActive(false);
        m_inputButton[m_clickNum].GetComponent<SpriteRenderer>().enabled = false;

        // Compares the flown digit with the cell's hidden answer; one mismatch marks the whole
        // test wrong.
        if (m_moveText.GetComponent<TextMesh>().text != m_inputButton[m_clickNum].transform.Find("text").GetComponent<TextMesh>().text)
        {
            m_currentTestIsCorrect = false;
        }

        // A cell ends its row when the next cell in m_inputButton has a different prefix before
        // '_'. A wrong test stops at the end of the row holding the mistake, unless that row is
        // the last one.
        if (!m_currentTestIsCorrect && m_clickNum < m_inputButton.Count - 1 && m_inputButton[m_clickNum].name.Split('_')[0] != m_inputButton[m_clickNum + 1].name.Split('_')[0])
        {
            // Shows the row's label and works out its product from the "a×b" text. Example: "30×7"
            // gives 210, so the label reads "30×7＝210" while its child blinks "≠" in red three
            // times, 1.2 seconds in all, before settling on "＝".
            m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).gameObject.SetActive(true);
            string _temp = m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).GetComponent<TextMesh>().text;
            int _temp1 = int.Parse(_temp.Split('×')[0]) * int.Parse(_temp.Split('×')[1]);
            m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).GetComponent<TextMesh>().text = _temp + "＝" + _temp1.ToString();
            m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().text = "≠";
            Color _Color = m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().color ;
            for (int i = 0; i < 3; i++)
            {
                m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().color = new Color(1, 0, 0, 1);
                yield return new WaitForSeconds(0.2f);
                m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().color = _Color;
                yield return new WaitForSeconds(0.2f);
            }
            m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().text = "＝";
            // Reveals the correct digits in as many cells of the row as digits were entered, from
            // the ones cell up, and drops the player's red digits to y -4.6.
            for (int i = 0; i < m_moveTexts.Count; i++)
            {
                m_kuang.transform.Find(m_inputButton[m_clickNum].name.Split('_')[0] + "_" + i).Find("text").gameObject.SetActive(true);
                m_moveTexts[i].GetComponent<TextMesh>().color = new Color(1, 0 , 0 , 1);
                iTween.MoveTo(m_moveTexts[i], iTween.Hash("y", -4.6f, "easeType", "linear", "time", 1.0f));
            }
            yield return new WaitForSeconds(1.0f);
            StartCoroutine(NewScene());
        }
        else
        {
            if (m_currentTestIsCorrect)
            {
                // A correct digit appears in its cell. At the end of a row the flown clones are
                // destroyed, so m_moveTexts starts empty for the next row.
                m_inputButton[m_clickNum].transform.Find("text").gameObject.SetActive(true);
                if (m_clickNum < m_inputButton.Count - 1 && m_inputButton[m_clickNum].name.Split('_')[0] != m_inputButton[m_clickNum + 1].name.Split('_')[0])
                {
                    for (int i = 0; i < m_moveTexts.Count; i++)
                    {
                        m_kuang.transform.Find(m_inputButton[m_clickNum].name.Split('_')[0] + "_" + i).Find("text").gameObject.SetActive(true);
                        Destroy(m_moveTexts[i]);
                    }
                    m_moveTexts.Clear();
                }
            }
            m_clickNum++;

            if (m_clickNum < m_inputButton.Count)
            {
                // Level 2 folds partial products together. Just before cell 2_0 is filled, row 0
                // is hidden and row 1 shows m_Num1 times the ones of m_Num (36×7 = 252 in the
                // example); rows 1 to 4 and line2 move up one row spacing.
                if (m_currentLevel == 2)
                {
                    if (m_inputButton[m_clickNum].name == "2_0")
                    {
                        yield return new WaitForSeconds(0.5f);
                        string _temp;
                        _temp = (m_Num1[m_currentTest] * (m_Num[m_currentTest] % 10)).ToString();
                        float _SizeY;
                        _SizeY = m_kuang.transform.Find("0_0").position.y - m_kuang.transform.Find("1_0").position.y;
                        for (int i = 0; i < 4; i++)
                        {
                            
                            m_kuang.transform.Find("0_" + i).gameObject.SetActive(false);
                            if (_temp.Length - i - 1 >= 0)
                            {
                                m_kuang.transform.Find("1_" + i).gameObject.SetActive(true);
                                m_kuang.transform.Find("1_" + i).transform.Find("enter").gameObject.SetActive(false);
                                m_kuang.transform.Find("1_" + i).GetComponent<SpriteRenderer>().enabled = false;
                                m_kuang.transform.Find("1_" + i).transform.Find("text").gameObject.SetActive(true);
                                m_kuang.transform.Find("1_" + i).Find("text").GetComponent<TextMesh>().text = _temp[_temp.Length - i - 1].ToString();
                            }
                            m_kuang.transform.Find("1_" + i).position = new Vector3(m_kuang.transform.Find("1_" + i).position.x, m_kuang.transform.Find("1_" + i).position.y + _SizeY);
                            m_kuang.transform.Find("2_" + i).position = new Vector3(m_kuang.transform.Find("2_" + i).position.x, m_kuang.transform.Find("2_" + i).position.y + _SizeY);
                            m_kuang.transform.Find("3_" + i).position = new Vector3(m_kuang.transform.Find("3_" + i).position.x, m_kuang.transform.Find("3_" + i).position.y + _SizeY);
                            m_kuang.transform.Find("4_" + i).position = new Vector3(m_kuang.transform.Find("4_" + i).position.x, m_kuang.transform.Find("4_" + i).position.y + _SizeY);
                        }
                        m_kuang.transform.Find("text2").position = new Vector3(m_kuang.transform.Find("text2").position.x, m_kuang.transform.Find("2_0").position.y);
                        m_kuang.transform.Find("text3").position = new Vector3(m_kuang.transform.Find("text3").position.x, m_kuang.transform.Find("3_0").position.y);
                        m_kuang.transform.Find("line2").position = new Vector3(m_kuang.transform.Find("line2").position.x, m_kuang.transform.Find("line2").position.y + _SizeY);
                    }
                    else if (m_inputButton[m_clickNum].name == "4_0")
                    {
                        yield return new WaitForSeconds(0.5f);
                        string _temp;
                        _temp = (m_Num1[m_currentTest] * (m_Num[m_currentTest] / 10 * 10)).ToString();
                        float _SizeY;
                        _SizeY = m_kuang.transform.Find("1_0").position.y - m_kuang.transform.Find("2_0").position.y;
                        for (int i = 0; i < 4; i++)
                        {
                            m_kuang.transform.Find("2_" + i).gameObject.SetActive(false);
                            if (_temp.Length - i - 1 >= 0)
                            {
                                m_kuang.transform.Find("3_" + i).gameObject.SetActive(true);
                                m_kuang.transform.Find("3_" + i).transform.Find("enter").gameObject.SetActive(false);
                                m_kuang.transform.Find("3_" + i).GetComponent<SpriteRenderer>().enabled = false;
                                m_kuang.transform.Find("3_" + i).transform.Find("text").gameObject.SetActive(true);
                                m_kuang.transform.Find("3_" + i).Find("text").GetComponent<TextMesh>().text = _temp[_temp.Length - i - 1].ToString();
                            }
                            m_kuang.transform.Find("3_" + i).position = new Vector3(m_kuang.transform.Find("3_" + i).position.x, m_kuang.transform.Find("3_" + i).position.y + _SizeY);
                            m_kuang.transform.Find("4_" + i).position = new Vector3(m_kuang.transform.Find("4_" + i).position.x, m_kuang.transform.Find("4_" + i).position.y + _SizeY);
                        }
                        m_kuang.transform.Find("line2").position = new Vector3(m_kuang.transform.Find("line2").position.x, m_kuang.transform.Find("line2").position.y + _SizeY);
                    }
                }

                // Marks the next cell and unlocks input.
                m_inputButton[m_clickNum].transform.Find("enter").gameObject.SetActive(true);
                m_duringAnimation = false;
            }
            else
            {
                // Board complete: the board and the tiles slide left, the tiles are destroyed, and
                // the two factors are rebuilt as written equations beside m_sizi.
                yield return new WaitForSeconds(1.0f);
                iTween.MoveTo(m_parent, iTween.Hash("x", -6.5f, "easeType", "linear", "time", 1.0f));
                iTween.MoveTo(m_buttonParent, iTween.Hash("x", -8, "easeType", "linear", "time", 1.0f));
                yield return new WaitForSeconds(1.1f);
                Destroy(m_buttonParent);

                // _MoveText holds the tens and ones of m_Num, then the tens and ones of m_Num1,
                // then X; each keeps its name so it can fly to m_sizi's child of the same name.
                List<GameObject> _MoveText = new List<GameObject>();
                for (int i = 1; i >= 0; i--)
                {
                    _MoveText.Add(Instantiate(m_kuang.transform.Find("text0" + "_" + i).gameObject));
                    _MoveText[_MoveText.Count - 1].transform.position = m_kuang.transform.Find("text0" + "_" + i).position;
                    _MoveText[_MoveText.Count - 1].transform.SetParent(m_parent.transform);
                    _MoveText[_MoveText.Count - 1].name = "text0" + "_" + i;
                }
                for (int i = 1; i >= 0; i--)
                {
                    _MoveText.Add(Instantiate(m_kuang.transform.Find("text1" + "_" + i).gameObject));
                    _MoveText[_MoveText.Count - 1].transform.position = m_kuang.transform.Find("text1" + "_" + i).position;
                    _MoveText[_MoveText.Count - 1].transform.SetParent(m_parent.transform);
                    _MoveText[_MoveText.Count - 1].name = "text1" + "_" + i;
                }
                _MoveText.Add(Instantiate(m_kuang.transform.Find("X").gameObject));
                _MoveText[_MoveText.Count - 1].transform.position = m_kuang.transform.Find("X").position;
                _MoveText[_MoveText.Count - 1].transform.SetParent(m_parent.transform);
                _MoveText[_MoveText.Count - 1].name = "X";
                for (int i = 0; i < _MoveText.Count; i++)
                {
                    iTween.ScaleTo(_MoveText[i], iTween.Hash("x", 0.72f, "y", 0.72f, "easeType", "linear", "time", 1.0f));
                    iTween.MoveTo(_MoveText[i], iTween.Hash("position", m_sizi.transform.Find(_MoveText[i].name).position, "easeType", "linear", "time", 1.0f));
                }

                yield return new WaitForSeconds(1.1f);

                GameObject _SiZi = Instantiate(m_kuang.transform.Find("text0").gameObject);
                _SiZi.SetActive(true);
                _SiZi.name = "text0";
                _SiZi.transform.SetParent(m_parent.transform);
                _SiZi.transform.position = m_sizi.transform.Find("text0").position;
                _SiZi.GetComponent<TextMesh>().text = string.Empty;
                _SiZi.GetComponent<TextMesh>().color = new Color(1,1,1,1);
                _SiZi.transform.Find("text").GetComponent<TextMesh>().color = new Color(1, 1, 1, 1);

                // With 47 and 36 this types "(30+6)×(40+7)" below level 3 and "36×(7+40)" from
                // level 3 up, one character every 0.1 seconds.
                string _temp = string.Empty;
                if (m_currentLevel < 3)
                {
                    _temp = "(" + _MoveText[2].GetComponent<TextMesh>().text + "0+" + _MoveText[3].GetComponent<TextMesh>().text + ")";
                    _temp = _temp + "×(" + _MoveText[0].GetComponent<TextMesh>().text + "0+" + _MoveText[1].GetComponent<TextMesh>().text + ")";
                }
                else
                {
                    _temp = _MoveText[2].GetComponent<TextMesh>().text + _MoveText[3].GetComponent<TextMesh>().text;
                    _temp = _temp + "×(" + _MoveText[1].GetComponent<TextMesh>().text + "+" + _MoveText[0].GetComponent<TextMesh>().text + "0)";
                }
                for (int i = 0; i < _temp.Length; i++)
                {
                    _SiZi.GetComponent<TextMesh>().text = _SiZi.GetComponent<TextMesh>().text + _temp[i];
                    yield return new WaitForSeconds(0.1f);
                }

                GameObject _SiZi1 = Instantiate(_SiZi);
                _SiZi1.transform.position = new Vector3(_SiZi.transform.position.x, _SiZi.transform.position.y - 0.75f, 0);
                _SiZi1.transform.SetParent(m_parent.transform);
                _SiZi1.GetComponent<TextMesh>().text = string.Empty;
                // The second line expands the product: "30×40+30×7+6×40+6×7" below level 3,
                // "36×7+36×40" from level 3 up.
                if (m_currentLevel < 3)
                {
                    _temp = _MoveText[2].GetComponent<TextMesh>().text + "0" + "×" + _MoveText[0].GetComponent<TextMesh>().text + "0" + "+";
                    _temp = _temp + _MoveText[2].GetComponent<TextMesh>().text + "0" + "×" + _MoveText[1].GetComponent<TextMesh>().text + "+";
                    _temp = _temp + _MoveText[3].GetComponent<TextMesh>().text + "×" + _MoveText[0].GetComponent<TextMesh>().text + "0" + "+";
                    _temp = _temp + _MoveText[3].GetComponent<TextMesh>().text + "×" + _MoveText[1].GetComponent<TextMesh>().text;
                }
                else
                {
                    _temp = _MoveText[2].GetComponent<TextMesh>().text + _MoveText[3].GetComponent<TextMesh>().text + "×" + _MoveText[1].GetComponent<TextMesh>().text + "+";
                    _temp = _temp + _MoveText[2].GetComponent<TextMesh>().text + _MoveText[3].GetComponent<TextMesh>().text + "×" + _MoveText[0].GetComponent<TextMesh>().text + "0";
                }
                for (int i = 0; i < _temp.Length; i++)
                {
                    _SiZi1.GetComponent<TextMesh>().text = _SiZi1.GetComponent<TextMesh>().text + _temp[i];
                    yield return new WaitForSeconds(0.1f);
                }

                GameObject _SiZi2 = Instantiate(_SiZi);
                _SiZi2.transform.position = new Vector3(_SiZi1.transform.position.x, _SiZi1.transform.position.y - 0.75f, 0);
                _SiZi2.transform.SetParent(m_parent.transform);
                _SiZi2.GetComponent<TextMesh>().text = string.Empty;

                // m_moveTexts now holds the total row's entered digits, ones first. Each cell's
                // answer digit is found as "text", since the flown copy's name ends in "(Clone)",
                // and is moved into the third line. With four digits, index 0 lands at x offset
                // 0.14 + 3×0.275 = 0.965 and index 3 at 0.14, so the number reads left to right.
                GameObject[] _TempText = new GameObject[m_moveTexts.Count];
                for (int i = 0; i < m_moveTexts.Count; i++)
                {
                    _TempText[i] = m_moveTexts[i].transform.parent.Find("text").gameObject;

                    _TempText[i].transform.position = new Vector3(_SiZi2.transform.position.x + 0.14f + (m_moveTexts.Count - 1) * 0.275f - i * 0.275f , _SiZi2.transform.position.y);
                    _TempText[i].transform.localScale = new Vector3(0.72f, 0.72f);
                    _TempText[i].gameObject.SetActive(true);
                    _TempText[i].name = i.ToString();
                    // A grey copy stays in the line at sortingOrder 3 while the original flies
                    // back.
                    GameObject _Temp = Instantiate(_TempText[i]);
                    _Temp.transform.position = _TempText[i].transform.position;
                    _Temp.transform.SetParent(_SiZi2.transform);
                    _Temp.GetComponent<TextMesh>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                    _Temp.AddComponent<SetSortingOrder>().sortingOrder = 3;
                }

                // After half a second the answer digits grow back to scale 1 and return to their
                // cells, over the player's digits.
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < _TempText.Length; i++)
                {
                    iTween.ScaleTo(_TempText[i], iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 1.0f));
                    iTween.MoveTo(_TempText[i], iTween.Hash("x", m_moveTexts[i].transform.position.x, "y", m_moveTexts[i].transform.position.y , "easeType", "linear", "time", 1.0f));
                }

                yield return new WaitForSeconds(1.1f);
                // Wrong digits turn red and fall to y -4.6; right ones are destroyed, leaving the
                // answer digits in place.
                if (!m_currentTestIsCorrect)
                {
                    for (int i = 0; i < m_moveTexts.Count; i++)
                    {
                        m_moveTexts[i].GetComponent<TextMesh>().color = new Color(1, 0, 0, 1);
                        iTween.MoveTo(m_moveTexts[i], iTween.Hash("y", -4.6f, "easeType", "linear", "time", 1.0f));
                    }
                }
                else
                {
                    for (int i = 0; i < m_moveTexts.Count; i++)
                    {
                        Destroy(m_moveTexts[i]);
                    }
                    m_moveTexts.Clear();
                }

                StartCoroutine(NewScene());
            }
        }
    }

    /// <summary>
    /// Scores the test and clears the stage. Success advances m_currentTest, and the progress is
    /// m_currentTest / m_maxTest, so 3 of 7 gives about 0.43; failure leaves m_currentTest as it
    /// is. After 3 seconds both roots slide off to the left, and Finish hands over to the base
    /// class.
    /// </summary>
    private IEnumerator NewScene()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float _percentage = (float)m_currentTest / (float)m_maxTest;
            UpdateStatusBarOnSuccess(_percentage);
        }
        else
        {
            UpdateStatusBarOnFailure();
        }

        yield return new WaitForSeconds(3.0f);

        iTween.MoveTo(m_parent, iTween.Hash("x", -24, "easeType", "linear", "time", 1.0f));
        // The tiles' root is already destroyed when the board was completed, and only the early
        // failure path leaves it in place.
        if (m_buttonParent) iTween.MoveTo(m_buttonParent, iTween.Hash("x", -14, "easeType", "linear", "time", 1.0f));
        yield return new WaitForSeconds(1.1f);

        Finish();
    }

    /// <summary>
    /// First step of the tile's return cycle: sway off, shrink to nothing in 0.5 seconds, then
    /// MoveUp with the tile passed along.
    /// </summary>
    private void MoveDown(GameObject button)
    {
        _struc _temp;
        _temp._dise = m_struct[int.Parse(button.name)]._dise;
        _temp._endPos = m_struct[int.Parse(button.name)]._endPos;
        _temp._isDis = m_struct[int.Parse(button.name)]._isDis;
        _temp._isMove = false;
        _temp._isPos = m_struct[int.Parse(button.name)]._isPos;
        _temp._speed = m_struct[int.Parse(button.name)]._speed;
        m_struct[int.Parse(button.name)] = _temp;


        iTween.ScaleTo(button, iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveUp", "onCompleteTarget", this.gameObject, "oncompleteparams", button));
    }
    /// <summary>
    /// Brings the tile back from below: it appears at its home x and y -7 with its digit shown
    /// again, grows back in 0.5 seconds and rises to _endPos in 1 second before IsMove runs.
    /// </summary>
    private void MoveUp(GameObject button)
    {
        button.transform.position = new Vector3(m_struct[int.Parse(button.name)]._endPos.x, -7.0f);
        button.transform.Find("text").gameObject.SetActive(true);
        iTween.ScaleTo(button, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(button, iTween.Hash("x", m_struct[int.Parse(button.name)]._endPos.x, "y", m_struct[int.Parse(button.name)]._endPos.y, "easeType", "linear", "time", 1.0f, "oncomplete", "IsMove", "onCompleteTarget", this.gameObject, "oncompleteparams", button));
    }
    /// <summary>
    /// Last step of the cycle: sway back on, so Update moves the tile again.
    /// </summary>
    private void IsMove(GameObject button)
    {
        _struc _temp;
        _temp._dise = m_struct[int.Parse(button.name)]._dise;
        _temp._endPos = m_struct[int.Parse(button.name)]._endPos;
        _temp._isDis = m_struct[int.Parse(button.name)]._isDis;
        _temp._isMove = true;
        _temp._isPos = m_struct[int.Parse(button.name)]._isPos;
        _temp._speed = m_struct[int.Parse(button.name)]._speed;
        m_struct[int.Parse(button.name)] = _temp;
    }
}
