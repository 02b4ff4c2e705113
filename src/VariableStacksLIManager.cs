/*
 * Runs a five-puzzle balance-scale exercise: the left pan holds a number of squares, the right pan
 * holds fewer squares plus a letter term with an optional coefficient, and the player picks which
 * of four numbers the letter stands for. Start rolls every puzzle up front into parallel arrays
 * indexed by m_currentTest, then builds the scene for the current one. A chosen number button runs
 * StartAnimation, which drops that many squares per coefficient group onto the right pan while
 * Update draws connecting lines through the shared isDraw, _go and square_List fields. It then
 * shows green, or tilts the scale and flashes red, and Finish reports the result to the base
 * section. NewTest destroys the Parent and BarBg objects and rebuilds the scene for whatever
 * m_currentTest now points at.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class VariableStacksLIManager : SectionManager
{
    /// <summary>
    /// Number of puzzles per section; it sizes every per-test array and is the denominator of the
    /// progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 5;
    private GameObject parentGo;
    private GameObject balanceGo;
    private GameObject selectButtonGo;
    private GameObject numBorderGo;
    private GameObject textGo;
    private GameObject rightTextGo;
    private GameObject barBgGo;
    private GameObject allButtonGo;
    /// <summary>
    /// StartAnimation sets this, _go and square_List; while it is true, Update redraws lines from
    /// _go to every group in square_List each frame.
    /// </summary>
    private bool isDraw = false;
    private float _distance;
    private List<GameObject> square_List;
    private GameObject _go;
    /// <summary>
    /// Per-test arrays indexed by m_currentTest: allNumArr is the left-pan square count,
    /// letterNumArr the total the letter term stands for, and letterTypeArr the letter shown.
    /// </summary>
    private int[] allNumArr;
    private int[] letterNumArr;
    /// <summary>
    /// Four answer options per test, stored at indexes i*4 to i*4+3.
    /// </summary>
    private int[] buttonNumArr;
    private int[] letterTypeArr;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a choice starts animating and cleared only by BuildSectionUI, so after a choice all
    /// mouse input is ignored until the scene is rebuilt.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    private bool m_isDown;
    private GameObject m_obj;
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
    private VectorLine line;
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Keeps the VectorCanvas setup in drawBundleLines to once per drawing session; DestroyLines
    /// resets it.
    /// </summary>
    private bool draw = false;
    /// <summary>
    /// Two-point buffer reused for every line that is drawn.
    /// </summary>
    private Vector2[] linePoints = new Vector2[2] {Vector2.zero, Vector2.zero};
    /// <summary>
    /// ToString on these values gives the letter text that is displayed.
    /// </summary>
    private enum letterType {x=0, y=1, z=2};

    private void Start()
    {
        // Order matters: Section_Prefab must be loaded and the puzzle arrays filled before
        // BuildSectionUI reads them.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
		InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {
        // Lines are redrawn only while the section is not blocked and a choice is mid animation.
        if (!p_blocked)
        {
            if (isDraw)
            {
                drawBundleLines(square_List, _go);
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        this.letterNumArr = new int[m_maxTest];
        this.allNumArr = new int[m_maxTest];
        this.letterTypeArr = new int[m_maxTest];

        buttonNumArr = new int[m_maxTest*4];
        for (int i=0; i<m_maxTest; i++)
        {
                // Integer Range excludes its upper bound, so this yields 0, 1 or 2, which map to
                // x, y and z.
                this.letterTypeArr[i] = UnityEngine.Random.Range(0, 3);
            //所有图形的个数
            switch (m_currentLevel)
            {
                // Level 0: 2 to 16 squares; the letter covers 1 to allNum-1 of them, and values
                // above 10 are re-rolled to 1 to 9. At least one square is always left for the
                // right pan.
                case 0:
                    allNumArr[i] = UnityEngine.Random.Range(2, 17);
                    letterNumArr[i] = UnityEngine.Random.Range(1, allNumArr[i]);
                    //变量个数
                    if (letterNumArr[i] > 10)
                    {
                        letterNumArr[i] = UnityEngine.Random.Range(1, 10);
                    }
                    break;
                // Level 1: 3 to 16 squares; the letter total is rounded down to an even number,
                // e.g. 7 becomes 6, so it splits into two equal groups and stays below allNum.
                case 1:
                    allNumArr[i] = UnityEngine.Random.Range(3, 17);
                    letterNumArr[i] = (UnityEngine.Random.Range(2, allNumArr[i])) / 2 * 2;
                    break;
                // Level 2: same idea with multiples of three, e.g. 8 becomes 6, giving three equal
                // groups.
                case 2:
                    allNumArr[i] = UnityEngine.Random.Range(4, 17);
                    letterNumArr[i] = (UnityEngine.Random.Range(3, allNumArr[i])) / 3 * 3;
                    break;
            }

            List<int> NumList = new List<int>();
            // q = letterNum/(level+1) is the correct answer. If q is below 3 the options are 1 to
            // 4, above 8 they are 7 to 10, and otherwise q-1 to q+2. For example, level 1 with
            // letterNum 10 gives q 5 and options 4, 5, 6, 7. With the ranges above q is 1 to 10,
            // so it is always among the four, and no option exceeds the ten select squares.
            if (letterNumArr[i]/(m_currentLevel+1) < 3)
            {
                NumList.Add(1);
                NumList.Add(2);
                NumList.Add(3);
                NumList.Add(4);
            }
            else if (letterNumArr[i] / (m_currentLevel + 1) > 8)
            {
                NumList.Add(7);
                NumList.Add(8);
                NumList.Add(9);
                NumList.Add(10);
            }
            else
            {
                NumList.Add(letterNumArr[i] / (m_currentLevel + 1) - 1);
                NumList.Add(letterNumArr[i] / (m_currentLevel + 1));
                NumList.Add(letterNumArr[i] / (m_currentLevel + 1) + 1);
                NumList.Add(letterNumArr[i] / (m_currentLevel + 1) + 2);
            }
            // Drawing without replacement shuffles the four distinct values into the button slots.
            for (int j = 0; j < 4; j++)
            {
                int k = UnityEngine.Random.Range(0, NumList.Count);
                buttonNumArr[i * 4 + j] = NumList[k];
                NumList.Remove(NumList[k]);
            }

        }
    }
        
    private void InitAllfont()
    {
        Font f = ResourceManager.Instance.defaultChineseFont;
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9, -4.15f, 0);

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");

        m_duringAnimation = false;

        barBgGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);

        // Everything built under parentGo goes in a single Destroy when NewTest runs.
        parentGo = new GameObject("Parent");
        balanceGo = Instantiate(Section_Prefab.transform.Find("Balance").gameObject);
        balanceGo.transform.parent = parentGo.transform;

        //场景一中左边和右边图形的个数
        int allNum = allNumArr[m_currentTest];
        // rightNum is at least 1 because every level keeps letterNum below allNum; the lookup of
        // "Rod/Right/"+rightNum further down relies on this.
        int rightNum = allNum - letterNumArr[m_currentTest];

        //天平左端和右端的位置
        Vector3 rodLeftPos = new Vector3(balanceGo.transform.Find("Rod/Left").position.x, balanceGo.transform.Find("Rod/Left").position.y + balanceGo.transform.Find("Rod/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2 + Section_Prefab.transform.Find("Square/Enter").GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
        Vector3 rodRightPos = new Vector3(balanceGo.transform.Find("Rod/Right").position.x, balanceGo.transform.Find("Rod/Left").position.y + balanceGo.transform.Find("Rod/Right").GetComponent<SpriteRenderer>().bounds.size.y / 2 + Section_Prefab.transform.Find("Square/Enter").GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
        _distance = 0.8f;
        //生成左右端图形
        for (int i = 0; i < allNum; i++)
        {
            GameObject square_Go = Instantiate(Section_Prefab.transform.Find("Square/Enter").gameObject);
            square_Go.name = (i + 1).ToString();
            square_Go.SetActive(true);
            // Squares sit in rows of four. i%4-1.5 gives column offsets -1.2 to 1.2, and i/4
            // stacks rows upward; e.g. i=5 gets x offset -0.4 and y offset 0.8.
            square_Go.transform.position = new Vector3(rodLeftPos.x + (i % 4 - 1.5f) * _distance, rodLeftPos.y + (i / 4) * _distance, 0);
            square_Go.transform.parent = balanceGo.transform.Find("Rod/Left");
        }

        for (int i = 0; i < rightNum; i++)
        {
            GameObject square_Go = Instantiate(Section_Prefab.transform.Find("Square/Enter").gameObject);
            // Right-pan squares are named 1 to rightNum; StartAnimation continues this numbering
            // and looks squares up by it.
            square_Go.name = (i + 1).ToString();
            square_Go.SetActive(true);
            square_Go.transform.position = new Vector3(rodRightPos.x + (i % 4 - 1.5f) * _distance, rodRightPos.y + (i / 4) * _distance, 0);
            square_Go.transform.parent = balanceGo.transform.Find("Rod/Right");
        }

        rightTextGo = Instantiate(Section_Prefab.transform.Find("RightText").gameObject);
        rightTextGo.transform.parent = parentGo.transform;
        // Puts the term text left of the right rod centre, just above the top square, which is the
        // one named rightNum.
        rightTextGo.transform.position = new Vector3(rodRightPos.x - rightTextGo.GetComponent<SpriteRenderer>().bounds.size.x, balanceGo.transform.Find("Rod/Right/" + rightNum).position.y + _distance / 2 + rightTextGo.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);

        numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.parent = parentGo.transform;
        numBorderGo.SetActive(false);

        textGo = Instantiate(Section_Prefab.transform.Find("Text").gameObject);
        textGo.transform.position = new Vector3(-5, -5, 0);
        textGo.transform.parent = parentGo.transform;

        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;
        selectButtonGo.transform.position = new Vector3(0, textGo.transform.Find("Letter").position.y, 0);
        
        //生成图形选择的按钮
        for (int i = 1; i <= 10; i++)
        {
            GameObject sel_Go = Instantiate(Section_Prefab.transform.Find("Square").gameObject);
            sel_Go.transform.position = new Vector3(textGo.transform.Find("Symbol").position.x + i, selectButtonGo.transform.position.y, 0);
            sel_Go.transform.parent = selectButtonGo.transform;
            sel_Go.AddComponent<BoxCollider2D>();
            sel_Go.AddComponent<OnMouseAction>();
            sel_Go.transform.GetComponent<BoxCollider2D>().size = Vector2.one;
            sel_Go.name = i.ToString();
        }

        //设置不同类型字母的文本
        int letter_type = letterTypeArr[m_currentTest];
        textGo.transform.Find("Letter").GetComponent<TextMesh>().text = ((letterType)letter_type).ToString();
        rightTextGo.transform.Find("Letter").GetComponent<TextMesh>().text = ((letterType)letter_type).ToString();
        // At level 0 there is no coefficient, so the letter is only nudged; otherwise Num shows
        // level+1, e.g. "3" at level 2.
        if (m_currentLevel == 0)
        {
            rightTextGo.transform.Find("Letter").localPosition = new Vector3(0, 0.07f, 0);
        }
        else
        {
            rightTextGo.transform.Find("Num").GetComponent<TextMesh>().text = (m_currentLevel + 1).ToString();
        }
        // The letter y (type 1) is raised and drawn smaller.
        if (letter_type == 1)
        {
            rightTextGo.transform.Find("Letter").localPosition = new Vector3(rightTextGo.transform.Find("Letter").localPosition.x, 0.14f, 0);
            rightTextGo.transform.Find("Letter").GetComponent<TextMesh>().characterSize = 0.07f;
        }

        balanceGo.transform.Find("Down/Yellow").gameObject.SetActive(true);
        // The select row stays hidden until a choice is made.
        selectButtonGo.SetActive(false);

        allButtonGo = new GameObject("Button");
        allButtonGo.transform.parent = parentGo.transform;

        //生成下端的选择按钮
        for (int i = 0; i < 4; i++)
        {
            // Four buttons at x -2, 0, 2 and 4 on the text row; StartAnimation later parses their
            // Num text as the chosen value.
            GameObject btnGo = Instantiate(Section_Prefab.transform.Find("NumButton").gameObject);
            btnGo.transform.Find("Num").GetComponent<TextMesh>().text = buttonNumArr[m_currentTest*4+i].ToString();
            btnGo.transform.position = new Vector3(-2+i*2, textGo.transform.position.y, 0);
            btnGo.transform.parent = allButtonGo.transform;
        }
    }

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet taps: down highlights the object and records it in m_obj. Up counts as a choice
        // only when released on that same object, and exit on it clears the highlight.
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up" && m_obj == sender)
        {
            MouseDown(sender);
            m_obj = null;
        }
        if (eventString == "exit" && m_obj == sender)
        {
            MouseExit(sender);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // prevent select too early during animation
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo is handled before the status-bar check so the redo button still works.
        // RedoCurrentTest repeats the animation guard.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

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
            // Desktop: hover highlights, a press chooses at once, release does nothing, and any
            // other event clears the highlight.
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
    }

    private void MouseDown(GameObject sender)
    {
        // Hides the four options so only one choice can start per test.
        allButtonGo.SetActive(false);
        StartCoroutine(StartAnimation(sender));
    }

    private void MouseExit(GameObject sender)
    {
        m_isDown = false;
        m_obj = null;
        // Hides the highlight child, so sender must have a child named Enter.
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }

    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;

        //如果点击按钮，显示选择的数字
        if (sender.transform.parent == selectButtonGo.transform)
        {
            // For the select square named n, this clears every highlight and then lights squares 1
            // to n; e.g. "4" lights 1 to 4.
            for (int i = 1; i <= 10; i++)
            {
                sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
            }
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
            }
        }
        else
        {
            //鼠标左键按住
            m_isDown = true;
            //显示图形组成数字
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
    }
        
    private IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;

        // The chosen value comes from the pressed object's Num text, so sender must carry a
        // numeric Num child.
        int num = int.Parse(sender.transform.Find("Num").GetComponent<TextMesh>().text);

        //显示数字num
        MouseEnter(selectButtonGo.transform.Find(num.ToString()).gameObject);

        //隐藏其他数字
        for (int i = num + 1; i <= 10; i++)
        {
            selectButtonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
        }

        // Colliders are turned off so the revealed row can't be clicked.
        foreach (Transform child in selectButtonGo.transform)
        {
            child.GetComponent<BoxCollider2D>().enabled = false;
        }

        selectButtonGo.SetActive(true);
        yield return new WaitForSeconds(0.5f);


        GameObject go = new GameObject("Square_x");
        GameObject go1 = Instantiate(go);
        // The group container is anchored at the left edge of square 1's highlight, so the copies
        // keep their spacing relative to it.
        go.transform.position = new Vector3(selectButtonGo.transform.Find("1/Enter").position.x - selectButtonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, selectButtonGo.transform.Find("1/Enter").position.y, 0);
        go.transform.parent = parentGo.transform;
        
        for (int i = 1; i <= num; i++)
        {
            GameObject Go = Instantiate(selectButtonGo.transform.Find(i.ToString() + "/Enter").gameObject);
            Go.name = i.ToString();
            Go.transform.position = selectButtonGo.transform.Find(i.ToString() + "/Enter").position;
            Go.transform.parent = go.transform;
        }
        // Moves the whole group beside the coefficient text.
        iTween.MoveTo(go, iTween.Hash("y", rightTextGo.transform.Find("Num").position.y + 0.1f, "x", rightTextGo.transform.Find("Num").position.x + 1f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.6f);

        for (int i = 1; i <= num; i++)
        {
            // Each copy slides left by (i-1)*0.2 from its current x, closing the gaps; e.g. with
            // num 3, copy 2 moves 0.2 and copy 3 moves 0.4.
            iTween.MoveTo(go.transform.Find(i.ToString()).gameObject, iTween.Hash("x", go.transform.Find(i.ToString()).position.x - (i - 1) * 0.2f, "easeType", "Linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.5f);

        // square_List holds one group per coefficient unit.
        square_List = new List<GameObject>();
        square_List.Add(go);

        yield return new WaitForSeconds(0.2f);

        // Adds `level` copies stacked (i+1)*0.8 above the first. Level 2 gives groups at +0, +0.8
        // and +1.6, three groups matching coefficient 3.
        for (int i = 0; i < m_currentLevel; i++)
        {
            GameObject Go = Instantiate(go);
            Go.transform.position = go.transform.position;
            Go.transform.parent = parentGo.transform;
            square_List.Add(Go);
            iTween.MoveTo(Go, iTween.Hash("y", Go.transform.position.y + (i + 1) * _distance, "easeType", "Linear", "time", 0.5f));
        }

        // Make them smaller so it fits in Pin
        if(num > 6)
        {
            foreach(GameObject helper in square_List) {
                iTween.ScaleTo(helper, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));
            }

        }

        // Switches on per-frame line drawing in Update from the term text to each group.
        _go = rightTextGo;
        isDraw = true;

        // Lines stay 0.1 s at level 0 and 0.6 s otherwise.
        if (m_currentLevel > 0)
        {
            yield return new WaitForSeconds(0.5f);
        }
        
        yield return new WaitForSeconds(0.1f);
        isDraw = false;

        // DestroyLines removes the lines after another 0.5 s, running alongside the wait below.
        StartCoroutine(DestroyLines());
                       
        yield return new WaitForSeconds(0.5f);
        int rightNum = allNumArr[m_currentTest] - letterNumArr[m_currentTest];

        // Moves each copy into Rod/Right, continuing the numbering after the existing squares:
        // copy j of group i becomes rightNum+i*num+j. For example, with rightNum 3 and num 2,
        // group 0 becomes 4, 5 and group 1 becomes 6, 7. Each container is destroyed only after
        // its children are moved out.
        for (int i = 0; i < square_List.Count; i++)
        {
            for (int j = 1; j <= num; j++)
            {
                GameObject squareGo = square_List[i].transform.Find(j.ToString()).gameObject;
                squareGo.name = (rightNum + i * num + j).ToString();
                squareGo.transform.parent = balanceGo.transform.Find("Rod/Right");
            }
            Destroy(square_List[i]);
        }
        rightTextGo.SetActive(false);

        // Lays out every right-pan square in the four-column grid anchored at square 1, and scales
        // each back to 1, undoing the half-size shrink.
        for (int i = 1; i <= rightNum + (m_currentLevel + 1) * num; i++)
        {
            iTween.MoveTo(balanceGo.transform.Find("Rod/Right/" + i.ToString()).gameObject, iTween.Hash("x", balanceGo.transform.Find("Rod/Right/1").position.x + ((i - 1) % 4 * _distance), "y", balanceGo.transform.Find("Rod/Right/1").position.y + ((i - 1) / 4 * _distance), "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(balanceGo.transform.Find("Rod/Right/" + i.ToString()).gameObject, iTween.Hash("x", 1, "y",1, "easeType", "Linear", "time", 0.5f));
        }
        
        yield return new WaitForSeconds(0.5f);

        // The scale balances when num equals letterNum/(level+1).
        if (num == letterNumArr[m_currentTest] / (m_currentLevel + 1))
        {
            m_currentTestIsCorrect = true;
            balanceGo.transform.Find("Down/Yellow").gameObject.SetActive(false);
            balanceGo.transform.Find("Down/Green").gameObject.SetActive(true);
            textGo.SetActive(false);
            selectButtonGo.SetActive(false);

            yield return new WaitForSeconds(0.5f);
            Finish();
        }
        else
        {
            m_currentTestIsCorrect = false;
            // Since allNum-rightNum is letterNum, the angle is
            // (letterNum-num*(level+1))/((level+1)*10)*15. For example, level 1, allNum 16,
            // rightNum 6 and num 7 give (16-20)/20*15 = -3 degrees. The pointer turns twice as
            // far, and the pans are kept level.
            float rotate_z = ((float)this.allNumArr[m_currentTest] - (rightNum + (float)num * (m_currentLevel + 1))) / ((m_currentLevel + 1) * 10) * 15;
            iTween.RotateTo(balanceGo.transform.Find("Rod").gameObject, iTween.Hash("z", rotate_z, "easeType", "Linear", "time", 0.5f));
            iTween.RotateTo(balanceGo.transform.Find("Down/Point").gameObject, iTween.Hash("z", rotate_z*2, "easeType", "Linear", "time", 0.5f));
            iTween.RotateTo(balanceGo.transform.Find("Rod/Left").gameObject, iTween.Hash("z", 0, "easeType", "Linear", "time", 0.5f));
            iTween.RotateTo(balanceGo.transform.Find("Rod/Right").gameObject, iTween.Hash("z", 0, "easeType", "Linear", "time", 0.5f));

            // Red blinks three times and is left lit.
            balanceGo.transform.Find("Down/Yellow").gameObject.SetActive(false);
            balanceGo.transform.Find("Down/Red").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            balanceGo.transform.Find("Down/Red").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            balanceGo.transform.Find("Down/Red").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            balanceGo.transform.Find("Down/Red").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            balanceGo.transform.Find("Down/Red").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            balanceGo.transform.Find("Down/Red").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            balanceGo.transform.Find("Down/Red").gameObject.SetActive(true);

            Finish();
        }
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Update calls this every frame during drawing. It deletes the previous frame's lines, then
    /// builds one line per group, from 0.3 right of go to that group's position.
    /// </summary>
    private void drawBundleLines(List<GameObject> array, GameObject go)
    {
        //删除线段
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        //绘制线段
        for (int i = 0; i < array.Count; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x + 0.3f, go.transform.position.y);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y);

            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(0.2862745f, 0.4784314f, 0.8352941f, 1));
            line.Draw();
            ListLines.Add(line);
        }
        // On the first call of a session it finds VectorCanvas and switches it to world space with
        // sorting order 2 so the lines sit in the scene.
        if (GameObject.Find("VectorCanvas") && (draw == false))
        {
            draw = true;
            GameObject go1 = GameObject.Find("VectorCanvas");
            go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go1.GetComponent<Canvas>().sortingOrder = 2;
        }
    }

    private IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress fraction, e.g. 2/5 = 0.4 after the second correct answer.
            float currentPercentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(currentPercentage);
        }
        else
        {
            // The player ends at the left beacon.
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then hands over to OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        // Forwards to the base version.
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // m_currentTest picks the puzzle, so a rebuild after a failure repeats it, while one after
        // a success shows the next.
        Destroy(parentGo);
        Destroy(barBgGo);
        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        // Ignored once a choice has started, since the flag stays set until the scene is rebuilt.
        if (m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    private void InitBarrier()
    {
        return;
    }
}
