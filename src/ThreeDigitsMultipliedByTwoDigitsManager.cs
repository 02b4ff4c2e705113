/*
 * Runs a multiplication exercise in which the player rebuilds the written long multiplication of a
 * random three-digit number by a two-digit number, one digit at a time. BuildSectionUI lays out
 * ten drifting digit buttons and the m_kuang grid of answer cells. MouseActions routes input to
 * MouseDown, and ContinueClick flies each chosen digit into the current cell, checks it against
 * the hidden answer, and then either moves on or ends the round. After the last cell, lines are
 * typed into m_sizi, NewScene updates the status bar, and Finish passes control to the base class.
 * MoveDown, MoveUp and IsMove chain through iTween callbacks to recycle a pressed button, and
 * Update drifts only buttons whose m_struct entry allows it.
 */
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class ThreeDigitsMultipliedByTwoDigitsManager : SectionManager
{
    #region VARIABLE DECLARATION
    // containers
    private GameObject m_parent;
    private GameObject m_buttonParent;
    /// <summary>
    /// Ten digit buttons named "0" to "9"; each name is also the button's index into m_struct,
    /// which MouseEnter, MouseExit and the MoveDown chain read back with int.Parse.
    /// </summary>
    private List<GameObject> m_buttonNum = new List<GameObject>();
    private GameObject m_kuang;
    /// <summary>
    /// Cells of the current test that still need a digit. They are ordered row 0 right to left,
    /// then row 1, then row 2, and m_clickNum indexes the cell being filled.
    /// </summary>
    private List<GameObject> m_inputButton = new List<GameObject>();
    private GameObject m_moveText;
    /// <summary>
    /// Digit copies placed into cells since the last completed row. They are destroyed when the row
    /// is right, or turned red and dropped when the test is wrong.
    /// </summary>
    private List<GameObject> m_moveTexts = new List<GameObject>();
    private GameObject m_sizi;
    /// <summary>
    /// On tablets, the button highlighted by the last touch "down"; the next "up" commits it.
    /// </summary>
    private GameObject m_iosClickObj;

    // prefabs
    private GameObject m_numPrefab;
    private GameObject m_KuangPrefab;
    private GameObject m_siziPrefab;

    // current test
    private int m_currentTest;
    /// <summary>
    /// Tests per session; also the length of m_Num, m_Num1 and m_buttonPos, and the divisor of the
    /// progress fraction.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Set true by each build and cleared by the first wrong digit. While it is false, a rebuild
    /// replays the stored m_hide picks instead of drawing new ones.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input, so slides and digit flights cannot overlap.
    /// </summary>
    private bool m_duringAnimation;

    // numbers
    private int[] m_Num;
    /// <summary>
    /// m_Num holds the two-digit factors (10 to 99) and m_Num1 the three-digit ones (100 to 999),
    /// one pair per test.
    /// </summary>
    private int[] m_Num1;
    private int m_currentLevel;

    // button pos
    private Vector3[][] m_buttonPos;

    // random 
    private int[] m_hide;
    /// <summary>
    /// Indices removed from m_inputButton to pre-fill cells, kept in removal order so a failed test
    /// can be rebuilt with the same cells shown.
    /// </summary>
    private int m_clickNum;

    // struc
    private struct _struc
    {
        /// <summary>
        /// Centre of the button's sideways drift; set to its spawn point.
        /// </summary>
        public Vector3 _isPos;
        /// <summary>
        /// Point the button flies back to after a press; equal to _isPos, so the drift stays
        /// centred there.
        /// </summary>
        public Vector3 _endPos;
        /// <summary>
        /// True while the button drifts left, false while it drifts right.
        /// </summary>
        public bool _dise;
        /// <summary>
        /// Update moves the button only while this is true; it is cleared while hovered or being
        /// recycled.
        /// </summary>
        public bool _isMove;
        /// <summary>
        /// Drift speed in units per second, 0.05 to 0.1.
        /// </summary>
        public float _speed;
        /// <summary>
        /// Half-width of the drift, 0.1 to 0.3.
        /// </summary>
        public float _isDis;
    }
    /// <summary>
    /// One entry per button at the same index. The List indexer returns a copy of a struct, so
    /// every change builds a whole new value and stores it back.
    /// </summary>
    private List<_struc> m_struct = new List<_struc>();

    // BK
    private GameObject m_BK;
    private GameObject m_BK_1;

    private Assembly assembly;
    #endregion

    #region GENERAL FUNCTIONS
    /// <summary>
    ///  initialize variables
    /// </summary>
    void Start()
    {
        BuildCommonUI();

        // InitGameVariables reads m_BK and m_BK_1, so the bundle must be loaded first;
        // BuildSectionUI then needs m_buttonPos and the factors that InitGameVariables fills.
        LoadAssetBundle();

        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    void Update()
    {
        // The count check keeps m_struct[i] valid for every button index.
        if (!p_blocked && m_struct.Count == m_buttonNum.Count)
        {
            for (int i = 0; i < m_buttonNum.Count; i++)
            {
                if (m_struct[i]._isMove)
                {
                    // At the end of a test the buttons are destroyed along with m_buttonParent
                    // while the lists still hold them; destroyed objects compare false in Unity
                    // and are skipped.
                    if (m_buttonNum[i])
                    {
                        if (m_struct[i]._dise)
                        {
                            // Movement is scaled by frame time; at speed 0.08 and 60 frames per
                            // second, a step is about 0.0013 units.
                            m_buttonNum[i].transform.Translate(Vector3.left * Time.deltaTime * m_struct[i]._speed);
                        }
                        else
                        {
                            m_buttonNum[i].transform.Translate(Vector3.right * Time.deltaTime * m_struct[i]._speed);
                        }
                        // Turns around once past the left bound. For example, with _isPos.x = -5
                        // and _isDis = 0.2, the button turns at x < -5.2 and again at x > -4.8.
                        // All fields are copied because a struct in a List cannot be changed in
                        // place.
                        if (m_buttonNum[i].transform.position.x < m_struct[i]._isPos.x - m_struct[i]._isDis)
                        {
                            _struc temp;
                            temp._dise = !m_struct[i]._dise;
                            temp._endPos = m_struct[i]._endPos;
                            temp._isDis = m_struct[i]._isDis;
                            temp._isMove = m_struct[i]._isMove;
                            temp._isPos = m_struct[i]._isPos;
                            temp._speed = m_struct[i]._speed;
                            m_struct[i] = temp;
                        }
                        // Checked after the left test, so it reads the possibly updated entry.
                        if (m_buttonNum[i].transform.position.x > m_struct[i]._isPos.x + m_struct[i]._isDis)
                        {
                            _struc temp;
                            temp._dise = !m_struct[i]._dise;
                            temp._endPos = m_struct[i]._endPos;
                            temp._isDis = m_struct[i]._isDis;
                            temp._isMove = m_struct[i]._isMove;
                            temp._isPos = m_struct[i]._isPos;
                            temp._speed = m_struct[i]._speed;
                            m_struct[i] = temp;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// load game asset bundle and instantiate prefabs
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Fonts on the prefab text meshes are replaced before anything is instantiated, so every
        // clone uses this font, including the cell digits copied from m_numPrefab.
        Font font = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_bg_0");
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section1_bg_1");

        m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Num");
        m_numPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_numPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

        m_KuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Kuang1");
        SetFont(m_KuangPrefab.transform.Find("X"), font);
        // The m_kuang prefab has row labels text0 to text3, each with a child "text", and factor
        // slots text0_0, text0_1, text1_0 and text1_1; text1_2 is set after the loop.
        for (int i = 0; i < 4; i++)
        {
            SetFont(m_KuangPrefab.transform.Find("text" + i), font);
            SetFont(m_KuangPrefab.transform.Find("text" + i).Find("text"), font);
            if (i < 2)
            {
                SetFont(m_KuangPrefab.transform.Find("text" + i + "_0"), font);
                SetFont(m_KuangPrefab.transform.Find("text" + i + "_1"), font);
            }
        }
        SetFont(m_KuangPrefab.transform.Find("text1_2"), font);

        m_siziPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_sizi");
    }

    private void SetFont(Transform T, Font font)
    {
        // The renderer material is set to the font's material so the mesh draws with the new
        // font's glyph texture.
        T.GetComponent<TextMesh>().font = font;
        T.GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// initialize game variables before each test session starts
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest];
        m_Num1 = new int[m_maxTest];
        m_buttonPos = new Vector3[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its maximum, giving 10..99 and 100..999.
            m_Num[i] = Random.Range(10, 100);
            m_Num1[i] = Random.Range(100, 1000);
            if (i > 0)
            {
                // Redraws test i when it exactly repeats the previous test's pair. Only
                // neighbouring tests are compared.
                if (m_Num[i] == m_Num[i - 1] && m_Num1[i] == m_Num1[i - 1])
                {
                    i--;
                }
            }
        }
        for (int i = 0; i < m_maxTest; i++)
        {
            m_buttonPos[i] = new Vector3[10];
            for (int j = 0; j < 10; j++)
            {
                // x ranges from -7.2 to -2.2 and y from -4 to 2, on the left side of the view.
                m_buttonPos[i][j] = new Vector3(-7.2f + Random.Range(0, 5f), -4f + Random.Range(0f, 6f));
                for (int k = 0; k < j; k++)
                {
                    // A point closer than 1.5 to an earlier point of the same test makes j step
                    // back, so that point is drawn again.
                    if (Vector3.Distance(m_buttonPos[i][j], m_buttonPos[i][k]) < 1.5f)
                    {
                        j--;
                    }
                }
            }
        }

        // The first build of a session draws fresh m_hide picks.
        m_currentTestIsCorrect = true;

        // Swaps the scene's "Background" sprite for the one carried by m_BK, and adds an m_BK_1
        // instance at y = 5.6.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        GameObject bk_1 = Instantiate(m_BK_1);
        bk_1.transform.position = new Vector3(0, 5.6f);
    }
    #endregion

    #region SECTION SPECIFICATIONS
    /// <summary>
    /// build game ui
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Fresh containers for each build; NewTest destroys them before rebuilding.
        m_parent = new GameObject("Parent");
        m_buttonParent = new GameObject("button");

        m_sizi = Instantiate(m_siziPrefab);
        m_sizi.transform.position = new Vector3(6.6f, 0.45f);
        m_sizi.transform.SetParent(m_parent.transform);

        for (int i = 0; i < 10; i++)
        {
            m_buttonNum.Add(Instantiate(m_numPrefab));
            m_buttonNum[i].transform.position = m_buttonPos[m_currentTest][i];
            m_buttonNum[i].transform.SetParent(m_buttonParent.transform);

            m_buttonNum[i].name = i.ToString();
            m_buttonNum[i].transform.Find("text").GetComponent<TextMesh>().text = m_buttonNum[i].name;

            _struc temp;
            temp = new _struc();
            temp._isPos = m_buttonNum[i].transform.position;
            temp._endPos = m_buttonNum[i].transform.position;
            // Each button starts drifting left or right with equal odds.
            if (Random.Range(0, 10) < 5)
            {
                temp._dise = false;
            }
            else
            {
                temp._dise = true;
            }
            temp._isMove = false;
            temp._speed = Random.Range(0.05f, 0.1f);
            temp._isDis = Random.Range(0.1f, 0.3f);
            // The button starts off screen at y = -7. MoveDown shrinks it, MoveUp brings it up to
            // _endPos, and IsMove then starts the drift.
            m_buttonNum[i].transform.position = new Vector3(temp._isPos.x, -7f);
            m_struct.Add(temp);
            MoveDown(m_buttonNum[i]);
          
            // add collider and onMouseAction functionality
            m_buttonNum[i].AddComponent<BoxCollider2D>();
            m_buttonNum[i].AddComponent<OnMouseAction>();
        }

        m_kuang = Instantiate(m_KuangPrefab);
        m_kuang.transform.position = new Vector3(2.5f, -1);
        m_kuang.transform.SetParent(m_parent.transform);

        // Factor digits: for 47 × 386, text0_0 is "7", text0_1 is "4", text1_0 is "6", text1_1 is
        // "8" and text1_2 is "3".
        m_kuang.transform.Find("text0_0").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
        m_kuang.transform.Find("text0_1").GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
        m_kuang.transform.Find("text1_0").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] % 10).ToString();
        m_kuang.transform.Find("text1_1").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] % 100 / 10).ToString();
        m_kuang.transform.Find("text1_2").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] / 100).ToString();

        int m_outerNum;
        string m_innerNum;
        GameObject temp_rt;

        // Always three rows: the ones-digit partial product, the tens-digit partial product, and
        // the total. Rows 3 and 4 of the prefab are hidden.
        m_outerNum = 3;
        if (m_outerNum == 3)
        {
            for (int i = 3; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    m_kuang.transform.Find(i + "_" + j).gameObject.SetActive(false);
                }
            }
            // line2 moves up by two row spacings, and row 2 is placed at the distance below line2
            // that row 4 had, so the total follows the two partial rows.
            float distance_0_0_1_0_Y = m_kuang.transform.Find("0_0").position.y - m_kuang.transform.Find("1_0").position.y;
            float distance_line2_4_0_Y = m_kuang.transform.Find("line2").position.y - m_kuang.transform.Find("4_0").position.y;
            m_kuang.transform.Find("line2").position = new Vector3(m_kuang.transform.Find("line2").position.x, m_kuang.transform.Find("line2").position.y + distance_0_0_1_0_Y * 2);
            for (int i = 0; i < 5; i++)
            {
                m_kuang.transform.Find("2_" + i).position = new Vector3(m_kuang.transform.Find("2_" + i).position.x, m_kuang.transform.Find("line2").position.y - distance_line2_4_0_Y);
            }
            m_kuang.transform.Find("text3").gameObject.SetActive(false);
        }

        // Shortens line1 to a scale of 3 at local x = -0.5.
        m_kuang.transform.Find("line1").transform.localScale = new Vector3(3f, 1f, 1f);
        m_kuang.transform.Find("line1").transform.localPosition = new Vector3(-0.5f, m_kuang.transform.Find("line1").localPosition.y);

        // A product under 10000 has at most four digits, so line2 is shortened the same way; for
        // example, 12 × 345 = 4140.
        if (m_Num[m_currentTest] * m_Num1[m_currentTest] < 10000)
        {
            m_kuang.transform.Find("line2").transform.localScale = new Vector3(3f, 1f, 1f);
            m_kuang.transform.Find("line2").transform.localPosition = new Vector3(-0.5f, m_kuang.transform.Find("line2").localPosition.y);
        }
    
        // Row answers for 47 × 386: row 0 is 386×7 = 2702, row 1 is 386×40 = 15440, and row 2 is
        // 18142.
        for (int i = 0; i < m_outerNum; i++)
        {
            m_innerNum = string.Empty;
            if (i == 0)
            {
                m_innerNum = (m_Num[m_currentTest] % 10 * m_Num1[m_currentTest]).ToString();
                m_kuang.transform.Find("text0").GetComponent<TextMesh>().text = m_Num1[m_currentTest] + "×" + (m_Num[m_currentTest] % 10);
                m_kuang.transform.Find("text0").position = new Vector3(m_kuang.transform.Find("text0").position.x, m_kuang.transform.Find("0_0").position.y);
                // From level 1 upward, the row labels stay hidden until a wrong row reveals them.
                if (m_currentLevel > 0)
                {
                    m_kuang.transform.Find("text0").gameObject.SetActive(false);
                }
            }
            if (i == 1)
            {
                m_innerNum = (m_Num[m_currentTest] / 10 * 10 * m_Num1[m_currentTest]).ToString();
                m_kuang.transform.Find("text1").GetComponent<TextMesh>().text = m_Num1[m_currentTest] + "×" + (m_Num[m_currentTest] / 10 * 10);
                m_kuang.transform.Find("text1").position = new Vector3(m_kuang.transform.Find("text1").position.x, m_kuang.transform.Find("1_0").position.y);
                if (m_currentLevel > 0)
                {
                    m_kuang.transform.Find("text1").gameObject.SetActive(false);
                }
            }
            if (i == 2)
            {
                m_innerNum = (m_Num[m_currentTest] * m_Num1[m_currentTest]).ToString();
                // text2 is only positioned and hidden; rows 0 and 1 are the only rows that get a
                // label text.
                m_kuang.transform.Find("text2").position = new Vector3(m_kuang.transform.Find("text2").position.x, m_kuang.transform.Find("2_0").position.y);
                m_kuang.transform.Find("text2").gameObject.SetActive(false);
                m_kuang.transform.Find("text3").gameObject.SetActive(false);
            }
            // Cell "i_j" holds the j-th digit counted from the right. For 2702, "2" goes in 0_0,
            // "0" in 0_1, "7" in 0_2 and "2" in 0_3, and 0_4 is switched off.
            for (int j = 0; j < 5; j++)
            {
                // The hidden answer digit of the cell; ContinueClick compares each placed digit
                // against its text.
                temp_rt = Instantiate(m_numPrefab.transform.Find("text").gameObject);
                temp_rt.name = "text";
                GameObject temp_rt_p = m_kuang.transform.Find(i + "_" + j).gameObject;
                temp_rt.transform.SetParent(temp_rt_p.transform);
                temp_rt.transform.position = temp_rt_p.transform.position;
                if (j < m_innerNum.Length)
                {
                    temp_rt.GetComponent<TextMesh>().text = m_innerNum[m_innerNum.Length - 1 - j].ToString();
                }
                else
                {
                    temp_rt_p.SetActive(false);
                }
                temp_rt.SetActive(false);
                // Only cells that carry a digit become input cells: 4 + 5 + 5 = 14 for 47 × 386.
                if (j < m_innerNum.Length)
                {
                    m_inputButton.Add(temp_rt_p);
                }
            }
        }
        if (m_currentTestIsCorrect && m_currentLevel < 2)
        {
            // Below level 2, half the cells (rounded down) are pre-filled. Each pick indexes the
            // list as it shrinks, so 14 cells give 7 picks and leave 7 to enter.
            m_hide = new int[(m_inputButton.Count / 2)];
            for (int i = 0; i < m_hide.Length; i++)
            {
                m_hide[i] = Random.Range(0, m_inputButton.Count);
                m_inputButton[m_hide[i]].transform.Find("text").gameObject.SetActive(true);
                m_inputButton[m_hide[i]].GetComponent<SpriteRenderer>().enabled = false;
                m_inputButton[m_hide[i]].transform.Find("enter").gameObject.SetActive(false);
                m_inputButton.Remove(m_inputButton[m_hide[i]]);
            }
        }
        else if (!m_currentTestIsCorrect && m_currentLevel < 2)
        {
            // Replays the stored picks on a list rebuilt in the same order, so the same cells are
            // pre-filled again for a failed or redone test.
            for (int i = 0; i < m_hide.Length; i++)
            {
                m_inputButton[m_hide[i]].transform.Find("text").gameObject.SetActive(true);
                m_inputButton[m_hide[i]].GetComponent<SpriteRenderer>().enabled = false;
                m_inputButton[m_hide[i]].transform.Find("enter").gameObject.SetActive(false);
                m_inputButton.Remove(m_inputButton[m_hide[i]]);
            }
        }

        m_clickNum = 0;
        // Input starts at the first remaining cell, marked by its "enter" child.
        m_inputButton[0].transform.Find("enter").gameObject.SetActive(true);

        if (ResourceManager.Instance.isTablet)
        {
            base.ChangeiOSConfirmButton(false);
        }

        // Reset for the new attempt.
        m_currentTestIsCorrect = true;
        p_player.SetActive(false);
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        p_player.transform.position = new Vector3(-9, -1.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
        // Input stays blocked while m_parent slides in from x = 8.5 to 0 over 1.5 seconds; iTween
        // then calls Click by name.
        m_duringAnimation = true;
        m_parent.transform.position = new Vector3(8.5f, 0f, 0f);
        iTween.MoveTo(m_parent, iTween.Hash("x",0,"easeType", "linear", "time", 1.5f, "oncomplete", "Click", "onCompleteTarget", gameObject));
    }

    private void Click()
    {
        // Reached only as the iTween oncomplete of the slide-in, so the method name must match
        // that string.
        m_duringAnimation = false;
    }

    /// <summary>
    /// handles the mouse events of the section
    /// "sender" is the object triggers the event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventString"></param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // During animations all input is dropped, the redo button included.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        // Checked after the base call, so the base handling still runs for blocked input.
        if (p_blocked) { return; }

        // redo
        if (sender == p_redo)
        {
            // Redo fires on press, and handling continues below afterwards.
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }

        // Status bar items stop here; every later sender is treated as a digit button whose name
        // indexes m_struct.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Touch has no hover, so "down" highlights a button and "exit" on that same button cancels
        // it. "up" then commits the highlighted button through MouseDown. Any earlier highlight is
        // cleared first, so only one button is enlarged at a time.
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down")
            {
                if (m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                }
                m_iosClickObj = sender;
                MouseEnter(sender);
            }
            else if(eventString == "exit")
            {
                if (m_iosClickObj)
                {
                    if (sender == m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;

                    }
                }
            }
            else if (eventString == "up")
            {
                if (m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // mouse enter
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            // mouse exit
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            // mouse down
            if (eventString == "down")
            {
                MouseDown(sender);
			}
        }
    }

    private void MouseEnter(GameObject sender)
    {
        // Stops the drift and enlarges the button by 10 percent while hovered.
        m_struct[int.Parse(sender.name)] = new _struc() { _dise = m_struct[int.Parse(sender.name)]._dise, _endPos = m_struct[int.Parse(sender.name)]._endPos, _isDis = m_struct[int.Parse(sender.name)]._isDis, _isMove = false, _isPos = m_struct[int.Parse(sender.name)]._isPos, _speed = m_struct[int.Parse(sender.name)]._speed };
        sender.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
    }

    private void MouseExit(GameObject sender)
    {
        // Resumes the drift and restores the button's size.
        m_struct[int.Parse(sender.name)] = new _struc() { _dise = m_struct[int.Parse(sender.name)]._dise, _endPos = m_struct[int.Parse(sender.name)]._endPos, _isDis = m_struct[int.Parse(sender.name)]._isDis, _isMove = true, _isPos = m_struct[int.Parse(sender.name)]._isPos, _speed = m_struct[int.Parse(sender.name)]._speed };
        sender.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void MouseDown(GameObject sender)
    {
        // Blocks input until ContinueClick finishes judging this digit.
        m_duringAnimation = true;
        m_moveText = Instantiate(sender.transform.Find("text").gameObject);
        m_moveTexts.Add(m_moveText);
        m_moveText.transform.localScale = new Vector3(1f, 1f, 1f);
        // World position is set before parenting, and SetParent keeps world position, so the copy
        // starts at the button and is then flown to the cell.
        m_moveText.transform.position = sender.transform.position;
        m_moveText.transform.SetParent(m_inputButton[m_clickNum].transform);
        // Hides the button's digit while it is recycled; MoveUp shows it again.
        sender.transform.Find("text").gameObject.SetActive(false);

        MoveDown(sender);

        StartCoroutine(ContinueClick());
    }
    #endregion

    #region TEST CONTROL FUNCTIONS
    /// <summary>
    /// this function should be triggered at the end of each test
    /// </summary>
    protected override void NewTest()
    {
        // m_buttonParent may already be destroyed by the end sequence in ContinueClick, hence the
        // check. m_struct is cleared with m_buttonNum so their indices pair up again in the
        // rebuild.
        Destroy(m_parent);
        if (m_buttonParent)
        {
            Destroy(m_buttonParent);
        }
        m_buttonNum.Clear();
        m_inputButton.Clear();
        m_moveTexts.Clear();
        m_struct.Clear();        
        m_duringAnimation = false;
        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            base.ChangeiOSConfirmButton(false);
        }

        // Setting this before NewTest makes BuildSectionUI replay m_hide below level 2.
        m_currentTestIsCorrect = false;
        NewTest();
        // Cleared again after the rebuild, because BuildSectionUI sets it to true.
        m_currentTestIsCorrect = false;
    }
    #endregion

    #region UPDATE GAME STATUS ON SUCCESS AND FAILURE
    private void UpdatePlayerOnFailure()
    {
        // Moves p_beaconMiddle to x = -1.1 before the base failure handling.
        p_beaconMiddle.transform.position = new Vector3(-1.1f, 0f, 0f);
        base.UpdatePlayerOnFailure();
    }
    #endregion

    #region TEST FINISHED
    /// <summary>
    /// called when the current test is finished
    /// </summary>
    private void Finish()
    {
        base.OnTestFinished();
    }
    #endregion


    IEnumerator ContinueClick()
    {
        // The copy flies for 1 second; the 1.1-second wait lets the tween end before the cell is
        // judged.
        iTween.MoveTo(m_moveText, iTween.Hash("position", m_inputButton[m_clickNum].transform.position, "easeType", "linear", "time", 1f));
        yield return new WaitForSeconds(1.1f);
        m_inputButton[m_clickNum].transform.Find("enter").gameObject.SetActive(false);
        m_inputButton[m_clickNum].GetComponent<SpriteRenderer>().enabled = false;

        // One wrong digit marks the whole test wrong. Only the next build sets the flag true
        // again.
        if (m_moveText.GetComponent<TextMesh>().text != m_inputButton[m_clickNum].transform.Find("text").GetComponent<TextMesh>().text)
        {
            m_currentTestIsCorrect = false;
        }
        // A wrong test is shown only when the current cell is the last input cell of a row and
        // another row follows, which means at the end of row 0 or row 1. The row number is the
        // part of the cell name before '_'. Errors in row 2 instead run through to the end
        // sequence.
        if (!m_currentTestIsCorrect && m_clickNum < m_inputButton.Count - 1 && m_inputButton[m_clickNum].name.Split('_')[0] != m_inputButton[m_clickNum + 1].name.Split('_')[0])
        {
            // Shows the row label, for example "386×7", multiplies the two sides of "×", and
            // appends "＝2702". Its child shows "≠" blinking red three times at 0.2 seconds per
            // phase, then "＝".
            m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).gameObject.SetActive(true);
            string temp_str = m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).GetComponent<TextMesh>().text;
            int temp_num = int.Parse(temp_str.Split('×')[0]) * int.Parse(temp_str.Split('×')[1]);
            m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).GetComponent<TextMesh>().text = temp_str + "＝" + temp_num.ToString();
            m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().text = "≠";
            Color temp_color = m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().color;
            for (int i = 0; i < 3; i++)
            {
                m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().color = Color.red;
                yield return new WaitForSeconds(0.2f);
                m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().color = temp_color;
                yield return new WaitForSeconds(0.2f);
            }
            m_kuang.transform.Find("text" + m_inputButton[m_clickNum].name.Split('_')[0]).Find("text").GetComponent<TextMesh>().text = "＝";
            // Every placed copy reveals its own cell's answer, turns red and falls to y = -4.6.
            for (int i = 0; i < m_moveTexts.Count; i++)
            {
                m_moveTexts[i].transform.parent.Find("text").gameObject.SetActive(true);
                m_moveTexts[i].GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_moveTexts[i], iTween.Hash("y", -4.6f, "easeType", "linear", "time", 1f));
            }
            yield return new WaitForSeconds(1f);
            StartCoroutine(NewScene());
        }
        else
        {
            if (m_currentTestIsCorrect)
            {
                // A right digit uncovers the cell's answer beneath its copy.
                m_inputButton[m_clickNum].transform.Find("text").gameObject.SetActive(true);
                if (m_clickNum < m_inputButton.Count - 1)
                {
                    // When the row is complete, its copies are destroyed, leaving the answers in
                    // view.
                    if (m_inputButton[m_clickNum].name.Split('_')[0] != m_inputButton[m_clickNum + 1].name.Split('_')[0])
                    {
                        for (int i = 0; i < m_moveTexts.Count; i++)
                        {
                            m_kuang.transform.Find(m_inputButton[m_clickNum].name.Split('_')[0] + "_" + i).Find("text").gameObject.SetActive(true);
                            Destroy(m_moveTexts[i]);
                        }
                        m_moveTexts.Clear();
                    }
                }
            }
            // A wrong digit that does not end a row also reaches this point, keeping its copy in
            // place until the row ends.
            m_clickNum++;
            if (m_clickNum < m_inputButton.Count)
            {
                m_inputButton[m_clickNum].transform.Find("enter").gameObject.SetActive(true);
                m_duringAnimation = false;
            }
            else
            {
                // After the last cell, m_kuang and the buttons slide left, and the buttons are
                // destroyed.
                yield return new WaitForSeconds(1f);
                iTween.MoveTo(m_parent, iTween.Hash("x", -6.5f, "easeType", "linear", "time", 1f));
                iTween.MoveTo(m_buttonParent, iTween.Hash("x", -8f, "easeType", "linear", "time", 1f));
                yield return new WaitForSeconds(1.1f);
                Destroy(m_buttonParent);
                // MoveText order: [0] is the tens digit and [1] the ones digit of the two-digit
                // factor, [2] to [4] are the hundreds, tens and ones of the three-digit factor,
                // and [5] is "X". Each copy flies to the m_sizi child of the same name at 0.72
                // scale.
                List<GameObject> MoveText = new List<GameObject>();
                for (int i = 1; i >= 0; i--)
                {
                    MoveText.Add(Instantiate(m_kuang.transform.Find("text0_" + i).gameObject));
                    MoveText[MoveText.Count - 1].transform.position = m_kuang.transform.Find("text0_" + i).position;
                    MoveText[MoveText.Count - 1].transform.SetParent(m_parent.transform);
                    MoveText[MoveText.Count - 1].name = "text0_" + i;
                }
                for (int i = 2; i >= 0; i--)
                {
                    MoveText.Add(Instantiate(m_kuang.transform.Find("text1_" + i).gameObject));
                    MoveText[MoveText.Count - 1].transform.position = m_kuang.transform.Find("text1_" + i).position;
                    MoveText[MoveText.Count - 1].transform.SetParent(m_parent.transform);
                    MoveText[MoveText.Count - 1].name = "text1_" + i;
                }
                MoveText.Add(Instantiate(m_kuang.transform.Find("X").gameObject));
                MoveText[MoveText.Count - 1].transform.position = m_kuang.transform.Find("X").position;
                MoveText[MoveText.Count - 1].transform.SetParent(m_parent.transform);
                MoveText[MoveText.Count - 1].name = "X";
                for (int i = 0; i < MoveText.Count; i++)
                {
                    iTween.ScaleTo(MoveText[i], iTween.Hash("x", 0.72f, "y", 0.72f, "easeType", "linear", "time", 1f));
                    iTween.MoveTo(MoveText[i], iTween.Hash("position", m_sizi.transform.Find(MoveText[i].name).position, "easeType", "linear", "time", 1f));
                }
                yield return new WaitForSeconds(1.1f);
                // Cloned from the row 0 label to share its styling, then emptied, whitened, and
                // typed one character every 0.1 seconds.
                GameObject SiZi = Instantiate(m_kuang.transform.Find("text0").gameObject);
                SiZi.SetActive(true);
                SiZi.name = "text0";
                SiZi.transform.SetParent(m_parent.transform);
                SiZi.transform.position = m_sizi.transform.Find("text0").position;
                SiZi.GetComponent<TextMesh>().text = string.Empty;
                SiZi.GetComponent<TextMesh>().color = Color.white;
                SiZi.transform.Find("text").GetComponent<TextMesh>().color = Color.white;
                string SiZiStr = string.Empty;
                // For 47 × 386, the first line reads "386×(7+40)" and the second "386×7+386×40".
                SiZiStr = MoveText[2].GetComponent<TextMesh>().text + MoveText[3].GetComponent<TextMesh>().text + MoveText[4].GetComponent<TextMesh>().text;
                SiZiStr = SiZiStr + "×(" + MoveText[1].GetComponent<TextMesh>().text + "+" + MoveText[0].GetComponent<TextMesh>().text + "0)";
                for (int i = 0; i < SiZiStr.Length; i++)
                {
                    SiZi.GetComponent<TextMesh>().text = SiZi.GetComponent<TextMesh>().text + SiZiStr[i];
                    yield return new WaitForSeconds(0.1f);
                }

                GameObject SiZi1 = Instantiate(SiZi);
                SiZi1.transform.position = new Vector3(SiZi.transform.position.x, SiZi.transform.position.y - 0.75f);
                SiZi1.transform.SetParent(m_parent.transform);
                SiZi1.GetComponent<TextMesh>().text = string.Empty;
                SiZiStr = MoveText[2].GetComponent<TextMesh>().text + MoveText[3].GetComponent<TextMesh>().text + MoveText[4].GetComponent<TextMesh>().text + "×" + MoveText[1].GetComponent<TextMesh>().text + "+";
                SiZiStr = SiZiStr + MoveText[2].GetComponent<TextMesh>().text + MoveText[3].GetComponent<TextMesh>().text + MoveText[4].GetComponent<TextMesh>().text + "×" + MoveText[0].GetComponent<TextMesh>().text + "0";
                for (int i = 0; i < SiZiStr.Length; i++)
                {
                    SiZi1.GetComponent<TextMesh>().text = SiZi1.GetComponent<TextMesh>().text + SiZiStr[i];
                    yield return new WaitForSeconds(0.1f);
                }

                GameObject SiZi2 = Instantiate(SiZi);
                SiZi2.transform.position = new Vector3(SiZi1.transform.position.x, SiZi1.transform.position.y - 0.75f);
                SiZi2.transform.SetParent(m_parent.transform);
                SiZi2.GetComponent<TextMesh>().text = string.Empty;

                // The product's length equals the number of row 2 cells.
                string Num = (m_Num[m_currentTest] * m_Num1[m_currentTest]).ToString();
                // The final product is always row "2" of the three-row layout, even when every
                // cell of that row was pre-filled rather than typed.
                string Test = "2";
                GameObject[] Text = new GameObject[Num.Length];
                for (int i = 0; i < Num.Length; i++)
                {
                    Text[i] = m_kuang.transform.Find(Test + "_" + i).Find("text").gameObject;
                    bool b = false;
                    // Each row 2 cell without a placed copy gets one, so pre-filled digits are
                    // handled at the end like typed ones.
                    for (int j = 0; j < m_moveTexts.Count; j++)
                    {
                        if (m_moveTexts[j].transform.parent == Text[i].transform.parent)
                        {
                            b = true;
                        }
                    }
                    if (!b)
                    {
                        m_moveTexts.Add(Instantiate(Text[i]));
                        m_moveTexts[m_moveTexts.Count - 1].transform.position = Text[i].transform.position;
                        m_moveTexts[m_moveTexts.Count - 1].transform.SetParent(Text[i].transform.parent);
                    }                    
                    // A copy named by the index stays in the cell, the answer text itself moves to
                    // the third line, and a grey copy is left on that line.
                    GameObject Temp = Instantiate(Text[i]);
                    Temp.transform.position = Text[i].transform.position;
                    Temp.transform.SetParent(Text[i].transform.parent);
                    Temp.name = i.ToString();
                    // Digits are spaced 0.275 apart with index 0 furthest right; for five digits,
                    // index 0 sits at +1.24 and index 4 at +0.14 from SiZi2.
                    Text[i].transform.position = new Vector3(SiZi2.transform.position.x + 0.14f + (Num.Length - 1) * 0.275f - i * 0.275f, SiZi2.transform.position.y);
                    Text[i].transform.localScale = new Vector3(0.72f, 0.72f);
                    Text[i].gameObject.SetActive(true);
                    Temp = Instantiate(Text[i]);
                    Temp.transform.position = Text[i].transform.position;
                    Temp.transform.SetParent(SiZi2.transform);
                    Temp.GetComponent<TextMesh>().color = Color.grey;
                    Temp.AddComponent<SetSortingOrder>().sortingOrder = 3;
                }
                // After 0.5 seconds, the answer digits grow back to scale 1 and fly into the row 2
                // cells over 1 second.
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < Text.Length; i++)
                {
                    iTween.ScaleTo(Text[i], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
                    iTween.MoveTo(Text[i], iTween.Hash("x", m_kuang.transform.Find(Test + "_" + i).position.x, "y", m_kuang.transform.Find(Test + "_" + i).position.y, "easeType", "linear", "time", 1f));
                }
                yield return new WaitForSeconds(1.1f);
                // A wrong test drops every copy in red; a right one destroys the copies and leaves
                // the answers.
                if (!m_currentTestIsCorrect)
                {
                    for (int i = 0; i < m_moveTexts.Count; i++)
                    {
                        m_moveTexts[i].transform.parent.Find("text").gameObject.SetActive(true);
                        m_moveTexts[i].GetComponent<TextMesh>().color = Color.red;
                        iTween.MoveTo(m_moveTexts[i], iTween.Hash("y", -4.6f, "easeType", "linear", "time", 1f));
                    }
                }
                else
                {
                    for (int i = 0; i < m_moveTexts.Count; i++)
                    {
                        m_moveTexts[i].transform.parent.Find("text").gameObject.SetActive(true);
                        Destroy(m_moveTexts[i]);
                    }
                    m_moveTexts.Clear();
                }
                StartCoroutine(NewScene());
            }
        }
    }

    IEnumerator NewScene()
    {
        // Only success advances m_currentTest, so after a failure the next build uses the same
        // factors. After the third correct test, progress is 3/7, about 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdateStatusBarOnFailure();
        }
        // After a 3-second pause, m_parent slides to x = -24; the buttons slide only if they still
        // exist.
        yield return new WaitForSeconds(3f);
        iTween.MoveTo(m_parent, iTween.Hash("x", -24f, "easeType", "linear", "time", 1f));
        if (m_buttonParent)
        {
            iTween.MoveTo(m_buttonParent, iTween.Hash("x", -14f, "easeType", "linear", "time", 1f));
        }
        yield return new WaitForSeconds(1.1f);
        Finish();
    }

    void MoveDown(GameObject button)
    {   
        // Stops the drift and shrinks the button to zero over 0.5 seconds. iTween then calls
        // MoveUp by name, passing the button.
        m_struct[int.Parse(button.name)] = new _struc() { _dise = m_struct[int.Parse(button.name)]._dise, _endPos = m_struct[int.Parse(button.name)]._endPos, _isDis = m_struct[int.Parse(button.name)]._isDis, _isMove = false, _isPos = m_struct[int.Parse(button.name)]._isPos, _speed = m_struct[int.Parse(button.name)]._speed };
        iTween.ScaleTo(button, iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.5, "oncomplete", "MoveUp", "onCompleteTarget", gameObject, "oncompleteparams", button));
    }

    void MoveUp(GameObject button)
    {
        // Restarts from y = -7 below _endPos, shows the digit again, and grows back while rising
        // to _endPos over 1 second; IsMove then runs.
        button.transform.position = new Vector3(m_struct[int.Parse(button.name)]._endPos.x, -7);
        button.transform.Find("text").gameObject.SetActive(true);
        iTween.ScaleTo(button, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 0.5));
        iTween.MoveTo(button, iTween.Hash("x", m_struct[int.Parse(button.name)]._endPos.x, "y", m_struct[int.Parse(button.name)]._endPos.y, "easeType", "linear", "time", 1, "oncomplete", "IsMove", "onCompleteTarget", gameObject, "oncompleteparams", button));
    }

    void IsMove(GameObject button)
    {
        // Resumes the drift once the button is back at _endPos.
        m_struct[int.Parse(button.name)] = new _struc() { _dise = m_struct[int.Parse(button.name)]._dise, _endPos = m_struct[int.Parse(button.name)]._endPos, _isDis = m_struct[int.Parse(button.name)]._isDis, _isMove = true, _isPos = m_struct[int.Parse(button.name)]._isPos, _speed = m_struct[int.Parse(button.name)]._speed };
    }
}
