/*
 * Runs a weight-comparison puzzle: each session gives every sprite kind a random weight and builds
 * five puzzles up front, each with a sprite kind, a count and a scale type for the left and the
 * right side, shaped by the current level. Start loads the prefab, sets the button font and builds
 * the puzzles before building the scene, because all of these read Section_Prefab. BuildSectionUI
 * runs three coroutines at once: two fill bags with falling sprite clones, and one slides in two
 * scales, sets the bags on them and shows each reading before it enables the ">", "=" and "<"
 * buttons. A click plays StartAnimation, which compares the button's name with the symbol computed
 * from the two weights and then calls Finish. m_duringAnimation is shared by all of these and
 * makes MouseActions ignore input while any of it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class DetermineTheWeightOfTheObjectManager : SectionManager
{
    private enum chineseText
    {
        一 = 1,
        二 = 2,
        三 = 3,
        四 = 4,
        五 = 5,
        六 = 6,
        七 = 7,
        八 = 8,
        九 = 9,
    };

    /// <summary>
    /// Root of every object built for one puzzle, so NewTest can clear the whole scene by
    /// destroying it.
    /// </summary>
    private GameObject parentGo;
    /// <summary>
    /// Holds the three answer buttons; they are hidden until CreateBalance finishes and hidden
    /// again as soon as one is clicked.
    /// </summary>
    private GameObject selectButtonGo;

    /// <summary>
    /// Container for the two scales, which are looked up again by their names "Left" and "Right".
    /// </summary>
    private GameObject allBalanceGo;
    /// <summary>
    /// CreateSprite sets this before its first yield, and CreateBalance reads it later to move the
    /// bag onto its scale and to clone it.
    /// </summary>
    private GameObject leftBagGo;
    private GameObject rightBagGo;
    /// <summary>
    /// Marks the slot between the two bag copies where the chosen symbol is moved.
    /// </summary>
    private GameObject fullCircleGo;
    /// <summary>
    /// Holds the correct comparison symbol; CreateBalance builds it hidden and StartAnimation
    /// reveals it.
    /// </summary>
    private GameObject rightSymbolGo;

    /// <summary>
    /// Weight of each sprite kind, indexed by its child name under "Sprite/" (0 to 30); drawn once
    /// per session and shown with a "g" suffix.
    /// </summary>
    private int[] numDataArr;
    /// <summary>
    /// One dictionary per test with keys "balance" (scale type, also the child under "Balance/"),
    /// "sprite" (index into numDataArr and child under "Sprite/") and "num" (how many copies go in
    /// the bag); rightDicArr has the same form.
    /// </summary>
    private Dictionary<String, string>[] leftDicArr;
    private Dictionary<String, string>[] rightDicArr;

    /// <summary>
    /// Number of puzzles generated, and the denominator of the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 5;
    /// <summary>
    /// Also the index into leftDicArr and rightDicArr for the puzzle on screen.
    /// </summary>
    private int m_currentTest;                          // 当前为第几次测试
    private bool m_currentTestIsCorrect;                // 当前测试是否回答正确
    /// <summary>
    /// Private, so only this class writes it: BuildSectionUI and StartAnimation set it, and the end
    /// of CreateBalance clears it; while it is true, MouseActions drops every event, including
    /// redo.
    /// </summary>
    private bool m_duringAnimation;                     // 是否在动画播放过程中
    private int m_currentLevel;                         //当前难度等级
    /// <summary>
    /// The object last highlighted by MouseEnter; on tablets, a release counts only when it lands
    /// on this object.
    /// </summary>
    private GameObject m_obj;
    /// <summary>
    /// Template loaded by LoadAssetBundle; every scene object here is cloned from one of its
    /// children.
    /// </summary>
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;              // iOS下“确定”按钮
    private GameObject m_confirmedResult;               // 用户确认的天平测量的数据值
    private List<VectorLine> ListLines = new List<VectorLine>();
    private VectorLine line;
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    private bool draw;
    //=================================================================
    // 生命周期函数
    //=================================================================
    private void Start()
    {
        // LoadAssetBundle must come before InitAllfont and InitGameVariables, and the puzzles must
        // exist before BuildSectionUI reads entry m_currentTest.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    private void Update()
    {
    }
    /// <summary>
    /// 加载资源文件
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
    }

    /// <summary>
    /// 初始化游戏用到的的变量
    /// </summary>
    protected override void InitGameVariables()
    {
        // The level is read once here and all five puzzles are generated from it at once.
        m_currentLevel = GameController.Instance.currentLevel;
        leftDicArr = new Dictionary<string, string>[m_maxTest];
        rightDicArr = new Dictionary<string, string>[m_maxTest];
        numDataArr = new int[31];
        for (int a = 0; a <= 30; a++)
        {
            String str = null;
            // Among the children of Sprite/a, the name of the last one not called "Point" is kept
            // and split as "min_max".
            foreach (Transform t in Section_Prefab.transform.Find("Sprite/" + a))
            {
                if (t.name != "Point")
                {
                    str = t.name;
                }
            }
            String[] strArr = str.Split('_');
            // Unity's integer Random.Range leaves out the upper bound, so a child named "10_20"
            // gives a weight from 10 to 19.
            int num = UnityEngine.Random.Range(int.Parse(strArr[0]), int.Parse(strArr[1]));
            numDataArr[a] = num;
        }

        //======================================
        List<int> randomBalance = new List<int>();
        List<int> randomSprite = new List<int>();
        List<int> randomNumber = new List<int>();
        // The three candidate lists are rebuilt on every pass because the level branches remove
        // entries from them.
        for (int a = 0; a < m_maxTest; a++)
        {
            // balance becomes the left scale type and index the right one.
            int balance = 0; //天平
            int index = 0;
            int leftSpriteRandom = 0; //随机第一个图形
            int rightSpriteRandom = 0; //随机第二个图形
            int leftNum = 0; //随机左边图形个数
            int rightNum = 0; //随机右边图形个数
            randomSprite.Clear();
            randomNumber.Clear();
            randomBalance.Clear();

            for (int b = 0; b <= 2; b++)
            {
                randomBalance.Add(b);
            }

            for (int b = 0; b <= 30; b++)
            {
                // Indices 3, 11, 12 and 26 to 29 are never drawn as puzzle sprites, which leaves
                // 24 candidates, though numDataArr still holds their weights.
                if (!(b == 3 || b == 11 || b == 12 || b == 26 || b == 27 || b == 28 || b == 29))
                {
                    randomSprite.Add(b);
                }
            }


            for (int b = 1; b <= 9; b++)
            {
                randomNumber.Add(b);
            }

            // 不同等级逻辑
            if (m_currentLevel == 0) //最简单
            {
                // Level 0 uses the same sprite on both sides, so only the counts differ: the left
                // count is 1 to 9 and the right count 1 to 8, and equal counts give equal weights,
                // so "=" can be the answer.
                leftSpriteRandom = randomSprite[UnityEngine.Random.Range(0, randomSprite.Count)];
                rightSpriteRandom= leftSpriteRandom;
                leftNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                randomNumber.Remove(leftNum);
                rightNum = UnityEngine.Random.Range(1, 9);
                // A gap of at least 50 allows any of the three scale types; a smaller gap forces
                // type 2, which prints grams. Example with weight 30: counts 5 and 3 give 150 and
                // 90, a gap of 60, so the type is random; counts 5 and 4 give 150 and 120, a gap
                // of 30, so the type is 2.
                if (numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum >= 50 ||
                    numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum <= -50)
                {
                    balance = randomBalance[UnityEngine.Random.Range(0, randomBalance.Count)];
                }
                else
                {
                    balance = 2;
                }
                // At levels 0 and 1, both sides use the same scale type.
                index = balance;
            }
            else if (m_currentLevel == 1)  //稍难
            {
                // Level 1 puts two different sprites on the sides with the same count, so only the
                // unit weights differ; the scale rule is the same as at level 0.
                leftSpriteRandom = randomSprite[UnityEngine.Random.Range(0, randomSprite.Count)];
                randomSprite.Remove(leftSpriteRandom);
                rightSpriteRandom = randomSprite[UnityEngine.Random.Range(0, randomSprite.Count)];
                leftNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                rightNum = leftNum;
                if (numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum >= 50 ||
                    numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum <= -50)
                {
                    balance = randomBalance[UnityEngine.Random.Range(0, randomBalance.Count)];
                }
                else
                {
                    balance = 2;
                }
                index = balance;
            }
            else if (m_currentLevel == 2) //难
            {
                // Levels 2 and 3 run identical code: same sprite, different counts, and any right
                // count whose total lies within 49 of the left is removed and redrawn. Example
                // with weight 30: left 5 (150) against right 4 (120) is rejected, while right 2
                // (60) gives a gap of 90 and is kept. So "=" is never the answer here.
                leftSpriteRandom = randomSprite[UnityEngine.Random.Range(0, randomSprite.Count)];
                rightSpriteRandom = leftSpriteRandom;
                leftNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                randomNumber.Remove(leftNum);
                rightNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                while (numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum < 50 &&
                    numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum > -50)
                {
                    randomNumber.Remove(rightNum);
                    rightNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                }
                // The left type is drawn from 0 to 2 and then removed, so the right type is always
                // one of the other two.
                balance = randomBalance[UnityEngine.Random.Range(0, randomBalance.Count)];
                randomBalance.Remove(balance);
                index = randomBalance[UnityEngine.Random.Range(0, randomBalance.Count)];
            }
            else if (m_currentLevel == 3) //较难
            {
                leftSpriteRandom = randomSprite[UnityEngine.Random.Range(0, randomSprite.Count)];
                rightSpriteRandom = leftSpriteRandom;
                leftNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                randomNumber.Remove(leftNum);
                rightNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                while (numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum < 50 &&
                    numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum > -50)
                {
                    randomNumber.Remove(rightNum);
                    rightNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                }
                balance = randomBalance[UnityEngine.Random.Range(0, randomBalance.Count)];
                randomBalance.Remove(balance);
                index = randomBalance[UnityEngine.Random.Range(0, randomBalance.Count)];
            }
            else if (m_currentLevel == 4) //最难
            {
                // Level 4 uses different sprites with the same count, redrawing and removing right
                // sprites until the totals differ by at least 50; unit weights 30 and 35 with 6
                // each give 180 and 210 and are rejected. Scale types differ per side, as at
                // levels 2 and 3.
                leftSpriteRandom = randomSprite[UnityEngine.Random.Range(0, randomSprite.Count)];
                randomSprite.Remove(leftSpriteRandom);
                rightSpriteRandom = randomSprite[UnityEngine.Random.Range(0, randomSprite.Count)];
                leftNum = randomNumber[UnityEngine.Random.Range(0, randomNumber.Count)];
                rightNum = leftNum;
                while (numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum < 50 &&
                    numDataArr[leftSpriteRandom] * leftNum - numDataArr[rightSpriteRandom] * rightNum > -50)
                {
                    randomSprite.Remove(rightSpriteRandom);
                    rightSpriteRandom = randomSprite[UnityEngine.Random.Range(0, randomSprite.Count)];
                }
                balance = randomBalance[UnityEngine.Random.Range(0, randomBalance.Count)];
                randomBalance.Remove(balance);
                index = randomBalance[UnityEngine.Random.Range(0, randomBalance.Count)];
            }

            // Values are stored as strings and parsed back with int.Parse in CreateBalance and
            // CreateSprite.
            Dictionary<String, string> dic = new Dictionary<string, string>();
            dic.Add("balance", balance + "");
            dic.Add("sprite", leftSpriteRandom + "");
            dic.Add("num", leftNum + "");
            leftDicArr[a] = dic;

            Dictionary<String, string> dic2 = new Dictionary<string, string>();
            dic2.Add("balance", index + "");
            dic2.Add("sprite", rightSpriteRandom + "");
            dic2.Add("num", rightNum + "");
            rightDicArr[a] = dic2;
        }
    }

    private void InitAllfont()
    {
        // Changes the prefab's own Symbol text, so every button and answer symbol later cloned
        // from Button/Symbol inherits the font; the renderer material is set to the font's
        // material so the glyphs use this font's texture.
        TextMesh text = Section_Prefab.transform.Find("Button/Symbol").GetComponent<TextMesh>();
        UnityEngine.Font font = ResourceManager.Instance.defaultChineseFont;
        text.font = font;
        text.GetComponent<MeshRenderer>().material = font.material;
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    /// <summary>
    /// 构建游戏场景
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, -3.8f, 0);
        m_duringAnimation = false;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");
        // A fresh root on every build; NewTest destroys the previous one first.
        parentGo = new GameObject("Parent");

        GameObject upBg = Instantiate(Section_Prefab.transform.Find("UpBg").gameObject);
        upBg.transform.parent = parentGo.transform;
        upBg.transform.position = new Vector3(0f, 2.08f, 0f);

        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;
        // The buttons sit at x = -3, 0 and 3 showing ">", "=" and "<"; each button's name is set
        // to its symbol because StartAnimation compares sender.name with the correct symbol text.
        for (int a = 0; a < 3; a++)
        {
            GameObject buttonGo = Instantiate(Section_Prefab.transform.Find("Button").gameObject);
            buttonGo.transform.parent = selectButtonGo.transform;
            buttonGo.transform.position = new Vector3(-3.0f + a * 3, -4.2f, 0f);
            if (a == 0)
            {
                buttonGo.transform.Find("Symbol").GetComponent<TextMesh>().text = ">";
                buttonGo.name = ">";
            }
            else if (a == 1)
            {
                buttonGo.transform.Find("Symbol").GetComponent<TextMesh>().text = "=";
                buttonGo.name = "=";
            }
            else
            {
                buttonGo.transform.Find("Symbol").GetComponent<TextMesh>().text = "<";
                buttonGo.name = "<";
            }
        }
        // CreateBalance shows the buttons again once the readings are on screen.
        selectButtonGo.SetActive(false);

        allBalanceGo = new GameObject("Balance");
        allBalanceGo.transform.parent = parentGo.transform;
        // Input stays blocked until CreateBalance clears this at its end.
        m_duringAnimation = true;
        // The three coroutines run side by side. A bag holds at most 9 items at 0.2 s each, so
        // filling takes at most 1.8 s and is done before CreateBalance moves the bags after its
        // two 1 s waits.
        StartCoroutine(CreateBalance());
        StartCoroutine(CreateSprite("Left"));
        StartCoroutine(CreateSprite("Right"));

    }
    #region 鼠标交互
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // On tablets, a press highlights and remembers the object; a release on that same object
        // counts as a click and then unhighlights it, and leaving the object first cancels.
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up" && m_obj == sender)
        {
            MouseDown(sender);
            MouseExit(m_obj);
        }
        if (eventString == "exit" && m_obj == sender)
        {
            MouseExit(sender);
        }
    }
    /// <summary>
    /// 游戏场景中的鼠标交互
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventString"></param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // This check comes before base.MouseActions, so during animations the base class does not
        // see the event either.
        if(m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        // 如果游戏阻塞则不运行该方法
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // 如果物体的父物体是 状态条，则不执行该方法
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Tablets use press and release handling; other devices map enter, down and exit straight
        // to highlight, click and unhighlight.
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
            if (eventString == "down")
            {
                MouseDown(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
        }
    }
    /// <summary>
    /// Every click that reaches here starts the answer animation, which reads the sender's Symbol
    /// child.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        StartCoroutine(StartAnimation(sender));
    }
    private void MouseExit(GameObject sender)
    {
        m_obj = null;
        // The sender's Enter child is the highlight, and m_obj tracks the highlighted object for
        // the tablet release check.
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }
    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }
    #endregion
    private void drawBundleLines(List<GameObject> array, GameObject go, int num, int num1)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = num1; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y-0.4f);
            if (m_currentLevel > 1 && num1 == 0)
            {
                linePoints[1] = new Vector2(-7.6f, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2f);
            }
            else 
            {
                linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2f);
            }

            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Color32(121, 165, 159, 255));
            line.Draw();
            ListLines.Add(line);
        }
        if (GameObject.Find("VectorCanvas") && draw != true)
        {
            draw = true;
            GameObject g = GameObject.Find("VectorCanvas");
            g.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            g.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }
    private IEnumerator DestroyLines()
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.7f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    /// <summary>
    /// 生成天平
    /// </summary>
    private IEnumerator CreateBalance()
    {
        String balanceType = null;
        String balanceName = null;
        float balancePos_x = 0f;
        float balancePos_y = 0f;
        bool leftIsUp = false;
        bool rightIsUp = false;
        // The left scale comes first, then the right: each is cloned from Balance/<type>, starts
        // off screen at x = -9.6 or 9.6, and slides to x = -3.5 or 3.5 over 1 s, with a 1 s wait
        // after each.
        for (int a=0;a<2;a++)
        {
            if (a == 0)
            {
                balanceType = leftDicArr[m_currentTest]["balance"];
                balanceName = "Left";
                balancePos_x = -9.6f;
                // Type 0 puts the bag below the scale; types 1 and 2 set it on top.
                if (balanceType != "0")
                {
                    leftIsUp = true;
                }
                else
                {
                    leftIsUp = false;
                }
            }
            else
            {
                balanceType = rightDicArr[m_currentTest]["balance"];
                balanceName = "Right";
                balancePos_x = 9.6f;
                if (balanceType != "0")
                {
                    rightIsUp = true;
                }
                else
                {
                    rightIsUp = false;
                }
            }
            GameObject balanceGo = Instantiate(Section_Prefab.transform.Find("Balance/" + balanceType).gameObject);
            balanceGo.transform.parent = allBalanceGo.transform;
            // Type 0 is placed higher and at half size.
            if (balanceType == "0")
            {
                balancePos_y = 3.3f;
                balanceGo.transform.localScale = Vector3.one * 0.5f;
            }
            else
            {
                balancePos_y = 0.4f;
            }
            balanceGo.name = balanceName;
            balanceGo.transform.position = new Vector3(balancePos_x, balancePos_y, 0f);
            iTween.MoveTo(balanceGo, iTween.Hash("x", -3.5f + a * 7, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
            yield return new WaitForSeconds(1f);
        }
        GameObject leftBalance = allBalanceGo.transform.Find("Left").gameObject;
        GameObject rightBalance = allBalanceGo.transform.Find("Right").gameObject;
        // The bag's centre is set half the scale's height plus half the bag's height above or
        // below the scale's centre so the two meet, with small fixed offsets.
        if (leftIsUp)
        {
            iTween.MoveTo(
                leftBagGo,
                iTween.Hash(
                    "x", leftBalance.transform.position.x,
                    "y", leftBalance.transform.position.y + leftBalance.GetComponent<Renderer>().bounds.size.y / 2f + leftBagGo.GetComponent<Renderer>().bounds.size.y / 2f - 0.07f,
                    "time", 1f)
                    );
        }
        else
        {
            iTween.MoveTo(
                leftBagGo,
                iTween.Hash(
                    "x", leftBalance.transform.position.x,
                    "y", leftBalance.transform.position.y - leftBalance.GetComponent<Renderer>().bounds.size.y / 2f - leftBagGo.GetComponent<Renderer>().bounds.size.y / 2f + 0.13f,
                    "time", 1f)
                    );
        }
        if (rightIsUp)
        {
            iTween.MoveTo(
                rightBagGo,
                iTween.Hash(
                    "x", rightBalance.transform.position.x,
                    "y", rightBalance.transform.position.y + rightBalance.GetComponent<Renderer>().bounds.size.y / 2f + rightBagGo.GetComponent<Renderer>().bounds.size.y / 2f - 0.07f,
                    "time", 1f)
                    );
        }
        else
        {
            iTween.MoveTo(
                rightBagGo,
                iTween.Hash(
                    "x", rightBalance.transform.position.x,
                    "y", rightBalance.transform.position.y - rightBalance.GetComponent<Renderer>().bounds.size.y / 2f - rightBagGo.GetComponent<Renderer>().bounds.size.y / 2f + 0.13f,
                    "time", 1f)
                    );
        }
        // Waits for the 1 s bag moves to end before showing the readings.
        yield return new WaitForSeconds(1.1f);

        // Total weight is the unit weight of the sprite kind times the count; for example, unit 30
        // with 5 items gives 150.
        int leftWight = numDataArr[int.Parse(leftDicArr[m_currentTest]["sprite"])] * int.Parse(leftDicArr[m_currentTest]["num"]);
        int rightWight = numDataArr[int.Parse(rightDicArr[m_currentTest]["sprite"])] * int.Parse(rightDicArr[m_currentTest]["num"]);
        // Type 2 prints the total as text; types 0 and 1 turn the pointer to 90 − 0.09 × weight
        // degrees, so 500 gives 45° and 1000 gives 0°.
        if (leftDicArr[m_currentTest]["balance"] == "2")
        {
            leftBalance.transform.Find("Dial/Num").GetComponent<TextMesh>().text = leftWight + "g";
        }
        else
        {
            leftBalance.transform.Find("Pointer").eulerAngles = new Vector3(0f, 0f, 90f - leftWight * 0.09f);
        }
        if (rightDicArr[m_currentTest]["balance"] == "2")
        {
            rightBalance.transform.Find("Dial/Num").GetComponent<TextMesh>().text = rightWight + "g";
        }
        else
        {
            rightBalance.transform.Find("Pointer").eulerAngles= new Vector3(0f, 0f, 90f - rightWight * 0.09f);
        }
        Debug.Log("左侧重量:" + leftWight + "||右侧重量:" + rightWight);
        yield return new WaitForSeconds(0.2f);

        // Copies of the filled bags with the bag sprite hidden show only the items, at (-1.6, -2)
        // and (1.6, -2), fading in from transparent over 0.8 s.
        GameObject leftSprite = Instantiate(leftBagGo);
        leftSprite.GetComponent<SpriteRenderer>().enabled = false;
        leftSprite.transform.parent = parentGo.transform;
        leftSprite.transform.position = new Vector3(-1.6f, -2f, 0f);
        GameObject rightSprite = Instantiate(rightBagGo);
        rightSprite.GetComponent<SpriteRenderer>().enabled = false;
        rightSprite.transform.parent = parentGo.transform;
        rightSprite.transform.position = new Vector3(1.6f, -2f, 0f);
        foreach(Transform child in leftSprite.transform)
        {
            iTween.ColorFrom(child.gameObject, iTween.Hash("a",0,"easeType", "Linear", "time", 0.8f));
        }
        foreach (Transform child in rightSprite.transform)
        {
            iTween.ColorFrom(child.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.8f));
        }
        yield return new WaitForSeconds(0.8f);

        // Slot for the player's symbol, between the two copies.
        fullCircleGo = Instantiate(Section_Prefab.transform.Find("FullCircle").gameObject);
        fullCircleGo.transform.parent = parentGo.transform;
        fullCircleGo.transform.position = new Vector3(0,-2,0);

        // The correct symbol is cloned from the button template at three times size and stays
        // hidden until StartAnimation; equal weights give "=", which can only happen at levels 0
        // and 1.
        rightSymbolGo = Instantiate(Section_Prefab.transform.Find("Button/Symbol").gameObject);
        rightSymbolGo.transform.parent = parentGo.transform;
        rightSymbolGo.transform.position = new Vector3(0f, 3.0f, 0f);
        rightSymbolGo.transform.localScale = Vector3.one * 3f;
        if (leftWight > rightWight)
        {
            rightSymbolGo.GetComponent<TextMesh>().text = ">";
        }
        else if (leftWight < rightWight)
        {
            rightSymbolGo.GetComponent<TextMesh>().text = "<";
        }
        else
        {
            rightSymbolGo.GetComponent<TextMesh>().text = "=";
        }
        rightSymbolGo.SetActive(false);
        // Input opens only now, after the readings and the copies are in place.
        m_duringAnimation = false;
        selectButtonGo.SetActive(true);
    }

    
    private IEnumerator CreateSprite(String type)
    {
        // The bag starts off screen at x = ±9.25 and is stored in leftBagGo or rightBagGo before
        // the first yield, so CreateBalance can find it later.
        GameObject bagGo = Instantiate(Section_Prefab.transform.Find("Bag").gameObject);
        bagGo.name = "Bag";
        String spriteName = null;
        String spriteNum = null;
        if (type=="Left")
        {
            leftBagGo = bagGo;
            bagGo.transform.position = new Vector3(-9.25f, 0, 0);
            spriteName = leftDicArr[m_currentTest]["sprite"];
            spriteNum = leftDicArr[m_currentTest]["num"];
        }
        else
        {
            rightBagGo = bagGo;
            bagGo.transform.position = new Vector3(9.25f, 0, 0);
            spriteName = rightDicArr[m_currentTest]["sprite"];
            spriteNum = rightDicArr[m_currentTest]["num"];
        }
        bagGo.transform.parent = parentGo.transform;
        // Items drop one at a time: each gets a polygon collider and a rigid body so it falls into
        // the bag for 0.2 s, then both are removed so it stays where it landed; it stays a child
        // of the bag, so it moves with it.
        for (int a=0;a< int.Parse(spriteNum);a++)
        {
            GameObject go = Instantiate(Section_Prefab.transform.Find("Sprite/" + spriteName).gameObject);
            go.GetComponent<SpriteRenderer>().sortingOrder = 2;
            go.transform.parent = bagGo.transform;
            go.AddComponent<PolygonCollider2D>();
            go.AddComponent<Rigidbody2D>();
            go.transform.localPosition = new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, 0.0f), 0f);
            go.transform.localScale = Vector3.one * 0.5f;
            go.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f));
            yield return new WaitForSeconds(0.2f);
            Destroy(go.GetComponent<Rigidbody2D>());
            Destroy(go.GetComponent<PolygonCollider2D>());
        }
        // Removes the bag's edge collider once the last item is placed.
        Destroy(bagGo.GetComponent<EdgeCollider2D>());
    }
    private IEnumerator StartAnimation(GameObject sender)
    {
        // Nothing in this method clears it; the next CreateBalance does, so input stays blocked
        // through Finish and the rebuild.
        m_duringAnimation = true;
        GameObject selectSymbol = sender.transform.Find("Symbol").gameObject;
        // Reparented before the buttons are hidden; left under selectButtonGo, it would be
        // deactivated with it.
        selectSymbol.transform.parent = parentGo.transform;
        selectButtonGo.SetActive(false);
        iTween.MoveTo(
            selectSymbol,
            iTween.Hash(
                "x", fullCircleGo.transform.position.x,
                "y", fullCircleGo.transform.position.y + 0.1f,
                "easeType", "Linear",
                "time", 0.5f)
                );
        yield return new WaitForSeconds(0.5f);

        // The answer fades in at its large size, then shrinks to scale 1 while moving to 1 unit
        // above the chosen symbol.
        rightSymbolGo.SetActive(true);
        iTween.ColorFrom(rightSymbolGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(
                rightSymbolGo,
                iTween.Hash(
                    "x", selectSymbol.transform.position.x,
                    "y", selectSymbol.transform.position.y + 1f,
                    "easeType", "Linear",
                    "time", 0.7f)
                    );
        iTween.ScaleTo(rightSymbolGo, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.7f));
        yield return new WaitForSeconds(0.7f);

        // Button names equal their symbols, so this compares the choice with the correct symbol
        // text.
        if (sender.name == rightSymbolGo.GetComponent<TextMesh>().text)
        {
            // On a correct choice, the answer moves onto the chosen symbol and replaces it.
            iTween.MoveTo(
                rightSymbolGo,
                iTween.Hash(
                    "position", selectSymbol.transform.position,
                    "easeType", "Linear",
                    "time", 0.5f)
                    );
            yield return new WaitForSeconds(0.5f);
            selectSymbol.SetActive(false);
            m_currentTestIsCorrect = true;
            yield return new WaitForSeconds(0.3f);
            
        }
        else
        {
            // A wrong symbol blinks red and black five times at 0.2 s each, ending on red; then
            // the answer takes its place while the wrong one drops to y = -5.16.
            for (int a = 0; a < 5; a++)
            {
                Vector4 g_color;
                if (a % 2 == 0)
                {
                    g_color = Color.red;
                }
                else
                {
                    g_color = Color.black;
                }
                selectSymbol.GetComponent<TextMesh>().color=g_color;
                yield return new WaitForSeconds(0.2f);
            }
            iTween.MoveTo(
                    rightSymbolGo,
                    iTween.Hash(
                        "position", selectSymbol.transform.position,
                        "easeType", "Linear",
                        "time", 0.2f)
                        );
            iTween.MoveTo(
                selectSymbol,
                iTween.Hash(
                    "y", -5.16f,
                    "easeType", "Linear",
                        "time", 0.5f)
                        );
            yield return new WaitForSeconds(0.8f);
            m_currentTestIsCorrect = false;
            // p_beaconMiddle is placed at the left edge of the wrong symbol's bounds.
            p_beaconMiddle.transform.position = new Vector3(selectSymbol.transform.position.x- selectSymbol.GetComponent<Renderer>().bounds.size.x/2f, 0f, 0f);
        }
        Finish();
    }
    /// <summary>
    /// 总结一下
    /// </summary>
    private void Finish()
    {
        // Only a correct answer moves m_currentTest forward; after the third correct answer,
        // progress is 3 / 5 = 0.6. On failure the index stays, so a rebuild shows the same puzzle
        // entry again.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest; // 当前通关性百分比
            
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage); // 状态条特效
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
        base.OnTestFinished();
    }
    private void UpdatePlayerOnFailure()
    {
        // Forwards to the base implementation; Finish calls this one.
        base.UpdatePlayerOnFailure();
    }
    #region 重新开始
    /// <summary>
    /// 开始新的一次测试
    /// 
    /// 主要过程：销毁游戏物体-》实例化新的游戏物体-》启动测试过程的协程
    /// </summary>
    protected override void NewTest()
    {
        // Destroying parentGo removes every object of the old puzzle; BuildSectionUI then rebuilds
        // from entry m_currentTest.
        Destroy(parentGo);
        BuildSectionUI();
    }
    /// <summary>
    /// 重做当前测试
    /// </summary>
    private void RedoCurrentTest()
    {
        // Redo is ignored during animations.
        if(m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        // m_currentTest is not touched, so the rebuild replays the same puzzle.
        m_currentTestIsCorrect = false;
        NewTest();
    }
    #endregion
    private void InitBarrier()
    {
    }
}
