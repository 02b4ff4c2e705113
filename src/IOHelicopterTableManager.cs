/*
 * Runs a multiplication-table exercise. Each test shows a two-column table in which every right
 * cell is its left cell times m_Num, and some cells are hidden for the player to fill in with an
 * on-screen keypad. Start loads the prefabs, InitGameVariables generates the rows and hidden cells
 * of every test up front, and BuildSectionUI builds the current test under one parent object that
 * slides in. ContinueClick and MouseDown walk the hidden cells in order through m_loop. Once every
 * cell is filled, SetRect, the MoveButtonToRect chain, RemoveButton and MoveButton check each row
 * by flying one stack of m_Num blocks per unit of the left value into translucent slots and
 * comparing the delivered count with the right cell.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Vectrosity;

public class IOHelicopterTableManager : SectionManager{
    GameObject m_parent;
    GameObject m_clickObj;
    GameObject m_hideObj;
    GameObject m_digitButton;
    GameObject m_moveText;
    GameObject m_BKPrefab;
    GameObject m_BK1Prefab;
    GameObject m_rectPrefab;
    GameObject m_digitButtonXPrefab;
    GameObject m_digitButtonDPrefab;
    GameObject m_LRectPrefab;
    GameObject m_RRectPrefab;
    GameObject m_rectBoxPrefab;
    GameObject m_numPrefab;
    /// <summary>
    /// Carrier objects cloned in SetRect, one per unit of the row's left value; the last entry is
    /// always the one being flown, and MoveButton removes it when its trip ends.
    /// </summary>
    List<GameObject> m_button = new List<GameObject>();
    /// <summary>
    /// Block stacks waiting to be picked up. Each entry is the top block of its stack, with the
    /// stack's other blocks parented under it, and index 0 is always the next stack to be carried.
    /// </summary>
    List<GameObject> m_rectR = new List<GameObject>();
    /// <summary>
    /// Right-column cells. Index 0 is the header, and index k shows m_indexNum[m_currentTest][k -
    /// 1] * m_Num[m_currentTest].
    /// </summary>
    List<GameObject> m_R = new List<GameObject>();
    /// <summary>
    /// Left-column cells. Index 0 is the header, and index k shows m_indexNum[m_currentTest][k -
    /// 1].
    /// </summary>
    List<GameObject> m_L = new List<GameObject>();
    /// <summary>
    /// Parallel to m_hideObjList: entry k is the input box placed on cell k of that list. Both
    /// lists are filled row by row, with a row's left cell added before its right cell.
    /// </summary>
    List<GameObject> m_inputBox = new List<GameObject>();
    List<GameObject> m_hideObjList = new List<GameObject>();
    /// <summary>
    /// Translucent target slots for the row being checked; SetRect creates one per unit of the
    /// right-cell value.
    /// </summary>
    List<GameObject> m_hideRect = new List<GameObject>();
    List<GameObject> m_moveRect = new List<GameObject>();
    /// <summary>
    /// Blocks already delivered for the current row; its Count is the number compared with the
    /// right cell.
    /// </summary>
    List<GameObject> m_RemoveRect = new List<GameObject>();
    /// <summary>
    /// InitGameVariables overwrites this with 4 or 5 before anything reads it.
    /// </summary>
    int m_maxTest = 7; 
    /// <summary>
    /// Index into the per-test arrays below; it only advances when every row of a test matches.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Multiplier for each test, i.e. how many blocks each stack holds.
    /// </summary>
    int[] m_Num;
    /// <summary>
    /// Left-column values for each test, one entry per table row.
    /// </summary>
    int[][] m_indexNum;
    /// <summary>
    /// 0-based row indices whose right cell is hidden; row index r corresponds to m_R[r + 1].
    /// </summary>
    int[][] m_hideNum;
    /// <summary>
    /// 0-based row indices whose left cell is hidden; row index r corresponds to m_L[r + 1].
    /// </summary>
    int[][] m_hideNumL;
    float m_rectSizeX;
    float m_rectSizeY;
    /// <summary>
    /// Used in two phases: during input it indexes m_inputBox and m_hideObjList, and during
    /// checking it is the table row being animated, starting at 1 to skip the header.
    /// </summary>
    int m_loop;
    /// <summary>
    /// Number of stacks delivered so far in the current row; it selects the slot the next stack
    /// goes to.
    /// </summary>
    int m_helicopterNum;
	/// <summary>
	/// Digits entered so far into the current two-digit box: 0 before the tens digit, 1 after it, 2
	/// once the ones digit is in and the value is committed.
	/// </summary>
	int m_clicNum;
    /// <summary>
    /// The two flags choose which list Update draws lines to and which endpoint offsets
    /// drawBundleLines uses.
    /// </summary>
    bool m_isDrawLine = false;
    bool m_isDrawLine1 = false;
    /// <summary>
    /// Lines drawn by the latest drawBundleLines call; every call destroys and rebuilds them.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };
    VectorLine line;

    /// <summary>
    /// LoadAssetBundle must run first because InitGameVariables reads m_rectPrefab and m_BKPrefab,
    /// and m_currentTest must be 0 before BuildSectionUI indexes the per-test arrays with it.
    /// </summary>
    void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
       
    /// <summary>
    /// The lines are rebuilt every frame so they follow objects that iTween is moving; nothing is
    /// redrawn while p_blocked is set.
    /// </summary>
    void Update() {
        if (p_blocked == false) {
            if (m_isDrawLine == true) {
                drawBundleLines(m_moveRect, m_moveText);
            }
            if (m_isDrawLine1 == true) {
                drawBundleLines(m_button, m_moveText);
            }
        }
    }
    
    protected override void LoadAssetBundle() {
        // The font is set on the prefabs themselves, so every later Instantiate of an input box or
        // keypad inherits it. The MeshRenderer material is swapped as well because a TextMesh
        // renders with its font's material.
        Font n_font = ResourceManager.Instance.defaultChineseFont;
        m_BKPrefab = p_assetBundle.LoadAsset("Section1_BG") as GameObject;
        m_BK1Prefab = p_assetBundle.LoadAsset("Section1_BG_1") as GameObject;
        m_rectPrefab = p_assetBundle.LoadAsset("Section1_rect") as GameObject;
        m_LRectPrefab = p_assetBundle.LoadAsset("Section2_LRect") as GameObject;
        m_RRectPrefab = p_assetBundle.LoadAsset("Section2_RRect") as GameObject;
        m_rectBoxPrefab = p_assetBundle.LoadAsset("Section2_Rect") as GameObject;
        m_numPrefab = p_assetBundle.LoadAsset("Section2_num") as GameObject;
        m_digitButtonXPrefab = p_assetBundle.LoadAsset("Section2_inputBoxX") as GameObject;
        m_digitButtonXPrefab.transform.Find("inputBox").Find("text").GetComponent<TextMesh>().font = n_font;
        m_digitButtonXPrefab.transform.Find("inputBox").Find("text").GetComponent<MeshRenderer>().material = n_font.material;
        // The keypad's digit keys are children named "0" to "9", each with its own text child.
        for(int i =0; i < 10; ++i){
            m_digitButtonXPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = n_font;
            m_digitButtonXPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = n_font.material;
        }
        m_digitButtonDPrefab = p_assetBundle.LoadAsset("Section2_inputBoxD") as GameObject;
        // The two-digit input box has separate "ten" and "one" slots, each with a text child.
        m_digitButtonDPrefab.transform.Find("inputBox").Find("ten").Find("text").GetComponent<TextMesh>().font = n_font;
        m_digitButtonDPrefab.transform.Find("inputBox").Find("ten").Find("text").GetComponent<MeshRenderer>().material = n_font.material;
        m_digitButtonDPrefab.transform.Find("inputBox").Find("one").Find("text").GetComponent<TextMesh>().font = n_font;
        m_digitButtonDPrefab.transform.Find("inputBox").Find("one").Find("text").GetComponent<MeshRenderer>().material = n_font.material;
        for(int i =0; i < 10; ++i){
            m_digitButtonDPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = n_font;
            m_digitButtonDPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = n_font.material;
        }
    }

    protected override void InitGameVariables() {
        // Levels 0 and 1 have 4 tests; every other level has 5.
        m_currentLevel = GameController.Instance.currentLevel;
        m_duringAnimation = false;

        if (m_currentLevel < 2) {
            m_maxTest = 4;
        } else {
            m_maxTest = 5;
        }
        m_Num = new int[m_maxTest];
        m_indexNum = new int[m_maxTest][];
        m_hideNum = new int[m_maxTest][];
        m_hideNumL = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; ++i) {
            // Level 0 hides only right cells. Tests 0 and 1 have 4 consecutive values starting at
            // i + 1 and hide rows 2 and 3. Tests 2 and 3 have 5 values and hide two different
            // random rows. For example, test 2 shows 3, 4, 5, 6, 7.
            if (m_currentLevel == 0) {
                m_hideNumL[i] = new int[0];
                // Unity's integer Random.Range excludes the upper bound, so the multiplier here is
                // 2 or 3.
                m_Num[i] = UnityEngine.Random.Range(2, 4);
                if (i < 2) {
                    m_indexNum[i] = new int[4];
                } else {
                    m_indexNum[i] = new int[5];
                }
                m_hideNum[i] = new int[2];
                for (int n = 0; n < ((i < 2) ? 4 : 5); ++n) {
                    m_indexNum[i][n] = i + 1 + n;
                    if (i < 2) {
                        if (n == 2) {
                            m_hideNum[i][0] = n;
                        }
                        if (n == 3) {
                            m_hideNum[i][1] = n;
                        }
                    } else {
                        // Both hidden rows are chosen when n reaches 3, and the second one is
                        // redrawn until it differs from the first.
                        if (n == 3) {
                            m_hideNum[i][0] = UnityEngine.Random.Range(0, 5);
                        }
                        if (n == 3) {
                            m_hideNum[i][1] = UnityEngine.Random.Range(0, 5);
                            while (m_hideNum[i][0] == m_hideNum[i][1]) {
                                m_hideNum[i][1] = UnityEngine.Random.Range(0, 5);
                            }
                        }
                    }
                }
            } else if (m_currentLevel == 1) {
                // Level 1 uses multipliers 2 to 4. Tests 0 and 1 have 4 consecutive values
                // starting at 1 or 2, hide left row 3 and two distinct right rows among 0 to 2.
                m_Num[i] = UnityEngine.Random.Range(2, 5);
                if (i < 2) {
                    m_indexNum[i] = new int[4];
                    m_indexNum[i][0] = UnityEngine.Random.Range(1, 3);
                    m_hideNum[i] = new int[2];
                    m_hideNumL[i] = new int[1];
                    m_hideNumL[i][0] = 3;
                    for (int n = 0; n < 4; ++n) {
                        m_indexNum[i][n] = m_indexNum[i][0] + n;
                    }
                    // When the second draw repeats the first, n is stepped back so that the loop's
                    // ++n redraws the same slot.
                    for (int n = 0; n < 2; ++n) {
                        m_hideNum[i][n] = UnityEngine.Random.Range(0, 3);
                        if (n > 0 && m_hideNum[i][0] == m_hideNum[i][n]) {
                            --n;
                        }
                    }
                } else {
                    // Tests 2 and 3 have 3 consecutive values. Test 2 hides right rows 0 and 1
                    // plus left row 2; the remaining tests hide left rows 0 and 1 plus right row
                    // 2, so no row is hidden on both sides.
                    m_indexNum[i] = new int[3];
                    m_indexNum[i][0] = UnityEngine.Random.Range(1, 3);
                    for (int n = 0; n < 3; ++n) {
                        m_indexNum[i][n] = m_indexNum[i][0] + n;
                    }
                    if (i == 2) {
                        m_hideNum[i] = new int[2];
                        m_hideNumL[i] = new int[1];
                        m_hideNumL[i][0] = 2;
                        m_hideNum[i][0] = 0;
                        m_hideNum[i][1] = 1;
                    } else {
                        m_hideNum[i] = new int[1];
                        m_hideNumL[i] = new int[2];
                        m_hideNumL[i][0] = 0;
                        m_hideNumL[i][1] = 1;
                        m_hideNum[i][0] = 2;
                    }
                }
            } else if (m_currentLevel == 2) {
                // Level 2 values grow by 1 or 2 per row, because Range(prev + 1, prev + 3) yields
                // prev + 1 or prev + 2. For example 2, 3, 5.
                m_Num[i] = UnityEngine.Random.Range(2, 5);
                if (i < 2) {
                    m_indexNum[i] = new int[3];
                    // Tests 0 and 1 hide the right cell of row 0 and the left cell of row 2.
                    m_hideNum[i] = new int[1];
                    m_hideNum[i][0] = 0;
                    m_hideNumL[i] = new int[1];
                    m_hideNumL[i][0] = 2;
                    for (int n = 0; n < 3; ++n) {
                        if (n == 0) {
                            m_indexNum[i][0] = UnityEngine.Random.Range(1, 3);
                        } else {
                            m_indexNum[i][n] = UnityEngine.Random.Range(m_indexNum[i][n - 1] + 1, m_indexNum[i][n - 1] + 3);
                        }
                    }
                } else {
                    m_indexNum[i] = new int[4];
                    for (int n = 0; n < 4; ++n) {
                        if (n == 0) {
                            m_indexNum[i][0] = UnityEngine.Random.Range(1, 3);
                        } else {
                            m_indexNum[i][n] = UnityEngine.Random.Range(m_indexNum[i][n - 1] + 1, m_indexNum[i][n - 1] + 3);
                        }
                    }
                    m_hideNum[i] = new int[2];
                    m_hideNumL[i] = new int[2];
                    // Two distinct right rows among 0 to 3; a repeat steps n back so the slot is
                    // redrawn.
                    for (int n = 0; n < 2; ++n) {
                        m_hideNum[i][n] = UnityEngine.Random.Range(0, 4);
                        if (n > 0 && m_hideNum[i][0] == m_hideNum[i][n]) {
                            --n;
                        }
                    }
                    // Left rows are redrawn until they differ from both hidden right rows and from
                    // each other. Any match steps n back, so the next pass of the outer loop draws
                    // that slot again.
                    for (int n = 0; n < 2; ++n) {
                        m_hideNumL[i][n] = UnityEngine.Random.Range(0, 4);
                        for (int m = 0; m < 2; ++m) {
                            if (n >= 0 && m_hideNum[i][m] == m_hideNumL[i][n]) {
                                --n;
                            }
                        }
                        if (n > 0 && m_hideNumL[i][0] == m_hideNumL[i][n]) {
                            --n;
                        }
                    }
                }
            } else {
                // Level 3 and above: the first test uses multiplier 1 and the rest use 2. Values
                // are 1, 2, 3 and then 5 or 6, and only the right cell of the last row is hidden.
                if (i == 0) {
                    m_Num[i] = 1;
                } else {
                    m_Num[i] = 2;
                }
                m_indexNum[i] = new int[4];
                m_hideNum[i] = new int[1];
                m_hideNumL[i] = new int[0];
                for (int n = 0; n < 4; ++n) {
                    if (n < 3) {
                        m_indexNum[i][n] = n + 1;
                    } else {
                        m_indexNum[i][n] = UnityEngine.Random.Range(5, 7);
                    }
                    if (n == 3) {
                        m_hideNum[i][0] = n;
                    }
                }
            }
        }
        // One block's rendered width and height; slot layout, stack heights and line endpoints are
        // all measured in these units.
        m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
        m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
        // The background sprite comes from the bundle's prefab. The BK1 instance is not parented
        // to m_parent, so NewTest does not destroy it.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
        GameObject BK1 = Instantiate(m_BK1Prefab);
        BK1.transform.position = new Vector3(0, 5.6f, 0);
    }

    /// <summary>
    /// Builds the current test under a fresh m_parent: the block stacks, the table, and an input
    /// box on every hidden cell. It then slides the whole group in from x = 16, and ContinueClick
    /// starts input when the slide ends.
    /// </summary>
    protected override void BuildSectionUI() {
        m_parent = new GameObject("Parent");
        m_duringAnimation = true;
        m_loop = 0;
        m_isDrawLine = false;
        GameObject rect;
        // 50 stacks, 2 units apart starting at x = 4.75. Each stack has m_Num blocks rising from y
        // = -0.2; with m_Num = 3, stack 1 has blocks at y = -0.2, -0.2 + h and -0.2 + 2h at x =
        // 6.75.
        for (int j = 0; j < 50; ++j) {
            for (int i = m_Num[m_currentTest]; i > 0; --i) {
                rect = Instantiate(m_rectPrefab);
                rect.transform.position = new Vector3(4.75f + j * 2, -0.2f + (i - 1) * m_rectSizeY, 0);
                // The loop counts down, so the first block created is the top one. It becomes the
                // stack's root, is named after the stack index, and the lower blocks are parented
                // to it.
                if (i == m_Num[m_currentTest]) {
                    m_rectR.Add(rect);
                    m_rectR[j].name = j.ToString();
                    m_rectR[j].transform.SetParent(m_parent.transform);
                } else {
                    rect.transform.SetParent(m_rectR[j].transform);
                    rect.name = i.ToString();
                }
            }
        }

        // TableNum is the header plus one row per value in m_indexNum for levels 0 to 3; for
        // example, level 0, test 2 has 5 values and so 6 rows.
        int TableNum = 4;
        if (m_currentLevel == 0) {
            if (m_currentTest < 2) {
                TableNum = 5;
            } else {
                TableNum = 6;
            }
        }
        if (m_currentLevel == 1) {
            if (m_currentTest < 2) {
                TableNum = 5;
            } else {
                TableNum = 4;
            }
        }
        if (m_currentLevel == 2) {
            if (m_currentTest < 2) {
                TableNum = 4;
            } else {
                TableNum = 5;
            }
        }
        if (m_currentLevel == 3) {
            TableNum = 5;
        }
        for (int i = 0; i < TableNum; ++i) {
            // Row 0 is the header, built from separate left and right prefabs, and shows no
            // number.
            if (i == 0) {
                m_L.Add(Instantiate(m_LRectPrefab));
                m_L[i].transform.position = new Vector3(-7, 2, 0);
                m_L[i].transform.SetParent(m_parent.transform);
                m_R.Add(Instantiate(m_RRectPrefab));
                // The right cell starts where the left cell ends, overlapping it by 0.07 so the
                // borders meet.
                m_R[i].transform.position = new Vector3(m_L[i].transform.position.x + m_L[i].transform.GetComponent<Renderer>().bounds.size.x - 0.07f, m_L[i].transform.position.y, 0);
                m_R[i].transform.SetParent(m_parent.transform);
            } else {
                m_L.Add(Instantiate(m_rectBoxPrefab));
                m_L[i].name = "L";
                // Each row sits directly under the previous one: the centres are half of each
                // row's height apart, less a 0.07 overlap.
                m_L[i].transform.position = new Vector3(-7, m_L[i - 1].transform.position.y - (m_L[i - 1].GetComponent<Renderer>().bounds.size.y + m_L[i].GetComponent<Renderer>().bounds.size.y) / 2 + 0.07f, 0);
                m_L[i].transform.SetParent(m_parent.transform);
                m_L [i].transform.Find("text").GetComponent<TextMesh>().text = m_indexNum[m_currentTest][i - 1].ToString();
                // The visible number is a digit sprite cloned from the child of m_numPrefab named
                // after the digit; the TextMesh text under it keeps the value as a string for
                // later comparisons.
                rect = Instantiate(m_numPrefab.transform.Find(m_indexNum [m_currentTest][i - 1].ToString()).gameObject);
                rect.transform.SetParent(m_L[i].transform.Find("text"));
                rect.transform.localPosition = Vector3.zero;
                rect.name = m_indexNum[m_currentTest][i - 1].ToString();
                // A hidden left cell has its text turned off and gets a single-digit input box
                // named "X" at the text's position.
                for (int k = 0; k < m_hideNumL[m_currentTest].Length; ++k) {
                    if (i == m_hideNumL[m_currentTest][k]+1) {
                        m_L[i].transform.Find("text").gameObject.SetActive(false);
                        m_hideObjList.Add(m_L[i]);
                        m_inputBox.Add(Instantiate(m_digitButtonXPrefab.transform.Find("inputBox").gameObject));
                        m_inputBox[m_inputBox.Count-1].name = "X";
                        m_inputBox[m_inputBox.Count-1].transform.position = m_L[i].transform.Find("text").position;
                        m_inputBox[m_inputBox.Count-1].transform.SetParent(m_L[i].transform);
                    } 
                }
                m_R.Add(Instantiate(m_rectBoxPrefab));
                m_R[i].name = "R";
                m_R[i].transform.position = new Vector3(m_L[i].transform.position.x + m_L[i].transform.GetComponent<Renderer>().bounds.size.x - 0.07f, m_L[i].transform.position.y, 0);
                m_R[i].transform.SetParent(m_parent.transform);
                // The right value is the left value times the multiplier. For example, 4 * 3 = 12.
                int j = m_indexNum[m_currentTest][i - 1] * m_Num[m_currentTest];
                m_R [i].transform.Find("text").GetComponent<TextMesh>().text = j.ToString();
                rect = Instantiate(m_numPrefab.transform.Find((j%10).ToString()).gameObject);
                rect.transform.SetParent(m_R[i].transform.Find("text"));
                rect.transform.localPosition = Vector3.zero;
                rect.name = (j % 10).ToString();
                // For two digits, the ones sprite moves to +0.225 and a tens sprite is added at
                // -0.225. For 12, "2" sits at +0.225 and "1" at -0.225.
                if (j >= 10) {
                    rect.transform.localPosition = new Vector3(0.225f,0,0);
                    rect = Instantiate(m_numPrefab.transform.Find((j / 10).ToString()).gameObject);
                    rect.transform.SetParent(m_R[i].transform.Find("text"));
                    rect.transform.localPosition = new Vector3(-0.225f,0,0);
                    rect.name = (j / 10).ToString();
                }
                for (int n = 0; n < m_hideNum[m_currentTest].Length; ++n) {
                    if (i == m_hideNum[m_currentTest][n] + 1) {
                        m_R[i].transform.Find("text").gameObject.SetActive(false);
                        m_hideObjList.Add(m_R[i]);
                        // A hidden right cell with a one-digit product gets the "X" box, and a
                        // two-digit product gets the "D" box with tens and ones slots.
                        if (j < 10) {
                            m_inputBox.Add(Instantiate(m_digitButtonXPrefab.transform.Find("inputBox").gameObject));
                            m_inputBox[m_inputBox.Count - 1].name = "X";
                        } else {
                            m_inputBox.Add(Instantiate(m_digitButtonDPrefab.transform.Find("inputBox").gameObject));
                            m_inputBox[m_inputBox.Count-1].name = "D"; 
                        }
                        m_inputBox[m_inputBox.Count-1].transform.position = m_R[i].transform.Find("text").position;
                        m_inputBox[m_inputBox.Count-1].transform.SetParent(m_R[i].transform);
                    } 
                }
            }
        }
        // Each new build starts out counted as correct; RedoCurrentTest clears this flag again
        // after rebuilding.
        m_currentTestIsCorrect = true;
        ChangeiOSConfirmButton(false);
        p_player.SetActive(false);
        m_parent.transform.position = new Vector3(16, 0, 0);
        if (m_currentLevel < 3) {
            p_player.transform.position = new Vector3(-7, -0.4f, 0);
        }else {
            p_player.transform.position = new Vector3(-9, 0.5999999f, 0);
        }
        // A 1-second linear slide of the whole group from x = 16 to 0; ContinueClick runs on
        // completion.
        iTween.MoveTo (m_parent, iTween.Hash("x",0f, "easeType", "linear", "time", 1f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Opens the keypad for hidden cell m_loop, or, once m_loop has passed the last input box,
    /// starts the row-by-row check. MouseDown calls it again after each cell is committed.
    /// </summary>
    private void ContinueClick() {
        m_clicNum = 0;
        if (m_loop < m_inputBox.Count) {
            m_duringAnimation = false;
            // A single-digit box is highlighted as a whole, while a two-digit box highlights its
            // "ten" slot first.
            if (m_inputBox[m_loop].name == "X") {
                m_inputBox[m_loop].transform.Find("line").gameObject.SetActive(true);
                m_inputBox[m_loop].transform.Find("down").gameObject.SetActive(false);
                m_digitButton = Instantiate(m_digitButtonXPrefab);
            } else {
                m_digitButton = Instantiate(m_digitButtonDPrefab);
                m_inputBox[m_loop].transform.Find("line").gameObject.SetActive(true);
                m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
                m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
            }
            // The keypad is centred at x = 0 on the input box's height. Its own "inputBox" child
            // is only the template that BuildSectionUI clones, so it is hidden here.
            m_digitButton.transform.position = new Vector3(0, m_inputBox[m_loop].transform.position.y, 0);
            m_digitButton.transform.SetParent(m_parent.transform);
            m_digitButton.transform.Find("inputBox").gameObject.SetActive(false);
            m_hideObj = m_hideObjList[m_loop];
            // For a left cell, the keypad's "index" child is stretched and tilted and the keypad
            // is lowered by 0.5.
            if (m_hideObj.name == "L") {
                m_digitButton.transform.Find("index").localScale = new Vector3(8.5f,1,1);
                m_digitButton.transform.Find("index").localEulerAngles = new Vector3(0,0,-6f);
                m_digitButton.transform.position = new Vector3(m_digitButton.transform.position.x,m_digitButton.transform.position.y - 0.5f,0);
            } else {
                m_digitButton.transform.Find("index").localEulerAngles = new Vector3(0,0,0);
            }
            // The cell's string and digit sprites are cleared so that MouseDown can rebuild them
            // from the player's entry.
            m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = "";
            foreach (Transform child in m_hideObj.transform.Find("text")) {
                Destroy (child.gameObject);
            }
        } else {
            // Checking starts at table row 1, the first row under the header.
            m_loop = 1;
            StartCoroutine(SetRect());
        }
    }

    /// <summary>
    /// Input is ignored during animations. The redo button restarts the test, and clicks on
    /// status-bar children stop here.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation == true) { 
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked == true) {
            return;
        }
        if (sender == p_redo && eventString == "down" && m_duringAnimation == false) {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform) {
            return; 
        }
        // On tablets a press only highlights the object and remembers it; the release commits the
        // remembered object, and leaving it first cancels the press.
        if(ResourceManager.Instance.isTablet){
            if(sender != p_iOSConfirmButton){
                if(eventString == "down"){
                    if(m_clickObj){
                        MouseExit(m_clickObj);
                    }
                    m_clickObj = sender;
                    MouseEnetr(sender);
                }
                if(eventString == "exit"){
                    if(m_clickObj && sender == m_clickObj){
                        MouseExit(m_clickObj);
                        m_clickObj = null;
                    }
                }
                if(eventString == "up"){
                    if(m_clickObj){
                        MouseExit(m_clickObj);
                        MouseDown(m_clickObj);
                        m_clickObj = null;
                    }
                }
            }
        }else{      
            // With a mouse, hovering highlights and a press commits at once.
            if (eventString == "enter") {
                MouseEnetr(sender);
            }
            if (eventString == "exit") {
                MouseExit(sender);
            }
            if (eventString == "down") {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Commits keypad input into the current hidden cell. The clicked object's name is the digit
    /// that is used.
    /// </summary>
    private void MouseDown(GameObject sender) {
        // The presence of the "X" child marks a single-digit cell: one press fills it, removes the
        // keypad and the box, and moves on to the next cell.
        if (m_hideObj.transform.Find ("X")) {
            m_duringAnimation = true;
            m_hideObj.transform.Find ("X").Find ("text").GetComponent<TextMesh> ().text = sender.name;
            GameObject digitSprite = Instantiate (m_numPrefab.transform.Find (sender.name).gameObject);
            digitSprite.name = sender.name;
            digitSprite.transform.position = m_hideObj.transform.position;
            digitSprite.transform.SetParent (m_hideObj.transform.Find ("text"));
            m_hideObj.transform.Find ("text").GetComponent<TextMesh> ().text = sender.name;
            m_hideObj.transform.Find ("text").gameObject.SetActive (true);
            Destroy (m_digitButton);
            Destroy (m_hideObj.transform.Find ("X").gameObject);
            m_loop += 1;
            ContinueClick ();
        } else if (sender.name == "back") {
			m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
			m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
			m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
			m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(true);
			m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = "";
			m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = "";
			m_digitButton.transform.Find("index").localScale = new Vector3(4,1,1);
			m_digitButton.transform.Find("back").gameObject.SetActive(false);
			m_digitButton.transform.Find("0").Find("down").gameObject.SetActive(false);
			m_digitButton.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
			m_digitButton.transform.Find("0").GetComponent<OnMouseAction>().enabled = true;
			m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "十位";
			m_clicNum -= 1;
        } else {
            // The first press of a two-digit entry sets the tens slot and moves the highlight to
            // the ones slot.
            if (m_clicNum == 0) {
				m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(false);
				m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
				m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(true);
				m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);
				m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
				// After a tens digit of 0, the 0 key is disabled, so "00" cannot be entered;
				// "back" re-enables it.
				if (sender.name == "0") {
					sender.transform.Find("down").gameObject.SetActive(true);
					sender.GetComponent<BoxCollider2D>().enabled = false;
					sender.GetComponent<OnMouseAction>().enabled = false;
				}
				m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = "";
				m_digitButton.transform.Find("index").localScale = new Vector3(2,1,1);
				m_digitButton.transform.Find("back").gameObject.SetActive(true);
				m_digitButton.transform.Find("back").Find("enter").gameObject.SetActive(false);
				m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "个位";
				m_clicNum += 1;
			} else if (m_clicNum == 1) {
                m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
                m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);
                m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
                m_clicNum += 1;
            }
            if (m_clicNum > 1) {
                m_duringAnimation = true;
                GameObject digitSprite = Instantiate (m_numPrefab.transform.Find (sender.name).gameObject);
                digitSprite.name = sender.name; 
                digitSprite.transform.SetParent (m_hideObj.transform.Find ("text"));
                digitSprite.transform.localPosition = Vector3.zero;
                // With a tens digit other than 0, the ones sprite shifts to +0.225 and a tens
                // sprite is added at -0.225, the same layout BuildSectionUI uses. With a tens
                // digit of 0, only the ones sprite is shown, centred.
                if (m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text != "0") {
                    digitSprite.transform.localPosition = new Vector3 (0.225f, 0, 0);
                    digitSprite = Instantiate (m_numPrefab.transform.Find (m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text).gameObject);
                    digitSprite.name = m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text;
                    digitSprite.transform.SetParent (m_hideObj.transform.Find ("text"));
                    digitSprite.transform.localPosition = new Vector3 (-0.225f, 0, 0);
                }
                // The cell text is the tens string followed by the ones string, so "1" and "2"
                // give "12". SetRect later parses this text as the row's target.
                m_hideObj.transform.Find ("text").GetComponent<TextMesh> ().text = m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text + m_inputBox [m_loop].transform.Find ("one").Find ("text").GetComponent<TextMesh> ().text;
                m_hideObj.transform.Find ("text").gameObject.SetActive (true);
                Destroy (m_digitButton);
                Destroy (m_hideObj.transform.Find ("D").gameObject);
                m_loop += 1;
                ContinueClick ();
            }
        }
    }
   
    /// <summary>
    /// Every object that reaches here must have a child named "enter" to show as the highlight.
    /// </summary>
    private void MouseEnetr(GameObject sender) {
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    private void MouseExit(GameObject sender) {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }
      
    /// <summary>
    /// Destroying m_parent removes the stacks, the table, the keypad and the slots built under it.
    /// The lists are cleared so they hold no destroyed objects before BuildSectionUI refills them.
    /// </summary>
    protected override void NewTest() {
        Destroy(m_parent);
        m_button.Clear();
        m_rectR.Clear();
        m_R.Clear();
        m_L.Clear();
        m_inputBox.Clear();
        m_hideRect.Clear();
        m_moveRect.Clear();
        m_RemoveRect.Clear();
        m_hideObjList.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }
    
    /// <summary>
    /// The flag is cleared after NewTest because BuildSectionUI sets it to true. While it is false,
    /// MoveButtonToRectX flies no carriers and goes straight to counting.
    /// </summary>
    private void RedoCurrentTest() {
        NewTest();
        m_currentTestIsCorrect = false;
    }
        
    private void Finish() {
        OnTestFinished();
    }

    /// <summary>
    /// Checks row m_loop in stages, each timed with WaitForSeconds slightly longer than its tween.
    /// First it lays out one translucent slot per unit of the right value, drawing lines to them.
    /// Then it creates one carrier per unit of the left value, again with lines, and hands over to
    /// MoveButtonToRectX.
    /// </summary>
    private IEnumerator SetRect() {
        m_L[m_loop].transform.Find("enter").gameObject.SetActive(true);
        m_R[m_loop].transform.Find("enter").gameObject.SetActive(true);
        m_moveText = Instantiate(m_R[m_loop].transform.Find("text").gameObject);
        m_moveText.transform.position = m_R[m_loop].transform.Find("text").position;
        // The right value is read back from the cell text, which is the player's own entry when
        // the cell was hidden.
        int RectNum = int.Parse(m_R[m_loop].transform.Find("text").GetComponent<TextMesh>().text);
        // Each digit sprite has a child with its own name; that child is shown and the sprite's
        // own renderer is hidden.
        foreach (Transform child in m_R[m_loop].transform.Find("text")) {
            child.Find(child.gameObject.name).gameObject.SetActive(true);
            child.GetComponent<SpriteRenderer>().enabled = false;
        }
        foreach (Transform child in m_moveText.transform) {
            child.GetComponent<SpriteRenderer>().color = Color.blue;
        }
        iTween.MoveTo(m_moveText, iTween.Hash("x", m_moveText.transform.position.x + 1.5f, "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        // The largest multiple of m_Num that is 10 or less, using integer division, gives the
        // column height. For m_Num = 3: 10 / 3 = 3, so 9; for 4 it is 8; for 2 it is 10.
        int maxNum = 10 /  m_Num[m_currentTest] * m_Num[m_currentTest];
        // The slot column is centred on the moved text, its top is pulled down to 2.5 when it
        // would rise above that, and the result is floored at -4.
        float PosY = m_moveText.transform.position.y - (maxNum > RectNum ? m_rectSizeY * RectNum / 2 : maxNum * m_rectSizeY / 2);
        if (maxNum >= RectNum && PosY + RectNum * m_rectSizeY > 2.5f) {
            PosY -= PosY + RectNum * m_rectSizeY - 2.5f; 
        }
        if (maxNum < RectNum && PosY + maxNum * m_rectSizeY > 2.5f) {
            PosY -= PosY + maxNum * m_rectSizeY - 2.5f; 
        }
        if (PosY < -4) {
            PosY = -4;
        }
        for (int i = 0; i < RectNum; ++i) {
            m_hideRect.Add(Instantiate(m_rectPrefab));
            m_hideRect[i].transform.SetParent(m_parent.transform);
            // Slots fill columns of maxNum, 1.5 apart. With m_Num = 3 and a right value of 12,
            // slot 10 sits in column 10 / 9 = 1, row 10 % 9 = 1.
            m_hideRect[i].transform.position = new Vector3(m_moveText.transform.position.x + 1.5f + 1.5f * (i / maxNum), PosY + m_rectSizeY * (i % (maxNum > RectNum ? RectNum : maxNum)), 0);
            m_hideRect[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
            foreach (Transform child in m_hideRect[i].transform) {
                child.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
            }
            m_hideRect[i].SetActive(false);
            // Empty objects act as moving line ends. They tween from the text to each slot's
            // top-left corner while Update draws lines to them.
            m_moveRect.Add(new GameObject("line"));
            m_moveRect[i].transform.position = new Vector3(m_moveText.transform.position.x + 0.5f, m_moveText.transform.position.y, 0);
        }
        m_isDrawLine = true;
        for (int i = 0; i < m_moveRect.Count; ++i) {
            iTween.MoveTo(m_moveRect[i], iTween.Hash("x", m_hideRect[i].transform.position.x - m_rectSizeX / 2f, "y", m_hideRect[i].transform.position.y + m_rectSizeY / 2f, "easeType", "linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.55f);
        m_isDrawLine = false;
        // Once the lines arrive, the slots appear and the line ends are destroyed.
        for (int i = 0; i < m_hideRect.Count; ++i) { 
            m_hideRect[i].SetActive(true);
            Destroy(m_moveRect[i]);
        }
        m_moveRect.Clear();
        yield return new WaitForSeconds(0.25f);
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        Destroy(m_moveText);
        m_moveText = Instantiate(m_L[m_loop].transform.Find("text").gameObject);
        m_moveText.transform.position = m_L[m_loop].transform.Find("text").position;
        // From here on RectNum is the left value, which sets how many carriers are made.
        RectNum = int.Parse(m_L[m_loop].transform.Find("text").GetComponent<TextMesh>().text);
        foreach (Transform child in m_L[m_loop].transform.Find("text")) {
            child.GetComponent<SpriteRenderer>().color = Color.gray;
        }
        foreach (Transform child in m_moveText.transform) {
            child.GetComponent<SpriteRenderer>().color = Color.blue;
        }
        iTween.MoveTo(m_moveText, iTween.Hash("x", 0, "y", 3.2f, "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);
        for (int i = 0; i < RectNum; ++i) { 
            // Carriers are clones of the header's "enter" child, parked at (0, 5.05).
            m_button.Add(Instantiate(m_L[0].transform.Find("enter").gameObject));
            m_button[i].transform.position = new Vector3(0, 5.05f, 0);
        }
        m_isDrawLine1 = true;
        // Carriers are 1.5555556 apart and centred on x = 0. For 3 carriers, PosX = 1.5556, so
        // they sit at -1.556, 0 and 1.556.
        float PosX = 1.5555556f * (m_button.Count - 1) / 2;
        for (int i = 0; i < m_button.Count; ++i) {
            iTween.MoveTo(m_button[i], iTween.Hash("x", -PosX + i * 1.5555556f, "easeType", "linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.55f);
        m_isDrawLine1 = false;
        Destroy(m_moveText);
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        // No stacks have been delivered for this row yet.
        m_helicopterNum = 0;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(MoveButtonToRectX());
    }

    /// <summary>
    /// Flies the last carrier to the first stack and starts the delivery chain, which loops back
    /// here through MoveButton. When no carriers remain, or the test was redone, it shows the
    /// delivered count and compares it with the right cell.
    /// </summary>
    private IEnumerator MoveButtonToRectX() {
        if (m_button.Count > 0 && m_currentTestIsCorrect == true) {
            // The chain is MoveButtonToRectY, MoveButtonToRectY1, MoveButtonToRectDX,
            // MoveButtonToRectDY, RemoveButton and MoveButton, each started from the previous
            // tween's oncomplete.
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY", "onCompleteTarget", gameObject));
        } else {
            m_moveText = Instantiate(m_R[m_loop].transform.Find("text").gameObject);
            m_moveText.transform.position = new Vector3(m_R[m_loop].transform.Find("text").position.x + 1.5f, m_R[m_loop].transform.Find("text").position.y, 0);
            // The count is the number of delivered blocks, not the number of slots.
            int RectNum = m_RemoveRect.Count;
            m_moveText.GetComponent<TextMesh>().text = RectNum.ToString();
            foreach(Transform child in m_moveText.transform){
                Destroy(child.gameObject);
            }
            m_moveText.transform.SetParent(m_parent.transform);
            // Both line flags are false here, so the lines end at each delivered block's top-left
            // corner.
            drawBundleLines(m_RemoveRect, m_moveText);
            GameObject inset = Instantiate(m_numPrefab.transform.Find((RectNum%10).ToString()).gameObject);
            inset.transform.SetParent(m_moveText.transform);
            inset.GetComponent<SpriteRenderer>().color = Color.blue;
            inset.transform.position = m_moveText.transform.position;
            if (RectNum > 9) {
                inset.transform.localPosition = new Vector3(0.225f,0,0);
                inset = Instantiate(m_numPrefab.transform.Find((RectNum/10).ToString()).gameObject);
                inset.transform.SetParent(m_moveText.transform);
                inset.GetComponent<SpriteRenderer>().color = Color.blue;
                inset.transform.localPosition = new Vector3(-0.225f,0,0);
            }
            yield return new WaitForSeconds(0.5f);
            VectorLine.Destroy(ListLines);
            ListLines.Clear();
            iTween.MoveTo(m_moveText, iTween.Hash("x", m_R[m_loop].transform.Find("text").position.x + 0.5f, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            // The comparison is between strings: the cell text and the count formatted by
            // ToString.
            if (m_R[m_loop].transform.Find("text").GetComponent<TextMesh>().text == m_moveText.GetComponent<TextMesh>().text) {
                iTween.MoveTo(m_moveText, iTween.Hash("x", m_R[m_loop].transform.Find("text").position.x, "easeType", "linear", "time", 0.1f));
                yield return new WaitForSeconds(0.15f);
                foreach (Transform child in m_R[m_loop].transform.Find("text")){
                    Destroy(child.gameObject);
                }
                foreach (Transform child in m_moveText.transform) {
                    child.GetComponent<SpriteRenderer>().color = Color.green;
                }
                // On a match, the green count replaces the cell's digits, and the row's slots and
                // delivered blocks are destroyed.
                m_moveText.transform.SetParent(m_R[m_loop].transform.Find("text"));
                for (int i = 0; i < m_hideRect.Count; ++i) {
                    Destroy(m_hideRect[i]);
                }
                m_hideRect.Clear();
                for (int i = 0; i < m_RemoveRect.Count; ++i) {
                    Destroy(m_RemoveRect[i]);
                }
                m_RemoveRect.Clear();
                m_L[m_loop].transform.Find("enter").gameObject.SetActive(false);
                m_R[m_loop].transform.Find("enter").gameObject.SetActive(false);
                yield return new WaitForSeconds(0.5f);
                m_loop += 1;
                // m_L.Count includes the header, so the last table row is index m_L.Count - 1.
                if (m_loop < m_L.Count) {
                    StartCoroutine (SetRect());
                } else {
                    m_currentTest++;
                    // Progress is the share of tests completed; after 2 of 4 it is 0.5.
                    float percentage = (float)m_currentTest / (float)m_maxTest;
                    UpdateStatusBarOnSuccess(percentage);
                    // The tween serves as a 1.5-second timer whose oncomplete calls Finish.
                    iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
            } else {
                StartCoroutine(Error());
            }
        }
    }

    /// <summary>
    /// Flashes the cell digits and the count in alternating colours three times, 0.5 seconds per
    /// cycle. Then it ends the test without advancing m_currentTest.
    /// </summary>
    private IEnumerator Error() {
        UpdateStatusBarOnFailure();
        for(int i = 0; i < 3; ++i){
            foreach (Transform child in m_R[m_loop].transform.Find("text")) {
                child.Find(child.gameObject.name).GetComponent<SpriteRenderer>().color = Color.black;
            }
            foreach (Transform child in m_moveText.transform) {
                child.GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.25f);
            foreach (Transform child in m_R[m_loop].transform.Find("text")) {
                child.Find(child.gameObject.name).GetComponent<SpriteRenderer>().color = Color.red;
            }
            foreach (Transform child in m_moveText.transform) {
                child.GetComponent<SpriteRenderer>().color = Color.blue;
            }
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(0.5f);
        Finish();
    }
        
    private void MoveButtonToRectY() {
        // The carrier's "down" child is lowered to 1.48 above the first stack's root.
        float Scale_y = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 1.48f);
        // The new y scale is the needed length divided by the current rendered height, times the
        // current scale. A gap of 3 with a height of 1.5 at scale 1 gives scale 2.
        Scale_y = Scale_y / m_button [m_button.Count - 1].transform.Find ("line").GetComponent<Renderer> ().bounds.size.y * m_button [m_button.Count - 1].transform.Find ("line").localScale.y;
        iTween.ScaleTo (m_button [m_button.Count - 1].transform.Find ("line").gameObject, iTween.Hash ("y", Scale_y, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 1.48f , "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY1", "onCompleteTarget", gameObject));
    }

    private void MoveButtonToRectY1() {
        // Parenting the stack to "down" makes it rise with the hook to 4.0 above its former
        // height.
        m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform.Find("down"));
        float Scale_y = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 4.0f);
        Scale_y = Scale_y / m_button [m_button.Count - 1].transform.Find ("line").GetComponent<Renderer> ().bounds.size.y * m_button [m_button.Count - 1].transform.Find ("line").localScale.y;
        iTween.ScaleTo (m_button [m_button.Count - 1].transform.Find ("line").gameObject, iTween.Hash ("y", Scale_y, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 4.0f , "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", gameObject));
    }


    private void MoveButtonToRectDX() {
        // The stack moves to the carrier itself so it follows the horizontal move.
        m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform);
        // The target is the slot holding the top block of this carrier's group. With m_Num = 3,
        // carrier 1 aims at slot 1 * 3 + 3 - 1 = 5. When that slot does not exist, the position is
        // computed from ExtraRectBase instead.
        if (m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1 < m_hideRect.Count) {
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_hideRect[m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
        } else {
            int maxNum = 10 / m_Num[m_currentTest] * m_Num[m_currentTest];
            // Same column rule as SetRect. With m_Num = 3 and carrier 3: (4 * 3) / 9 = 1, so 1.5
            // to the right of the base.
            float PosX = ExtraRectBase().x + 1.5f * ((m_helicopterNum + 1) * m_Num[m_currentTest] / maxNum);
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", PosX, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
        }
    }
    
    private void MoveButtonToRectDY() {
        // The stack goes back to m_parent before dropping, so it stays put when the carrier
        // leaves.
        m_rectR[0].transform.SetParent(m_parent.transform);
        if (m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1 < m_hideRect.Count) {
            iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_hideRect[m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
        } else {
            int maxNum = 10 / m_Num[m_currentTest] * m_Num[m_currentTest];
            // With m_Num = 3 and carrier 3: (4 * 3) % 9 = 3, giving base.y + 2h, the row of slot
            // 11 in a column of 9.
            float PosY = ExtraRectBase().y + m_rectSizeY * ((m_helicopterNum + 1) * m_Num[m_currentTest] % maxNum) - m_rectSizeY;
            iTween.MoveTo(m_rectR[0], iTween.Hash("y", PosY, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
        }
    }

    // Position of the first target block, or where SetRect would have placed it when there are
    // no target blocks.
    private Vector3 ExtraRectBase() {
        if (m_hideRect.Count > 0) {
            return m_hideRect[0].transform.position;
        }
        Vector3 p = m_R[m_loop].transform.Find("text").position;
        return new Vector3(p.x + 3f, Mathf.Clamp(p.y, -4f, 2.5f), 0f);
    }

    /// <summary>
    /// Adds the delivered stack to m_RemoveRect: its root plus every direct child not named "U" or
    /// "R". It then slides the remaining stacks left by their 2-unit spacing, so the next stack
    /// lands at 4.75, and flies the carrier off to x = -10.
    /// </summary>
    private void RemoveButton() {
        m_RemoveRect.Add(m_rectR[0]);
        foreach (Transform child in m_rectR[0].transform) {
            if (child.gameObject.name != "U" && child.gameObject.name != "R") {
                m_RemoveRect.Add(child.gameObject);
            }
        }
        m_rectR.Remove(m_rectR[0]);
        for (int i = 0; i < m_rectR.Count; ++i) {
            iTween.MoveBy(m_rectR[i], iTween.Hash("x", -2f, "easeType", "linear", "time", 0.5f));
        }
        iTween.MoveTo(m_button[m_button.Count-1], iTween.Hash("x", -10.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Removes the finished carrier and starts the next trip; MoveButtonToRectX counts once the
    /// list is empty.
    /// </summary>
    private void MoveButton() {
        Destroy(m_button[m_button.Count - 1]);
        m_button.Remove(m_button[m_button.Count - 1]);
        m_helicopterNum += 1;
        StartCoroutine(MoveButtonToRectX());
    }

    /// <summary>
    /// Draws one blue line from t2 to each object in t1, after destroying the previous set. The two
    /// flags choose the endpoints: the m_isDrawLine offsets meet SetRect's moving line ends, the
    /// m_isDrawLine1 offsets meet the carriers, and with neither set the lines end at each block's
    /// top-left corner.
    /// </summary>
    private void drawBundleLines(List<GameObject> t1, GameObject t2) {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < t1.Count; ++i) {
            if (m_isDrawLine == true) {
                linePoints[0] = new Vector2(t2.transform.position.x + 0.5f,t2.transform.position.y);
                linePoints[1] = new Vector2(t1[i].transform.position.x,t1[i].transform.position.y);
            } else if(m_isDrawLine1 == true) {
                linePoints[0] = new Vector2(t2.transform.position.x,t2.transform.position.y + 0.25f);
                linePoints[1] = new Vector2(t1[i].transform.position.x,t1[i].transform.position.y - 1f);
            } else {
                linePoints[0] = new Vector2(t2.transform.position.x + 0.5f,t2.transform.position.y);
                linePoints[1] = new Vector2(t1[i].transform.position.x - m_rectSizeX / 2f,t1[i].transform.position.y + m_rectSizeY / 2f);
            }
            line = new VectorLine("Line",linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        // The Vectrosity canvas is switched to world space with sorting order 4, so the lines are
        // placed in the scene with the sprites.
        if (GameObject.Find ("VectorCanvas")) {
            GameObject vector = GameObject.Find ("VectorCanvas");
            vector.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
            vector.GetComponent<Canvas> ().sortingOrder = 4;
        }
    }
}
