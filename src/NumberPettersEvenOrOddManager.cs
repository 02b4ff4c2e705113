/*
 * Runs an odd-or-even exercise: each round shows a count of blocks, and the player picks the "odd"
 * hook or the "even" hook pair. The chosen hooks then lift the last one or two blocks out of a
 * two-column stack. Start loads the prefabs and draws seven counts for the current level, then
 * builds the first round. A click passes from MouseActions to MouseDown, which records whether the
 * answer is right and starts a timed chain: MoveRectMin, then MoveRectDown, then the Judge
 * coroutine, then Finish, which reports the result. Input stays locked by m_duringAnimation until
 * NewTest rebuilds the round under a fresh m_parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System;
public class NumberPettersEvenOrOddManager : SectionManager
{
    private GameObject m_parent;
    private GameObject m_downL;
    private GameObject m_downR;
    private GameObject m_tipUp;
    private GameObject m_paopao;
    private GameObject m_iosClickObj;
    /// <summary>
    /// Index into m_Num for the round on screen. InitGameVariables also uses it briefly as a count
    /// of accepted numbers, then resets it to zero.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect = false;
    /// <summary>
    /// Set by MouseDown and cleared only by NewTest, so every click is ignored from the moment an
    /// answer is given until the next round is built.
    /// </summary>
    private bool m_duringAnimation = false;
    /// <summary>
    /// Sets both the length of m_Num and the denominator of the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentLevel;
    /// <summary>
    /// Block count for each round, so the number the player judges.
    /// </summary>
    private int[] m_Num;
    private float m_rectSize;
    /// <summary>
    /// Level 3 only: the left and right addends of each round, whose sum is stored in m_Num.
    /// </summary>
    private int[] m_numL;
    private int[] m_numR;
    /// <summary>
    /// Block instances for the current round. They are parented to m_parent, so destroying it
    /// removes them, and NewTest then clears the list.
    /// </summary>
    private List<GameObject> m_rect = new List<GameObject>();
    /// <summary>
    /// Index 0 is named "odd" and index 1 "even"; index 2 has no collider and is always driven
    /// together with index 1.
    /// </summary>
    private GameObject[] m_gouzi = new GameObject[3];
    /// <summary>
    /// A 7-by-3 grid of slots used to scatter blocks at level 0.
    /// </summary>
    private Vector3[] m_posList = new Vector3[21];
    private List<int> m_posIndex = new List<int>();
    /// <summary>
    /// While true, Update keeps each hook's "line" child aimed at and stretched to its moving
    /// "enter" child.
    /// </summary>
    private bool m_MoveGouuZi = false;
    evenAndOdd m_eAo = evenAndOdd.Even;
    GameObject m_BKPrefab;
    GameObject m_BKUpPrefab;
    GameObject m_downLPrefab;
    GameObject m_downRPrefab;
    GameObject m_rectPrefab;
    GameObject m_tipUpPrefab;
    GameObject m_paopaoPrefab;
    GameObject m_gouziPrefab;
    private List<VectorLine> ListLines = new List<VectorLine>();
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
    private VectorLine line;
    void Start()
    {
        // LoadAssetBundle must come before InitGameVariables, which reads m_rectPrefab to get the
        // block width.
        base.BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    void Update()
    {
        if (m_MoveGouuZi&&!p_blocked)
        {

            for (int i = 0; i < 3; i++)
            {
                // The rotation is the direction angle plus 90 degrees, and the y scale is
                // distance/4; a gap of 2 units gives a scale of 0.5.
                Vector3 dir = m_gouzi[i].transform.Find("enter").position - m_gouzi[i].transform.Find("line").position;
                dir.Normalize();
                float ang = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                m_gouzi[i].transform.Find("line").transform.rotation = Quaternion.Euler(0, 0, ang + 90);
                float dis = Vector3.Distance(m_gouzi[i].transform.Find("line").position, m_gouzi[i].transform.Find("enter").position);
                m_gouzi[i].transform.Find("line").localScale = new Vector3(1, Mathf.Abs(dis) / 4, 1);
            }
        }
    }
    enum evenAndOdd
    {
        Even=0,
        Odd=1,
    }
    #region override function
    protected override void LoadAssetBundle()
    {
        // Setting the font and its material on the prefabs means every instance made from them
        // renders its TextMesh with this font.
        Font font = ResourceManager.Instance.defaultChineseFont;

        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BK_0");
        m_BKUpPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BK_1");

        m_downLPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_L");
        m_downRPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_R");

        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");

        m_tipUpPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_UP");
        m_tipUpPrefab.transform.Find("JS").GetComponent<TextMesh>().font = font;
        m_tipUpPrefab.transform.Find("JS").GetComponent<MeshRenderer>().material = font.material;
        m_tipUpPrefab.transform.Find("OS").GetComponent<TextMesh>().font = font;
        m_tipUpPrefab.transform.Find("OS").GetComponent<MeshRenderer>().material = font.material;

        m_paopaoPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_paopao");
        m_paopaoPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_paopaoPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

        m_gouziPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_gouzi");
    }

    protected override void InitGameVariables()
    {
        // m_currentTestIsCorrect starts true, so level 0 draws a fresh block layout for the first
        // round.
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTestIsCorrect = true;

        m_Num = new int[m_maxTest];

        if (m_currentLevel == 3)
        {
            m_numL = new int[m_maxTest];
            m_numR = new int[m_maxTest];
        }
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                // Random.Range with ints excludes the upper bound: level 0 gives 1 to 20 and level
                // 1 gives 1 to 10.
                m_Num[i] = UnityEngine.Random.Range(1, 21);
            }
            else if (m_currentLevel == 1)
            {
                m_Num[i] = UnityEngine.Random.Range(1, 11);
            }
            else if (m_currentLevel == 2)
            {
                // m_currentTest counts accepted numbers here, so only the first slot takes a
                // random 1 to 9. Later slots alternate: a one-digit number is followed by itself
                // times ten, then a new digit, as in 4, 40, 7, 70.
                if (m_currentTest == 0)
                {
                    m_Num[i] = UnityEngine.Random.Range(1, 10);
                }
                else
                {
                    if (m_Num[i - 1] > 9)
                    {
                        m_Num[i] = UnityEngine.Random.Range(1, 10);
                    }
                    else
                    {
                        m_Num[i] = m_Num[i - 1] * 10;
                    }
                }
            }
            else if (m_currentLevel == 3)
            {
                // Each addend is 1 to 8, so level 3 counts range from 2 to 16.
                m_numL[i] = UnityEngine.Random.Range(1, 9);
                m_numR[i] = UnityEngine.Random.Range(1, 9);
                m_Num[i] = m_numL[i] + m_numR[i];
            }
            if (m_currentLevel < 3)
            {
                // Decrementing i redraws this slot whenever it repeats the previous count, so
                // neighbouring rounds never share a count below level 3.
                if (i > 0 && m_Num[i] == m_Num[i - 1])
                {
                    i--;
                }
                else
                {
                    m_currentTest++;
                }
            }
            else
            {
                // Level 3 rejects a slot only when both addends match the previous round; the same
                // sum from different addends is allowed.
                if (i > 0)
                {
                    if (m_numL[i] == m_numL[i - 1] && m_numR[i] == m_numR[i - 1])
                    {
                        i--;
                    }
                }
            }
        }
        // Resets the value that served as an acceptance counter, so play starts at round zero.
        m_currentTest = 0;
        // Rows sit at y 1.2, -0.3 and -1.8, with x from -4.5 to 4.5 in steps of 1.5; slot 9 is row
        // 1, column 2, at (-1.5, -0.3).
        for (int i = 0; i < 21; i++)
        {
            if (i < 7)
            {
                m_posList[i] = new Vector3(-4.5f + i * 1.5f, 1.2f);
            }
            else if (i < 14)
            {
                m_posList[i] = new Vector3(-4.5f + (i - 7) * 1.5f, -0.3f);
            }
            else
            {
                m_posList[i] = new Vector3(-4.5f + (i - 14) * 1.5f, -1.8f);
            }
        }
        // Block width in world units, used as the column and row spacing of every stack below.
        m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
       
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
        GameObject bkup = Instantiate(m_BKUpPrefab);
        bkup.transform.position = new Vector3(0, 5.6f);

    }

    protected override void BuildSectionUI()
    {
        // A new root each round holds the hooks, blocks and bubble, so NewTest removes all of them
        // with one Destroy.
        m_parent = new GameObject("parent");
        // The tip and the two base objects are built only once and sit outside m_parent, so they
        // survive between rounds.
        if (!m_tipUp)
        {
            m_tipUp = Instantiate(m_tipUpPrefab);
            m_tipUp.transform.position = new Vector3(0, 4.8f);

            m_downL = Instantiate(m_downLPrefab);
            // m_downR is placed two block widths to the right of m_downL.
            m_downL.transform.position = new Vector3(-8 + m_downL.GetComponent<Renderer>().bounds.size.x, -6);

            m_downR = Instantiate(m_downRPrefab);
            m_downR.transform.position = new Vector3(m_downL.transform.position.x + m_rectSize * 2, -6);

        }
        // The y scale of the "M" child shrinks as the count grows: below 3 gives 3, 3 or 4 gives
        // 2, 5 or 6 gives 1, and 7 or more gives 0.
        if (m_Num[m_currentTest] < 3)
        {
            m_downL.transform.Find("M").localScale = new Vector3(1.01f, 3, 1);
        }
        else if (m_Num[m_currentTest] < 5)
        {
            m_downL.transform.Find("M").localScale = new Vector3(1.01f, 2, 1);
        }
        else if (m_Num[m_currentTest] < 7)
        {
            m_downL.transform.Find("M").localScale = new Vector3(1.01f, 1, 1);
        }
        else
        {
            m_downL.transform.Find("M").localScale = new Vector3(1.01f, 0, 1);
        }

        for (int i = 0; i < 3; i++)
        {
            m_gouzi[i] = Instantiate(m_gouziPrefab);
            m_gouzi[i].transform.SetParent(m_parent.transform);
        }

        m_gouzi[0].transform.position = new Vector3(-2.7f, 4.15f);
        m_gouzi[0].name = "odd";
        m_gouzi[0].AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 2);
        m_gouzi[0].GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.75f);
        m_gouzi[0].AddComponent<OnMouseAction>();
        m_gouzi[1].transform.position = new Vector3(1.9f, 4.15f);
        m_gouzi[1].name = "even";
        // The "even" collider is 3 wide and offset by 0.725, half the 1.45 gap between hooks 1 and
        // 2, so one click area covers both hooks.
        m_gouzi[1].AddComponent<BoxCollider2D>().size = new Vector2(3f, 2);
        m_gouzi[1].GetComponent<BoxCollider2D>().offset = new Vector2(0.725f, -0.75f);
        m_gouzi[1].AddComponent<OnMouseAction>();
        m_gouzi[2].transform.position = new Vector3(3.35f, 4.15f);


        //initiate rect
        if (m_currentTestIsCorrect && m_currentLevel == 0)
        {
            m_posIndex.Clear();
            // A repeated slot is removed and drawn again so that blocks do not overlap; the 21
            // slots hold the largest level 0 count of 20.
            for (int i = 0; i < m_Num[m_currentTest]; i++)
            {
                int index = UnityEngine.Random.Range(0, 21);
                m_posIndex.Add(index);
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

        for (int i = 0; i < m_Num[m_currentTest]; i++)
        {
            m_rect.Add(Instantiate(m_rectPrefab));
            m_rect[i].transform.SetParent(m_parent.transform);

            if (m_currentLevel == 0)
            {
                m_rect[i].transform.position = m_posList[m_posIndex[i]];

            }
            else
            {
                if (m_currentLevel > 0 && m_currentLevel != 3)
                {
                    // Even indices go to the left column and odd indices to the right, and i/2 is
                    // the row. For example, i = 5 is row 2 in the right column. These blocks stay
                    // hidden until an answer is given.
                    if (i % 2 == 0)
                    {
                        m_rect[i].transform.position = new Vector3(m_downL.transform.position.x + m_rectSize / 2, -2.37f + i / 2 * m_rectSize);
                    }
                    else
                    {
                        m_rect[i].transform.position = new Vector3(m_downL.transform.position.x + m_rectSize / 2 + m_rectSize, -2.37f + i / 2 * m_rectSize);
                    }
                    m_rect[i].SetActive(false);
                }
                else
                {
                    // The left addend's blocks stack in a pair of columns near x = -6. The right
                    // addend's blocks restart their row count at zero in a pair near x = 6.
                    if (i < m_numL[m_currentTest])
                    {
                        if (i % 2 == 0)
                        {
                            m_rect[i].transform.position = new Vector3(-6, -2f + i / 2 * m_rectSize);
                        }
                        else
                        {
                            m_rect[i].transform.position = new Vector3(-6 + m_rectSize, -2f + i / 2 * m_rectSize);
                        }
                    }
                    else
                    {
                        if ((i - m_numL[m_currentTest]) % 2 == 0)
                        {
                            m_rect[i].transform.position = new Vector3(6 - m_rectSize, -2f + (i - m_numL[m_currentTest]) / 2 * m_rectSize);
                        }
                        else
                        {
                            m_rect[i].transform.position = new Vector3(6, -2f + (i - m_numL[m_currentTest]) / 2 * m_rectSize);
                        }
                    }
                }
            }
        }

        // Levels 1 and 2 show the count as text in the bubble instead of showing the hidden
        // blocks.
        if (m_currentLevel > 0 && m_currentLevel != 3)
        {
            m_paopao = Instantiate(m_paopaoPrefab);
            m_paopao.transform.position = new Vector3(m_downL.transform.position.x + m_rectSize, 0.5f);
            m_paopao.transform.SetParent(m_parent.transform);
            m_paopao.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
        }
        m_eAo = m_Num[m_currentTest] % 2 == 0 ? evenAndOdd.Even : evenAndOdd.Odd;
        p_player.transform.position = new Vector3(-9, -1.45f, 0);
        p_player.transform.localScale = new Vector3(0.6f,0.6f,1);
        ChangeiOSConfirmButton(false);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // This gate comes before the base call, so the base class sees no events during the answer
        // animation.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);


        if (p_blocked)
        {
            return;
        }


        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }



        // Status bar children are handled by the base call only and never reach hook highlighting.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        //ios
        if (ResourceManager.Instance.isTablet)
        {
            // On tablets, a press arms and highlights an object, and sliding off that same object
            // disarms it. The answer is given only on release of the armed object.
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    //如果当前按下的按钮不是上一次按下的按钮，则让上一次按下的按钮隐藏
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }
                    m_iosClickObj = sender;
                    MouseEnter(sender);
                }
                if (eventString == "exit")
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
                if (eventString == "up")
                {
                    if (m_iosClickObj != null)
                    {
                        MouseEnter(m_iosClickObj);
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
        }
        else
        {
            // On desktop, hovering highlights a hook and a press answers at once.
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

    private void MouseDown(GameObject sender)
    {

        m_duringAnimation = true;
        // The check uses the sender's name against the parity in m_eAo, so only the "even" and
        // "odd" hooks can match.
        if (sender.name == "even" && m_eAo == evenAndOdd.Even || sender.name == "odd" && m_eAo == evenAndOdd.Odd)
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }
        if (sender.name == "even")
        {
            m_gouzi[1].transform.Find("1").gameObject.SetActive(false);
            m_gouzi[2].transform.Find("1").gameObject.SetActive(false);
        }
        else
        {
            m_gouzi[0].transform.Find("1").gameObject.SetActive(false);
        }

        // Levels 1 and 2 first swap the number bubble for the hidden blocks. Every level then
        // animates the blocks into the same two-column stack.
        if (m_currentLevel == 0 || m_currentLevel == 3)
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

    private void MouseEnter(GameObject sender)
    {
        // Any sender not named "even" highlights the odd hook.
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

    private void MouseExit(GameObject sender)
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

    protected override void NewTest()
    {
        Destroy(m_parent);
        // The list entries belong to the destroyed root, so the list is emptied before
        // BuildSectionUI adds the new blocks.
        m_rect.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        // Marking the round incorrect keeps the level 0 layout for the rebuilt round.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    private void Finish()
    {
        p_player.SetActive(true);
        // Only a correct answer advances the round. The float cast keeps the fraction from
        // truncating to zero; after the third correct round it is 3/7, about 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentComplete = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(percentComplete);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }
    #endregion

    void MoveRectMin()
    {
        for (int i = 0; i < m_rect.Count; i++)
        {
            Vector3 pos = Vector3.zero;
            if (i % 2 == 0)
            {
                // These are the same column positions used by levels 1 and 2, so every level ends
                // in one stack whose bottom row is at y -2.37.
                pos = new Vector3(m_downL.transform.position.x + m_rectSize / 2, -2.37f + i / 2 * m_rectSize);
            }
            else
            {
                pos = new Vector3(m_downL.transform.position.x + m_rectSize / 2 + m_rectSize, -2.37f + i / 2 * m_rectSize);
            }
            iTween.MoveTo(m_rect[i], iTween.Hash("x", pos.x, "y", pos.y, "easeType", "linear", "time", 1));
        }
        // A MoveTo on this object with only a time acts as a 1.1 s delay, slightly longer than the
        // 1 s block move, whose oncomplete calls MoveRectDown.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1.1, "oncomplete", "MoveRectDown", "onCompleteTarget", this.gameObject));
    }

    void MoveRectDown()
    {
        // Number of rows, rounding up, so an odd count gets a top row with a single block in the
        // left column.
        int downrectNum = m_rect.Count % 2 == 0 ? m_rect.Count / 2 : m_rect.Count / 2 + 1;
        for (int i = 0; i < m_rect.Count; i++)
        {
            Vector3 pos = Vector3.zero;
            if (i % 2 == 0)
            {
                // Shifts the stack down by its height minus one row, so the top row lands at
                // -2.37. With 5 blocks (3 rows), block 0 goes to -2.37 - 2 × width and block 4 to
                // -2.37.
                pos = new Vector3(m_downL.transform.position.x + m_rectSize / 2, -2.37f - downrectNum * m_rectSize + (i / 2 + 1) * m_rectSize);
            }
            else
            {
                pos = new Vector3(m_downL.transform.position.x + m_rectSize / 2 + m_rectSize, -2.37f - downrectNum * m_rectSize + (i / 2 + 1) * m_rectSize);
            }
            iTween.MoveTo(m_rect[i], iTween.Hash("x", pos.x, "y", pos.y, "easeType", "linear", "time", 1));
        }
        iTween.MoveTo(gameObject, iTween.Hash("time", 1.1, "oncomplete", "Judge", "onCompleteTarget", this.gameObject));

    }

    IEnumerator Judge()
    {
        m_MoveGouuZi = true;
        // This branch runs exactly when "even" was clicked: an even count answered correctly, or
        // an odd count answered wrongly. The else branch covers the "odd" click.
        if (m_eAo == evenAndOdd.Even && m_currentTestIsCorrect || m_eAo == evenAndOdd.Odd && !m_currentTestIsCorrect)
        {
            if (!m_currentTestIsCorrect)
            {
                // On a wrong answer the beacon is placed just right of the last block's right
                // edge.
                p_beaconMiddle.transform.position = new Vector3(m_rect[m_rect.Count - 1].transform.position.x + m_rectSize / 2 + 0.5f, 0, 0);
            }
            m_gouzi[1].transform.Find("enter").Find("enter").gameObject.SetActive(true);
            m_gouzi[1].transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false;
            m_gouzi[2].transform.Find("enter").Find("enter").gameObject.SetActive(true);
            m_gouzi[2].transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false; ;
            // When the count is even, hook 1 takes the second-to-last block and hook 2 the last,
            // which lifts the whole top pair. When the count is odd, the last block goes to hook
            // 1. Hook 2 moves only if there is a second block.
            iTween.MoveTo(m_gouzi[1].transform.Find("enter").gameObject, iTween.Hash("x", m_rect[m_rect.Count - (m_currentTestIsCorrect ? 2 : 1)].transform.position.x, "y", m_rect[m_rect.Count - (m_currentTestIsCorrect ? 2 : 1)].transform.position.y + 2.5f, "easeType", "linear", "time", 1));
            if (m_rect.Count > 1)
                iTween.MoveTo(m_gouzi[2].transform.Find("enter").gameObject, iTween.Hash("x", m_rect[m_rect.Count - (m_currentTestIsCorrect ? 1 : 2)].transform.position.x, "y", m_rect[m_rect.Count - (m_currentTestIsCorrect ? 1 : 2)].transform.position.y + 2.5f, "easeType", "linear", "time", 1));

            yield return new WaitForSeconds(1.1f);
            // Parenting the blocks to the "enter" children makes them rise when those children
            // return to their hooks.
            m_rect[m_rect.Count - (m_currentTestIsCorrect ? 2 : 1)].transform.SetParent(m_gouzi[1].transform.Find("enter"));
            if (m_rect.Count > 1)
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
            m_gouzi[0].transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false; ;
            // The odd hook lifts the last block when the count is odd, which is the lone
            // left-column block of the top row. When the count is even, it lifts the
            // second-to-last, the left block of the top pair.
            iTween.MoveTo(m_gouzi[0].transform.Find("enter").gameObject, iTween.Hash("x", m_rect[m_rect.Count - (m_Num[m_currentTest] % 2 == 0 ? 2 : 1)].transform.position.x, "y", m_rect[m_rect.Count - (m_Num[m_currentTest] % 2 == 0 ? 2 : 1)].transform.position.y + 2.5f, "easeType", "linear", "time", 1));
            yield return new WaitForSeconds(1.1f);
            m_rect[m_rect.Count - (m_Num[m_currentTest] % 2 == 0 ? 2 : 1)].transform.SetParent(m_gouzi[0].transform.Find("enter"));

            iTween.MoveTo(m_gouzi[0].transform.Find("enter").gameObject, iTween.Hash("x", m_gouzi[0].transform.position.x, "y", m_gouzi[0].transform.position.y, "easeType", "linear", "time", 1));

        }

        // Waits for the lift back up before line tracking stops and the result is reported.
        yield return new WaitForSeconds(1.1f);
        m_MoveGouuZi = false;
        Finish();
    }
    private void drawBundleLines(List<GameObject> t1, Vector3 t2)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = 0; i < t1.Count; i++)
        {
            linePoints[0] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y + 0.76f);
            if (t1.Count < 10)
            {
                linePoints[1] = new Vector2(t2.x - 0.65f, t2.y);
            }
            else
            {
                linePoints[1] = new Vector2(t2.x - 1.3f, t2.y);
            }

            line = new VectorLine("Line", linePoints, this.p_defaultMaterial, 0.025f);
            line.SetColor(Color.black);
            line.Draw();
            ListLines.Add(line);
        }
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder != 4)
        {
            GameObject guideline = GameObject.Find("VectorCanvas");
            guideline.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            guideline.GetComponent<Canvas>().sortingOrder = 4;
        }
    }
}
