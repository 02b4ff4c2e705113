/*
 * Runs a long-division-with-remainder exercise over four tests. In each test the learner picks
 * quotient digits column by column on a keypad, then enters the remainder. MouseActions routes
 * each committed press to MouseDown, which advances the column counter click_Num. ChangeDivision
 * checks each quotient digit and, when it is right, writes the product, difference and
 * brought-down rows. A wrong digit or the final remainder goes to the StartAnimation coroutine,
 * which for a wrong digit replays the step with place-value blocks and a grouping machine before
 * Finish reports the outcome. Per-test objects hang under parentGo, so NewTest can destroy them
 * and rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
/// <summary>
/// Relies on inherited members that are not declared here, such as p_player, p_assetBundle,
/// p_blocked, p_redo, p_statusBar, p_beaconMiddle and the status-update methods.
/// </summary>
public class LongDivisionWithRemainderLIManager : SectionManager
{
    /// <summary>
    /// Root of the per-test objects; moving it scrolls the whole exercise, and destroying it in
    /// NewTest clears a test.
    /// </summary>
    GameObject parentGo;
    /// <summary>
    /// Grouping machine built during the wrong-digit replay; each pass packs exactly divisor-many
    /// blocks into one.
    /// </summary>
    GameObject machineGo;
    /// <summary>
    /// Column of quotient slots for the current place value, one slot lit per unit of the digit the
    /// learner picked.
    /// </summary>
    GameObject buttonGo;
    /// <summary>
    /// Holder whose children are the current-place blocks, named "1" up to the partial dividend,
    /// which the machine draws from.
    /// </summary>
    GameObject cubeGo;
    /// <summary>
    /// Written-division layout: RightNum/1..3 hold the dividend digits for hundreds, tens and ones,
    /// UpNum/1..4 the quotient digits plus the remainder slot, and LeftNum the divisor.
    /// </summary>
    GameObject smallMapGo;

    GameObject barBgGo;

    /// <summary>
    /// Digit keypad; its children are named after the digits, and MouseDown reads those names as
    /// the answer.
    /// </summary>
    GameObject keyboardGo;
    /// <summary>
    /// Frame marking the quotient slot that the next key press fills; the keypad is always placed
    /// just above it.
    /// </summary>
    GameObject numOfBorderGo;
    /// <summary>
    /// Column cursor. BuildSectionUI sets it to the number of leading columns the dividend lacks (0
    /// for three digits, 1 for two), and MouseDown increments it before use, so 1 to 3 mean
    /// hundreds, tens and ones, and 4 means the remainder entry.
    /// </summary>
    int click_Num;
    /// <summary>
    /// Count of answers entered in this test; it decides how far below the dividend each new row of
    /// working lands.
    /// </summary>
    int down_Num;

    /// <summary>
    /// Remainder carried out of the last correctly solved column; multiplied by 10 it forms the
    /// front of the next partial dividend.
    /// </summary>
    int numOfCube;

    /// <summary>
    /// Lines drawn by the latest drawBundleLines call, kept so they can be destroyed together.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// Start and end point buffer refilled for every line that drawBundleLines builds.
    /// </summary>
    Vector2[] linePoints = new Vector2[2]{Vector2.zero, Vector2.zero};
    /// <summary>
    /// One divisor per test, indexed by m_currentTest.
    /// </summary>
    int[] leftNumArr;          
    /// <summary>
    /// One dividend per test, indexed by m_currentTest.
    /// </summary>
    int[] rightNumArr;         

    /// <summary>
    /// Index of the running test; only Finish advances it, and only on a correct result, so a
    /// failed test keeps the same numbers.
    /// </summary>
    int m_currentTest = 0;
    int m_maxTest = 4;                                         //最大测试次数
    bool m_currentTestIsCorrect;                                    //当前测试是否正确
    bool m_duringAnimation = false;                                 //动画过程中，无法点击最底下乘数是否正确
    /// <summary>
    /// Copied from GameController in InitGameVariables; level 0 gives two-digit dividends, any
    /// other level gives three-digit ones.
    /// </summary>
    private int m_currentLevel;


    /// <summary>
    /// Set while a key is highlighted by MouseEnter and cleared by MouseExit.
    /// </summary>
    bool m_isDown = false;

    /// <summary>
    /// Key currently highlighted; on tablets a release only commits if it lands on this same
    /// object.
    /// </summary>
    GameObject m_obj;

    GameObject Section_Prefab;
    GameObject m_iOSConfirmButton;
    /// <summary>
    /// When set, RedoCurrentTest takes its highlight off before resetting.
    /// </summary>
    GameObject m_confirmedResult;

    /// <summary>
    /// Text of the latest product (divisor times chosen digit), parented under its dividend column.
    /// </summary>
    GameObject go_js;
    /// <summary>
    /// Short line drawn to the left of the product row.
    /// </summary>
    GameObject go_jh;
    /// <summary>
    /// Underline between the product row and the difference row.
    /// </summary>
    GameObject go_fg;
    /// <summary>
    /// Copy of the next dividend digit brought down beside the difference.
    /// </summary>
    GameObject go_xyw;
    /// <summary>
    /// Text of the latest difference, that is the running remainder; MouseDown compares the
    /// remainder answer against it.
    /// </summary>
    GameObject go_c;

    VectorLine line;
    /// <summary>
    /// True once the vector canvas has been switched to world space; DestroyLines clears it so the
    /// next drawing call repeats the switch.
    /// </summary>
    bool draw = false;

    // Use this for initialization
    void Start()
    {
        // The order matters: BuildSectionUI reads Section_Prefab and rightNumArr[m_currentTest],
        // so the bundle must be loaded and the numbers drawn first.
        BuildCommonUI();

        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }
    void Update()
    {
    }
    protected override void LoadAssetBundle()
    {
        // Every template used later (BarBg, Division_4, Keyboard, Line, Machine, place-value
        // blocks, number sprites) is looked up by path under this one prefab.
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
    }
    //---------------------------------------------------------------------------------------------------
    protected override void InitGameVariables()
    {
        // Random.Range with int arguments excludes its upper bound, so divisors are 2 to 8, and
        // dividends are 10 to 99 on level 0 and 100 to 998 on other levels.
        m_currentLevel = GameController.Instance.currentLevel;
        leftNumArr = new int[m_maxTest];
        rightNumArr = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            leftNumArr[i] = Random.Range(2, 9);
            if (m_currentLevel == 0)
                rightNumArr[i] = Random.Range(10, 100);
            else
                rightNumArr[i] = Random.Range(100, 999);
        }
    }
    void InitAllfont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
    }
    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    protected override void BuildSectionUI()
    {
        // Puts the player sprite at the lower left and draws it above the section art.
        p_player.transform.position = new Vector3(-9f, -3.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section2_Bg");

        // Lets input through again for the new test; within this class only this line sets the
        // flag back to false.
        m_duringAnimation = false;
        // barBgGo is not parented under parentGo, so NewTest destroys it on its own.
        barBgGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);

        // A new test starts with no carry and no answered rows.
        numOfCube = 0;
        down_Num = 0;

        parentGo = new GameObject("Parent");
        smallMapGo = Instantiate(Section_Prefab.transform.Find("Division_4").gameObject);
        smallMapGo.transform.position = new Vector3(-3f, 2f, 0);
        // Splits the dividend into column digits and sets the starting column. For 347,
        // RightNum/1..3 show 3, 4, 7 and click_Num is 0. For 58, only RightNum/2 and /3 are
        // written and click_Num is 1, so the first answer goes into the tens column.
        if (rightNumArr[m_currentTest] >= 100)
        {
            click_Num = 0;
            smallMapGo.transform.Find("RightNum/1").GetComponent<TextMesh>().text = (rightNumArr[m_currentTest] / 100).ToString();
            smallMapGo.transform.Find("RightNum/2").GetComponent<TextMesh>().text = ((rightNumArr[m_currentTest] % 100) / 10).ToString();
        }
        else if (rightNumArr[m_currentTest] >= 10)
        {
            click_Num = 1;
            smallMapGo.transform.Find("RightNum/2").GetComponent<TextMesh>().text = ((rightNumArr[m_currentTest] % 100) / 10).ToString();            
        }
        else
        {
            click_Num = 2;            
        }
        // The ones digit is written whatever the dividend's length.
        smallMapGo.transform.Find("RightNum/3").GetComponent<TextMesh>().text = (rightNumArr[m_currentTest] % 10).ToString();

        smallMapGo.transform.Find("LeftNum").GetComponent<TextMesh>().text = leftNumArr[m_currentTest].ToString();
        smallMapGo.transform.parent = parentGo.transform;

        numOfBorderGo = Instantiate(Section_Prefab.transform.Find("NumOfBorder").gameObject);
        // Frames quotient slot click_Num + 1, the column that the next press fills; e.g. UpNum/2
        // for a two-digit dividend.
        numOfBorderGo.transform.position = smallMapGo.transform.Find("UpNum/" + (click_Num + 1).ToString()).position;
        numOfBorderGo.transform.parent = parentGo.transform;

        keyboardGo = Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
        keyboardGo.transform.parent = parentGo.transform;
        // Stacks the keypad above the frame: the frame's top edge, plus the arrow's height, plus
        // half the keypad's height, since the keypad's position is its centre.
        keyboardGo.transform.position = new Vector3(numOfBorderGo.transform.position.x, numOfBorderGo.transform.position.y + numOfBorderGo.transform.Find("FullBorder").GetComponent<SpriteRenderer>().bounds.size.y / 2 + keyboardGo.transform.Find("Arrow").GetComponent<SpriteRenderer>().bounds.size.y + keyboardGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);

    }
    // MOUSE ACTIONS -----------------------------------------------------------
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet touches emulate hover and click: a press highlights the key, a release on the
        // same key commits it, and leaving the key cancels it.
        if (eventString == "down")
            MouseEnter(sender);

        if (eventString == "up")
        {
            // A release over some other object is ignored, so sliding off a key never commits it.
            if (m_obj == sender)
            {
                MouseExit(sender);
                MouseDown(sender);
            }
        }
        if (eventString == "exit")
        {
            if (m_obj == sender)
            {
                MouseExit(sender);
            }
        }
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While an animation runs, every event is dropped, including redo and the base class
        // handling.
        if (m_duringAnimation == true)
            return;
        
        // The base class sees each event first and may set p_blocked.
        base.MouseActions(sender, eventString);

        if (p_blocked == true)
            return;

        // Redo is checked before the status-bar filter below, so it works even though the redo
        // button may sit in the status bar.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status-bar objects are handled only by the base class; they never reach the keypad
        // logic.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        if (ResourceManager.Instance.isTablet == true)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // On desktop, any event string other than enter or down removes the highlight.
            if (eventString == "enter")
                MouseEnter(sender);
            else if (eventString == "down")
                MouseDown(sender);
            else
                MouseExit(sender);
        }
    }
    void MouseDown(GameObject sender)
    {
        // Both counters advance before the check, so click_Num now names the column being answered
        // and 4 means the remainder.
        click_Num = click_Num + 1;
        down_Num = down_Num + 1;
        if (click_Num <= 3)
        {
            // Quotient digits for columns 1 to 3 go to ChangeDivision, which judges them and may
            // start the animation itself.
            ChangeDivision(sender);
          
        }
        else
        {
            // Key names are the digits themselves, so the remainder is checked as text against the
            // last difference; for 347 ÷ 5 the last difference is 2, and only key "2" is correct.
            if (sender.name == go_c.transform.GetComponent<TextMesh>().text)
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
            // StartAnimation runs both outcomes and ends in Finish.
            StartCoroutine(StartAnimation(sender));

        }
        
    }
    void MouseExit(GameObject sender)
    {
        m_isDown = false;
        m_obj = null;
        // Every key needs an "Enter" child that serves as its highlight; MouseEnter and MouseExit
        // toggle it.
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }
    void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        m_obj = sender;
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }



    /// <summary>
    /// Judges a quotient digit for column click_Num. The partial dividend is the carry times 10
    /// plus this column's dividend digit. The correct digit is that value divided by the divisor,
    /// and the new carry is the value minus divisor times the picked digit. For 347 ÷ 5: column 1
    /// gives 3, digit 0, carry 3; column 2 gives 34, digit 6, product 30, carry 4; column 3 gives
    /// 47, digit 9, product 45, carry 2.
    /// </summary>
    void ChangeDivision(GameObject sender)
    {
        int letfNum = leftNumArr[m_currentTest];
        int j_c = letfNum * int.Parse(sender.name);
        // x % 10^(4−k) / 10^(3−k) picks the dividend digit in column k (for 347, k = 2 gives 47 /
        // 10 = 4). % and / share precedence and bind left to right before the + and −.
        int c_c = numOfCube * 10 + rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 4 - click_Num) / (int)Mathf.Pow(10, 3 - click_Num) - j_c;
        int num = numOfCube * 10 + rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 4 - click_Num) / (int)Mathf.Pow(10, 3 - click_Num);
        // Integer division gives the only acceptable digit for this column.
        int tempNum = num / letfNum;

        // The picked digit is shown before judging, so a wrong digit stays visible during the
        // replay.
        smallMapGo.transform.Find("UpNum/" + (click_Num).ToString()).GetComponent<TextMesh>().text = sender.name;

        // A wrong digit returns before numOfCube or any row changes, so StartAnimation still sees
        // the carry from the previous column.
        if (int.Parse(sender.name) != tempNum)
        {
            m_currentTestIsCorrect = false;
            StartCoroutine(StartAnimation(sender));
            return;
        }
        // Unity's overloaded bool makes these checks false before the first correct step and after
        // NewTest has destroyed the previous test's rows.
        if (go_c)
        {
            go_c.transform.GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
        }

        if (go_xyw)
        {
            go_xyw.transform.GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
        }


        // Copies the quotient slot's text object for its font and style; only the text, colour and
        // position are changed.
        go_js = Instantiate(smallMapGo.transform.Find("UpNum/" + "1").gameObject);
        go_js.transform.GetComponent<TextMesh>().text = j_c.ToString();
        go_js.transform.GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
        // Rows step down by whole units per answer: the product sits 2·down_Num − 1 below the
        // dividend row. A two-digit product is centred between this column and the one to its
        // left.
        if (j_c < 10)
        {
            go_js.transform.position = new Vector3(smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).position.x,
                                                    smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).position.y - (down_Num * 2 - 1), 0);

        }
        else
        {
            go_js.transform.position = new Vector3((smallMapGo.transform.Find("RightNum/" + (click_Num).ToString()).position.x + smallMapGo.transform.Find("RightNum/" + (click_Num - 1).ToString()).position.x) / 2,
                                                    smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).position.y - (down_Num * 2 - 1), 0);
        }
        // Parenting to the dividend column means the row moves along when that column is shifted.
        go_js.transform.parent = smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).transform;

        go_jh = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
        go_jh.transform.localScale = new Vector3(0.4f, 1, 1);
        // Placed to the left of the product by twice its own width, on the same row.
        go_jh.transform.position = new Vector3(go_js.transform.position.x - go_jh.transform.GetComponent<SpriteRenderer>().bounds.size.x * 2,
                                                go_js.transform.position.y, 0);
        go_jh.transform.parent = go_js.transform;

        go_c = Instantiate(smallMapGo.transform.Find("UpNum/" + "1").gameObject);
        go_c.transform.GetComponent<TextMesh>().text = c_c.ToString();
        // The difference sits one unit under the product; a two-digit difference is centred
        // between this column and the next one to the right.
        if (c_c < 10)
        {
            go_c.transform.position = new Vector3(smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).position.x, smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).position.y - down_Num * 2, 0);
        }
        else
        {
            go_c.transform.position = new Vector3((smallMapGo.transform.Find("RightNum/" + (click_Num).ToString()).position.x + smallMapGo.transform.Find("RightNum/" + (click_Num + 1).ToString()).position.x) / 2, smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).position.y - down_Num * 2, 0);
        }
        go_c.transform.parent = go_js.transform;

        go_fg = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
        // c_c + j_c equals the partial dividend, so the underline is short (scale 0.5) under one
        // digit and wide (0.9) across two columns once that value reaches 10.
        if (c_c + j_c < 10)
        {
            go_fg.transform.position = new Vector3(go_c.transform.position.x, (go_c.transform.position.y + go_js.transform.position.y) / 2, 0);
            go_fg.transform.localScale = new Vector3(0.5f, 1, 1);
        }
        else
        {
            go_fg.transform.position = new Vector3((smallMapGo.transform.Find("RightNum/" + (click_Num).ToString()).position.x + smallMapGo.transform.Find("RightNum/" + (click_Num - 1).ToString()).position.x) / 2, (go_c.transform.position.y + go_js.transform.position.y) / 2, 0);
            go_fg.transform.localScale = new Vector3(0.9f, 1, 1);
        }

        go_fg.transform.parent = go_js.transform;



        // Brings the next dividend digit down beside the difference. It is drawn fully opaque,
        // while the used digits are dimmed to half alpha below.
        go_xyw = Instantiate(smallMapGo.transform.Find("RightNum/" + (click_Num + 1).ToString()).gameObject);
        go_xyw.transform.GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 1f);
        go_xyw.transform.position = new Vector3(smallMapGo.transform.Find("RightNum/" + (click_Num + 1).ToString()).position.x, go_c.transform.position.y, 0);
        go_xyw.transform.parent = smallMapGo.transform.Find("RightNum/" + (click_Num + 1).ToString()).transform;
        // The carry is stored only now, after the digit has been confirmed.
        numOfCube = c_c;

        // Moves the frame and keypad to the next slot and restacks the keypad by the same rule as
        // in BuildSectionUI. After column 3 the next slot is UpNum/4, the remainder, whose label
        // is shown.
        if (click_Num <= 3)
        {
            numOfBorderGo.transform.position = smallMapGo.transform.Find("UpNum/" + (click_Num + 1).ToString()).position;
            keyboardGo.transform.position = new Vector3(numOfBorderGo.transform.position.x, numOfBorderGo.transform.position.y + numOfBorderGo.transform.Find("FullBorder").GetComponent<SpriteRenderer>().bounds.size.y / 2 + keyboardGo.transform.Find("Arrow").GetComponent<SpriteRenderer>().bounds.size.y + keyboardGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
            smallMapGo.transform.Find("RightNum/" + (click_Num).ToString()).GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
            smallMapGo.transform.Find("RightNum/" + (click_Num + 1).ToString()).GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
            if (click_Num == 3)
            {
                smallMapGo.transform.Find("UpNum/Chinese").gameObject.SetActive(true);
                smallMapGo.transform.Find("UpNum/4").gameObject.SetActive(true);
            }
        }
        else
        {
            numOfBorderGo.SetActive(false);
            keyboardGo.SetActive(false);
        }
       
    }

    IEnumerator StartAnimation(GameObject sender)
    {
        // Blocks all input; this coroutine never clears the flag, so input stays off until
        // BuildSectionUI runs for the next test.
        m_duringAnimation = true;
        keyboardGo.SetActive(false);
        numOfBorderGo.SetActive(false);

        GameObject num_FullSprite;
        // The correct branch is only reached from MouseDown with click_Num 4, because
        // ChangeDivision starts this coroutine only for a wrong digit.
        if (m_currentTestIsCorrect == true)
        {

            if (click_Num == 4)
            {
                // The key's outline sprite marks the remainder slot. The matching fill sprite
                // slides in from the difference over 0.5 s, then both are hidden and the slot text
                // turns green.
                num_FullSprite = Instantiate(Section_Prefab.transform.Find("NumSprite/" + sender.name+ "/Full").gameObject);

                num_FullSprite.transform.position = smallMapGo.transform.Find("UpNum" + "/4" ).position;
                num_FullSprite.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                num_FullSprite.transform.GetComponent<SpriteRenderer>().color = Color.black;
                num_FullSprite.transform.parent = parentGo.transform;
                
                GameObject num_FillSprite = Instantiate(Section_Prefab.transform.Find("NumSprite/" + sender.name + "/Fill").gameObject);
                num_FillSprite.transform.position = go_c.transform.position;
                num_FillSprite.transform.localScale = new Vector3(0.6f, 0.65f, 1);
                num_FillSprite.transform.GetComponent<SpriteRenderer>().color = Color.black;
                num_FillSprite.transform.parent = parentGo.transform;
                iTween.MoveTo(num_FillSprite, iTween.Hash("position", num_FullSprite.transform.position, "easeType", "Linear", "time", 0.5f));    
                yield return new WaitForSeconds(0.5f);
                num_FullSprite.SetActive(false);
                num_FillSprite.SetActive(false);
                smallMapGo.transform.Find("UpNum/" + click_Num.ToString()).GetComponent<TextMesh>().text = sender.name;
                smallMapGo.transform.Find("UpNum/" + click_Num.ToString()).GetComponent<TextMesh>().color = new Vector4(0.13333334f, 1f, 0.47843137f, 1);
                yield return new WaitForSeconds(0.5f);  
            }
            // Scrolls the whole exercise to y = 2 over one second before reporting.
            iTween.MoveTo(parentGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 1));

            yield return new WaitForSeconds(1);

            Finish();
        }
        else
        {
            // Wrong quotient digit: replays the column with place-value blocks so the learner sees
            // how many groups of the divisor really fit.
            if (click_Num <= 3)
            {
                // Reveals the layout's line and spreads the tens and ones columns (dividend and
                // quotient digits) to make room for blocks.
                smallMapGo.transform.Find("Line").gameObject.SetActive(true);

                float x_t = smallMapGo.transform.Find("Line/Line").position.x;
                float x_o = smallMapGo.transform.Find("Line/Line").position.x + smallMapGo.transform.Find("Line/Line").GetComponent<SpriteRenderer>().bounds.size.x / 2 - 1;

                // A two-digit dividend has no hundreds column, so the spread uses the tens digit's
                // x and the line's centre as targets.
                if (rightNumArr[m_currentTest] < 100)
                {
                    x_t = smallMapGo.transform.Find("RightNum/2").position.x;
                    x_o = smallMapGo.transform.Find("Line/Line").position.x;
                }
                iTween.ScaleFrom(smallMapGo.transform.Find("Line").gameObject, iTween.Hash("x", 0, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(smallMapGo.transform.Find("RightNum/2").gameObject, iTween.Hash("x", x_t, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(smallMapGo.transform.Find("RightNum/3").gameObject, iTween.Hash("x", x_o, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(smallMapGo.transform.Find("UpNum/2").gameObject, iTween.Hash("x", x_t, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(smallMapGo.transform.Find("UpNum/3").gameObject, iTween.Hash("x", x_o, "easeType", "Linear", "time", 0.5f));

                yield return new WaitForSeconds(0.5f);

                // Lowers the layout by a column-dependent amount: 1.8 for hundreds, 1 for tens,
                // 0.8 for ones.
                if (click_Num == 1)
                {
                    iTween.MoveTo(smallMapGo, iTween.Hash("y", smallMapGo.transform.position.y - 1.8f, "easeType", "Linear", "time", 0.5f));
                }
                else if (click_Num == 2)
                {
                    iTween.MoveTo(smallMapGo, iTween.Hash("y", smallMapGo.transform.position.y - 1, "easeType", "Linear", "time", 0.5f));
                }
                else if (click_Num == 3)
                {
                    iTween.MoveTo(smallMapGo, iTween.Hash("y", smallMapGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5f));
                }

                yield return new WaitForSeconds(0.5f);

                List<GameObject> goList = new List<GameObject>();
                // Lifts the wrongly picked digit up and to the left in cyan; its start position
                // anchors the slot column below.
                GameObject upGo = smallMapGo.transform.Find("UpNum/" + click_Num.ToString()).gameObject;
                Vector3 upPoint = upGo.transform.position;
                upGo.transform.GetComponent<TextMesh>().color = new Vector4(0, 0.78431374f, 0.8627451f, 1f);
                iTween.MoveTo(upGo, iTween.Hash("x", upGo.transform.position.x - 1, "y", upGo.transform.position.y + 1, "easeType", "Linear", "time", 0.5f));

                yield return new WaitForSeconds(0.5f);

                // Picks the slot column for this place: hundreds for column 1, tens for 2, ones
                // for 3.
                if (click_Num == 1)
                {
                    buttonGo = Instantiate(Section_Prefab.transform.Find("Hundreds").gameObject);                    
                }
                else if (click_Num == 2)
                {
                    buttonGo = Instantiate(Section_Prefab.transform.Find("Tens").gameObject);                                       
                }
                else if (click_Num == 3)
                {
                    buttonGo = Instantiate(Section_Prefab.transform.Find("Ones").gameObject);
                }
                // Shifts the column by the gap between slot 1's bottom-left corner and the lifted
                // digit's old position, so that corner lands on it, 0.5 lower.
                float button_x = buttonGo.transform.position.x - (buttonGo.transform.Find("1/Enter").position.x - buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2 - upPoint.x);
                float button_y = buttonGo.transform.position.y - (buttonGo.transform.Find("1/Enter").position.y - buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.y / 2 - upPoint.y) - 0.5f;
                buttonGo.transform.position = new Vector3(button_x, button_y, 0);

                buttonGo.transform.Find("0").gameObject.SetActive(false);
                buttonGo.transform.Find("Bottom").gameObject.SetActive(false);
                buttonGo.transform.parent = parentGo.transform;

                // Lights one slot per unit of the picked digit and hides the rest; picking 5
                // lights slots 1 to 5 and hides 6 to 9.
                for (int i = 1; i < 10; i++)
                {
                    if (i <= int.Parse(sender.name))
                    {
                        buttonGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().enabled = false;;
                        buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
                        goList.Add(buttonGo.transform.Find(i.ToString() + "/Enter").gameObject);
                    }
                    else
                    {
                        buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
                    }
                }
                // Draws cyan lines from the lifted digit to each lit slot; drawBundleLines removes
                // them after half a second.
                drawBundleLines(goList, upGo, goList.Count, 0.2f, "2");
                
                DestroyLines();
                yield return new WaitForSeconds(0.5f);


                upGo.SetActive(false);

                GameObject FullLine = buttonGo.transform.Find("FullLine").gameObject;
                // Each slot is 0.35 units tall, the same step used to stack blocks, so the bar's
                // top sits 0.35 × digit above its bottom, with one marker per unit.
                FullLine.transform.Find("Top").position = new Vector3(FullLine.transform.Find("Bottom").position.x, FullLine.transform.Find("Bottom").position.y + 0.35f * int.Parse(sender.name), 0);
                for (int i = 1; i <= int.Parse(sender.name); i++)
                {
                    FullLine.transform.Find("Hight/" + i.ToString()).gameObject.SetActive(true);
                }
                // A zero pick has no slots, so its bar is hidden.
                if (sender.name == "0")
                {
                    FullLine.SetActive(false);
                }
                else
                {
                    FullLine.SetActive(true);
                }
                foreach (GameObject gg in goList)
                {
                    iTween.ColorTo(gg, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
                }

                yield return new WaitForSeconds(0.5f);


                GameObject c_go = null;
                // A carry from the previous column is first shown as blocks of that column's
                // place, to be exchanged for ten blocks each below. In column 1 the carry is
                // always 0.
                if (numOfCube != 0)
                {
                    goList = new List<GameObject>();
                    GameObject go1 = Instantiate(go_c);
                    go1.transform.position = go_c.transform.position;
                    go1.transform.GetComponent<TextMesh>().color = new Vector4(0, 0.78431374f, 0.8627451f, 1f);
                    // Drops a cyan copy of the carry text to y = −4, near the blocks that are
                    // built next.
                    iTween.MoveTo(go1, iTween.Hash("x", go1.transform.position.x - 1, "y", -4, "easeType", "Linear", "time", 0.5f));

                    yield return new WaitForSeconds(0.5f);

                    c_go = new GameObject("C_Go");
                    c_go.transform.parent = parentGo.transform;
                    // Blocks stand on the floor row y = −5.5, just right of the previous column.
                    Vector3 c_point = new Vector3(smallMapGo.transform.Find("RightNum/" + (click_Num - 1).ToString()).position.x + 0.2f, -5.5f, 0);
                    c_go.transform.position = c_point;
                    string c_name = null;

                    if (click_Num - 1 == 1)
                        c_name = "Hundreds";
                    else if (click_Num - 1 == 2)
                        c_name = "Tens";
                    else if (click_Num - 1 == 3)
                        c_name = "Ones";
                    // gg_x simplifies to c_point.x plus half the block width, so each block's left
                    // edge sits on c_point. The bottom edge rises 0.35 per block, and names run
                    // 1..numOfCube.
                    for (int i = 1; i <= numOfCube; i++)
                    {
                        GameObject gg = Instantiate(Section_Prefab.transform.Find(c_name + "/" + i.ToString() + "/Enter").gameObject);
                        gg.name = i.ToString();
                        gg.SetActive(true);
                        float gg_x = gg.transform.position.x - (gg.transform.position.x - gg.GetComponent<SpriteRenderer>().bounds.size.x / 2 - c_point.x);
                        float gg_y = gg.transform.position.y - (gg.transform.position.y - gg.GetComponent<SpriteRenderer>().bounds.size.y / 2 - c_point.y) + (i - 1) * 0.35f;
                        gg.transform.position = new Vector3(gg_x, gg_y, 0);
                        gg.transform.parent = c_go.transform;
                        goList.Add(gg);
                    }

                    drawBundleLines(goList, go1, goList.Count, 0.2f, "2");
                    yield return new WaitForSeconds(0.5f);
                    Destroy(go1);
                }

                // The same column-digit formula as in ChangeDivision, giving the dividend digit of
                // this column.
                int onesNum = rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 4 - click_Num) / (int)Mathf.Pow(10, 3 - click_Num);
                goList = new List<GameObject>();
                GameObject go2;
                // After at least one accepted answer, the digit to count is the brought-down copy;
                // on the very first answer it is the dividend digit itself.
                if(down_Num != 1)
                {
                    go2 = Instantiate(go_xyw);
                    go2.transform.position = go_xyw.transform.position;
                }
                else
                {
                    go2 = Instantiate(smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).gameObject);
                    go2.transform.position = smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).position;
                }
                go2.transform.GetComponent<TextMesh>().color = new Vector4(0, 0.78431374f, 0.8627451f, 1f);
                iTween.MoveTo(go2, iTween.Hash("x", go2.transform.position.x, "y", -4, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                GameObject c_go1 = new GameObject("c_Go");
                c_go1.transform.parent = parentGo.transform;
                // The current column's blocks stand 0.5 right of that column on the same floor
                // row.
                Vector3 c_poiot = new Vector3(smallMapGo.transform.Find("RightNum/" + click_Num.ToString()).position.x + 0.5f, -5.5f, 0);
                c_go1.transform.position = c_poiot;
                string c_name1 = null;
                
                
                if (click_Num == 1)
                    c_name1 = "Hundreds";
                else if (click_Num == 2)
                    c_name1 = "Tens";
                else if (click_Num == 3)
                    c_name1 = "Ones";

                // Builds onesNum blocks named 1..onesNum; the exchanged blocks below continue the
                // numbering from there.
                for (int i = 1; i <= onesNum; i++)
                {
                    GameObject gg = Instantiate(Section_Prefab.transform.Find(c_name1 + "/" + i.ToString() + "/Enter").gameObject);
                    gg.name = i.ToString();
                    gg.SetActive(true);
                    float gg_x = gg.transform.position.x - (gg.transform.position.x - gg.GetComponent<SpriteRenderer>().bounds.size.x / 2 - c_poiot.x);
                    float gg_y = gg.transform.position.y - (gg.transform.position.y - gg.GetComponent<SpriteRenderer>().bounds.size.y / 2 - c_poiot.y) + (i - 1) * 0.35f;
                    gg.transform.position = new Vector3(gg_x, gg_y, 0);
                    gg.transform.parent = c_go1.transform;
                    goList.Add(gg);
                }

                drawBundleLines(goList, go2, goList.Count, 0.2f, "2");
                yield return new WaitForSeconds(0.5f);
                Destroy(go2);

                // The machine's head shows the divisor, so each pass visibly takes that many
                // blocks.
                machineGo = Instantiate(Section_Prefab.transform.Find("Machine").gameObject);
                machineGo.transform.position = new Vector3(-6.6f, -3.8f, 0);

                machineGo.transform.Find("Head/Num").GetComponent<TextMesh>().text = leftNumArr[m_currentTest].ToString();

                // Sets the point's y scale to divisor × block height ÷ its current height. For
                // example, current height 2, block height 0.5 and divisor 4 give a scale of 1.
                float scale_y = machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.y / Section_Prefab.transform.Find("Hundreds/1").GetComponent<SpriteRenderer>().bounds.size.y;
                machineGo.transform.Find("Point/GameObject").transform.localScale = new Vector3(1, leftNumArr[m_currentTest] / scale_y, 0);
                machineGo.transform.parent = parentGo.transform;

                // Exchange step: each carried block of the higher place becomes ten blocks of this
                // place. Names continue after the onesNum blocks. With onesNum 4 and carry 3, the
                // carried blocks give names 5–14, 15–24 and 25–34, so the holder ends with 1..34.
                if (c_go)
                {
                    goList = new List<GameObject>();
                    if (click_Num == 2)
                    {
                        for (int i = 1; i <= numOfCube; i++)
                        {
                            float point_x = c_go.transform.Find(i.ToString()).position.x - c_go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2;
                            float point_y = c_go.transform.Find(i.ToString()).position.y - c_go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y / 2;


                            float original_width = Section_Prefab.transform.Find("Hundreds/1").GetComponent<SpriteRenderer>().bounds.size.x;
                            float original_hight = Section_Prefab.transform.Find("Hundreds/1").GetComponent<SpriteRenderer>().bounds.size.y;
                            float width = Section_Prefab.transform.Find("Hundreds/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x - original_width;
                            float hight = Section_Prefab.transform.Find("Hundreds/1/Enter").GetComponent<SpriteRenderer>().bounds.size.y - original_hight;

                            for (int j = 1; j <= 10; j++)
                            {
                                go2 = Instantiate(Section_Prefab.transform.Find("Tens/1/Enter").gameObject);
                                go2.SetActive(true);
                                float num1 = rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 4 - click_Num) / (int)Mathf.Pow(10, 3 - click_Num);
                                // For carried block i, j = 1..10 yields names from onesNum +
                                // 10(i−1) + 10 down to onesNum + 10(i−1) + 1; sorting order
                                // follows the same offsets.
                                go2.name = (num1 + (i - 1) * 10 + (11 - j)).ToString();
                                go2.GetComponent<SpriteRenderer>().sortingOrder = Section_Prefab.transform.Find("Tens/" + num1.ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder + (i - 1) * 10 + (11 - j);
                                // Tens pieces are laid diagonally across the highlight's extra
                                // width and height, one tenth per piece, starting from the hundred
                                // block's bottom-left corner.
                                go2.transform.position = new Vector3(point_x + original_width / 2 + (j - 0.5f) * (width / 10), point_y + original_hight / 2 + (j - 0.5f) * (hight / 10), 0);
                                go2.transform.parent = parentGo.transform;
                                goList.Add(go2);
                            }
                        }

                        foreach (Transform gg in c_go.transform)
                        {
                            iTween.ColorTo(gg.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
                        }
                        foreach (GameObject gg in goList)
                        {
                            iTween.ColorFrom(gg, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
                        }
                        // Waits slightly longer than the 0.5 s cross-fade. The new pieces are then
                        // moved under c_go1, so one holder holds every block numbered 1 up to the
                        // partial dividend.
                        yield return new WaitForSeconds(0.6f);
                        Destroy(c_go);

                        foreach (GameObject gg in goList)
                        {
                            gg.transform.parent = c_go1.transform;
                        }


                    }
                    else if (click_Num == 3)
                    {

                        for (int i = 1; i <= numOfCube; i++)
                        {
                            float point_x = c_go.transform.Find(i.ToString()).position.x - c_go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2;
                            float point_y = c_go.transform.Find(i.ToString()).position.y - c_go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y / 2;


                            float original_width = Section_Prefab.transform.Find("Tens/1").GetComponent<SpriteRenderer>().bounds.size.x;
                            float original_hight = Section_Prefab.transform.Find("Tens/1").GetComponent<SpriteRenderer>().bounds.size.y;
                            float width = Section_Prefab.transform.Find("Tens/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x - original_width;
                            float hight = Section_Prefab.transform.Find("Tens/1/Enter").GetComponent<SpriteRenderer>().bounds.size.y - original_hight;

                            for (int j = 1; j <= 10; j++)
                            {
                                go2 = Instantiate(Section_Prefab.transform.Find("Ones/1/Enter").gameObject);
                                go2.SetActive(true);
                                float num1 = rightNumArr[m_currentTest] % (int)Mathf.Pow(10, 4 - click_Num) / (int)Mathf.Pow(10, 3 - click_Num);
                                go2.name = (num1 + (i - 1) * 10 + (11 - j)).ToString();
                                go2.GetComponent<SpriteRenderer>().sortingOrder = Section_Prefab.transform.Find("Ones/" + num1.ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder + (i - 1) * 10 + (11 - j);
                                // Ones pieces are spread left to right across the ten rod's width;
                                // j = 1 lands at the right end.
                                go2.transform.position = new Vector3(point_x + original_width / 10 * (10 - j) + (original_width / 10 + width) / 2, point_y + (original_hight + hight) / 2, 0);
                                go2.transform.parent = parentGo.transform;
                                goList.Add(go2);
                            }
                        }

                        foreach (Transform gg in c_go.transform)
                        {
                            iTween.ColorTo(gg.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
                        }
                        foreach (GameObject gg in goList)
                        {
                            iTween.ColorFrom(gg, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
                        }
                        yield return new WaitForSeconds(0.6f);
                        Destroy(c_go);
                        foreach (GameObject gg in goList)
                        {
                            gg.transform.parent = c_go1.transform;
                        }
                    }
                }

                // The partial dividend again, e.g. 34 for the tens column of 347 ÷ 5.
                int num = numOfCube * 10 + onesNum;
                GameObject c_downGo = null;
                GameObject c_downFGo = null;
                GameObject xyw_downGo = null;
                GameObject xyw_downFGo = null;
                GameObject j_downGo = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
                j_downGo.transform.parent = parentGo.transform;
                j_downGo.transform.localScale = new Vector3(0.4f, 1, 1);
                // Prepares blank product digits one unit under the current difference row, tens
                // digit under go_c and ones digit under go_xyw, plus hidden underlines; the loop
                // fills them group by group.
                if (down_Num > 1)
                {
                    c_downGo = Instantiate(go_c);
                    c_downGo.transform.position = new Vector3(go_c.transform.position.x, go_c.transform.position.y - 1, 0);
                    c_downGo.transform.GetComponent<TextMesh>().text = null;
                    c_downGo.transform.parent = parentGo.transform;

                    c_downFGo = Instantiate(go_fg);
                    c_downFGo.transform.position = new Vector3(go_fg.transform.position.x, c_downGo.transform.position.y - 0.5f, 0);
                    c_downFGo.transform.parent = parentGo.transform;
                    c_downFGo.SetActive(false);

                    xyw_downGo = Instantiate(go_xyw);
                    xyw_downGo.transform.position = new Vector3(go_xyw.transform.position.x, go_xyw.transform.position.y - 1, 0);
                    xyw_downGo.transform.GetComponent<TextMesh>().text = null;
                    xyw_downGo.transform.parent = parentGo.transform;


                    xyw_downFGo = Instantiate(go_fg);
                    xyw_downFGo.transform.position = new Vector3(go_xyw.transform.position.x, go_xyw.transform.position.y - 1.5f, 0);
                    xyw_downFGo.transform.parent = parentGo.transform;
                    xyw_downFGo.SetActive(false);

                    j_downGo.transform.position = new Vector3(c_downGo.transform.position.x - 0.8f, c_downGo.transform.position.y, 0);
                }
                else if (down_Num == 1)
                {
                    xyw_downGo = Instantiate(smallMapGo.transform.Find("RightNum/" + (click_Num).ToString()).gameObject);
                    xyw_downGo.transform.position = new Vector3(smallMapGo.transform.Find("RightNum/" + (click_Num).ToString()).position.x, smallMapGo.transform.Find("RightNum/1").position.y - 1, 0);
                    xyw_downGo.transform.GetComponent<TextMesh>().text = null;
                    xyw_downGo.transform.parent = parentGo.transform;

                    xyw_downFGo = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
                    xyw_downFGo.transform.localScale = new Vector3(0.5f, 1, 0);
                    xyw_downFGo.transform.position = new Vector3(xyw_downGo.transform.position.x, xyw_downGo.transform.position.y - 0.5f, 0);
                    xyw_downFGo.transform.parent = parentGo.transform;
                    xyw_downFGo.SetActive(false);

                    j_downGo.transform.position = new Vector3(xyw_downGo.transform.position.x - 0.8f, xyw_downGo.transform.position.y, 0);
                }

                cubeGo = c_go1;
                // One pass per full group of divisor blocks, num / divisor passes in total; 34 ÷ 5
                // gives 6.
                for (int i = 0; i < num / leftNumArr[m_currentTest]; i++)
                {
                    float bottom_x = machineGo.transform.Find("Point/GameObject").position.x + machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.x / 2;
                    float bottom_y = machineGo.transform.Find("Point/GameObject").position.y - machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2;
                    GameObject go = new GameObject("P_Cube");
                    go.transform.position = new Vector3(bottom_x, bottom_y, 0);
                    go.transform.parent = parentGo.transform;

                    for (int j = 0; j < leftNumArr[m_currentTest]; j++)
                    {
                        // Takes the highest-numbered remaining blocks: for 34 and divisor 5, pass
                        // 0 takes 34..30 and pass 1 takes 29..25.
                        GameObject gg = cubeGo.transform.Find((num - i * leftNumArr[m_currentTest] - j).ToString()).gameObject;

                        iTween.MoveTo(gg, iTween.Hash("x", bottom_x + gg.GetComponent<SpriteRenderer>().bounds.size.x / 2, "y", bottom_y + gg.GetComponent<SpriteRenderer>().bounds.size.y / 2 + (leftNumArr[m_currentTest] - 1 - j) * 0.35f, "easeType", "Linear", "time", 0.5f));
                        // Renames each block by its stack height, 0 at the bottom, so the loops
                        // below can reposition it from its name alone.
                        gg.name = (leftNumArr[m_currentTest] - 1 - j).ToString();
                        gg.transform.parent = go.transform;
                    }

                    yield return new WaitForSeconds(0.6f);
                    if (c_downGo)
                    {
                        // Shows the running product after each group: tens digit a (only when
                        // above 0), ones digit b. With divisor 7, the second group shows 1 and 4.
                        int a = (i + 1) * leftNumArr[m_currentTest] / 10;
                        if (a > 0)
                        {
                            c_downGo.transform.GetComponent<TextMesh>().text = a.ToString();
                        }
                    }
                    int b = (i + 1) * leftNumArr[m_currentTest] % 10;
                    xyw_downGo.transform.GetComponent<TextMesh>().text = b.ToString();

                    // Swaps the stack through the column's two merge sprites for 0.1 s each.
                    // Positions are recomputed because sprite bounds change with the sprite.
                    foreach (Transform child in go.transform)
                    {
                        child.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite/" + click_Num.ToString() + "_1").GetComponent<SpriteRenderer>().sprite;
                        child.transform.position = new Vector3(bottom_x + child.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y + child.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + int.Parse(child.name) * 0.35f, 0);
                    }
                    yield return new WaitForSeconds(0.1f);
                    foreach (Transform child in go.transform)
                    {
                        child.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite/" + click_Num.ToString() + "_2").GetComponent<SpriteRenderer>().sprite;
                        child.transform.position = new Vector3(bottom_x + child.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y + child.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + int.Parse(child.name) * 0.35f, 0);
                    }
                    yield return new WaitForSeconds(0.1f);

                    // Squashes the group to zero width, then removes it.
                    iTween.ScaleTo(go, iTween.Hash("x", 0, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    Destroy(go);

                    // Rocks the head and point by ±10° and the body the opposite way, 0.2 s per
                    // step, ending upright.
                    float time = 0.2f;
                    float rotate_z = 10f;
                    StartCoroutine(MachineGoAnimation(rotate_z, time, "1"));
                    yield return new WaitForSeconds(time);
                    StartCoroutine(MachineGoAnimation(-rotate_z, time, "2"));
                    yield return new WaitForSeconds(time);
                    StartCoroutine(MachineGoAnimation(rotate_z, time, "3"));
                    yield return new WaitForSeconds(time);
                    StartCoroutine(MachineGoAnimation(-rotate_z, time, "4"));
                    yield return new WaitForSeconds(time);
                    StartCoroutine(MachineGoAnimation(0, time, "1"));
                    yield return new WaitForSeconds(time);

                    float bottom_x1 = machineGo.transform.Find("Head/Point").position.x;
                    float bottom_y1 = machineGo.transform.Find("Head/Point").position.y;
                    // The merged block emerges turned 90° inside a copy of the head's point whose
                    // y scale grows from 0 to 1, so it appears to slide out. Its sort order is 20
                    // above its target slot so it draws on top.
                    go = Instantiate(Section_Prefab.transform.Find("Sprite/" + click_Num.ToString() + "_2").gameObject);
                    go.GetComponent<SpriteRenderer>().sortingOrder = buttonGo.transform.Find((i + 1).ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder + 20;
                    GameObject go1 = Instantiate(machineGo.transform.Find("Head/Point").gameObject);
                    go1.transform.position = machineGo.transform.Find("Head/Point").position;
                    go.transform.parent = go1.transform;
                    go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
                    go.transform.eulerAngles = new Vector3(0, 0, 90);
                    go1.transform.localScale = new Vector3(1, 0, 1);
                    iTween.ScaleTo(go1, iTween.Hash("y", 1, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    yield return new WaitForSeconds(0.3f);

                    go.transform.parent = parentGo.transform;
                    Destroy(go1);
                    go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite/" + click_Num.ToString() + "_1").GetComponent<SpriteRenderer>().sprite;
                    go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                    yield return new WaitForSeconds(0.1f);
                    go.transform.GetComponent<SpriteRenderer>().sprite = buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().sprite;
                    go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                    yield return new WaitForSeconds(0.1f);

                    // Flies the block up to y near 5 at x = −4 while turning it upright, then over
                    // the slot's column, then down into slot i + 1.
                    iTween.MoveTo(go, iTween.Hash("y", 5f - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, "x", -4f, "easeType", "Linear", "time", 0.5f));
                    iTween.RotateTo(go, iTween.Hash("z", 0, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    iTween.MoveTo(go, iTween.Hash("x", buttonGo.transform.Find((i + 1).ToString() + "/Enter").position.x, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.7f);
                    iTween.MoveTo(go, iTween.Hash("position", buttonGo.transform.Find((i + 1).ToString() + "/Enter").position, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);

                    // Raises the bar's bottom one slot and hides that slot's marker; once the
                    // picked count is filled, the whole bar is hidden.
                    buttonGo.transform.Find("FullLine/Bottom").position = new Vector3(buttonGo.transform.Find("FullLine/Bottom").position.x, buttonGo.transform.Find("FullLine/Bottom").position.y + 0.35f, 0);
                    buttonGo.transform.Find("FullLine/Hight/" + (i + 1).ToString()).gameObject.SetActive(false);
                    if (i + 1 == int.Parse(sender.name))
                    {
                        buttonGo.transform.Find("FullLine").gameObject.SetActive(false);
                    }

                    // More groups fit than the picked digit, so the pick was too small. The extra
                    // block flashes red twice and drops, and the test fails. Together with the two
                    // checks below, this means every wrong pick ends in Finish: too small triggers
                    // at pass i = pick, too large at the last pass or, with no full group, after
                    // the loop.
                    if (i >= int.Parse(sender.name))
                    {
                        go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.39215687f, 0.23137255f, 1f);
                        yield return new WaitForSeconds(0.2f);
                        go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                        yield return new WaitForSeconds(0.2f);
                        go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 0.39215687f, 0.23137255f, 1f);
                        yield return new WaitForSeconds(0.2f);
                        go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                        yield return new WaitForSeconds(0.2f);

                        m_currentTestIsCorrect = false;
                        iTween.MoveTo(go, iTween.Hash("y", -5f + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 1f));
                        iTween.MoveTo(parentGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 1f));

                        yield return new WaitForSeconds(1);

                        m_currentTestIsCorrect = false;
                        // Moves the beacon to the extra block's left edge.
                        p_beaconMiddle.transform.position = new Vector3(go.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0, 0);

                        Finish();

                        yield break;
                    }

                    // Last full group placed but slots remain, so the pick was too large; the
                    // underlines appear and the unfilled bar drops.
                    if (i == num / leftNumArr[m_currentTest] - 1 && i + 1 < int.Parse(sender.name))
                    {
                        xyw_downFGo.SetActive(true);
                        if (click_Num != 1 && c_downFGo)
                        {
                            c_downFGo.SetActive(true);
                        }
                        yield return new WaitForSeconds(0.5f);

                        // Moves the bar down by how far its bottom sits above y = −5.5, so its
                        // bottom lands on the floor row.
                        iTween.MoveTo(buttonGo.transform.Find("FullLine").gameObject, iTween.Hash("y", buttonGo.transform.Find("FullLine").position.y - (buttonGo.transform.Find("FullLine/Bottom").position.y - -5.5f), "easeType", "Linear", "time", 1f));

                        iTween.MoveTo(parentGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 1f));

                        yield return new WaitForSeconds(1);

                        m_currentTestIsCorrect = false;
                        p_beaconMiddle.transform.position = new Vector3(buttonGo.transform.Find("1/Enter").position.x - buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0, 0);

                        Finish();

                        yield break;
                    }
                }
                // Not even one group fits (e.g. 3 ÷ 5), so the product is written as 0 and the bar
                // of wrongly picked slots drops.
                if (num / leftNumArr[m_currentTest] == 0)
                {

                    xyw_downGo.transform.GetComponent<TextMesh>().text = "0";

                    xyw_downFGo.SetActive(true);
                    yield return new WaitForSeconds(0.5f);

                    iTween.MoveTo(buttonGo.transform.Find("FullLine").gameObject, iTween.Hash("y", buttonGo.transform.Find("FullLine").position.y - (buttonGo.transform.Find("FullLine/Bottom").position.y - -5.5f), "easeType", "Linear", "time", 1));

                    iTween.MoveTo(parentGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 1));

                    yield return new WaitForSeconds(1);
					m_currentTestIsCorrect = false;
                    p_beaconMiddle.transform.position = new Vector3(buttonGo.transform.Find("1/Enter").position.x - buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0, 0);
                    Finish();
                    yield break;
                }
            }
            else if (click_Num == 4)
            {
                num_FullSprite = Instantiate(Section_Prefab.transform.Find("NumSprite/" + sender.name + "/Full").gameObject);

                num_FullSprite.transform.position = smallMapGo.transform.Find("UpNum" + "/4").position;
                num_FullSprite.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                num_FullSprite.transform.GetComponent<SpriteRenderer>().color = Color.black;
                num_FullSprite.transform.parent = parentGo.transform;

                yield return new WaitForSeconds(0.2f);

                iTween.MoveTo(num_FullSprite, iTween.Hash("y", -4.8f, "easeType", "Linear", "time", 1));

                iTween.MoveTo(parentGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 1));

                yield return new WaitForSeconds(1);
				m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(num_FullSprite.transform.position.x, 0, 0);
                Finish();
                yield break;
            }
        }
    }

    void drawBundleLines(List<GameObject> array, GameObject go, int num, float num1, string type)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            // Clears the previous set of lines before new ones are drawn.
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        // Draws num lines from a point num1 right of go. Type "1" ends at each target's top
        // centre; any other type ends at its bottom-left corner raised 0.2.
        for (int i = 0; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x + num1, go.transform.position.y);

            if (type == "1")
                linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            else
                linePoints[1] = new Vector2(array[i].transform.position.x - array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, array[i].transform.position.y - array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 0.2f);
            
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(0, 0.78431374f, 0.8627451f, 1f));
            line.Draw();
            ListLines.Add(line);
        }

        // Switches the vector canvas to world space with sort order 50, at most once until
        // DestroyLines resets draw.
        if (GameObject.Find("VectorCanvas") && draw == false)
        {
            draw = true;

            GameObject c = GameObject.Find("VectorCanvas");
            c.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            c.GetComponent<Canvas>().sortingOrder = 50;
        }
        // Lines remove themselves half a second later.
        StartCoroutine(DestroyLines());
    }
    IEnumerator DestroyLines()
    {
        // Also sets the input block, so input stays off while lines are shown.
        m_duringAnimation = true;

        yield return new WaitForSeconds(0.5f);

        draw = false;
        VectorLine.Destroy(ListLines);
    }
    /// <summary>
    /// One rocking step of the machine: head and point turn to rotate_z, the body to −rotate_z, and
    /// only the Pipe child named name is shown. Callers do not wait on it; they wait the same time
    /// themselves.
    /// </summary>
    IEnumerator MachineGoAnimation(float rotate_z, float time, string name)
    {
        iTween.RotateTo(machineGo.transform.Find("Head").gameObject, iTween.Hash("z", rotate_z, "easeType", "Linear", "time", time));
        iTween.RotateTo(machineGo.transform.Find("Body").gameObject, iTween.Hash("z", -rotate_z, "easeType", "Linear", "time", time));
        iTween.RotateTo(machineGo.transform.Find("Point").gameObject, iTween.Hash("z", rotate_z, "easeType", "Linear", "time", time));
        foreach (Transform child in machineGo.transform.Find("Pipe"))
        {
            if (child.name == name)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
        yield return new WaitForSeconds(time);
    }

    void Finish()
    {
        // On success the test index advances, and progress is its share of m_maxTest: after the
        // first test 1 / 4 = 0.25.
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest = m_currentTest + 1;
            float statusBarProgress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(statusBarProgress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second, then hands over to OnTestFinished.
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
    //---------------------------------------------------------------------------------------------------
    private void UpdatePlayerOnFailure()
    {
        // A private method hiding the base one that only forwards to it.
        base.UpdatePlayerOnFailure();
    }
    //---------------------------------------------------------------------------------------------------
    //                                            NEW STUFF
    //---------------------------------------------------------------------------------------------------
    protected override void NewTest()
    {
        // Destroying the root removes the layout, keypad, slot column, machine and blocks parented
        // under it; the bar background is separate.
        Destroy(parentGo);
        Destroy(barBgGo);

        BuildSectionUI();
    }
    //---------------------------------------------------------------------------------------------------
    void RedoCurrentTest()
    {
        // Redo is refused while an animation runs.
        if (m_duringAnimation == true)
            return;

        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        // Resets without advancing m_currentTest, so the same divisor and dividend are rebuilt.
        m_currentTestIsCorrect = false;
        NewTest();
    }
    //---------------------------------------------------------------------------------------------------
    void InitBarrier()
    {
    }
}
