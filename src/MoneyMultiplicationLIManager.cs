/*
 * Runs a column-by-column multiplication drill. A number shown on a white board is multiplied by a
 * single digit, one place value per key press, and coin sprites act out the arithmetic.
 * InitGameVariables draws five operand pairs for the current level, and BuildSectionUI lays out
 * the board, the answer columns and the keyboard for the test at m_currentTest. Each digit key
 * press runs StartAnimation, which stacks the upper digit's coins once per unit of the multiplier,
 * adds the carry coins from jwNum, trades each ten for one coin of the next column and compares
 * the typed digit with the units digit of the total. A correct column updates jwNum and reopens
 * the keyboard on the next column; a wrong digit, or the last column answered correctly, ends the
 * test through Finish. While the stacks are on screen, Update redraws lines from the multiplier to
 * each stack through drawBundleLines, and m_duringAnimation keeps input closed until a column is
 * done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

/// <summary>
/// Holds the board objects for one test plus the per-column state (clickNum, jwNum, jwGo) that
/// StartAnimation carries from one column to the next; BuildSectionUI resets that state and NewTest
/// discards the board by destroying parentGo.
/// </summary>
public class MoneyMultiplicationLIManager : SectionManager
{
    /// <summary>
    /// Root of every object built for the current test, so destroying it in NewTest clears the
    /// board, coins and keyboard together.
    /// </summary>
    private GameObject parentGo;
    private GameObject barBgGo;
    private GameObject whiteBgGo;
    /// <summary>
    /// Answer columns copied from the prefab's SP object; each column has slots named 0 to 9, and
    /// its slot 1 sprite is the coin template for that column's place value.
    /// </summary>
    private GameObject spGo;
    private GameObject numBorderGo;
    private GameObject keyboardGo;
    /// <summary>
    /// Number of digits entered in the current test. For levels 0 and 1 the column slot is clickNum
    /// + 2 (3 = units, 4 = tens, 5 = hundreds); for levels 2 and 3 it is clickNum itself.
    /// </summary>
    private int clickNum;
    /// <summary>
    /// Carry into the current column, set to the previous column's total divided by 10 after a
    /// correct answer; e.g. a total of 23 leaves 2.
    /// </summary>
    private int jwNum;
    /// <summary>
    /// Text object showing the carry digit under the next upper digit; it is cloned and flown to
    /// the coins when that column is animated.
    /// </summary>
    private GameObject jwGo;
    /// <summary>
    /// While true, Update redraws the lines from _go to every stack in allMoneyList each frame.
    /// </summary>
    private bool _isDraw;
    /// <summary>
    /// Moving copy of the multiplier digit that the drawn lines start from.
    /// </summary>
    private GameObject _go;
    /// <summary>
    /// One coin stack per unit of the multiplier; replaced with a new list at the start of each
    /// StartAnimation.
    /// </summary>
    private List<GameObject> allMoneyList = new List<GameObject>();
    /// <summary>
    /// Operands for the tests, indexed by m_currentTest; filled once in InitGameVariables, so a
    /// redo replays the same pair.
    /// </summary>
    private int[] upNumArr;
    private int[] middleNumArr;

    /// <summary>
    /// Set by MouseEnter and cleared by MouseExit together with m_obj.
    /// </summary>
    private bool m_isDown;
    /// <summary>
    /// Key currently pressed or hovered; on tablets a release or exit only counts when it happens
    /// on this same key.
    /// </summary>
    private GameObject m_obj;
    private GameObject Section_Prefab;
    /// <summary>
    /// Lines created by drawBundleLines in the current frame; they are destroyed and recreated on
    /// every call.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// Index of the test on screen; Finish advances it only after a passed test.
    /// </summary>
    private int m_currentTest;
    public MoneyMultiplicationLIManager()
    {

    }

    // Use this for initialization
    void Start()
    {
        // Order matters: InitAllfont edits Section_Prefab, which LoadAssetBundle must load first,
        // and BuildSectionUI reads the operand arrays that InitGameVariables fills.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();

    }

    /// <summary>
    /// Tests per section; sizes the operand arrays and is the divisor of the progress passed to the
    /// status bar in Finish.
    /// </summary>
    private int m_maxTest = 5;
    /// <summary>
    /// Becomes true only when the last column is answered correctly, so Finish counts a test as
    /// passed only when every column was right.
    /// </summary>
    private bool m_currentTestIsCorrect = false;

    /// <summary>
    /// Blocks MouseActions and RedoCurrentTest. StartAnimation and DestroyLines set it; only
    /// BuildSectionUI or a correct answer in a column that is not the last clears it.
    /// </summary>
    private bool m_duringAnimation = false;

    private int m_currentLevel;

    // Update is called once per frame
    void Update()
    {
        // Nothing is redrawn while the base class reports p_blocked.
        if (!p_blocked)
            if (_isDraw)
                drawBundleLines(allMoneyList, _go);
    }

    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
    }

    protected override void InitGameVariables()
    {
        // The level chosen elsewhere decides the operand ranges, the board layout and the number
        // of columns.
        m_currentLevel = GameController.Instance.currentLevel;

        upNumArr = new int[m_maxTest];
        middleNumArr = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Level 0: multiplier 2 to 9 (integer Random.Range excludes its upper bound). Above 5
            // the upper number is fixed at 11; otherwise each digit is drawn from 1 to 6 minus the
            // multiplier, so no digit product exceeds 9 and no carry arises. E.g. multiplier 3
            // allows digits 1 to 3, and 3 × 3 = 9.
            if (m_currentLevel == 0)
            {
                middleNumArr[i] = Random.Range(2, 10);
                if (middleNumArr[i] > 5)
                    upNumArr[i] = 11;
                else
                    upNumArr[i] = Random.Range(1, 7 - middleNumArr[i]) * 10 + Random.Range(1, 7 - middleNumArr[i]);
            }
            else if (m_currentLevel == 1)
            {
                // Level 1: any two-digit number times 2 to 9, so carries occur and the product can
                // reach three digits (99 × 9 = 891).
                upNumArr[i] = Random.Range(10, 100);
                middleNumArr[i] = Random.Range(2, 10);
            }
            else if (m_currentLevel == 2)
            {
                // Level 2: multiplier 2 to 4 and four digits each from 1 to 6 minus the
                // multiplier, so every column product is below 10; e.g. multiplier 4 gives digits
                // 1 or 2 and at most 8.
                middleNumArr[i] = Random.Range(2, 5);
                upNumArr[i] = Random.Range(1, 7 - middleNumArr[i]) * 1000 + Random.Range(1, 7 - middleNumArr[i]) * 100 + Random.Range(1, 7 - middleNumArr[i]) * 10 + Random.Range(1, 7 - middleNumArr[i]);
            }
            else if (m_currentLevel == 3)
            {
                // Level 3: a four-digit number below 10000 divided by the multiplier. E.g.
                // multiplier 9 gives 1000 to 1110 and at most 9990, so carries can occur between
                // columns but the thousands column never reaches 10.
                middleNumArr[i] = Random.Range(2, 10);
                upNumArr[i] = Random.Range(1000, 10000 / middleNumArr[i]);
            }
        }
    }

    /// <summary>
    /// Sets the font on the loaded prefab itself before any Keyboard copy is made, so every
    /// instance built later inherits it; the renderer's material is switched to the font's material
    /// so the glyph texture matches.
    /// </summary>
    private void InitAllfont()
    {
        Font myFontChinese = ResourceManager.Instance.defaultChineseFont;
        Section_Prefab.transform.Find("Keyboard/Chinese").GetComponent<TextMesh>().font = myFontChinese;
        Section_Prefab.transform.Find("Keyboard/Chinese").GetComponent<MeshRenderer>().material = myFontChinese.material;
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, -3.7f, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section2_Bg");

        // Reset per-test state; NewTest reruns this method, so every new or redone test starts
        // from the first column with no carry.
        m_duringAnimation = false;

        clickNum = 0;
        _isDraw = false;
        jwNum = 0;

        parentGo = new GameObject("Parent");

        whiteBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
        whiteBgGo.transform.parent = parentGo.transform;

        // Levels 0 and 1 use a two-digit layout. Slots 3 and 4 move onto the positions of slots 1
        // and 2, slot 5 sits 0.6 further left for the hundreds, and the money and multiply signs
        // take the freed places. Up/4 gets the tens digit and Up/3 the units, e.g. 47 gives 4 and
        // 7.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            whiteBgGo.transform.Find("Up/Money").position = whiteBgGo.transform.Find("Up/4").position;
            whiteBgGo.transform.Find("Middle/Multiply").position = new Vector3(whiteBgGo.transform.Find("Up/5").position.x, whiteBgGo.transform.Find("Middle/Multiply").position.y, 0f);

            whiteBgGo.transform.Find("Up/5").position = new Vector3(whiteBgGo.transform.Find("Up/2").position.x - 0.6f, whiteBgGo.transform.Find("Up/5").position.y, 0f);
            whiteBgGo.transform.Find("Up/4").position = whiteBgGo.transform.Find("Up/2").position;
            whiteBgGo.transform.Find("Up/3").position = whiteBgGo.transform.Find("Up/1").position;
            whiteBgGo.transform.Find("Up/4").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] / 10).ToString();
            whiteBgGo.transform.Find("Up/3").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] % 10).ToString();
            whiteBgGo.transform.Find("Middle/1").GetComponent<TextMesh>().text = middleNumArr[m_currentTest].ToString();
            whiteBgGo.transform.Find("Down/5").position = new Vector3(whiteBgGo.transform.Find("Down/2").position.x - 0.6f, whiteBgGo.transform.Find("Down/5").position.y, 0f);
            whiteBgGo.transform.Find("Down/4").position = whiteBgGo.transform.Find("Down/2").position;
            whiteBgGo.transform.Find("Down/3").position = whiteBgGo.transform.Find("Down/1").position;
        }
        else
        {
            // Levels 2 and 3 show all four digits, thousands in Up/4 down to units in Up/1, with
            // the point shown; the keyboard labels treat Up/1 as the hundredths, so 1234 reads as
            // 12.34.
            whiteBgGo.transform.Find("Up/4").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] / 1000).ToString();
            whiteBgGo.transform.Find("Up/3").GetComponent<TextMesh>().text = ((upNumArr[m_currentTest] % 1000) / 100).ToString();
            whiteBgGo.transform.Find("Up/2").GetComponent<TextMesh>().text = ((upNumArr[m_currentTest] % 100) / 10).ToString();
            whiteBgGo.transform.Find("Up/1").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] % 10).ToString();
            whiteBgGo.transform.Find("Up/Point").gameObject.SetActive(true);
            whiteBgGo.transform.Find("Middle/1").GetComponent<TextMesh>().text = middleNumArr[m_currentTest].ToString();
        }
        
        barBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        barBgGo.transform.parent = parentGo.transform;

        spGo = GameObject.Instantiate(Section_Prefab.transform.Find("SP").gameObject);
        spGo.transform.parent = parentGo.transform;

        GameObject ground = GameObject.Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
        ground.transform.parent = parentGo.transform;
        ground.name = "Ground";

        GameObject desk = GameObject.Instantiate(Section_Prefab.transform.Find("Desk").gameObject);
        desk.transform.parent = parentGo.transform;
        desk.name = "Desk";

        // Hide the answer columns the level does not use and shift the rest sideways: level 0
        // keeps columns 3 and 4, level 1 keeps 3, 4 and 5, and levels 2 and 3 keep 1 to 4.
        if (m_currentLevel == 0)
        {
            spGo.transform.Find("5").gameObject.SetActive(false);
            spGo.transform.Find("2").gameObject.SetActive(false);
            spGo.transform.Find("1").gameObject.SetActive(false);
            spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x + 1.2f, spGo.transform.Find("3").localPosition.y, 0);
            spGo.transform.Find("4").localPosition = new Vector3(spGo.transform.Find("4").localPosition.x + 1.2f, spGo.transform.Find("4").localPosition.y, 0);
        }
        else if (m_currentLevel == 1)
        {
            spGo.transform.Find("2").gameObject.SetActive(false);
            spGo.transform.Find("1").gameObject.SetActive(false);
            spGo.transform.Find("5").localPosition = new Vector3(spGo.transform.Find("5").localPosition.x + 1.2f, spGo.transform.Find("5").localPosition.y, 0);
            spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x + 1.2f, spGo.transform.Find("3").localPosition.y, 0);
            spGo.transform.Find("4").localPosition = new Vector3(spGo.transform.Find("4").localPosition.x + 1.2f, spGo.transform.Find("4").localPosition.y, 0);
        }
        else if (m_currentLevel > 1)
        {
            spGo.transform.Find("5").gameObject.SetActive(false);
            spGo.transform.Find("1").localPosition = new Vector3(spGo.transform.Find("1").localPosition.x - 0.6f, spGo.transform.Find("1").localPosition.y, 0);
            spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x - 0.6f, spGo.transform.Find("3").localPosition.y, 0);
            spGo.transform.Find("4").localPosition = new Vector3(spGo.transform.Find("4").localPosition.x - 0.6f, spGo.transform.Find("4").localPosition.y, 0);
            spGo.transform.Find("2").localPosition = new Vector3(spGo.transform.Find("2").localPosition.x - 0.6f, spGo.transform.Find("2").localPosition.y, 0);
        }

        //Keyboard
        keyboardGo = GameObject.Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
        keyboardGo.transform.parent = parentGo.transform;
        keyboardGo.transform.position = new Vector3(5.9f, -0.16f, 0);
        // The arrow under the keyboard is lined up with the answer slot highlighted by Down/Bg.
        keyboardGo.transform.Find("Arrow").position = new Vector3(whiteBgGo.transform.Find("Down/Bg").position.x, keyboardGo.transform.Find("Arrow").position.y, 0);

        // The first column answered is the units for levels 0 and 1 and the hundredths for the
        // decimal levels; the label names that place in Chinese.
        if (m_currentLevel < 2)
            keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
        else
            keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "百分位";
    }

    /// <summary>
    /// Tablet handling: a touch down only highlights a key and records it in m_obj. The digit is
    /// entered on release over the same key, and leaving that key clears the highlight without
    /// entering anything.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
            MouseEnter(sender);
        if(eventString == "up")
            if (m_obj == sender)
            {
                MouseDown(sender);
                MouseExit(sender);
            }
        if (eventString == "exit")
            if (m_obj == sender)
            {
                MouseExit(sender);
            }
    }

    /// <summary>
    /// The base class runs first and may set p_blocked. Redo is checked before status-bar objects
    /// are filtered out, and only objects outside the status bar reach the key handlers below.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        if (sender == p_redo)
        {
            if (eventString == "down")
                RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
            return;

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            if (eventString == "enter")
                MouseEnter(sender);
            else if (eventString == "down")
                MouseDown(sender);
            else // eventString == "exit"
                MouseExit(sender);
        }
    }

    /// <summary>
    /// The key's name is the digit it enters. It is written into the current column's answer slot
    /// before the animation, using the same clickNum-to-slot rule as StartAnimation.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        clickNum++;

        if (m_currentLevel == 0 || m_currentLevel == 1)
            whiteBgGo.transform.Find("Down/" + (2 + clickNum).ToString()).GetComponent<TextMesh>().text = sender.name;
        else
            whiteBgGo.transform.Find("Down/" + (clickNum).ToString()).GetComponent<TextMesh>().text = sender.name;

        StartCoroutine(StartAnimation(sender));
    }

    private void MouseExit(GameObject sender)
    {
        m_isDown = false;
        m_obj = null;

        // Each key is expected to have an Enter child that serves as its highlight.
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }

    private void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        m_obj = sender;

        sender.transform.Find("Enter").gameObject.SetActive(true);
    }

    /// <summary>
    /// Acts out one column: digit product, carry, trading tens and checking the answer. It yields
    /// on fixed waits that match the iTween durations, so later steps read coin positions only
    /// after the tweens have finished.
    /// </summary>
    private IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        // A fresh list for this column's stacks; drawBundleLines reads it through Update.
        allMoneyList = new List<GameObject>();

        MouseExit(sender);
        keyboardGo.SetActive(false);
        whiteBgGo.transform.Find("Down/Bg").gameObject.SetActive(false);
        // From here sender is the typed digit's slot in the answer column, so
        // sender.transform.parent is that column and its slot 1 is the coin template for this
        // place value.
        if (m_currentLevel < 2)
            sender = spGo.transform.Find((2 + clickNum).ToString() + "/" + sender.name).gameObject;
        else
            sender = spGo.transform.Find((clickNum).ToString() + "/" + sender.name).gameObject;

        // n is the typed digit and num the column slot, e.g. the second press on level 1 gives num
        // = 4.
        int n = int.Parse(sender.name);
        int num = 0;

        if (m_currentLevel == 0 || m_currentLevel == 1)
            num = 2 + clickNum;
        else
            num = clickNum;

        // The digit and multiplier are read back from the board texts rather than the operand
        // arrays.
        int m1 = int.Parse(whiteBgGo.transform.Find("Up/" + num.ToString()).GetComponent<TextMesh>().text);
        int m2 = int.Parse(whiteBgGo.transform.Find("Middle/1").GetComponent<TextMesh>().text);

        // Fraction of a coin's height used as vertical spacing when coins are stacked.
        float changeScale = 0.7f;

        // Slots above the typed digit are hidden in the answer column.
        for (int i = n + 1; i < 10; i++)
            sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);

        // A copy of the upper digit, in the highlight colour, pulses and then moves down beside
        // the coin area.
        GameObject go = GameObject.Instantiate(whiteBgGo.transform.Find("Up/" + num.ToString()).gameObject);
        go.transform.position = whiteBgGo.transform.Find("Up/" + num.ToString()).position;
        go.transform.GetComponent<TextMesh>().color = new Vector4(73f / 255f, 122f / 255f, 213f / 255f, 1f);
        go.transform.parent = parentGo.transform;

        iTween.ScaleTo(go, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(go, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(go, iTween.Hash("x", 5.6f, "y", -4.5f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        // Builds one stack of m1 coins from the bottom up. The bottom coin is named m1 and the top
        // 1, and lower coins get higher sortingOrder (90 + m1 - i), so each draws over the one
        // above it.
        GameObject go1 = new GameObject("Money");
        go1.transform.position = new Vector3(5.6f, -3.5f, 0);
        go1.transform.parent = parentGo.transform;
        for (int i = 1; i <= m1; i++)
        {
            GameObject gg = GameObject.Instantiate(sender.transform.parent.Find("1").gameObject);
            gg.name = (m1 - i + 1).ToString();
            gg.SetActive(true);
            gg.transform.position = new Vector3(go1.transform.position.x, go1.transform.position.y + changeScale * (i - 1) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.y, 0);
            gg.transform.GetComponent<SpriteRenderer>().sortingOrder = 90 + (m1 - i);
            gg.transform.parent = go1.transform;
        }

        // Copy of the multiplier digit, kept in _go as the start point of the lines.
        GameObject go2 = GameObject.Instantiate(whiteBgGo.transform.Find("Middle/1").gameObject);
        _go = go2;
        go2.transform.parent = parentGo.transform;
        go2.transform.position = whiteBgGo.transform.Find("Middle/1").position;
        go2.transform.GetComponent<TextMesh>().color = new Vector4(73f / 255f, 122f / 255f, 213f / 255f, 1f);

        iTween.ScaleTo(go2, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.4f);
        iTween.ScaleTo(go2, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.4f);
        // The x is added only to this moving copy, not to the board.
        go2.transform.GetComponent<TextMesh>().text += "x";
        iTween.MoveTo(go2, iTween.Hash("x", 3.5f, "y", -2.3f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        // go3 keeps the hidden upper-digit copy; it is reused below to show the column total and
        // then the carry, while go is repointed to the new AllMoney container.
        GameObject go3 = go;
        go3.SetActive(false);

        go = new GameObject("AllMoney");
        go.transform.parent = parentGo.transform;
        go.transform.position = go1.transform.position;
        // The first stack becomes child 1 of AllMoney, and its position is the base height for
        // every copy below.
        go1.transform.parent = go.transform;
        go1.name = "1";
        allMoneyList.Add(go1);

        // Copies 2 to m2 of the stack rise 6 / m2 per stack over one second, and each copy's coins
        // drop (i - 1) × m1 in sortingOrder so later stacks draw behind earlier ones. E.g. m1 = 3
        // gives stack 1 orders 90–92, stack 2 87–89 and stack 3 84–86.
        for (int i = 2; i <= m2; i++)
        {
            GameObject gg = GameObject.Instantiate(go1);
            allMoneyList.Add(gg);
            gg.name = i.ToString();
            gg.transform.position = go1.transform.position;
            gg.transform.parent = go.transform;

            foreach (Transform child in gg.transform)
            {
                child.GetComponent<SpriteRenderer>().sortingOrder -= (i - 1) * m1;
            }

            iTween.MoveTo(gg, iTween.Hash("y", go1.transform.position.y + 6f  / m2 * (i - 1), "easeType","Linear", "time", 1f));
        }
                
        // Lines are drawn only when the column has at least one coin; a zero digit, as in the
        // level 1 hundreds column, skips them.
        if (m1 * m2 != 0)
            _isDraw = true;

        // Height of all m1 × m2 coins at the stacking spacing, divided by 5. Above 1 the whole
        // group shrinks by its inverse and the stacks are respaced at 5 / m2; e.g. 20 coins 0.5
        // high give 0.7 × 20 × 0.5 / 5 = 1.4 and a shrink to about 0.71. The same value is later
        // the scale each group of ten shrinks to.
        float scale = changeScale * (m1 * m2) * sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.y / 5;
        if (scale > 1)
        {
            iTween.ScaleTo(go, iTween.Hash("x", 1 / scale, "y", 1 / scale, "easeType", "Linear", "time", 1f));
            yield return new WaitForSeconds(1.5f);

            for (int i = 1; i <= m2; i++)
                iTween.MoveTo(go.transform.Find(i.ToString()).gameObject, iTween.Hash("y", go1.transform.position.y + 5f / m2 * (i - 1), "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
        }
        else if(_isDraw)
            yield return new WaitForSeconds(1.5f);
        else
            yield return new WaitForSeconds(0.5f);


        // Numbers every coin so that stack m2 holds the lowest names and stack 1 the highest,
        // offset by jwNum so names 1 to jwNum stay free for the carry coins. E.g. m1 = 3, m2 = 2
        // and jwNum = 1 give stack 2 names 2–4 and stack 1 names 5–7. Within a stack, j = 1 is the
        // top coin.
        List<GameObject> moneyList = new List<GameObject>();
        List<GameObject> destroyList = new List<GameObject>();

        for (int i = 1; i <= m2; i++)
        {
            destroyList.Add(go.transform.Find(i.ToString()).gameObject);
            for (int j = 1; j <= m1; j++)
            {
                GameObject gg = go.transform.Find(i.ToString() + "/" + j.ToString()).gameObject; 
                gg.transform.name = ((m2 - i) * m1 + j + jwNum).ToString();
                moneyList.Add(gg);
            }
        }

        // Clearing _isDraw first stops Update from recreating the lines while DestroyLines removes
        // them.
        _isDraw = false;
        StartCoroutine(DestroyLines());
        yield return new WaitForSeconds(0.5f);

        GameObject.Destroy(go2);

        // Coins move straight under AllMoney so they can be found by number alone; after that the
        // empty stack containers are destroyed.
        foreach (GameObject gg in moneyList)
            gg.transform.parent = go.transform;

        foreach (GameObject gg in destroyList)
            GameObject.Destroy(gg);


        // With a carry from the previous column, the carry digit flies next to the total's
        // position, and jwNum extra coins are added, named jwNum down to 1.
        if (jwNum != 0)
        {
            GameObject go4 = GameObject.Instantiate(jwGo);
            go4.transform.position = jwGo.transform.position;
            go4.transform.parent = parentGo.transform;

            iTween.MoveTo(go4, iTween.Hash("x", go3.transform.position.x + 1, "y", go3.transform.position.y, "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(go4, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            
            for (int i = 1; i <= jwNum; i++)
            {
                GameObject gg = GameObject.Instantiate(sender.transform.parent.Find("1").gameObject);
                gg.SetActive(true);
                gg.name = (jwNum + 1 - i).ToString();
                gg.transform.parent = go.transform;
                gg.transform.localScale = new Vector3(1, 1, 1);
                gg.transform.position = new Vector3(go4.transform.position.x, go4.transform.position.y + changeScale * (i - 1) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.y, 0);

                // Normally the carry coins go above coin jwNum + 1, the top coin of the highest
                // stack, 0.4 coin heights apart and drawn behind it. With no product coins (m1 =
                // 0) they gather above go3 instead.
                if (m1 != 0)
                {
                    gg.GetComponent<SpriteRenderer>().sortingOrder = go.transform.Find((jwNum + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder - i;
                    iTween.MoveTo(gg, iTween.Hash("x", go.transform.Find((jwNum + 1).ToString()).position.x, "y", go.transform.Find((jwNum + 1).ToString()).position.y + 0.4f * i * gg.transform.GetComponent<SpriteRenderer>().bounds.size.y, "easeType", "Linear", "time", 0.5f));
                }
                else
                {
                    gg.GetComponent<SpriteRenderer>().sortingOrder = 5 + jwNum - i;
                    iTween.MoveTo(gg, iTween.Hash("x", go3.transform.position.x, "y", go3.transform.position.y + 0.5f + changeScale * i * gg.transform.GetComponent<SpriteRenderer>().bounds.size.y, "easeType", "Linear", "time", 0.5f));
                }
            }
            GameObject.Destroy(go4);
            yield return new WaitForSeconds(0.5f);
        }

        // go3 now shows the column total, product plus carry, e.g. 7 × 3 + 2 = 23.
        go3.GetComponent<TextMesh>().text = (m1 * m2 + jwNum).ToString();

        // A hidden copy of the total text; on a wrong answer it is set to the units digit and
        // dropped into the answer slot.
        GameObject go5 = GameObject.Instantiate(go3);
        go5.transform.parent = parentGo.transform;
        go5.transform.position = go3.transform.position;
        go5.SetActive(false);

        // A total of 0 skips the grouping and carry steps entirely.
        if (m1 * m2 + jwNum != 0)
        {
            go3.SetActive(true);
            destroyList = new List<GameObject>();

            yield return new WaitForSeconds(0.5f);

            // For each full ten, a border sized to span coins (i − 1) × 10 + 1 to (i − 1) × 10 +
            // 10 is centred on the fifth coin, then all ten slide onto that fifth coin and shrink
            // to scale; e.g. a total of 23 forms two groups, around coins 5 and 15.
            for (int i = 1; i <= (m1 * m2 + jwNum) / 10; i++)
            {
                GameObject gg = GameObject.Instantiate(Section_Prefab.transform.Find("ChangeBorder").gameObject);
                gg.transform.position = new Vector3(go.transform.Find(((i - 1) * 10 + 5).ToString()).position.x, go.transform.Find(((i - 1) * 10 + 5).ToString()).position.y, 0);
                gg.transform.localScale = new Vector3(1f, (go.transform.Find(((i - 1) * 10 + 1).ToString()).position.y - go.transform.Find(((i - 1) * 10 + 10).ToString()).position.y) / gg.transform.GetComponent<SpriteRenderer>().bounds.size.y, 1f);
                destroyList.Add(gg);

                for (int j = 1; j <= 10; j++)
                {
                    iTween.MoveTo(go.transform.Find(((i - 1) * 10 + j).ToString()).gameObject, iTween.Hash("position", go.transform.Find((i * 10 - 5).ToString()).position, "easeType", "Linear", "time", 0.5f));
                    iTween.ScaleTo(go.transform.Find(((i - 1) * 10 + j).ToString()).gameObject, iTween.Hash("x", scale, "y", scale, "easeType", "Linear", "time", 0.5f));
                }
            }
            yield return new WaitForSeconds(0.5f);

            foreach(GameObject gg in destroyList)
                GameObject.Destroy(gg);

            // In each group the fifth coin takes the sprite of slot 1 in the next column (num + 1)
            // and the other nine are destroyed, so ten coins become one coin of the next place
            // value; coins above the last full ten stay.
            for (int i = 1; i <= (m1 * m2 + jwNum) / 10 * 10; i++)
            {
                if ((i + 5) % 10 == 0)
                    go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = spGo.transform.Find((num + 1).ToString() + "/1").GetComponent<SpriteRenderer>().sprite;
                else
                    GameObject.Destroy(go.transform.Find(i.ToString()).gameObject);
            }

            destroyList = new List<GameObject>();
            // Children whose sprite differs from this column's coin are the traded coins; they fly
            // to the spot under the next upper digit and are destroyed, standing for the carry.
            foreach (Transform child in go.transform)
            {
                if (child.GetComponent<SpriteRenderer>().sprite != sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().sprite)
                {
                    destroyList.Add(child.gameObject);
                    iTween.MoveTo(child.gameObject, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + (num + 1).ToString()).position.x, "y", whiteBgGo.transform.Find("Up/" + (num + 1).ToString()).position.y - 1.2f, "easeType", "Linear", "time", 0.5f));
                    iTween.ScaleTo(child.gameObject, iTween.Hash("x", 0.4f, "y", 0.4f, "easeType", "Linear", "time", 0.5f));
                }
            }
            yield return new WaitForSeconds(0.5f);

            foreach (GameObject gg in destroyList)
                GameObject.Destroy(gg);

            // For a total of 10 or more, go3 becomes the carry digit (total / 10), shown at half
            // size under the next upper digit and kept as jwGo for the next column.
            if ((m1 * m2 + jwNum) >= 10)
            {
                go3.transform.position = new Vector3(whiteBgGo.transform.Find("Up/" + (num + 1).ToString()).position.x, whiteBgGo.transform.Find("Up/" + (num + 1).ToString()).position.y - 1.2f, 0);
                go3.transform.localScale = new Vector3(0.5f, 0.5f, 0);
                go3.GetComponent<TextMesh>().text = ((m1 * m2 + jwNum) / 10).ToString();
                jwGo = go3;
                jwGo.transform.parent = parentGo.transform;
            }
            else
            {
                go3.SetActive(false);
            }

            iTween.ScaleTo(go, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
        }

        
        // The typed digit is checked against the units digit of the total; a total of 23 expects
        // 3. If it is too small, the leftover coins are hidden, the correct units digit drops into
        // the answer slot and pushes the typed one off, the beacon marks the column and Finish
        // records a failure.
        if (n < (m1 * m2 + jwNum) % 10)
        {
            iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds(0.4f);

            for (int i = 1; i <= (m1 * m2 + jwNum) % 10; i++)
                go.transform.Find((m1 * m2 + jwNum + 1 - i).ToString()).gameObject.SetActive(false);

            go5.transform.GetComponent<TextMesh>().text = ((m1 * m2 + jwNum) % 10).ToString();
            go5.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            // The next slot's height is used for the drop-in, capped at slot 5, the highest answer
            // slot.
            int index = num + 1;
            if (index > 5)
                index = 5;

            iTween.MoveTo(go5, iTween.Hash("x", whiteBgGo.transform.Find("Down/" + num.ToString()).position.x, "y", whiteBgGo.transform.Find("Down/" + index.ToString()).position.y + 1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);

            iTween.MoveTo(go5, iTween.Hash("y", whiteBgGo.transform.Find("Down/" + num.ToString()).position.y, "easeType", "Linear", "time", 0.2f));
            iTween.MoveTo(whiteBgGo.transform.Find("Down/" + num.ToString()).gameObject, iTween.Hash("y", -4.8f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);

  
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(whiteBgGo.transform.Find("Down/" + num.ToString()).position.x, 0, 0);
            Finish();
            
        }
        else if (n > (m1 * m2 + jwNum) % 10)
        {

            // Typed digit too large: the same steps as the too-small branch follow, ending in a
            // failure.
            iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds(0.4f);

            for (int i = 1; i <= (m1 * m2 + jwNum) % 10; i++)
                go.transform.Find((m1 * m2 + jwNum + 1 - i).ToString()).gameObject.SetActive(false);

            go5.transform.GetComponent<TextMesh>().text = ((m1 * m2 + jwNum) % 10).ToString();
            go5.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            int index = num + 1;
            if (index > 5)
                index = 5;

            iTween.MoveTo(go5, iTween.Hash("x", whiteBgGo.transform.Find("Down/" + num.ToString()).position.x, "y", whiteBgGo.transform.Find("Down/" + index.ToString()).position.y + 1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);

            iTween.MoveTo(go5, iTween.Hash("y", whiteBgGo.transform.Find("Down/" + num.ToString()).position.y, "easeType", "Linear", "time", 0.2f));
            iTween.MoveTo(whiteBgGo.transform.Find("Down/" + num.ToString()).gameObject, iTween.Hash("y", -4.8f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);

  
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(whiteBgGo.transform.Find("Down/" + num.ToString()).position.x, 0, 0);
            
            Finish();
        }
        else
        {
            // Correct digit: the leftover coins, named total down to total − units + 1, move onto
            // slots 1 upward in the answer column and take each slot's sortingOrder; a units digit
            // of 0 shows slot 0 instead.
            m_currentTestIsCorrect = true;
            GameObject.Destroy(go5);

            if ((m1 * m2 + jwNum) % 10 != 0)
            {
                for (int i = 1; i <= (m1 * m2 + jwNum) % 10; i++)
                {
                    go.transform.Find((m1 * m2 + jwNum + 1 - i).ToString()).GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder;
                    iTween.MoveTo(go.transform.Find((m1 * m2 + jwNum + 1 - i).ToString()).gameObject, iTween.Hash("position", sender.transform.parent.Find(i.ToString()).position, "easeType", "Linear", "time", 0.5f));
                }
                yield return new WaitForSeconds(0.5f);
            }
            else
                sender.transform.parent.Find("0").gameObject.SetActive(true);

            // The last column ends the test: the second press on level 0, the third on level 1 and
            // the fourth otherwise.
            if (m_currentLevel == 0 && clickNum == 2)
            {
                iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "easeType", "Linear", "time", 0.3f));
                yield return new WaitForSeconds(0.4f);
                Finish();
            }
            else if (m_currentLevel == 1 && clickNum == 3)
            {
                iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "easeType", "Linear", "time", 0.3f));
                yield return new WaitForSeconds(0.4f);
                Finish();
            }
            else if (clickNum == 4)
            {
                iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "easeType", "Linear", "time", 0.3f));
                yield return new WaitForSeconds(0.4f);
                Finish();
            }
            else
            {
                // In level 1 the hundreds column has no upper digit, so it is given 0 and its
                // total is just the carry.
                if (m_currentLevel == 1 && clickNum == 2)
                    whiteBgGo.transform.Find("Up/5").GetComponent<TextMesh>().text = "0";

                // After the second column on the decimal levels, the point appears in the answer.
                if (clickNum == 2)
                    if (m_currentLevel == 2 || m_currentLevel == 3)
                        whiteBgGo.transform.Find("Down/Point").gameObject.SetActive(true);

                whiteBgGo.transform.Find("Down/Bg").gameObject.SetActive(true);
                // The finished column is greyed out and both highlights move to the next slot, num
                // + 1.
                whiteBgGo.transform.Find("Up/" + num.ToString()).GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
                whiteBgGo.transform.Find("Down/" + num.ToString()).GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
                whiteBgGo.transform.Find("Up/Bg").position = whiteBgGo.transform.Find("Up/" + (num + 1).ToString()).position;
                whiteBgGo.transform.Find("Down/Bg").position = whiteBgGo.transform.Find("Down/" + (num + 1).ToString()).position;

                // Carry into the next column, e.g. 2 from a total of 23.
                jwNum = (m1 * m2 + jwNum) / 10;

                // The label names the next column's place: after slot 1 the tenths, after 2 the
                // ones, after 3 the tens and after 4 the hundreds.
                if (num == 1)
                    keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十分位";
                else if (num == 2)
                    keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
                else if (num == 3)
                    keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
                else if (num == 4)
                    keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "百位";
                
                keyboardGo.SetActive(true);
                keyboardGo.transform.Find("Arrow").position = new Vector3(whiteBgGo.transform.Find("Down/Bg").position.x, keyboardGo.transform.Find("Arrow").position.y, 0);

                // Input reopens here, after a correct answer in a column that is not the last.
                m_duringAnimation = false;
            }
        }
    }

    /// <summary>
    /// Rebuilds every line on each call: one line from just right of the multiplier copy to the
    /// left edge of each stack's coin 1, at the stack's height, so the lines follow the stacks as
    /// they tween.
    /// </summary>
    private void drawBundleLines(List<GameObject> array, GameObject go)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = 0; i < array.Count; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x + 0.3f, go.transform.position.y);
            linePoints[1] = new Vector2(array[i].transform.position.x - array[i].transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x / 2, array[i].transform.position.y);

            line = new VectorLine("Line", linePoints, (Material)null, 0.05f);
            line.SetColor(new Vector4(73f / 255f, 122f / 255f, 213f / 255f, 1f));
            line.Draw();
            ListLines.Add(line);
        }

        // VectorCanvas is switched to world space with sorting order 2 once per drawing run;
        // DestroyLines resets draw so the next run applies this again.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject go1 = GameObject.Find("VectorCanvas");
            go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go1.GetComponent<Canvas>().sortingOrder = 2;
        }
    }

    private bool draw = false;
    private VectorLine line;
    /// <summary>
    /// Shared endpoint buffer, overwritten for every line.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

    /// <summary>
    /// Keeps m_duringAnimation set and waits half a second before removing the lines.
    /// </summary>
    private IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }

    /// <summary>
    /// Only a correct final column advances m_currentTest; the progress passed to the status bar is
    /// tests passed over m_maxTest, e.g. 2 / 5 = 0.4.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float p = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(p);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    
    /// <summary>
    /// Destroys the board and rebuilds it for m_currentTest, which advances only after a pass, so a
    /// failed or redone test shows the same numbers.
    /// </summary>
    protected override void NewTest()
    {
        GameObject.Destroy(parentGo);
        GameObject.Destroy(barBgGo);

        BuildSectionUI();
    }

    /// <summary>
    /// Does nothing while an animation runs; otherwise it clears any highlighted confirmed result,
    /// hides the confirm button and rebuilds the same test.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation)
            return;

        if (m_confirmedResult)
            MouseExit(m_confirmedResult);

        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }


    #region Old_Stuff
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;

    private void InitBarrier()
    {
    }
    #endregion
}
