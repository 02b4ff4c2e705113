/*
 * Runs a column-by-column multiplication exercise: the player answers each digit of a number times
 * a one-digit multiplier by picking a count from a stack of coin buttons. InitGameVariables builds
 * five problems for the current level. BuildSectionUI lays out the written sum and one button
 * column per answer digit, and only the column named "1" starts enabled. A click, or on tablets a
 * highlight followed by the confirm button, goes through MouseDown to the StartAnimation
 * coroutine. That coroutine shows the column's digit as coins, copies them once per unit of the
 * multiplier, bundles each ten into a carry for the next column and compares the leftover coins
 * with the picked digit. clickNum, jwNum and jwGo pass state from one column to the next,
 * m_duringAnimation locks input while a column plays out, and Finish reports the result of the
 * whole problem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class MoneyMultiplicationManager : SectionManager
{
    /// <summary>
    /// Coin groups of the column being animated, one per unit of the multiplier. Update draws a
    /// line to each of them while _isDraw is set, and StartAnimation replaces the list at the start
    /// of every column.
    /// </summary>
    List<GameObject> allMoneyList = new List<GameObject>();
    GameObject parentGo, barBgGo, whiteBgGo;
    GameObject hundredsGo, tensGo, onesGo, decimal_tensGo, decimal_onesGo, numBorderGo;
    /// <summary>
    /// clickNum counts answered columns and picks both the Up/Down slot and the next button column.
    /// jwNum is the carry into the current column, and BuildSectionUI resets it to 0. m_maxTest is
    /// the number of problems generated.
    /// </summary>
    int clickNum = 0, m_maxTest = 5, jwNum;
    /// <summary>
    /// Label showing the carry digit above the next column; it is copied back when that column
    /// brings in its carry coins.
    /// </summary>
    GameObject jwGo;
    bool _isDraw;
    /// <summary>
    /// Copy of the multiplier label; every bundle line starts from it.
    /// </summary>
    GameObject _go;
    int[] upNumArr, middleNumArr;
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Blocks MouseActions and RedoCurrentTest. It is set when a column starts animating and
    /// cleared only after a correct column or by BuildSectionUI.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    bool m_isDown;
    
    GameObject Section_Prefab;
    GameObject m_iOSConfirmButton;
    GameObject m_confirmedResult;

    List<VectorLine> ListLines = new List<VectorLine>();
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    VectorLine line;
    /// <summary>
    /// Whether the Vectrosity canvas has been set up for the current set of lines; DestroyLines
    /// clears it.
    /// </summary>
    bool draw;

    void Start()
    {
        BuildCommonUI(); //1. always one of the first things that should happen
        LoadAssetBundle();//2. assetbundles
        InitAllfont();//3. init fonts
        InitGameVariables(); //4. set up game variables
        // Must be set before BuildSectionUI, which reads the problem at this index from the arrays
        // that InitGameVariables has just filled.
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // Lines are rebuilt every frame so they follow the groups while iTween moves and rescales
        // them; p_blocked pauses the redraw.
        if (_isDraw && !p_blocked)
        {
            drawBundleLines(allMoneyList, _go);
        }
    }

    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        
        // Both arrays are filled once, so NewTest and RedoCurrentTest show the same numbers for a
        // given m_currentTest. Random.Range with int arguments excludes its upper bound.
        upNumArr = new int[m_maxTest];
        middleNumArr = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        { 
            // Level 0 never needs a carry. For multipliers 2 to 5, each of the two digits is at
            // most 6 minus the multiplier, so digit times multiplier stays at most 9 (3 x 3 at
            // worst). Above 5 the number is always 11. Example: multiplier 4 allows digits 1 to 2,
            // such as 21 x 4 = 84.
            if (m_currentLevel == 0)//1
            {
                middleNumArr[i] = Random.Range(2, 10);
                if(middleNumArr[i] > 5)
                {
                    upNumArr[i] = 11;
                }
                else
                {
                    upNumArr[i] = Random.Range(1,7-middleNumArr[i])*10 + Random.Range(1,7-middleNumArr[i]);
                }         
            }
            else if (m_currentLevel == 1)//2
            {
                // Level 1 allows carries and three-digit products, up to 99 x 9 = 891.
                upNumArr[i] = Random.Range(10, 100);
                middleNumArr[i] = Random.Range(2, 10);
            }
            else if (m_currentLevel == 2)//3
            {
                // Applies the no-carry rule of level 0 to four digits: multiplier 2 to 4, each
                // digit from 1 to 6 minus the multiplier. Example: multiplier 3 allows digits 1 to
                // 3, such as 3213 x 3 = 9639.
                middleNumArr[i] = Random.Range(2, 5);
                upNumArr[i] = Random.Range(1, 7 - middleNumArr[i]) * 1000 + Random.Range(1, 7 - middleNumArr[i]) * 100 + Random.Range(1, 7 - middleNumArr[i]) * 10 + Random.Range(1, 7 - middleNumArr[i]);
                
            }
            else if (m_currentLevel == 3)//4
            {
                middleNumArr[i] = Random.Range(2, 10);
                // Integer division keeps the product below 10000, so the answer still fits four
                // columns. For example, multiplier 3 caps the number at 3332, and 3332 x 3 = 9996.
                // Carries are possible at this level.
                upNumArr[i] = Random.Range(1000, 10000/middleNumArr[i]);
            }
        }
    }

    void InitAllfont()
    {
        Font tmp_font = ResourceManager.Instance.defaultChineseFont;
    }

        
    void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
    }

    /// <summary>
    /// Builds every object of one problem under a fresh Parent object, so that NewTest can remove
    /// the whole problem by destroying that one object. It also resets the per-problem counters and
    /// the input lock.
    /// </summary>
    protected override void BuildSectionUI()
    {       
        p_player.transform.position = new Vector3(-9f, -3.7f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");

        m_duringAnimation = false;
        clickNum = 0;
        _isDraw = false;
        jwNum = 0;

        parentGo = new GameObject("Parent");

        //白色背景
        whiteBgGo = Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
        whiteBgGo.transform.parent = parentGo.transform;
        // Levels 0 and 1 use two-digit numbers, so the digits are moved into the two rightmost
        // slots. Up/3 then holds the ones, Up/4 the tens, and Up/5 is left for the hundreds. The
        // money and multiply signs are moved first because they take the old positions of Up/4 and
        // Up/5.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            whiteBgGo.transform.Find("Up/Money").position = whiteBgGo.transform.Find("Up/4").position;
            whiteBgGo.transform.Find("Middle/Multiply").position = new Vector3(whiteBgGo.transform.Find("Up/5").position.x, whiteBgGo.transform.Find("Middle/Multiply").position.y, 0);
            whiteBgGo.transform.Find("Up/5").position = new Vector3(whiteBgGo.transform.Find("Up/2").position.x - (0.15f * 4), whiteBgGo.transform.Find("Up/5").position.y, 0);
            whiteBgGo.transform.Find("Up/4").position = whiteBgGo.transform.Find("Up/2").position;
            whiteBgGo.transform.Find("Up/3").position = whiteBgGo.transform.Find("Up/1").position;
            // Example: 47 puts 4 in Up/4 and 7 in Up/3.
            whiteBgGo.transform.Find("Up/4").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] / 10).ToString();
            whiteBgGo.transform.Find("Up/3").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] % 10).ToString();
            whiteBgGo.transform.Find("Middle/1").GetComponent<TextMesh>().text = middleNumArr[m_currentTest].ToString();

            // Answer slots are shifted the same way, so Down/3, Down/4 and Down/5 sit under the
            // ones, tens and hundreds.
            whiteBgGo.transform.Find("Down/5").position = new Vector3(whiteBgGo.transform.Find("Down/2").position.x - (0.15f * 4), whiteBgGo.transform.Find("Down/5").position.y, 0);
            whiteBgGo.transform.Find("Down/4").position = whiteBgGo.transform.Find("Down/2").position;
            whiteBgGo.transform.Find("Down/3").position = whiteBgGo.transform.Find("Down/1").position;
        }
        else { 

            // Four-digit numbers fill Up/4 down to Up/1, so 1234 gives 1, 2, 3 and 4, and the
            // prefab's Point object is shown. These levels are answered through the decimal-named
            // button columns.
            whiteBgGo.transform.Find("Up/4").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] / 1000).ToString();
            whiteBgGo.transform.Find("Up/3").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] % 1000 / 100).ToString();
            whiteBgGo.transform.Find("Up/2").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] % 100 / 10).ToString();
            whiteBgGo.transform.Find("Up/1").GetComponent<TextMesh>().text = (upNumArr[m_currentTest] % 10).ToString();
            whiteBgGo.transform.Find("Up/Point").gameObject.SetActive(true);
            whiteBgGo.transform.Find("Middle/1").GetComponent<TextMesh>().text = middleNumArr[m_currentTest].ToString();
        }
            
        

        //中间条条
        barBgGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        barBgGo.transform.parent = parentGo.transform;

        numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.parent = parentGo.transform;
        // Stays hidden until MouseEnter places it beside the hovered button and gives it that
        // button's digit.
        numBorderGo.SetActive(false);


        //按键
       
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            // Column names set the answer order: column "1" is answered first, and the next column
            // is later found by the name clickNum + 1. In levels 0 and 1 the order is ones, tens,
            // then hundreds (level 1 only).
            CreateButtonGo(tensGo, "2", new Vector3(-2.5f, -4.7f, 0f), "Ten", 0.7f);
            CreateButtonGo(onesGo, "1", new Vector3(0.2f, -4.7f, 0f), "One", 0.7f);
            if (m_currentLevel == 1)
                CreateButtonGo(hundredsGo, "3", new Vector3(-5.2f, -4.7f, 0f), "Hundred", 0.7f);
        }else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            // In levels 2 and 3, column "1" is the rightmost and "4" the leftmost, matching Up/1
            // to Up/4.
            CreateButtonGo(tensGo, "4", new Vector3(-5.4f, -4.7f, 0f), "Ten", 0.7f);
            CreateButtonGo(onesGo, "3", new Vector3(-2.7f, -4.7f, 0f), "One", 0.7f);
            CreateButtonGo(decimal_onesGo, "2", new Vector3(-0.7f, -4.7f, 0f), "Decimal_Ten", 1f);
            CreateButtonGo(decimal_tensGo, "1", new Vector3(0.7f, -4.7f, 0f), "Decimal_Hundred", 1f);
        }

    }

    /// <summary>
    /// Builds one answer column: a parent named after the column with ten children named "0" to
    /// "9". Each child sits one prefab height times hightScale above the last, so a child's name is
    /// the digit it stands for. p_Go is only a local here; the column is found again by its name
    /// under parentGo.
    /// </summary>
    void CreateButtonGo(GameObject p_Go, string name, Vector3 p, string button_name, float hightScale)
    {
        GameObject clone;
        p_Go = new GameObject(name);
        p_Go.transform.parent = parentGo.transform;
        p_Go.transform.position = p;
        for (int i = 0; i < 10; i++)
        {
            // Zero has its own sprite. Digits 1 to 9 share the column's coin sprite, and their
            // Enter children are what MouseEnter lights up.
            if (i == 0)
                clone = Instantiate(Section_Prefab.transform.Find("Zero").gameObject);
            else
                clone = Instantiate(Section_Prefab.transform.Find(button_name).gameObject);
            clone.name = i.ToString();
            clone.transform.position = new Vector3(p.x, p.y + i * Section_Prefab.transform.Find(button_name).GetComponent<SpriteRenderer>().bounds.size.y * hightScale, 0f);
            clone.transform.parent = p_Go.transform;
        }

        // Every column except "1" starts disabled and half transparent; a correct answer in
        // StartAnimation turns on the next one.
        if (name != "1")
        {
            foreach (Transform child in p_Go.transform)
            {
                child.GetComponent<PolygonCollider2D>().enabled = false;
                child.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            }
        }
    }

    /// <summary>
    /// Tablet flow in two steps. Entering a digit only highlights it and remembers it in
    /// m_confirmedResult, after clearing the previous highlight. Pressing the confirm button then
    /// submits the remembered digit through MouseDown.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            if (eventString == "enter")
            {
                if (m_confirmedResult)
                {
                    MouseExit(m_confirmedResult);
                }
                foreach (Transform child in sender.transform.parent)
                {
                    child.Find("Enter").gameObject.SetActive(false);
                }
                MouseEnter(sender);
                m_confirmedResult = sender;             
                ChangeiOSConfirmButton(isEnable: true);
            }

            if (eventString == "down") { m_confirmedResult = sender; }
        }//iosconfirm
        if (sender == p_iOSConfirmButton && eventString == "down")
        {
            // Input is locked before MouseDown so a second press cannot start another animation;
            // StartAnimation keeps the lock on.
            m_duringAnimation = true;
            MouseDown(m_confirmedResult);
            ChangeiOSConfirmButton(isEnable: false);                 
        }
    }
    
    /// <summary>
    /// Returns early while a column animates or when the base class sets p_blocked. The redo button
    /// is handled here, and objects on the status bar stop here. Every other event goes to either
    /// the tablet flow or the mouse flow.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down" && !m_duringAnimation) { RedoCurrentTest(); }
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
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
            else if(eventString != "up")
            {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Counts the column and writes the picked digit into the answer slot under the current Up
    /// digit. That slot is Down/(2 + clickNum) in levels 0 and 1 and Down/clickNum otherwise.
    /// Example: the first answer in level 1 goes to Down/3.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        clickNum++;
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            whiteBgGo.transform.Find("Down/" + (2 + clickNum).ToString()).GetComponent<TextMesh>().text = sender.name;
        }
        else {
            whiteBgGo.transform.Find("Down/" + clickNum.ToString()).GetComponent<TextMesh>().text = sender.name;
        }
            
        StartCoroutine(StartAnimation(sender));

    }

    /// <summary>
    /// Turns off what MouseEnter turned on for this button: buttons 1 up to its digit, or only the
    /// zero button's own Enter. The button name must parse as an integer.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        if(sender.name != "0")
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {              
                sender.transform.parent.Find(i + "/Enter").gameObject.SetActive(false);
            }
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
        numBorderGo.SetActive(false);
    }

    /// <summary>
    /// Lights buttons 1 to n of the column for digit n, so the player sees n coins; zero lights
    /// only itself. All ten highlights are cleared first, so moving from a higher digit to a lower
    /// one shows the right count.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        for (int i = 0; i <= 9; i++)
        {
            sender.transform.parent.Find(i + "/Enter").gameObject.SetActive(false);
        }
        if (sender.name != "0")
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                sender.transform.parent.Find(i + "/Enter").gameObject.SetActive(true);
            }
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        // Places the border just right of the button, spaced by the two half widths from centre to
        // centre.
        numBorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 + numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, sender.transform.position.y, 0f);
        numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
        numBorderGo.SetActive(true);
    }

    /// <summary>
    /// Plays one column from the pick to the verdict. It shows the Up digit as a stack of coins and
    /// copies the stack once per unit of the multiplier. It then numbers all coins in one sequence
    /// that leaves room for the carry, adds the carry coins, and trades each full ten for one coin
    /// that flies to the next column. Finally it compares the leftover coins with the picked digit.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        MouseExit(sender);
        m_duringAnimation = true;
        // A fresh list makes the lines drawn by Update reach only this column's groups.
        allMoneyList = new List<GameObject>();
        // Hiding the zero button leaves only coin buttons for the leftover coins to land on;
        // picking zero keeps it visible with its highlight on.
        if (sender.name != "0")
        {
            sender.transform.parent.Find("0").gameObject.SetActive(false);
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        // The column can no longer be clicked once a digit has been picked.
        for(int i =0; i<10; i++)
        {
            sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = false;
        }
        //产生底下的钱
        int downNum = int.Parse(sender.name);
        int number = 0;
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            // number is the Up/Down slot index of this column, for example 3 for the first column
            // in level 1 and 1 in level 3.
            number = 2 + clickNum;
        }
        else {
            number = clickNum;
        }
        int upNum = int.Parse(whiteBgGo.transform.Find("Up/" + number).GetComponent<TextMesh>().text);
        int middleNum = int.Parse(whiteBgGo.transform.Find("Middle/1").GetComponent<TextMesh>().text);
        // Buttons above the picked digit disappear, leaving exactly downNum coin buttons for the
        // comparison at the end.
        for (int i = downNum + 1; i < 10; i++)
        {
            sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
        }
        var go = Instantiate(whiteBgGo.transform.Find("Up/" + number).gameObject);
        go.transform.position = whiteBgGo.transform.Find("Up/" + number).position;
        go.transform.GetComponent<TextMesh>().color = new Vector4(73f / 255f, 122f / 255f, 213f / 255f, 1f);
        go.transform.parent = parentGo.transform;
        iTween.ScaleTo(go, iTween.Hash("x",1.5f,"y",1.5f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(go, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(go, iTween.Hash("x",5.6f,"y",-4.5f, "easeType", "Linear", "time", 0.5f));  
        yield return new WaitForSeconds(0.5f);

        GameObject go1 = new GameObject("Money");
        go1.transform.position = new Vector3(5.6f, -3.5f, 0f);
        go1.transform.parent = parentGo.transform;

        // Builds upNum coins stacked upward, each 0.4 coin heights above the last. The bottom coin
        // is named upNum and the top one 1, and lower coins get a higher sortingOrder so they draw
        // in front. Example: upNum 3 gives names 3, 2, 1 from bottom to top, with orders 92, 91,
        // 90.
        for (int i = 1; i <= upNum; i++)
        {
            GameObject clone = Instantiate(sender.transform.parent.Find("1/Enter").gameObject);
            clone.name = (upNum - i + 1).ToString();
            clone.SetActive(true);
            clone.transform.position = new Vector3(go1.transform.position.x, go1.transform.position.y + 0.40f * (i-1) * clone.transform.GetComponent<SpriteRenderer>().bounds.size.y, 0f);
            clone.transform.GetComponent<SpriteRenderer>().sortingOrder = 90 + (upNum - i);
            clone.transform.parent = go1.transform;
        }

        GameObject go2 = Instantiate(whiteBgGo.transform.Find("Middle/1").gameObject);
        // Update starts each bundle line at this label.
        _go = go2;
        go2.transform.parent = parentGo.transform;
        go2.transform.position = whiteBgGo.transform.Find("Middle/1").position;
        go2.transform.GetComponent<TextMesh>().color = new Vector4(73f / 255f, 122f / 255f, 213f / 255f, 1f);
        iTween.ScaleTo(go2, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.4f);
        iTween.ScaleTo(go2, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.4f);
        go2.transform.GetComponent<TextMesh>().text = go2.transform.GetComponent<TextMesh>().text + "x";
        iTween.MoveTo(go2, iTween.Hash("x", 3.5f, "y", -2.3f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        //显示所有的钱
        GameObject go3 = go;
        go3.SetActive(false);
        go = new GameObject("AllMoney");
        go.transform.parent = parentGo.transform;
        go.transform.position = go1.transform.position;

        go1.transform.parent = go.transform;
        go1.name = "1";
        allMoneyList.Add(go1);

        // Adds one copy per remaining unit of the multiplier, giving middleNum groups of upNum
        // coins. Each copy draws behind the previous ones by upNum sortingOrder steps and spreads
        // upward by 6 / middleNum per group.
        for (int i = 2; i <= middleNum; i++)
        {
            GameObject clone = Instantiate(go1);
            allMoneyList.Add(clone);
            clone.name = i.ToString();
            clone.transform.position = go1.transform.position;
            clone.transform.parent = go.transform;
            foreach (Transform child in clone.transform) 
            {
                child.GetComponent<SpriteRenderer>().sortingOrder -= (i - 1) * upNum;
            }
            iTween.MoveTo(clone, iTween.Hash("y", go1.transform.position.y + (6.0f / middleNum) * (i - 1), "easeType", "Linear", "time", 1f));
        }

        //开画线
        if (upNum * middleNum != 0)
        {
            _isDraw = true;
        }
       

        // Estimates the height of all coins at 0.4 coin heights each, in units of 5. Above 1, the
        // whole pile is shrunk by 1 / scale and the groups are packed at 5 / middleNum spacing.
        // Example: with a coin height of 1, 27 coins give 0.4 x 27 / 5 = 2.16, so AllMoney scales
        // to about 0.46.
        float scale = 0.40f * ((float)upNum * (float)middleNum) * sender.transform.parent.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.y / 5f;
        if (scale > 1)
        {
            iTween.ScaleTo(go, iTween.Hash("x", 1f / scale, "y", 1f / scale, "easeType", "Linear", "time", 1f));
            yield return new WaitForSeconds(1.5f);
            for (int i = 1; i <= middleNum; i++)
            {
                GameObject clone = go.transform.Find(i.ToString()).gameObject;
                iTween.MoveTo(clone, iTween.Hash("y", go1.transform.position.y + (5.0f / middleNum) * (i - 1), "easeType", "Linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.5f);
        }
        else
        {          
            yield return new WaitForSeconds(1.5f);
        }
        //将数字大小改成从1开始
        List<GameObject> moneyList = new List<GameObject>();
        List<GameObject> destroyList = new List<GameObject>();

        // Renumbers every coin as (middleNum - i) x upNum + j + jwNum. Counting runs from the top
        // group downward and leaves 1 to jwNum for the carry coins. Example: upNum 3, middleNum 2
        // and jwNum 1 give 2 to 4 in group 2, 5 to 7 in group 1, and 1 for the carry coin.
        for (int i = 1; i <= middleNum; i++)
        {
            destroyList.Add(go.transform.Find(i.ToString()).gameObject);
            for (int j = 1; j <= upNum; j++)
            {
                GameObject clone = go.transform.Find(i + "/" + j).gameObject;
                clone.transform.name = ((middleNum - i) * upNum + j + jwNum).ToString();
                moneyList.Add(clone);
            }
        }

        // Drawing stops in the same frame as the renaming and before the groups are destroyed,
        // because drawBundleLines looks up each group's child "1".
        _isDraw = false;
        StartCoroutine(DestroyLines());

        yield return new WaitForSeconds(0.5f);
        //回进位的位置
        Destroy(go2);
        // Coins move directly under AllMoney so that the group objects can be destroyed and every
        // coin can be found by its new number.
        foreach (GameObject clone in moneyList)
        {
            clone.transform.parent = go.transform;
        }
        foreach (GameObject clone in destroyList)
        {
            Destroy(clone);
        }

        //进位的钱回来
        if (jwNum != 0)
        {
            GameObject go4 = Instantiate(jwGo);
            go4.transform.position = jwGo.transform.position;
            go4.transform.parent = parentGo.transform;
            iTween.MoveTo(go4, iTween.Hash("x", go3.transform.position.x + 1, "y", go3.transform.position.y, "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(go4, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            for (int i = 1; i <= jwNum; i++)
            {
                GameObject clone = Instantiate(sender.transform.parent.Find("1/Enter").gameObject);
                clone.SetActive(true);
                clone.name = (jwNum + 1 - i).ToString();
                clone.transform.parent = go.transform;
                clone.transform.localScale = Vector3.one;
                clone.transform.position = new Vector3(go4.transform.position.x, go4.transform.position.y + 0.4f * (i - 1) * clone.transform.GetComponent<SpriteRenderer>().bounds.size.y, 0f);
                if (upNum != 0)
                {
                    clone.GetComponent<SpriteRenderer>().sortingOrder = go.transform.Find((jwNum + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder - i;
                    iTween.MoveTo(clone, iTween.Hash("x", go.transform.Find((jwNum + 1).ToString()).position.x, "y", go.transform.Find((jwNum + 1).ToString()).position.y + 0.40f * i * clone.transform.GetComponent<SpriteRenderer>().bounds.size.y, "easeType", "Linear", "time", 0.5f));
                }
                else
                {
                    clone.GetComponent<SpriteRenderer>().sortingOrder = 5 + jwNum - i;
                    iTween.MoveTo(clone, iTween.Hash("x", go3.transform.position.x, "y", go3.transform.position.y + 0.5f + 0.40f * i * clone.transform.GetComponent<SpriteRenderer>().bounds.size.y, "easeType", "Linear", "time", 0.5f));

                }
            }
            Destroy(go4);
            yield return new WaitForSeconds(0.5f);
        }

        // The column total counts both the product and the carry, for example 7 x 6 + 2 = 44.
        go3.GetComponent<TextMesh>().text = (upNum * middleNum + jwNum).ToString();
        if (upNum * middleNum + jwNum != 0)
        {
            go3.SetActive(true);
            destroyList = new List<GameObject>();
            yield return new WaitForSeconds(0.5f);
            // Each full ten, coins (i - 1) x 10 + 1 to i x 10, gets a border stretched from its
            // first coin to its tenth and collapses onto its fifth coin. Example: a total of 23
            // makes two bundles, on coins 5 and 15.
            for (int i = 1; i <= (upNum * middleNum + jwNum) / 10; i++)
            {
                GameObject clone = Instantiate(Section_Prefab.transform.Find("ChangeBorder").gameObject);
                clone.transform.position = new Vector3(go.transform.Find(((i - 1) * 10 + 5).ToString()).position.x, go.transform.Find(((i - 1) * 10 + 5).ToString()).position.y, 0f);
                clone.transform.localScale = new Vector3(1.0f, (go.transform.Find(((i - 1) * 10 + 1).ToString()).position.y - go.transform.Find(((i - 1) * 10 + 10).ToString()).position.y) / clone.transform.GetComponent<SpriteRenderer>().bounds.size.y, 1.0f);
                destroyList.Add(clone);
                for (int j = 1; j <= 10; j++)
                {
                    iTween.MoveTo(go.transform.Find(((i - 1) * 10 + j).ToString()).gameObject, iTween.Hash("position", go.transform.Find((i * 10 - 5).ToString()).position, "easeType", "Linear", "time", 0.5f));
                    iTween.ScaleTo(go.transform.Find(((i - 1) * 10 + j).ToString()).gameObject, iTween.Hash("x", scale, "y", scale, "easeType", "Linear", "time", 0.5f));
                }
            }
            yield return new WaitForSeconds(0.5f);

            foreach (GameObject clone in destroyList)
            {
                Destroy(clone);
            }

            // Of each collapsed ten, only coin 5, 15, 25 and so on is kept; it takes the coin
            // sprite of the next button column, and the other coins of that ten are destroyed.
            // Coins past the last full ten are left as they are.
            for (int i = 1; i <= (upNum * middleNum + jwNum) / 10 * 10; i++)
            {
                if ((i + 5) % 10 == 0)
                {
                    go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = parentGo.transform.Find((clickNum + 1).ToString() + "/1/Enter").GetComponent<SpriteRenderer>().sprite;
                }
                else
                {
                    Destroy(go.transform.Find((i).ToString()).gameObject);
                }
            }
            destroyList = new List<GameObject>();
            // Coins whose sprite differs from this column's coin sprite are the bundles. They fly
            // above the next Up digit, shrink, and are then destroyed.
            foreach (Transform child in go.transform)
            {
                if (child.GetComponent<SpriteRenderer>().sprite != sender.transform.parent.Find("1/Enter").GetComponent<SpriteRenderer>().sprite)
                {
                    destroyList.Add(child.gameObject);
                    iTween.MoveTo(child.gameObject, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + (number + 1)).position.x, "y", whiteBgGo.transform.Find("Up/" + (number + 1)).position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
                    iTween.ScaleTo(child.gameObject, iTween.Hash("x", 0.4f, "y", 0.4f, "easeType", "Linear", "time", 0.5f));
                }
            }
            yield return new WaitForSeconds(0.5f);
            
            foreach (GameObject clone in destroyList)
            {
                Destroy(clone);
            }
            // A total of 10 or more turns go3 into the carry label above the next Up digit,
            // showing total / 10, and stores it in jwGo for the next column.
            if (upNum * middleNum + jwNum >= 10) {
                go3.transform.position = new Vector3(whiteBgGo.transform.Find("Up/" + (number+1)).position.x, whiteBgGo.transform.Find("Up/" + (number+1)).position.y + 0.5f, 0f);
                go3.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
                go3.GetComponent<TextMesh>().text = ((upNum * middleNum + jwNum) / 10).ToString();
                jwGo = go3;
                jwGo.transform.parent = parentGo.transform;
            }else {
                go3.SetActive(false);
            }
            

            iTween.ScaleTo(go, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
        }
        // The total % 10 leftover coins are matched to the picked buttons, starting from the
        // highest-numbered coin. With too few picked, downNum coins land on buttons 1 to downNum
        // and the rest fall away. Example: total 23 with 1 picked leaves two coins falling.
        if (downNum < (upNum * middleNum + jwNum) % 10)
        {

            for (int i = 1; i <= downNum; i++)
            {
                go.transform.Find((upNum * middleNum + jwNum + 1 - i).ToString()).GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder;
                iTween.MoveTo(go.transform.Find((upNum * middleNum + jwNum + 1 - i).ToString()).gameObject, iTween.Hash("position", sender.transform.parent.Find(i.ToString()).position, "easeType", "Linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.5f);
            // This test holds for every column of levels 0 and 1 and for the last two columns of
            // levels 2 and 3. There, extra coins fall to y -4.5 and tilt; otherwise they drop to
            // -4.89 plus half a button height.
            if(number > 2) {
                for (int i = downNum + 1; i <= (upNum * middleNum + jwNum) % 10; i++)
                {
                    iTween.MoveTo(go.transform.Find((upNum * middleNum + jwNum + 1 - i).ToString()).gameObject, iTween.Hash("y", -4.5f, "easeType", "Linear", "time", 0.5f));
                    iTween.RotateTo(go.transform.Find((upNum * middleNum + jwNum + 1 - i).ToString()).gameObject, iTween.Hash("z", -15, "easeType", "Linear", "time", 0.5f));
                }
            }else {
                for (int i = downNum + 1; i <= (upNum * middleNum + jwNum) % 10; i++)
                {
                    iTween.MoveTo(go.transform.Find((upNum * middleNum + jwNum + 1 - i).ToString()).gameObject, iTween.Hash("y", -4.89f + sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 0.5f));
                }
            }
            yield return new WaitForSeconds(0.5f);
 
            // A wrong column ends the problem. Input stays locked because only BuildSectionUI
            // clears m_duringAnimation after a failure.
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(5f, 0f, 0f);
            Finish();
        }
        else if (downNum > (upNum * middleNum + jwNum) % 10)
        {

            for (int i = 1; i <= (upNum * middleNum + jwNum) % 10; i++)
            {
                GameObject clone = go.transform.Find((upNum * middleNum + jwNum + 1 - i).ToString()).gameObject;
                clone.transform.parent = sender.transform.parent.Find(i.ToString());
                clone.GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder;
                iTween.MoveTo(clone, iTween.Hash("position", sender.transform.parent.Find(i.ToString()).position, "easeType", "Linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.5f);
            if (number > 2) { 
                for (int i = ((upNum * middleNum + jwNum) % 10); i <= downNum; i++)
                {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 4;
                    iTween.MoveTo(sender.transform.parent.Find(i.ToString()).gameObject, iTween.Hash("y", -4.5f, "easeType", "Linear", "time", 0.5f));
                    iTween.RotateTo(sender.transform.parent.Find(i.ToString()).gameObject, iTween.Hash("z", -15, "easeType", "Linear", "time", 0.5f));
                }
                iTween.MoveTo(sender.transform.parent.gameObject, iTween.Hash("y", sender.transform.parent.position.y + 1.5f, "easeType", "Linear", "time", 0.5f));
            }
            else {
                for (int i = ((upNum * middleNum + jwNum) % 10); i <= downNum; i++)
                {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 4;
                    iTween.MoveTo(sender.transform.parent.gameObject, iTween.Hash("y", sender.transform.parent.position.y + 1.5f, "easeType", "Linear", "time", 0.5f));
                    iTween.MoveTo(sender.transform.parent.Find(i.ToString()).gameObject, iTween.Hash("y", -4.89f + sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 0.5f));
                }
            }
            yield return new WaitForSeconds(0.5f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(sender.transform.parent.position.x-0.6f, 0f, 0f);
            Finish();
        }
        else
        {
            // On an exact match, each leftover coin lands on its own button.
            m_currentTestIsCorrect = true;
            for (int i = 1; i <= (upNum * middleNum + jwNum) % 10; i++)
            {
                go.transform.Find((upNum * middleNum + jwNum + 1 - i).ToString()).GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(i.ToString() +"/Enter").GetComponent<SpriteRenderer>().sortingOrder;
                iTween.MoveTo(go.transform.Find((upNum * middleNum + jwNum + 1 - i).ToString()).gameObject, iTween.Hash("position", sender.transform.parent.Find(i.ToString()).position,"easeType", "Linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.5f);
            // The last column is the second at level 0, the third at level 1 and the fourth
            // otherwise; answering it ends the problem through Finish.
            if (m_currentLevel == 0 && clickNum == 2)
            {
                Finish();
            }
            else if (m_currentLevel == 1 && clickNum == 3)
            {
                Finish();
            }
            else if (clickNum == 4)
            {
                Finish();
            }
            else
            {
                //最小位为零的情况
                if (m_currentLevel == 1 && clickNum == 2)
                {
                    whiteBgGo.transform.Find("Up/5").GetComponent<TextMesh>().text = "0";
                }

                //小数点的显示
                if (clickNum == 2)
                {
                    if(m_currentLevel == 2 || m_currentLevel == 3)
                        whiteBgGo.transform.Find("Down/Point").gameObject.SetActive(true);
                } 

                // Answered digits are greyed out, and both Bg markers move to the next column.
                whiteBgGo.transform.Find("Up/" + number.ToString()).GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,0.5f);
                whiteBgGo.transform.Find("Down/" + number.ToString()).GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
                whiteBgGo.transform.Find("Up/Bg").position = whiteBgGo.transform.Find("Up/" + (number + 1)).position;
                whiteBgGo.transform.Find("Down/Bg").position = whiteBgGo.transform.Find("Down/" + (number + 1)).position;

                // The carry for the next column is the number of tens, so a total of 44 leaves
                // jwNum at 4.
                jwNum = (upNum * middleNum + jwNum) / 10;
                m_duringAnimation = false;
                // Unlocks input and enables the next button column, which is found by the name
                // clickNum + 1.
                foreach (Transform child in parentGo.transform.Find((clickNum + 1).ToString()))
                {
                    child.GetComponent<PolygonCollider2D>().enabled = true;
                    child.GetComponent<SpriteRenderer>().color = Vector4.one;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds one line per coin group. Each line runs from 0.3 right of the multiplier label to
    /// the left edge of the group's coin "1", at the group's height.
    /// </summary>
    void drawBundleLines(List<GameObject> array, GameObject go)
    {
        // The previous frame's lines are removed before new ones are made, so the list holds one
        // line per group.
        for(int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = 0; i < array.Count; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x + 0.3f, go.transform.position.y);
            linePoints[1] = new Vector2(array[i].transform.position.x - array[i].transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x / 2, array[i].transform.position.y);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(73f / 255f, 122f / 255f, 213f / 255f, 1f));
            line.Draw();
            ListLines.Add(line);

        }
        // Vectrosity's canvas is switched to world space with sorting order 2 so the lines draw
        // among the world sprites. The draw flag makes this happen once per set of lines rather
        // than every frame.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject Patter = GameObject.Find("VectorCanvas");
            Patter.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            Patter.GetComponent<Canvas>().sortingOrder = 2;
        }
    }

    /// <summary>
    /// Keeps input locked, waits half a second and then removes the lines. Clearing draw makes the
    /// next column set up the canvas again.
    /// </summary>
    IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }

    /// <summary>
    /// Only a correct problem advances m_currentTest. progress is the fraction solved, so 3 of 5
    /// gives 0.6.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest+=1;
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second before calling OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }


    /// <summary>
    /// Destroying parentGo removes the whole problem, buttons and coins included, before
    /// BuildSectionUI builds the problem at m_currentTest.
    /// </summary>
    protected override void NewTest(){
        Destroy(parentGo);
        Destroy(barBgGo);
        BuildSectionUI();
    }

    /// <summary>
    /// Ignored while a column animates. Otherwise it clears the tablet highlight, turns off the
    /// confirm button and rebuilds the current problem with the same numbers, since the arrays are
    /// not regenerated.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(isEnable: false);

        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier()
    {
    }

}
