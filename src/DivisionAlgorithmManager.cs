/*
 * Runs a long-division exercise: each of five generated problems shows a dividend and a divisor on
 * a board, and the player picks quotient digits one place at a time from an on-screen keyboard.
 * Start loads the prefab bundle, sets fonts, generates all five problems and builds the scene.
 * MouseActions routes clicks or touches to MouseDown, which bumps clickNum and starts the
 * StartAnimation coroutine. That coroutine deals the partial dividend into divisor-many rows of
 * counters, writes the product and remainder rows, and compares the chosen digit with the true
 * quotient digit. m_duringAnimation blocks input throughout; ysNum carries each step's remainder
 * into the next; Finish reports the result, and NewTest destroys and rebuilds the scene for
 * m_currentTest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using UnityEngine;

public class DivisionAlgorithmManager : SectionManager
{
    /// <summary>
    /// Scene objects for the current problem; the ones BuildSectionUI creates are parented under
    /// parentGo, so destroying it in NewTest removes them together.
    /// </summary>
    GameObject parentGo, keyboardGo, barBgGo, spGo, whiteBgGo, numBorderGo;
    /// <summary>
    /// Number of quotient digits submitted in the current problem; BuildSectionUI resets it to 0,
    /// and it is incremented before each StartAnimation, where it selects which dividend slot (pos)
    /// the step works on.
    /// </summary>
    int clickNum;
    /// <summary>
    /// Remainder carried from the last correct step; StartAnimation forms the next partial dividend
    /// as ysNum * 10 plus the current digit, so remainder 1 and digit 2 give 12.
    /// </summary>
    int ysNum;
    /// <summary>
    /// While true, Update redraws the connector lines from _go to every object in leftLineList each
    /// frame, so the lines follow objects that are still tweening.
    /// </summary>
    bool isDraw;
    /// <summary>
    /// Objects currently being animated or joined by lines; StartAnimation gives it a fresh list at
    /// each phase instead of clearing it, so earlier objects stay alive under their parents.
    /// </summary>
    List<GameObject> leftLineList;
    GameObject _go;
    //被除数
    int[] downNumArr;
    /// <summary>
    /// Divisor for each problem, indexed by m_currentTest in the same way as downNumArr.
    /// </summary>
    int[] middleNumArr;
    /// <summary>
    /// Problems per session; Finish divides m_currentTest by it to get status-bar progress.
    /// </summary>
    int m_maxTest = 5;
    /// <summary>
    /// Index of the current problem; only a correct finish advances it.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set for the whole StartAnimation sequence and set again by DestroyLines; MouseActions and
    /// RedoCurrentTest ignore input while it is true. Only BuildSectionUI and the
    /// continue-to-next-digit path clear it.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    bool m_isDown;
    /// <summary>
    /// Key that is currently highlighted; on tablets a release or exit only counts when it comes
    /// from this same object.
    /// </summary>
    GameObject m_obj;

    void Start()
    {
        // Order matters: LoadAssetBundle must set Section_Prefab before InitAllfont patches it,
        // and InitGameVariables must fill the problem arrays before BuildSectionUI reads them at
        // index m_currentTest.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // Redraws only during the short spread of the divisor's row lines in StartAnimation, and
        // not while the base class has input blocked.
        if (isDraw && !p_blocked)
        {
            drawBundleLines(leftLineList, _go);

        }
    }

    protected override void LoadAssetBundle()
    {
        // Template root from the asset bundle; every problem's objects are cloned from its
        // children.
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
    }


    /// <summary>
    /// Template whose children (WhiteBg, Keyboard, SP, Line, LeftLine, Zero and others) are cloned
    /// for every problem.
    /// </summary>
    GameObject Section_Prefab;

    /// <summary>
    /// Generates all five problems up front, so a problem rebuilt after a failure or a redo keeps
    /// its numbers. Random.Range with int arguments excludes its upper bound.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        downNumArr = new int[m_maxTest];
        middleNumArr = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                // Level 0: divisor 2..9 and a quotient from (10 + d) / d up to 9, so the dividend
                // is two-digit and divides exactly; d = 3 gives lower bound 13 / 3 = 4, quotients
                // 4..9, dividends 12..27.
                middleNumArr[i] = UnityEngine.Random.Range(2, 10);
                downNumArr[i] = UnityEngine.Random.Range((10 + middleNumArr[i]) / middleNumArr[i], 10) * middleNumArr[i];
            }
            else if (m_currentLevel == 1)
            {
                middleNumArr[i] = UnityEngine.Random.Range(2, 10);
                // Level 1: same lower bound, but quotients run up to just below 100 / d, so for d
                // = 3 the quotient reaches 32 and the dividend 96, and the quotient itself may
                // have two digits.
                downNumArr[i] = UnityEngine.Random.Range((10 + middleNumArr[i]) / middleNumArr[i], 100 / middleNumArr[i]) * middleNumArr[i];
            }
            else if (m_currentLevel == 2)
            {
                // Level 2: a one-digit dividend divided by 2, which leaves a decimal quotient when
                // the dividend is odd, as in 5 / 2 = 2.5.
                middleNumArr[i] = 2;
                downNumArr[i] = UnityEngine.Random.Range(1, 10);
            }
            else if (m_currentLevel == 3 || m_currentLevel == 4)
            {
                // Levels 3 and 4: a one-digit dividend divided by 4, which can need two decimal
                // places, as in 1 / 4 = 0.25.
                middleNumArr[i] = 4;
                downNumArr[i] = UnityEngine.Random.Range(1, 10);
            }
        }
    }

    void InitAllfont()
    {
        // Patches the font on the prefab template itself, so every Keyboard cloned later already
        // carries it; the material is swapped as well because a TextMesh renders through its
        // MeshRenderer's material.
        Font _chineseFont = ResourceManager.Instance.defaultChineseFont;

        Section_Prefab.transform.Find("Keyboard/Chinese").GetComponent<TextMesh>().font = _chineseFont;
        Section_Prefab.transform.Find("Keyboard/Chinese").GetComponent<MeshRenderer>().material = _chineseFont.material;
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    /// <summary>
    /// Builds one problem's scene from the templates for index m_currentTest and resets the
    /// per-problem counters; NewTest calls it again after destroying the previous scene.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, -3.7f, 0f);
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 99;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");
        // Clearing this here is what re-enables input after a wrong digit, since the failure path
        // leaves m_duringAnimation true.
        m_duringAnimation = false;
        clickNum = 0;
        ysNum = 0;


        // Single root for the whole problem, so one Destroy in NewTest removes everything built
        // below.
        parentGo = new GameObject("Parent");
        whiteBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
        whiteBgGo.transform.parent = parentGo.transform;
        whiteBgGo.transform.Find("Middle").GetComponent<TextMesh>().text = middleNumArr[m_currentTest].ToString();
        // Levels 0 and 1 use four slots: the digits go into slot 4 (tens) and slot 3 (ones), so 72
        // puts 7 in Down/4 and 2 in Down/3; both rows shift 0.6 left.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            for (int i = 1; i <= 4; i++)
            {
                whiteBgGo.transform.Find("Down/" + i.ToString()).position = new Vector3(whiteBgGo.transform.Find("Down/" + i.ToString()).position.x - 0.6f, whiteBgGo.transform.Find("Down/" + i.ToString()).position.y, 0f);
                whiteBgGo.transform.Find("Up/" + i.ToString()).position = new Vector3(whiteBgGo.transform.Find("Up/" + i.ToString()).position.x - 0.6f, whiteBgGo.transform.Find("Up/" + i.ToString()).position.y, 0f);
            }
            whiteBgGo.transform.Find("Down/4").GetComponent<TextMesh>().text = (downNumArr[m_currentTest] / 10).ToString();
            whiteBgGo.transform.Find("Down/3").GetComponent<TextMesh>().text = (downNumArr[m_currentTest] % 10).ToString();
        }
        else
        {
            // Other levels use slot 3 for the ones and slots 2 and 1 for decimal places, shifted
            // 1.2 left; the one-digit dividend goes into Down/3.
            for (int i = 1; i <= 3; i++)
            {
                whiteBgGo.transform.Find("Down/" + i.ToString()).position = new Vector3(whiteBgGo.transform.Find("Down/" + i.ToString()).position.x - 1.2f, whiteBgGo.transform.Find("Down/" + i.ToString()).position.y, 0f);
                whiteBgGo.transform.Find("Up/" + i.ToString()).position = new Vector3(whiteBgGo.transform.Find("Up/" + i.ToString()).position.x - 1.2f, whiteBgGo.transform.Find("Up/" + i.ToString()).position.y, 0f);
            }
            whiteBgGo.transform.Find("Down/3").GetComponent<TextMesh>().text = downNumArr[m_currentTest].ToString();
        }


        barBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        barBgGo.transform.parent = parentGo.transform;

        spGo = GameObject.Instantiate(Section_Prefab.transform.Find("SP").gameObject);
        spGo.transform.parent = parentGo.transform;

        GameObject g = GameObject.Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
        g.transform.parent = parentGo.transform;
        g.name = "Ground";

        GameObject desk = GameObject.Instantiate(Section_Prefab.transform.Find("Desk").gameObject);
        desk.transform.parent = parentGo.transform;
        desk.name = "Desk";

        // Hides the SP counter columns that have no matching digit slot for the level and shifts
        // the rest under their slots: 3 and 4 for levels 0/1, 3 and 2 for level 2, and 3, 2 and 1
        // otherwise. StartAnimation later looks up SP/pos/digit in these columns.
        if (m_currentLevel < 2)
        {
            spGo.transform.Find("5").gameObject.SetActive(false);
            spGo.transform.Find("2").gameObject.SetActive(false);
            spGo.transform.Find("1").gameObject.SetActive(false);
            spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x + 1.2f, spGo.transform.Find("3").localPosition.y, 0f);
            spGo.transform.Find("4").localPosition = new Vector3(spGo.transform.Find("4").localPosition.x + 1.2f, spGo.transform.Find("4").localPosition.y, 0f);

        }
        else if (m_currentLevel == 2)
        {
            spGo.transform.Find("5").gameObject.SetActive(false);
            spGo.transform.Find("4").gameObject.SetActive(false);
            spGo.transform.Find("1").gameObject.SetActive(false);
            spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x - 0.8f, spGo.transform.Find("3").localPosition.y, 0f);
            spGo.transform.Find("2").localPosition = new Vector3(spGo.transform.Find("2").localPosition.x - 0.8f, spGo.transform.Find("2").localPosition.y, 0f);
        }
        else
        {
            spGo.transform.Find("5").gameObject.SetActive(false);
            spGo.transform.Find("4").gameObject.SetActive(false);
            spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x - 1.2f, spGo.transform.Find("3").localPosition.y, 0f);
            spGo.transform.Find("2").localPosition = new Vector3(spGo.transform.Find("2").localPosition.x - 1.2f, spGo.transform.Find("2").localPosition.y, 0f);
            spGo.transform.Find("1").localPosition = new Vector3(spGo.transform.Find("1").localPosition.x - 1.2f, spGo.transform.Find("1").localPosition.y, 0f);
        }


        keyboardGo = GameObject.Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
        keyboardGo.transform.parent = parentGo.transform;
        // The caption names the place value of the first quotient digit: the tens place for levels
        // 0/1 and the ones place otherwise.
        if (m_currentLevel < 2)
            keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
        else
            keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
        CreateSS();
    }

    /// <summary>
    /// Lays out the whole long-division working under the dividend on whiteBgGo. Each step gets a
    /// product row, an underline, a remainder row, a short side line and the next brought-down
    /// digit. preShang carries each step's remainder forward with the same formula StartAnimation
    /// uses.
    /// </summary>
    void CreateSS()
    {
        int _len;
        int preShang = 0;
        // Levels below 3 need two steps; level 2 also shows the decimal point and appends a 0 in
        // Down/2, so 5 / 2 can continue as 10 / 2. Levels 3 and 4 need three steps and append two
        // zeros.
        if (m_currentLevel < 3)
        {
            _len = 2;
            if (m_currentLevel == 2)
            {
                whiteBgGo.transform.Find("Down/Point").gameObject.SetActive(true);
                whiteBgGo.transform.Find("Down/2").GetComponent<TextMesh>().text = "0";
            }
        }
        else
        {
            _len = 3;
            whiteBgGo.transform.Find("Down/Point").gameObject.SetActive(true);
            whiteBgGo.transform.Find("Down/2").GetComponent<TextMesh>().text = "0";
            whiteBgGo.transform.Find("Down/1").GetComponent<TextMesh>().text = "0";
        }
        // Worked example, 72 / 3 at level 0: k = 1 reads Down/4 = 7, product 7 / 3 * 3 = 6,
        // remainder 1; k = 2 reads Down/3 = 2 with preShang 1, giving 12, product 12, remainder 0.
        for (int k = 1; k <= _len; k++)
        {
            int tt = 0;
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                // tt is the dividend slot for step k: 4 then 3 for levels 0/1, and 3, 2, 1
                // otherwise, matching pos in StartAnimation.
                tt = 5 - k;
            }
            else
            {
                tt = 4 - k;
            }
            int _chu = int.Parse(whiteBgGo.transform.Find("Down/" + tt.ToString()).GetComponent<TextMesh>().text);
            int _chushu = int.Parse(whiteBgGo.transform.Find("Middle").GetComponent<TextMesh>().text);
            GameObject go = GameObject.Instantiate(whiteBgGo.transform.Find("Down/" + tt.ToString()).gameObject);
            // Largest multiple of the divisor that does not exceed the partial dividend preShang *
            // 10 + digit.
            go.transform.GetComponent<TextMesh>().text = (((preShang * 10 + _chu) / _chushu) * _chushu).ToString();
            float g_x;
            // A two-digit product moves 0.3 left so that its last digit lines up with the dividend
            // column.
            if ((((preShang * 10 + _chu) / _chushu) * _chushu) < 10)
            {
                g_x = whiteBgGo.transform.Find("Down/" + tt.ToString()).position.x;
            }
            else
                g_x = whiteBgGo.transform.Find("Down/" + tt.ToString()).position.x - 0.3f;
            // Rows step down by 0.9: the product of step k sits 2k - 1 rows below the dividend,
            // and its remainder one row lower.
            float g_y = whiteBgGo.transform.Find("Down/" + tt.ToString()).position.y - (k * 2 - 1) * 0.9f;
            go.transform.GetComponent<TextMesh>().color = Color.black;
            go.transform.position = new Vector3(g_x, g_y, 0f);
            go.transform.parent = whiteBgGo.transform;


            GameObject lineGo = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
            lineGo.transform.parent = whiteBgGo.transform;
            lineGo.transform.position = new Vector3(go.transform.position.x, g_y - 0.45f, 0f);
            lineGo.transform.localScale = new Vector3(0.3f, 1f, 1f);

            GameObject go2 = Instantiate(go);
            go2.transform.position = new Vector3(whiteBgGo.transform.Find("Down/" + tt.ToString()).position.x, go.transform.position.y - 0.9f, 0f);
            go2.transform.GetComponent<TextMesh>().text = (preShang * 10 + _chu - int.Parse(go.transform.GetComponent<TextMesh>().text)).ToString();
            go2.transform.parent = whiteBgGo.transform;
            go2.transform.localScale = go.transform.localScale;


            GameObject lineGo1 = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
            lineGo1.transform.parent = whiteBgGo.transform;
            lineGo1.transform.localScale = new Vector3(0.1f, 0.5f, 0f);
            lineGo1.transform.position = new Vector3(go.transform.position.x - 0.7f, go.transform.position.y, 0f);


            // Brought-down digit placed 0.6 right of the remainder, copied from the next dividend
            // slot when one exists.
            GameObject go1 = Instantiate(go2);
            go1.transform.position = new Vector3(go2.transform.position.x + 0.6f, go2.transform.position.y, 0f);
            go1.transform.parent = whiteBgGo.transform;
            go1.transform.localScale = go2.transform.localScale;
            if (tt - 1 > 0)
            {
                go1.transform.GetComponent<TextMesh>().text = whiteBgGo.transform.Find("Down/" + (tt - 1).ToString()).GetComponent<TextMesh>().text;
            }
            // clickNum is always 0 when BuildSectionUI calls this, so levels 2 and above take the
            // first branch and show the appended 0, while levels 0/1 keep the real digit.
            if ((m_currentLevel == 2 && clickNum < 2) || (m_currentLevel > 2 && clickNum < 3))
            {
                go1.transform.GetComponent<TextMesh>().text = "0";
            }
            else if (m_currentLevel > 1)
            {
                go1.transform.GetComponent<TextMesh>().text = null;
            }
            // The last step has nothing to bring down, so its copy is hidden.
            if (k == _len)
            {
                go1.SetActive(false);
            }
            // This step's remainder becomes the carry for the next step.
            preShang = int.Parse(go2.transform.GetComponent<TextMesh>().text);
        }


    }

    /// <summary>
    /// Builds a vertical column of ten digit sprites named 0..9 under a new object at p. Digit 0
    /// uses the Zero template and the rest button_name, spaced by the button sprite's height times
    /// hightScale; height 0.8 and scale 1 put digit 3 at p.y + 2.4.
    /// </summary>
    void CreateButtonGo(GameObject p_Go, string name, Vector3 p, string button_name, float hightScale)
    {
        p_Go = new GameObject(name);
        p_Go.transform.parent = parentGo.transform;
        p_Go.transform.position = p;
        for (int i = 0; i < 10; i++)
        {
            GameObject _go;
            if (i == 0)
            {
                _go = GameObject.Instantiate(Section_Prefab.transform.Find("Zero").gameObject);
            }
            else
            {
                _go = GameObject.Instantiate(Section_Prefab.transform.Find(button_name).gameObject);
            }
            _go.name = i.ToString();
            _go.transform.position = new Vector3(p.x, p.y + (i * Section_Prefab.transform.Find(button_name).GetComponent<SpriteRenderer>().bounds.size.y * hightScale), 0f);
            _go.transform.parent = p_Go.transform;
        }

        // Turning off the colliders and halving alpha makes the column display-only.
        foreach (Transform child in p_Go.transform)
        {
            child.GetComponent<PolygonCollider2D>().enabled = false;
            child.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
        }



    }


    /// <summary>
    /// Touch mapping: a press only highlights a key (MouseEnter records it in m_obj), and the
    /// release commits it through MouseDown only if it lands on that same key; an exit from it
    /// clears m_obj, so a later release there does nothing.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
            MouseEnter(sender);
        if (eventString == "up" && m_obj == sender)
            MouseDown(sender);
        if (eventString == "exit" && m_obj == sender)
            MouseExit(sender);

    }

    /// <summary>
    /// Drops every event during an animation, then lets the base class handle it; status-bar
    /// children stop after the redo check. On desktop, enter highlights, down commits, up is
    /// ignored, and any other event string clears the highlight.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation == true)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }



        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Tablets take the press-then-release path instead of hover and click.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
            return;
        }

        if (eventString == "enter")
        {
            MouseEnter(sender);
        }
        else if (eventString == "down")
        {
            MouseDown(sender);

        }
        else if (eventString == "up")
        {

        }
        else
        {
            MouseExit(sender);
        }
    }

    void MouseDown(GameObject sender)
    {
        // clickNum is incremented before StartCoroutine, and the coroutine runs synchronously up
        // to its first yield, so StartAnimation computes pos from the new count; the first click
        // works on pos 4 or 3.
        clickNum++;
        StartCoroutine(StartAnimation(sender));
    }

    void MouseExit(GameObject sender)
    {
        // Clears the key highlight and forgets the pressed key.
        m_isDown = false;
        m_obj = null;
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }

    void MouseEnter(GameObject sender)
    {
        // Lights the key's Enter child and remembers it for the tablet release check.
        m_isDown = true;
        m_obj = sender;
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }

    /// <summary>
    /// Animates one long-division step for the digit in sender's name. It shows the divisor as that
    /// many rows, deals the partial dividend out as counters across the rows column by column, and
    /// merges full columns into quotient counters. It then writes the product and remainder rows
    /// and judges the chosen digit against the true quotient digit.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        MouseExit(sender);
        m_duringAnimation = true;
        int _h = int.Parse(sender.name);
        int pos = 0;
        // pos is the dividend slot for this step, as tt is in CreateSS: 4 then 3 for levels 0/1,
        // and 3, 2, 1 otherwise.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            pos = 5 - clickNum;
        }
        else
        {
            pos = 4 - clickNum;
        }
        // _shang is the dividend digit at pos; together with ysNum it forms the partial dividend n
        // = ysNum * 10 + _shang that the rest of the step uses.
        int _shang = int.Parse(whiteBgGo.transform.Find("Down/" + pos.ToString()).GetComponent<TextMesh>().text);
        int _chushu = int.Parse(whiteBgGo.transform.Find("Middle").GetComponent<TextMesh>().text);
        keyboardGo.SetActive(false);
        whiteBgGo.transform.Find("Up/" + pos.ToString()).GetComponent<TextMesh>().text = sender.name;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // From here on, sender is the SP object for this place and chosen digit; its parent column
        // supplies the counter template "1" and the target slots named by count.
        sender = spGo.transform.Find(pos.ToString() + "/" + sender.name).gameObject;

        // The whole board slides up 2.3 to make room; the continue path slides it back down by the
        // same amount.
        foreach (Transform child in whiteBgGo.transform)
        {
            iTween.MoveTo(child.gameObject, iTween.Hash("y", child.position.y + 2.3f, "easeType", "Linear", "time", 0.5f));
        }
        yield return new UnityEngine.WaitForSeconds(0.6f);

        // Blue copy of the divisor that anchors the row markers and the fan of lines.
        GameObject go1 = GameObject.Instantiate(whiteBgGo.transform.Find("Middle").gameObject);
        go1.transform.position = whiteBgGo.transform.Find("Middle").position;
        go1.transform.GetComponent<TextMesh>().color = new Vector4(70f / 255f, 123f / 255f, 212f / 255f, 1f);
        go1.transform.parent = parentGo.transform;
        go1.transform.localScale = Vector3.one;

        GameObject go2 = GameObject.Instantiate(Section_Prefab.transform.Find("LeftLine").gameObject);
        float scale_y = 0.2f;
        go2.transform.localScale = new Vector3(0.5f, scale_y, 0f);
        go2.transform.position = new Vector3(go1.transform.position.x + 0.5f + go2.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, go1.transform.position.y, 0f);
        go2.transform.parent = go1.transform;

        iTween.MoveTo(go1, iTween.Hash("x", -1.5f, "easeType", "Linear", "time", 0.5f));
        yield return new UnityEngine.WaitForSeconds(0.5f);
        leftLineList = new List<GameObject>();
        float distance = go2.transform.GetComponent<SpriteRenderer>().bounds.size.y + 0.1f;
        // Spreads d row markers evenly around the template's height at offset (i - d / 2 - 0.5) *
        // distance, so d = 3 places them at -1, 0 and +1 spacing. Names run from d down to 1, so
        // the top marker is "1", and go1.Find(j) later treats them as row j.
        for (int i = 1; i <= _chushu; i++)
        {
            GameObject gg = GameObject.Instantiate(go2);
            gg.transform.position = go2.transform.position;
            gg.name = (_chushu + 1 - i).ToString();
            gg.transform.parent = go1.transform;
            leftLineList.Add(gg);
            iTween.MoveTo(gg, iTween.Hash("y", go2.transform.position.y + (i - _chushu / 2f - 0.5f) * distance, "easeType", "Linear", "time", 0.5f));
        }
        // Template no longer needed once its copies exist.
        UnityEngine.Object.Destroy(go2);
        _go = go1;
        // Update draws the fan of lines from the divisor to the rows while they tween for 0.5 s;
        // DestroyLines then clears them.
        isDraw = true;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        isDraw = false;
        StartCoroutine(DestroyLines());
        yield return new UnityEngine.WaitForSeconds(0.5f);


        // New list for the counters; the row markers stay as children of go1.
        leftLineList = new List<GameObject>();

        // A blue copy of the dividend digit moves to (1.1, -1.9) and is relabelled below with the
        // partial dividend n.
        if (clickNum == 1)
        {
            go2 = GameObject.Instantiate(whiteBgGo.transform.Find("Down/" + pos.ToString()).gameObject);
            go2.transform.parent = parentGo.transform;
            go2.transform.GetComponent<TextMesh>().color = new Vector4(70f / 255f, 123f / 255f, 212f / 255f, 1f);
            go2.transform.position = whiteBgGo.transform.Find("Down/" + pos.ToString()).position;
            iTween.MoveTo(go2, iTween.Hash("x", 1.1, "y", -1.9f, "easeType", "Linear", "time", 0.5f));

        }
        else
        {
            go2 = GameObject.Instantiate(whiteBgGo.transform.Find("Down/" + pos.ToString()).gameObject);
            go2.transform.parent = parentGo.transform;
            go2.transform.GetComponent<TextMesh>().color = new Vector4(70f / 255f, 123f / 255f, 212f / 255f, 1f);
            go2.transform.position = whiteBgGo.transform.Find("Down/" + pos.ToString()).position;
            iTween.MoveTo(go2, iTween.Hash("x", 1.1, "y", -1.9f, "easeType", "Linear", "time", 0.5f));
        }
        go2.transform.GetComponent<TextMesh>().text = (ysNum * 10 + _shang).ToString();
        go2.transform.GetComponent<SetSortingOrder>().sortingOrder = 99;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // Creates n counters from the column's "1" sprite. The scale fits the stack into a height
        // of 4 at 0.4 of a sprite height per counter, capped at 1; n = 12 with sprite height 1
        // gives 4 / 4.8 ≈ 0.83. Lower counters get higher sorting orders, so they draw over the
        // ones above.
        for (int i = 1; i <= ysNum * 10 + _shang; i++)
        {
            GameObject gg = GameObject.Instantiate(sender.transform.parent.Find("1").gameObject);
            gg.SetActive(true);
            float height = 4f;
            float scale = height / (gg.transform.GetComponent<SpriteRenderer>().bounds.size.y * 0.4f * (ysNum * 10 + _shang));
            if (scale > 1) scale = 1;
            gg.transform.localScale = new Vector3(scale, scale, 0f);
            gg.name = i.ToString();
            gg.transform.GetComponent<SpriteRenderer>().sortingOrder = ysNum * 10 + _shang + 3 - i;
            // Counters sit just right of the number, spaced by half a sprite height and centred on
            // it.
            gg.transform.position = new Vector3(go2.transform.position.x + gg.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2f + 0.5f, go2.transform.position.y + (i - (ysNum * 10 + _shang) / 2f - 0.5f) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.y * 0.5f, 0f);
            leftLineList.Add(gg);

        }
        // Drawn once here rather than every frame, so the lines stay at the counters' starting
        // positions until DestroyLines removes them.
        drawBundleLines(leftLineList, go2);
        StartCoroutine(DestroyLines());
        yield return new UnityEngine.WaitForSeconds(0.5f);

        go2.transform.position = new Vector3(1.1f, -1.9f, 0f);
        // The dividend copy now shows the product q * d; n = 14, d = 3 gives 12.
        go2.transform.GetComponent<TextMesh>().text = (((ysNum * 10 + _shang) / _chushu) * _chushu).ToString();
        int h_num = 0;
        float scale_x;
        // h_num is the column count, n / d rounded up: 14 / 3 gives 4 full columns plus a partial
        // one, so 5. Each column gets 3.5 / h_num of width.
        if ((ysNum * 10 + _shang) % _chushu == 0)
        {
            float _width = 3.5f / ((ysNum * 10 + _shang) / _chushu);
            scale_x = _width / sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;
            h_num = (ysNum * 10 + _shang) / _chushu;
        }
        else
        {
            float _width = 3.5f / ((ysNum * 10 + _shang) / _chushu + 1);
            scale_x = _width / sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;
            h_num = (ysNum * 10 + _shang) / _chushu + 1;
        }

        //横线
        float _height = Section_Prefab.transform.Find("LeftLine").GetComponent<SpriteRenderer>().bounds.size.y * scale_y;
        // scale_y becomes the counter scale that matches a row marker's height (the marker height
        // times its 0.2 scale); the final scale is the smaller of the width fit and the height
        // fit, capped at 1.
        scale_y = _height / sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
        if (scale_x > 1) scale_x = 1;




        float _scale = 0f;
        if (scale_x > scale_y)
        {
            _scale = scale_y;
        }
        else
        {
            _scale = scale_x;
        }
        if (_scale > 1) _scale = 1;

        // Deals counters column by column: counter (i - 1) * d + (j - 1) goes to row j of column
        // i, just right of row marker j, so each column gives one counter to every row. The break
        // stops the last, partial column when the counters run out.
        for (int i = 1; i <= h_num; i++)
        {
            for (int j = 1; j <= _chushu; j++)
            {
                if ((i - 1) * _chushu + (j - 1) < leftLineList.Count)
                {
                    iTween.MoveTo(leftLineList[(i - 1) * _chushu + (j - 1)], iTween.Hash("y", go1.transform.Find(j.ToString()).position.y, "x", go1.transform.Find(j.ToString()).position.x + go1.transform.Find(j.ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2 + sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.x * _scale * (i - 0.5f), "easeType", "Linear", "time", 0.5f));
                    iTween.ScaleTo(leftLineList[(i - 1) * _chushu + (j - 1)], iTween.Hash("x", _scale, "y", _scale, "easeType", "Linear", "time", 0.5f));
                }
                else break;
            }
        }

        yield return new UnityEngine.WaitForSeconds(0.7f);



        // 商
        List<GameObject> destroyList = new List<GameObject>();
        // A bar over the first counter of each full column marks one unit of the quotient, n / d
        // bars in all.
        for (int i = 1; i <= (ysNum * 10 + _shang) / _chushu; i++)
        {
            GameObject gg = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
            gg.transform.position = new Vector3(leftLineList[(i - 1) * _chushu].transform.position.x, leftLineList[(i - 1) * _chushu].transform.position.y + 0.3f, 0f);
            gg.transform.localScale = new Vector3(leftLineList[(i - 1) * _chushu].transform.GetComponent<SpriteRenderer>().bounds.size.x / gg.transform.GetComponent<SpriteRenderer>().bounds.size.x * 0.95f, 0.5f, 0f);
            gg.transform.parent = parentGo.transform;
            destroyList.Add(gg);
        }
        float g_x;
        if ((((ysNum * 10 + _shang) / _chushu) * _chushu) < 10)
        {
            g_x = whiteBgGo.transform.Find("Down/" + pos.ToString()).position.x;
        }
        else
            g_x = whiteBgGo.transform.Find("Down/" + pos.ToString()).position.x - 0.3f;



        // Same row rule as CreateSS: the product for step clickNum sits 2 * clickNum - 1 rows of
        // 0.9 below the dividend.
        float g_y = whiteBgGo.transform.Find("Down/" + pos.ToString()).position.y - (clickNum * 2 - 1) * 0.9f;
        iTween.MoveTo(go2, iTween.Hash("x", g_x, "y", g_y, "easeType", "Linear", "time", 0.5f));
        go2.transform.GetComponent<TextMesh>().color = Color.black;


        yield return new UnityEngine.WaitForSeconds(0.6f);
        // Reparented to the board only after the move, so it takes part in the board's later
        // slide.
        go2.transform.parent = whiteBgGo.transform;
        //线
        GameObject go3 = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
        go3.transform.parent = whiteBgGo.transform;
        go3.transform.position = new Vector3(go2.transform.position.x, g_y - 0.45f, 0f);
        go3.transform.localScale = new Vector3(0.3f, 1f, 1f);

        // Counters past the last full column form the remainder; they shrink into the remainder
        // row's position and are then destroyed.
        for (int i = (ysNum * 10 + _shang) / _chushu * _chushu; i < leftLineList.Count; i++)
        {
            iTween.MoveTo(leftLineList[i], iTween.Hash("x", whiteBgGo.transform.Find("Down/" + pos.ToString()).position.x, "y", go2.transform.position.y - 0.9f, "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(leftLineList[i], iTween.Hash("x", 0, "y", 0, "easeType", "Linear", "time", 0.5f));
        }
        yield return new UnityEngine.WaitForSeconds(0.6f);
        for (int i = (ysNum * 10 + _shang) / _chushu * _chushu; i < leftLineList.Count; i++)
        {
            UnityEngine.Object.Destroy(leftLineList[i]);
        }
        GameObject go4 = GameObject.Instantiate(go2);
        go4.transform.position = new Vector3(whiteBgGo.transform.Find("Down/" + pos.ToString()).position.x, go2.transform.position.y - 0.9f, 0f);
        // Remainder row: partial dividend minus the product.
        go4.transform.GetComponent<TextMesh>().text = (ysNum * 10 + _shang - int.Parse(go2.transform.GetComponent<TextMesh>().text)).ToString();
        go4.transform.parent = whiteBgGo.transform;
        go4.transform.localScale = go2.transform.localScale;

        GameObject go7 = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
        go7.transform.parent = whiteBgGo.transform;
        go7.transform.localScale = new Vector3(0.1f, 0.5f, 0f);
        go7.transform.position = new Vector3(go2.transform.position.x - 0.7f, go2.transform.position.y, 0f);
        //余数 
        GameObject go5 = new GameObject("g_" + clickNum);
        go5.transform.parent = parentGo.transform;
        // A zero product means there are no full columns to merge.
        if (int.Parse(go2.transform.GetComponent<TextMesh>().text) == 0)
        {

        }
        else
        {
            // In each full column the first counter (index a multiple of d) is kept, renamed to
            // its column number and moved into go5; the others join destroyList. All slide onto
            // the kept counter, so each column visually merges into one.
            for (int i = 0; i < (ysNum * 10 + _shang) / _chushu * _chushu; i++)
            {
                if (i % _chushu != 0)
                {
                    destroyList.Add(leftLineList[i]);
                }
                else
                {
                    leftLineList[i].name = (i / _chushu + 1).ToString();
                    leftLineList[i].transform.parent = go5.transform;
                }
                iTween.MoveTo(leftLineList[i], iTween.Hash("position", leftLineList[(i / _chushu) * _chushu].transform.position, "easeType", "Linear", "time", 0.5f));
            }


            yield return new UnityEngine.WaitForSeconds(0.5f);

            foreach (GameObject gg in destroyList)
            {
                UnityEngine.Object.Destroy(gg);
            }
        }

        // Destroying go1 also removes the row markers parented to it.
        UnityEngine.Object.Destroy(go1);
        // A quotient digit of 0 just reveals the column's 0 slot; otherwise each merged counter
        // flies to the column slot of the same name, takes that slot's sorting order and grows to
        // full scale.
        if ((ysNum * 10 + _shang) / _chushu == 0)
        {
            spGo.transform.Find(pos.ToString() + "/0").gameObject.SetActive(true);

        }
        else
            for (int i = 1; i <= (ysNum * 10 + _shang) / _chushu; i++)
            {
                go5.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder;
                iTween.MoveTo(go5.transform.Find(i.ToString()).gameObject, iTween.Hash("position", sender.transform.parent.Find(i.ToString()).position, "easeType", "Linear", "time", 0.5f));
                iTween.ScaleTo(go5.transform.Find(i.ToString()).gameObject, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
            }
        yield return new UnityEngine.WaitForSeconds(0.5f);
        //商比左边的少
        if (_h > (ysNum * 10 + _shang) / _chushu)
        {
            // Guess too high. After Ground widens, a copy of the Up/pos digit holding the true
            // quotient drops beside the answer slot and tilts in while the wrong digit slides away
            // and rotates down. The step is then marked wrong, the beacon moves over the slot, and
            // Finish reports failure; m_duringAnimation stays true until BuildSectionUI runs
            // again.
            iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "time", 0.2f));
            yield return new UnityEngine.WaitForSeconds(0.3f);
            GameObject gg1 = GameObject.Instantiate(whiteBgGo.transform.Find("Up/" + pos.ToString()).gameObject);
            gg1.transform.GetComponent<TextMesh>().text = ((ysNum * 10 + _shang) / _chushu).ToString();
            gg1.transform.position = new Vector3(sender.transform.parent.position.x, 3.1f, 0f);
            gg1.transform.parent = whiteBgGo.transform.Find("Up");
            iTween.MoveTo(gg1, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + pos.ToString()).position.x - 0.6f, "y", whiteBgGo.transform.Find("Up/" + pos.ToString()).position.y, "easeType", "Linear", "time", 0.5f));
            yield return new UnityEngine.WaitForSeconds(0.5f);
            iTween.MoveTo(gg1, iTween.Hash("position", whiteBgGo.transform.Find("Up/" + pos.ToString()).position, "easeType", "Linear", "time", 0.2f));
            iTween.RotateTo(gg1, iTween.Hash("z", -18f, "time", 0.2f));
            iTween.MoveTo(whiteBgGo.transform.Find("Up/" + pos.ToString()).gameObject, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + pos.ToString()).position.x + 0.6f, "y", -4.9f, "easeType", "Linear", "time", 0.7f));
            iTween.RotateTo(whiteBgGo.transform.Find("Up/" + pos.ToString()).gameObject, iTween.Hash("z", -90f, "time", 0.4f));
            yield return new UnityEngine.WaitForSeconds(0.3f);
            iTween.RotateTo(gg1, iTween.Hash("z", 0f, "time", 0f));
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(whiteBgGo.transform.Find("Up/" + pos.ToString()).position.x, 0f, 0f);
            Finish();
        }
        else if (_h < (ysNum * 10 + _shang) / _chushu)
        {
            // Guess too low: the same sequence, with an extra 0.5 s pause before Finish.
            iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "time", 0.2f));
            yield return new UnityEngine.WaitForSeconds(0.3f);
            GameObject gg1 = GameObject.Instantiate(whiteBgGo.transform.Find("Up/" + pos.ToString()).gameObject);
            gg1.transform.GetComponent<TextMesh>().text = ((ysNum * 10 + _shang) / _chushu).ToString();
            gg1.transform.position = new Vector3(sender.transform.parent.position.x, 3.1f, 0f);
            gg1.transform.parent = whiteBgGo.transform.Find("Up");
            iTween.MoveTo(gg1, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + pos.ToString()).position.x - 0.6f, "y", whiteBgGo.transform.Find("Up/" + pos.ToString()).position.y, "easeType", "Linear", "time", 0.5f));
            yield return new UnityEngine.WaitForSeconds(0.5f);
            iTween.MoveTo(gg1, iTween.Hash("position", whiteBgGo.transform.Find("Up/" + pos.ToString()).position, "easeType", "Linear", "time", 0.2f));
            iTween.RotateTo(gg1, iTween.Hash("z", -18f, "time", 0.2f));
            iTween.MoveTo(whiteBgGo.transform.Find("Up/" + pos.ToString()).gameObject, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + pos.ToString()).position.x + 0.6f, "y", -4.9f, "easeType", "Linear", "time", 0.7f));
            iTween.RotateTo(whiteBgGo.transform.Find("Up/" + pos.ToString()).gameObject, iTween.Hash("z", -90f, "time", 0.4f));
            yield return new UnityEngine.WaitForSeconds(0.3f);
            iTween.RotateTo(gg1, iTween.Hash("z", 0f, "time", 0f));
            yield return new UnityEngine.WaitForSeconds(0.5f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(whiteBgGo.transform.Find("Up/" + pos.ToString()).position.x, 0f, 0f);
            Finish();
        }
        else
        {

            // Correct digit: the remainder becomes ysNum for the next step, and a copy beside it
            // brings down the next dividend digit, following the same level rules as CreateSS but
            // with clickNum now counting completed steps.
            ysNum = int.Parse(go4.transform.GetComponent<TextMesh>().text);
            GameObject go6 = GameObject.Instantiate(go4);
            go6.transform.position = new Vector3(go4.transform.position.x + 0.6f, go4.transform.position.y, 0f);
            go6.transform.parent = whiteBgGo.transform;
            go6.transform.localScale = go4.transform.localScale;
            if (pos - 1 > 0)
            {
                go6.transform.GetComponent<TextMesh>().text = whiteBgGo.transform.Find("Down/" + (pos - 1).ToString()).GetComponent<TextMesh>().text;
            }
            if ((m_currentLevel == 2 && clickNum < 2) || (m_currentLevel > 2 && clickNum < 3))
            {
                go6.transform.GetComponent<TextMesh>().text = "0";
            }
            else if (m_currentLevel > 1)
            {
                go6.transform.GetComponent<TextMesh>().text = null;
            }



            m_currentTestIsCorrect = true;
            // Another step remains while clickNum + 1 is below 3 for levels 0 to 2 (two digits),
            // or below 4 for levels 3 and 4 (three digits).
            if ((m_currentLevel == 0 || m_currentLevel == 1) && clickNum + 1 < 3 || ((m_currentLevel == 2 && clickNum + 1 < 3) || ((m_currentLevel == 3 || m_currentLevel == 4) && clickNum + 1 < 4)))
            {
                leftLineList = new List<GameObject>();
                // Marks the answered digit green and moves the highlight to the next slot to the
                // right.
                whiteBgGo.transform.Find("Up/" + pos.ToString()).GetComponent<TextMesh>().color = new Vector4(167f / 255f, 1f, 105f / 255f, 255f / 255f);
                whiteBgGo.transform.Find("Up/Bg").transform.position = whiteBgGo.transform.Find("Up/" + (pos - 1).ToString()).position;
                // Levels above 1 append a 0 to the next dividend slot so that the division
                // continues into decimals.
                if (m_currentLevel > 1)
                {
                    whiteBgGo.transform.Find("Down/" + (pos - 1).ToString()).GetComponent<TextMesh>().text = "0";
                }
                // Decimal points appear after the first (ones) digit is answered.
                if (clickNum == 1 && m_currentLevel > 1)
                {
                    whiteBgGo.transform.Find("Down/Point").gameObject.SetActive(true);
                    whiteBgGo.transform.Find("Up/Point").gameObject.SetActive(true);
                }

                // Undoes the earlier 2.3 upward slide.
                foreach (Transform child in whiteBgGo.transform)
                {
                    iTween.MoveTo(child.gameObject, iTween.Hash("y", child.position.y - 2.3f, "easeType", "Linear", "time", 0.5f));
                }
                yield return new UnityEngine.WaitForSeconds(0.6f);

                // The caption names the place being entered next: after pos 4 the ones place,
                // after pos 3 the tenths, after pos 2 the hundredths.
                if (pos == 2)
                {
                    keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "百分位";

                }
                else if (pos == 3)
                {
                    keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十分位";
                }
                else if (pos == 4)
                {
                    keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
                }
                keyboardGo.transform.Find("Arrow").position = new Vector3(whiteBgGo.transform.Find("Up/Bg").position.x, keyboardGo.transform.Find("Arrow").position.y, 0f);

                keyboardGo.SetActive(true);
                // Input comes back here only on this continue path; the end and failure paths hand
                // over to Finish.
                m_duringAnimation = false;
            }
            else
            {
                // Last digit answered correctly: mark it green, hide the slot highlight and report
                // success.
                iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "time", 0.2f));
                yield return new UnityEngine.WaitForSeconds(0.3f);
                whiteBgGo.transform.Find("Up/" + pos.ToString()).GetComponent<TextMesh>().color = new Vector4(167f / 255f, 1f, 105f / 255f, 255f / 255f);
                whiteBgGo.transform.Find("Up/Bg").gameObject.SetActive(false);
                Finish();
            }


        }

    }

    /// <summary>
    /// Vectrosity lines currently on screen; drawBundleLines and DestroyLines remove them.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every line that drawBundleLines creates.
    /// </summary>
    Vector2[] linePoints = new []{Vector2.zero, Vector2.zero};
    VectorLine line;

    /// <summary>
    /// Replaces all current lines with one line per object, running from 0.3 right of go to the
    /// left edge of each object's sprite, in blue at width 0.05.
    /// </summary>
    void drawBundleLines(List<GameObject> array, GameObject go)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = 0; i < array.Count; i++)
        {   
            linePoints[0] = new Vector2(go.transform.position.x + 0.3f, go.transform.position.y);
            linePoints[1] = new Vector2(array[i].transform.position.x - array[i].GetComponent<SpriteRenderer>().bounds.size.x / 2, array[i].transform.position.y);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(73f / 255f, 122f / 255f, 213f / 255f, 1f));
            line.Draw();
            ListLines.Add(line);
        }

            // On the first draw after DestroyLines resets draw, the Vectrosity canvas switches to
            // world space with sorting order 2, so the lines render in the scene among the
            // sprites.
            if (GameObject.Find("VectorCanvas") && draw == false)
            {
                draw = true;
                var goo = GameObject.Find("VectorCanvas");
                goo.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                goo.GetComponent<Canvas>().sortingOrder = 2;
            }

    }

    /// <summary>
    /// Blocks input, keeps the lines visible for 0.5 s, then removes them and lets the next
    /// drawBundleLines set up the canvas again.
    /// </summary>
    IEnumerator DestroyLines()
    {

        m_duringAnimation = true;

        yield return new UnityEngine.WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);

    }

    void Finish()
    {
        // A correct answer advances m_currentTest and reports progress, so the third correct
        // problem gives 3 / 5 = 0.6; a failure leaves the index as it is, so the rebuilt scene
        // shows the same problem.
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();

        }
    }

    /// <summary>
    /// Waits one second, then hands over to OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new UnityEngine.WaitForSeconds(1f);

        OnTestFinished();
    }


    void UpdatePlayerOnFailure()
    {

        // Forwards to the base class failure handling.
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying parentGo removes every object built for the problem before BuildSectionUI
        // builds the next one.
        UnityEngine.Object.Destroy(parentGo);
        UnityEngine.Object.Destroy(barBgGo);
        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the current problem from scratch and is ignored mid-animation; because
    /// m_currentTest is unchanged, the same numbers are rebuilt.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation == true)
        {
            return;
        }
        // Unity's object test is false for a null or destroyed GameObject, so the highlight is
        // only cleared when a confirmed key still exists.
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }


    GameObject m_iOSConfirmButton;
    GameObject m_confirmedResult;
    /// <summary>
    /// Whether the vector canvas has been set up for the current batch of lines; DestroyLines
    /// resets it.
    /// </summary>
    bool draw;

    void InitBarrier()
    {
    }
}
