/*
 * Runs a triangle-sorting question over five rounds. Start loads prefabs and draws all random data
 * once; BuildSectionUI builds the top clouds and the bottom row, and ShowTriangle slides the row
 * in. MouseActions turns a pick into a MyAnimation run, which tests the chosen triangle's angles,
 * parsed from its name, against the current round's rule. A correct pick moves the triangle into
 * the cloud and rebuilds the row for the next round; any wrong pick, or a correct pick in the
 * fifth round, ends the question through Finish. m_index, m_duringAnimation and m_controlRedo
 * carry the state between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FindTheCorrespondingTriangleManager : SectionManager
{
    //决定prefab
    private GameObject m_bg;                                 //头顶背景

    private GameObject m_top;                                 //头顶盛放云朵的容器

    /// <summary>
    /// Holds only the last triangle prefab instance created in a build; NewTest destroys it along
    /// with its container.
    /// </summary>
    private GameObject m_triangle;                       //自己指定的三角形

    private GameObject m_trianglePos;                 //生成三角形时需要的父容器

    private GameObject m_compare;                      //云朵上的对比三角

    /// <summary>
    /// On tablets, the triangle that got a "down" event. A later "up" on a triangle counts as a
    /// pick only while this is set, and leaving that same triangle clears it.
    /// </summary>
    private GameObject m_iosObj;

    //素材
    private Sprite m_BGPrefab;                          //Background素材

    private GameObject m_bgPrefab;                       //头顶背景

    private GameObject m_topPrefab;                      //头顶顶部容器

    private GameObject m_trianglePrefab;                //三角形

    private GameObject m_trianglePosPrefab;           //三角形位置容器

    private GameObject m_comparePrefab;                 //云朵样式的比较三角

    //游戏逻辑
    private int m_currentTest;                              //当前测试题号

    /// <summary>
    /// This 7 is replaced by 1 in InitGameVariables, so Finish computes progress against 1.
    /// </summary>
    private int m_maxTest = 7;                               //最大测试数

    private bool m_currentTestIsCorrect;                //当前题目是否答对

    private bool m_duringAnimation;                     //是否处于动画状态

    private int m_currentLevel;                            //当前难度

    /// <summary>
    /// Holds the visible variant child of each triangle instance, not the instance root, because
    /// the mouse events come from those children. The list index equals the slot number.
    /// </summary>
    private List<GameObject> m_triangleList = new List<GameObject>();

    //触发各种单击限制的状态变量
    private bool m_controlRedo;                          //重做的控制

    //随机变量
    private List<Vector3>[] m_trianglePosList;       //多难度，三角形在底部的位置

    /// <summary>
    /// Only element 0 is built. It has five entries, one variant per slot, and the same entries
    /// serve every round.
    /// </summary>
    private List<int>[] m_triangleNumList;           //多难度，每题三角形的编号

    /// <summary>
    /// Element 0 lists five distinct top child indices, one per round. Each value is both the top
    /// child's name and the rule case in MyAnimation.
    /// </summary>
    private List<int>[] m_topTriangleNum;             //多难度，每题对应顶部三角形的编号

    /// <summary>
    /// Current round, from 0 to 4. It selects the row in m_trianglePosList and the entry in
    /// m_topTriangleNum[0].
    /// </summary>
    private int m_index;                                  //当前三角形序号

    /// <summary>
    /// Assets load before LoadFont and InitGameVariables, because both read the prefabs.
    /// BuildSectionUI comes last, because it reads the random lists.
    /// </summary>
    void Start()
    {
        BuildCommonUI();

        LoadAssetBundle();

        LoadFont();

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
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section6");
        m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Bg");
        m_topPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Top");
        m_trianglePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Triangle");
        m_trianglePosPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_TrianglePos");
        m_comparePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Compare");
    }

    //加字体
    protected void LoadFont()
    {
        Font tempFont = ResourceManager.Instance.defaultChineseFont;
        // Writes into the prefab asset itself, so every later Instantiate of the top gets the
        // font. Children must be named "0" up to childCount-1, and each needs a Text child with a
        // TextMesh and a MeshRenderer.
        for (int i = 0; i < m_topPrefab.transform.childCount; i++)
        {
            m_topPrefab.transform.Find(i + "/Text").GetComponent<TextMesh>().font = tempFont;
            m_topPrefab.transform.Find(i + "/Text").GetComponent<MeshRenderer>().material = tempFont.material;
        }
    }

    //初始化本节课程的所有变量
    protected override void InitGameVariables()
    {
        //获取难度信息
        m_currentLevel = GameController.Instance.currentLevel;

        m_maxTest = 1;
        m_trianglePosList = new List<Vector3>[5];
        // With m_maxTest at 1, these per-level arrays have one element each.
        m_triangleNumList = new List<int>[m_maxTest];
        m_topTriangleNum = new List<int>[m_maxTest];
        int temp = 0;

        m_triangleNumList[0] = new List<int>();
        m_topTriangleNum[0] = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            m_trianglePosList[i] = new List<Vector3>();
            for (int j = 0; j < 5; j++)
            {
                // Positions are drawn by child name and redrawn while the world position is
                // already in the row. The prefab therefore needs at least five children at
                // distinct positions, or this loop never exits.
                temp = UnityEngine.Random.Range(0, m_trianglePosPrefab.transform.childCount);
                while (m_trianglePosList[i].Contains(m_trianglePosPrefab.transform.Find(temp.ToString()).position))
                {
                    temp = UnityEngine.Random.Range(0, m_trianglePosPrefab.transform.childCount);
                }

                m_trianglePosList[i].Add(m_trianglePosPrefab.transform.Find(temp.ToString()).position);
            }

            // The variant is picked among the children of triangle prefab child i. It is picked
            // once per slot, not per round, so across rounds the shapes repeat and only their
            // positions change.
            temp = UnityEngine.Random.Range(0, m_trianglePrefab.transform.Find(i.ToString()).childCount);
            m_triangleNumList[0].Add(temp);
            temp = UnityEngine.Random.Range(0, m_topPrefab.transform.childCount);
            // Redraws until the index is unused, giving five distinct categories. The top prefab
            // needs at least five children for this to end.
            while (m_topTriangleNum[0].Contains(temp))
            {
                temp = UnityEngine.Random.Range(0, m_topPrefab.transform.childCount);
            }

            m_topTriangleNum[0].Add(temp);
        }
    }

    //生成Section UI
    protected override void BuildSectionUI()
    {
        //背景
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.95f, 0.0f);

        //头顶背景
        m_bg = Instantiate(m_bgPrefab);
        m_bg.name = "Bg";

        //头顶容器
        m_top = Instantiate(m_topPrefab);
        m_top.name = "Top";
        // Marks the current round's category: its Yellow child is shown and its label turns black.
        m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Yellow").gameObject.SetActive(true);
        m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Text").GetComponent<TextMesh>().color = Color.black;

        //三角形父容器
        m_trianglePos = Instantiate(m_trianglePosPrefab);
        m_trianglePos.name = "TrianglePos";
        // Each slot instantiates the whole triangle prefab but shows only the chosen variant under
        // child i. Collider and OnMouseAction start disabled, so nothing can be clicked until
        // ShowTriangle finishes the slide.
        for (int i = 0; i < m_triangleNumList[0].Count; i++)
        {
            m_triangle = Instantiate(m_trianglePrefab);
            m_triangle.name = i.ToString();
            m_triangle.transform.Find(i.ToString()).GetChild(m_triangleNumList[0][i]).gameObject.SetActive(true);
            m_triangle.transform.Find(i.ToString()).GetChild(m_triangleNumList[0][i]).GetComponent<PolygonCollider2D>().enabled = false;
            m_triangle.transform.Find(i.ToString()).GetChild(m_triangleNumList[0][i]).GetComponent<OnMouseAction>().enabled = false;
            // The position is set in world space before parenting. SetParent keeps world position,
            // so moving the container afterwards shifts all five triangles by the same offset.
            m_triangle.transform.position = m_trianglePosList[m_index][i];
            m_triangle.transform.SetParent(m_trianglePos.transform);

            m_triangleList.Add(m_triangle.transform.Find(i.ToString()).GetChild(m_triangleNumList[0][i]).gameObject);
        }

        // The container starts at x = -16, and ShowTriangle slides it to x = 0.
        m_trianglePos.transform.position = new Vector3(-16f, m_trianglePos.transform.position.y, 0);

        //云朵中的三角形
        string m_str = string.Empty;
        // Each compare child's name is split on underscores, and its first three parts are read as
        // angles A, B, C. A copy goes into every cloud whose rule it meets: 0 for B==C, 1 for all
        // equal, 2 for A<90, 3 for A>90, 4 for A==90. For example, 100, 40, 40 lands in clouds 0
        // and 3. Copies keep the full name, which MyAnimation looks up.
        for (int i = 0; i < m_comparePrefab.transform.childCount; i++)
        {
            m_str = m_comparePrefab.transform.GetChild(i).name;
            string[] m_split = m_str.Split('_');
            float A = float.Parse(m_split[0]);
            float B = float.Parse(m_split[1]);
            float C = float.Parse(m_split[2]);
            if (B == C)
            {
                m_compare = Instantiate(m_comparePrefab.transform.GetChild(i).gameObject);
                m_compare.name = m_str;
                m_compare.transform.localScale = new Vector3(-1, 1, 1);
                m_compare.transform.position = m_top.transform.Find("0/Cloud").position;
                m_compare.transform.SetParent(m_top.transform.Find("0/Cloud"));
            }

            if (A == B && A == C)
            {
                m_compare = Instantiate(m_comparePrefab.transform.GetChild(i).gameObject);
                m_compare.name = m_str;
                m_compare.transform.localScale = new Vector3(-1, 1, 1);
                m_compare.transform.position = m_top.transform.Find("1/Cloud").position;
                m_compare.transform.SetParent(m_top.transform.Find("1/Cloud"));
            }

            if (A < 90)
            {
                m_compare = Instantiate(m_comparePrefab.transform.GetChild(i).gameObject);
                m_compare.name = m_str;
                m_compare.transform.localScale = new Vector3(-1, 1, 1);
                m_compare.transform.position = m_top.transform.Find("2/Cloud").position;
                m_compare.transform.SetParent(m_top.transform.Find("2/Cloud"));
            }

            if (A > 90)
            {
                m_compare = Instantiate(m_comparePrefab.transform.GetChild(i).gameObject);
                m_compare.name = m_str;
                m_compare.transform.localScale = new Vector3(-1, 1, 1);
                m_compare.transform.position = m_top.transform.Find("3/Cloud").position;
                m_compare.transform.SetParent(m_top.transform.Find("3/Cloud"));
            }

            if (A == 90)
            {
                m_compare = Instantiate(m_comparePrefab.transform.GetChild(i).gameObject);
                m_compare.name = m_str;
                m_compare.transform.localScale = new Vector3(-1, 1, 1);
                m_compare.transform.position = m_top.transform.Find("4/Cloud").position;
                m_compare.transform.SetParent(m_top.transform.Find("4/Cloud"));
            }
        }

        StartCoroutine(ShowTriangle());
    }

    //鼠标事件
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While a pick is animating, every input is ignored, including the base buttons.
        if (m_duringAnimation)
        {
            return;
        }

        // m_controlRedo is true during the slide-in and from a pick until the next round. During
        // that time, the return, info and gold buttons are swallowed before the base sees them.
        if (m_controlRedo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        base.MouseActions(sender, eventString);

        // Checked after base.MouseActions, so the base handles each event first and can then stop
        // triangle handling.
        if (p_blocked)
        {
            return;
        }

        // Redo needs "down" with m_controlRedo off, so it cannot restart the question during a
        // slide or a pick.
        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }

        for (int i = 0; i < m_triangleList.Count; i++)
        {
            // Desktop hover shows the Enter highlight. Tablets skip it and show the highlight on
            // "down" instead.
            if (sender == m_triangleList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                m_triangleList[i].transform.Find("Enter").gameObject.SetActive(true);
            }

            if (sender == m_triangleList[i] && eventString == "exit")
            {
                m_triangleList[i].transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }

            if (ResourceManager.Instance.isTablet && sender == m_triangleList[i] && eventString == "down")
            {
                m_triangleList[i].transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            // A pick happens on "down" on desktop, or on tablets on "up" while m_iosObj is set
            // (Unity's bool check: not null and not destroyed). Setting both flags first stops
            // later events from starting a second animation. All other variants are hidden.
            if ((!ResourceManager.Instance.isTablet && sender == m_triangleList[i] && eventString == "down")
                || (ResourceManager.Instance.isTablet && sender == m_triangleList[i] && eventString == "up" && m_iosObj))
            {
                m_duringAnimation = true;
                m_controlRedo = true;
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }

                for (int j = 0; j < m_triangleList.Count; j++)
                {
                    if (j != i)
                    {
                        m_triangleList[j].SetActive(false);
                    }
                }

                StartCoroutine(MyAnimation(i));
            }
        }
    }

    //重做
    private void RedoCurrentTest()
    {
        // The answer counts as not correct. NewTest rebuilds from the same random lists, since
        // InitGameVariables is not called again, so the same rounds replay from round 0.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    //初始化本节课程某一题目所用到的变量
    protected override void NewTest()
    {
        // Destroying m_top also removes triangles moved into clouds in earlier rounds, since they
        // were parented there.
        Destroy(m_bg);
        Destroy(m_top);
        Destroy(m_triangle);
        Destroy(m_trianglePos);

        m_triangleList.Clear();
        m_duringAnimation = false;
        m_controlRedo = false;
        // Reset before BuildSectionUI, which reads the row and the category by this index.
        m_index = 0;

        BuildSectionUI();
    }

    //处理 玩家失败对应的调用
    private void UpdatePlayerOnFailure()
    {
        // A private method with the base's name. Finish calls this one, and it forwards to the
        // base.
        base.UpdatePlayerOnFailure();
    }

    //结算
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // With m_maxTest at 1, the first correct finish gives 1 / 1 = 1.0.
            float percent = m_currentTest / (float)m_maxTest;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    //等待一秒，一次答题结束
    private IEnumerator WaitOnFailure()
    {
        // Waits one second, then calls OnTestFinished.
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    //展示三角形
    private IEnumerator ShowTriangle()
    {
        // The flag stays on during the slide. The 0.81 s wait is slightly longer than the 0.8 s
        // tween, so colliders are enabled only once the container is at x = 0.
        m_controlRedo = true;
        iTween.MoveTo(m_trianglePos, iTween.Hash("x", 0, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.81f);

        for (int i = 0; i < m_triangleList.Count; i++)
        {
            m_triangleList[i].GetComponent<PolygonCollider2D>().enabled = true;
            m_triangleList[i].GetComponent<OnMouseAction>().enabled = true;
        }

        m_controlRedo = false;
    }

    //三角形动画部分
    private IEnumerator MyAnimation(int m_para)
    {
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_triangleList[m_para], iTween.Hash("x", 0, "y", 0, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.51f);

        //计算三角形的三个角的大小
        string m_str = m_triangleList[m_para].name;
        string[] m_split = m_str.Split('_');
        float A = float.Parse(m_split[0]);
        float B = float.Parse(m_split[1]);
        float C = float.Parse(m_split[2]);
        float m_scaleX = float.Parse(m_split[4]);
        Vector3 m_scale = new Vector3(m_scaleX, m_scaleX, 1f);

        //判断点击的结果
        bool m_flag = false;
        // Uses the same five rules as the cloud filling, keyed by the current round's category.
        // With 100, 40, 40, cases 0 and 3 set the flag and 1, 2 and 4 do not. Any other value
        // leaves it false.
        switch (m_topTriangleNum[0][m_index])
        {
            case 0:
                if (B == C)
                {
                    m_flag = true;
                }
                break;
            case 1:
                if (A == B && A == C)
                {
                    m_flag = true;
                }
                break;
            case 2:
                if (A < 90f)
                {
                    m_flag = true;
                }
                break;
            case 3:
                if (A > 90f)
                {
                    m_flag = true;
                }
                break;
            case 4:
                if (A == 90f)
                {
                    m_flag = true;
                }
                break;
        }

        // Scaling the cloud's x to 0 and then to -1, in two 0.5 s tweens, flips it. The compare
        // copy is shown between the two halves.
        iTween.ScaleTo(m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud").gameObject,
            iTween.Hash("x", 0, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        // The key drops the fifth part, so the compare copy must be named with exactly these four
        // parts and must have been copied into this cloud by BuildSectionUI. Otherwise Find
        // returns null.
        m_str = m_split[0] + "_" + m_split[1] + "_" + m_split[2] + "_" + m_split[3];
        if (m_flag)
        {
            //展示当前答案比较三角
            m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud/" + m_str).gameObject.SetActive(true);
            iTween.ScaleTo(m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud").gameObject,
                iTween.Hash("x", -1, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.6f);

            //当前答案比较三角飞出
            iTween.MoveTo(m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud/" + m_str).gameObject,
                iTween.Hash("x", 0, "y", 0, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.85f);

            //当前三角重新缩放，恢复原大小
            iTween.ScaleTo(m_triangleList[m_para], iTween.Hash("x", m_scale.x, "y", m_scale.y, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.6f);


            //隐藏当前答案比较三角
            m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud/" + m_str).gameObject.SetActive(false);


            //修改当前三角的Order排序
            m_triangleList[m_para].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 5;


            //当前三角进入云朵
            iTween.MoveTo(m_triangleList[m_para],
                iTween.Hash("position", m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud").position, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.81f);
            // Reparenting before Destroy(m_trianglePos) below keeps this variant alive. It stays
            // in the cloud until the top is destroyed.
            m_triangleList[m_para].transform.SetParent(m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud"));

            //隐藏问号
            m_top.transform.Find(m_topTriangleNum[0][m_index].ToString()).GetComponent<SpriteRenderer>().enabled = false;
            m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Yellow").gameObject.SetActive(false);
            m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Purple").gameObject.SetActive(true);

            //当前题答完，移动到下一题
            if (m_index < 4)
            {
                //下一题初始化
                m_duringAnimation = false;
                m_controlRedo = false;

                // Rounds 0 to 3 advance here. After round 3, m_index becomes 4 and one more row is
                // built; a correct pick in that round goes to the else branch.
                m_index++;

                // Only the bottom row is rebuilt. The top and its clouds stay, so triangles placed
                // in earlier rounds remain visible. The build mirrors BuildSectionUI but reads the
                // new row of positions.
                Destroy(m_triangle);
                Destroy(m_trianglePos);

                m_triangleList.Clear();

                //头顶
                m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Yellow").gameObject.SetActive(true);
                m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Text").GetComponent<TextMesh>().color = Color.black;

                //三角形父容器
                m_trianglePos = Instantiate(m_trianglePosPrefab);
                m_trianglePos.name = "TrianglePos";
                for (int i = 0; i < m_triangleNumList[0].Count; i++)
                {
                    m_triangle = Instantiate(m_trianglePrefab);
                    m_triangle.name = i.ToString();
                    m_triangle.transform.Find(i.ToString()).GetChild(m_triangleNumList[0][i]).gameObject.SetActive(true);
                    m_triangle.transform.Find(i.ToString()).GetChild(m_triangleNumList[0][i]).GetComponent<PolygonCollider2D>().enabled = false;
                    m_triangle.transform.Find(i.ToString()).GetChild(m_triangleNumList[0][i]).GetComponent<OnMouseAction>().enabled = false;
                    m_triangle.transform.position = m_trianglePosList[m_index][i];
                    m_triangle.transform.SetParent(m_trianglePos.transform);

                    m_triangleList.Add(m_triangle.transform.Find(i.ToString()).GetChild(m_triangleNumList[0][i]).gameObject);
                }

                m_trianglePos.transform.position = new Vector3(-16f, m_trianglePos.transform.position.y, 0);

                StartCoroutine(ShowTriangle());
            }
            else
            {
                //该题已全部答完
                m_currentTestIsCorrect = true;
                // Reached only after all five rounds are answered correctly.
                Finish();
            }
        }
        else
        {
            //点击错误，展示云朵中的一个比较三角
            int m_temp = UnityEngine.Random.Range(0, m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud").childCount);
            m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud").GetChild(m_temp).gameObject.SetActive(true);
            iTween.ScaleTo(m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud").gameObject,
                iTween.Hash("x", -1, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.6f);

            //比较三角重新飞出，三角掉下去
            iTween.MoveTo(m_top.transform.Find(m_topTriangleNum[0][m_index] + "/Cloud").GetChild(m_temp).gameObject,
                iTween.Hash("x", 0, "y", 0, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.85f);
            iTween.ScaleTo(m_triangleList[m_para], iTween.Hash("x", m_scale.x, "y", m_scale.y, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.51f);
            m_triangleList[m_para].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 5;
            // Instead of entering the cloud, the chosen triangle drops to y = -5.2.
            iTween.MoveTo(m_triangleList[m_para], iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.8f);

            //小恐龙移动到错误的三角上
            m_currentTestIsCorrect = false;
            // The x is the triangle's x, minus half its sprite width, plus 0.5. For x = 2 and
            // width 3, that is 2 - 1.5 + 0.5 = 1.0. y and z are 0.
            p_beaconMiddle.transform.position = new Vector3(m_triangleList[m_para].transform.position.x - m_triangleList[m_para].GetComponent<SpriteRenderer>().bounds.size.x * 0.5f + 0.5f, 0, 0);

            // One wrong pick ends the question through Finish's failure branch. m_duringAnimation
            // is still true at this point.
            Finish();
        }
    }
}
