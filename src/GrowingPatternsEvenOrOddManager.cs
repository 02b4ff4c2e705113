/*
 * Runs an even-or-odd exercise: each test shows a number as a set of square blocks (or, from level
 * 2 up, as a number in a bubble), and the player picks the "odd" or the "even" hook. Start loads
 * prefabs, draws the list of numbers and builds the first board. A pick leads from MouseActions to
 * MouseDown and then to Judge, either directly or through the iTween chain MoveRectMin,
 * MoveRectDown, Judge. Judge lifts the top block or blocks with the hooks and calls Finish.
 * Throughout, m_currentTest, m_currentTestIsCorrect and m_duringAnimation carry state between
 * these steps, and NewTest rebuilds the board under m_parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class GrowingPatternsEvenOrOddManager : SectionManager
{
    //=========================================================================
    //  GameObjects
    //=========================================================================
    GameObject m_parent;
    GameObject m_downL;
    GameObject m_downR;
    GameObject m_tipUp;
    GameObject m_paopao;
    /// <summary>
    /// Index 0 is the "odd" hook and index 1 the "even" hook; index 2 has no collider and works
    /// only as the right-hand partner of index 1 whenever "even" is picked.
    /// </summary>
    GameObject[] m_gouzi = new GameObject[3];
    /// <summary>
    /// Holds one block per unit of the current number, in creation order; Judge relies on the last
    /// indices being the top row of the stack.
    /// </summary>
    List<GameObject> m_rect = new List<GameObject>();


    /// <summary>
    /// Used on tablets only: it holds the object that was pressed and is waiting for a release
    /// (which commits the choice) or an exit (which cancels it).
    /// </summary>
    GameObject m_iosClickObj;

    enum evenAndOdd { Even, Odd };

    //=========================================================================
    //  Vars
    //=========================================================================
    int m_maxTest = 7;
    /// <summary>
    /// Index into m_Num for the test on screen; Finish advances it only after a correct answer, so
    /// a wrong answer repeats the same number.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set by MouseDown and cleared only by NewTest, which shuts out all input while blocks and
    /// hooks are moving.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    int[] m_Num;
    /// <summary>
    /// The block width, used as both the horizontal and the vertical step of every stack position.
    /// </summary>
    float m_rectSize;
    /// <summary>
    /// True only while Judge runs, which lets Update keep the hook ropes stretched toward the
    /// moving "enter" children.
    /// </summary>
    bool m_MoveGouuZi;
    evenAndOdd m_eAo;
    /// <summary>
    /// Scatter slots for level 1: three rows of seven, with x running from -4.5 to 4.5 in steps of
    /// 1.5.
    /// </summary>
    Vector3[] m_posList = new Vector3[21];
    /// <summary>
    /// Distinct slot indices into m_posList, one per block of the current level-1 test.
    /// </summary>
    List<int> m_posIndex = new List<int>();

    //=========================================================================
    //  Prefabs
    //=========================================================================
    GameObject m_BKPrefab;
    GameObject m_BKUpPrefab;
    GameObject m_downLPrefab;
    GameObject m_downRPrefab;
    GameObject m_rectPrefab;
    GameObject m_tipUpPrefab;
    GameObject m_paopaoPrefab;
    GameObject m_gouziPrefab;

    //=========================================================================
    //  Unity Functions
    //=========================================================================

    void Start()
    {
        base.BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// State for drawBundleLines: the lines drawn last time, and a two-point buffer that is
    /// rewritten for each new line.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };

    void Update()
    {
        // p_blocked also pauses the rope stretching, not only the input.
        if (m_MoveGouuZi && !p_blocked)
        {
            for (int i = 0; i < 3; i++)
            {
                // Each hook's "line" child is turned so that its local downward axis points at its
                // "enter" child: atan2 gives the angle of that direction, and adding 90 degrees
                // aligns -y with it.
                Vector3 t = m_gouzi[i].transform.Find("enter").position - m_gouzi[i].transform.Find("line").position;
                t.Normalize();
                float angle = Mathf.Atan2(t.y, t.x) * Mathf.Rad2Deg;
                m_gouzi[i].transform.Find("line").transform.rotation = Quaternion.Euler(0f, 0f, angle + 90);
                // The y-scale is the distance divided by 4, so an "enter" child 2 units away gives
                // a scale of 0.5.
                float rectSize = Vector3.Distance(m_gouzi[i].transform.Find("line").position, m_gouzi[i].transform.Find("enter").position);
                m_gouzi[i].transform.Find("line").localScale = new Vector3(1f, Mathf.Abs(rectSize) / 4f, 1f);
            }
        }
    }

    //=========================================================================
    //  Local Functions
    //=========================================================================

    //------------------------------------------------------
    //  Load Bundle
    //------------------------------------------------------
    protected override void LoadAssetBundle()
    {
        // Fonts are set on the prefabs themselves, so every instance made later inherits them; a
        // TextMesh renders its glyphs only when the renderer's material is the font's material.
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_BK_0");
        m_BKUpPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_BK_1");
        m_downLPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_L");
        m_downRPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_R");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect");
        m_tipUpPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_UP");

        m_tipUpPrefab.transform.Find("JS").GetComponent<TextMesh>().font = font;
        m_tipUpPrefab.transform.Find("JS").GetComponent<MeshRenderer>().material = font.material;

        m_tipUpPrefab.transform.Find("OS").GetComponent<TextMesh>().font = font;
        m_tipUpPrefab.transform.Find("OS").GetComponent<MeshRenderer>().material = font.material;

        m_paopaoPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_paopao");

        m_paopaoPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_paopaoPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

        m_gouziPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_gouzi");
    }



    //------------------------------------------------------
    //  Init Game Vars
    //------------------------------------------------------
    protected override void InitGameVariables()
    {
        // Level decides the number of tests and the range of numbers below.
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTestIsCorrect = true;

        if (m_currentLevel == 2)
        {
            m_maxTest = 10;
        }

        m_Num = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                // Random.Range with int arguments excludes the upper bound, so this draws 2 to 15;
                // level 1 draws 2 to 20 and level 3 draws 2 to 10.
                m_Num[i] = UnityEngine.Random.Range(2, 16);
            }
            else if (m_currentLevel == 1)
            {
                m_Num[i] = UnityEngine.Random.Range(2, 21);
            }
            else if (m_currentLevel == 2)
            {
                // Level 2 uses the fixed sequence 3, 4, …, 12 across its ten tests.
                m_Num[i] = i + 3;
            }
            else if (m_currentLevel == 3)
            {
                m_Num[i] = UnityEngine.Random.Range(2, 11);
            }
            else if (m_currentLevel == 4)
            {
                // Level 4 pairs numbers that differ by 10: even slots draw 2 to 19 but not 10, and
                // odd slots derive from them, e.g. 13 gives 3 and 7 gives 17; 11 would give 1,
                // which is raised to 2.
                if (i % 2 == 0)
                {
                    m_Num[i] = UnityEngine.Random.Range(2, 20);
                    while (m_Num[i] == 10)
                    {
                        m_Num[i] = UnityEngine.Random.Range(2, 20);
                    }
                }
                else
                {
                    if (m_Num[i - 1] > 10)
                    {
                        m_Num[i] = m_Num[i - 1] - 10;
                    }
                    else
                    {
                        m_Num[i] = m_Num[i - 1] + 10;
                    }
                    if (m_Num[i] < 2) m_Num[i] = 2;
                }
            }

            // A value equal to the previous one, or below 2, is drawn again, because i-- undoes
            // the loop's increment; repeats that are not adjacent are still allowed.
            if ((i > 0 && m_Num[i] == m_Num[i - 1]) || m_Num[i] < 2)
            {
                i--;
                continue;
            }
            else
            {
                m_currentTest++;
            }
        }


        // The counter above served only the generation loop, so it is reset here to make the first
        // test index 0.
        m_currentTest = 0;
        // Slot i lies in row i / 7 at column i % 7; e.g. i = 9 gives x = -4.5 + 2 × 1.5 = -1.5 and
        // y = -0.3.
        for (int i = 0; i < 21; i++)
        {
            if (i < 7)
            {
                m_posList[i] = new Vector3(-4.5f + i * 1.5f, 1.2f);
                continue;
            }
            if (i < 14)
            {
                m_posList[i] = new Vector3(-4.5f + (i - 7) * 1.5f, -0.3f);
                continue;
            }
            if (i < 21)
            {
                m_posList[i] = new Vector3(-4.5f + (i - 14) * 1.5f, -1.8f);
                continue;
            }
        }

        // Read from the prefab's renderer bounds, before any block is created, because every
        // layout below uses it.
        m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
        var m_up = Instantiate(m_BKUpPrefab);
        m_up.transform.position = new Vector3(0, 5.6f);
    }

    //------------------------------------------------------
    //  Build Section UI
    //------------------------------------------------------
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("parent");
        // The tip and the two base pieces survive between tests and are created only on the first
        // build; m_downR sits two block widths to the right of m_downL, the width of the
        // two-column stack.
        if (!m_tipUp)
        {
            m_tipUp = Instantiate(m_tipUpPrefab);
            m_tipUp.transform.position = new Vector3(0, 4.8f);
            m_downL = Instantiate(m_downLPrefab);
            m_downL.transform.position = new Vector3(-8f + m_downL.GetComponent<Renderer>().bounds.size.x, -6f);
            m_downR = Instantiate(m_downRPrefab);
            m_downR.transform.position = new Vector3(m_downL.transform.position.x + m_rectSize * 2, -6);
        }

        // The "M" part of the left base gets a shorter vertical scale as the number grows: below 3
        // it is 3, for 3–4 it is 2, for 5–6 it is 1, and from 7 up it is 0; e.g. 4 gives 2.
        if (m_Num[m_currentTest] < 3) m_downL.transform.Find("M").localScale = new Vector3(1f, 3f, 1f);
        else if (m_Num[m_currentTest] < 5) m_downL.transform.Find("M").localScale = new Vector3(1f, 2f, 1f);
        else if (m_Num[m_currentTest] < 7) m_downL.transform.Find("M").localScale = new Vector3(1f, 1f, 1f);
        else m_downL.transform.Find("M").localScale = new Vector3(1f, 0f, 1f);
        for (int i = 0; i < 3; i++)
        {
            m_gouzi[i] = Instantiate(m_gouziPrefab);
            m_gouzi[i].transform.SetParent(m_parent.transform);
        }
        m_gouzi[0].transform.position = new Vector3(-2.7f, 4.15f);
        m_gouzi[0].name = "odd";
        // The "even" collider is 3 wide and offset by 0.725 from x 1.9, so its centre at 2.625
        // lies midway between hook 1 and hook 2 at 3.35 and covers both.
        m_gouzi[0].AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 2f);
        m_gouzi[0].GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.75f);
        m_gouzi[0].AddComponent<OnMouseAction>();
        m_gouzi[1].transform.position = new Vector3(1.9f, 4.15f);
        m_gouzi[1].name = "even";
        m_gouzi[1].AddComponent<BoxCollider2D>().size = new Vector2(3f, 2f);
        m_gouzi[1].GetComponent<BoxCollider2D>().offset = new Vector2(0.725f, -0.75f);
        m_gouzi[1].AddComponent<OnMouseAction>();
        m_gouzi[2].transform.position = new Vector3(3.35f, 4.15f);

        // New scatter slots are drawn only after a correct answer or on the first test, since the
        // flag starts true; a failure or a redo leaves m_posIndex unchanged, so the same layout
        // returns.
        if (m_currentTestIsCorrect && m_currentLevel == 1)
        {
            m_posIndex.Clear();
            // When a drawn slot repeats an earlier one, one copy is removed and i is stepped back
            // so that another draw takes its place.
            for (int i = 0; i < m_Num[m_currentTest]; i++)
            {
                int t = UnityEngine.Random.Range(0, 21);
                m_posIndex.Add(t);
                for (int j = 0; j < i; j++)
                {
                    if (m_posIndex[i] == m_posIndex[j])
                    {
                        m_posIndex.Remove(m_posIndex[i]);
                        i--;
                    }
                }
            }
        }

        // d1 is the number of rows, n / 2 rounded up; e.g. 7 gives 4 and 6 gives 3.
        int d1 = m_Num[m_currentTest] % 2 == 0 ? m_Num[m_currentTest] / 2 : m_Num[m_currentTest] / 2 + 1;

        for (int i = 0; i < m_Num[m_currentTest]; i++)
        {
            m_rect.Add(Instantiate(m_rectPrefab));
            m_rect[i].transform.SetParent(m_parent.transform);

            if (m_currentLevel == 0)
            {
                if (i % 2 == 0)
                {
                    // Level 0 starts with the final stack, whose top row sits at y = -2.37 and
                    // which extends downward; for n = 5 and d1 = 3, block 0 is at -2.37 - 2s and
                    // block 4 at -2.37.
                    m_rect[i].transform.position = new Vector3(m_downL.transform.position.x + m_rectSize / 2, -2.37f - d1 * m_rectSize + (i / 2 + 1) * m_rectSize);
                }
                else
                {
                    m_rect[i].transform.position = new Vector3(m_downL.transform.position.x + m_rectSize / 2 + m_rectSize, -2.37f - d1 * m_rectSize + (i / 2 + 1) * m_rectSize);
                }
            }
            else if (m_currentLevel == 1)
            {
                m_rect[i].transform.position = m_posList[m_posIndex[i]];
            }
            else if (m_currentLevel > 1)
            {
                if (i % 2 == 0)
                {
                    // From level 2 up, the blocks are placed in a stack whose bottom row is at
                    // -2.37 and which grows upward, and they stay hidden until an answer is given.
                    m_rect[i].transform.position = new Vector3(m_downL.transform.position.x + m_rectSize / 2, -2.37f + i / 2 * m_rectSize);
                }
                else
                {
                    m_rect[i].transform.position = new Vector3(m_downL.transform.position.x + m_rectSize / 2 + m_rectSize, -2.37f + i / 2 * m_rectSize);
                }
                m_rect[i].SetActive(false);
            }
        }

        // From level 2 up, the bubble shows the number as text in place of the hidden blocks.
        if (m_currentLevel > 1)
        {
            m_paopao = Instantiate(m_paopaoPrefab);
            m_paopao.transform.position = new Vector3(m_downL.transform.position.x + m_rectSize, 0.5f);
            m_paopao.transform.SetParent(m_parent.transform);
            m_paopao.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
        }

        // Parity of the current number, which MouseDown and Judge compare with the hook's name.
        m_eAo = m_Num[m_currentTest] % 2 == 0 ? evenAndOdd.Even : evenAndOdd.Odd;

        p_player.transform.position = new Vector3(-9, -0.85f, 0f);
        p_player.transform.localScale = new Vector3(1f, 1f, 1f);

        base.ChangeiOSConfirmButton(false);
    }

    //------------------------------------------------------
    //  Mouse Actions
    //------------------------------------------------------
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before the base call, so during an animation no input reaches the base class
        // either.
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        // Redo reacts on press, and processing then continues below.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (p_blocked)
            return;

        // On tablets, a press only highlights, a release over the same object commits, and an exit
        // cancels; with a mouse, hovering highlights and a press commits at once.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // Removes the highlight of an earlier press that was never released or
                    // cancelled.
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }

                    m_iosClickObj = sender;

                    MouseEnter(sender);

                    return;
                }

                if (eventString == "exit" && m_iosClickObj != null)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                    return;
                }

                if (eventString == "up" && m_iosClickObj != null)
                {
                    MouseEnter(m_iosClickObj);
                    MouseDown(m_iosClickObj);

                    m_iosClickObj = null;

                    return;
                }
            }
        }
        else
        {
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }

            if (eventString == "exit")
            {
                MouseExit(sender);
            }

            if (eventString == "down")
            {
                MouseEnter(sender);
                MouseDown(sender);
            }
        }
    }

    void MouseDown(GameObject sender)
    {
        // Set first, so that any later events are ignored until NewTest clears the flag.
        m_duringAnimation = true;

        // The answer is correct when the hook's name matches the parity, e.g. "odd" for 7.
        if ((sender.name == "even" && m_eAo == evenAndOdd.Even) || (sender.name == "odd" && m_eAo == evenAndOdd.Odd))
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }

        // Hides the "1" part of each chosen hook: both even hooks, or the single odd hook.
        if (sender.name == "even")
        {
            m_gouzi[1].transform.Find("1").gameObject.SetActive(false);
            m_gouzi[2].transform.Find("1").gameObject.SetActive(false);
        }
        else
        {
            m_gouzi[0].transform.Find("1").gameObject.SetActive(false);
        }

        // Level 0 is already stacked, so it is judged at once; level 1 must first gather its
        // scattered blocks, and higher levels swap the bubble for the blocks before gathering
        // them.
        if (m_currentLevel == 0)
        {
            StartCoroutine(Judge());
        }
        else if (m_currentLevel == 1)
        {
            MoveRectMin();
        }
        else
        {
            m_paopao.SetActive(false);
            for (int i = 0; i < m_rect.Count; i++)
            {
                m_rect[i].SetActive(true);
            }
            MoveRectMin();
        }
    }

    void MouseEnter(GameObject sender)
    {
        // Any sender whose name is not "even" is treated as the odd hook.
        if (sender.name == "even")
        {
            m_gouzi[1].transform.Find("2").gameObject.SetActive(true);
            m_gouzi[1].transform.Find("enter").gameObject.SetActive(true);
            m_gouzi[2].transform.Find("2").gameObject.SetActive(true);
            m_gouzi[2].transform.Find("enter").gameObject.SetActive(true);
        }
        else
        {
            m_gouzi[0].transform.Find("2").gameObject.SetActive(true);
            m_gouzi[0].transform.Find("enter").gameObject.SetActive(true);
        }
    }

    void MouseExit(GameObject sender)
    {
        if (sender.name == "even")
        {
            m_gouzi[1].transform.Find("2").gameObject.SetActive(false);
            m_gouzi[1].transform.Find("enter").gameObject.SetActive(false);
            m_gouzi[2].transform.Find("2").gameObject.SetActive(false);
            m_gouzi[2].transform.Find("enter").gameObject.SetActive(false);
        }
        else
        {
            m_gouzi[0].transform.Find("2").gameObject.SetActive(false);
            m_gouzi[0].transform.Find("enter").gameObject.SetActive(false);
        }
    }

    //------------------------------------------------------
    //  New Test
    //------------------------------------------------------

    protected override void NewTest()
    {
        // Destroying the holder removes the hooks, blocks and bubble, but the list still refers to
        // destroyed objects; it has to be emptied before BuildSectionUI adds to it and indexes it
        // from 0.
        Destroy(m_parent);
        m_rect.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    //------------------------------------------------------
    //  Redo 
    //------------------------------------------------------
    private void RedoCurrentTest()
    {
        // Marking the test incorrect keeps the level-1 scatter layout, and m_currentTest is not
        // advanced.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    //------------------------------------------------------  
    //  Update Player
    //------------------------------------------------------
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    //------------------------------------------------------
    //  Finish program
    //------------------------------------------------------
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // The progress fraction counts finished tests; e.g. the third correct test out of 7
            // gives 3 / 7 ≈ 0.43.
            m_currentTest++;
            float fPercentage = (float)m_currentTest / (float)m_maxTest;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(fPercentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    //------------------------------------------------------  
    //  Animations 
    //------------------------------------------------------
    void MoveRectMin()
    {
        // Moves every block over 1 s into the bottom-anchored stack, whose row i / 2 and column i
        // % 2 match the layout built for level 2 and up.
        for (int i = 0; i < m_rect.Count; i++)
        {
            Vector3 t = Vector3.zero;
            if (i % 2 == 0)
            {
                t = new Vector3(m_downL.transform.position.x + m_rectSize / 2, -2.37f + i / 2 * m_rectSize);
            }
            else
            {
                t = new Vector3(m_downL.transform.position.x + m_rectSize / 2 + m_rectSize, -2.37f + i / 2 * m_rectSize);
            }
            iTween.MoveTo(m_rect[i], iTween.Hash("x", t.x, "y", t.y, "easeType", "linear", "time", 1));
        }
        // A move on this object with no position values serves as a 1.1 s timer, longer than the 1
        // s block moves; iTween calls MoveRectDown by name when it completes, so renaming that
        // method silently breaks the chain.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1.1, "oncomplete", "MoveRectDown", "onCompleteTarget", gameObject));
    }

    void MoveRectDown()
    {
        // Shifts the whole stack down so that its top row ends at -2.37, which matches the level-0
        // layout; e.g. 3 rows move down by 2 block widths.
        int d1 = m_rect.Count % 2 == 0 ? m_rect.Count / 2 : m_rect.Count / 2 + 1;
        for (int i = 0; i < m_rect.Count; i++)
        {
            Vector3 t = Vector3.zero;
            if (i % 2 == 0)
            {
                t = new Vector3(m_downL.transform.position.x + m_rectSize / 2, -2.37f - d1 * m_rectSize + (i / 2 + 1) * m_rectSize);
            }
            else
            {
                t = new Vector3(m_downL.transform.position.x + m_rectSize / 2 + m_rectSize, -2.37f - d1 * m_rectSize + (i / 2 + 1) * m_rectSize);
            }
            iTween.MoveTo(m_rect[i], iTween.Hash("x", t.x, "y", t.y, "easeType", "linear", "time", 1));
        }
        // The same timer trick hands over to Judge by name once the blocks have settled.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1.1, "oncomplete", "Judge", "onCompleteTarget", gameObject));
    }

    IEnumerator Judge()
    {
        // This branch runs exactly when "even" was picked: Even with a correct answer, or Odd with
        // a wrong one.
        m_MoveGouuZi = true;
        if ((m_eAo == evenAndOdd.Even && m_currentTestIsCorrect) || (m_eAo == evenAndOdd.Odd && !m_currentTestIsCorrect))
        {
            // On a wrong answer the beacon is placed 0.5 beyond the right edge of the last block;
            // the odd branch places it 0.5 inside instead.
            if (!m_currentTestIsCorrect)
            {
                p_beaconMiddle.transform.position = new Vector3(m_rect[m_rect.Count - 1].transform.position.x + m_rectSize / 2 + 0.5f, 0, 0);
            }
            // Shows the inner "enter" part and hides the outer sprite while the hooks reach down.
            m_gouzi[1].transform.Find("enter").Find("enter").gameObject.SetActive(true);
            m_gouzi[1].transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false;
            m_gouzi[2].transform.Find("enter").Find("enter").gameObject.SetActive(true);
            m_gouzi[2].transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false;
            // The hooks descend to 2.5 above their blocks. With n = 6 (correct), hook 1 takes
            // block 4 and hook 2 takes block 5, the full top row. With n = 7 (wrong), hook 1 takes
            // the lone top block 6 and hook 2 takes block 5 from the row below.
            iTween.MoveTo(m_gouzi[1].transform.Find("enter").gameObject, iTween.Hash("x", m_rect[m_rect.Count - (m_currentTestIsCorrect ? 2 : 1)].transform.position.x, "y", m_rect[m_rect.Count - (m_currentTestIsCorrect ? 2 : 1)].transform.position.y + 2.5f, "easeType", "linear", "time", 1));
            iTween.MoveTo(m_gouzi[2].transform.Find("enter").gameObject, iTween.Hash("x", m_rect[m_rect.Count - (m_currentTestIsCorrect ? 1 : 2)].transform.position.x, "y", m_rect[m_rect.Count - (m_currentTestIsCorrect ? 1 : 2)].transform.position.y + 2.5f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1.1f);
            // Parenting the blocks to "enter" after the descent makes them ride back up with the
            // hooks.
            m_rect[m_rect.Count - (m_currentTestIsCorrect ? 2 : 1)].transform.SetParent(m_gouzi[1].transform.Find("enter"));
            m_rect[m_rect.Count - (m_currentTestIsCorrect ? 1 : 2)].transform.SetParent(m_gouzi[2].transform.Find("enter"));
            iTween.MoveTo(m_gouzi[1].transform.Find("enter").gameObject, iTween.Hash("x", m_gouzi[1].transform.position.x, "y", m_gouzi[1].transform.position.y, "easeType", "linear", "time", 1));
            iTween.MoveTo(m_gouzi[2].transform.Find("enter").gameObject, iTween.Hash("x", m_gouzi[2].transform.position.x, "y", m_gouzi[2].transform.position.y, "easeType", "linear", "time", 1));
        }
        else
        {
            if (!m_currentTestIsCorrect)
            {
                p_beaconMiddle.transform.position = new Vector3(m_rect[m_rect.Count - 1].transform.position.x + m_rectSize / 2 - 0.5f, 0, 0);
            }
            m_gouzi[0].transform.Find("enter").Find("enter").gameObject.SetActive(true);
            m_gouzi[0].transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false;
            // The odd hook takes the left block of a full top row when n is even (Count - 2), or
            // the lone top block when n is odd (Count - 1); every number is at least 2, so both
            // indices exist.
            iTween.MoveTo(m_gouzi[0].transform.Find("enter").gameObject, iTween.Hash("x", m_rect[m_rect.Count - (m_Num[m_currentTest] % 2 == 0 ? 2 : 1)].transform.position.x, "y", m_rect[m_rect.Count - (m_Num[m_currentTest] % 2 == 0 ? 2 : 1)].transform.position.y + 2.5f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1.1f);
            m_rect[m_rect.Count - (m_Num[m_currentTest] % 2 == 0 ? 2 : 1)].transform.SetParent(m_gouzi[0].transform.Find("enter"));
            iTween.MoveTo(m_gouzi[0].transform.Find("enter").gameObject, iTween.Hash("x", m_gouzi[0].transform.position.x, "y", m_gouzi[0].transform.position.y, "easeType", "linear", "time", 1));
        }
        // Waits out the 1 s ascent before the ropes stop following and the result is applied.
        yield return new WaitForSeconds(1.1f);
        m_MoveGouuZi = false;
        Finish();
    }

    //------------------------------------------------------  
    //  Draw Line
    //------------------------------------------------------
    void drawBundleLines(List<GameObject> t1, Vector3 t2)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }

        ListLines.Clear();
        // One line per object, starting 0.76 above it and ending left of t2: 0.65 to the left when
        // there are fewer than 10 objects, and 1.3 to the left otherwise.
        for (int i = 0; i < t1.Count; i++)
        {
            linePoints[0] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y + 0.76f);
            if (t1.Count < 10)
                linePoints[1] = new Vector2(t2.x - 0.65f, t2.y);
            else
                linePoints[1] = new Vector2(t2.x - 1.3f, t2.y);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.black);
            line.Draw();
            ListLines.Add(line);
        }
        // The canvas is switched to world space with sorting order 4 only once; a canvas already
        // at order 4 is left alone.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder != 4)
        {
            var t = GameObject.Find("VectorCanvas");
            t.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            t.GetComponent<Canvas>().sortingOrder = 4;
        }
    }
}
