/*
 * Runs a six-question exercise on rounding a three-place decimal to the nearest whole, tenth or
 * hundredth by picking a mark on an eleven-mark number line. Start loads and restyles the prefabs,
 * draws two numbers (questions 0–2 use the first, 3–5 the second) and builds the scene;
 * m_currentTest % 3 then picks the scale for the labels, the positions and the grading. A pick
 * goes through MouseActions into MouseDown, either directly on desktop or by select-then-confirm
 * on tablets. MouseDown grades it and starts a chain of iTween callbacks: ShowIndex, then MoveCar
 * or MoveErrorIndex, ToFinish and MoveCar, ending in Finish. m_duringAnimation blocks input from
 * the pick until NewTest rebuilds the scene.
 */
using UnityEngine;

using System;

/// <summary>小数近似数</summary>
public class DecimalNumberRoundManager : SectionManager
{
    /// <summary>The maximum test.</summary>
    int m_maxTest = 6;

    /// <summary>The m_walking path.</summary>
    GameObject m_walkingPath;

    /// <summary>数轴</summary>
    GameObject m_roundOffLine;

    /// <summary>框框</summary>
    GameObject m_roundOffRect;

    /// <summary>指示器</summary>
    GameObject m_roundOffIndex;

    /// <summary>数字标签</summary>
    GameObject m_labelNum;

    /// <summary>The m_current test.</summary>
    int m_currentTest;

    /// <summary>The m_current test is correct.</summary>
    bool m_currentTestIsCorrect = false;

    /// <summary>The m_during animation.</summary>
    bool m_duringAnimation = false;

    /// <summary>The m_current level.</summary>
    int m_currentLevel;

    /// <summary>数字</summary>
    float[] m_Num;

    /// <summary>数字组</summary>
    int[] m_Nums;

    /// <summary>状态组</summary>
    string m_state;

    /// <summary>The m_walking path prefab.</summary>
    GameObject m_walkingPathPrefab;

    /// <summary>The m_round off line prefab.</summary>
    GameObject m_roundOffLinePrefab;

    /// <summary>The m_round off rect prefab.</summary>
    GameObject m_roundOffRectPrefab;

    /// <summary>The m_round off index prefab.</summary>
    GameObject m_roundOffIndexPrefab;

    /// <summary>The label prefab.</summary>
    GameObject m_labelPrefab;

    /// <summary>The i o s confirm button.</summary>
    GameObject m_iOSConfirmButton;

    /// <summary>The confirmed result.</summary>
    GameObject m_confirmedResult;

    /// <summary>Start this instance.</summary>
    void Start()
    {
        // The order matters: LoadAssetBundle fills the prefab fields and InitGameVariables fills
        // m_Num, and BuildSectionUI reads both as well as m_currentTest.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>Update this instance.</summary>
    void Update()
    {
    }

    /// <summary>Loads the asset bundle.</summary>
    protected override void LoadAssetBundle()
    {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("section2_WalkingPath");
        m_roundOffIndexPrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffIndex");
        m_roundOffLinePrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffLine");

        // Restyles the eleven marks named "0" to "10" on the loaded prefab itself, so every number
        // line instantiated later already has the font and the collider offset of (0, -1.3).
        for (int i = 0; i <= 10; i++)
        {
            m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = chineseFont;
            m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
            m_roundOffLinePrefab.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().offset = new Vector2(0f, -1.3f); 
        }

        m_roundOffRectPrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffRect");

        m_labelPrefab = p_assetBundle.LoadAsset<GameObject>("section2_label");
        m_labelPrefab.GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.GetComponent<MeshRenderer>().material = chineseFont.material;

        // Each digit-place child of the label prefab, nested ones included, gets the same font,
        // with its material taken from that font so the glyphs draw from the font's own texture.
        m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = chineseFont.material;

        m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = chineseFont;
        m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = chineseFont.material;

    }

    /// <summary>Inits the game variables.</summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new float[m_maxTest];

        // Each number is a whole part 0–9 plus hundredths 0–99 plus a thousandths digit 1–9
        // (integer Random.Range excludes its upper bound), so the third decimal is never zero;
        // e.g. 3 + 47/100 + 8/1000 = 3.478.
        float num1 = UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 100) / 100f + UnityEngine.Random.Range(1, 10) / 1000f;
        float num2 = UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 100) / 100f + UnityEngine.Random.Range(1, 10) / 1000f;

        // A duplicate is redrawn once; the new draw is not compared again.
        if (num1 == num2)
        {
            num2 = UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 100) / 100f + UnityEngine.Random.Range(1, 10) / 1000f;

        }

        // Questions 0–2 round num1 and 3–5 round num2, so each number is rounded to a whole, a
        // tenth and a hundredth in turn as m_currentTest % 3 goes 0, 1, 2.
        for (int i = 0; i < m_maxTest; i++)
        {

            if (i < 3)
            {
                m_Num[i] = num1;
            }
            else
            {
                m_Num[i] = num2;
            }
        }

        // Starts true; MouseDown sets it again for each pick and RedoCurrentTest clears it.
        m_currentTestIsCorrect = true;

    }

    /// <summary>Builds the section UI.</summary>
    protected override void BuildSectionUI()
    {
        GameObject background = GameObject.Find("Background");
        background.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section2");
        // The confirm button stays hidden until a mark is selected on a tablet.
        ChangeiOSConfirmButton(false);

        // init walking path
        if (!m_walkingPath)
        {
            // The walking path is created only once and survives NewTest, which destroys and
            // rebuilds only the line, rect, index and label.
            m_walkingPath = Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.Find("walking").gameObject.SetActive(false); // 步道中间的步道，暂时隐藏
            m_walkingPath.transform.localScale = new Vector3(1f, 1f, 1f);
            m_walkingPath.transform.position = new Vector3(0, -5.4f, 0f);
        }

        // Puts the player at x = -9 with its base on the path, hidden until Finish shows it.
        p_player.transform.position = new Vector3(-9, m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0);
        p_player.SetActive(false);
        m_labelNum = Instantiate(m_labelPrefab);
        m_labelNum.transform.localPosition = new Vector3(0, 4, 0);
        m_labelNum.transform.GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
        m_labelNum.GetComponent<TextMesh>().color = Color.black;
        m_roundOffLine = Instantiate(m_roundOffLinePrefab);
        m_roundOffLine.transform.position = new Vector3(0, -1f, 0);

        for (int i = 0; i < 11; i++)
        {

            if (m_currentTest % 3 == 0)
            {
                // Whole-number scale: marks read 0 to 10, and a number like 3.478 sits between
                // marks 3 and 4.
                m_roundOffLine.transform.Find(i.ToString() + "/text").GetComponent<TextMesh>().text = i.ToString();
            }
            else if (m_currentTest % 3 == 1)
            {
                
                // Tenths scale from the whole part: for 3.478 the marks read 3, 3.1, 3.2 and so
                // on, one tenth per mark.
                m_roundOffLine.transform.Find(i.ToString() + "/text").GetComponent<TextMesh>().text = ((Decimal)(int)m_Num[m_currentTest] + (Decimal)(0.1f * i)).ToString();
            }
            else
            {
                // Hundredths scale from the first tenth: (int)(3.478 × 10) = 34, so mark i reads
                // (34 + 0.1·i) × 0.1, giving 3.4, 3.41, 3.42 and so on; the decimal built from (1,
                // 0, 0, false, 1) is 0.1.
                m_roundOffLine.transform.Find(i.ToString() + "/text").GetComponent<TextMesh>().text = (((Decimal)(int)(m_Num[m_currentTest] * 10) + (Decimal)(0.1f * i)) * (new decimal(1, 0, 0, false, 1))).ToString();
            }
            string str = m_roundOffLine.transform.Find(i.ToString() + "/text").GetComponent<TextMesh>().text;
            // Label text longer than four characters is cut to four, which fits the one-digit
            // whole part the generator gives, and rounds up by 0.01 when the final character is 5
            // or more. MouseDown parses these texts, so this is the value a pick is graded
            // against.
            if (str.Length > 4)
            {
                if (int.Parse(str.Substring(str.Length - 1, 1)) < 5)
                {
                    str = str.Substring(0, 4);
                }
                else
                {
                    str = (decimal.Parse(str.Substring(0, 4)) + (Decimal)0.01).ToString();
                }
                Debug.Log("强制修改");
            }

            m_roundOffLine.transform.Find(i.ToString() + "/text").GetComponent<TextMesh>().text = str;
        }
        // m_state holds the number of steps between marks "0" and "10" and is parsed as the
        // divisor in every position formula.
        m_state = "10";
        // init rect
        m_roundOffRect = Instantiate(m_roundOffRectPrefab);
        m_roundOffRect.transform.position = new Vector3(0, -5.07f, 0);
        float posX = 0;

        // The true position is x0 + (x10 - x0) / 10 × steps, where steps for 3.478 is 3.478 in
        // mode 0, 34.78 - 30 = 4.78 in mode 1 and 347.8 - 340 = 7.8 in mode 2.
        if (m_currentTest % 3 == 0)
        {
            posX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / (float.Parse(m_state)) * (m_Num[m_currentTest]);
        }
        else if (m_currentTest % 3 == 1)
        {
            posX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / (float.Parse(m_state)) * (m_Num[m_currentTest] * 10f - (int)m_Num[m_currentTest] * 10);
        }
        else
        {
            posX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / (float.Parse(m_state)) * (m_Num[m_currentTest] * 100f - (int)(m_Num[m_currentTest] * 10f) * 10);
        }

        // init index
        m_roundOffIndex = Instantiate(m_roundOffIndexPrefab);
        // The index is shifted right by half its width less 0.045 and sits on top of the line; it
        // stays hidden until ShowIndex.
        m_roundOffIndex.transform.position = new Vector3(posX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffLine.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, 0);
        m_roundOffIndex.SetActive(false);
 
    }

    // Actions when pointing the mouse over a game object or touch begin
    /// <summary>IOSs the mouse actions.</summary>
    /// <param name="sender">Sender.</param>
    /// <param name="eventString">Event string.</param>
    void iOSMouseActions(GameObject sender, string eventString)
    {
            // On tablets a mark is selected first and confirmed later: enter highlights it, moves
            // the rect under it and shows the confirm button, while down only records it as the
            // pending choice; either way the previous choice is un-bolded first.
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    if (m_confirmedResult)
                    {
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;

                    ChangeiOSConfirmButton(true);
                }

                if (eventString == "down")
                {
                    if (m_confirmedResult)
                    {
                        MouseExit(m_confirmedResult);
                    }
                    m_confirmedResult = sender;
                }
            }

            // Confirming grades whichever mark was last recorded and locks input right away.
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                m_duringAnimation = true;
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
    }

    /// <summary>Mouses the actions.</summary>
    /// <param name="sender">Sender.</param>
    /// <param name="eventString">Event string.</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input, redo included, is ignored while a pick is animating; NewTest clears the flag.
        if (m_duringAnimation)
        {
            return;
        }

        // The base class runs first and may set p_blocked, which stops everything below.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Clicks on status bar children stop here, so they are not handled as number line marks.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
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
                MouseDown(sender);
            }
        }
    }

    /// <summary>Mouses the down.</summary>
    /// <param name="sender">Sender.</param>
    void MouseDown(GameObject sender)
    {
        // The rect jumps under the chosen mark, as on hover.
        m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0);
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;

        m_duringAnimation = true;

        // Disables every mark's collider so no second pick can be made; they return only because
        // NewTest instantiates a fresh line.
        foreach (Transform item in m_roundOffLine.transform)
        {
            item.GetComponent<BoxCollider2D>().enabled = false;
        }
        float toX = 0;
        // curNum is the digit being rounded at this scale: for 3.478 it is 3 in mode 0, (int)34.78
        // % 10 = 4 in mode 1 and (int)347.8 % 10 = 7 in mode 2. Mark names match digits, so mark
        // curNum is the round-down choice and curNum + 1 the round-up one.
        int curNum = (int)(m_Num[m_currentTest] * (int)Mathf.Pow(10, m_currentTest % 3)) % 10;
        // The mark one step right of the digit counts as correct when the number lies within about
        // half a step below it, so for 3.478 in test 1 the mark 3.5 (name "5") is accepted. The
        // 0.5005 and 0.4995 give a little slack against float error.
        if (curNum == int.Parse(sender.name) - 1 && (float.Parse(sender.transform.Find("text").GetComponent<TextMesh>().text) - m_Num[m_currentTest]) <= 0.5005f * Mathf.Pow(10, (0 - (m_currentTest % 3))))
        {
            // Round-up case in mode 2 with 3.478: mark "8" reads 3.48, and 3.48 - 3.478 = 0.002 ≤
            // 0.005005, so it is accepted.
            m_currentTestIsCorrect = true;
        }
        else if (curNum == int.Parse(sender.name) && (m_Num[m_currentTest] - float.Parse(sender.transform.Find("text").GetComponent<TextMesh>().text)) < 0.4995f * Mathf.Pow(10, (0 - (m_currentTest % 3))))
        {
            // Round-down case in mode 0 with 3.478: mark "3" reads 3, and 3.478 - 3 = 0.478 <
            // 0.4995, so it is accepted; mark "4" fails the round-up test since 4 - 3.478 = 0.522.
            m_currentTestIsCorrect = true;
        }
        else
        {
            // Any other mark, including a neighbour on the wrong side of the half step, is wrong.
            m_currentTestIsCorrect = false;
        }
        // Recomputes the number's true position with the same formula as BuildSectionUI, so the
        // label lands where the hidden index waits.
        if (m_currentTest % 3 == 0)
        {
            toX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / (float.Parse(m_state)) * (m_Num[m_currentTest]);
        }
        else if (m_currentTest % 3 == 1)
        {
            toX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / (float.Parse(m_state)) * (m_Num[m_currentTest] * 10f - (int)m_Num[m_currentTest] * 10);
        }
        else
        {
            toX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / (float.Parse(m_state)) * (m_Num[m_currentTest] * 100f - (int)(m_Num[m_currentTest] * 10f) * 10);
        }
        // Over 0.5 s the label shrinks and moves to sit just above the index; ShowIndex runs when
        // the move completes.
        iTween.ScaleTo(m_labelNum, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5));
        iTween.MoveTo(m_labelNum, iTween.Hash("x", toX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, "y", m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 + 0.3f, "easeType", "linear", "time", 0.5, "oncomplete", "ShowIndex", "onCompleteTarget", gameObject));

    }

    /// <summary>Mouses the enter.</summary>
    /// <param name="sender">Sender.</param>
    void MouseEnter(GameObject sender)
    {
        // Hover preview: the rect follows the hovered mark and its text turns bold; MouseExit
        // restores only the text, so the rect stays at the last hovered mark.
        m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0);
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;

    }
    /// <summary>Mouses the exit.</summary>
    /// <param name="sender">Sender.</param>
    void MouseExit(GameObject sender)
    {
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Normal;

    }

    /// <summary>News the test.</summary>
    protected override void NewTest()
    {
        // Only the objects of one question are destroyed; BuildSectionUI then rebuilds them for
        // whatever m_currentTest now holds before input is reopened.
        Destroy(m_roundOffIndex);
        Destroy(m_roundOffLine);
        Destroy(m_roundOffRect);
        if (m_labelNum)
        {
            Destroy(m_labelNum);
        }
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>Inits the i o s confirm button.</summary>
    /// <param name="pos">Position.</param>
    /// <param name="scale">Scale.</param>
    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {

    }

    /// <summary>Redos the current test.</summary>
    void RedoCurrentTest()
    {
        // Rebuilds the same question without changing m_currentTest, and the flag stays false
        // until a new pick grades it.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>Updates the player on failure.</summary>
    void UpdatePlayerOnFailure()
    {
        // The middle beacon is placed at the index's x before the base failure handling runs.
        p_beaconMiddle.transform.position = new Vector3(m_roundOffIndex.transform.position.x, 0, 0);
        base.UpdatePlayerOnFailure();
    }

    /// <summary>Finish this instance.</summary>
    void Finish()
    {
        // A correct answer advances m_currentTest and reports the fraction done, e.g. 3 / 6 = 0.5
        // after the third; a wrong one leaves m_currentTest as it is.
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            float progressPercentage = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progressPercentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>对与错执行不同的动画效果</summary>
    void ShowIndex()
    {
        m_roundOffIndex.SetActive(true);
        // The label is parented to the index so it rides along with every later move.
        m_labelNum.transform.SetParent(m_roundOffIndex.transform);
        if (m_currentTestIsCorrect)
        {
            // On success the index is parented to the rect and dropped onto its top, so MoveCar
            // carries both off together.
            m_roundOffIndex.transform.parent = m_roundOffRect.transform;
            iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
        }
        else
        {
            // On failure the index drops onto the rect only when it lies right of the rect's
            // centre and overlaps its right edge, and MoveErrorIndex then pushes it off that edge;
            // otherwise it falls straight to the path and the rect leaves without it.
            if (m_roundOffIndex.transform.position.x > m_roundOffRect.transform.position.x)
            {
                if ((m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2) > (m_roundOffIndex.transform.position.x - m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2))
                {
                    iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveErrorIndex", "onCompleteTarget", gameObject));
                }
                else
                {
                    iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
                }
            }
            else
            {
                iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));

            }
        }
    }
    /// <summary>橘色指示器出错动画</summary>
    void MoveErrorIndex()
    {
        // Slides the index to just past the rect's right edge with its base level with the rect's
        // bottom, then calls ToFinish.
        iTween.MoveTo(m_roundOffIndex, iTween.Hash("x", m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2, "y", m_roundOffRect.transform.position.y - m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "ToFinish", "onCompleteTarget", gameObject));
    }

    /// <summary>移动框框</summary>
    void MoveCar()
    {
        // The rect drives right to x = 8 plus its own width over 1 s, taking anything parented to
        // it, and Finish runs at the end.
        iTween.MoveTo(m_roundOffRect, iTween.Hash("x", 8f + m_roundOffRect.transform.GetComponent<Renderer>().bounds.size.x, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    /// <summary>To the finish.</summary>
    void ToFinish()
    {
        // Drops the index from beside the rect to stand on the path over 1 s, after which MoveCar
        // sends the rect off alone.
        iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 1, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
    }
}
