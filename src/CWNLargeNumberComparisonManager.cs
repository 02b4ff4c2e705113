/*
 * Runs a seven-round exercise in comparing two numbers of up to six digits. InitGameVariables
 * builds every number pair up front, shaped by the current level. BuildSectionUI lays out one pair
 * and three sign buttons under a single m_parent root, so NewTest can throw the round away by
 * destroying that root. A pick starts a chain of iTween completion callbacks, MouseDown,
 * StartJudge, MoveNum, SetRect, SetSign, Judge, which compares the numbers one place value at a
 * time using stacks of blocks and loops back through ResetData while the digits are equal.
 * ToFinish and Finish then colour the chosen sign and report the result, and m_duringAnimation
 * blocks input the whole time.
 */
using UnityEngine;
using System.Collections.Generic;

public class CWNLargeNumberComparisonManager : SectionManager
{
    GameObject m_parent;
    GameObject m_LText;
    GameObject m_RText;
    GameObject m_quan;
    GameObject m_moveLtext;
    GameObject m_moveRtext;
    GameObject m_moveSign;
    GameObject m_sign;
    GameObject m_iosClickObj;


    /// <summary>
    /// Index into m_LNum/m_RNum of the pair on screen. It only advances in Finish after a correct
    /// answer, so a wrong answer keeps the same pair.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Has two jobs. Judge sets it to the result of the round, and BuildSectionUI reads it to
    /// decide whether to reshuffle the button order. RedoCurrentTest clears it so the old order is
    /// kept.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set in MouseDown and cleared only in NewTest, so every pointer event is ignored while the
    /// comparison animation runs.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    int[] m_LNum;
    int[] m_RNum;
    /// <summary>
    /// Place value being compared (1, 10, 100 up to 100000). It is also the name of the digit child
    /// to look up in the text objects.
    /// </summary>
    int m_state;

    float m_rectSizeY;

    //Prefab
    GameObject m_textPrefab;
    GameObject m_quanPrefab;
    GameObject m_buttonPrefab;
    GameObject m_daYuPrefab;
    GameObject m_xuYuPrefab;
    GameObject m_dengYuPrefab;
    GameObject m_rectPrefab;

    //BackGround
    GameObject m_BK;

    /// <summary>
    /// Block objects stacked for the current left and right digit. SetRect indexes them from 0, so
    /// they must be empty before each SetRect; Judge and ResetData clear them.
    /// </summary>
    List<GameObject> m_LRecet = new List<GameObject>();
    List<GameObject> m_RRecet = new List<GameObject>();

    int m_maxTest = 7;

    /// <summary>
    /// Permutation of {0,1,2} that decides which sign sits on which of the three buttons: 0
    /// greater, 1 less, 2 equal.
    /// </summary>
    List<int> IntTemp = new List<int>();

    // Use this for initialization
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void LoadAssetBundle()
    {
        Font language = ResourceManager.Instance.defaultChineseFont;        //切換語言

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BJ");      //背景

        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_text");        //數字用的文字框
        // The text prefab has one child per place value, named "1", "10", "100" and so on. The
        // loop walks them by multiplying by 10 until no child of that name exists, and sets font
        // and material on each digit and its "text" child.
        for (int x = 1; m_textPrefab.transform.Find(x.ToString()); x = x * 10)              //切換語言
        {
            m_textPrefab.transform.Find(x.ToString()).GetComponent<TextMesh>().font = language;
            m_textPrefab.transform.Find(x.ToString()).GetComponent<MeshRenderer>().material = language.material;
            m_textPrefab.transform.Find(x.ToString()).Find("text").GetComponent<TextMesh>().font = language;
            m_textPrefab.transform.Find(x.ToString()).Find("text").GetComponent<MeshRenderer>().material = language.material;
        }
        m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_quan");        //數字下面的框框
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");    //下面大於小於符號可點選的按鈕
        m_daYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_dayu");        //大於符號
        m_xuYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_xiaoyu");      //小於符號
        m_dengYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_dengyu");    //等於符號
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");        //積木方塊
        // Height of one block, used by SetRect to stack blocks edge to edge.
        m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;          //取得積木方塊的Y軸長度
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;      //取得當前難度
        m_LNum = new int[m_maxTest];        //初始化亂數陣列
        m_RNum = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)     //產生7個亂數
        {

            // The right number takes the left number's lower digits and gets a new random leading
            // digit 1 to 9. For example, L = 4,523 gives R = 7*1000 + 523 = 7,523. Both numbers
            // have the same length, and they can come out equal when the random digit matches.
            if (m_currentLevel == 0)        //位數不同
            {
                m_LNum[i] = Random.Range(10, 1000000);
                if (m_LNum[i] < 100)
                {
                    m_RNum[i] = Random.Range(1, 10) * 10 + m_LNum[i] % 10;
                }
                else if (m_LNum[i] < 1000)
                {
                    m_RNum[i] = Random.Range(1, 10) * 100 + m_LNum[i] % 100;
                }
                else if (m_LNum[i] < 10000)
                {
                    m_RNum[i] = Random.Range(1, 10) * 1000 + m_LNum[i] % 1000;
                }
                else if (m_LNum[i] < 100000)
                {
                    m_RNum[i] = Random.Range(1, 10) * 10000 + m_LNum[i] % 10000;
                }
                else if (m_LNum[i] < 1000000)
                {
                    m_RNum[i] = Random.Range(1, 10) * 100000 + m_LNum[i] % 100000;
                }
            }
            else if (m_currentLevel == 1)       //只有兩數的最小位數以下不同
            {
                // The right number keeps the left number's leading digit and gets random lower
                // digits. For example, L = 4,523 gives R = 4000 + a value from 1 to 999, such as
                // 4,087. The lower part is never 0.
                m_LNum[i] = Random.Range(10, 1000000);
                if (m_LNum[i] < 100)
                {
                    m_RNum[i] = Random.Range(1, 10) + m_LNum[i] / 10 * 10;
                }
                else if (m_LNum[i] < 1000)
                {
                    m_RNum[i] = Random.Range(1, 100) + m_LNum[i] / 100 * 100;
                }
                else if (m_LNum[i] < 10000)
                {
                    m_RNum[i] = Random.Range(1, 1000) + m_LNum[i] / 1000 * 1000;
                }
                else if (m_LNum[i] < 100000)
                {
                    m_RNum[i] = Random.Range(1, 10000) + m_LNum[i] / 10000 * 10000;
                }
                else if (m_LNum[i] < 1000000)
                {
                    m_RNum[i] = Random.Range(1, 100000) + m_LNum[i] / 100000 * 100000;
                }
            }
            else if (m_currentLevel == 2)       //只有兩數的最大位數以下不同
            {
                // Only the last three digits differ. For example, L = 352,918 gives R = 352,000 +
                // a value from 1 to 999.
                m_LNum[i] = Random.Range(1000, 1000000);
                m_RNum[i] = Random.Range(1, 1000) + m_LNum[i] / 1000 * 1000;
            }
            else if (m_currentLevel == 3)       //隨機產生四到六位數
            {
                // Random.Range with ints excludes the maximum, so this is a 50/50 choice. One side
                // has 4 to 6 digits and the other 4 to 5, or one side has 4 to 5 digits and the
                // other exactly 6.
                if (Random.Range(0, 10) < 5)
                {
                    m_LNum[i] = Random.Range(1000, 1000000);
                    m_RNum[i] = Random.Range(1000, 100000);
                }
                else
                {
                    m_LNum[i] = Random.Range(1000, 100000);
                    m_RNum[i] = Random.Range(100000, 1000000);
                }
            }
            else        //隨機數後，隨機數整
            {
                // Same length mix as level 3. A second coin flip then rounds one side down to its
                // leading digit, for example 45,678 becomes 40,000.
                if (Random.Range(0, 10) < 5)//左題
                {
                    m_LNum[i] = Random.Range(1000, 1000000);
                    m_RNum[i] = Random.Range(1000, 100000);
                }
                else
                {
                    m_LNum[i] = Random.Range(1000, 100000);
                    m_RNum[i] = Random.Range(100000, 1000000);
                }
                if (Random.Range(0, 10) < 5)//左題
                {
                    if (m_LNum[i] < 10000)
                    {
                        m_LNum[i] = m_LNum[i] / 1000 * 1000;
                    }
                    else if (m_LNum[i] < 100000)
                    {
                        m_LNum[i] = m_LNum[i] / 10000 * 10000;
                    }
                    else if (m_LNum[i] < 1000000)
                    {
                        m_LNum[i] = m_LNum[i] / 100000 * 100000;
                    }
                    
                }
                else//右題
                {
                    if (m_RNum[i] < 10000)
                    {
                        m_RNum[i] = m_RNum[i] / 1000 * 1000;
                    }
                    else if (m_RNum[i] < 100000)
                    {
                        m_RNum[i] = m_RNum[i] / 10000 * 10000;
                    }
                    else if (m_LNum[i] < 1000000)
                    {
                        m_RNum[i] = m_RNum[i] / 100000 * 100000;
                    }
                }
            }


            // Rerolls this slot when its left number equals the previous left number. Only
            // neighbouring rounds are compared.
            if (i > 0 && m_LNum[i] == m_LNum[i - 1])
            {
                i--;
            }
        }
        m_currentTestIsCorrect = true;
        // Copies the section's background sprite onto the scene object named "Background".
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        // Every object of the round is parented here (buttons, number texts, box, signs, blocks),
        // so destroying it in NewTest clears the whole round.
        m_parent = new GameObject("Parent");        

        if (m_currentTestIsCorrect)     //產出隨機排列的符號
        {
            IntTemp.Clear();
            // Rejection sampling: keeps drawing 0 to 2 and appends each value not yet present
            // until all three are in, giving a random order. It is skipped on redo so the buttons
            // keep their places.
            while (IntTemp.Count < 3)
            {
                int rnd = Random.Range(0, 3);
                bool temp = false;
                for (int x = 0; x < IntTemp.Count; x++)
                {
                    if (rnd == IntTemp[x])
                    {
                        temp = true;
                    }
                }
                if (!temp)
                {
                    IntTemp.Add(rnd);
                }
            }
        }
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Instantiate(m_buttonPrefab);
            // Buttons sit at x = -4.5, 0 and 4.5.
            button.transform.position = new Vector3(-4.5f + i * 4.5f, -2f);
            if (IntTemp[i] == 0)
            {
                GameObject temp = Instantiate(m_daYuPrefab);
                temp.name = "dayu";
                temp.transform.position = button.transform.position;
                temp.transform.SetParent(button.transform);
                // The button takes the same name as its sign child. MouseDown finds the sign with
                // sender.name, and Judge compares that name with the computed sign.
                button.name = temp.name;
            }
            else if (IntTemp[i] == 1)
            {
                GameObject temp = Instantiate(m_xuYuPrefab);
                temp.name = "xiaoyu";
                temp.transform.position = button.transform.position;
                temp.transform.SetParent(button.transform);
                button.name = temp.name;
            }
            else
            {
                GameObject temp = Instantiate(m_dengYuPrefab);
                temp.name = "dengyu";
                temp.transform.position = button.transform.position;
                temp.transform.SetParent(button.transform);
                button.name = temp.name;
            }
            button.transform.SetParent(m_parent.transform);
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<OnMouseAction>();
        }

        //左題的數字
        m_LText = Instantiate(m_textPrefab);
        m_LText.transform.position = new Vector3(-3, 3.5f);
        m_LText.transform.SetParent(m_parent.transform);
        int templet = 1;
        // Fills digits from the units upward. The digit at place p is n % (10p) / p, so 52,918 at
        // p = 1000 gives 52918 % 10000 / 1000 = 2. A place whose string has four characters (1000)
        // gets a trailing comma as the thousands separator, giving "2,".
        for (int i = 0; i < m_LNum[m_currentTest].ToString().Length; i++)
        {
            if (i == 0)
            {
                templet = 1;
            }
            else
            {
                templet = templet * 10;
            }
            m_LText.transform.Find(templet.ToString()).gameObject.SetActive(true);
            m_LText.transform.Find(templet.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest] % (templet * 10) / (templet)).ToString() + (templet.ToString().Length % 4 == 0 ? "," : string.Empty);
        }

        //右題的數字
        m_RText = Instantiate(m_textPrefab);
        string big = m_RNum[m_currentTest] > m_LNum[m_currentTest] ? m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString();
        // Places the right number further right for longer pairs. If the larger number has 6
        // digits, x = 6*0.5 - 0.5 = 2.5.
        m_RText.transform.position = new Vector3(big.Length * 0.5f - 0.5f, 3.5f);
        m_RText.transform.SetParent(m_parent.transform);
        // Activates only as many digit places as the right number has. StartJudge later fills the
        // rest with zeros.
        for (int i = 0; i < m_RNum[m_currentTest].ToString().Length; i++)
        {
            if (i == 0)
            {
                templet = 1;
            }
            else
            {
                templet = templet * 10;
            }
            m_RText.transform.Find(templet.ToString()).gameObject.SetActive(true);
            m_RText.transform.Find(templet.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest] % (templet * 10) / (templet)).ToString()
                + (templet.ToString().Length % 4 == 0 ? "," : string.Empty);
        }

        //底框
        m_quan = Instantiate(m_quanPrefab);
        m_quan.transform.position = new Vector3(0, 3.5f);
        m_quan.transform.parent = m_parent.transform;

        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(-9, -3.9f);
        p_player.SetActive(false);
        // Resets the flag so the next round reshuffles the buttons unless RedoCurrentTest clears
        // it again.
        m_currentTestIsCorrect = true;
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked == true)
            return;


        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar buttons are handled by the base class only and must not get hover or
        // selection behaviour.
        if (sender.transform.parent == p_statusBar.transform)
            return;
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                // On a tablet a press highlights the object and moves any earlier highlight off
                // it. Release commits the remembered object, not the object under the finger, and
                // leaving it before release cancels.
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }
                    m_iosClickObj = sender;
                    MouseEnter(sender);
                }
                if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                if (eventString == "up" && m_iosClickObj != null)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // On desktop, hover shows and hides the highlight, and a press commits at once.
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

    void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;
        // Detaching the sign before the Find calls matters. The sign has the same name as its
        // button, so while it is still a child Find could match the sign instead of the button. It
        // is reparented to m_parent only after the buttons are queued for destruction.
        m_sign = sender.transform.Find(sender.name).gameObject;     //目前已選符號
        m_sign.transform.parent = null;
        Destroy(m_parent.transform.Find("dayu").gameObject);
        Destroy(m_parent.transform.Find("xiaoyu").gameObject);
        Destroy(m_parent.transform.Find("dengyu").gameObject);
        m_sign.transform.SetParent(m_parent.transform);
        //將選定符號移動到底格子，再呼叫開始判斷
        iTween.MoveTo(m_sign, iTween.Hash("x", 0.0f, "y", 3.5f,
                                        "easeType", "linear", "time", 0.75f, "oncomplete", "StartJudge", "onCompleteTarget", gameObject, "oncompleteparams", m_sign));
    }

    /// <summary>
    /// Each button needs an "enter" child holding its highlight image.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
       
        sender.transform.Find("enter").gameObject.SetActive(true);       //將停留圖放出來  
    }

    void MouseExit(GameObject sender)
    {
       
        sender.transform.Find("enter").gameObject.SetActive(false);         //關掉停留圖


    }

    protected override void NewTest()
    {
        // Destroys everything of the old round, including leftover signs and blocks, then rebuilds
        // for m_currentTest and re-enables input.
        Destroy(m_parent);
        BuildSectionUI();
        m_duringAnimation = false;
    }

    void RedoCurrentTest()
    {
        
        // Keeps the current button order, because BuildSectionUI reshuffles only when this flag is
        // true, and replays the same pair since m_currentTest is unchanged.
        m_currentTestIsCorrect = false;
        NewTest();

    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest++;
            // Progress fraction after the increment. For example, the third correct round gives
            // 3/7, about 0.43.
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

    void StartJudge(GameObject T)       //找出最大位數
    {
        // Fills every place up to the longer number's length on both sides, so the shorter number
        // shows leading zeros. For example, 4,000 against 123,456 shows 004,000. When the loop
        // ends, temp is the top place value (100000 for six digits), which becomes the first place
        // to compare.
        string big = m_RNum[m_currentTest] > m_LNum[m_currentTest] ? m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString();
        int temp = 0;
        for (int i = 0; i < big.Length; i++)
        {
            if (i == 0)
            {
                temp = 1;
            }
            else
            {
                temp = temp * 10;
            }

            m_RText.transform.Find(temp.ToString()).gameObject.SetActive(true);
            m_RText.transform.Find(temp.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest] % (temp * 10) / (temp)).ToString()
                + (temp.ToString().Length % 4 == 0 ? "," : string.Empty);

            m_LText.transform.Find(temp.ToString()).gameObject.SetActive(true);
            m_LText.transform.Find(temp.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest] % (temp * 10) / (temp)).ToString()
                + (temp.ToString().Length % 4 == 0 ? "," : string.Empty);

        }
        m_state = temp;
        MoveNum(T);
    }

    void MoveNum(GameObject T)      //找出最大位數後將兩個數字底線標記移動到最大位數位置上
    {
        m_LText.transform.Find("index").gameObject.SetActive(true);
        // Moves each underline marker beneath the current digit. A digit whose text carries a
        // comma is longer than one character, so the marker shifts 0.15 left to sit under the
        // digit rather than the comma.
        float newPositionx = m_LText.transform.Find(m_state.ToString()).position.x +
             (m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length > 1 ? -0.15f : 0.0f);
        float newPositiony = m_LText.transform.Find("index").transform.position.y;
        m_LText.transform.Find("index").transform.position = new Vector3(newPositionx, newPositiony);

        m_RText.transform.Find("index").gameObject.SetActive(true);
        newPositionx = m_RText.transform.Find(m_state.ToString()).position.x +
             (m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length > 1 ? -0.15f : 0.0f);
        newPositiony = m_RText.transform.Find("index").transform.position.y;
        m_RText.transform.Find("index").transform.position = new Vector3(newPositionx, newPositiony);

        // Clones the current digit to act as the label that flies down to the block stacks. The
        // original stays in place and turns blue, and the digit one place higher, if it exists,
        // goes back to black.
        m_moveLtext = Instantiate(m_LText.transform.Find(m_state.ToString()).gameObject);
        m_moveLtext.transform.position = m_LText.transform.Find(m_state.ToString()).position;
        if (m_LText.transform.Find((m_state * 10).ToString()))
        {
            m_LText.transform.Find((m_state * 10).ToString()).GetComponent<TextMesh>().color = Color.black;
            m_LText.transform.Find((m_state * 10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
        }
        m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
        m_LText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
        Destroy(m_moveLtext.transform.Find("text").gameObject);
        if (m_moveLtext.GetComponent<TextMesh>().text.Length > 1)
        {
            // Strips the thousands comma so int.Parse in SetRect sees a single digit.
            m_moveLtext.GetComponent<TextMesh>().text = m_moveLtext.GetComponent<TextMesh>().text.Split(new char[] { ',' })[0];
        }

        m_moveRtext = Instantiate(m_RText.transform.Find(m_state.ToString()).gameObject);
        m_moveRtext.transform.position = m_RText.transform.Find(m_state.ToString()).position;
        if (m_RText.transform.Find((m_state * 10).ToString()))
        {
            m_RText.transform.Find((m_state * 10).ToString()).GetComponent<TextMesh>().color = Color.black;
            m_RText.transform.Find((m_state * 10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
        }
            
        m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
        m_RText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
        Destroy(m_moveRtext.transform.Find("text").gameObject);
        if (m_moveRtext.GetComponent<TextMesh>().text.Length > 1)
        {
            m_moveRtext.GetComponent<TextMesh>().text = m_moveRtext.GetComponent<TextMesh>().text.Split(new char[] { ',' })[0];
        }
        iTween.MoveTo(m_moveLtext, iTween.Hash("x", -2, "y", -1.0f, "easeType", "linear", "time", 0.75f));

        iTween.MoveTo(m_moveRtext, iTween.Hash("x", 2, "y", -1.0f,
                                       "easeType", "linear", "time", 0.75f));
        // A tween with only a time moves nothing and acts as a 1-second delay, longer than the
        // 0.75 s flight, before SetRect runs.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "SetRect", "onCompleteTarget", gameObject, "oncompleteparams", T));

    }

    void SetRect(GameObject T)      //生成兩題數字顏色的方塊
    {
        // Builds a column of as many blocks as the digit's value, centred on y = -1. For a digit
        // of 3 and block height h: y = -1 - h, -1, -1 + h. A digit of 0 builds none.
        for (int i = 0; i < int.Parse(m_moveLtext.GetComponent<TextMesh>().text); i++)
        {
            m_LRecet.Add(Instantiate(m_rectPrefab));
            m_LRecet[i].transform.position = new Vector3(m_moveLtext.transform.position.x, -1.0f + (i * m_rectSizeY)
                - (int.Parse(m_moveLtext.GetComponent<TextMesh>().text) * m_rectSizeY / 2) + (m_rectSizeY / 2));
            m_LRecet[i].transform.SetParent(m_parent.transform);
        }

        for (int i = 0; i < int.Parse(m_moveRtext.GetComponent<TextMesh>().text); i++)
        {
            m_RRecet.Add(Instantiate(m_rectPrefab));
            m_RRecet[i].transform.position = new Vector3(m_moveRtext.transform.position.x, -1.0f + (i * m_rectSizeY)
                - (int.Parse(m_moveRtext.GetComponent<TextMesh>().text) * m_rectSizeY / 2) + (m_rectSizeY / 2));
            m_RRecet[i].transform.SetParent(m_parent.transform);
        }

        iTween.ColorTo(m_moveLtext, iTween.Hash("a", 0,
                                             "easeType", "linear", "time", 0.5f));
        iTween.ColorTo(m_moveRtext, iTween.Hash("a", 0,
                                             "easeType", "linear", "time", 0.5f));
        // Waits for the 0.5 s fade of the digit clones before SetSign.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "SetSign", "onCompleteTarget", gameObject, "oncompleteparams", T));

    }

    void SetSign(GameObject T)      //生成判斷完後顯示大小的物件
    {
        // Reads the clone's y, which is -1 after the flight, before destroying it, so the computed
        // sign appears level with the blocks.
        float newPositiony = m_moveLtext.transform.position.y;
        Destroy(m_moveLtext);
        Destroy(m_moveRtext);

        // The block counts equal the two digit values, so comparing counts compares the digits at
        // the current place.
        if (m_LRecet.Count > m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_daYuPrefab);
            m_moveSign.name = "dayu";
        }

        else if (m_LRecet.Count < m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_xuYuPrefab);
            m_moveSign.name = "xiaoyu";
        }

        else if (m_LRecet.Count == m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_dengYuPrefab);
            m_moveSign.name = "dengyu";
        }

        m_moveSign.transform.position = new Vector3(0, newPositiony);
        m_moveSign.GetComponent<SpriteRenderer>().color = Color.blue;
        m_moveSign.transform.SetParent(m_parent.transform);
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Judge", "onCompleteTarget", gameObject, "oncompleteparams", T));
    }

    void Judge(GameObject T)        //判斷兩邊數字長度決定是否要再找下一位出來比較
    {
        // Equal digits above the units mean the next lower place decides. m_state drops by a
        // factor of 10, the sign and blocks slide off to the left, and ResetData restarts MoveNum
        // for that place. Equal digits at the units place mean the numbers are equal, and control
        // falls to the check below.
        if (m_moveSign.name == "dengyu" && m_state != 1)        //等於時而且還不是個位數的話可以在比較次一個位數
        {
            m_state = m_state / 10;
            iTween.MoveBy(m_moveSign, iTween.Hash("x", -11.0f, "easeType", "linear", "time", 1.1f));
            for (int i = 0; i < m_LRecet.Count; i++)
            {
                iTween.MoveBy(m_LRecet[i], iTween.Hash("x", -11.0f, "easeType", "linear", "time", 1.1f));
            }
            for (int i = 0; i < m_RRecet.Count; i++)
            {
                iTween.MoveBy(m_RRecet[i], iTween.Hash("x", -11.0f, "easeType", "linear", "time", 1.1f));
            }

            iTween.MoveTo(gameObject, iTween.Hash("time", 1.2f, "oncomplete", "ResetData", "onCompleteTarget", gameObject, "oncompleteparams", T));
        }
        else        //大於或小於時比較結果和選定符號是否符合
        {
            // T is the chosen sign, named the same as its button, so the answer is right when the
            // sign computed at the deciding place has the same name.
            if (m_moveSign.name == T.name)
            {

                m_currentTestIsCorrect = true;
            }
            else
            {

                m_currentTestIsCorrect = false;
            }

            for (int i = 0; i < m_LRecet.Count; i++)
            {
                Destroy(m_LRecet[i]);
            }
            for (int i = 0; i < m_RRecet.Count; i++)
            {
                Destroy(m_RRecet[i]);
            }
            m_LRecet.Clear();
            m_RRecet.Clear();

            if (m_currentTestIsCorrect)
            {
                // A right answer lands the computed sign exactly on the chosen one. A wrong answer
                // stops it one unit below.
                iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y,
                                        "easeType", "linear", "time", 0.5f));
            }
            else
            {
                iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y - 1.0f,
                                        "easeType", "linear", "time", 0.5f));
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.55f, "oncomplete", "ToFinish", "onCompleteTarget", gameObject, "oncompleteparams", T));
        }
        
    }

    void ToFinish()
    {
        if (m_currentTestIsCorrect)
        {
            // Right answer: the chosen sign turns dark green and the computed copy is removed.
            // Wrong answer: the chosen sign turns red, the computed sign takes its place, and the
            // chosen sign drops to y = -4.5 before Finish runs.
            m_sign.GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.5f, 0.0f, 1.0f);
            Destroy(m_moveSign);
            Finish();
        }
        else
        {
            m_sign.GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y,
                                        "easeType", "linear", "time", 0.25f));
            iTween.MoveTo(m_sign, iTween.Hash("y", -4.5f, "easeType", "linear", "time", 1.25f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Clears the equal-digit sign and both block stacks so SetRect can index the lists from 0
    /// again, then repeats MoveNum at the lower place value already set in Judge.
    /// </summary>
    void ResetData(GameObject T)        //等於時清除符號與方塊，再比較次一個位數
    {
        Destroy(m_moveSign);
        for (int i = 0; i < m_LRecet.Count; i++)
        {
            Destroy(m_LRecet[i]);
        }
        for (int i = 0; i < m_RRecet.Count; i++)
        {
            Destroy(m_RRecet[i]);
        }
        m_LRecet.Clear();
        m_RRecet.Clear();
        MoveNum(T);
    }

    /// <summary>
    /// Formats with one thousands comma and zero-pads the last three digits: 4005 becomes "4,005"
    /// and 4523 becomes "4,523". Values under 1000 are returned unchanged.
    /// </summary>
    string IntToString(int T)
    {
        if (T >= 1000)
        {
            return (T / 1000).ToString() + "," + (T % 1000 / 100).ToString() + (T % 100 / 10).ToString() + (T % 10).ToString() + "";
        }
        else
        {
            return T.ToString();
        }
    }

    /// <summary>
    /// Reverses IntToString for strings with one comma: "4,523" gives 4*1000 + 523.
    /// </summary>
    int StringToInt(string T)
    {
        if (T.Length > 3)
        {
            string[] temp = T.Split(',');
            return int.Parse(temp[0]) * 1000 + int.Parse(temp[1]);
        }
        else
        {
            return int.Parse(T);
        }
    }
}
