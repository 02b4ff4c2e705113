/*
 * Runs a multiplication-table exercise in which the player builds each product of a random
 * multiplier as a sum of a tens battery and a ones battery. Start loads the prefabs, sets their
 * fonts, picks the multiplier from the level and builds ten expression rows and two rows of ten
 * batteries. MouseActions walks a two-click cycle: a top battery, then a bottom battery, with
 * Update redrawing a guide line between them in the meantime. MyAnimaion then merges the two
 * numbers and checks the sum against the current row's answer, either moving on to the next row or
 * ending the test. NewTest tears everything down and rebuilds it with the same multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Ipf multiplication pattern strings(幾何展開).
/// </summary>
public class IPFMultiplicationPatternStringsManager : SectionManager
{
    private GameObject m_expressionBg;
    private GameObject m_expression;
    private GameObject m_hollow;
    private GameObject m_ground;
    private GameObject m_menuBg;
    private GameObject m_battery;
    private GameObject m_parent;
    private GameObject m_num;
    private GameObject m_numBtm;
    private GameObject m_numParent;
    private Sprite m_BGPrefab;
    private GameObject m_expressionBgPrefab;
    private GameObject m_expressionPrefab;
    private GameObject m_hollowPrefab;
    private GameObject m_groundPrefab;
    private GameObject m_menuBgPrefab;
    private GameObject m_batteryPrefab;
    private GameObject m_numPrefab;

    /// <summary>
    /// Overwritten to 1 in InitGameVariables, so Finish reports a progress of 1/1 = 1.0 after a
    /// single success.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
    /// <summary>
    /// One expression row per multiplicand 0..9, in order, so m_expressionIndex indexes straight
    /// into it.
    /// </summary>
    private List<GameObject> m_expressionList = new List<GameObject>();
    /// <summary>
    /// Top batteries T0..T9 show the tens 00..90, and bottom batteries B0..B9 show the ones 0..9.
    /// The numeric suffix of each name is its list index and is parsed back from sender.name in
    /// MouseActions.
    /// </summary>
    private List<GameObject> m_topBatteryList = new List<GameObject>();
    private List<GameObject> m_bottomBatteryList = new List<GameObject>();
    /// <summary>
    /// Holds the chosen top battery at [0] and the chosen bottom battery at [1] for the current
    /// answer; MyAnimaion reads both slots.
    /// </summary>
    private List<GameObject> m_tempList = new List<GameObject>();
    /// <summary>
    /// Indexed by top battery number, so each slot keeps every finished line drawn from that
    /// battery across all rows of this test.
    /// </summary>
    private List<VectorLine>[] m_lineList = new List<VectorLine>[10];
    /// <summary>
    /// Parallel lists read by drawBundleLines, which draws one line from entry i of the start list
    /// to entry i of the end list.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();

    private int m_currentLevel; // current stage(幾何展開)
    /// <summary>
    /// Click stage inside one answer: 0 means nothing is chosen yet, 1 means a top battery is
    /// chosen, and 2 means the bottom battery is chosen and the animation is running.
    /// </summary>
    private int m_index;
    private int m_expressionIndex; // index of the current expression, eg.0(5*0), 1(5*1), 2(5*2) .  .  .
    /// <summary>
    /// While true and input is not blocked, Update redraws the guide line every frame.
    /// </summary>
    private bool m_isDrawLine;
    /// <summary>
    /// The multiplier shown on the left of every row; it stays 0 for a level outside 0..3.
    /// </summary>
    private int m_randomNum;
    /// <summary>
    /// On tablets, holds the battery pressed with "down". The "up" event only commits a choice
    /// while this is set, and "exit" clears it, so a finger sliding off the battery cancels the
    /// choice.
    /// </summary>
    private GameObject m_iosObj;

    void Start()
    {
        // The order matters: prefabs must be loaded before LoadFont edits them, and m_randomNum
        // must be picked before BuildSectionUI writes it into the rows.
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

	void Update()
    {
        // Redraws the line each frame so that its end follows whichever bottom battery is hovered
        // or pressed.
        if (m_isDrawLine == true && !p_blocked)
        {
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
    }

    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_3");
        m_expressionBgPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_3_Bg");
        m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_3_Expression");
        m_hollowPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_3_Hollow");
        m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_3_Ground");
        m_menuBgPrefab = p_assetBundle.LoadAsset<GameObject>("BG_section1_3_ForMenu");
        m_batteryPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_3_Battery");
        m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_3_Num");
    }

    protected void LoadFont()
    {
        var defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
        // Fonts are set on the prefabs rather than on instances, so every battery, expression and
        // number cloned later inherits them; this must run before BuildSectionUI.
        m_batteryPrefab.transform.Find("TopNum").GetComponent<TextMesh>().font = defaultChineseFont;
        m_batteryPrefab.transform.Find("TopNum").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_batteryPrefab.transform.Find("TopNum").Find("BlueNum").GetComponent<TextMesh>().font = defaultChineseFont;
        m_batteryPrefab.transform.Find("TopNum").Find("BlueNum").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_batteryPrefab.transform.Find("BottomNum").GetComponent<TextMesh>().font = defaultChineseFont;
        m_batteryPrefab.transform.Find("BottomNum").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_batteryPrefab.transform.Find("BottomNum").Find("BlueNum").GetComponent<TextMesh>().font = defaultChineseFont;
        m_batteryPrefab.transform.Find("BottomNum").Find("BlueNum").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
      
        m_expressionPrefab.transform.Find("Left").GetComponent<TextMesh>().font = defaultChineseFont;
        m_expressionPrefab.transform.Find("Left").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_expressionPrefab.transform.Find("Middle").GetComponent<TextMesh>().font = defaultChineseFont;
        m_expressionPrefab.transform.Find("Middle").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_expressionPrefab.transform.Find("Right").GetComponent<TextMesh>().font = defaultChineseFont;
        m_expressionPrefab.transform.Find("Right").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_expressionPrefab.transform.Find("Equal").GetComponent<TextMesh>().font = defaultChineseFont;
        m_expressionPrefab.transform.Find("Equal").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_expressionPrefab.transform.Find("Answer").GetComponent<TextMesh>().font = defaultChineseFont;
        m_expressionPrefab.transform.Find("Answer").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

        m_numPrefab.GetComponent<TextMesh>().font = defaultChineseFont;
        m_numPrefab.GetComponent<MeshRenderer>().material = defaultChineseFont.material;
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_menuBg = Instantiate(m_menuBgPrefab);

        // Every slot must exist before BuildSectionUI or NewTest runs, because both index
        // m_lineList[0..9] without null checks.
        for (int i = 0; i < 10; i++)
        {
            m_lineList[i] = new List<VectorLine>();
        }
        m_maxTest = 1;

        // Random.Range with int bounds excludes the upper bound. Level 0 gives 2..4, level 1 gives
        // 5..7, level 2 always gives 8 and level 3 gives 9.
        if (m_currentLevel == 0)
        {
            m_randomNum = UnityEngine.Random.Range(2, 5);
        }
        else if (m_currentLevel == 1)
        {
            m_randomNum = UnityEngine.Random.Range(5, 8);
        }
        else if (m_currentLevel == 2)
        {
            m_randomNum = UnityEngine.Random.Range(8, 9);
        }
        else if (m_currentLevel == 3)
        {
            m_randomNum = 9;
        }
    }

    protected override void BuildSectionUI()
    {
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        // Places the player on the ground line at y = -3.55 and keeps its x.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.55f, 0);


        m_expressionBg = Instantiate(m_expressionBgPrefab);
        m_expressionBg.name = "ExpressionBg";
        m_expressionBg.transform.position = new Vector3(-6.5f, 1f, 0);

        int left = 0;
        int right = 0;
        for (int i = 0; i < 10; i++)
        {
            m_expression = Instantiate(m_expressionPrefab);
            m_expression.name = "Expression";

            m_expression.transform.Find("Left").GetComponent<TextMesh>().text = m_randomNum.ToString();
            m_expression.transform.Find("Right").GetComponent<TextMesh>().text = i.ToString();
            // Rows stack downward one unit apart: i = 0 sits at y 4.5 and i = 9 at y -4.5. The
            // position is set before parenting, so each row keeps that world position under
            // ExpressionBg.
            m_expression.transform.position = new Vector3(m_expression.transform.position.x, 4.5f - i, 0);
            m_expression.transform.SetParent(m_expressionBg.transform);
            m_expressionList.Add(m_expression);

            // The operands are read back from the text just written, so the product always matches
            // what the row displays.
            left = int.Parse(m_expression.transform.Find("Left").GetComponent<TextMesh>().text);
            right = int.Parse(m_expression.transform.Find("Right").GetComponent<TextMesh>().text);
            m_hollow = Instantiate(m_hollowPrefab);
            m_hollow.name = "HollowNum";
            m_hollow.transform.position = m_expression.transform.Find("Answer").position;
            // Turns on the digit children named after the tens and ones of the product. For
            // example, 7 × 6 = 42 activates Ten/"4" and One/"2", while 3 × 2 = 6 activates Ten/"0"
            // and One/"6". The largest product, 9 × 9 = 81, keeps both digits in 0..9.
            m_hollow.transform.Find("Ten").Find((left * right / 10).ToString()).gameObject.SetActive(true);
            m_hollow.transform.Find("One").Find((left * right % 10).ToString()).gameObject.SetActive(true);
            m_hollow.transform.SetParent(m_expression.transform);
            m_expression.transform.Find("Answer").GetComponent<TextMesh>().text = (left * right).ToString();

            // Only the ×0 row starts visible; MyAnimaion shows each following row after the
            // previous one is answered.
            if (i != 0)
            {
                m_expression.SetActive(false);
            }
        }

        m_ground = Instantiate(m_groundPrefab);
        m_ground.name = "Ground";

        // Common root for all twenty batteries. MouseActions uses it to tell battery events from
        // other senders, and drawBundleLines parents the line canvas under it so that
        // Destroy(m_parent) in NewTest removes the canvas too.
        m_parent = new GameObject("Parent");

        for (int i = 0; i < 10; i++)
        {
            m_battery = Instantiate(m_batteryPrefab);
            m_battery.name = "T" + i.ToString();
            // Columns are spaced by the battery width plus 0.2, starting at x -3.5. The tens row
            // sits at y 4 and the ones row at y 0.
            m_battery.transform.position = new Vector3(-3.5f + i * (m_battery.GetComponent<Renderer>().bounds.size.x + 0.2f), 4, 0);
            m_battery.transform.Find("TopNum").gameObject.SetActive(true);
            m_battery.transform.Find("TopNum").GetComponent<TextMesh>().color = Color.grey;
            // Builds the tens label by appending "0" to the index, for example "30" for i = 3 and
            // "00" for i = 0.
            m_battery.transform.Find("TopNum").GetComponent<TextMesh>().text = i.ToString() + 0.ToString();
            m_battery.transform.SetParent(m_parent.transform);
            m_topBatteryList.Add(m_battery);

            m_battery = Instantiate(m_batteryPrefab);
            m_battery.name = "B" + i.ToString();
            m_battery.transform.position = new Vector3(-3.5f + i * (m_battery.GetComponent<Renderer>().bounds.size.x + 0.2f), 0, 0);
            m_battery.transform.Find("BottomNum").gameObject.SetActive(true);
            m_battery.transform.Find("BottomNum").GetComponent<TextMesh>().color = Color.grey;
            m_battery.transform.Find("BottomNum").GetComponent<TextMesh>().text = i.ToString();
            // The ones row starts half transparent with its collider and OnMouseAction disabled,
            // so only the tens row can be clicked until a top battery is chosen.
            m_battery.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            m_battery.GetComponent<BoxCollider2D>().enabled = false;
            m_battery.GetComponent<OnMouseAction>().enabled = false;
            m_battery.transform.SetParent(m_parent.transform);
            m_bottomBatteryList.Add(m_battery);
        }

        // Starts empty; MyAnimaion reparents a wrong answer here so that it can fall while
        // ExpressionBg rises.
        m_numParent = new GameObject("NumParent");
    }

    /// <summary>
    /// Set once the bottom battery is chosen. While set, return, info, gold and redo are ignored
    /// until the answer animation resets it or NewTest rebuilds the test.
    /// </summary>
    private bool m_controlRodo = false;
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;

        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
                return;
        }

        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;

        // Redo only runs outside an answer animation, because m_controlRodo is true from the
        // second click until the row is resolved.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == m_parent.transform)
        {
            // On desktop, hovering highlights a battery. While a top battery is held (m_index ==
            // 1), hovering also retargets the guide line to the bottom battery with the same
            // number.
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                if (m_index == 1)
                {
                    m_lineEndPos.Clear();
                    // Only ones-row batteries can send events at this stage, since the tens row
                    // was disabled on the first click, so the suffix here is a bottom index.
                    m_lineEndPos.Add(m_bottomBatteryList[int.Parse(sender.name.Substring(1))]);
                }
            }

            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet)
                    m_iosObj = null;
            }

            if (eventString == "down" && ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                if (m_index == 1)
                {
                    m_lineEndPos.Clear();
                    m_lineEndPos.Add(m_bottomBatteryList[int.Parse(sender.name.Substring(1))]);
                }
                m_iosObj = sender;
            }
            // && binds tighter than ||, so a choice commits on "down" on desktop, or on "up" on a
            // tablet while m_iosObj is still set.
            if (eventString == "down" && !ResourceManager.Instance.isTablet ||
                (eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null))
            {

                m_index++;
                int index = 0;
                if (m_index == 1)
                {
                    // First click: keep the chosen tens battery opaque with black text, dim the
                    // other nine, disable the whole tens row and enable the ones row.
                    index = int.Parse(sender.name.Substring(1));
                    sender.transform.Find("Top").gameObject.SetActive(true);
                    for (int i = 0; i < m_topBatteryList.Count; i++)
                    {
                        if (i != index)
                            m_topBatteryList[i].GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                        else
                            m_topBatteryList[i].transform.Find("TopNum").GetComponent<TextMesh>().color = Color.black;

                        m_topBatteryList[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_topBatteryList[i].GetComponent<OnMouseAction>().enabled = false;
                    }
                    for (int i = 0; i < m_bottomBatteryList.Count; i++)
                    {
                        m_bottomBatteryList[i].GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                        m_bottomBatteryList[i].GetComponent<BoxCollider2D>().enabled = true;
                        m_bottomBatteryList[i].GetComponent<OnMouseAction>().enabled = true;
                    }

                    m_tempList.Add(m_topBatteryList[index]);
                    m_lineStartPos.Add(m_topBatteryList[index]);
                    // The guide line starts aimed at the bottom battery with the same index and is
                    // retargeted by hover or press.
                    m_lineEndPos.Add(m_bottomBatteryList[index]);
                    m_isDrawLine = true;
                    // From the second row on, the lines already drawn from this tens battery are
                    // turned light blue so that earlier uses of it stand out.
                    if (m_expressionIndex != 0)
                    {
                        for (int i = 0; i < m_lineList[index].Count; i++)
                        {
                            m_lineList[index][i].SetColor(new Vector4(0f, 0.8f, 1f, 1f));
                        }
                    }
                }
                else if (m_index == 2)
                {
                    // Second click: stop redrawing, then keep the one line drawn last as the
                    // finished line for this tens battery.
                    m_controlRodo = true;
                    index = int.Parse(sender.name.Substring(1));
                    sender.transform.Find("Bottom").gameObject.SetActive(true);
                    m_isDrawLine = false;
                    for (int i = 0; i < 10; i++)
                    {
                        // The loop stores the line only in the slot whose index equals the chosen
                        // top battery's number.
                        if (i == int.Parse(m_tempList[0].name.Substring(1)))//把畫的線放在正確的位置
                        {
                            m_lineList[i].Add(ListLines[0]);
                        }
                    }
                    // Clearing without destroying hands ownership of the line to m_lineList.
                    // Without this, the next drawBundleLines call would destroy the kept line.
                    ListLines.Clear();

                    // Only the chosen ones battery keeps black text, and the whole ones row is
                    // disabled until MyAnimaion resets the board.
                    for (int i = 0; i < m_bottomBatteryList.Count; i++)
                    {
                        if (i != index)
                            m_bottomBatteryList[i].GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                        else
                            m_bottomBatteryList[i].transform.Find("BottomNum").GetComponent<TextMesh>().color = Color.black;

                        m_bottomBatteryList[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_bottomBatteryList[i].GetComponent<OnMouseAction>().enabled = false;
                    }

                    m_tempList.Add(m_bottomBatteryList[index]);
                    StartCoroutine(MyAnimaion());
                }
            }
        }
    }

    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    protected override void NewTest()
    {
        // Destroying the four roots also destroys their children: rows, hollow digits, the moving
        // numbers, the batteries and the line canvas parented under m_parent.
        Destroy(m_parent);
        Destroy(m_ground);
        Destroy(m_expressionBg);
        Destroy(m_numParent);

        // Saved lines are not under any of those roots, so they are destroyed here slot by slot
        // and their lists are emptied.
        for (int i = 0; i < 10; i++)
        {
            VectorLine.Destroy(m_lineList[i]);
            m_lineList[i].Clear();
        }

        m_tempList.Clear();
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        m_isDrawLine = false;
        m_bottomBatteryList.Clear();
        m_expressionList.Clear();
        m_topBatteryList.Clear();

        // InitGameVariables is not called here, so the rebuilt table keeps the same m_randomNum.
        BuildSectionUI();

        m_duringAnimation = false;
        m_controlRodo = false;
        m_index = 0;
        m_expressionIndex = 0;
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // With m_maxTest at 1, the first success gives 1/1 = 1.0.
            float progressPercent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progressPercent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second before handing control to OnTestFinished.
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    /// <summary>
    /// Plays one answer: it merges the two chosen numbers, checks the sum against the current row
    /// and then advances, finishes or fails. It runs across several frames, so m_controlRodo keeps
    /// redo and navigation out while it runs.
    /// </summary>
    IEnumerator MyAnimaion()
    {
        m_num = Instantiate(m_numPrefab);
        m_num.name = "TB";
        m_num.GetComponent<TextMesh>().text = m_tempList[0].transform.Find("TopNum").GetComponent<TextMesh>().text;
        m_num.GetComponent<TextMesh>().color = Color.blue;
        m_num.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        m_num.transform.position = m_tempList[0].transform.Find("TopNum").Find("BlueNum").position;
        // Parented to ExpressionBg, so a correct answer stays with its row when the panel later
        // slides up.
        m_num.transform.SetParent(m_expressionBg.transform);

        m_numBtm = Instantiate(m_numPrefab);
        m_numBtm.name = "BB";
        m_numBtm.GetComponent<TextMesh>().text = m_tempList[1].transform.Find("BottomNum").GetComponent<TextMesh>().text;
        m_numBtm.GetComponent<TextMesh>().color = Color.blue;
        m_numBtm.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        m_numBtm.transform.position = m_tempList[1].transform.Find("BottomNum").Find("BlueNum").position;

        // Both branches give the same x, the midpoint between the two batteries. For y, (4 - 0) ×
        // 0.5 = 2 is the midpoint because the ones row sits at y 0. Both numbers meet there while
        // growing from 0.8 to 1 over 0.8 s.
        if (m_tempList[0].transform.position.x < m_tempList[1].transform.position.x)
        {
            iTween.MoveTo(m_num, iTween.Hash("x", m_tempList[0].transform.position.x + Mathf.Abs(m_tempList[0].transform.position.x - m_tempList[1].transform.position.x) * 0.5f,
                                                     "y", (m_tempList[0].transform.position.y - m_tempList[1].transform.position.y) * 0.5f,
                                                     "time", 0.8f, "EaseType", iTween.EaseType.linear));
            iTween.MoveTo(m_numBtm, iTween.Hash("x", m_tempList[0].transform.position.x + Mathf.Abs(m_tempList[0].transform.position.x - m_tempList[1].transform.position.x) * 0.5f,
                                                       "y", (m_tempList[0].transform.position.y - m_tempList[1].transform.position.y) * 0.5f,
                                                       "time", 0.8f, "EaseType", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveTo(m_num, iTween.Hash("x", m_tempList[0].transform.position.x - Mathf.Abs(m_tempList[0].transform.position.x - m_tempList[1].transform.position.x) * 0.5f,
                                                     "y", (m_tempList[0].transform.position.y - m_tempList[1].transform.position.y) * 0.5f,
                                                     "time", 0.8f, "EaseType", iTween.EaseType.linear));
            iTween.MoveTo(m_numBtm, iTween.Hash("x", m_tempList[0].transform.position.x - Mathf.Abs(m_tempList[0].transform.position.x - m_tempList[1].transform.position.x) * 0.5f,
                                                       "y", (m_tempList[0].transform.position.y - m_tempList[1].transform.position.y) * 0.5f,
                                                       "time", 0.8f, "EaseType", iTween.EaseType.linear));
        }

        iTween.ScaleTo(m_num, iTween.Hash("x", 1,
                                          "y", 1,
                                          "time", 0.8f, "EaseType", iTween.EaseType.linear));

        iTween.ScaleTo(m_numBtm, iTween.Hash("x", 1,
                                          "y", 1,
                                          "time", 0.8f, "EaseType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.8f);
        // A tens value of "00" parses to 0, so the ones text is taken as it is. For example, "30"
        // and "5" give 35, and "00" and "0" give "0".
        if (int.Parse(m_num.GetComponent<TextMesh>().text) == 0)
        {
            m_num.GetComponent<TextMesh>().text = m_numBtm.GetComponent<TextMesh>().text;
        }
        else
        {
            m_num.GetComponent<TextMesh>().text = (int.Parse(m_num.GetComponent<TextMesh>().text) + int.Parse(m_numBtm.GetComponent<TextMesh>().text)).ToString();
        }
        Destroy(m_numBtm);
        yield return new WaitForSeconds(0.1f);

        // Replaces the sorting component with order 10 so the sum draws above the rows while it
        // moves.
        Destroy(m_num.GetComponent<SetSortingOrder>());
        m_num.AddComponent<SetSortingOrder>().sortingOrder = 10;
        // Parks the sum 0.6 right of the row's Answer slot before checking it.
        iTween.MoveTo(m_num, iTween.Hash("x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.6f,
                                                 "y", m_expressionList[m_expressionIndex].transform.Find("Answer").position.y,
                                                 "time", 0.8f, "EaseType", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.85f);
        // Correct path: the number is compared as an integer with the row's stored product, for
        // example 35 against 7 × 5.
        if (int.Parse(m_num.GetComponent<TextMesh>().text) == int.Parse(m_expressionList[m_expressionIndex].transform.Find("Answer").GetComponent<TextMesh>().text))
        {
            // A single digit slides to Answer.x + 0.15 and a two-digit value to Answer.x, so that
            // either one sits over the hollow digits it replaces.
            if (int.Parse(m_num.GetComponent<TextMesh>().text) < 10)
            {
                iTween.MoveTo(m_num, iTween.Hash("x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.15f,
                                                         "time", 0.5f, "EaseType", iTween.EaseType.linear));
            }
            else
            {
                iTween.MoveTo(m_num, iTween.Hash("x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x,
                                                         "time", 0.5f, "EaseType", iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(0.55f);
            m_expressionList[m_expressionIndex].transform.Find("HollowNum").gameObject.SetActive(false);
            m_num.GetComponent<TextMesh>().color = Color.green;
            // Rows left: unlock redo, show the next row, clear the selection and restore the tens
            // row as clickable. All saved lines are greyed until the next top choice lights up its
            // own lines.
            if (m_expressionIndex < m_expressionList.Count - 1)
            {
                m_controlRodo = false;
                m_expressionIndex++;
                m_index = 0;
                m_expressionList[m_expressionIndex].SetActive(true);
                m_lineStartPos.Clear();
                m_lineEndPos.Clear();
                m_tempList.Clear();
                for (int i = 0; i < m_bottomBatteryList.Count; i++)
                {
                    m_bottomBatteryList[i].GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                    m_bottomBatteryList[i].transform.Find("BottomNum").GetComponent<TextMesh>().color = Color.grey;
                    m_bottomBatteryList[i].transform.Find("Bottom").gameObject.SetActive(false);
                }
                for (int i = 0; i < m_topBatteryList.Count; i++)
                {
                    m_topBatteryList[i].GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    m_topBatteryList[i].transform.Find("TopNum").GetComponent<TextMesh>().color = Color.grey;
                    m_topBatteryList[i].transform.Find("Top").gameObject.SetActive(false);
                    m_topBatteryList[i].GetComponent<BoxCollider2D>().enabled = true;
                    m_topBatteryList[i].GetComponent<OnMouseAction>().enabled = true;
                }
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < m_lineList[i].Count; j++)
                    {
                        m_lineList[i][j].SetColor(Color.grey);
                    }
                }
            }
            else
            {
                // Last row answered: the board is reset the same way, the panel and the number
                // root slide up by 4, and the test is reported as correct.
                m_expressionList[m_expressionIndex].SetActive(true);
                m_lineStartPos.Clear();
                m_lineEndPos.Clear();
                m_tempList.Clear();
                for (int i = 0; i < m_bottomBatteryList.Count; i++)
                {
                    m_bottomBatteryList[i].GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
                    m_bottomBatteryList[i].transform.Find("BottomNum").GetComponent<TextMesh>().color = Color.grey;
                    m_bottomBatteryList[i].transform.Find("Bottom").gameObject.SetActive(false);
                }
                for (int i = 0; i < m_topBatteryList.Count; i++)
                {
                    m_topBatteryList[i].GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    m_topBatteryList[i].transform.Find("TopNum").GetComponent<TextMesh>().color = Color.grey;
                    m_topBatteryList[i].transform.Find("Top").gameObject.SetActive(false);
                    m_topBatteryList[i].GetComponent<BoxCollider2D>().enabled = true;
                    m_topBatteryList[i].GetComponent<OnMouseAction>().enabled = true;
                }
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < m_lineList[i].Count; j++)
                    {
                        m_lineList[i][j].SetColor(Color.grey);
                    }
                }
                iTween.MoveTo(m_expressionBg, iTween.Hash("y", m_expressionBg.transform.position.y + 4,
                                                          "time", 0.8f, "EaseType", iTween.EaseType.linear));
                // The y is read in the same call that starts the ExpressionBg tween, so it is
                // taken from the panel's current height.
                iTween.MoveTo(m_numParent, iTween.Hash("y", m_expressionBg.transform.position.y + 4,
                                                           "time", 0.8f, "EaseType", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.8f);

                m_currentTestIsCorrect = true;
                Finish();
            }
        }
        else
        {
            // Wrong path: the sum is moved to NumParent so that it no longer follows ExpressionBg,
            // then it shakes between +0.3 and +0.6.
            m_lineStartPos.Clear();
            m_lineEndPos.Clear();


            m_num.transform.SetParent(m_numParent.transform);
            iTween.MoveTo(m_num, iTween.Hash("x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.3f,
                                                     "time", 0.3f, "EaseType", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(m_num, iTween.Hash("x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.6f,
                                                     "time", 0.3f, "EaseType", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(m_num, iTween.Hash("x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.3f,
                                                     "time", 0.3f, "EaseType", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(m_num, iTween.Hash("x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.6f,
                                                     "time", 0.3f, "EaseType", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.35f);


            // The wait matches the fall at speed 8 down to y -4.76. For example, a start at y 2.5
            // waits (2.5 + 4.76) / 8 ≈ 0.91 s.
            float m_tempPos = m_num.transform.position.y;
            m_num.GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo(m_num, iTween.Hash("y", -4.76f,
                                                     "speed", 8f, "EaseType", iTween.EaseType.linear));
            iTween.MoveTo(m_expressionBg, iTween.Hash("y", m_expressionBg.transform.position.y + 4,
                                                     "speed", 8f, "EaseType", iTween.EaseType.linear));
            yield return new WaitForSeconds((m_tempPos + 4.76f) / 8);

            m_currentTestIsCorrect = false;
            // The middle beacon is placed 0.5 right of where the wrong number ended up.
            p_beaconMiddle.transform.position = new Vector3(m_num.transform.position.x + 0.5f, 0, 0);
            Finish();
        }
    }

    /// <summary>
    /// ListLines holds only the lines drawn in the current frame, and drawBundleLines destroys and
    /// rebuilds them on each call.
    /// </summary>
    private VectorLine line;
    private List<VectorLine> ListLines = new List<VectorLine>();
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // Destroying the previous frame's lines first leaves one visible line per start/end pair,
        // however many frames pass.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < tempStart.Count; i++)
        {
            //set point of line
            linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y - m_battery.GetComponent<Renderer>().bounds.size.y * 0.5f);
            // The line runs from the bottom edge of the start battery to the top edge of the end
            // battery, each offset by half the height of m_battery, the last battery
            // BuildSectionUI created.
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + m_battery.GetComponent<Renderer>().bounds.size.y * 0.5f);

            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        //修改Vector line的 sorting layer
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 1;
            vectorCanvas.transform.SetParent(m_parent.transform);
        }
    }
}
