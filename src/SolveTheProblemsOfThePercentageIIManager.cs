/*
 * Runs a multiple-choice percentage exercise. For the current level it generates seven random
 * problems up front. For each problem it builds a question, an answer template with one slot
 * replaced by "?", and four shuffled option cards. Start must run LoadAssetBundle and
 * InitGameVariables before BuildSectionUI, because building reads Section_Prefab, dataList and
 * typeArr. A click on a card runs StartAnimation, which moves the chosen text into the blank,
 * writes a four-line worked solution, compares the choice with the hidden slot and calls Finish.
 * NewTest and RedoCurrentTest destroy everything under parentGo and rebuild the problem indexed by
 * m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class SolveTheProblemsOfThePercentageIIManager : SectionManager
{
    /// <summary>
    /// Number of problems generated per session; Finish also divides by it to get the progress
    /// fraction.
    /// </summary>
    private int m_maxTest = 7;

    private GameObject parentGo;
    private GameObject selectButtonGo;
    private GameObject questionGo;
    private GameObject helpTextGo;
    private GameObject needGo;
    private GameObject correctGo;

    /// <summary>
    /// One four-string entry per problem, with a meaning that depends on the level; question and
    /// answer-template children are named by their index into this array.
    /// </summary>
    private List<string[]> dataList;
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Per problem, the name of the answer-template slot ("0".."3") that is hidden and must be
    /// chosen. Level 1 draws 0..3; the other levels draw 0..2.
    /// </summary>
    private int[] typeArr;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a card is clicked and cleared only by BuildSectionUI, so input is ignored from the
    /// click until the next test is built.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Two-point buffer reused for every line drawn in drawBundleLines.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Card currently under the pointer or pressed. On tablets a release or exit only counts when
    /// it matches this card.
    /// </summary>
    private GameObject m_obj;

    private GameObject Section_Prefab;

    /// <summary>
    /// Maps 1..9 to Chinese numerals. Level 3 casts the tens digit of a percentage to it, e.g.
    /// "70%" split on '0' gives "7", shown as 七.
    /// </summary>
    enum chineseText { 一 = 1, 二, 三, 四, 五, 六, 七, 八, 九 }


    VectorLine line;
    /// <summary>
    /// Guards the one-time canvas setup in drawBundleLines; DestroyLines clears it again.
    /// </summary>
    bool draw;

    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        // The first build reads dataList[0]; only a correct answer in Finish moves this index
        // forward.
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
    }


    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
    }

    protected override void InitGameVariables()
    {
        // The level is read once here, and every later branch in this class keys off the stored
        // value.
        m_currentLevel = GameController.Instance.currentLevel;
        dataList = new List<string[]>();
        typeArr = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Levels 0 and 3 fill only entries 0..2, leaving index 3 null.
            string[] dataArr = new string[4];
            List<int> list = new List<int>();
            // Pool of the digits 1..9 without 5. Drawing with Remove means the two level-0 picks
            // always differ.
            for (int j = 1; j < 10; j++)
            {
                if (j != 5) list.Add(j);
            }
            if (m_currentLevel == 0)
            {
                // Unity's integer Random.Range excludes its upper bound, so this gives 0..2.
                typeArr[i] = Random.Range(0, 3);
                int a = list[Random.Range(0, list.Count)];
                list.Remove(a);
                int b = list[Random.Range(0, list.Count)];
                list.Remove(b);
                // Redraws while the two tens digits sum to 10, returning both to the pool first so
                // it stays at eight digits. For example, a=3, b=7 would be rejected.
                while ((a + b) == 10)
                {
                    list.Add(a);
                    list.Add(b);
                    a = list[Random.Range(0, list.Count)];
                    list.Remove(a);
                    b = list[Random.Range(0, list.Count)];
                    list.Remove(b);
                }
                // Each digit is 1..9, so c is 11..99 and never contains a zero.
                int c = Random.Range(1, 10) * 10 + Random.Range(1, 10);
                dataArr[0] = a + "0%";
                dataArr[1] = b + "0%";
                dataArr[2] = c.ToString() ;
            }
            else if (m_currentLevel == 1)
            {
                typeArr[i] = Random.Range(0, 4);
                int c = Random.Range(10, 100);
                int a = list[Random.Range(0, list.Count)];
                list.Remove(a);
                // Tens digit 1..3 and units digit 2..9 give 12..39, so f% is never a multiple of
                // ten.
                int f = Random.Range(1, 4) * 10 + Random.Range(2, 10);
                // d is drawn from 10..f-1 and redrawn while it is a multiple of ten. For f=12 only
                // 11 survives; 12 is the smallest f, so a valid d always exists.
                int d = Random.Range(10, f);
                while (d % 10 == 0)
                {
                    d = Random.Range(10, f);
                }
                dataArr[0] = c.ToString();
                dataArr[1] = a + "0%";
                dataArr[2] = f + "%";
                dataArr[3] = d + "%";
            }
            else if (m_currentLevel == 2)
            {
                typeArr[i] = Random.Range(0, 3);
                // a is 1000..4999, b is 1..9, c is 1..5 (shown as 10%..50%), and d is a+50..a+499
                // with a decimal digit 1..8 appended. For example, a=3070 could give "3120.4".
                int a = Random.Range(1000, 5000);
                int b = Random.Range(1, 10);
                int c = Random.Range(1, 6);
                int d = Random.Range(a + 50, a + 500);
                dataArr[0] = a.ToString();
                dataArr[1] = b.ToString();
                dataArr[2] = c + "0%";
                dataArr[3] = d + "." + Random.Range(1, 9);
            }
            else if (m_currentLevel == 3)
            {
                typeArr[i] = Random.Range(0, 3);
                // a is 1..8 (shown as 10%..80%), b is 11..99 and c is 3000..9999.
                int a = Random.Range(1, 9);
                int b = Random.Range(11, 100);
                int c = Random.Range(3000, 10000);
                dataArr[0] = a + "0%";
                dataArr[1] = b.ToString();
                dataArr[2] = c.ToString();
            }
            dataList.Add(dataArr);
        }
    }

    private void InitAllfont()
    {
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9, -3.8f, 0);
        // Re-enables card input for the new test; StartAnimation set this flag and nothing else
        // clears it.
        m_duringAnimation = false;

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section4_Bg");

        // Everything built below is parented here, so NewTest can remove a whole test with one
        // Destroy.
        parentGo = new GameObject("Parent");


        string[] dataArr = dataList[m_currentTest];
        // Picks the question layout for this level. Every child except "Blue" is named by an index
        // into dataArr.
        questionGo = Instantiate(Section_Prefab.transform.Find("Question/" + m_currentLevel).gameObject);
        questionGo.transform.parent = parentGo.transform;
        questionGo.transform.position = new Vector3(0, 3.13f, 0);
        foreach (Transform child in questionGo.transform)
        {
            if (child.name != "Blue")
            {
                child.GetComponent<TextMesh>().text = dataArr[int.Parse(child.name)];
                if (m_currentLevel == 3 && child.name == "0")
                {
                    // Level 3 shows slot 0 as a Chinese numeral instead of a percentage, e.g.
                    // "30%" becomes 三.
                    child.GetComponent<TextMesh>().text = ((chineseText)int.Parse(dataArr[int.Parse(child.name)].Split('0')[0])).ToString();
                }
            }
        }

        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;

        int num = 4;
        for (int i = 0; i < num; i++)
        {
            GameObject buttonGo = Instantiate(Section_Prefab.transform.Find("Button").gameObject);
            buttonGo.transform.parent = selectButtonGo.transform;
            // Spreads the cards evenly across x -8..8: -8 + 4·(i+0.5) gives -6, -2, 2 and 6.
            buttonGo.transform.position = new Vector3(-8 + 1.0f * 16 / num * (i + 0.5f), 0, 0);
        }


        // This first instance is only the background. The variable is reassigned on the next
        // statement to the answer template, which the rest of the class uses.
        helpTextGo = Instantiate(Section_Prefab.transform.Find("HelpTextBg").gameObject);
        helpTextGo.transform.position = new Vector3(0, -3.0f, 0);
        helpTextGo.transform.parent = parentGo.transform;

        helpTextGo = Instantiate(Section_Prefab.transform.Find("Answer/" + m_currentLevel.ToString()).gameObject);
        helpTextGo.transform.position = new Vector3(0, -2.58f, 0);
        helpTextGo.transform.parent = parentGo.transform;
        helpTextGo.name = "HelpText";

        int correctIndex = typeArr[m_currentTest];
        // Fills the template slots "0".."3". The slot at correctIndex is hidden below, and its
        // text becomes the correct option.
        if (m_currentLevel == 0)
        {
            // For example, a=3, b=8, c=47 gives "1+30%", "80%" and "A+47".
            helpTextGo.transform.Find("0").GetComponent<TextMesh>().text = "1+" + dataArr[0];
            helpTextGo.transform.Find("1").GetComponent<TextMesh>().text = dataArr[1];
            helpTextGo.transform.Find("2").GetComponent<TextMesh>().text = "A+" + dataArr[2];
        }
        else if (m_currentLevel == 1)
        {
            helpTextGo.transform.Find("0").GetComponent<TextMesh>().text = dataArr[1];
            helpTextGo.transform.Find("1").GetComponent<TextMesh>().text = dataArr[2];
            helpTextGo.transform.Find("2").GetComponent<TextMesh>().text = "1-" + dataArr[1];
            helpTextGo.transform.Find("3").GetComponent<TextMesh>().text = dataArr[3];
        }
        else if (m_currentLevel == 2)
        {
            helpTextGo.transform.Find("0").GetComponent<TextMesh>().text = dataArr[0];
            helpTextGo.transform.Find("1").GetComponent<TextMesh>().text = dataArr[1];
            helpTextGo.transform.Find("2").GetComponent<TextMesh>().text = "1-" + dataArr[2];
        }
        else if (m_currentLevel == 3)
        {
            helpTextGo.transform.Find("0").GetComponent<TextMesh>().text = "1-" + dataArr[0];
            helpTextGo.transform.Find("1").GetComponent<TextMesh>().text = dataArr[1];
            helpTextGo.transform.Find("2").GetComponent<TextMesh>().text = dataArr[2];
        }
        // Num children, like the question's children, are named by their dataArr index.
        foreach (Transform child in helpTextGo.transform.Find("Num"))
        {
            child.GetComponent<TextMesh>().text = dataArr[int.Parse(child.name)];
        }

        // Keeps only the first line of each Symbol text, and of Blue below.
        foreach (Transform child in helpTextGo.transform.Find("Symbol"))
        {
            string[] arr = child.GetComponent<TextMesh>().text.Split('\n');
            child.GetComponent<TextMesh>().text = null;
            child.GetComponent<TextMesh>().text = arr[0];
        }
        helpTextGo.transform.Find("Blue").GetComponent<TextMesh>().text = helpTextGo.transform.Find("Blue").GetComponent<TextMesh>().text.Split('\n')[0];

        // Cloned after filling, so the clone shows the complete answer including the soon-hidden
        // slot. It is recoloured in the highlight colour and kept inactive until the solution is
        // revealed.
        correctGo = Instantiate(helpTextGo);
        correctGo.transform.parent = parentGo.transform;
        correctGo.SetActive(false);

        foreach (Transform child in correctGo.transform)
        {
            if (child.name == "Num" || child.name == "Symbol")
            {
                foreach (Transform child1 in child)
                {
                    child1.GetComponent<TextMesh>().color = new Vector4(1, 0.52156862745f, 0.16470588235f, 1);
                }
            }
            else
            {
                child.GetComponent<TextMesh>().color = new Vector4(1, 0.52156862745f, 0.16470588235f, 1);
            }
        }

        // Only the GameObject is hidden; its TextMesh text stays set and is read back both for the
        // correct option and for the final comparison.
        helpTextGo.transform.Find(correctIndex.ToString()).gameObject.SetActive(false);

        // The "?" marker sits on the hidden slot. StartAnimation also uses it as the drop target
        // and as the template for the explanation lines.
        needGo = Instantiate(Section_Prefab.transform.Find("Button/Text").gameObject);
        needGo.transform.parent = parentGo.transform;
        needGo.GetComponent<TextMesh>().text = "?";

        needGo.transform.position = helpTextGo.transform.Find(correctIndex.ToString()).position;

        // The option list is the correct text first, then three distractors chosen by level and
        // hidden slot.
        List<string> list = new List<string>();
        list.Add(helpTextGo.transform.Find(correctIndex.ToString()).GetComponent<TextMesh>().text);
        if (m_currentLevel == 0)
        {
            switch (correctIndex)
            {
                case 0:
                    // For example, with a=3 and b=8 the correct option is "1+30%" and the
                    // distractors are "1+80%", "1-30%" and "1-80%".
                    list.Add("1+" + dataArr[1]);
                    list.Add("1-" + dataArr[0]);
                    list.Add("1-" + dataArr[1]);
                    break;
                case 1:
                    list.Add(dataArr[0]);
                    // For example, with 30% and 80% the correct option is "80%" and the
                    // distractors are "30%", "70%" and "20%". The rule that a+b≠10 keeps 100−a
                    // from equalling b, and excluding 5 keeps 100−b from equalling b.
                    list.Add((100 - int.Parse(dataArr[0].Split('%')[0])) + "%");
                    list.Add((100 - int.Parse(dataArr[1].Split('%')[0])) + "%");
                    break;
                case 2:
                    list.Add("A-" + dataArr[2]);
                    list.Add("A×" + dataArr[0]);
                    list.Add("A×" + dataArr[1]);
                    break;
            }
        }
        else if (m_currentLevel == 1)
        {
            switch (correctIndex)
            {
                case 0:
                    // f% and d% are never multiples of ten, while a0% and 100−a0% always are, and
                    // a≠5, so all four options differ.
                    list.Add(dataArr[2]);
                    list.Add(dataArr[3]);
                    list.Add((100 - int.Parse(dataArr[1].Split('%')[0])) + "%");
                    break;
                case 1:
                    list.Add(dataArr[1]);
                    list.Add(dataArr[3]);
                    list.Add((100 - int.Parse(dataArr[2].Split('%')[0])) + "%");
                    break;
                case 2:
                    list.Add("1-" + dataArr[2]);
                    list.Add("1-" + dataArr[3]);
                    list.Add("1+" + dataArr[1]);
                    break;
                case 3:
                    list.Add(dataArr[2]);
                    list.Add(dataArr[1]);
                    list.Add((100 - int.Parse(dataArr[3].Split('%')[0])) + "%");
                    break;
            }
        }
        else if (m_currentLevel == 2)
        {
            switch (correctIndex)
            {
                case 0:
                    list.Add(dataArr[3]);
                    // Adds b to the decimal amount, e.g. "3120.4" with b=5 gives 3125.4. The next
                    // distractor adds b to the principal.
                    list.Add(((float.Parse(dataArr[3]) + int.Parse(dataArr[1])) + "").ToString());
                    list.Add(((float.Parse(dataArr[0]) + int.Parse(dataArr[1])) + "").ToString());
                    break;
                case 1:
                    // The distractors are the three integers just above the correct b.
                    list.Add(((int.Parse(dataArr[1])) + 1) + "");
                    list.Add(((int.Parse(dataArr[1])) + 2) + "");
                    list.Add(((int.Parse(dataArr[1])) + 3) + "");
                    break;
                case 2:
                    list.Add("1+" + dataArr[2]);
                    // For example, with c=20% the options are "1-20%" (correct), "1+20%", "1-30%"
                    // and "1+30%".
                    list.Add("1-" + (int.Parse(dataArr[2].Split('%')[0]) + 10) + "%");
                    list.Add("1+" + (int.Parse(dataArr[2].Split('%')[0]) + 10) + "%");
                    break;
            }
        }
        else if (m_currentLevel == 3)
        {
            switch (correctIndex)
            {
                case 0:
                    list.Add("1+" + dataArr[0]);
                    list.Add("1-" + (int.Parse(dataArr[0].Split('%')[0]) + 10) + "%");
                    list.Add("1+" + (int.Parse(dataArr[0].Split('%')[0]) + 10) + "%");
                    break;
                case 1:
                    list.Add(((int.Parse(dataArr[1])) + 1) + "");
                    list.Add(((int.Parse(dataArr[1])) + 2) + "");
                    list.Add(((int.Parse(dataArr[1])) - 1) + "");
                    break;
                case 2:
                    // For example, with b=45 and c=5000 the distractors are "X", "5045" and
                    // "4955".
                    list.Add("X");
                    list.Add(((float.Parse(dataArr[2]) + int.Parse(dataArr[1])) + "").ToString());
                    list.Add(((float.Parse(dataArr[2]) - int.Parse(dataArr[1])) + "").ToString());
                    break;
            }
        }

        // Each card takes a random remaining string and removes it, so the four options are
        // shuffled and each is used once.
        foreach (Transform child in selectButtonGo.transform)
        {
            string s = list[Random.Range(0, list.Count)];
            child.Find("Text").GetComponent<TextMesh>().text = s;
            list.Remove(s);
        }
    }

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: a press highlights and records the card, and a release fires only on that
        // same card. An exit only clears the highlight of the recorded card.
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up" && m_obj == sender)
        {
            MouseDown(sender);
        }
        if (eventString == "exit" && m_obj == sender)
        {
            MouseExit(sender);
        }
    }


    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Blocks every input during the card animation, including the redo and status-bar buttons.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }
        //set up what the buttons do

        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }
        // Status-bar children are handled only by the base class and never reach the card logic.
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
            // On desktop, any event other than "enter" or "down" resets the highlight.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
            else
            {
                MouseExit(sender);
            }
        }
    }

    private void MouseDown(GameObject sender)
    {
        // A click starts the whole answer sequence as a coroutine; the coroutine immediately sets
        // m_duringAnimation.
        StartCoroutine(StartAnimation(sender));
    }

    private void MouseExit(GameObject sender)
    {
        m_obj = null;
        sender.GetComponent<SpriteRenderer>().color = Vector4.one;
    }

    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        // Highlight tint for the hovered card; MouseExit restores white.
        sender.GetComponent<SpriteRenderer>().color = new Vector4(1, 1 * 230f / 255, 1 * 89f / 255, 1);
    }

    private void drawBundleLines(List<GameObject> array, GameObject go, int num, int num1)
    {
        // Destroys the previous set of lines before drawing a new one. The new lines run from 0.4
        // below go to the top edge of each item's "GameObject" sprite, for items num1..num-1.
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = num1; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            // Above level 1, when starting from the first item, the end x is fixed at -7.6 instead
            // of the item's own x.
            if (m_currentLevel > 1 && num1 == 0)
            {
                linePoints[1] = new Vector2(-7.6f, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2);
            }
            else
            {
                linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2);
            }
            //order lines
            line = new VectorLine("Line", linePoints, null, 0.05f);

            line.SetColor(new Vector4(0.4745098f, 0.64705882352f, 0.62352941f, 1));

            line.Draw();
            ListLines.Add(line);
        }
        // The first time the canvas exists, it is switched to world space with sorting order 2.
        // The draw flag stops this from repeating until DestroyLines clears it.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject obj = (GameObject.Find("VectorCanvas"));
            obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;

            obj.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }
    IEnumerator DestroyLines()
    {
        // Marks an animation in progress, then after 0.7 seconds clears the draw flag and destroys
        // the drawn lines.
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.7f);
        draw = false;

        VectorLine.Destroy(ListLines);
    }


    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;

        sender.GetComponent<SpriteRenderer>().color = Vector4.one;

        GameObject selectTextGo = null;
        string[] dataArr = dataList[m_currentTest];
        foreach (Transform child in selectButtonGo.transform)
        {
            if (child.gameObject != sender)
            {
                // Unchosen cards turn edge-on (90°) over 0.5 s.
                iTween.RotateTo(child.gameObject, iTween.Hash("y", 90, "easeType", "Linear", "time", 0.5f));
            }
            else
            {
                selectTextGo = child.Find("Text").gameObject;
                // Reparented to the template so the chosen text survives the cards shrinking and
                // is destroyed along with the template.
                selectTextGo.transform.parent = helpTextGo.transform;
                if (m_currentLevel == 0)
                {
                    // In level 0, "A×" options land 0.4 to the right of the blank; all other
                    // options centre on it.
                    if (selectTextGo.GetComponent<TextMesh>().text == ("A×" + dataArr[0]) || selectTextGo.GetComponent<TextMesh>().text == ("A×" + dataArr[1]))
                    {
                        iTween.MoveTo(selectTextGo, iTween.Hash("x", needGo.transform.position.x + 0.4f, "y", needGo.transform.position.y + 0.6f, "easeType", "Linear", "time", 0.5f));
                    }
                    else
                    {
                        iTween.MoveTo(selectTextGo, iTween.Hash("x", needGo.transform.position.x, "y", needGo.transform.position.y + 0.6f, "easeType", "Linear", "time", 0.5f));
                    }
                }
                else
                {
                    iTween.MoveTo(selectTextGo, iTween.Hash("x", needGo.transform.position.x, "y", needGo.transform.position.y + 0.6f, "easeType", "Linear", "time", 0.5f));
                }
            }
        }
        yield return new WaitForSeconds(0.5f);
        foreach (Transform child in selectButtonGo.transform)
        {
            if (child.gameObject != sender)
            {
                // Once edge-on, the unchosen cards swap to the back sprite and hide their text
                // while finishing the turn to 180°.
                child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("BackSprite").GetComponent<SpriteRenderer>().sprite;
                child.Find("Text").gameObject.SetActive(false);
                iTween.RotateTo(child.gameObject, iTween.Hash("y", 180, "easeType", "Linear", "time", 0.5f));
            }
            else
            {
                // Hides the "?" and lowers the chosen text the last 0.6 units into the blank.
                needGo.SetActive(false);
                iTween.MoveTo(selectTextGo, iTween.Hash("y", needGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
            }
        }
        yield return new WaitForSeconds(0.7f);
        foreach (Transform child in selectButtonGo.transform)
        {
            // All cards shrink to nothing; the chosen text is no longer their child, so it stays
            // visible.
            iTween.ScaleTo(child.gameObject, iTween.Hash("y", 0, "x", 0, "easeType", "Linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);

        // s_g accumulates expression text from earlier lines so later lines can repeat it.
        string s_g = null;
        float time = 2;


        if (m_currentLevel == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                // Each line is cloned from the hidden "?" and must be activated explicitly. Lines
                // are left-aligned at x -6, stepping 0.4 down from y 1.
                GameObject text_go1 = Instantiate(needGo);
                text_go1.transform.parent = this.parentGo.transform;
                text_go1.SetActive(true);
                text_go1.transform.localScale = new Vector3(0.6f, 0.6f, 0);
                text_go1.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
                text_go1.GetComponent<TextMesh>().color = new Vector4(0.3254902f, 0.3137255f, 0.11764705f, 1);
                text_go1.transform.position = new Vector3(-6, 1 - i * 0.4f, 0);
                if (i == 0)
                {
                    text_go1.GetComponent<TextMesh>().text = "定价=A×(1+" + dataArr[0] + ")";
                    s_g = "A×(1+" + dataArr[0] + ")";
                }
                else if (i == 1)
                {
                    text_go1.GetComponent<TextMesh>().text = "售价=定价×" + dataArr[1] + "=" + s_g + "×" + dataArr[1];
                }
                else if (i == 2)
                {
                    text_go1.GetComponent<TextMesh>().text = "售价=利润+进价=A+" + dataArr[2];
                }
                else if (i == 3)
                {
                    // The fourth line shows the full answer at 0.6 scale beside it; the x offset
                    // differs per level.
                    text_go1.GetComponent<TextMesh>().text = "所以,";
                    correctGo.transform.localScale = new Vector3(0.6f, 0.6f, 0);
                    correctGo.transform.position = new Vector3(-3.58f, text_go1.transform.position.y, 0);
                    correctGo.SetActive(true);
                }
                yield return new WaitForSeconds(time);
            }
        }
        else if (m_currentLevel == 1)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject text_go1 = Instantiate(needGo);
                text_go1.transform.parent = this.parentGo.transform;
                text_go1.SetActive(true);
                text_go1.transform.localScale = new Vector3(0.6f, 0.6f, 0);
                text_go1.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
                text_go1.GetComponent<TextMesh>().color = new Vector4(0.3254902f, 0.3137255f, 0.11764705f, 1);
                text_go1.transform.position = new Vector3(-6, 1 - i * 0.4f, 0);

                if (i == 0)
                {
                    text_go1.GetComponent<TextMesh>().text = "税率为" + dataArr[2] + "的电脑税额=" + dataArr[0] + "×" + dataArr[1] + "×" + dataArr[2];
                    s_g = dataArr[0] + "×" + dataArr[1] + "×" + dataArr[2];
                }
                else if (i == 1)
                {
                    text_go1.GetComponent<TextMesh>().text = "税率为" + dataArr[3] + "的电脑税额=" + dataArr[0] + "×(1-" + dataArr[1] + ")×" + dataArr[3];
                    // Appends the second tax expression so line three shows the sum of both.
                    s_g += "+" + dataArr[0] + "×(1-" + dataArr[1] + ")×" + dataArr[3];
                }
                else if (i == 2)
                {
                    text_go1.GetComponent<TextMesh>().text = "纳税总额=税率为" + dataArr[2] + "的电脑税额+税率为" + dataArr[3] + "的电脑税额=" + s_g;
                }
                else if (i == 3)
                {
                    text_go1.GetComponent<TextMesh>().text = "所以,";
                    correctGo.transform.localScale = new Vector3(0.6f, 0.6f, 0);
                    correctGo.transform.position = new Vector3(-2.6f, text_go1.transform.position.y, 0);
                    correctGo.SetActive(true);
                }
                yield return new WaitForSeconds(time);
            }
        }
        else if (m_currentLevel == 2)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject text_go1 = Instantiate(needGo);
                text_go1.transform.parent = this.parentGo.transform;
                text_go1.SetActive(true);
                text_go1.transform.localScale = new Vector3(0.6f, 0.6f, 0);
                text_go1.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
                text_go1.GetComponent<TextMesh>().color = new Vector4(0.3254902f, 0.3137255f, 0.11764705f, 1);
                text_go1.transform.position = new Vector3(-6, 1 - i * 0.4f, 0);

                if (i == 0)
                {
                    text_go1.GetComponent<TextMesh>().text = "税前利息=本金×利率×时间=" + dataArr[0] + "X×" + dataArr[1];
                    s_g = dataArr[0] + "X×" + dataArr[1];
                }
                else if (i == 1)
                {
                    text_go1.GetComponent<TextMesh>().text = "税后利息=税前利息×(1-" + dataArr[2] + ")=" + s_g + "×(1-" + dataArr[2] + ")";
                    // Extends the interest expression so line three can add the principal to it.
                    s_g += "×(1-" + dataArr[2] + ")";
                }
                else if (i == 2)
                {
                    text_go1.GetComponent<TextMesh>().text = "实际金额=税后利息+本金=" + s_g + "+" + dataArr[0];
                }
                else if (i == 3)
                {
                    text_go1.GetComponent<TextMesh>().text = "所以,";
                    correctGo.transform.localScale = new Vector3(0.6f, 0.6f, 0);
                    correctGo.transform.position = new Vector3(-2.9f, text_go1.transform.position.y, 0);
                    correctGo.SetActive(true);
                }
                yield return new WaitForSeconds(time);
            }
        }
        else if (m_currentLevel == 3)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject text_go1 = Instantiate(needGo);
                text_go1.transform.parent = this.parentGo.transform;
                text_go1.SetActive(true);
                text_go1.transform.localScale = new Vector3(0.6f, 0.6f, 0);
                text_go1.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
                text_go1.GetComponent<TextMesh>().color = new Vector4(0.3254902f, 0.3137255f, 0.11764705f, 1);
                text_go1.transform.position = new Vector3(-6, 1 - i * 0.4f, 0);

                if (i == 0)
                {
                    text_go1.GetComponent<TextMesh>().text = ((chineseText)int.Parse(dataArr[0].Split('0')[0])).ToString() + "成=" + dataArr[0];
                }
                else if (i == 1)
                {
                    text_go1.GetComponent<TextMesh>().text = "现价=原价×(1-" + dataArr[0] + ")=X×(1-" + dataArr[0] + ")";
                    s_g = "X×(1-" + dataArr[0] + ")";
                }
                else if (i == 2)
                {
                    text_go1.GetComponent<TextMesh>().text = "总消费=现价+运费=" + s_g + "+" + dataArr[1];
                }
                else if (i == 3)
                {
                    text_go1.GetComponent<TextMesh>().text = "所以,";
                    correctGo.transform.localScale = new Vector3(0.6f, 0.6f, 0);
                    correctGo.transform.position = new Vector3(-3.75f, text_go1.transform.position.y, 0);
                    correctGo.SetActive(true);
                }
                yield return new WaitForSeconds(time);
            }
        }
        // Leaves a faded copy (alpha 0.6) beside the last explanation line while correctGo rises
        // above the template at full scale.
        GameObject correct_go1 = Instantiate(correctGo);
        correct_go1.transform.parent = this.parentGo.transform;
        correct_go1.transform.position = correctGo.transform.position;
        foreach (Transform child in correct_go1.transform)
        {
            if (child.name == "Num" || child.name == "Symbol")
            {
                foreach (Transform child1 in child)
                {
                    child1.GetComponent<TextMesh>().color = new Vector4(1, 0.52156862745f, 0.16470588235f, 0.6f);
                }
            }
            else
            {
                child.GetComponent<TextMesh>().color = new Vector4(1, 0.52156862745f, 0.16470588235f, 0.6f);
            }
        }

        iTween.MoveTo(correctGo, iTween.Hash("x", helpTextGo.transform.position.x, "y", helpTextGo.transform.position.y + 0.6f, "easeType", "Linear", "time", 0.5f));
        iTween.ScaleTo(correctGo, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.8f);
        // The choice is correct when its text equals the hidden slot's text. Both are plain
        // strings taken from the same sources, so the correct card always matches.
        if (selectTextGo.GetComponent<TextMesh>().text == helpTextGo.transform.Find(typeArr[m_currentTest].ToString()).GetComponent<TextMesh>().text)
        {
            m_currentTestIsCorrect = true;
            // On success the full answer drops onto the template line and the template is hidden,
            // leaving only the highlighted answer.
            iTween.MoveTo(correctGo, iTween.Hash("x", helpTextGo.transform.position.x, "y", helpTextGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            helpTextGo.SetActive(false);
            Finish();
            yield break;
        }
        else
        {
            m_currentTestIsCorrect = false;
            // Five 0.2 s steps alternating red and dark. Red falls on i = 0, 2 and 4, so the
            // template ends red.
            for (int i = 0; i < 5; i++)
            {
                Vector4 g_color;
                if (i % 2 == 0)
                {
                    g_color = Color.red;
                }
                else
                {
                    g_color = new Vector4(0.19607843137254901960784313725490f, 0.18823529411764705882352941176471f,0.18823529411764705882352941176471f, 1);
                }

                foreach (Transform child in helpTextGo.transform)
                {
                    if (child.name == "Num" || child.name == "Symbol")
                    {
                        foreach (Transform child1 in child)
                        {
                            child1.GetComponent<TextMesh>().color = g_color;
                        }
                    }
                    else
                    {
                        child.GetComponent<TextMesh>().color = g_color;
                    }
                }
                yield return new WaitForSeconds(0.2f);
            }

            // On failure the correct answer takes the template's place and the wrong template
            // slides down to y -5.1.
            iTween.MoveTo(correctGo, iTween.Hash("x", helpTextGo.transform.position.x, "y", helpTextGo.transform.position.y, "easeType", "Linear", "time", 0.2f));
            iTween.MoveTo(helpTextGo, iTween.Hash("y", -5.1f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            // Each level places the failure marker at its own x before reporting.
            if (m_currentLevel == 0)
            {
                p_beaconMiddle.transform.position = new Vector3(-2.9f, 0, 0);
            }
            else if (m_currentLevel == 1)
            {
                p_beaconMiddle.transform.position = new Vector3(-4.5f, 0, 0);
            }
            else if (m_currentLevel == 2)
            {
                p_beaconMiddle.transform.position = new Vector3(-4.1f, 0, 0);
            }
            else if (m_currentLevel == 3)
            {
                p_beaconMiddle.transform.position = new Vector3(-2.63f, 0, 0);
            }
            Finish();
            yield break;
        }
    }

    private void Finish()
    {
        // Success advances m_currentTest and reports progress, e.g. after the third correct answer
        // 3/7 ≈ 0.43. Failure leaves the index unchanged, so the next build reads the same
        // problem.
        if (m_currentTestIsCorrect)
        {
            this.m_currentTest++;
            float progress = (float)this.m_currentTest / (float)this.m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    // Coroutines
    private IEnumerator WaitOnFailure()
    {
        // Waits one second, then lets the base class finish the test.
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
        yield break;
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying parentGo removes every object built for the test, including the reparented
        // chosen text. BuildSectionUI then rebuilds from dataList[m_currentTest].
        Object.Destroy(this.parentGo);
        this.BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        // Redo is refused mid-animation. Otherwise it rebuilds the same problem, since dataList
        // and typeArr are unchanged, but with the cards reshuffled.
        if (m_duringAnimation)
        {
            return;
        }

        base.ChangeiOSConfirmButton(false);
        this.m_currentTestIsCorrect = false;
        this.NewTest();
    }

    private void InitBarrier()
    {

    }

}
