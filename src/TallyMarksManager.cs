/*
 * Runs a counting round: the player picks a number of fences to match the strokes on a number
 * card, for seven tests per run. Start loads prefabs, lays out the background and ground, draws
 * one card index per test (never the same index twice in a row), then BuildSectionUI places the
 * card, the player and a row of fences. Mouse or tablet input leads to ClickFence, which splits
 * strokes and fences into matched pairs and a surplus list. Timed Invoke, coroutine and iTween
 * callbacks then move strokes onto fences, play the error animation if the surplus is not empty,
 * and end in Finish. NewTest clears everything built for a test and rebuilds it, keeping
 * m_currentTest, which advances only on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TallyMarksManager : SectionManager
{
    /// <summary>
    /// Sizes m_objectNumbers and is the divisor of the progress percentage passed to the status bar
    /// in Finish.
    /// </summary>
    private int m_maxTest = 7;//共几次测试
    /// <summary>
    /// Last sender other than the confirm button, so on tablets the confirm press acts on the fence
    /// chosen before it.
    /// </summary>
    private GameObject m_buttonName;//所按按钮
    /// <summary>
    /// Written only when a tween package name matches, and not reset between cards.
    /// </summary>
    private int m_targetTweenIndex;

    /// <summary>
    /// Height of the fence's Enter sprite, read from the prefab; ErrorDot uses half of it to set
    /// the height of the error row.
    /// </summary>
    private float m_targetBorderY;//选项框的高度
    /// <summary>
    /// Number of fences chosen, parsed from the fence name; 0 is the name of the clear button.
    /// </summary>
    private int m_selectedNum;
    /// <summary>
    /// Grows by 0.2 for each surplus stroke so their tweens start one after another; reset in
    /// NewTest.
    /// </summary>
    private float m_errorelayMoveTime;
    /// <summary>
    /// Grows by 0.2 for each matched stroke to stagger its tweens; reset in NewTest.
    /// </summary>
    private float m_delayMoveTime;
    private int m_currentLevel;
    private int m_currentTest;

    /// <summary>
    /// Set in ClickFence to whether the surplus list is empty; decides the branches in delayEnd and
    /// Finish.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set in HideUnnecessaryFenceTarget and cleared only in NewTest, so MouseActions ignores input
    /// from the commit until the next test is built.
    /// </summary>
    private bool m_duringAnimation;//动画期间不能操作
    /// <summary>
    /// Enables fence hover and selection; cleared in NewTest and set again by ClickLock.
    /// </summary>
    private bool m_IsfenceClick;//栅栏是否可以点击

    /// <summary>
    /// One index into m_NumTargetPackageIst per test, read with m_currentTest.
    /// </summary>
    private int[] m_objectNumbers;
    private int m_objectNumbersTemp;//测试暂存数
    private GameObject m_receiveNumTarget;
    /// <summary>
    /// Card captured by DelayShow so TempDelayHide can act on it a moment later.
    /// </summary>
    private GameObject m_tempNumState;

    /// <summary>
    /// Index 0 holds the clear button named "0" and indices 1..N hold fences named "1".."N", so a
    /// parsed name is also the list index.
    /// </summary>
    private List<GameObject> m_fenceIst = new List<GameObject>();
    private List<GameObject> m_tempTweenIst = new List<GameObject>();
    /// <summary>
    /// Child objects of the card package prefab, one per selectable card.
    /// </summary>
    private List<GameObject> m_NumTargetPackageIst = new List<GameObject>();
    /// <summary>
    /// Tween packages matched to cards by the name rule card name + "Tween".
    /// </summary>
    private List<GameObject> m_NumTargetTweenPackageIst = new List<GameObject>();
    /// <summary>
    /// Stroke children of the current card in child order; their count is the correct answer.
    /// </summary>
    private List<GameObject> m_getStrokeIst = new List<GameObject>();
    /// <summary>
    /// Strokes paired with a selected fence, filled in the same order as m_getSelectFenceCountIst.
    /// </summary>
    private List<GameObject> m_getStrokeCountIst = new List<GameObject>();
    /// <summary>
    /// Fences paired with strokes; entry i is where stroke i of m_getStrokeCountIst moves.
    /// </summary>
    private List<GameObject> m_getSelectFenceCountIst = new List<GameObject>();
    /// <summary>
    /// Surplus items: extra fences when too many are picked, extra strokes when too few are picked;
    /// empty means correct.
    /// </summary>
    private List<GameObject> m_errorCountIst = new List<GameObject>();

    private GameObject m_greenGroundPrefab;
    private GameObject m_numberSticksButtonCancePrefab;
    private GameObject m_numberSticksButtonPrefab;
    private GameObject m_numberSticksFencePrefab;
    private GameObject m_numberSticksFunctionGotPrefab;
    private GameObject m_numberSticksNumTargetPackagePrefab;
    private GameObject m_numberSticksNumTargetTweenPackagePrefab;
    private GameObject m_greenGround;
    private GameObject m_numberSticksButtonCance;
    private GameObject m_numberSticksButton;
    private GameObject m_numberSticksFence;
    private GameObject m_numberSticksFunctionGot;
    private GameObject m_numberSticksNumTargetPackage;
    private GameObject m_numberSticksNumTargetTweenPackage;

    /// <summary>
    /// Parent of the clear button and the fences; input code recognises a fence by its parent being
    /// named "FenceGroup".
    /// </summary>
    private GameObject m_fenceGroup;
    private GameObject m_selectButtonGoalDot;
    private GameObject m_selectFenceGoalDot;
    private GameObject m_numberGoalDot;
    private GameObject m_errorGoalDot;

    //背景
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    /// <summary>
    /// Created only when the background prefab has a "Top" child.
    /// </summary>
    private GameObject m_BackGroundTop;

    // Use this for initialization
    void Start()
    {
        // The order matters: LoadAssetBundle fills the prefabs that InitBackGround uses,
        // InitBackGround fills m_NumTargetPackageIst whose Count InitGameVariables uses, and
        // BuildSectionUI needs the ground and the drawn indices.
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Loads every prefab by name from p_assetBundle; later steps expect all of them to be present.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_greenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksGround");
        m_numberSticksButtonCancePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksButtonCance");
        m_numberSticksButtonPrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksButton");
        m_numberSticksFencePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksFence");
        m_numberSticksFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksFunctionGot");
        m_numberSticksNumTargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksNumTargetPackage");
        m_numberSticksNumTargetTweenPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksNumTargetTweenPackage");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_13");
    }

    //设置场景的背景和BackgroundTop
    private void ChangeBackGround(GameObject BG)
    {
        // Replaces the sprite of the scene object named "Background" and sets its sorting order to
        // 0.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Puts the top strip's upper edge at local y 6: a strip with half-height 1 gets local
            // y 5. Sorting order 90 draws it over the play objects.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    private void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        // Shared screen edge: the status bar hangs from y 6 and the ground sits on y -6.
        float m_BackgroundTopY = 6f;
        // Aligns the status bar's top edge with y 6.
        p_statusBar.transform.position = new Vector3(0, m_BackgroundTopY - p_statusBar.GetComponent<Renderer>().bounds.extents.y);

        // Reads the children of the prefab in transform order, so the card indices drawn later
        // follow that order.
        foreach (Transform item in m_numberSticksNumTargetPackagePrefab.transform)
        {
            m_NumTargetPackageIst.Add(item.gameObject);
        }

        foreach (Transform item in m_numberSticksNumTargetTweenPackagePrefab.transform)
        {
            m_NumTargetTweenPackageIst.Add(item.gameObject);
        }

        m_greenGround = GameObject.Instantiate(m_greenGroundPrefab);
        m_greenGround.name = "GreenGround";
        m_greenGround.transform.localScale = new Vector3(1, 1, 1);
        // Sets the ground's lower edge at y -6; with half-height 1.5 its centre goes to -4.5.
        m_greenGround.transform.position = new Vector3(0, -m_BackgroundTopY + m_greenGround.GetComponent<Renderer>().bounds.extents.y, 0);

        m_numberSticksFunctionGot = GameObject.Instantiate(m_numberSticksFunctionGotPrefab);
        m_numberSticksFunctionGot.name = "NumberSticksFunctionGot";
        m_numberSticksFunctionGot.transform.position = Vector3.zero;

        // Read from the fence prefab, so it is known before any fence exists.
        m_targetBorderY = m_numberSticksFencePrefab.transform.Find("FenceManager/Enter").GetComponent<SpriteRenderer>().bounds.size.y;
    }

    /// <summary>
    /// For each test, redraws until the index differs from the previous test's. Level 0 gives 0..4,
    /// level 1 gives 6..Count-1 and other levels give 0..Count-1, since the integer Random.Range
    /// excludes its upper bound. Repeats that are not adjacent are allowed.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_objectNumbers = new int[m_maxTest];
        bool m_isSame = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            m_isSame = true;
            while (m_isSame)
            {
                if (m_currentLevel == 0)
                {
                    m_objectNumbersTemp = Random.Range(0, 5);
                }
                else if (m_currentLevel == 1)
                {
                    m_objectNumbersTemp = Random.Range(6, m_NumTargetPackageIst.Count);
                }
                else
                {

                    m_objectNumbersTemp = Random.Range(0, m_NumTargetPackageIst.Count);
                }
                if (i == 0)
                {
                    m_objectNumbers[i] = m_objectNumbersTemp;
                    m_isSame = false;
                }
                else
                {
                    if (m_objectNumbers[i - 1] != m_objectNumbersTemp)
                    {
                        m_objectNumbers[i] = m_objectNumbersTemp;
                        m_isSame = false;
                    }
                }
            }
        }
    }
    //初始化固定dot
    private void InitPritAndAllDot()
    {
        // The anchors are looked up only on the first test and reused afterwards; their positions
        // are set again on every build.
        if (m_currentTest == 0)
        {
            m_selectButtonGoalDot = m_numberSticksFunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_selectFenceGoalDot = m_numberSticksFunctionGot.transform.Find("SelectFenceGoalDot").gameObject;
            m_numberGoalDot = m_numberSticksFunctionGot.transform.Find("NumberGoalDot").gameObject;
            m_errorGoalDot = m_numberSticksFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }


        m_selectButtonGoalDot.transform.localPosition = new Vector3(-6f, 3.5f, 0);
        if (m_currentLevel == 0)
        {
            // Level 0 has 5 fences and starts further right; the other levels have 10 fences and
            // start at x -7 to fit the wider row.
            m_selectFenceGoalDot.transform.localPosition = new Vector3(-3.75f, -2, 0);
        }
        else
        {
            m_selectFenceGoalDot.transform.localPosition = new Vector3(-7, -2, 0);
        }
        m_numberGoalDot.transform.localPosition = new Vector3(0, 2.5f, 0);
    }

    //设置数字卡片动画
    private void InitFramesTween()
    {
        for (int i = 0; i < m_NumTargetPackageIst.Count; i++)
        {
            for (int j = 0; j < m_NumTargetTweenPackageIst.Count; j++)
            {
                if (m_NumTargetTweenPackageIst[j].name.Equals(m_NumTargetPackageIst[i].name + "Tween"))
                {
                    m_targetTweenIndex = j;
                }
            }
            m_tempTweenIst.Clear();
            foreach (Transform item in m_NumTargetTweenPackageIst[m_targetTweenIndex].transform)
            {
                m_tempTweenIst.Add(item.gameObject);
            }
            m_NumTargetPackageIst[i].transform.Find("Number").gameObject.AddComponent<SpriteAnimator>();
            m_NumTargetPackageIst[i].transform.Find("Number").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_tempTweenIst.Count];
            for (int j = 0; j < m_tempTweenIst.Count; j++)
            {
                m_NumTargetPackageIst[i].transform.Find("Number").gameObject.GetComponent<SpriteAnimator>().sprites[j] = m_tempTweenIst[j].GetComponent<SpriteRenderer>().sprite;
            }
        }
    }

    protected override void BuildSectionUI()
    {
        // The player stays hidden until Finish. It stands on the ground at x -7.5, sinking 0.1
        // into the ground's top edge.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.transform.position = new Vector3(-7.5f, m_greenGround.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // Must run before InitNumTarget and InitFence, which place the card and the fence group at
        // these anchors.
        InitPritAndAllDot();
        InitFramesTween();//设置数字卡片动画
        InitNumTarget(); //初始化数字卡片
        // Needs the card instance and strokes from InitNumTarget. It also calls ClickLock, so
        // fences can be clicked as soon as the build ends.
        TargetHide();
        InitFence();//初始化栅栏
    }

    //初始化数字卡片
    private void InitNumTarget()
    {
        // Uses m_currentTest, so after a failure or redo the same card is built again.
        m_numberSticksNumTargetPackage = GameObject.Instantiate(m_NumTargetPackageIst[m_objectNumbers[m_currentTest]]);
        m_numberSticksNumTargetPackage.name = "NumTarget";
        m_numberSticksNumTargetPackage.transform.position = m_numberGoalDot.transform.position;
        m_numberSticksNumTargetPackage.transform.localScale = Vector3.one;

        //得到数字卡片内所有笔划
        foreach (Transform item in m_numberSticksNumTargetPackage.transform.Find("Stroke"))
        {
            m_getStrokeIst.Add(item.gameObject);
        }
    }

    //初始化栅栏
    private void InitFence()
    {
        m_fenceGroup = new GameObject("FenceGroup");
        m_fenceGroup.transform.position = m_selectFenceGoalDot.transform.position;

        //得到清空按钮
        m_numberSticksButtonCance = GameObject.Instantiate(m_numberSticksButtonCancePrefab);
        m_numberSticksButtonCance.transform.parent = m_fenceGroup.transform;
        m_numberSticksButtonCance.transform.localPosition = Vector3.zero;
        // The name "0" makes int.Parse give 0 and keeps list index and name in step.
        m_numberSticksButtonCance.name = "0";
        m_numberSticksButtonCance.AddComponent<OnMouseAction>();
        m_fenceIst.Add(m_numberSticksButtonCance);
        m_numberSticksButtonCance.SetActive(false);

        if (m_currentLevel == 0)
        {
            //循环5次，得到栅栏
            for (int i = 0; i < 5; i++)
            {
                m_numberSticksFence = GameObject.Instantiate(m_numberSticksFencePrefab);
                m_numberSticksFence.transform.parent = m_fenceGroup.transform;
                m_numberSticksFence.transform.localPosition = Vector3.zero;
                m_numberSticksFence.name = (i + 1).ToString();
                m_numberSticksFence.AddComponent<OnMouseAction>();
                m_fenceIst.Add(m_numberSticksFence);
            }
        }
        else
        {
            //循环10次，得到栅栏
            for (int i = 0; i < 10; i++)
            {
                m_numberSticksFence = GameObject.Instantiate(m_numberSticksFencePrefab);
                m_numberSticksFence.transform.parent = m_fenceGroup.transform;
                m_numberSticksFence.transform.localPosition = Vector3.zero;
                m_numberSticksFence.name = (i + 1).ToString();
                m_numberSticksFence.AddComponent<OnMouseAction>();
                m_fenceIst.Add(m_numberSticksFence);
            }
        }
        //设置栅栏间距
        FenceArrangeTarget(m_fenceIst, 1.2f, 5, 1);
    }

    //隐藏数字卡片
    private void TargetHide()
    {
        // Start of a test: only the animated digit is visible; strokes, stroke count and baseplate
        // stay hidden until DelayShow.
        m_numberSticksNumTargetPackage.transform.Find("Number").gameObject.SetActive(true);
        m_numberSticksNumTargetPackage.transform.Find("StrokeNum").gameObject.SetActive(false);
        m_numberSticksNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(false);

        //隐藏笔划
        for (int i = 0; i < m_getStrokeIst.Count; i++)
        {
            m_getStrokeIst[i].SetActive(false);
        }
        ClickLock();
    }

    //尝试制作延迟动画
    private void DelayTween()
    {
        // Plays the card's digit frames once at 10 frames per second, then calls ClickLock a
        // second later.
        m_numberSticksNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 10;
        m_numberSticksNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
        m_numberSticksNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;
        Invoke("ClickLock", 1f);
    }

    //点击锁
    private void ClickLock()
    {
        m_IsfenceClick = true;
    }

    //延迟出现数字卡片
    private void DelayShow()
    {
        // Runs 1 s after TargetShow. It shows the strokes and fades the baseplate in from alpha 0
        // over 0.5 s; after 0.1 s TempDelayHide hides the digit and the count.
        m_tempNumState = m_numberSticksNumTargetPackage;
        //循环得出笔划
        for (int i = 0; i < m_getStrokeIst.Count; i++)
        {
            m_getStrokeIst[i].SetActive(true);
        }
        m_tempNumState.transform.Find("Baseplate").gameObject.SetActive(true);
        iTween.ColorFrom(m_tempNumState.transform.Find("Baseplate").gameObject, iTween.Hash("a", 0, "time", 0.5f));
        Invoke("TempDelayHide", 0.1f);
    }

    //制作动画后动画消失
    private void TempDelayHide()
    {
        m_tempNumState.transform.Find("Number").gameObject.SetActive(false);
        m_tempNumState.transform.Find("StrokeNum").gameObject.SetActive(false);
    }

    //设置栅栏间距
    private void FenceArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Index 0 is left where it is as the anchor; each later item is placed relative to the one
        // before it, not to the group.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                // True when i is 6, 11, 16 and so on, that is, the first item after each full
                // group of SeveralGroup items after index 0; such an item gets the extra group
                // gap.
                if (i == i / SeveralGroup * SeveralGroup + 1 && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                    continue;
                }
                Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceX) * new Vector3(1, 0, 0);
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
            return;
        }
    }

    //设置目标间距
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX)
    {
        // Places each item ObjdistanceX to the right of the one before; the first item stays put,
        // and an empty list only logs.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceX) * new Vector3(1, 0, 0);
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
            return;
        }
    }

    //重做当前测试
    private void RedoCurrentTest()
    {
        // Redo is ignored once a commit has started its animations.
        if (m_duringAnimation)
        {
            return;
        }

        ChangeiOSConfirmButton(false);//变灰确认按钮
        m_currentTestIsCorrect = false;

        // NewTest rebuilds with m_currentTest unchanged, so the same card comes back.
        NewTest();
    }

    /// <summary>
    /// Tablet input: hovering a fence only selects it, and the confirm button commits. A fence
    /// "down" does nothing here.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                if (m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick)
                {
                    m_selectedNum = int.Parse(m_buttonName.name);
                    // Clears the highlight on every fence, then highlights fences 1..n, so
                    // choosing fewer fences shrinks the highlight.
                    for (int i = 1; i < m_fenceIst.Count; i++)
                    {
                        m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(false);
                    }

                    for (int i = 1; i <= m_selectedNum; i++)
                    {
                        m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(true);
                    }
                    ChangeiOSConfirmButton(true);//高亮确认按钮
                }
                break;
            //启用iOS确认按钮显示操作框解析完成
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    if (m_currentLevel == 0 || m_currentLevel == 2 || m_currentLevel == 1)
                    {
                        ClickFence();
                    }
                    // Greys the confirm button again after a commit so it cannot be pressed twice.
                    ChangeiOSConfirmButton(false);
                }
                break;
        }
    }

    //鼠标动作
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Once m_duringAnimation is set, no input reaches the code below, including redo, until
        // NewTest.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        //! 如果处于演示的动画中, 则所有不操作, 直接退出.
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Returns before m_buttonName is set, so status bar buttons never count as a fence choice.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
            
        }
        else {
            switch (eventString)
            {
                case "enter":
                    // Desktop hover highlights fences 1..n for the fence under the pointer;
                    // hovering the clear button lights its ButtonOn child.
                    if (m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick)
                    {
                        if (m_buttonName.name == "0")
                        {
                            m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
                        }
                        else
                        {
                            for (int i = 1; i <= int.Parse(m_buttonName.name); i++)
                            {
                                m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(true);
                            }
                        }

                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick)
                    {
                        if (m_buttonName.name == "0")
                        {
                            m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(false);
                        }
                        else
                        {
                            // Leaving any fence clears the highlight on all fences.
                            for (int i = 1; i < m_fenceIst.Count; i++)
                            {
                                m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(false);
                            }
                        }
                    }
                    break;
                case "down":
                    // Desktop selection commits right away on press, with no confirm step.
                    if (m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick)
                    {
                        m_selectedNum = int.Parse(m_buttonName.name);
                        ClickFence();
                    }

                    break;
            }
        }
    }

    //选中确认的方法
    private void ClickFence()
    {
        // Hides the clear button and changes selected fences from the hover look to the clicked
        // look.
        m_fenceIst[0].gameObject.SetActive(false);
        for (int i = 1; i <= m_selectedNum; i++)
        {
            m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(false);
            m_fenceIst[i].transform.Find("FenceManager/Click").gameObject.SetActive(true);
        }
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            TargetShow();
        }//显示数字卡片
        HideUnnecessaryFenceTarget();//隐藏不必要栅栏和数目
        // A commit is correct only when HideUnnecessaryFenceTarget put nothing in the surplus
        // list.
        m_currentTestIsCorrect = m_errorCountIst.Count == 0;
        if (m_currentTestIsCorrect)
        {
            // The 1.5 s delay lets the card animation and the fence shrinking play before strokes
            // move.
            Invoke("InvokeStartAI", 1.5f);
        }//延迟播放动画
        else
        {
            // Places the error anchor before the strokes move; the error animations that use it
            // start only after delayEnd.
            Invoke("ErrorDot", 1.5f);
            Invoke("InvokeStartAI", 1.5f);
        }
    }

    //数字卡片显示方法
    private void TargetShow()
    {
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            DelayTween();
            Invoke("DelayShow", 1f);
        }
    }

    //隐藏没用的栅栏和数字
    private void HideUnnecessaryFenceTarget()
    {
        // Sets m_duringAnimation, so this runs at most once per test and the lists below are not
        // filled twice.
        m_duringAnimation = true;
        // With 4 strokes and 6 fences chosen, strokes 0..3 pair with fences 1..4 and fences 5 and
        // 6 go to the surplus list.
        if (m_selectedNum > m_getStrokeIst.Count)
        {
            for (int i = 1; i <= m_getStrokeIst.Count; i++)
            {
                m_getStrokeCountIst.Add(m_getStrokeIst[i - 1]);//正确的笔划素组
                m_getSelectFenceCountIst.Add(m_fenceIst[i]);//正确的栅栏数组
            }
            for (int i = m_getStrokeIst.Count + 1; i <= m_selectedNum; i++)
            {
                m_errorCountIst.Add(m_fenceIst[i]);//错误的栅栏组
            }
        }
        else
        {
            // With 4 strokes and 2 fences chosen, strokes 0 and 1 pair with fences 1 and 2 and
            // strokes 2 and 3 go to the surplus list; an equal count leaves it empty.
            for (int i = 1; i <= m_selectedNum; i++)
            {
                m_getStrokeCountIst.Add(m_getStrokeIst[i - 1]);//正确的笔划素组
                m_getSelectFenceCountIst.Add(m_fenceIst[i]);//正确的栅栏素组
            }
            for (int i = m_selectedNum; i < m_getStrokeIst.Count; i++)
            {
                m_errorCountIst.Add(m_getStrokeIst[i]);//多出的笔划数组
            }
        }

        // Fences past the selection shrink to zero over 0.5 s; iTween then calls Hide on this
        // object with the fence index to deactivate it.
        for (int i = m_selectedNum + 1; i < m_fenceIst.Count; i++)
        {
            //点击确认后，缩小隐藏栅栏
            iTween.ScaleTo(m_fenceIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", i, "oncompletetarget", this.gameObject));
        }
    }

    //隐藏栅栏
    void Hide(int I)
    {
        m_fenceIst[I].gameObject.SetActive(false);
    }

    //尝试移动分离
    void FifthInvoke()
    {
        // Same branching as the timed calls in ClickFence, but runs both steps at once.
        if (m_currentTestIsCorrect)
        {
            InvokeStartAI();
        }
        else
        {
            ErrorDot();
            InvokeStartAI();
        }
    }

    //错误数字位置判定
    private void ErrorDot()
    {
        // Puts the error row 1.5 to the right of the last matched fence, or 2 to the right of the
        // fence anchor if none matched. The height is ground top plus half the Enter height minus
        // 0.2: ground top -3 and height 2 give y -2.2.
        if (m_getSelectFenceCountIst.Count > 0)
        {
            m_errorGoalDot.transform.position = new Vector3(m_getSelectFenceCountIst[m_getSelectFenceCountIst.Count - 1].transform.position.x + 1.5f, m_greenGround.GetComponent<SpriteRenderer>().bounds.max.y + m_targetBorderY / 2 - 0.2f, 0f);
        }
        else
        {
            m_errorGoalDot.transform.position = new Vector3(m_selectFenceGoalDot.transform.position.x + 2f, m_greenGround.GetComponent<SpriteRenderer>().bounds.max.y + m_targetBorderY / 2 - 0.2f, 0f);
        }

    }

    //错误动画前
    private void ErrorStartAI()
    {
        // Too few fences: the surplus strokes line up through ClickAndStartErrorAI. Too many:
        // surplus fences show their Error look, pop in from 1.3 scale, slide to the error row
        // after 1 s, and Finish follows 1.5 s later.
        if (m_selectedNum < m_getStrokeIst.Count)
        {
            ClickAndStartErrorAI(m_errorCountIst, m_errorGoalDot);
        }
        else if (m_selectedNum > m_getStrokeIst.Count)
        {
            for (int i = 0; i < m_errorCountIst.Count; i++)
            {
                m_errorCountIst[i].transform.Find("FenceManager/Error").gameObject.SetActive(true);
                iTween.ScaleFrom(m_errorCountIst[i], iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
            }
            StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
            Invoke("Finish", 1.5f);
        }

    }

    //延迟后数字排列，画圈
    void InvokeStartAI()
    {
        // Runs on both correct and wrong commits; only the matched pairs move here.
        ClickAndStartAI(m_getStrokeCountIst, m_getSelectFenceCountIst);
    }

    //错误数字位置判定间距
    IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to)
    {
        // Waits 1 s, then spaces the items 1.5 apart from the anchor: anchor x 0.3 gives 0.3, 1.8
        // and 3.3.
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < Ist.Count; i++)
        {
            iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * 1.5f, "y", to.transform.position.y, "time", 1));
        }
    }

    //数字排列
    private void ClickAndStartAI(List<GameObject> Ist, List<GameObject> targetIst)
    {
        // Stroke i starts after 0.2*(i+1) s and turns opaque white 0.2 s earlier. With 3 strokes
        // the delays are 0.2, 0.4 and 0.6. Each stroke takes its fence's FenceManager position,
        // scale and rotation. targetIst must be at least as long as Ist, which holds because both
        // lists are filled in pairs.
        for (int i = 0; i < Ist.Count; i++)
        {
            m_delayMoveTime += 0.2f;
            if (i < Ist.Count - 1)
            {
                StartCoroutine(ColorChange(i, m_delayMoveTime - 0.2f));
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.Find("FenceManager").position, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeInOutBack));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", targetIst[i].transform.Find("FenceManager").localScale, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeInOutBack));
                iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.Find("FenceManager").eulerAngles, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeInOutBack));
                continue;
            }
            // Last stroke: the same tweens, but its rotation ends by calling delayEnd, so the
            // follow-up runs once after the last stroke lands.
            StartCoroutine(ColorChange(i, m_delayMoveTime - 0.2f));
            iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.Find("FenceManager").position, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeInOutBack));
            iTween.ScaleTo(Ist[i], iTween.Hash("scale", targetIst[i].transform.Find("FenceManager").localScale, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeInOutBack));
            iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.Find("FenceManager").eulerAngles, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeInOutBack, "oncomplete", "delayEnd", "oncompletetarget", this.gameObject));
        }
    }

    //错误数字排列
    private void ClickAndStartErrorAI(List<GameObject> Ist, GameObject to)
    {
        // Each surplus stroke starts 0.2 s after the one before and goes 1.5 further right, at the
        // fence anchor's height. Scale returns to 1 and rotation to zero, and each completion
        // reports its index.
        for (int i = 0; i < Ist.Count; i++)
        {
            m_errorelayMoveTime += 0.2f;
            StartCoroutine(ErrorChange(i, m_errorelayMoveTime - 0.2f));
            iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * 1.5f, "y", m_selectFenceGoalDot.transform.position.y, "time", 1, "delay", m_errorelayMoveTime, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(Ist[i], iTween.Hash("scale", Vector3.one, "time", 1, "delay", m_errorelayMoveTime, "easeType", iTween.EaseType.easeOutBack));
            iTween.RotateTo(Ist[i], iTween.Hash("rotation", Vector3.zero, "time", 1, "delay", m_errorelayMoveTime, "oncomplete", "ClickAndStartErrorAIAfter", "oncompleteparams", i, "oncompletetarget", this.gameObject));
        }
    }

    //错误数字排列后
    private void ClickAndStartErrorAIAfter(int I)
    {
        m_errorCountIst[I].transform.Find("Error").gameObject.SetActive(true);
        // All tweens last 1 s with rising delays, so the last index finishes last; only then does
        // the row slide to the error anchor and ErrorDelayEnd get scheduled.
        if (I >= m_errorCountIst.Count - 1)
        {
            StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
            Invoke("ErrorDelayEnd", 1.5f);
        }
    }

    //间距的变色
    IEnumerator ErrorChange(int I, float time)
    {
        yield return new WaitForSeconds(time);
        // Turns on the Error look when a surplus stroke's move starts; ClickAndStartErrorAIAfter
        // sets it again when the move ends.
        m_errorCountIst[I].transform.Find("Error").gameObject.SetActive(true);
    }

    //间距的变色
    IEnumerator ColorChange(int I, float time)
    {
        yield return new WaitForSeconds(time);
        // Sets the stroke to opaque white as its move begins.
        m_getStrokeCountIst[I].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    //有数字完成排列后播放动画
    private void delayEnd()
    {
        // Correct: Finish after 1 s. Wrong: the surplus animation runs, and it schedules Finish
        // itself.
        if (m_currentTestIsCorrect)
        {
            Invoke("Finish", 1f);
        }
        else
        {
            ErrorStartAI();
        }
    }

    //错误数字完成排列后播放动画
    private void ErrorDelayEnd()
    {
        // Scheduled 1.5 s after the error row starts moving, so Finish comes 2.5 s after the last
        // surplus stroke lands.
        Invoke("Finish", 1f);
    }

    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // Progress counts successes only; after the third of seven the bar receives 3/7, about
            // 0.43.
            m_currentTest++;
            float m_currentPercent = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(m_currentPercent);
        }
        else
        {
            UpdatePlayerOnSuccess();
            // On failure the centre light effect is shown at the error anchor.
            p_beaconMiddle.SetActive(true);//开启中心光效
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    //失败光效
    private void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_errorGoalDot.transform.transform.position;
    }

    //清空所有场景内生成物体
    void ClearALLTarget()
    {
        // Destroying the group also removes the clear button and fences, which are its children.
        if (m_fenceGroup != null)
        {
            Destroy(m_fenceGroup);
        }
        if (m_numberSticksNumTargetPackage != null)
        {
            Destroy(m_numberSticksNumTargetPackage);
        }
        // Also removes any leftover object named "NumTarget", the name given to every card
        // instance.
        if (GameObject.Find("NumTarget") != null)
        {
            Destroy(GameObject.Find("NumTarget"));
        }
        // The lists hold references into destroyed objects, so they are emptied before
        // BuildSectionUI refills them.
        m_fenceIst.Clear();
        m_getStrokeIst.Clear();
        m_getStrokeCountIst.Clear();
        m_getSelectFenceCountIst.Clear();
        m_errorCountIst.Clear();
    }

    //新测试
    protected override void NewTest()
    {
        // Resets per-test state but not m_currentTest, so the build shows the next card after a
        // success and the same card after a failure or redo.
        ClearALLTarget();
        m_selectedNum = 0;
        m_errorelayMoveTime = 0;
        m_delayMoveTime = 0;
        m_IsfenceClick = false;
        m_duringAnimation = false;
        BuildSectionUI();
    }
}
