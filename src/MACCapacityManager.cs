/*
 * Runs a seven-question capacity exercise in which the learner chooses how many small cups
 * (labelled 250 × upType ML) are needed to fill a row of containers that each hold downType /
 * upType cups, so the correct count is (downType / upType) × container count. Start loads the
 * section prefab, sets its fonts and generates every question from the current level. It then
 * builds the first question under one parent object, so NewTest can discard a question by
 * destroying that parent and rebuilding from m_currentTest. Below level 4 the learner hovers over
 * and clicks a cup in a row of 10 or 20; at level 4 a two-digit number is typed on an on-screen
 * keypad, with clickNum tracking the tens, ones and done steps. Both paths end in the
 * StartAnimation coroutine, which shows the conversion, pours each container into its cups with a
 * straw, scores the answer and passes the result to Finish. m_duringAnimation blocks input from
 * the start of that coroutine until the next question is built.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides SectionManager's asset, variable, UI, input and new-test hooks, and uses its p_
/// members (asset bundle, player, status bar, redo button, tablet confirm button, beacon, blocked
/// flag).
/// </summary>
public class MACCapacityManager : SectionManager
{
    /// <summary>
    /// Root of every object built for the current question, including the keypad and number display
    /// at level 4. NewTest destroys it to clear a question, and MouseDown, MouseEnter and MouseExit
    /// treat any sender whose parent is this object as a cup.
    /// </summary>
    private GameObject parentGo; //存放所有的建构体的父物体
    /// <summary>
    /// Hover label that sits above a cup and shows how many cups a click there would select; it is
    /// hidden again on click or exit.
    /// </summary>
    private GameObject numBorderGo;
    private GameObject conversionGo;
    /// <summary>
    /// Exists only at level 4; created in BuildSectionUI and parented under parentGo, so it is
    /// destroyed together with the question.
    /// </summary>
    private GameObject keyboardGo; //小键盘
    /// <summary>
    /// Level 4 display of the typed digits; StartAnimation later moves it and draws lines from it
    /// to the selected cups.
    /// </summary>
    private GameObject numGo;
    /// <summary>
    /// Cups in creation order, each named after its index, so int.Parse(sender.name) gives the
    /// index and index + 1 is the number of cups selected.
    /// </summary>
    private List<GameObject> clickGoList = new List<GameObject>();//存放所有up个数的集合
    /// <summary>
    /// Containers from left to right; container i pairs with conversionGoList[i] and with cups i*r
    /// to i*r+r-1, where r = downType / upType.
    /// </summary>
    private List<GameObject> downGoList = new List<GameObject>(); //存放所有down个数的集合
    /// <summary>
    /// Keypad step: 0 waits for the tens digit, 1 for the ones digit, 2 means the number is
    /// complete; Back returns it to 0. Only the keypad branch of MouseDown increments it, and the
    /// cup branch starts the animation only while it is 0.
    /// </summary>
    private int clickNum = 0;


    /// <summary>
    /// Question list as "up/down" text such as "1/4". BuildSectionUI, MouseDown and StartAnimation
    /// each split it and parse it again.
    /// </summary>
    private string[] TypeName;
    /// <summary>
    /// Container count per question, 1 to 5.
    /// </summary>
    private int[] Num;
    private int m_currentTest;
    /// <summary>
    /// Sets the length of both question arrays and is the denominator of the progress fraction in
    /// Finish.
    /// </summary>
    private int m_maxTest = 7;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set true when StartAnimation or DestroyLines begins and cleared only by BuildSectionUI, so
    /// MouseActions and RedoCurrentTest ignore input for the rest of a scored question.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Object last entered; the tablet keypad commits or cancels a press only when "up" or "exit"
    /// arrives for this same object.
    /// </summary>
    private GameObject m_obj;


    private GameObject Section5_Prefab;
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet selection: the cup last previewed or pressed, which is clicked only when the confirm
    /// button is pressed.
    /// </summary>
    private GameObject m_confirmedResult;

    /// <summary>
    /// One conversion clone per container, created and destroyed inside StartAnimation.
    /// </summary>
    private List<GameObject> conversionGoList = new List<GameObject>();
    void Start()
    {
        // The order matters. LoadAssetBundle must run before InitAllfont and BuildSectionUI, which
        // read Section5_Prefab. InitGameVariables must run before BuildSectionUI, which indexes
        // TypeName and Num by m_currentTest.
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
        // Every template (cups, containers, keypad, straw, borders) is later found by child name
        // under this one prefab.
        Section5_Prefab = p_assetBundle.LoadAsset<GameObject>("section5_Prefab");
    }

    protected override void InitGameVariables()
    {
        // Every question is generated here, once; NewTest and redo reuse these arrays, so a redone
        // question keeps the same numbers.
        m_currentLevel = GameController.Instance.currentLevel;

        TypeName = new string[m_maxTest];
        Num = new int[m_maxTest];
        int upNum = 0;
        int downNum = 0;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Levels 0, 1 and 2 fix the pair at 1/2, 2/4 and 1/4. Levels 3 and 4 draw 1/2, 1/4 or
            // 2/4, so r = downType / upType is 2 or 4 and the integer division used everywhere
            // else is exact.
            if (m_currentLevel == 0)
            {
                upNum = 1;
                downNum = 2;
            }
            else if (m_currentLevel == 1)
            {
                upNum = 2;
                downNum = 4;
            }
            else if (m_currentLevel == 2)
            {
                upNum = 1;
                downNum = 4;
            }
            else if (m_currentLevel == 3 || m_currentLevel == 4)
            {
                // Random.Range with int arguments excludes the upper bound, so this yields 1 or 2
                // and the product below yields 2 or 4.
                upNum = UnityEngine.Random.Range(1, 3);
                if (upNum == 1)
                    downNum = UnityEngine.Random.Range(1, 3) * 2;
                else
                    downNum = 4;
            }
            TypeName[i] = upNum.ToString() + "/" + downNum.ToString();
            // 1 to 5 containers, so the answer is at most 4 × 5 = 20, the size of the longest cup
            // row.
            Num[i] = UnityEngine.Random.Range(1, 6);
        }
    }
    void InitAllfont()
    {
        // Changes the prefab itself, so every copy made later by Instantiate inherits the font.
        // The renderer's material is set to the font's material because a TextMesh draws its
        // glyphs from that material's texture.
        Font dCF = ResourceManager.Instance.defaultChineseFont;
        Section5_Prefab.transform.Find("NumBorder/Chinese").GetComponent< TextMesh>().font = dCF;
        Section5_Prefab.transform.Find("NumBorder/Chinese").GetComponent< MeshRenderer>().material = dCF.material;

        Section5_Prefab.transform.Find("Keyboard/Chinese").GetComponent< TextMesh>().font = dCF;
        Section5_Prefab.transform.Find("Keyboard/Chinese").GetComponent< MeshRenderer>().material = dCF.material;
    }
    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    protected override void BuildSectionUI()
    {
        // Builds one question from m_currentTest; called at start and again by NewTest for each
        // new or redone question.
        p_player.transform.position = new Vector3(-9.0f, 0.89f, 0f);
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 50;
        
        
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section5_Bg");

        // Puts the keypad back at the tens step.
        clickNum = 0;

        // A fresh root for this question; NewTest has already destroyed the previous one.
        parentGo = new GameObject("Parent");

        // Unblocks the input that StartAnimation blocked for the previous question.
        m_duringAnimation = false;

        // Example: "2/4" gives upType 2 and downType 4.
        string[] typeNum = TypeName[m_currentTest].Split(new char[] { '/' });
        int upType = int.Parse(typeNum[0]); //up的类型，是ML还是L
        int downType = int.Parse(typeNum[1]); //down的类型，是ML还是L
        int downNum = Num[m_currentTest]; //down物体的个数
        numBorderGo = UnityEngine.GameObject.Instantiate(Section5_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.parent = parentGo.transform;
        numBorderGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个";
        // For example, upType 2 shows "500ML".
        numBorderGo.transform.Find("Name").GetComponent<TextMesh>().text = (250 * upType) + "ML";
        numBorderGo.SetActive(false);
        // The conversion template is chosen by name "up&down", for example "1&4".
        conversionGo = GameObject.Instantiate(Section5_Prefab.transform.Find(upType.ToString() + "&" + downType.ToString()).gameObject);
        conversionGo.transform.parent = parentGo.transform;
        conversionGo.transform.position = new Vector3(-6.5f, -4f, 0);

        #region//生成up
        // Below level 4 the cups appear at once. At level 4 they are created only in
        // StartAnimation, after the number has been typed.
        if (m_currentLevel < 4)
        {
            CreateClickGo(upType, downType, downNum);
        }
        else
        {
            keyboardGo = GameObject.Instantiate(Section5_Prefab.transform.Find("Keyboard").gameObject);
            keyboardGo.transform.position = new Vector3(0f, 3.3f, 0);
            numGo = GameObject.Instantiate(Section5_Prefab.transform.Find("Num").gameObject);
            numGo.transform.position = new Vector3(0.31f, 1.32f, 0);
            
            // Moves the arrow over the tens box, because the tens digit is entered first.
            keyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Border/TensBorder").position.x, keyboardGo.transform.Find("Arrow").position.y, 0);

            numGo.transform.Find("Sprite").GetComponent<SpriteRenderer>().sprite = Section5_Prefab.transform.Find(upType.ToString()).GetComponent<SpriteRenderer>().sprite;
            keyboardGo.transform.parent = parentGo.transform;
            numGo.transform.parent = parentGo.transform;

            numGo.transform.Find("Sprite/GameObject").GetComponent<TextMesh>().text = (250 * upType).ToString() + "ML";
            if (upType == 1) numGo.transform.Find("Sprite/GameObject").GetComponent<TextMesh>().characterSize = 0.03f;
            // When the answer is at most 10, the tens digit can only be 0 or 1, so key 2 starts
            // disabled. Example: 1/2 with 4 containers gives 2 × 4 = 8.
            if ((downType / upType * downNum) <= 10)
            {
                keyboardGo.transform.Find("2").GetComponent<BoxCollider2D>().enabled = false;
                keyboardGo.transform.Find("2").GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("Not").GetComponent<SpriteRenderer>().sprite;
            }
        }
        #endregion

        #region//生成down
        CreateDownGo(downType, downNum);
        #endregion
    }
    void CreateClickGo(int upType, int downType, int downNum)
    {
        int upNum = 0;

        // The row holds 20 cups when the answer exceeds 10 and 10 otherwise, so it always holds at
        // least the answer. Example: 1/4 with 3 containers gives 12, so 20 cups; 2/4 with 5 gives
        // 10, so 10 cups.
        if ((downType / upType * downNum) > 10)
        {
            upNum = 20;
        }
        else
        {
            upNum = 10;
        }


        for (int i = 0; i < upNum; i++)
        {
            GameObject go = GameObject.Instantiate(Section5_Prefab.transform.Find(upType.ToString()).gameObject);
            // The index used as the name is what MouseEnter and MouseDown parse back.
            go.name = i.ToString();
            // Ten columns 1.4 apart from x = -6.3, with rows stacked by i / 10. The first row's
            // bottom edge sits at y = -0.5 and the second is one cup height plus 0.1 higher.
            // Example: i = 13 is column 3 (x = -2.1) in row 1.
            go.transform.position = new Vector3(-6.3f + (i % 10) * 1.4f, (-0.5f + go.transform.GetComponent<Renderer>().bounds.size.y / 2f) + (i / 10) * (go.transform.GetComponent<Renderer>().bounds.size.y + 0.1f), 0);
            go.transform.parent = parentGo.transform;
            // The collider gives the cup a 2D hit area for pointer events.
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<OnMouseAction>();
            if (upType == 2)
            {
                foreach (Transform down in go.transform.Find("Down"))
                {
                    down.GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 244f / 255f, 225f / 255f, 1);
                }
            }
            clickGoList.Add(go);
        }
    }
    void CreateDownGo(int downType, int downNum)
    {

        // Containers stand 2 units apart from x = -2.6 with their bottoms on y = -5.2, tinted
        // blue, with their Up and Down parts hidden until the pour shows them.
        for (int i = 0; i < downNum; i++)
        {
            GameObject go = GameObject.Instantiate(Section5_Prefab.transform.Find(downType.ToString()).gameObject);
            go.name = "Down" + i.ToString();
            go.transform.position = new Vector3(-2.6f + i * 2, -5.2f + go.transform.GetComponent<Renderer>().bounds.size.y / 2f, 0);
            go.transform.parent = parentGo.transform;
            go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0.48235294117647f, 0.7921568627451f, 0.98039215686275f, 1);
            go.transform.Find("Up").gameObject.SetActive(false);
            go.transform.Find("Down").gameObject.SetActive(false);
            // With downType 2 the pair is 1/2, so the answer is at most 10 and key 2 is greyed out
            // for the tens step. The null check limits this to level 4, where the keypad exists.
            if (downType == 2 && m_currentLevel != 0&&keyboardGo!=null)
            {
                keyboardGo.transform.Find("2").GetComponent<BoxCollider2D>().enabled = false;
                keyboardGo.transform.Find("2").GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("Not").GetComponent<SpriteRenderer>().sprite;
            }
            downGoList.Add(go);
        }
    }

    /// <summary>
    /// Tablet input. Below level 4 a touch only previews and remembers a cup, and the confirm
    /// button commits it. At level 4 a key is pressed on "down" and committed on "up" only if it is
    /// still the object recorded in m_obj.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (m_currentLevel < 4)
        {
            // up的操作
            if (sender != p_iOSConfirmButton)
            {
                if (eventString.Equals("enter"))
                {
                    // Clears the preview of the previously remembered cup first, so only one
                    // selection is tinted at a time.
                    if (m_confirmedResult)
                    {
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;
                    ChangeiOSConfirmButton(true);
                }

                if (eventString.Equals("down"))
                {
                    m_confirmedResult = sender;
                }
            }

            if (sender == p_iOSConfirmButton && eventString.Equals("down"))
            {
                // Commits the remembered cup exactly as a desktop click would, then hides the
                // confirm button.
                MouseDown(m_confirmedResult);

                ChangeiOSConfirmButton(false);
            }
        }
        else
        {
            if (eventString.Equals("down"))
            {
                MouseEnter(sender);
            }

            if (eventString.Equals("up") && m_obj == sender)
            {
                MouseDown(sender);
            }

            // An exit from the held key clears its highlight and m_obj, so a later "up" on it no
            // longer commits.
            if (eventString.Equals("exit") && m_obj == sender)
            {
                MouseExit(sender);
            }
        }
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before the base handler, so during the animation even the redo button is
        // ignored.
        if (m_duringAnimation) return;

        base.MouseActions(sender, eventString);

        // p_blocked is tested only after the base handler has seen the event.
        if (p_blocked) return;

        if (sender == p_redo && eventString.Equals("down"))
        {
            RedoCurrentTest();
        }


        // Status bar items stop here, after the base and redo handling.
        if (sender.transform.parent == p_statusBar.transform) return;


        //iOS行为
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else if (eventString.Equals("enter"))
        {
            MouseEnter(sender);
        }
        else if (eventString.Equals("down"))
        {
            MouseDown(sender);
            MouseExit(sender);
        }
        else
        {
            MouseExit(sender);
        }
    }
    void MouseDown(GameObject sender)
    {
        // Cup branch. Cups 0 to the clicked index stay visible, turn white and stop taking clicks,
        // and the rest are hidden. Example: clicking cup "6" keeps 7 cups.
        if (sender.transform.parent == parentGo.transform)
        {
            for (int i = 0; i < clickGoList.Count; i++)
            {
                if (i <= int.Parse(sender.name))
                {
                    clickGoList[i].transform.GetComponent<BoxCollider2D>().enabled = false;
                    clickGoList[i].transform.GetComponent<SpriteRenderer>().color = Vector4.one;
                }
                else
                {
                    clickGoList[i].SetActive(false);
                }
            }
            numBorderGo.SetActive(false);

            // At level 4 StartAnimation calls this with a cup while clickNum is 2, so the guard
            // keeps that call from starting a second animation.
            if (clickNum == 0)
            {
                StartCoroutine(StartAnimation(sender.name));
            }
        }
        else
        {
            // Keypad branch; the key's object name is the digit it enters, or "Back".
            string[] typeNum = TypeName[m_currentTest].Split(new char[] { '/' });
            int upType = int.Parse(typeNum[0]); //up的类型，是ML还是L
            int downType = int.Parse(typeNum[1]); //down的类型，是ML还是L
            int downNum = Num[m_currentTest];

            clickNum++;
            sender.transform.Find("Enter").gameObject.SetActive(false);
            // Back is incremented like any key and then forced to 0, so it always returns to the
            // tens step.
            if (sender.name == "Back")
            {
                clickNum = 0;
            }
            if (clickNum == 0)
            {
                //回撤操作,修改回撤回来后的界面
                if (numGo.transform.Find("Border/TensBorder/Num").GetComponent<TextMesh>().text == "2" || ((numGo.transform.Find("Border/TensBorder/Num").GetComponent<TextMesh>().text == "1") && ((downType / upType * downNum) <= 10)))
                {
                    // Undoes the lockout applied after a tens digit of 2, or of 1 with an answer
                    // of at most 10, before the tens-step rules below are applied again.
                    for (int i = 1; i < 10; i++)
                    {
                        keyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = true;
                        keyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().sprite;
                    }
                }
                keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
                keyboardGo.transform.Find("Arrow").transform.position = new Vector3(numGo.transform.Find("Border/TensBorder").position.x, keyboardGo.transform.Find("Arrow").transform.position.y, 0);
                keyboardGo.transform.Find("Back").gameObject.SetActive(false);
                // At the tens step only 0, 1 and 2 can lead to a count of at most 20, so keys 3 to
                // 9 are disabled.
                for (int i = 3; i < 10; i++)
                {
                    keyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                    keyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("Not").GetComponent<SpriteRenderer>().sprite;
                }
                if ((downType / upType * downNum) <= 10)
                {
                    keyboardGo.transform.Find("2").GetComponent<BoxCollider2D>().enabled = false;
                    keyboardGo.transform.Find("2").GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("Not").GetComponent<SpriteRenderer>().sprite;
                }

                numGo.transform.Find("Border/TensBorder/WaitBorder").gameObject.SetActive(true);
                // Clears the shown tens digit and greys the ones box until a new tens digit is
                // typed.
                numGo.transform.Find("Border/TensBorder/Num").GetComponent<TextMesh>().text = null;
                numGo.transform.Find("Border/OnesBorder/Gray").gameObject.SetActive(true);
                numGo.transform.Find("Border/OnesBorder/WaitBorder").gameObject.SetActive(false);
            }
            else if (clickNum == 1)
            {
                // Ones step: the arrow moves to the ones box and Back becomes available.
                keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
                keyboardGo.transform.Find("Arrow").transform.position = new Vector3(numGo.transform.Find("Border/OnesBorder").position.x, keyboardGo.transform.Find("Arrow").transform.position.y, 0);
                keyboardGo.transform.Find("Back").gameObject.SetActive(true);
                // Every digit is valid for the ones place, including 2 when it was disabled only
                // for the tens step.
                for (int i = 3; i < 10; i++)
                {
                    keyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = true;
                    keyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().sprite;
                }
                if ((downType / upType * downNum) <= 10)
                {
                    keyboardGo.transform.Find("2").GetComponent<BoxCollider2D>().enabled = true;
                    keyboardGo.transform.Find("2").GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().sprite;
                }
                numGo.transform.Find("Border/TensBorder/WaitBorder").gameObject.SetActive(false);
                numGo.transform.Find("Border/TensBorder/Num").GetComponent<TextMesh>().text = sender.name;
                numGo.transform.Find("Border/OnesBorder/Gray").gameObject.SetActive(false);
                numGo.transform.Find("Border/OnesBorder/WaitBorder").gameObject.SetActive(true);
                // Lockout: after a tens digit of 2 only 0 stays enabled, giving 20. After a tens
                // digit of 1 with an answer of at most 10, only 0 stays enabled, giving 10.
                // Example: answer 8 with 10 cups, where typing 1 allows only 10.
                if (numGo.transform.Find("Border/TensBorder/Num").GetComponent<TextMesh>().text == "2" || ((numGo.transform.Find("Border/TensBorder/Num").GetComponent<TextMesh>().text == "1") && ((downType / upType * downNum) <= 10)))
                {
                    for (int i = 1; i < 10; i++)
                    {
                        keyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                        keyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = keyboardGo.transform.Find("Not").GetComponent<SpriteRenderer>().sprite;
                    }
                }
            }
            else
            {
                // A total of 0 selects no cup, so a ones digit of 0 after a tens digit of 0 is ignored.
                if (numGo.transform.Find("Border/TensBorder/Num").GetComponent<TextMesh>().text == "0" && sender.name == "0")
                {
                    clickNum = 1;
                    return;
                }
                keyboardGo.SetActive(false);
                numGo.transform.Find("Border").gameObject.SetActive(false);
                // The two digits are joined as text, for example "1" + "2" gives "12"; "0" + "7"
                // gives "07", which parses as 7.
                numGo.GetComponent<TextMesh>().text = numGo.transform.Find("Border/TensBorder/Num").GetComponent<TextMesh>().text + sender.name;
                // The key name passed here is replaced inside StartAnimation by the index derived
                // from the typed number.
                StartCoroutine(StartAnimation(sender.name));
            }
        }
    }
    void MouseExit(GameObject sender)
    {
        // Clearing m_obj here cancels any pending tablet keypad press on this object.
        m_obj = null;

        if (sender.transform.parent == parentGo.transform)
        {
            numBorderGo.SetActive(false);
            foreach (GameObject item in clickGoList)
            {
                // Every cup goes back to white, which undoes the hover tint from MouseEnter.
                item.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
            }
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
    }
    void MouseEnter(GameObject sender)
    {
        // Recorded so the tablet keypad can match the later "up" or "exit" to this object.
        m_obj = sender;

        if (sender.transform.parent == parentGo.transform)
        {
            if (!numBorderGo.activeSelf)
            {
                numBorderGo.SetActive(true);
            }
            // The label's centre is placed at the cup's top edge plus half the label's height, so
            // the label rests on top of the hovered cup.
            numBorderGo.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + sender.transform.GetComponent<Renderer>().bounds.size.y / 2 + numBorderGo.transform.GetComponent<Renderer>().bounds.size.y / 2, 0);
            // Shows the count, not the index: hovering cup "4" shows 5.
            numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(sender.name) + 1).ToString();
            foreach (GameObject item in clickGoList)
            {
                item.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
            }
            // All cups are reset first and then cups 0 to the hovered index are tinted, so moving
            // left shrinks the tinted run.
            for (int i = 0; i < int.Parse(sender.name) + 1; i++)
            {
                clickGoList[i].transform.GetComponent<SpriteRenderer>().color = new Vector4((123f / 255f), (202f / 255f), (250f / 255f), 1);
            }

        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Set after the Vectrosity canvas has been switched to world space, and cleared by
    /// DestroyLines one second later.
    /// </summary>
    bool draw = false;//标记Canvas的属性是否被修改，避免重复修改
    List<VectorLine> ListLines = new List<VectorLine>();
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    VectorLine line;
    /// <summary>
    /// Draws one line from a point 0.4 below go to each of the first num objects in the list.
    /// Example: typing 12 draws lines to cups 0 to 11. DestroyLines removes all of them after one
    /// second.
    /// </summary>
    void drawBundleLines(List<GameObject> array, GameObject go, int num)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();//清空原来的链表
        for (int i = 0; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(47f / 255f, 227f / 255f, 1.0f, 1));

            line.Draw();
            ListLines.Add(line);
        }
        // Switches the canvas to world space so lines built from world positions line up with the
        // sprites they join; sorting order 2 sets where they draw among the sprites.
        if (GameObject.Find("VectorCanvas") && (!draw))
        {
            draw = true;
            GameObject go1 = GameObject.Find("VectorCanvas");
            go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go1.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }
    IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(1);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    /// <summary>
    /// nam is the index, as text, of the last selected cup (count − 1). The coroutine scores nam +
    /// 1 against the answer after the conversion and pour sequences.
    /// </summary>
    IEnumerator StartAnimation(string nam)
    {
        m_duringAnimation = true;

        string[] typeNum = TypeName[m_currentTest].Split(new char[] { '/' });
        int upType = int.Parse(typeNum[0]); //up的类型，是ML还是L
        int downType = int.Parse(typeNum[1]); //down的类型，是ML还是L
        int downNum = Num[m_currentTest]; //down物体的个数
        int scale = 0;
        float time = 0.7f;
        // Level 4 only: the number display slides to the top left, the cups are created, the typed
        // count is selected through MouseDown, and lines join the display to the selected cups.
        if (m_currentLevel == 4)
        {
            iTween.MoveTo(numGo, iTween.Hash("x", -7.45f, "y", 3.85f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            CreateClickGo(upType, downType, downNum);
            // The keyboard only accepts values from 1 up to the cup count, so the index stays
            // within the list.
            MouseDown(clickGoList[int.Parse(numGo.GetComponent<TextMesh>().text) - 1]);
            // From here on nam holds the cup index, for example "12" typed becomes "11".
            nam = (int.Parse(numGo.GetComponent<TextMesh>().text) - 1).ToString();
            drawBundleLines(clickGoList, numGo, int.Parse(numGo.GetComponent<TextMesh>().text));
            numGo.transform.Find("Sprite").gameObject.SetActive(false);
            yield return new WaitForSeconds(1);
            numGo.SetActive(false);
        }

        GameObject go = null;
        #region//判断up是否大于10个，进行合并
        // When the row has 20 cups, both rows and the containers are halved in size and the second
        // row is slid beside the first to form one line.
        if ((downType / upType * downNum) > 10)
        {
            go = new GameObject("10_Parent");
            go.transform.parent = parentGo.transform;
            // The pivot sits half a cup spacing (0.7) left of cup 0, at its bottom edge, so
            // scaling by 0.5 shrinks the row toward its left end. Cup k lands at -6.65 + 0.7k,
            // which puts cup 9 at -0.35.
            go.transform.position = new Vector3(clickGoList[0].transform.position.x - 0.7f, clickGoList[0].transform.position.y - clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2, 0);
            for (int i = 0; i < 10; i++)
            {
                clickGoList[i].transform.parent = go.transform;
            }
            iTween.ScaleTo(go, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));

            go = new GameObject("down_Parent");
            go.transform.parent = parentGo.transform;
            go.transform.position = new Vector3(downGoList[0].transform.position.x - 1f, downGoList[0].transform.position.y - downGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2, 0);
            for (int i = 0; i < downGoList.Count; i++)
            {
                downGoList[i].transform.parent = go.transform;

            }
            iTween.ScaleTo(go, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));

            go = new GameObject("20_Parent");
            go.transform.parent = parentGo.transform;

            // The second row's pivot sits 0.7 right of cup 10. After halving and the move to x =
            // 0.7, cup 10 lands at 0.35 and cup 19 at 6.65, which continues the first row with
            // spacing 0.7 at the same height.
            go.transform.position = new Vector3(clickGoList[10].transform.position.x + 0.7f, clickGoList[10].transform.position.y - clickGoList[10].transform.GetComponent<Renderer>().bounds.size.y / 2, 0);
            for (int i = 10; i < 20; i++)
            {
                clickGoList[i].transform.parent = go.transform;
            }

            iTween.ScaleTo(go, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(go, iTween.Hash("x", 0.7f, "y", parentGo.transform.Find("10_Parent").position.y, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            scale = 2;
        }
        #endregion

        // The conversion pieces scale to 0.25 × scale, which is 1.0 next to full-size cups and 0.5
        // next to halved ones.
        if (scale != 2) scale = 4;
        // One conversion per container, played in turn for 0.7 seconds each.
        for (int i = 0; i < downNum; i++)
        {

            #region

            go = GameObject.Instantiate(conversionGo);
            go.transform.parent = parentGo.transform;
            go.transform.GetComponent<SpriteRenderer>().enabled = false;
            go.transform.Find("Line").gameObject.SetActive(false);
            GameObject border = GameObject.Instantiate(Section5_Prefab.transform.Find("BlackBorder").gameObject);
            border.transform.parent = go.transform;
            border.transform.localPosition = Vector3.zero;
            border.transform.localScale = new Vector3(0.8f, 0.6f, 0);
            // The border is centred between the first and last cup of the container's group.
            // Example: r = 4 and i = 1 gives cups 4 and 7.
            iTween.MoveTo(border, iTween.Hash("y", 2.2f, "x", (clickGoList[i * (downType / upType)].transform.position.x + clickGoList[i * (downType / upType) + (downType / upType) - 1].transform.position.x) / 2f, "easeType", "Linear", "time", time));
            // Four full-size cups (answer under 10 with r = 4) need a wider border than the other
            // cases.
            if ((downType / upType * downNum) < 10 && (downType / upType) == 4)
            {
                iTween.ScaleTo(border, iTween.Hash("x", 1.6f, "y", 1.0f, "easeType", "Linear", "time", time));
            }
            else
            {
                iTween.ScaleTo(border, iTween.Hash("y", 1.0f, "easeType", "Linear", "time", time));
            }

            if ((downType / upType * downNum) < 10 && (downType / upType) == 4)
            {
                iTween.MoveTo(go.transform.Find("Up").gameObject, iTween.Hash("x", (clickGoList[i * (downType / upType)].transform.position.x + clickGoList[i * (downType / upType) + (downType / upType) - 1].transform.position.x) / 2f, "y", clickGoList[0].transform.position.y + clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f + go.transform.Find("Up").GetComponent<Renderer>().bounds.size.y / 2f * 4 + 0.5f, "easeType", "Linear", "time", time));

            }
            else
            {
                iTween.MoveTo(go.transform.Find("Up").gameObject, iTween.Hash("x", (clickGoList[i * (downType / upType)].transform.position.x + clickGoList[i * (downType / upType) + (downType / upType) - 1].transform.position.x) / 2f, "y", clickGoList[0].transform.position.y + clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2f + go.transform.Find("Up").GetComponent<Renderer>().bounds.size.y / 2f * 2 + 0.5f, "easeType", "Linear", "time", time));

            }
            // The Up piece shrinks and turns half transparent above the group, while each DownN
            // piece flies onto one cup of the group and fades out. Pieces 3 and 4 are used only
            // when r is 4.
            iTween.ScaleTo(go.transform.Find("Up").gameObject, iTween.Hash("x", 0.25f * scale, "y", 0.25f * scale, "easeType", "Linear", "time", time));
            iTween.ColorTo(go.transform.Find("Up").gameObject, iTween.Hash("a", 0.5f, "easeType", "Linear", "time", time));
            iTween.MoveTo(go.transform.Find("Down1").gameObject, iTween.Hash("position", clickGoList[i * (downType / upType)].transform.position, "easeType", "Linear", "time", time));
            iTween.ScaleTo(go.transform.Find("Down1").gameObject, iTween.Hash("x", 0.25f * scale, "y", 0.25f * scale, "easeType", "Linear", "time", time));
            iTween.ColorTo(go.transform.Find("Down1").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", time));

            iTween.MoveTo(go.transform.Find("Down2").gameObject, iTween.Hash("position", clickGoList[i * (downType / upType) + 1].transform.position, "easeType", "Linear", "time", time));
            iTween.ScaleTo(go.transform.Find("Down2").gameObject, iTween.Hash("x", 0.25f * scale, "y", 0.25f * scale, "easeType", "Linear", "time", time));
            iTween.ColorTo(go.transform.Find("Down2").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", time));

            if ((downType / upType) == 4)
            {
                iTween.MoveTo(go.transform.Find("Down3").gameObject, iTween.Hash("position", clickGoList[i * (downType / upType) + 2].transform.position, "easeType", "Linear", "time", time));
                iTween.ScaleTo(go.transform.Find("Down3").gameObject, iTween.Hash("x", 0.25f * scale, "y", 0.25f * scale, "easeType", "Linear", "time", time));
                iTween.ColorTo(go.transform.Find("Down3").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", time));


                iTween.MoveTo(go.transform.Find("Down4").gameObject, iTween.Hash("position", clickGoList[i * (downType / upType) + 3].transform.position, "easeType", "Linear", "time", time));
                iTween.ScaleTo(go.transform.Find("Down4").gameObject, iTween.Hash("x", 0.25f * scale, "y", 0.25f * scale, "easeType", "Linear", "time", time));
                iTween.ColorTo(go.transform.Find("Down4").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", time));
            }

            yield return new WaitForSeconds(time);
            border.SetActive(false);
            // The clone's index matches its container's index, which the container move below
            // relies on.
            conversionGoList.Add(go);

            #endregion
        }

        #region//down的移动
        // Each container flies to its conversion's Up position. Sorting orders are raised during
        // the flight so it draws above the cups, then lowered again at the end.
        for (int i = 0; i < downGoList.Count; i++)
        {
            downGoList[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
            foreach (Transform child in downGoList[i].transform.Find("Num"))
            {
                UnityEngine.GameObject.Destroy(child.GetComponent<SetSortingOrder>());
                child.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 10;
            }
            iTween.MoveTo(downGoList[i], iTween.Hash("position", conversionGoList[i].transform.Find("Up").position, "easeType", "Linear", "time", time));
        }
        yield return new WaitForSeconds(time);
        for (int i = 0; i < downGoList.Count; i++)
        {
            downGoList[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
            foreach (Transform child in downGoList[i].transform.Find("Num"))
            {
                UnityEngine.GameObject.Destroy(child.GetComponent<SetSortingOrder>());
                child.gameObject.AddComponent<SetSortingOrder>().sortingOrder = 5;
            }
            iTween.MoveTo(downGoList[i], iTween.Hash("position", conversionGoList[i].transform.Find("Up").position, "easeType", "Linear", "time", time));
        }
        #endregion
        downGoList[downGoList.Count - 1].transform.position = conversionGoList[downGoList.Count - 1].transform.Find("Up").position;

        // The conversion clones are destroyed once the containers have taken their places.
        foreach (var go1 in conversionGoList)
        {
            GameObject.Destroy(go1);
        }
        // Correct when the selected count equals r × container count. Example: 1/4 with 3
        // containers needs 12, so cup "11" must be chosen.
        if ((downType / upType) * downNum == int.Parse(nam) + 1)
        {
            m_currentTestIsCorrect = true;

        }
        else
        {
            m_currentTestIsCorrect = false;
        }
        yield return new WaitForSeconds(0.2f);
        //吸管方法开始，挑选最前面的一个
        go = GameObject.Instantiate(Section5_Prefab.transform.Find("Straw").gameObject);
        go.transform.parent = parentGo.transform;
        bool finish = true;
        int upNum = 0;
        int down = 0;
        for (int i = 0; i < downGoList.Count; i++)
        {
            for (int j = 0; j < (downType / upType); j++)
            {
                // a is the cup that receives share j of container i. Example: r = 2, i = 2, j = 1
                // gives cup 5.
                int a = i * (downType / upType) + j;
                if (a <= int.Parse(nam))
                {
                    // The straw's bottom is aligned with the bottom of cup a.
                    go.transform.position = new Vector3(clickGoList[a].transform.position.x, clickGoList[a].transform.position.y - clickGoList[a].transform.GetComponent<Renderer>().bounds.size.y / 2f + go.transform.GetComponent<Renderer>().bounds.size.y / 2f, 0);
                    yield return new WaitForSeconds(0.01f);
                    // The container is set on the straw's Left part, with its bottom 0.01 below
                    // the bottom of that part.
                    downGoList[i].transform.position = new Vector3(go.transform.Find("Left").position.x, go.transform.Find("Left").position.y - go.transform.Find("Left").GetComponent<Renderer>().bounds.size.y / 2f + downGoList[i].transform.GetComponent<Renderer>().bounds.size.y / 2f - 0.01f, 0);

                    clickGoList[a].transform.Find("Up").gameObject.SetActive(true);
                    clickGoList[a].transform.Find("Fill").position = clickGoList[a].transform.Find("DownRect").position;
                    clickGoList[a].transform.Find("Fill/GameObject").GetComponent<SpriteRenderer>().color = new Vector4(0.48235294117647f, 0.7921568627451f, 0.98039215686275f, 1);
                    // The cup's fill starts at DownRect and grows to full height over one second.
                    iTween.ScaleTo(clickGoList[a].transform.Find("Fill").gameObject, iTween.Hash("y", 1f, "easeType", "Linear", "time", 1));

                    downGoList[i].transform.Find("Fill").position = downGoList[i].transform.Find("UpRect").position;
                    downGoList[i].transform.Find("Up").gameObject.SetActive(true);
                    downGoList[i].transform.Find("Down").gameObject.SetActive(true);
                    if (downType == 2)
                    {
                        downGoList[i].transform.Find("Middle").gameObject.SetActive(true);
                    }
                    downGoList[i].transform.Find("Fill/GameObject").GetComponent<SpriteRenderer>().color = Vector4.one;
                    // The container's fill is scaled to −(j + 1) / r, growing from UpRect in the
                    // opposite direction share by share. With r = 4 it goes −0.25, −0.5, −0.75,
                    // −1; with r = 2 it goes −0.5, −1.
                    iTween.ScaleTo(downGoList[i].transform.Find("Fill").gameObject, iTween.Hash("y", -1f / (downType / upType) + j * (-1f / (downType / upType)), "easeType", "Linear", "time", 1));
                    yield return new WaitForSeconds(1.2f);
                    // upNum ends as the last cup filled, and finish stays true while no container
                    // has run short.
                    upNum = a;
                    finish = true;
                }
                else
                {
                    // Only the first shortfall is recorded, because finish is already false for
                    // every later container. down is therefore the first container that was not
                    // fully emptied, which may be partly poured.
                    if (finish)
                    {
                        down = i;
                    }
                    finish = false;
                    break;
                }
            }
            if (finish == true)
            {
                // Containers that were fully emptied are hidden.
                downGoList[i].SetActive(false);
            }
        }
        go.SetActive(false);//吸管方法结束

        for (int i = 0; i <= upNum; i++)
        {
            // The filled cups 0 to upNum line up on the floor (bottom at y = -5.2), one cup width
            // apart from x = -4.9.
            iTween.MoveTo(clickGoList[i], iTween.Hash("x", -4.9 + (i + 0.5f) * (clickGoList[0].transform.GetComponent<Renderer>().bounds.size.x), "y", -5.2 + clickGoList[0].transform.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "Linear", "time", 1));
            clickGoList[i].transform.Find("Up").gameObject.SetActive(false);
            clickGoList[i].transform.Find("Down").gameObject.SetActive(false);
            clickGoList[i].transform.Find("Fill").gameObject.SetActive(false);
            if (upType == 2)
            {
                clickGoList[i].transform.Find("Middle").gameObject.SetActive(false);
            }
            clickGoList[i].GetComponent<SpriteRenderer>().color = new Vector4(0.48235294117647f, 0.7921568627451f, 0.98039215686275f, 1);
        }
        yield return new WaitForSeconds(1);

        if (m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            // Wrong with finish still true means every container was emptied and cups were left
            // over. The beacon marks the first surplus cup, upNum + 1, which exists because the
            // chosen index is larger. Example: answer 8 with 10 chosen gives upNum 7 and the
            // beacon at cup 8.
            if (finish)
            {
                p_beaconMiddle.transform.position = new Vector3(clickGoList[upNum + 1].transform.position.x, 0, 0);

            }
            else
            {

                // Too few cups: every container from down onward is raised to a height that
                // depends on its type, and its Down parts are tinted.
                for (int i = down; i < downGoList.Count; i++)
                {
                    if (downType == 4 && (downType / upType * downNum) > 10)
                    {
                        iTween.MoveTo(downGoList[i], iTween.Hash("y", 0.1f, "easeType", "Linear", "time", 0.5f));
                    }
                    else if (downType == 4)
                    {
                        iTween.MoveTo(downGoList[i], iTween.Hash("y", 680f / 1000f, "easeType", "Linear", "time", 0.5f));
                    }
                    else
                    {
                        iTween.MoveTo(downGoList[i], iTween.Hash("y", 0.6f, "easeType", "Linear", "time", 0.5f));
                    }
                    yield return new WaitForSeconds(0.4f);
                    foreach (Transform child in downGoList[i].transform.Find("Down"))
                    {
                        child.GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 244f / 255f, 225f / 255f, 1);
                    }

                }
                // The beacon is placed over the first container that could not be emptied, shifted
                // 0.5 left for the 1/4 case with an answer under 10.
                if (downType == 4 && (downType / upType * downNum) < 10)
                {
                    p_beaconMiddle.transform.position = new Vector3(downGoList[down].transform.position.x - 0.5f, 0, 0);
                }
                else
                {
                    p_beaconMiddle.transform.position = new Vector3(downGoList[down].transform.position.x, 0, 0);

                }
            }
            Finish();
        }
        yield return new WaitForSeconds(1);
    }
    /// <summary>
    /// Progress example: after the third correct question it is 3 / 7 ≈ 0.43.
    /// </summary>
    void Finish()
    {

        if (m_currentTestIsCorrect)
        {
            // Only a correct answer advances m_currentTest, so after a failure the next
            // BuildSectionUI shows the same question again.
            m_currentTest++;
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
    /// Waits one second before calling the base OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);

        OnTestFinished();
    }
    /// <summary>
    /// Declared without override, so it hides the base method of the same name, and it only
    /// forwards to it.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    protected override void NewTest()
    {
        // Destroying the root removes the cups, containers, labels, keypad and number display
        // together. BuildSectionUI then creates a new root, so the fields point only at new
        // objects.
        GameObject.Destroy(parentGo);

        // New lists are needed because the old ones still hold the destroyed objects, and
        // CreateClickGo and CreateDownGo only append.
        clickGoList = new List<GameObject>();
        downGoList = new List<GameObject>();
        conversionGoList = new List<GameObject>();

        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the current question with the same numbers, since m_currentTest and the question
    /// arrays are unchanged. BuildSectionUI also resets clickNum, so the keypad starts at the tens
    /// step.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation)
            return;

        // Clears the tinted preview of the remembered tablet cup before the rebuild.
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }

        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }
    void InitBarrier()
    {
    }
}
