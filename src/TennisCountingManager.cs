using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Runs a counting exercise of m_maxTest rounds. Each round shows m_Num boxes and a row of balls,
/// and the player picks a count either as a bar of buttons or as a number. Coroutines then carry
/// one ball per picked unit into a box, and picking too many or too few ends the round with
/// flashing error markers. Scene objects for a round live under m_parent so NewTest can discard
/// them in one call.
/// </summary>
public class TennisCountingManager : SectionManager {
    private GameObject m_parent;
    private GameObject m_iosClickObj;
    private GameObject m_BKUp;
    private GameObject m_huaLun;
    /// <summary>
    /// Number of rounds; also the denominator of the progress fraction passed to
    /// UpdateStatusBarOnSuccess.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Index into m_Num and m_Num1 for the active round; raised only on a correct answer, so a
    /// failed round keeps the same index.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Overwritten with 1 in InitGameVariables, which Start runs before BuildSectionUI, so every
    /// scale the shown code applies uses 1.
    /// </summary>
    private float m_rectSc = 5f;
    /// <summary>
    /// Cleared when a pick proves too long, when boxes stay unfilled, or by RedoCurrentTest;
    /// BuildSectionUI sets it back to true for each round.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set in MouseDown and cleared in NewTest; while set, MouseActions drops every event so a
    /// second pick cannot start during the animation.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel; //0 1 2 正中间数量不一样（小球左右）
    /// <summary>
    /// Per round, the correct count (1 to 5), which is also the number of boxes built.
    /// </summary>
    private int[] m_Num;
    /// <summary>
    /// Per round, five ints: slots 0 to 3 are the options shown on the number buttons, and slot 4
    /// picks the input mode (0 for the five-button bar, anything else for the number buttons).
    /// </summary>
    private int[][] m_Num1;

    /// <summary>
    /// In bar mode these start as the clickable bar buttons and later hold the highlighted pieces
    /// MouseDown keeps; the last entry is the one each MoveButtonLeft pass animates and
    /// RemoveButton deletes.
    /// </summary>
    private List<GameObject> m_button = new List<GameObject>();
    private List<GameObject> m_textButton = new List<GameObject>();
    private List<GameObject> m_heZi = new List<GameObject>();
    /// <summary>
    /// Balls in row order; index 0 is the ball the next MoveButtonLeft pass carries.
    /// </summary>
    private List<GameObject> m_qiu = new List<GameObject>();
    /// <summary>
    /// Sprites that Error flashes: either the overshooting ball or the "enter" children of unfilled
    /// boxes.
    /// </summary>
    private List<GameObject> m_error = new List<GameObject>();

    /// <summary>
    /// Balls delivered so far in this round, and so the index of the next target box.
    /// </summary>
    private int m_loop;
    private GameObject m_BK;
    private GameObject m_BK_Up;
    private GameObject m_buttonPrefab;
    private GameObject m_textButtonPrefab;
    private GameObject m_heziPrefab, m_huaLunPrefab;
    private GameObject m_qiuPrefab;

    /// <summary>
    /// Number-mode path: slides the chosen number to the centre, then replaces it with that many
    /// button pieces so the same MoveButtonLeft loop runs as in bar mode.
    /// </summary>
    private IEnumerator SetbuttonList(GameObject sender) //移动button 设置button
    {
        iTween.MoveTo(sender, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f); //waite
        // A number button's name was set to its option value in BuildSectionUI.
        int temp = int.Parse(sender.name);
        for (int i = 0; i < temp; i++) //创建button 到场景
        {
            // Only the "enter" child of the prefab is copied, matching the pieces MouseDown keeps
            // in bar mode.
            m_button.Add(Instantiate(m_buttonPrefab.transform.Find("enter").gameObject));
            m_button[i].transform.localScale = new Vector3(m_rectSc, m_rectSc, 1);
            // Pieces are 3 units apart and centred on x 0; for the number 3 this gives x of -3, 0
            // and 3.
            m_button[i].transform.position = new Vector3(-(temp - 1) * 3f / 2 + (i) * 3f, 5.25f, 0f);
            m_button[i].transform.SetParent(m_parent.transform);
            m_button[i].name = (i + 1).ToString();
        }
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < m_button.Count; i++) //显示组合正确的button
        {
            m_button[i].SetActive(true);
        }
        Destroy(sender);
        StartCoroutine(MoveButtonLeft()); //waite
    }
    /// <summary>
    /// One pass moves one ball: the last button goes to the first ball, its "line" stretches down
    /// to it, the ball is carried to box m_loop and dropped, the other balls step left, and
    /// RemoveButton starts the next pass. When no buttons remain or the pick has failed, the else
    /// branch scores the round.
    /// </summary>
    private IEnumerator MoveButtonLeft()
    {
        yield return new WaitForSeconds(0.5f); //wait
        if (m_button.Count > 0 && m_currentTestIsCorrect) //testislogic
        {
            ///1 执行步骤
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_qiu[0].transform.position.x, "easeType", "linear", "time", 1f));
            ///等待移动
            yield return new WaitForSeconds(1.1f);
            m_button[m_button.Count - 1].transform.Find("down").Find("enter").gameObject.SetActive(true);
            m_button[m_button.Count - 1].transform.Find("down").GetComponent<SpriteRenderer>().enabled = false;
            // Gap between the line's pivot and the top of the first ball, taken as the ball's y
            // plus its full height.
            float Scy = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_qiu[0].transform.position.y + m_qiu[0].GetComponent<Renderer>().bounds.size.y);
            // Turns the gap into a local y scale: the gap divided by the line's world height,
            // times its current scale. A gap of 2 with a height of 1 at scale 1 gives a scale of
            // 2.
            Scy = Scy / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
            iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", Scy, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_qiu[0].transform.position.y + 0.35f, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f); //移动球和button
            m_qiu[0].transform.SetParent(m_button[m_button.Count - 1].transform); //设置被移动物体为父级
            // A box is free only while m_loop is below the box count. With 3 boxes and a pick of
            // 4, the fourth ball arrives here with m_loop at 3 and fails.
            if (m_heZi.Count > m_loop) //盒子个数比循环多~球正确过去
            {
                iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_heZi[m_loop].transform.position.x, "easeType", "linear", "time", 0.5f));
            }
            else //否则太长
            {
                m_currentTestIsCorrect = false;
                // Overshoot target: one box spacing (0.5 plus a box width) to the right of the
                // last filled box.
                iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", (m_heZi[m_loop - 1].transform.position.x + (0.5f + m_heZi[m_heZi.Count - 1].GetComponent<Renderer>().bounds.size.x)), "easeType", "linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.55f);
            // The ball is unparented before the button leaves so it stays behind at the box.
            m_qiu[0].transform.SetParent(m_parent.transform); //解除父子关系
            if (m_currentTestIsCorrect) //球移动向下方有进行
            {
                iTween.MoveTo(m_qiu[0], iTween.Hash("y", m_heZi[0].transform.position.y, "easeType", "linear", "time", 0.5f));
            }
            else //错误
            {
                // A failed ball ends 0.18 lower than a delivered one.
                iTween.MoveTo(m_qiu[0], iTween.Hash("y", m_heZi[0].transform.position.y - 0.18f, "easeType", "linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.55f); //移动button到最左 ~ 球点亮 ～ 小球向左一个 ～ 删除button
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -9, "easeType", "linear", "time", 0.5f));
            for (int i = 1; i < m_qiu.Count; i++) //移动所有小球
            {
                // Balls are 1.5 apart, so this step moves m_qiu[1] into the first ball's old slot.
                iTween.MoveTo(m_qiu[i], iTween.Hash("x", m_qiu[i].transform.position.x - 1.5f, "easeType", "linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.55f);
            RemoveButton();
        }
        else
        {
            // The ball at m_qiu[0] is flashed; after an overshoot, RemoveButton left that ball in
            // the list because the flag was false.
            if (!m_currentTestIsCorrect)
            {
                m_error.Add(m_qiu[0]);
                UpdateStatusBarOnFailure();
            }
            else if (m_loop != m_heZi.Count)
            {
                // Too few balls: every box from index m_loop upward has its "enter" child flashed.
                // With 3 boxes and a pick of 2, only box 2 is marked.
                for (int i = 0; i < m_heZi.Count; i++) //unfilled boxes are marked as errors
                {
                    if (i >= m_loop)
                    {
                        m_error.Add(m_heZi[i].transform.Find("enter").gameObject);
                    }
                }
                UpdateStatusBarOnFailure();
                m_currentTestIsCorrect = false;
            }
            else
            {
                // Reached only when the pick equals the box count; after the first success of 7
                // rounds, the fraction sent is 1/7.
                m_currentTest++;
                float percentage = (float)m_currentTest / m_maxTest;
                UpdateStatusBarOnSuccess(percentage);
            }
            if (m_error.Count > 0)
            {
                StartCoroutine(Error());
            }
            else
            {
                // Has no position arguments, so it serves as a two-second delay before oncomplete
                // calls Finish on this object.
                iTween.MoveTo(gameObject, iTween.Hash("time", 2.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
    }
    /// <summary>
    /// Advances the box index and deletes the button just used. The ball leaves m_qiu only on
    /// success, which keeps a failed ball at index 0 for the error branch. The next pass then
    /// starts, so the loop ends only through MoveButtonLeft's else branch.
    /// </summary>
    private void RemoveButton()
    {
        m_loop++;
        Destroy(m_button[m_button.Count - 1]);
        m_button.Remove(m_button[m_button.Count - 1]);
        if (m_currentTestIsCorrect)
        {
            m_qiu.Remove(m_qiu[0]);
        }
        StartCoroutine(MoveButtonLeft());
    }

    ///error 小球闪烁
    private IEnumerator Error()
    {
        // Three white-then-red cycles of 0.25 s per colour, then 2 s more, so the round ends 3.5 s
        // after the flashing starts.
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < m_error.Count; i++)
            {
                m_error[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

            }
            yield return new WaitForSeconds(0.25f);
            for (int i = 0; i < m_error.Count; i++)
            {
                m_error[i].GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);

            }
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(2);
        Finish();
    }

    void Start()
    {
        // Order matters: LoadAssetBundle fills the prefabs, InitGameVariables needs m_BK_Up and
        // creates m_BKUp, and BuildSectionUI reads m_BKUp, m_Num and m_Num1.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {

    }

    #region 初始化部分
    #region 加载prefab对应方法
    protected override void LoadAssetBundle()
    {
        Font ch = ResourceManager.Instance.defaultChineseFont;
        m_BK = p_assetBundle.LoadAsset("Section_bg") as GameObject;
        m_BK_Up = p_assetBundle.LoadAsset("Section_bgUp") as GameObject;
        m_buttonPrefab = p_assetBundle.LoadAsset("Section_button") as GameObject;
        m_heziPrefab = p_assetBundle.LoadAsset("Section_HeZi") as GameObject;
        m_huaLunPrefab = p_assetBundle.LoadAsset("Section_HuaLun") as GameObject;
        m_qiuPrefab = p_assetBundle.LoadAsset("Section_Qiu") as GameObject;
        m_textButtonPrefab = p_assetBundle.LoadAsset("Section_textButton") as GameObject;
        // The font is set on the loaded prefab itself, so every text button instantiated from it
        // later uses that font.
        m_textButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = ch;
        m_textButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = ch.material;
    }

    #endregion
    //init算法 (注意：要是增加小球的颜色需要添加数组 ，；；否则可能会出现同样小球；；（虚幻现象）随机数怎么保持概率）
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;//得到当前的难度 从0开始
        // All rounds are planned up front, so each round's count and mode are fixed before any
        // round is played.
        m_Num = new int[m_maxTest];
        m_Num1 = new int[m_maxTest][];
        m_rectSc = 1f;
        for (int i = 0; i < m_maxTest; i++)
        {
            ///正确小球1-5
            m_Num[i] = UnityEngine.Random.Range(1, 6);
            m_Num1[i] = new int[5];
            ///算法
            for (int j = 0; j < 4; j++)
            {
                // Rejection sampling: a draw equal to the answer or to an earlier slot is retried
                // by decrementing j. Only four values other than the answer exist in 1 to 5, so
                // slots 0 to 3 end as a shuffle of them.
                m_Num1[i][j] = UnityEngine.Random.Range(1, 6);
                if (m_Num1[i][j] == m_Num[i])
                {
                    j--;
                }
                else
                {
                    for (int k = 0; k < j; k++)
                    {
                        if (m_Num1[i][j] == m_Num1[i][k])
                        {
                            j--;
                        }
                    }
                }
            }
            ///中间数目
            if (m_currentLevel == 0)
            {
                // Slot 4 is set by level: 0 gives bar mode, 1 gives number mode, and higher levels
                // pick either at random (Range's int upper bound is exclusive).
                m_Num1[i][4] = 0;
            }
            else if (m_currentLevel == 1)
            {
                m_Num1[i][4] = 1;
            }
            else
            {
                m_Num1[i][4] = UnityEngine.Random.Range(0, 2);
            }
            // One of slots 0 to 3 is then overwritten with the answer, so the options hold the
            // answer plus three distinct wrong values.
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0:
                    m_Num1[i][0] = m_Num[i];
                    break;
                case 1:
                    m_Num1[i][1] = m_Num[i];
                    break;
                case 2:
                    m_Num1[i][2] = m_Num[i];
                    break;
                case 3:
                    m_Num1[i][3] = m_Num[i];
                    break;
                default:
                    m_Num1[i][0] = m_Num[i];
                    break;
            }
            // Redraws a round when both its count and its mode repeat the previous round, so
            // consecutive rounds differ.
            if (i > 0 && m_Num[i] == m_Num[i - 1] && m_Num1[i][4] == m_Num1[i - 1][4])
            {
                i--;
            }
        }
        m_currentTestIsCorrect = true;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        ///bkup
        m_BKUp = Instantiate(m_BK_Up);
        m_BKUp.transform.position = new Vector3(0, 5.6f, 0);
    }
    #endregion
    ///创建必要的组件
    protected override void BuildSectionUI()
    {
        // Every per-round object is parented here so NewTest can remove the whole round with one
        // Destroy.
        m_parent = new GameObject("Parent"); //create parent obj for destoy in next test
        m_loop = 0;
        if (m_Num1[m_currentTest][4] == 0) //button mid numup
        {
            // Bar mode: five buttons at x -6 to 6, named 1 to 5 so the name gives the count a
            // click selects.
            for (int i = 0; i < 5; i++)
            {
                m_button.Add(Instantiate(m_buttonPrefab));
                m_button[i].transform.localScale = new Vector3(m_rectSc, m_rectSc, 1);
                m_button[i].transform.position = new Vector3(-6 + i * 3f, 5.25f, 0f);
                m_button[i].AddComponent<BoxCollider2D>().size = new Vector2(3, 1.65f);
                m_button[i].AddComponent<OnMouseAction>();
                m_button[i].transform.SetParent(m_parent.transform);
                m_button[i].name = (i + 1).ToString();
            }
        }
        else ///button mid numdown
        {
            for (int i = 0; i < 4; i++)
            {
                m_textButton.Add(Instantiate(m_textButtonPrefab));
                // Number mode: four buttons 2.6 apart (x -3.9, -1.3, 1.3, 3.9) and 1.5 below the
                // bar row.
                m_textButton[i].transform.position = new Vector3(-3.9f + i * 2.6f, 5.25f - 1.5f, 0f);
                m_textButton[i].AddComponent<BoxCollider2D>();
                m_textButton[i].AddComponent<OnMouseAction>();
                m_textButton[i].transform.SetParent(m_parent.transform);
                m_textButton[i].transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest][i].ToString();
                m_textButton[i].name = m_Num1[m_currentTest][i].ToString();
            }
        }
        ///25个小球
        float localY = 0;
        // Creates 25 balls, more than the largest possible pick, starting at x 3.5 and 1.5 apart.
        // The y is L's y plus half of L's height plus half of a ball's height.
        for (int i = 0; i < 25; i++)
        {
            m_qiu.Add(Instantiate(m_qiuPrefab));
            m_qiu[i].transform.localScale = new Vector3(m_rectSc, m_rectSc, 1);
            localY = m_BKUp.transform.Find("L").position.y + m_BKUp.transform.Find("L").GetComponent<Renderer>().bounds.size.y / 2 + m_qiu[i].GetComponent<Renderer>().bounds.size.y / 2;
            m_qiu[i].transform.position = new Vector3(3.5f + i * 1.5f, localY, 0f);
            m_qiu[i].transform.SetParent(m_parent.transform);
        }
        ///huali
        if (m_huaLun == null)
        {
            // Created once and kept outside m_parent, so later rounds reuse it.
            m_huaLun = Instantiate(m_huaLunPrefab);
            m_huaLun.transform.position = new Vector3(0f, -3.6f, 0f);
        }
        for (int i = 0; i < m_Num[m_currentTest]; i++)
        {
            m_heZi.Add(Instantiate(m_heziPrefab));
            m_heZi[i].transform.localScale = new Vector3(m_rectSc, m_rectSc, 0);
            localY = m_huaLun.transform.position.y + m_huaLun.GetComponent<Renderer>().bounds.size.y / 2 + m_heZi[i].GetComponent<Renderer>().bounds.size.y / 2;
            // Boxes stack on top of it the same way, starting at x -6.5 with a 0.5 gap between box
            // widths.
            m_heZi[i].transform.position = new Vector3((-6.5f + i * (0.5f + m_heZi[i].GetComponent<Renderer>().bounds.size.x)), localY, 0);
            if (i >= 10)
            {
                m_heZi[i].transform.position = new Vector3((-6.5f + (i - 10) * (0.5f + m_heZi[i].GetComponent<Renderer>().bounds.size.x)), localY - 3, 0);
            }
            m_heZi[i].transform.SetParent(m_parent.transform);
        }
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        // Resets the flag for the new round; RedoCurrentTest clears it again afterwards.
        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-8.6f, -1.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }
    #region 方法
    /// <summary>
    /// 鼠标事件（button）
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventString"></param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // This also blocks the redo button while an answer animates.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if ((sender == p_redo) && (eventString == "down"))
        {
            RedoCurrentTest();
        }
        // Events from status bar children stop here.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        /// ios check
        if (ResourceManager.Instance.isTablet)
        {
            // Tablet, bar mode: a tap previews the count by highlighting, and only a tap on the
            // confirm button commits the last previewed button.
            if (m_Num1[m_currentTest][4] == 0)
            {
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "enter" || eventString == "down")
                    {
                        if (m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                        }
                        MouseEnter(sender);
                        m_iosClickObj = sender;
                        //iOSConfirmButton临时使用说明点击到button上了
                        ChangeiOSConfirmButton(true);
                    }
                }
                if ((eventString == "down") && (sender == p_iOSConfirmButton))
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                    ChangeiOSConfirmButton(false);
                }
            }
            else
            {
                // Tablet, number mode: pressing highlights a button and sliding off it clears the
                // highlight. An "up" event while a button is held commits that button.
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "down")
                    {
                        if (m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                        }
                        MouseEnter(sender);
                        m_iosClickObj = sender;
                    }
                    if ((eventString == "exit") && m_iosClickObj && (sender == m_iosClickObj))
                    {
                        MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }

                    if ((eventString == "up") && m_iosClickObj)
                    {
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
        }
        else
        {
            // Desktop: hovering highlights and a press commits at once.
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

    /// <summary>
    /// (数量)点击button的方法
    /// </summary>
    /// <param name="sender"></param>
    private void MouseDown(GameObject sender)
    {
        // Locks input until NewTest; the chosen count is read from the button name.
        m_duringAnimation = true;
        int num = int.Parse(sender.name);
        if (m_Num1[m_currentTest][4] == 0)//button is mid mun up action
        {
            // Keeps the first num buttons, swapping each for its highlighted "enter" child so the
            // piece outlives its parent's Destroy. The rest are destroyed and removed, with i--
            // compensating for the removal; clicking "3" leaves three pieces.
            for (int i = 0; i < m_button.Count; i++)
            {
                if (i < num)
                {
                    //addeffects
                    m_button[i].transform.Find("enter").gameObject.SetActive(true);
                    GameObject temp = m_button[i].transform.Find("enter").gameObject;
                    temp.transform.SetParent(m_parent.transform);
                    Destroy(m_button[i]);
                    m_button[i] = temp;
                }
                else
                {
                    Destroy(m_button[i]);
                    m_button.Remove(m_button[i]);
                    i--;
                }
            }
            StartCoroutine(MoveButtonLeft());
        }
        else///数字is mid down up
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
            // The collider and handler are removed so the chosen number cannot be clicked again
            // while it slides to the centre.
            Destroy(sender.GetComponent<BoxCollider2D>());
            Destroy(sender.GetComponent<OnMouseAction>());
            for (int i = 0; i < m_textButton.Count; i++)
            {
                if (m_textButton[i] != sender)
                {
                    Destroy(m_textButton[i]);
                }
            }
            StartCoroutine(SetbuttonList(sender));
        }
    }

    /// <summary>
    /// 鼠标进入button的方法
    /// </summary>
    /// <param name="sender"></param>
    private void MouseEnter(GameObject sender)
    {
        //High light
        if (m_Num1[m_currentTest][4] == 0)
        {
            // Highlights buttons 1 to num so the count shows as a bar.
            int num = int.Parse(sender.name);
            for (int i = 0; i < m_button.Count; i++)
            {
                if (i < num)
                {
                    m_button[i].transform.Find("enter").gameObject.SetActive(true);
                }
            }
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 鼠标离开button的方法
    /// </summary>
    /// <param name="sender"></param>
    private void MouseExit(GameObject sender)
    {
        if (m_Num1[m_currentTest][4] == 0)
        {
            // Clears the whole bar, because an earlier highlight may have covered up to five
            // buttons.
            for (int i = 0; i < m_button.Count; i++)
            {
                m_button[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }

    }

    protected override void NewTest()
    {
        Destroy(m_parent);
        // The lists still reference objects under m_parent, so they are cleared before
        // BuildSectionUI refills them from index 0.
        m_button.Clear();
        m_textButton.Clear();
        m_heZi.Clear();
        m_qiu.Clear();
        m_error.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        // The flag is cleared after NewTest, because BuildSectionUI sets it to true.
        NewTest();
        // With the flag false, the next pick's MoveButtonLeft skips the carry animation and goes
        // straight to the failure branch.
        m_currentTestIsCorrect = false;
    }
    private new void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        OnTestFinished();
    }
    #endregion
    #region Vector
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// drawline
    /// </summary>
    /// <param name="t1">小球</param>
    /// <param name="t2">按钮</param>
    private void drawBundleLines(List<GameObject> t1, GameObject t2)
    {
        VectorLine.Destroy(ListLines); //Destroy last line
        ListLines.Clear(); //clear list
        ///draw lines
        for (int i = 0; i < t1.Count; i++)
        {
            linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + t2.GetComponent<Renderer>().bounds.size.y / 2);
            linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y - 0.85f * m_rectSc);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingOrder = 6;
        }
    }
    #endregion
}
