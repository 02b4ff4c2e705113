/*
 * Runs one section of the game in which two item sprites are shown side by side, the player picks
 * one of three comparison options, and an animated balance tilts to reveal the right answer. Start
 * loads the prefabs, patches their fonts and draws all question data at once. The data goes into
 * parallel arrays indexed by m_currentTest, which BuildSectionUI and MoveNum both read. Input goes
 * through MouseActions, which starts the MoveNum coroutine. MoveNum plays the balance animation
 * and calls Finish with the result. NewTest destroys the scene objects and rebuilds them for the
 * current index, and m_duringAnimation blocks input for the whole time in between.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 估算物体重量部分的管理器类
/// </summary>
public class EstimateTheWeightOfTheObjectManager : SectionManager
{
    private GameObject m_expression;                                            //显示物体重量比较的表达式对象
    private GameObject m_choice;                                                //显示选择对象
    private GameObject m_compare;                                               //比较物体重量
    private GameObject m_object;                                                //一般物体
    private GameObject m_iosObj;                                                //ios平台下当前按下的物体
    private Sprite m_BGPrefab;                                                  //存放场景内背景的预制体
    private GameObject m_expressionPrefab;                                      //存放材料内物体重量比较的表达式对象的预制体
    private GameObject m_choicePrefab;                                          //存放材料内选择物体的表达式对象的预制体
    private GameObject m_comparePrefab;                                         //存放材料内比较分量的对象的预制体
    private GameObject m_objectPrefab;                                          //存放材料内物体图片的预制体
    private List<GameObject> m_choiceList = new List<GameObject>();             //选择选项
    private int m_maxTest = 7;                                                  //小节内最大新题数量
    private int m_currentTest = 0;                                              //当前新题的位置（第几道新题）
    private bool m_currentTestIsCorrect = false;                                //当前测试是否正确
    private bool m_duringAnimation = false;                                     //动画是否结束
    private int m_currentLevel;                                                 //当前小节难度等级
    private bool m_controlRedo = false;                                         //重做控制,true表示不可重做,false表示可重做
    /// <summary>
    /// Both arrays hold child indices, not weights: m_leftNum picks a child of the object prefab,
    /// and m_rightNum picks a child of that chosen child.
    /// </summary>
    private int[] m_leftNum;                                                    //比较物体重量的左右物体信息数组
    private int[] m_rightNum;
    /// <summary>
    /// The parity of each draw decides two things: whether the pair is drawn swapped on screen and
    /// whether the answer is More or Less.
    /// </summary>
    private int[] m_swapNum;
    /// <summary>
    /// Holds the expected answer for each question, fixed once in InitGameVariables, so a redo
    /// replays the same sign.
    /// </summary>
    private m_compareSign[] m_com;                                              //比较符号数组

    /// <summary>
    /// 比较符号枚举
    /// </summary>
    private enum m_compareSign
    {
        /// <summary>
        /// MoveNum turns the stored value into the string "More", "Less" or "Equal" and compares
        /// that string with the name of the chosen option object, so the option children must carry
        /// these names.
        /// </summary>
        More = 0,
        Less,
        Equal
    }

    /// <summary>
    /// Handles the Start event of the GameObject control.
    /// </summary>
    void Start()
    {
        //基本特有对象加载
        BuildCommonUI();

        //其它资源加载
        LoadAssetBundle();

        //加载字体，用于在主场景下进行相同效果显示
        LoadFont();

        //游戏变量初始化
        InitGameVariables();

        //建立小节UI
        m_currentTest = 0;
        // BuildSectionUI indexes every question array with m_currentTest, so the index has to be
        // set before it runs; the earlier steps must also run first because they fill the prefabs
        // and the arrays.
        BuildSectionUI();
    }


    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
    }


    /// <summary>
    /// 加载资源包
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Every prefab used later is loaded here, so LoadFont and InitGameVariables depend on this
        // running first.
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section6");
        m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Expression");
        m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Choice");
        m_comparePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Compare");
        m_objectPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Object");
    }
    /// <summary>
    /// 加载字体，用于在主场景下进行相同效果显示
    /// </summary>
    protected void LoadFont()
    {
        // The font is written into the prefabs themselves, so every copy made later by
        // BuildSectionUI already has it.
        Font zh_cn = ResourceManager.Instance.defaultChineseFont;
        for (int i = 0; i < m_choicePrefab.transform.childCount; i++)
        {
            m_choicePrefab.transform.GetChild(i).Find("Num").GetComponent<TextMesh>().font = zh_cn;
            m_choicePrefab.transform.GetChild(i).Find("Num").GetComponent<MeshRenderer>().material = zh_cn.material;
            // This uses the same index i as the choice prefab's children, so the compare prefab's
            // Sign object must have at least as many children as the choice prefab.
            m_comparePrefab.transform.Find("Sign").GetChild(i).GetComponent<TextMesh>().font = zh_cn;
            m_comparePrefab.transform.Find("Sign").GetChild(i).GetComponent<MeshRenderer>().material = zh_cn.material;
        }
    }
    /// <summary>
    /// 游戏变量初始化
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // All arrays have m_maxTest entries, one per question, and are filled only once per
        // section.
        m_leftNum = new int[m_maxTest];
        m_rightNum = new int[m_maxTest];
        m_swapNum = new int[m_maxTest];
        m_com = new m_compareSign[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            switch (m_currentLevel)
            {
                // Any level other than 0, 1 or 2 leaves the entry at its default of 0, so child
                // "0" is used.
                default: break;
                // Unity's integer Random.Range excludes its maximum. With 20 children, level 0
                // draws 0 to 8, level 1 draws 9 to 14 and level 2 draws 15 to 19.
                case 0: m_leftNum[i] = Random.Range(0, m_objectPrefab.transform.childCount - 11); break;                                //根据当前小节难度随机左边物体取值
                case 1: m_leftNum[i] = Random.Range(m_objectPrefab.transform.childCount - 11, m_objectPrefab.transform.childCount - 5); break;
                case 2: m_leftNum[i] = Random.Range(m_objectPrefab.transform.childCount - 5, m_objectPrefab.transform.childCount); break;
            }
            // The right item is one of the chosen left item's own children. With 4 children the
            // draw is 0 to 3.
            m_rightNum[i] = Random.Range(0, m_objectPrefab.transform.Find(m_leftNum[i].ToString()).childCount);                                                //根据左边物体的取值随机右边物体取值
            m_swapNum[i] = Random.Range(0, 10);                                                                                                 //随机取值
            //根据取值判断比较符的取值
            if (m_rightNum[i] == m_objectPrefab.transform.Find(m_leftNum[i].ToString()).childCount - 1)
            {
                m_com[i] = m_compareSign.Equal;
            }
            else if (m_swapNum[i] % 2 == 0)
            {
                // An even draw gives More and the pair keeps its normal placement. An odd draw
                // gives Less and the pair is drawn swapped in BuildSectionUI and MoveNum.
                m_com[i] = m_compareSign.More;
            }
            else
            {
                m_com[i] = m_compareSign.Less;
            }
        }
    }
    /// <summary>
    /// 构建小节UI
    /// </summary>
    protected override void BuildSectionUI()
    {
        //场景中的对象加载
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;                                         //加载场景背景
        // Only the vertical position is forced; the horizontal position is kept.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.4f, 0.0f);                                              //设置小导师位置

        //主体部分加载
        m_expression = Instantiate(m_expressionPrefab);
        m_expression.name = "Expression";                                                                                                   //重命名
        // The copy is the left item, and its activated child is the right item, so moving or
        // destroying m_object carries both of them.
        m_object = Instantiate(m_objectPrefab.transform.Find(m_leftNum[m_currentTest].ToString()).gameObject);                              //加载左边物体
        m_object.name = "Left";
        m_object.SetActive(true);
        m_object.transform.Find(m_rightNum[m_currentTest].ToString()).gameObject.SetActive(true);                                           //加载右边物体
        m_object.transform.position = m_expression.transform.Find("Point0").position;                                                       //设置左边物体位置
        m_object.transform.Find(m_rightNum[m_currentTest].ToString()).position = m_expression.transform.Find("Point1").position;            //设置右边物体位置
        // This mirrors the rule in InitGameVariables. An odd draw, which means Less, puts the left
        // item on Point1 and its child on Point0. The last child, which means Equal, never swaps.
        if (m_swapNum[m_currentTest] % 2 != 0 && m_rightNum[m_currentTest] != m_object.transform.childCount - 1)                            //判断交换条件,设置物体左右位置
        {
            m_object.transform.position = m_expression.transform.Find("Point1").position;
            m_object.transform.Find(m_rightNum[m_currentTest].ToString()).position = m_expression.transform.Find("Point0").position;
        }
        m_choice = Instantiate(m_choicePrefab);
        m_choice.name = "Choice";                                                                                                           //重命名
        // These options are appended to the list, which NewTest must clear before rebuilding so
        // the list holds only live objects.
        for (int i = 0; i < m_choice.transform.childCount; i++)                                                                                //增加比较选择符的列表
        {
            m_choiceList.Add(m_choice.transform.GetChild(i).gameObject);
        }
        m_compare = Instantiate(m_comparePrefab);                                                                                           //加载比较天平的预制体
        m_compare.name = "Compare";
        // The balance and its beam stay fully transparent until MoveNum fades the balance in, so
        // it takes up its place without being seen.
        m_compare.GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0);                                         //将比较天平透明，仅用于赋值时参考位置
        m_compare.transform.Find("0").GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0);
    }
    /// <summary>
    ///界面里的按钮的响应函数.
    /// </summary>
    /// <param name="sender">按下按钮的二维对象.</param>
    /// <param name="eventString">按下.</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        //判断是否正在使用动画
        if (m_duringAnimation)
        {
            // Every event is ignored from the moment an option is picked until NewTest clears this
            // flag.
            return;
        }
        //重做控制情况判断
        if (m_controlRedo)
        {
            // While redo is locked, these three buttons are dropped before the base handler can
            // see them.
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }
        base.MouseActions(sender, eventString);
        // p_blocked is checked only after the base handler has run, so the base handler still gets
        // every event that passed the checks above.
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }
        for (int i = 0; i < m_choiceList.Count; i++)
        {
            // Hover enlargement applies only to non-tablet input; on a tablet the press itself
            // enlarges the option, a few lines below.
            if (sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                m_choiceList[i].transform.Find("Enter").localScale = new Vector3(1.05f, 1.05f, 1.0f);
            }
            if (sender == m_choiceList[i] && eventString == "exit")
            {
                m_choiceList[i].transform.Find("Enter").localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // Leaving the pressed option clears the recorded press on a tablet, so a later
                // release does not count as a choice.
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            if (ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down")
            {
                m_choiceList[i].transform.Find("Enter").localScale = new Vector3(1.05f, 1.05f, 1.0f);
                m_iosObj = sender;
            }
            // Without a tablet, pressing an option picks it. On a tablet the pick waits for a
            // release while a pressed option is still recorded.
            if ((!ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down") ||
                (ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "up" && m_iosObj))
            {
                // The flag is set before the coroutine starts, so no second pick can start another
                // animation.
                m_duringAnimation = true;
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                m_choiceList[i].transform.Find("Down").gameObject.SetActive(true);
                // Only the chosen option stays visible, and MoveNum moves it into the expression.
                for (int j = 0; j < m_choiceList.Count; j++)                                                    //选中的选择选项外，其它均不显示
                {
                    if (j != i)
                    {
                        m_choiceList[j].gameObject.SetActive(false);
                    }
                }
                StartCoroutine(MoveNum(i));                                                                         //选项移向表达式
            }
        }
    }
    private void RedoCurrentTest()
    {
        // The flag is reset, but m_currentTest is not, so NewTest rebuilds the same question from
        // the unchanged arrays.
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// 最后总控制函数，用于处理动画效果后的题目转化问题
    /// </summary>
    protected override void NewTest()
    {
        //基础内容消除
        Destroy(m_choice);
        Destroy(m_compare);
        Destroy(m_expression);
        Destroy(m_object);
        // BuildSectionUI appends to this list, so without this step it would keep the destroyed
        // options and grow on each rebuild.
        m_choiceList.Clear();

        // The rebuild uses m_currentTest. After a correct answer Finish has already moved it
        // forward, so the next question is shown.
        BuildSectionUI();
        m_duringAnimation = false;                                                                          //动画控制初始化
        m_controlRedo = false;
    }

    /// <summary>
    /// Updates the player on failure.
    /// </summary>
    private new void UpdatePlayerOnFailure()
    {
        // Only forwards to the base version; Finish reaches it through this private method.
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// 每一道题目服完之后的工作，包括成功和失败的回调
    ///如果回答正确，调用之类的方法播放Player
    ///如果回答失败，调用重置函数
    /// </summary>
    void Finish()
    {
        // MoveNum sets m_currentTestIsCorrect just before calling this method, and that value
        // picks the branch.
        if (m_currentTestIsCorrect)
        {
            //做对了
            m_currentTest++;
            // Progress counts finished questions. After the third correct answer it is 3 / 7,
            // about 0.43, and it reaches 1 after the seventh.
            float normalProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(normalProgress);

        }
        else
        {
            //做错了
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits the on failure.
    /// </summary>
    /// <returns>The on failure.</returns>
    IEnumerator WaitOnFailure()
    {//当player做完动作之后，才开始转移下一道题
        // Waits one second, then calls OnTestFinished.
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    /// <summary>
    /// 处理总动画的函数
    /// </summary>
    /// <returns></returns>
    IEnumerator MoveNum(int m_temp)
    {
        // The short pause keeps the option's pressed look visible before it is hidden and the
        // option starts to move.
        yield return new WaitForSeconds(0.2f);
        m_choiceList[m_temp].transform.Find("Down").gameObject.SetActive(false);
        // Each wait below is 0.01 seconds longer than the tween before it, so each step starts
        // only after the previous tween has finished.
        iTween.MoveTo(m_choiceList[m_temp], iTween.Hash("position", m_expression.transform.Find("Sign").position, "time", 0.8f, "EaseType", "linear"));                     //选项移向表达式动画
        iTween.ScaleTo(m_choiceList[m_temp].transform.Find("Num").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.8f, "EaseType", "linear"));                         //选项内数字转大
        yield return new WaitForSeconds(0.81f);
        // This fades in the balance that BuildSectionUI made transparent.
        iTween.ColorTo(m_compare, iTween.Hash("a", 1, "time", 0.5f));                                                                                                       //比较天平显示
        yield return new WaitForSeconds(0.51f);
        //加载左边物体和右边物体
        GameObject m_tempLeftObject = Instantiate(m_object);                                                                                                                //加载临时左边物体
        m_tempLeftObject.name = "TempLeftObject";
        m_tempLeftObject.transform.position = m_expression.transform.Find("Point0").position;
        m_tempLeftObject.transform.Find(m_rightNum[m_currentTest].ToString()).position = m_expression.transform.Find("Point1").position;                                    //设置临时左边物体左右图片位置
        // The copy is placed with the same rule as BuildSectionUI, so it starts where the
        // displayed pair sits.
        if (m_swapNum[m_currentTest] % 2 != 0 && m_rightNum[m_currentTest] != m_tempLeftObject.transform.childCount - 1)                                                    //根据条件交换物体左右位置
        {
            m_tempLeftObject.transform.position = m_expression.transform.Find("Point1").position;
            m_tempLeftObject.transform.Find(m_rightNum[m_currentTest].ToString()).position = m_expression.transform.Find("Point0").position;
        }
        // A sorting order of 3 is used for both items during the animation.
        m_tempLeftObject.GetComponent<SpriteRenderer>().sortingOrder = 3;                                                                                               //设置层级
        GameObject m_tempRightObject = m_tempLeftObject.transform.Find(m_rightNum[m_currentTest].ToString()).gameObject;                                                //加载临时右边物体
        // The right item is detached so it can move to its own pan; otherwise it would follow the
        // left item's tween.
        m_tempRightObject.transform.parent = null;
        m_tempRightObject.name = "TempRightObject";
        m_tempRightObject.GetComponent<SpriteRenderer>().sortingOrder = 3;                                                                                              //设置层级
        // The heights come from the rendered bounds and lift each item by half its height minus
        // 0.25. For a height of 2 the lift is 0.75.
        float m_height0 = m_tempLeftObject.GetComponent<Renderer>().bounds.size.y;                                                                                      //获取当前高度
        float m_height1 = m_tempRightObject.GetComponent<Renderer>().bounds.size.y;
        // Whichever item sits on the right side of the screen goes to the Right pan, which keeps
        // the on-screen order when the pair was swapped. Offsets of 0.5 pull each item inward from
        // its pan.
        if (m_tempLeftObject.transform.position.x > 0)                                                                                                                  //根据临时物体左右位置控制物体移动的动画
        {
            iTween.MoveTo(m_tempLeftObject, iTween.Hash("position", m_compare.transform.Find("Right").position + new Vector3(-0.5f, m_height0 * 0.5f - 0.25f, 0.0f), "time", 0.8f, "EaseType", "linear"));
            iTween.MoveTo(m_tempRightObject, iTween.Hash("position", m_compare.transform.Find("Left").position + new Vector3(0.5f, m_height1 * 0.5f - 0.25f, 0.0f), "time", 0.8f, "EaseType", "linear"));
        }
        else
        {
            iTween.MoveTo(m_tempLeftObject, iTween.Hash("position", m_compare.transform.Find("Left").position + new Vector3(0.5f, m_height0 * 0.5f - 0.25f, 0.0f), "time", 0.8f, "EaseType", "linear"));
            iTween.MoveTo(m_tempRightObject, iTween.Hash("position", m_compare.transform.Find("Right").position + new Vector3(-0.5f, m_height1 * 0.5f - 0.25f, 0.0f), "time", 0.8f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.81f);
        // Parenting both items to the beam "0" makes them tilt with it when it rotates below.
        m_tempLeftObject.transform.SetParent(m_compare.transform.Find("0"));                                                                                            //将左右物体设置为比较天平该部件的子物体
        m_tempRightObject.transform.SetParent(m_compare.transform.Find("0"));
        string m_str = string.Empty;                                                                                                                                    //建立符号选择变量
        if (m_com[m_currentTest] == m_compareSign.More)                                                                                                                 //根据规定的比较符进行显示切换
        {
            // More turns the beam to z = 25 and Less turns it to -25. Equal has no rotation and
            // only a shorter 0.3 second pause.
            iTween.RotateTo(m_compare.transform.Find("0").gameObject, iTween.Hash("z", 25, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.81f);
            m_compare.transform.Find("Sign/More").gameObject.SetActive(true);
            m_str = "More";
        }
        else if (m_com[m_currentTest] == m_compareSign.Less)
        {
            iTween.RotateTo(m_compare.transform.Find("0").gameObject, iTween.Hash("z", -25, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.81f);
            m_compare.transform.Find("Sign/Less").gameObject.SetActive(true);
            m_str = "Less";
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            m_compare.transform.Find("Sign/Equal").gameObject.SetActive(true);
            m_str = "Equal";
        }
        // The revealed sign is parked 1.0 below the expression's sign slot, with the 0.15 lift
        // that the later moves also use.
        iTween.MoveTo(m_compare.transform.Find("Sign/" + m_str).gameObject, iTween.Hash("position",
                        m_expression.transform.Find("Sign").position + new Vector3(0.0f, 0.15f, 0.0f) - new Vector3(0.0f, 1.0f, 0.0f), "time", 0.8f, "EaseType", "linear"));      //比较符移动到合适位置进行比较
        yield return new WaitForSeconds(0.81f);

        //按照对错处理总动画
        if (m_choiceList[m_temp].name == m_str)
        {
            // The option name matches the sign, so the sign rises into the slot, the balance fades
            // out, and the result is reported as correct.
            iTween.MoveTo(m_compare.transform.Find("Sign/" + m_str).gameObject, iTween.Hash("position",
                           m_expression.transform.Find("Sign").position + new Vector3(0.0f, 0.15f, 0.0f), "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            iTween.ColorTo(m_compare, iTween.Hash("a", 0, "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            // A wrong pick makes the sign bounce up 0.5 and back down, then turns it red while it
            // stays below the slot.
            iTween.MoveTo(m_compare.transform.Find("Sign/" + m_str).gameObject, iTween.Hash("position",
                           m_expression.transform.Find("Sign").position + new Vector3(0.0f, 0.15f, 0.0f) - new Vector3(0.0f, 0.5f, 0.0f), "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(m_compare.transform.Find("Sign/" + m_str).gameObject, iTween.Hash("position",
                           m_expression.transform.Find("Sign").position + new Vector3(0.0f, 0.15f, 0.0f) - new Vector3(0.0f, 1.0f, 0.0f), "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_compare.transform.Find("Sign/" + m_str).GetComponent<TextMesh>().color = Color.red;
            m_currentTestIsCorrect = false;
            // The beacon is placed at the Left pan's horizontal position, at a height of 0.
            p_beaconMiddle.transform.position = new Vector3(m_compare.transform.Find("Left").position.x, 0.0f, 0.0f);
            // m_currentTestIsCorrect was set false just above, so Finish takes the failure branch.
            Finish();
        }
    }
}
