/*
 * Runs a counting exercise with seven tests, where a number's strokes are matched one-to-one
 * against a row of objects. Start loads prefabs from the asset bundle, builds the static scene,
 * pre-draws every test's random data, and then builds the current test. MouseActions is fed by the
 * base class. Committing a choice (a count of objects, or one of nine number buttons) splits the
 * strokes and objects into paired and error lists. Chained iTween callbacks, Invoke timers and
 * coroutines then animate the pairing, then any error, and end in Finish, which updates the status
 * bar. NewTest clears every per-test list and rebuilds the same way; m_duringAnimation blocks
 * input from commit until NewTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Levels 0 and 2 show a number and let the player choose how many objects (or the "0" button) to
/// take. Levels 1, 3 and 4 lay out a fixed number of objects and let the player choose one of nine
/// number buttons. Level 4 differs from level 3 only in a shuffled button order, and level 1 from
/// level 3 only in when the number animation plays.
/// </summary>
public class NumbersToTenNumberObjectsManager : SectionManager
{
    //custom prefabs:
    private GameObject m_numberObjectsFunctionGotPrefab;
    private GameObject m_numberObjectsObjectTargetPackagePrefab;
    private GameObject m_numberObjectsObjectTargetTweenPackagePrefab;
    private GameObject m_numberObjectsNumTargetPackagePrefab;
    private GameObject m_numberObjectsNumTargetTweenPackagePrefab;
    private GameObject m_numberObjectsButtonPrefab;
    private GameObject m_numberObjectsButtonCancePrefab;

    /// <summary>
    /// Last sender of a mouse event, other than the confirm button. Because the confirm button does
    /// not overwrite it, a tablet confirm acts on the object previewed before it.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Number button chosen in levels 1, 3 and 4; TargetShow deactivates it and HideBtn keeps it
    /// out of the hiding loop.
    /// </summary>
    private GameObject m_receivebuttonName;
    /// <summary>
    /// The NumTarget child of the chosen button; TargetShow detaches it and flies it to the number
    /// dot, where it becomes the number that DelayShow works on.
    /// </summary>
    private GameObject m_receiveNumTarget;

    /// <summary>
    /// Tablet only: set on "down" over a number button and acted on at "up", so a press that leaves
    /// the button (which clears it) commits nothing.
    /// </summary>
    private bool m_IsSelectButtonClick;

    /// <summary>
    /// Both indexes use 10000 as a "not found" marker, checked after the name search in
    /// InitFramesTween.
    /// </summary>
    private int m_targetTweenIndex;
    private int m_spriteTweenIndex;

    /// <summary>
    /// Parsed from the clicked object's name: a count of objects in levels 0/2, or a button's
    /// number in levels 1/3/4; the "0" button gives 0.
    /// </summary>
    private int m_selectedNum;//要给玩家触发的数字

    /// <summary>
    /// Also the size of the per-test arrays; the status bar shows m_currentTest / m_maxTest.
    /// </summary>
    private int m_maxTest = 7;//关卡个数

    //环境prefab
    private GameObject m_NumberObjectsTablePrefab;
    private GameObject m_NumberObjectsGreenGroundPrefab;
    private GameObject m_NumberObjectsGroundPrefab;
    private GameObject m_NumberObjectsGround;
    private GameObject m_NumberObjectsTable;
    private GameObject m_NumberObjectsGreenGround;

    //自定义操作物体
    private GameObject m_numberObjectsButtonCance;//无按钮交互操作
    private GameObject m_numberObjectsButton;//按键操作
    private GameObject m_numberObjectsFunctionGot;
    private GameObject m_numberObjectsObjectTargetPackage;
    private GameObject m_numberObjectsObjectTargetTweenPackage;
    private GameObject m_numberObjectsNumTargetPackage;
    private GameObject m_numberObjectsNumTargetTweenPackage;
    private GameObject m_target;
    private GameObject m_targetGroup;
    private GameObject m_buttonGroup;

    //星星提示种类
    private GameObject m_waitInitStroke;
    /// <summary>
    /// Number object that DelayShow just revealed, kept so TempDelayHide can hide its "Number"
    /// child 0.1 s later.
    /// </summary>
    private GameObject m_tempNumState;

    //初始化数组列表
    private List<GameObject> m_buttonIst = new List<GameObject>();
    /// <summary>
    /// Index 0 is the "0" button and index k holds the object named k. The highlight, pairing and
    /// hiding loops all rely on that index equalling the name.
    /// </summary>
    private List<GameObject> m_targetIst = new List<GameObject>();//目标物体长度为10物体
    private List<GameObject> m_tempTweenIst = new List<GameObject>();
    private List<GameObject> m_tempStrokeTweenIst = new List<GameObject>();
    private List<GameObject> m_tempStrokeIst = new List<GameObject>();
    /// <summary>
    /// Child j of the number package is the one shown for the number j+1, as InitNumButton's naming
    /// shows.
    /// </summary>
    private List<GameObject> m_NumTargetPackageIst = new List<GameObject>();
    private List<GameObject> m_NumTargetTweenPackageIst = new List<GameObject>();
    private List<GameObject> m_ObjectTargetPackageIst = new List<GameObject>();
    private List<GameObject> m_ObjectTargetTweenPackageIst = new List<GameObject>();
    /// <summary>
    /// Stroke markers of the number in play, one per child of its "Stroke" node. Levels 0/2 fill
    /// this in InitNumTarget, levels 1/3/4 in HideBtn.
    /// </summary>
    private List<GameObject> m_getStrokeIst = new List<GameObject>();
    /// <summary>
    /// These two lists are filled together and stay the same length: stroke k is animated onto
    /// object k by ClickAndStartAI.
    /// </summary>
    private List<GameObject> m_getStrokeCountIst = new List<GameObject>();
    private List<GameObject> m_getSelectTargetCountIst = new List<GameObject>();
    /// <summary>
    /// Unmatched strokes or unmatched objects of the current attempt; the attempt counts as correct
    /// only while this is empty.
    /// </summary>
    private List<GameObject> m_errorCountIst = new List<GameObject>();


    //场景中数对应点对象
    private GameObject m_selectButtonGoalDot;
    private GameObject m_selectTargetGoalDot;
    private GameObject m_numberGoalDot;
    private GameObject m_errorGoalDot;


    //选择rim色
    private Color32 m_ButtonRimColor = new Color32(15, 97, 145, 255);

    //物体之间距离
    private float m_distance = 1.5f;

    //物体位移所需时间
    private float m_errorelayMoveTime;
    private float m_delayMoveTime;

    private int m_currentLevel;//当前关卡等级
    private int m_currentTest;//当前测试等级
    private bool m_currentTestIsCorrect;

    //操作锁
    private bool m_duringAnimation;

    //随机选择卡片或数字按钮
    private bool m_IsTargetClick;
    private bool m_IsButtonClick;

    //随机产生十以内数
    int[] m_objectNumbers;
    int[] m_spriteTypes;
    /// <summary>
    /// Per test, the number-package index shown on each of the nine buttons; levels 0 and 2 leave
    /// the entries null because they build no buttons.
    /// </summary>
    List<int>[] m_btnTexts;
    private int m_objectNumbersTemp;
    private int m_spriteTypesTemp;

    //随机数目标名称
    private string m_InitTargetName;


    //背景prefab
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;



    /// <summary>
    /// The order matters: the prefabs must load before InitBackGround copies their children, and
    /// those child lists set the random ranges used in InitGameVariables. m_currentTest must be 0
    /// before BuildSectionUI so InitPritAndAllDot looks up the dots.
    /// </summary>
    private void Start()
    {
        //Instantiate and Init HUDText and Buttons
        BuildCommonUI();

        m_currentTest = 0;

        LoadAssetBundle();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    private void Update()
    {
    }


    /// <summary>
    /// p_assetBundle comes from the base class; every asset here is fetched by its fixed name.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_NumberObjectsGroundPrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsGround");

        m_numberObjectsButtonPrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsButton");

        m_numberObjectsButtonCancePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsButtonCance");

        m_numberObjectsFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsFunctionGot");

        m_numberObjectsObjectTargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsObjectTargetPackage");
        m_numberObjectsObjectTargetTweenPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsObjectTargetTweenPackage");
        m_numberObjectsNumTargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsNumTargetPackage");
        m_numberObjectsNumTargetTweenPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsNumTargetTweenPackage");

        m_NumberObjectsTablePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsTable");
        m_NumberObjectsGreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjectsGreenGround");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_16");
    }

    /// <summary>
    /// Reuses the scene object named "Background" and swaps in the prefab's sprite. An optional
    /// "Top" child becomes a separate overlay drawn at sorting order 90, above the scene objects
    /// that use order 20.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {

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

            // Puts the overlay's top edge at local y 6; with extents.y = 1 the centre goes to y 5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    //部分模块背景变化
    private void InitBackGround()
    {
        // i2 = 6 is the top edge used throughout; the status bar is hung so its top touches y 6.
        ChangeBackGround(m_BackGroundPrefab);

        float i1 = 0;

        float i2 = 6;

        p_statusBar.transform.position = new Vector3(i1, i2 - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);


        // Fills the package lists from the prefab children; InitGameVariables draws its random
        // indices from the lengths of these lists.
        foreach (Transform child in m_numberObjectsNumTargetPackagePrefab.transform)
        {
            m_NumTargetPackageIst.Add(child.gameObject);
        }
        foreach (Transform child in m_numberObjectsNumTargetTweenPackagePrefab.transform)
        {
            m_NumTargetTweenPackageIst.Add(child.gameObject);
        }

        foreach (Transform child in m_numberObjectsObjectTargetPackagePrefab.transform)
        {
            m_ObjectTargetPackageIst.Add(child.gameObject);
        }
        foreach (Transform child in m_numberObjectsObjectTargetTweenPackagePrefab.transform)
        {
            m_ObjectTargetTweenPackageIst.Add(child.gameObject);
        }

        m_NumberObjectsGround = Instantiate(m_NumberObjectsGroundPrefab);
        m_NumberObjectsGround.name = "Ground";
        m_NumberObjectsGround.transform.localScale = Vector3.one;
        // Centring at -6 plus half the height puts the ground's bottom edge at y -6, mirroring the
        // status bar at the top.
        m_NumberObjectsGround.transform.position = new Vector3(0, -i2 + m_NumberObjectsGround.GetComponent<Renderer>().bounds.extents.y, 0);


        m_NumberObjectsTable = Instantiate(m_NumberObjectsTablePrefab);
        m_NumberObjectsTable.name = "Table";
        m_NumberObjectsTable.transform.localScale = Vector3.one;
        // The table rests 0.3 above the ground's top edge; the green ground on the next object
        // sits directly on it.
        m_NumberObjectsTable.transform.position = new Vector3(0, m_NumberObjectsGround.GetComponent<Renderer>().bounds.max.y + m_NumberObjectsTable.GetComponent<Renderer>().bounds.extents.y + 0.3f, 0);


        m_NumberObjectsGreenGround = Instantiate(m_NumberObjectsGreenGroundPrefab);
        m_NumberObjectsGreenGround.name = "GreenGround";
        m_NumberObjectsGreenGround.transform.localScale = Vector3.one;
        m_NumberObjectsGreenGround.transform.position = new Vector3(0, m_NumberObjectsGround.GetComponent<Renderer>().bounds.max.y + m_NumberObjectsGreenGround.GetComponent<Renderer>().bounds.extents.y, 0);

        // Holder of the four goal dots, placed at the origin so their local positions equal world
        // positions.
        m_numberObjectsFunctionGot = Instantiate(m_numberObjectsFunctionGotPrefab);
        m_numberObjectsFunctionGot.name = "NumberObjectsFunctionGot";
        m_numberObjectsFunctionGot.transform.position = Vector3.zero;

    }

    //游戏开始之前需要初始化的
    protected override void InitGameVariables()
    {
        //重新按照GameController.cs控制的难度分类
        m_currentLevel = GameController.Instance.currentLevel;

        m_objectNumbers = new int[m_maxTest];
        m_spriteTypes = new int[m_maxTest];
        m_btnTexts = new List<int>[m_maxTest];

        bool judge1 = false;
        bool judge2 = false;

        for (int i = 0; i < m_maxTest; i++)
        {
            judge1 = true;
            while (judge1)
            {
                // Random.Range(int, int) excludes its upper bound. Levels 0 and 1 start at index
                // 5, the number 6, while levels 2 to 4 may draw any package.
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    m_objectNumbersTemp = Random.Range(5, m_NumTargetPackageIst.Count);
                }
                else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
                {
                    m_objectNumbersTemp = Random.Range(0, m_NumTargetPackageIst.Count);
                }

                if (i == 0)
                {
                    m_objectNumbers[i] = m_objectNumbersTemp;

                    judge1 = false;
                }
                else
                {
                    if (m_objectNumbers[i - 1] != m_objectNumbersTemp)
                    {
                        m_objectNumbers[i] = m_objectNumbersTemp;

                        judge1 = false;
                    }
                }
            }

            judge2 = true;
            while (judge2)
            {
                m_spriteTypesTemp = Random.Range(0, m_ObjectTargetPackageIst.Count);

                if (i == 0)
                {
                    m_spriteTypes[i] = m_spriteTypesTemp;

                    judge2 = false;
                }
                else
                {
                    if (m_spriteTypes[i - 1] != m_spriteTypesTemp)
                    {
                        m_spriteTypes[i] = m_spriteTypesTemp;

                        judge2 = false;
                    }
                }
            }

            // Levels 1 and 3 keep the buttons in order, indices 0..8, so they read 1..9 from left
            // to right.
            if (m_currentLevel == 1 || m_currentLevel == 3)
            {
                m_btnTexts[i] = new List<int>();

                for (int j = 0; j < 9; j++)
                {
                    m_btnTexts[i].Add(j);
                }
            }
            else if (m_currentLevel == 4)
            {
                // Level 4 builds a random order of 0..8 by rejection: a drawn value is kept only
                // if absent, and the loop ends once all nine distinct values are present.
                m_btnTexts[i] = new List<int>();

                while (m_btnTexts[i].Count < 9)
                {
                    int tempBtnTexts = Random.Range(0, 9);

                    if (m_btnTexts[i].Count == 0)
                    {
                        m_btnTexts[i].Add(tempBtnTexts);
                    }
                    else
                    {
                        bool haveSame = false;

                        for (int j = 0; j < m_btnTexts[i].Count; j++)
                        {
                            if (tempBtnTexts == m_btnTexts[i][j])
                            {
                                haveSame = true;
                            }
                        }

                        if (!haveSame)
                        {
                            m_btnTexts[i].Add(tempBtnTexts);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// On test 0 the dots are looked up by name; every build then resets three of them.
    /// m_errorGoalDot is positioned later by ErrorDot.
    /// </summary>
    private void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_selectButtonGoalDot = m_numberObjectsFunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_selectTargetGoalDot = m_numberObjectsFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_numberGoalDot = m_numberObjectsFunctionGot.transform.Find("NumberGoalDot").gameObject;
            m_errorGoalDot = m_numberObjectsFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }

        m_selectButtonGoalDot.transform.localPosition = new Vector3(-6, 3.5f, 0);
        m_selectTargetGoalDot.transform.localPosition = new Vector3(-7.5f, -1.6f, 0);
        m_numberGoalDot.transform.localPosition = new Vector3(0, 3.5f, 0);

    }

    ////物体光环prefab
    private void InitFramesTween()
    {
        m_waitInitStroke = m_ObjectTargetPackageIst[m_spriteTypes[m_currentTest]];

        m_spriteTweenIndex = 10000;

        m_tempStrokeTweenIst.Clear();

        for (int i = 0; i < m_ObjectTargetTweenPackageIst.Count; i++)
        {
            // If several packages match, the last one wins.
            if (m_ObjectTargetTweenPackageIst[i].name.Equals(m_waitInitStroke.name + "Tween"))
            {
                m_spriteTweenIndex = i;
            }
        }

        if (m_spriteTweenIndex == 10000)
        {
            Debug.LogError("未超找到对应动画帧，请查看物体名称是否对应！！！");
        }
        else
        {
            foreach (Transform child in m_ObjectTargetTweenPackageIst[m_spriteTweenIndex].transform)
            {
                m_tempStrokeTweenIst.Add(child.gameObject);
            }
        }

        //行间距动画Sprite
        for (int i = 0; i < m_NumTargetPackageIst.Count; i++)
        {
            m_tempStrokeIst.Clear();

            foreach (Transform child in m_NumTargetPackageIst[i].transform.Find("Stroke"))
            {
                m_tempStrokeIst.Add(child.gameObject);
            }

            for(int j=0;j< m_tempStrokeIst.Count; j++)
            {
                // Each stroke has a child per object type. The one matching the current type gets
                // a one-cycle, 8 fps animator with the type's frames, so strokes animate in the
                // look of the current objects.
                m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.AddComponent<SpriteAnimator>();

                m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_tempStrokeTweenIst.Count];

                for (int judge=0;judge< m_tempStrokeTweenIst.Count;judge++)
                {
                    m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.GetComponent<SpriteAnimator>().sprites[judge] = m_tempStrokeTweenIst[judge].GetComponent<SpriteRenderer>().sprite;

                    m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;

                    m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
                }
            }

            m_targetTweenIndex = 10000;

            for (int judge = 0; judge < m_NumTargetTweenPackageIst.Count; judge++)
            {
                // Each number package is paired with its "<name>Tween" package in the same way;
                // the frames go onto its "Number" child.
                if (m_NumTargetTweenPackageIst[judge].name.Equals(m_NumTargetPackageIst[i].name + "Tween"))
                {
                    m_targetTweenIndex = judge;
                }
            }

            m_tempTweenIst.Clear();

            if (m_targetTweenIndex == 10000)
            {
                Debug.LogError("\"" + m_numberObjectsNumTargetPackagePrefab.name + "\"的第—" + (i + 1) + "—物体查找不到对应动画帧！！！查看是否名字错误！！");
            }
            else
            {
                foreach (Transform child in m_NumTargetTweenPackageIst[m_targetTweenIndex].transform)
                {
                    m_tempTweenIst.Add(child.gameObject);
                }

                m_NumTargetPackageIst[i].transform.Find("Number").gameObject.AddComponent<SpriteAnimator>();

                m_NumTargetPackageIst[i].transform.Find("Number").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_tempTweenIst.Count];

                for (int j = 0; j < m_tempTweenIst.Count; j++)
                {
                    m_NumTargetPackageIst[i].transform.Find("Number").gameObject.GetComponent<SpriteAnimator>().sprites[j] = m_tempTweenIst[j].GetComponent<SpriteRenderer>().sprite;
                }

                
            }
        }
    }

    /// <summary>
    /// Rebuilt for every test by NewTest. The player is hidden here and only shown again in Finish.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;

        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.0f, 2.0f);

        p_player.gameObject.SetActive(false);

        // The player is placed at the far left, with its feet 0.1 into the ground.
        p_player.transform.position = new Vector3(-8.6f, m_NumberObjectsGround.transform.position.y + p_player.GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f, 0);

        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        InitPritAndAllDot();

        InitFramesTween();

        // Levels 0/2 show one number and nine objects to count; levels 1/3/4 show nine number
        // buttons and a fixed set of objects.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            InitNumTarget();

            InitTarget();

            InitTargetState();
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            InitNumButton();

            InitTarget();

            InitTargetState();
        }
    }

    #region 初始化物体设置
    /// <summary>
    /// Shows the current test's number at the number dot. Its stroke markers of the current object
    /// type are collected, and their count drives the pairing in HideUnnecessaryFenceTarget.
    /// </summary>
    private void InitNumTarget()
    {
        m_numberObjectsNumTargetPackage = Instantiate(m_NumTargetPackageIst[m_objectNumbers[m_currentTest]]);

        m_numberObjectsNumTargetPackage.name = "NumTarget";

        m_numberObjectsNumTargetPackage.transform.position = m_numberGoalDot.transform.position;

        m_numberObjectsNumTargetPackage.transform.localScale = Vector3.one;

        foreach (Transform child in m_numberObjectsNumTargetPackage.transform.Find("Stroke"))
        {
            m_getStrokeIst.Add(child.transform.Find(m_waitInitStroke.name).gameObject);
        }
    }

    /// <summary>
    /// Builds nine buttons in the order set by m_btnTexts. A button is named index + 1 and holds
    /// the number package of that index; for example, index 4 gives a button "5" that shows package
    /// 4.
    /// </summary>
    private void InitNumButton()
    {

        m_buttonGroup = new GameObject();
        m_buttonGroup.name = "ButtonGroup";
        m_buttonGroup.transform.position = m_selectButtonGoalDot.transform.position;

        for (int i = 0; i < 9; i++)
        {

            m_numberObjectsButton = Instantiate(m_numberObjectsButtonPrefab);
            m_numberObjectsButton.transform.parent = m_buttonGroup.transform;
            m_numberObjectsButton.transform.localPosition = Vector3.zero;
            m_numberObjectsButton.name = (m_btnTexts[m_currentTest][i] + 1).ToString();

            m_numberObjectsButton.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_ButtonRimColor;

            GameObject tempButton = m_numberObjectsButton.transform.Find("Button").gameObject;

            // The collider is sized to the "Button" sprite's bounds whether or not the prefab
            // already has one.
            if (m_numberObjectsButton.GetComponent<BoxCollider2D>())
            {
                m_numberObjectsButton.GetComponent<BoxCollider2D>().size = new Vector2(tempButton.GetComponent<SpriteRenderer>().bounds.size.x, tempButton.GetComponent<SpriteRenderer>().bounds.size.y);
            }
            else
            {
                m_numberObjectsButton.AddComponent<BoxCollider2D>();

                m_numberObjectsButton.GetComponent<BoxCollider2D>().size = new Vector2(tempButton.GetComponent<SpriteRenderer>().bounds.size.x, tempButton.GetComponent<SpriteRenderer>().bounds.size.y);
            }

            m_numberObjectsButton.AddComponent<OnMouseAction>();

            m_numberObjectsNumTargetPackage = Instantiate(m_NumTargetPackageIst[m_btnTexts[m_currentTest][i]]);
            m_numberObjectsNumTargetPackage.name = "NumTarget";
            m_numberObjectsNumTargetPackage.transform.parent = m_numberObjectsButton.transform.Find("Number");
            m_numberObjectsNumTargetPackage.transform.localPosition = Vector3.zero;
            m_numberObjectsNumTargetPackage.transform.localScale = Vector3.one;

            m_buttonIst.Add(m_numberObjectsButton);
        }

        // The group sits at the button dot and each button is placed 1.5 to the right of the
        // previous one.
        ArrangeTarget(m_buttonIst, 1.5f);
    }

    /// <summary>
    /// Builds the object row under TargetGroup. The "0" button is always added first so that object
    /// k lands at index k in m_targetIst.
    /// </summary>
    private void InitTarget()
    {
        m_targetGroup = new GameObject();
        m_targetGroup.name = "TargetGroup";
        m_targetGroup.transform.position = m_selectTargetGoalDot.transform.position;

        m_numberObjectsButtonCance = Instantiate(m_numberObjectsButtonCancePrefab);
        m_numberObjectsButtonCance.transform.parent = m_targetGroup.transform;
        m_numberObjectsButtonCance.transform.localPosition = Vector3.zero;
        // The name is what MouseActions parses, so this button selects 0.
        m_numberObjectsButtonCance.name = "0";
        m_numberObjectsButtonCance.AddComponent<OnMouseAction>();
        m_targetIst.Add(m_numberObjectsButtonCance);

        // Levels 0/2 always offer nine objects; the player decides how many to take.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            for (int i = 0; i < 9; i++)
            {
                m_target = Instantiate(m_ObjectTargetPackageIst[m_spriteTypes[m_currentTest]]);
                m_target.transform.parent = m_targetGroup.transform;
                m_target.transform.localPosition = Vector3.zero;
                m_target.name = (i + 1).ToString();

                m_target.AddComponent<OnMouseAction>();

                m_targetIst.Add(m_target);
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            m_numberObjectsButtonCance.SetActive(false);

            // Levels 1/3/4 show exactly the test's number of objects: index value 6 gives seven
            // objects named "1" to "7". The "0" button is hidden here but still holds slot 0.
            for (int i = 0; i < m_objectNumbers[m_currentTest] + 1; i++)
            {
                m_target = Instantiate(m_ObjectTargetPackageIst[m_spriteTypes[m_currentTest]]);
                m_target.transform.parent = m_targetGroup.transform;
                m_target.transform.localPosition = Vector3.zero;
                m_target.name = (i + 1).ToString();

                m_target.AddComponent<OnMouseAction>();

                m_targetIst.Add(m_target);
            }
        }

        ArrangeTarget(m_targetIst, m_distance);

        // Moved only after ArrangeTarget, so it has already served as the anchor for the start of
        // the row.
        m_numberObjectsButtonCance.transform.localPosition = new Vector3(7.5f, -1.2f, 0f);
    }


    //生成的物体之间按照一定距离整齐排列
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    #endregion

    #region 初始化物体状态
    /// <summary>
    /// Sets each level's starting visuals and decides when input opens. Level 0 plays the number's
    /// animation, then opens object clicks. Level 1 plays every button's number, then opens
    /// buttons. Level 2 opens object clicks at once. Levels 3 and 4 open buttons at once.
    /// </summary>
    private void InitTargetState()
    {
        if (m_currentLevel == 0)
        {
            m_numberObjectsNumTargetPackage.transform.Find("Number").gameObject.SetActive(true);

            m_numberObjectsNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(false);

            for (int i = 0; i < m_getStrokeIst.Count; i++)
            {
                m_getStrokeIst[i].SetActive(false);
            }

            // Timeline for level 0: the number animates at 1 s and object clicks open at 2 s
            // (DelayTween schedules them).
            Invoke("DelayTween", 1.0f);
        }
        else if (m_currentLevel == 1)
        {
            for (int i = 1; i < m_targetIst.Count; i++)
            {
                m_targetIst[i].transform.Find("Click").gameObject.SetActive(true);
            }

            // One coroutine per button, each animating its number after 1 s and opening buttons 1
            // s later; the nine calls to ButtonClickLock all set the same flag.
            for (int i=0;i< m_buttonIst.Count; i++)
            {
                StartCoroutine(AllDelayTween(m_buttonIst[i].transform.Find("Number/NumTarget").gameObject));
            }
        }
        else if (m_currentLevel == 2)
        {
            m_numberObjectsNumTargetPackage.transform.Find("Number").gameObject.SetActive(true);

            m_numberObjectsNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(false);

            for (int i = 0; i < m_getStrokeIst.Count; i++)
            {
                m_getStrokeIst[i].SetActive(false);
            }

            // Level 2 delays the number's animation until a choice is made (TargetShow calls
            // DelayTween).
            TargetClickLock();
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            for (int i = 1; i < m_targetIst.Count; i++)
            {
                m_targetIst[i].transform.Find("Click").gameObject.SetActive(true);
            }

            ButtonClickLock();
        }
    }

    /// <summary>
    /// Called by InitTargetState for level 0 and by TargetShow for level 2. Each call schedules
    /// another TargetClickLock; while m_duringAnimation is set, MouseActions ignores input anyway.
    /// </summary>
    private void DelayTween()
    {
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            m_numberObjectsNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 8;
            m_numberObjectsNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
            m_numberObjectsNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;

            Invoke("TargetClickLock", 1.0f);
        }
    }

    /// <summary>
    /// Started per button in level 1. A NumTarget's "Number" child holds the animator that
    /// InitFramesTween set up.
    /// </summary>
    private IEnumerator AllDelayTween(GameObject Obj)
    {
        yield return new WaitForSeconds(1.0f);

        Obj.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 8;
        Obj.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
        Obj.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;

        Invoke("ButtonClickLock", 1.0f);
    }

    private void TargetClickLock()
    {
        m_IsTargetClick = true;
    }


    private void ButtonClickLock()
    {
        m_IsButtonClick = true;
    }
    #endregion

    #region 数目动画显示函数
    /// <summary>
    /// Reveals the number's strokes and base plate, and hides its plain "Number" sprite 0.1 s
    /// later. Levels 1/3/4 use the number taken from the chosen button; levels 0/2 use the one
    /// shown at the dot.
    /// </summary>
    private void DelayShow()
    {
        if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            m_tempNumState = m_receiveNumTarget;
        }
        else
        {
            m_tempNumState = m_numberObjectsNumTargetPackage;
        }

        for (int i = 0; i < m_getStrokeIst.Count; i++)
        {
            m_getStrokeIst[i].SetActive(true);
        }

        m_tempNumState.transform.Find("Baseplate").gameObject.SetActive(true);

        // ColorFrom fades the base plate in from alpha 0 over 0.5 s.
        iTween.ColorFrom(m_tempNumState.transform.Find("Baseplate").gameObject, iTween.Hash("a", 0, "time", 0.5f));

        Invoke("TempDelayHide", 0.1f);
    }

    private void TempDelayHide()
    {
        m_tempNumState.transform.Find("Number").gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Rebuilds the same test, because m_currentTest does not change; m_currentTestIsCorrect is set
    /// false first.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            this.ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            this.NewTest();
        }
    }

    /// <summary>
    /// Tablet input works in two steps. A touch on an object only previews the count and enables
    /// the confirm button, and pressing confirm commits. A number button commits on release ("up")
    /// after being pressed ("down").
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                {
                    // On tablet, "enter" over an object previews the choice the same way "down"
                    // does.
                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
                        {
                            m_selectedNum = int.Parse(m_buttonName.name);

                            //给0按钮底图控制
                            m_numberObjectsButtonCance.transform.Find("ButtonOn").gameObject.SetActive(false);
                            for (int i = 1; i < m_targetIst.Count; i++)
                            {
                                m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }

                            if (m_buttonName.name == "0")
                            {
                                m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
                            }
                            else
                            {
                                for (int i = 1; i <= m_selectedNum; i++)
                                {
                                    m_targetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                                }
                            }

                            this.ChangeiOSConfirmButton(true);
                        }
                    }
                    break;
                }
            case "exit":
                {

                    // Leaving the button group cancels a pending button press and clears every
                    // rim.
                    if (m_buttonName.transform.parent.name == "ButtonGroup")
                    {
                        m_IsSelectButtonClick = false;

                        for (int i = 0; i < m_buttonIst.Count; i++)
                        {
                            m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);
                        }
                    }
                    break;
                }
            case "down":
                {
                    if (sender == p_iOSConfirmButton)
                    {
                        // Commit: m_buttonName is still the object previewed before confirm.
                        // Choosing "0" hides that button; any other count hides the "0" button and
                        // marks objects 1..k as clicked.
                        if (m_buttonName.name == "0")
                        {
                            m_buttonName.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_targetIst[0].SetActive(false);
                            for (int i = 1; i <= m_selectedNum; i++)
                            {
                                m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                                m_targetIst[i].transform.Find("Click").gameObject.SetActive(true);
                            }
                        }

                        TargetShow();

                        HideUnnecessaryFenceTarget();

                        // HideUnnecessaryFenceTarget has just filled m_errorCountIst, so the
                        // result is known before any animation runs.
                        m_currentTestIsCorrect = m_errorCountIst.Count == 0;

                        // With "0" there are no pairs to animate, so the error animation starts at
                        // once. Otherwise the pairing runs first, and delayEnd starts the error
                        // part when needed.
                        if (m_buttonName.name == "0")
                        {
                            ErrorDot();
                            ErrorStartAI();
                        }
                        else
                        {
                            ErrorDot();
                            if (m_currentLevel == 0)
                            {
                                // Tablet delays are 0 s for level 0 and 1 s for level 2; level 2
                                // must first wait for the number animation and DelayShow that
                                // TargetShow triggers.
                                Invoke("InvokeStartAI", 0.0f);
                            }
                            else if (m_currentLevel == 2)
                            {
                                Invoke("InvokeStartAI", 1.0f);
                            }
                        }

                        this.ChangeiOSConfirmButton(false);
                    }
                    else
                    {
                        if (m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
                        {
                            m_selectedNum = int.Parse(m_buttonName.name);

                            //给0按钮底图控制
                            m_numberObjectsButtonCance.transform.Find("ButtonOn").gameObject.SetActive(false);
                            for (int i = 1; i < m_targetIst.Count; i++)
                            {
                                m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }

                            if (m_buttonName.name == "0")
                            {
                                m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
                            }
                            else
                            {
                                for (int i = 1; i <= m_selectedNum; i++)
                                {
                                    m_targetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                                }
                            }

                            this.ChangeiOSConfirmButton(true);
                        }
                        else if (m_buttonName.transform.parent.name == "ButtonGroup" && m_IsButtonClick)
                        {
                            m_IsSelectButtonClick = true;

                            m_receivebuttonName = m_buttonName;

                            m_selectedNum = int.Parse(m_receivebuttonName.name);

                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        }
                    }

                    break;
                }
            case "up":
                {
                    // Commits a button press held to release: the same HideBtn and TargetShow
                    // sequence as a desktop click.
                    if (m_buttonName.transform.parent.name == "ButtonGroup" && m_IsSelectButtonClick)
                    {
                        m_receivebuttonName.transform.Find("Click").gameObject.SetActive(true);

                        m_receiveNumTarget = m_receivebuttonName.transform.Find("Number/NumTarget").gameObject;

                        HideBtn();

                        TargetShow();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Entry point for all mouse events of this section. Input is dropped while an animation runs,
    /// while the base class reports p_blocked, and for status-bar children. After that the event
    /// goes to the tablet or the desktop handler.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        { return; }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                this.RedoCurrentTest();
            }
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button must not replace m_buttonName, or the tablet commit would lose the
        // previewed object.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // On desktop, hovering previews and a single click commits, with no confirm button.
            switch (eventString)
            {
                case "enter":
                    {

                        if (m_buttonName.transform.parent.name == "ButtonGroup" && m_IsButtonClick)
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        }

                        if (m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
                        {
                            if (m_buttonName.name == "0")
                            {

                                m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
                            }
                            else
                            {
                                // Highlights objects 1..k for a hover over object k; this works
                                // because object k sits at index k.
                                for (int i = 1; i <= int.Parse(m_buttonName.name); i++)
                                {
                                    m_targetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                                }
                            }
                        }
                        break;
                    }
                case "exit":
                    {
                        if (m_buttonName.transform.parent.name == "ButtonGroup" && m_IsButtonClick)
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }

                        if (m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
                        {
                            if (m_buttonName.name == "0")
                            {
                                m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(false);
                            }
                            else
                            {
                                for (int i = 1; i <= int.Parse(m_buttonName.name); i++)
                                {
                                    m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                                }
                            }
                        }

                        break;
                    }
                case "down":
                    {
                        // Button click, levels 1/3/4: HideBtn builds the pair and error lists,
                        // then TargetShow flies the number to the dot.
                        if (m_buttonName.transform.parent.name == "ButtonGroup" && m_IsButtonClick)
                        {
                            m_receivebuttonName = m_buttonName;

                            m_selectedNum = int.Parse(m_receivebuttonName.name);

                            m_receivebuttonName.transform.Find("Click").gameObject.SetActive(true);

                            m_receiveNumTarget = m_receivebuttonName.transform.Find("Number/NumTarget").gameObject;

                            HideBtn();

                            TargetShow();

                        }

                        // Object click, levels 0/2: the same commit as the tablet confirm, with
                        // delays of 1 s and 1.5 s before the pairing animation.
                        if (m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
                        {

                            m_selectedNum = int.Parse(m_buttonName.name);

                            //判断点击屏蔽
                            if (m_buttonName.name == "0")
                            {
                                m_buttonName.gameObject.SetActive(false);
                            }
                            else
                            {
                                m_targetIst[0].SetActive(false);

                                for (int i = 1; i <= m_selectedNum; i++)
                                {
                                    m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                                    m_targetIst[i].transform.Find("Click").gameObject.SetActive(true);
                                }
                            }

                            TargetShow();

                            HideUnnecessaryFenceTarget();

                            //判断是否为错误
                            m_currentTestIsCorrect = m_errorCountIst.Count == 0;

                            if (m_buttonName.name == "0")
                            {
                                ErrorDot();
                                ErrorStartAI();
                            }
                            else
                            {
                                ErrorDot();
                                if (m_currentLevel == 0)
                                {
                                    Invoke("InvokeStartAI", 1.0f);
                                }
                                else if (m_currentLevel == 2)
                                {
                                    Invoke("InvokeStartAI", 1.5f);
                                }
                            }
                        }

                        break;
                    }
            }

        }
    }

    /// <summary>
    /// Runs the number's reveal once a choice is committed. Level 0 reveals at once. Level 2 first
    /// plays the number's animation and reveals 1 s later. Levels 1/3/4 fly the chosen number to
    /// the number dot, and MoveToInvoke carries on from there.
    /// </summary>
    private void TargetShow()
    {
        if (m_currentLevel == 0)
        {
            DelayShow();
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            // The number is detached before its button is deactivated; as a child it would be
            // hidden together with the button.
            m_receiveNumTarget.transform.parent = null;

            m_receivebuttonName.SetActive(false);

            iTween.MoveTo(m_receiveNumTarget, iTween.Hash("position", m_numberGoalDot.transform.position, "time", 1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "MoveToInvoke", "oncompletetarget", this.gameObject));

            iTween.ScaleTo(m_receiveNumTarget, iTween.Hash("scale", Vector3.one, "time", 1, "easeType", iTween.EaseType.easeInBack));
        }
        else if (m_currentLevel == 2)
        {
            DelayTween();

            Invoke("DelayShow", 1.0f);
        }
    }

    //有数目时的动画功能函数
    private void MoveToInvoke()
    {
        if (m_receiveNumTarget.transform.Find("Number"))
        {
            if (m_currentLevel == 3 || m_currentLevel == 4)
            {
                m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 8;
                m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
                m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;

                Invoke("ButtonTypeLevelInvoke", 1.5f);//触发AI演示函数

                Invoke("DelayShow", 1.0f);
            }
            else
            {
                Invoke("ButtonTypeLevelInvoke", 0.5f);//触发AI演示函数

                Invoke("DelayShow", 0.0f);
            }
        }
        else
        {
            //无数目情况下的显示功能函数

            if (m_receivebuttonName.name=="0")
            {
                Invoke("ErrorDot", 0.5f);
                Invoke("ErrorStartAI", 0.5f);
            }
        }
    }

    //获取隐藏物件
    private void HideBtn()
    {
        m_duringAnimation = true;

        // m_getStrokeIst starts empty in levels 1/3/4, since ClearALLTarget empties it and
        // InitNumTarget is not called there.
        foreach (Transform child in m_receiveNumTarget.transform.Find("Stroke"))
        {
            m_getStrokeIst.Add(child.transform.Find(m_waitInitStroke.name).gameObject);
        }

        //获取正确列表和错误列表
        if (m_selectedNum > (m_targetIst.Count - 1))
        {
            for (int i = 1; i < m_targetIst.Count; i++)
            {
                m_getSelectTargetCountIst.Add(m_targetIst[i]);
                m_getStrokeCountIst.Add(m_getStrokeIst[i - 1]);
            }

            for (int i = m_targetIst.Count - 1; i < m_getStrokeIst.Count; i++)
            {
                m_errorCountIst.Add(m_getStrokeIst[i]);
            }
        }
        else if (m_selectedNum == 0)
        {
            for (int i = 1; i < m_targetIst.Count; i++)
            {
                m_errorCountIst.Add(m_targetIst[i]);
            }
        }
        else
        {
            for (int i = 1; i <= m_getStrokeIst.Count; i++)
            {
                m_getSelectTargetCountIst.Add(m_targetIst[i]);
                m_getStrokeCountIst.Add(m_getStrokeIst[i - 1]);
            }

            for (int i = m_getStrokeIst.Count + 1; i < m_targetIst.Count; i++)
            {
                m_errorCountIst.Add(m_targetIst[i]);
            }
        }

        //判断是否正确
        if (m_errorCountIst.Count == 0)
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }

        // The chosen button stays active for now and only loses its visuals; TargetShow
        // deactivates it after taking its number.
        for (int i = 0; i < m_buttonIst.Count; i++)
        {
            if (m_buttonIst[i] != m_receivebuttonName)
            {
                m_buttonIst[i].gameObject.SetActive(false);
            }
            else
            {
                m_buttonIst[i].transform.Find("Button").gameObject.SetActive(false);
                m_buttonIst[i].transform.Find("Click").gameObject.SetActive(false);
                m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Handles a count chosen in levels 0/2, with S = strokes of the displayed number. If the count
    /// exceeds S, S pairs form and the extra chosen objects are errors. Otherwise every chosen
    /// object pairs and the leftover strokes are errors. Example: number 6, count 8 gives 6 pairs
    /// and errors on objects 7 and 8; count 0 leaves all six strokes as errors.
    /// </summary>
    private void HideUnnecessaryFenceTarget()
    {
        m_duringAnimation = true;

        //获取正确列表和错误列表
        if (m_selectedNum > m_getStrokeIst.Count)
        {
            for (int i = 1; i <= m_getStrokeIst.Count; i++)
            {
                m_getStrokeCountIst.Add(m_getStrokeIst[i - 1]);

                m_getSelectTargetCountIst.Add(m_targetIst[i]);
            }

            for (int i = m_getStrokeIst.Count + 1; i <= m_selectedNum; i++)
            {
                m_errorCountIst.Add(m_targetIst[i]);
            }
        }
        else
        {
            for (int i = 1; i <= m_selectedNum; i++)
            {
                m_getStrokeCountIst.Add(m_getStrokeIst[i - 1]);

                m_getSelectTargetCountIst.Add(m_targetIst[i]);
            }

            for (int i = m_selectedNum; i < m_getStrokeIst.Count; i++)
            {
                m_errorCountIst.Add(m_getStrokeIst[i]);
            }
        }

        // Objects beyond the chosen count shrink to nothing. Hide then deactivates each one,
        // receiving its index through oncompleteparams.
        for (int i = m_selectedNum + 1; i < m_targetIst.Count; i++)
        {
            iTween.ScaleTo(m_targetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", i, "oncompletetarget", this.gameObject));
        }
    }

    private void Hide(int I)
    {
        m_targetIst[I].gameObject.SetActive(false);
    }

    /// <summary>
    /// Scheduled by MoveToInvoke in levels 1/3/4. When the result is wrong it places the error dot
    /// before the pairing starts, so the later error animations have a target.
    /// </summary>
    private void ButtonTypeLevelInvoke()
    {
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

    /// <summary>
    /// Puts the error row one m_distance right of the last paired object, or right of the object
    /// dot when there are no pairs. Its height is the ground plus half of object 1's "Enter"
    /// sprite, less 0.1, so it needs at least one object in the row.
    /// </summary>
    private void ErrorDot()
    {
        if (m_getSelectTargetCountIst.Count > 0)
        {
            m_errorGoalDot.transform.position = new Vector3(m_getSelectTargetCountIst[m_getSelectTargetCountIst.Count - 1].transform.position.x + m_distance, m_NumberObjectsGround.transform.position.y + m_targetIst[1].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f, 0);
        }
        else
        {
            m_errorGoalDot.transform.position = new Vector3(m_selectTargetGoalDot.transform.position.x + m_distance, m_NumberObjectsGround.transform.position.y + m_targetIst[1].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f, 0);
        }
    }

    /// <summary>
    /// Animates the mismatch once the pairing is done, or straight away after a "0" choice. Surplus
    /// strokes go through ClickAndStartErrorAI; surplus objects pop, slide to the error row and
    /// Finish follows after 1.5 s. Which case applies depends on comparing the choice with the
    /// object count (levels 1/3/4) or the stroke count (levels 0/2).
    /// </summary>
    private void ErrorStartAI()
    {
        if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            if (m_selectedNum > (m_targetIst.Count - 1))
            {
                ClickAndStartErrorAI(m_errorCountIst, m_errorGoalDot);
            }
            else if (m_selectedNum < (m_targetIst.Count - 1))
            {
                for(int i=0;i< m_errorCountIst.Count; i++)
                {
                    // ScaleFrom starts each extra object at 1.3 and eases it back to its current
                    // scale.
                    iTween.ScaleFrom(m_errorCountIst[i], iTween.Hash("x",1.3f,"y",1.3f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
                }

                StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));

                Invoke("Finish", 1.5f);
            }
        }
        else if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            if (m_selectedNum < m_getStrokeIst.Count)
            {
                ClickAndStartErrorAI(m_errorCountIst, m_errorGoalDot);
            }
            else if (m_selectedNum > m_getStrokeIst.Count)
            {
                for (int i = 0; i < m_errorCountIst.Count; i++)
                {
                    iTween.ScaleFrom(m_errorCountIst[i], iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
                }

                StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));

                Invoke("Finish", 1.5f);
            }
        }
    }

    /// <summary>
    /// After 1 s, lays the items out from the error dot to the right, one m_distance apart, at the
    /// dot's height.
    /// </summary>
    private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to)
    {
        yield return new WaitForSeconds(1.0f);

        for (int i = 0; i < Ist.Count; i++)
        {
            iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_distance, "y", to.transform.position.y, "time", 1));
        }
    }

    private void InvokeStartAI()//触发动画演示操作
    {
        ClickAndStartAI(m_getStrokeCountIst, m_getSelectTargetCountIst);
    }

    /// <summary>
    /// Flies stroke k onto the "Idle" child of object k, taking its position, local scale and
    /// rotation. Delays grow 0.2 s per stroke: three strokes start at 0.2, 0.4 and 0.6 s. Each
    /// RotateTo calls AIMoveTo with its index on completion.
    /// </summary>
    private void ClickAndStartAI(List<GameObject> Ist, List<GameObject> targetIst)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            m_delayMoveTime += 0.2f;

            if (i < (Ist.Count - 1))
            {
                // The stroke starts to colour and animate 0.2 s before it starts to move.
                StartCoroutine(ColorChange(i, m_delayMoveTime-0.2f));//颜色动画
                iTween.MoveTo(Ist[i].gameObject, iTween.Hash("position", targetIst[i].transform.Find("Idle").position, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutBack));

                iTween.ScaleTo(Ist[i].gameObject, iTween.Hash("scale", targetIst[i].transform.Find("Idle").localScale, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutBack));

                iTween.RotateTo(Ist[i].gameObject, iTween.Hash("rotation", targetIst[i].transform.Find("Idle").eulerAngles, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "AIMoveTo", "oncompleteparams", i, "oncompletetarget", this.gameObject));
            }
            else
            {
                StartCoroutine(ColorChange(i, m_delayMoveTime-0.2f));

                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.Find("Idle").position, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutBack));

                iTween.ScaleTo(Ist[i], iTween.Hash("scale", targetIst[i].transform.Find("Idle").localScale, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutBack));

                iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.Find("Idle").eulerAngles, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "AIMoveTo", "oncompleteparams", i, "oncompletetarget", this.gameObject));
            }
        }
    }

    /// <summary>
    /// Same staggering as ClickAndStartAI for error items. Each item moves to its own slot in the
    /// error row at the object dot's height, back to unit scale and zero rotation, and signals
    /// ClickAndStartErrorAIAfter with its index.
    /// </summary>
    private void ClickAndStartErrorAI(List<GameObject> Ist, GameObject to)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            m_errorelayMoveTime += 0.2f;

            StartCoroutine(ErrorChange(i, m_errorelayMoveTime-0.2f));   //颜色动画
            iTween.MoveTo(Ist[i].gameObject, iTween.Hash("x", to.transform.position.x + i * m_distance, "y", m_selectTargetGoalDot.transform.position.y, "time", 1, "delay", m_errorelayMoveTime, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "ClickAndStartErrorAIAfter", "oncompleteparams", i, "oncompletetarget", this.gameObject));

            iTween.ScaleTo(Ist[i].gameObject, iTween.Hash("scale", Vector3.one, "time", 1, "delay", m_errorelayMoveTime, "easeType", iTween.EaseType.easeOutBack));

            iTween.RotateTo(Ist[i].gameObject, iTween.Hash("rotation", Vector3.zero, "time", 1, "delay", m_errorelayMoveTime, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Shows the item's "Error" mark. The last item, which has the longest delay, then lowers the
    /// whole row to the error dot's height and schedules the end of the test.
    /// </summary>
    private void ClickAndStartErrorAIAfter(int I)
    {
        m_errorCountIst[I].transform.Find("Error").gameObject.SetActive(true);

        if (I < (m_errorCountIst.Count - 1))
        {
        }
        else
        {
            StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));

            Invoke("ErrorDelayEnd", 1.5f);
        }
    }

    /// <summary>
    /// Makes the item opaque white and starts its animator at 8 fps; the item must have a
    /// SpriteAnimator.
    /// </summary>
    private IEnumerator ErrorChange(int I,float time)
    {
        yield return new WaitForSeconds(time);

        m_errorCountIst[I].GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        m_errorCountIst[I].GetComponent<SpriteAnimator>().framesPerSecond = 8;
        m_errorCountIst[I].GetComponent<SpriteAnimator>().enableAnimation = true;
    }

    /// <summary>
    /// Same as ErrorChange for a paired stroke, but at 7 fps.
    /// </summary>
    private IEnumerator ColorChange(int I, float time)
    {
        yield return new WaitForSeconds(time);

        m_getStrokeCountIst[I].GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        m_getStrokeCountIst[I].GetComponent<SpriteAnimator>().framesPerSecond = 7;
        m_getStrokeCountIst[I].GetComponent<SpriteAnimator>().enableAnimation = true;
    }

    /// <summary>
    /// Stroke k sits on object k + 1, since index 0 of m_targetIst is the "0" button. The last
    /// stroke has the longest delay, so its callback arrives last and ends the pairing phase.
    /// </summary>
    private void AIMoveTo(int targetInt)
    {
        m_targetIst[(targetInt + 1)].transform.Find("Enter").gameObject.SetActive(true);

        if (targetInt == m_getStrokeCountIst.Count - 1)
        {
            delayEnd();
        }
    }

    /// <summary>
    /// Ends the pairing phase: a correct answer finishes after 1 s, a wrong one goes on to the
    /// error animation.
    /// </summary>
    private void delayEnd()
    {
        if (m_currentTestIsCorrect)
        {
            Invoke("Finish", 1.0f);
        }
        else
        {
            ErrorStartAI();
        }
    }

    private void ErrorDelayEnd()
    {
        Invoke("Finish", 1.0f);
    }

    /// <summary>
    /// Shows the player and reports the result. Only a correct answer advances m_currentTest, so a
    /// wrong one leaves the same pre-drawn test to be played again.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // After the third correct test the status is 3 / 7, about 0.43.
            float status = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(status);
        }
        else
        {
            UpdatePlayerOnSuccess();

            p_beaconMiddle.SetActive(true);

            FailedEffect();

            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Puts the middle beacon, with a 1.5 by 1 collider, on the error row.
    /// </summary>
    private void FailedEffect()
    {
        p_beaconMiddle.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.0f);

        p_beaconMiddle.transform.position = m_errorGoalDot.transform.transform.position;
    }


    /// <summary>
    /// Removes everything BuildSectionUI created for a test and empties every per-test list.
    /// HideBtn and InitNumTarget append to m_getStrokeIst, so it must start empty.
    /// </summary>
    private void ClearALLTarget()
    {
        if (m_buttonGroup!=null)
        {
            Destroy(m_buttonGroup);
        }



        if (m_targetGroup != null)
        {
            Destroy(m_targetGroup);
        }
        

        // Catches the loose number left at the number dot: the level 0/2 number, or the one
        // detached from its button in levels 1/3/4.
        if (GameObject.Find("NumTarget")!=null)
        {
            Destroy(GameObject.Find("NumTarget"));
        }

        m_buttonIst.Clear();
        m_targetIst.Clear();
        m_getStrokeIst.Clear();
        m_getStrokeCountIst.Clear();
        m_getSelectTargetCountIst.Clear();
        m_errorCountIst.Clear();
    }

    /// <summary>
    /// Resets every per-attempt flag, delay and selection, including the input lock, then rebuilds
    /// the test at the current m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();

        //选择参数初始化
        m_selectedNum = 0;

        m_errorelayMoveTime = 0f;
        m_delayMoveTime = 0f;

        m_IsTargetClick = false;

        m_duringAnimation = false;

        m_receiveNumTarget = null;

        m_IsButtonClick = false;
        m_IsSelectButtonClick = false;

        BuildSectionUI();
    }

}
