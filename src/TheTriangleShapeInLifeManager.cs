/*
 * Runs a shape-sorting exercise. Each test lays out four shuffled items above four numbered
 * buttons: three drawn from the right pools and one from the error pools. The player toggles the
 * buttons that match the right items, then presses a confirm button. Start loads prefabs, fixes
 * fonts, builds the background, draws random content for all m_maxTest tests up front, and has
 * BuildSectionUI create the scene for m_currentTest; NewTest tears that scene down and rebuilds it
 * from the same arrays. On confirm, a chain of iTween oncomplete callbacks flips the result panel
 * and walks the chosen digits to the answer digits, stopping at the first miss, then ends in
 * Finish, which reports success or failure. m_duringAnimation makes MouseActions ignore input
 * while the intro or that chain is running.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheTriangleShapeInLifeManager : SectionManager
{
     /// <summary>
     /// Picks the layout branch in ArrangeTarget and CentreArrangeTarget. Each of those switches
     /// handles only its own subset of values and has no default, so passing a value it does not
     /// handle leaves the list where it is without any log.
     /// </summary>
     enum ArrangeType
    {
        //右连续排序
        OneRowRandomNumHorizontal,

        //上连续排序
        OneRowRandomNumVertical,

        //左右中心化排序
        CentreArrangeHorizontal,

        //上下中心化排序
        CentreArrangeVertical,

        //右连续排序,每行固定列数
        MoreRowFixedNumHorizontal,

        //上连续排序，每行固定列数
        MoreRowFixedNumVertical,
    }

    private int m_maxResult = 10;

    /// <summary>
    /// Number of tests per level; it sizes every per-test array in InitGameVariables and is the
    /// denominator of the progress fraction in Finish (for example 3 / 7 ≈ 0.43 after the third
    /// success).
    /// </summary>
    private int m_maxTest = 7;

    private GameObject m_FunctionGotPrefab;

    private GameObject m_FunctionGot;

    private GameObject m_GroundPrefab;

    private GameObject m_Ground;

    private GameObject m_TextPrefab;

    private GameObject m_Text;

    /// <summary>
    /// Font size given to every digit created through InitTargetText, both the answer digits on the
    /// result panel and the digits the player selects.
    /// </summary>
    private int m_CurrentTextSize = 45;

    private GameObject m_SelectButtonPrefab;

    private GameObject m_SelectButton;

    private GameObject m_SelectPlatformPrefab;

    private GameObject m_SelectPlatform;

    private GameObject m_TargetButtomPrefab;

    private GameObject m_TargetButtom;

    private GameObject m_TitlePanelPrefab;

    private GameObject m_TitlePanel;

    private GameObject m_ResultPanelPrefab;

    private GameObject m_ResultPanel;

    /// <summary>
    /// The panel's "?" label, hidden by AnginTurnUnnecessary. FindRightTarget also uses its
    /// position as the spawn point for the answer digits.
    /// </summary>
    private GameObject m_ResultPanelText;

    /// <summary>
    /// Child of the result panel that starts inactive. FindRightTarget parents the answer digits to
    /// it, so they stay invisible until the panel flip activates it.
    /// </summary>
    private GameObject m_ResultPanelEnter;

    private GameObject m_RightButtonPrefab;

    private GameObject m_RightButton;

    private GameObject m_ErrorTargetEntityPrefab;

    private GameObject m_ErrorTargetPicturePrefab;

    /// <summary>
    /// The four pools below hold the child objects of the loaded target prefabs, not instances.
    /// Items are later cloned from them by index, so the indices drawn in InitGameVariables must
    /// stay below each pool's count.
    /// </summary>
    private List<GameObject> m_ErrorTargetEntityIst = new List<GameObject>();

    private List<GameObject> m_ErrorTargetPictureIst = new List<GameObject>();

    private GameObject m_ErrorTarget;

    private GameObject m_RightTargetEntityPrefab;

    private GameObject m_RightTargetPicturePrefab;

    private List<GameObject> m_RightTargetEntityIst = new List<GameObject>();

    private List<GameObject> m_RightTargetPictureIst = new List<GameObject>();

    private GameObject m_RightTarget;

    private GameObject m_TextGroup;

    private GameObject m_SelectButtonGroup;

    private GameObject m_SelectTargetGroup;

    private GameObject m_RightButtonGroup;

    private GameObject m_SelectPlatformGoalDot;

    private GameObject m_TargetButtomGoalDot;

    private GameObject m_RightButtonGoalDot;

    private GameObject m_SelectButtonGoalDot;

    private GameObject m_TitlePanelGoalDot;

    private GameObject m_ResultPanelGoalDot;

    private GameObject m_StartMoveGoalDot;

    private GameObject m_EndMoveGoalDot;

    /// <summary>
    /// Four select buttons in creation order, so the button named "1" is at index 0;
    /// CentreArrangeTarget spreads them left to right in that order.
    /// </summary>
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();

    /// <summary>
    /// Targets in display order (slot i sits above button i+1). FindRightTarget reads the slot of
    /// each right item from this list.
    /// </summary>
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();

    /// <summary>
    /// Targets in creation order: the right items first, then the error items. InitArrangeTarget
    /// permutes this list into m_SelectTargetIst.
    /// </summary>
    private List<GameObject> m_SelectTargetArrangeIst = new List<GameObject>();

    /// <summary>
    /// Answer digits still waiting on the result panel. MoveAfter removes each digit once it is
    /// matched, so any digits left at the end are triangles the player missed.
    /// </summary>
    private List<GameObject> m_ResultPanelTextIst = new List<GameObject>();

    /// <summary>
    /// Digits the player has selected, each named after its button ("1".."4"). The confirm handlers
    /// sort the list by that name, so StartMove checks the digits in slot order.
    /// </summary>
    private List<GameObject> m_SelectButtonTextIst = new List<GameObject>();

    #region Visual Element

    private GameObject m_BackGroundPrefab;

    private GameObject m_BackGround;

    private GameObject m_BackGroundTop;

    #endregion

    #region Param

    private int m_currentLevel;

    private int m_currentTest;

    private bool m_currentTestIsCorrect;

    /// <summary>
    /// While true, MouseActions returns immediately. It is set by InitState, by a select press and
    /// by a confirm press, and cleared by InitPanelState, by ProduceSelectClickText and by NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// True when the test failed because answer digits were left on the panel; false after a wrong
    /// selection fell in ErrorMoveEnd. FailedEffect uses it to choose where to place the failure
    /// beacon.
    /// </summary>
    private bool m_ErrorState;


    #endregion

    #region RondomGameParam

    /// <summary>
    /// Per-test data drawn once in InitGameVariables and indexed by m_currentTest. A level type of
    /// 0 uses the entity pools and 1 uses the picture pools. Because these arrays are never
    /// redrawn, redoing a test shows the same items in the same order.
    /// </summary>
    private int[] m_LevelTypes;
    private int[] m_RightCounts;
    private int[] m_ErrorCounts;
    private List<int>[] m_RightIndexs;
    private List<int>[] m_ErrorIndexs;
    private List<int>[] m_SelectIndexs;

    #endregion

    #region MoveParam

    private float m_targetBorderX;

    private float m_targetBorderY;

    #endregion

    /// <summary>
    /// The object the last mouse event came from (the confirm button excepted). The input handlers
    /// and ProduceSelectClickText work on this object rather than on the sender parameter.
    /// </summary>
    private GameObject m_buttonName;

    /// <summary>
    /// Tablet path only: the button currently held down. Leaving the button clears it, which
    /// cancels the press, and "up" only acts while it is set.
    /// </summary>
    private GameObject m_IsClickButton;

    /// <summary>
    /// Index into m_SelectButtonTextIst of the selected digit currently moving through the
    /// StartMove → JudgeResult → MoveAfter chain.
    /// </summary>
    private int m_MoveIndex;

    /// <summary>
    /// Index into m_ResultPanelTextIst of the answer digit found by IsResult, used by RightMoveEnd
    /// and MoveAfter.
    /// </summary>
    private int m_RightTextIndex;

    #region ColorConfig

    //初始颜色
    private Color32 m_TextInitialColor = new Color32(51, 51, 51, 255);
    //点击颜色
    private Color32 m_TextSelectButtonColor = new Color32(255, 255, 255, 255);
    //正确颜色
    private Color32 m_TextRightColor = new Color32(60, 120, 210, 255);
    //错误颜色
    private Color32 m_TextErrorColor = new Color32(255, 96, 96, 255);


    #endregion

    #region ~~~~~~~~~~~~~~~~~~~~   游戏结构主干方法 Main Method   ~~~~~~~~~~~~~~~~~~~~

    // Use this for initialization
    void Start()
    {
         
        // The order matters here. The prefabs must be loaded before InitAllfont edits them and
        // before InitBackGround reads the target pools. InitGameVariables needs those pools filled
        // to draw indices. BuildSectionUI needs the drawn arrays and the ground.
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion

    #region ~~~~~~~~~~~~~~~~~~~~   初始化方法实现   ~~~~~~~~~~~~~~~~~~~~

    /// <summary>
    /// Loads every prefab this section uses from p_assetBundle by fixed asset names. A missing
    /// asset leaves its field null, and that shows up later as a failure in InitAllfont or in the
    /// Init methods.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerFunctionGot");

        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerGround");

        m_TextPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerText");

        m_ErrorTargetEntityPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerErrorTargetEntity");

        m_ErrorTargetPicturePrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerErrorTargetPicture");

        m_RightTargetEntityPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerRightTargetEntity");

        m_RightTargetPicturePrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerRightTargetPicture");

        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerSelectButton");

        m_SelectPlatformPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerSelectPlatform");

        m_TargetButtomPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerTargetButtom");

        m_ResultPanelPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerResultPanel");

        m_TitlePanelPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerTitlePanel");

        m_RightButtonPrefab = p_assetBundle.LoadAsset<GameObject>("TheTriangleShapeInLifeManagerRightButton");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_03Triangle");

    }

    /// <summary>
    /// Assigns the shared Chinese font, together with that font's material, to the TextMesh on each
    /// prefab that shows text. The material has to match the font, or the glyphs will not render
    /// from the font's atlas. Because the prefabs themselves are edited, every later Instantiate
    /// already has the font.
    /// </summary>
    private void InitAllfont()
    {
        m_TextPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;

        m_TextPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_SelectButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;

        m_SelectButtonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_TitlePanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;

        m_TitlePanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_ResultPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;

        m_ResultPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;


    }

    /// <summary>
    /// Reuses the scene object named "Background" by swapping in the sprite from BG at sorting
    /// order 0. When BG has a "Top" child, it also adds an overlay with sorting order 90, so the
    /// overlay draws above the game objects.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float deviceTopBarHeight = 6;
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
            // Positions the overlay so its top edge sits at local y 6: the centre is placed half
            // its height below that line.
            m_BackGroundTop.transform.localPosition = new Vector3(0, deviceTopBarHeight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /// <summary>
    /// Builds the floor and the FunctionGot anchor object, then fills the target pools. The pools
    /// are filled only here, and this runs only from Start, so they are never cleared or filled
    /// twice.
    /// </summary>
    private void InitBackGround()
    {
        float deviceTopBarHeight = 6;

        ChangeBackGround(m_BackGroundPrefab);

        m_Ground = Instantiate(m_GroundPrefab);

        m_Ground.name = "Ground";

        // Puts the ground's bottom edge at y = -6 by lifting its centre by half its height.
        m_Ground.transform.position = new Vector3(0f, -deviceTopBarHeight + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);

        m_Ground.transform.localScale = Vector3.one;

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);

        m_FunctionGot.name = "FunctionGot";

        m_FunctionGot.transform.position = Vector3.zero;

        // Must run before InitGameVariables, because the random index ranges are taken from the
        // pool counts.
        ErgodicAllTarget();

    }

    /// <summary>
    /// Copies the direct children of each of the four target prefabs into their pool lists, in
    /// hierarchy order. That order fixes which index stands for which item.
    /// </summary>
    private void ErgodicAllTarget()
    {
        foreach (Transform child in m_ErrorTargetEntityPrefab.transform) 
        {
            m_ErrorTargetEntityIst.Add(child.gameObject) ;
        }
        foreach (Transform child in m_ErrorTargetPicturePrefab.transform)
        {
            m_ErrorTargetPictureIst.Add(child.gameObject);
        }
        foreach (Transform child in m_RightTargetEntityPrefab.transform)
        {
            m_RightTargetEntityIst.Add(child.gameObject);
        }
        foreach (Transform child in m_RightTargetPicturePrefab.transform)
        {
            m_RightTargetPictureIst.Add(child.gameObject);
        }
    }

    /// <summary>
    /// Fills the per-test arrays for all m_maxTest tests. Level 0 uses type 0 and level 1 uses type
    /// 1; any other level keeps the array default of 0. Each test gets three distinct right
    /// indices, one error index, and a random order of the four display slots. The distinct values
    /// come from rejection sampling: a repeated draw is discarded and drawn again.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        //初始化每关的参数
        m_LevelTypes = new int[m_maxTest];
        m_RightCounts = new int[m_maxTest];
        m_ErrorCounts = new int[m_maxTest];

        m_RightIndexs = new List<int>[m_maxTest];
        m_ErrorIndexs = new List<int>[m_maxTest];
        m_SelectIndexs = new List<int>[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                m_LevelTypes[i] = 0;
            }
            else if(m_currentLevel == 1)
            {
                m_LevelTypes[i] = 1;
            }
            m_RightCounts[i] = 3;
            m_ErrorCounts[i] = 1;

            m_RightIndexs[i] = new List<int>();
            // Random.Range with int arguments excludes the upper bound, so every index is valid
            // for its pool. The loop only ends if the pool holds at least m_RightCounts[i] (3)
            // items.
            while (m_RightIndexs[i].Count < m_RightCounts[i])
            {
                int ran = 0;
                if (m_LevelTypes[i] == 0)
                {
                    ran = Random.Range(0, m_RightTargetEntityIst.Count);
                }
                else if (m_LevelTypes[i] == 1)
                {
                    ran = Random.Range(0, m_RightTargetPictureIst.Count);
                }
                if (m_RightIndexs[i].Count == 0)
                {
                    m_RightIndexs[i].Add(ran);
                }
                else
                {
                    bool repeat = false;
                    for (int j = 0; j < m_RightIndexs[i].Count; j++)
                    {
                        if (ran == m_RightIndexs[i][j])
                        {
                            repeat = true;
                            break;
                        }
                    }
                    if (!repeat)
                    {
                        m_RightIndexs[i].Add(ran);
                    }
                }
            }
            m_ErrorIndexs[i] = new List<int>();
            while (m_ErrorIndexs[i].Count < m_ErrorCounts[i])
            {
                int ran = 0;
                if (m_LevelTypes[i] == 0)
                {
                    ran = Random.Range(0, m_ErrorTargetEntityIst.Count);
                }
                else if (m_LevelTypes[i] == 1)
                {
                    ran = Random.Range(0, m_ErrorTargetPictureIst.Count);
                }
                if (m_ErrorIndexs[i].Count == 0)
                {
                    m_ErrorIndexs[i].Add(ran);
                }
                else
                {
                    bool repeat = false;
                    for (int j = 0; j < m_ErrorIndexs[i].Count; j++)
                    {
                        if (ran == m_ErrorIndexs[i][j])
                        {
                            repeat = true;
                            break;
                        }
                    }
                    if (!repeat)
                    {
                        m_ErrorIndexs[i].Add(ran);
                    }
                }
            }
            m_SelectIndexs[i] = new List<int>();
            // Builds a random permutation of 0..3. Draws are made from [0, 4) and repeats are
            // thrown away until all four values are present, for example 2, 0, 0, 3, 1 gives [2,
            // 0, 3, 1].
            while (m_SelectIndexs[i].Count < m_RightCounts[i]+m_ErrorCounts[i])
            {
                int ran = Random.Range(0, m_RightCounts[i] + m_ErrorCounts[i]);
                if (m_SelectIndexs[i].Count == 0)
                {
                    m_SelectIndexs[i].Add(ran);
                }
                else
                {
                    bool repeat = false;
                    for (int j = 0; j < m_SelectIndexs[i].Count; j++)
                    {
                        if (ran == m_SelectIndexs[i][j])
                        {
                            repeat = true;
                            break;
                        }
                    }
                    if (!repeat)
                    {
                        m_SelectIndexs[i].Add(ran);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Places the invisible anchor points that the other Init methods read. The anchors are looked
    /// up under FunctionGot only when m_currentTest is 0. FunctionGot is never destroyed, so later
    /// tests reuse the same references and only move the anchors again.
    /// </summary>
    private void InitPritAndAllDot()
    {
        if (m_currentTest ==0)
        {
            m_SelectPlatformGoalDot = m_FunctionGot.transform.Find("SelectPlatformGoalDot").gameObject;

            m_RightButtonGoalDot = m_FunctionGot.transform.Find("RightButtonGoalDot").gameObject;

            m_TargetButtomGoalDot = m_FunctionGot.transform.Find("TargetButtomGoalDot").gameObject;

            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;

            m_TitlePanelGoalDot = m_FunctionGot.transform.Find("TitlePanelGoalDot").gameObject;

            m_ResultPanelGoalDot = m_FunctionGot.transform.Find("ResultPanelGoalDot").gameObject;

            m_StartMoveGoalDot = m_FunctionGot.transform.Find("StartMoveGoalDot").gameObject;

            m_EndMoveGoalDot = m_FunctionGot.transform.Find("EndMoveGoalDot").gameObject;
        }
        // Stacks the anchors vertically: the platform's centre sits half the ground's height plus
        // half the platform's height above the ground's centre, and the target base sits above the
        // platform the same way. Both use the extents of the prefabs' renderers.
        m_SelectPlatformGoalDot.transform.position = m_Ground.transform.position + new Vector3(0, m_Ground.GetComponent<Renderer>().bounds.extents.y + m_SelectPlatformPrefab.GetComponent<Renderer>().bounds.extents.y);

        m_TargetButtomGoalDot.transform.position = m_SelectPlatformGoalDot.transform.position + new Vector3(0, m_SelectPlatformPrefab.GetComponent<Renderer>().bounds.extents.y + m_TargetButtomPrefab.GetComponent<Renderer>().bounds.extents.y);

        // The remaining anchors are fixed offsets. The confirm button is placed relative to the
        // target base; the panels sit at fixed points near the top; the start and end points for
        // the moving digits sit 1.25 left and 1.25 right of the result panel, 0.6 below it.
        m_RightButtonGoalDot.transform.position = m_TargetButtomGoalDot.transform.position + new Vector3(6.5f, 2.5f, 0);

        m_SelectButtonGoalDot.transform.position = m_SelectPlatformGoalDot.transform.position;

        m_ResultPanelGoalDot.transform.position = new Vector3(2f, 4f, 0);

        m_TitlePanelGoalDot.transform.position = new Vector3(-2f, 4.2f, 0);

        m_StartMoveGoalDot.transform.position = m_ResultPanelGoalDot.transform.position + new Vector3(-1.25f, -0.6f, 0);

        m_EndMoveGoalDot.transform.position = m_ResultPanelGoalDot.transform.position + new Vector3(1.25f, -0.6f, 0);

    }

    /// <summary>
    /// The order of these calls matters. The anchors must exist before anything is placed at them.
    /// The groups must exist before children are parented to them. The result panel must exist
    /// before InitSelectTarget, because FindRightTarget parents the answer digits to its Enter
    /// child.
    /// </summary>
    protected override void BuildSectionUI()
    {
        //创建虚拟点
        InitPritAndAllDot();
        //创建player
        InitPlayer();
        //创建group
        InitGroup();
        //创建目标放置平台
        InitTargetButtom();
        //创建选择按钮放置平台
        InitSelectPlatform();
        //创建详细信息标题
        InitTitlePanel();
        //创建结果面板
        InitResultPanel();
        //随机选择目标
        InitSelectTarget();
        //随机创建选择按钮
        InitSelectButton();
        //创建拉压结果按钮
        InitRightButton();

        // Runs last, because MoveFrom animates each object from an offset back to the position the
        // calls above gave it.
        InitState();
    }

    /// <summary>
    /// Plays the intro: panels drop in and targets and buttons slide in from the sides. Input is
    /// blocked until the last target's tween finishes and its oncomplete calls InitPanelState. If
    /// m_SelectTargetIst were empty, nothing would clear the block.
    /// </summary>
    private void InitState()
    {
        //正确按钮回来
        iTween.MoveFrom(m_RightButton, iTween.Hash("x", m_RightButton.transform.position.x + 2, "time", 0.5f,
        "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        //结果面板回来
        iTween.MoveFrom(m_ResultPanel, iTween.Hash("y", m_ResultPanel.transform.position.y + 2, "time", 0.5f,
        "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        //标题板回来
        iTween.MoveFrom(m_TitlePanel, iTween.Hash("y", m_TitlePanel.transform.position.y + 2, "time", 0.5f,
        "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));

        // Set after the tweens are queued, but before any of them can run a callback, so
        // MouseActions ignores clicks for the whole 1.2 s delay plus 1.5 s slide.
        m_duringAnimation = true;

        //目标回来
        for (int i = 0; i < m_SelectTargetIst.Count; i++)
        {
            // Only the last target carries the callback. Every target has the same delay and
            // duration, so it ends together with the others.
            if (i == m_SelectTargetIst.Count - 1)
            {
                iTween.MoveFrom(m_SelectTargetIst[i], iTween.Hash("x", m_SelectTargetIst[i].transform.position.x + 15.5f, "time", 1.5f,
                    "delay", 1.2f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "InitPanelState", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveFrom(m_SelectTargetIst[i], iTween.Hash("x", m_SelectTargetIst[i].transform.position.x + 15.5f, "time", 1.5f,
                    "delay", 1.2f, "easetype", iTween.EaseType.easeOutBack));
            }
        }

        //选择按钮回来
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {

            // The buttons slide in from the left with the same timing as the targets, so both rows
            // finish their slides together.
            iTween.MoveFrom(m_SelectButtonIst[i], iTween.Hash("x", m_SelectButtonIst[i].transform.position.x - 15.5f, "time", 1.5f, 
                "delay", 1.2f, "easetype", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Clears the input block after a 0.5 s delay, through InitPanelState.
    /// </summary>
    private void Open()
    {
        Invoke("InitPanelState", 0.5f);
    }

    /// <summary>
    /// iTween oncomplete target: lets MouseActions process input again.
    /// </summary>
    private void InitPanelState()
    {
        m_duringAnimation = false;
    }

    /// <summary>
    /// Configures the player and hides it; Finish shows it again once the test result is known.
    /// </summary>
    private void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1,2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // x = -8, with the player's centre half its height minus 0.2 above the ground's centre.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y-0.2f, 0);
    }

    /// <summary>
    /// Creates empty parents at the origin. Their names matter: MouseActions and iOSMouseActions
    /// decide what a click means from sender.transform.parent.name, and ClearALLTarget destroys
    /// each group together with all its children.
    /// </summary>
    private void InitGroup()
    {
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;
        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
        m_RightButtonGroup = new GameObject("RightButtonGroup");
        m_RightButtonGroup.transform.position = Vector3.zero;
    }

    private void InitTargetButtom()
    {
        m_TargetButtom = Instantiate(m_TargetButtomPrefab);

        m_TargetButtom.name = "TargetButtom";

        m_TargetButtom.transform.position = m_TargetButtomGoalDot.transform.position;
    }

    private void InitSelectPlatform()
    {
        m_SelectPlatform = Instantiate(m_SelectPlatformPrefab);

        m_SelectPlatform.name = "SelectPlatform";

        m_SelectPlatform.transform.position = m_SelectPlatformGoalDot.transform.position;
    }

    /// <summary>
    /// The title text follows the level type of the current test. Other types leave the prefab's
    /// own text.
    /// </summary>
    private void InitTitlePanel()
    {
        m_TitlePanel = Instantiate(m_TitlePanelPrefab);

        m_TitlePanel.name = "TitlePanel";

        m_TitlePanel.transform.position = m_TitlePanelGoalDot.transform.position;

        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_TitlePanel.transform.Find("Text").GetComponent<TextMesh>().text = "生活中的三角形";
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            m_TitlePanel.transform.Find("Text").GetComponent<TextMesh>().text = "三角形的平面图";
        }
    }

    /// <summary>
    /// The panel starts out showing "?" with its Enter child hidden. The flip in
    /// TurnUnnecessaryTarget later swaps the two, revealing the answer digits.
    /// </summary>
    private void InitResultPanel()
    {
        //实例化结果面板
        m_ResultPanel = Instantiate(m_ResultPanelPrefab);

        m_ResultPanel.name = "ResultPanel";

        //交代位置
        m_ResultPanel.transform.position = m_ResultPanelGoalDot.transform.position;

        //找到text
        m_ResultPanelText = m_ResultPanel.transform.Find("Text").gameObject;
        m_ResultPanelText.GetComponent<TextMesh>().text = "?";
        m_ResultPanelEnter = m_ResultPanel.transform.Find("Enter").gameObject;
        m_ResultPanelEnter.SetActive(false);
    }

    /// <summary>
    /// Builds the right targets first and the error targets after them, so that
    /// m_SelectTargetArrangeIst holds right items at indices 0..2 and the error item at index 3. It
    /// then shuffles the list into display slots and derives the answer digits from where the right
    /// items landed.
    /// </summary>
    private void InitSelectTarget()
    {
        InitRightTarget();
        InitErrorTarget();

        InitArrangeTarget();
        FindRightTarget();

    }

    /// <summary>
    /// Clones the pool items chosen for this test onto the target base anchor. Every clone gets the
    /// same fixed name, and FindRightTarget compares against that name to tell right targets from
    /// the others.
    /// </summary>
    private void InitRightTarget()
    {
        for (int i = 0; i < m_RightCounts[m_currentTest]; i++)
        {
            if (m_LevelTypes[m_currentTest] == 0)
            {
                m_RightTarget = Instantiate(m_RightTargetEntityIst[m_RightIndexs[m_currentTest][i]]);
            }
            else if (m_LevelTypes[m_currentTest] == 1)
            {
                m_RightTarget = Instantiate(m_RightTargetPictureIst[m_RightIndexs[m_currentTest][i]]);
            }
            // This exact string marks a target as correct; FindRightTarget matches it literally,
            // so renaming it here breaks the check.
            m_RightTarget.name = "三角形";
            m_RightTarget.transform.parent = m_SelectTargetGroup.transform;

            m_RightTarget.transform.position = m_TargetButtomGoalDot.transform.position;
            m_SelectTargetArrangeIst.Add(m_RightTarget);
        }
    }

    /// <summary>
    /// Like InitRightTarget, but the clones get a different name, so FindRightTarget does not count
    /// them as answers.
    /// </summary>
    private void InitErrorTarget()
    {
        for (int i = 0; i < m_ErrorCounts[m_currentTest]; i++)
        {
            if (m_LevelTypes[m_currentTest] == 0)
            {
                m_ErrorTarget = Instantiate(m_ErrorTargetEntityIst[m_ErrorIndexs[m_currentTest][i]]);
            }
            else if (m_LevelTypes[m_currentTest] == 1)
            {
                m_ErrorTarget = Instantiate(m_ErrorTargetPictureIst[m_ErrorIndexs[m_currentTest][i]]);
            }
            m_ErrorTarget.name = "其他形";
            m_ErrorTarget.transform.parent = m_SelectTargetGroup.transform;
            m_ErrorTarget.transform.position = m_TargetButtomGoalDot.transform.position;
            m_SelectTargetArrangeIst.Add(m_ErrorTarget);
        }
    }

    /// <summary>
    /// Slot i receives the item at creation index m_SelectIndexs[m_currentTest][i]. With the
    /// permutation [2, 0, 3, 1], slot 2 receives index 3 (the error item) and the other slots
    /// receive right items.
    /// </summary>
    private void InitArrangeTarget()
    {
        for (int i = 0; i < m_SelectTargetArrangeIst.Count; i++)
        {
            m_SelectTargetIst.Add(m_SelectTargetArrangeIst[m_SelectIndexs[m_currentTest][i]]);
        }
        // All four targets start on the same anchor. CentreArrangeTarget spreads them 3.5 apart
        // around it, to x offsets -5.25, -1.75, 1.75 and 5.25.
        CentreArrangeTarget(m_SelectTargetIst, 3.5f, false, ArrangeType.CentreArrangeHorizontal);
    }

    /// <summary>
    /// Creates exactly four buttons, one per target slot, named "1".."4" and labelled ①..④. The
    /// names are later parsed as integers by BubblingArrange and compared with the answer digit
    /// names in IsResult.
    /// </summary>
    private void InitSelectButton()
    {
        for (int i = 0; i < 4; i++)
        {
            m_SelectButton = Instantiate(m_SelectButtonPrefab);
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.name = (i + 1).ToString();
            m_SelectButton.transform.Find("Text").GetComponent<TextMesh>().text = IntConvertString((i + 1));
            // OnMouseAction is added at runtime so that the button reports mouse events; the
            // handling itself is done in MouseActions.
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }

        CentreArrangeTarget(m_SelectButtonIst, 3.5f, false, ArrangeType.CentreArrangeHorizontal);

    }

    /// <summary>
    /// Creates the confirm button under RightButtonGroup. That group name is what makes its clicks
    /// start the checking chain.
    /// </summary>
    private void InitRightButton()
    {
        m_RightButton = Instantiate(m_RightButtonPrefab);
        m_RightButton.name = "RightButton";
        m_RightButton.transform.parent = m_RightButtonGroup.transform;
        m_RightButton.transform.position = m_RightButtonGoalDot.transform.position;
        m_RightButton.AddComponent<OnMouseAction>();
    }

    /// <summary>
    /// Creates one answer digit for each slot holding a right target: the digit is the circled slot
    /// number, named with the plain slot number. Because slots are visited in order, the list comes
    /// out in ascending order. The digits are parented to the hidden Enter child and laid out as a
    /// centred row.
    /// </summary>
    private void FindRightTarget()
    {
        for (int i = 0; i < m_SelectTargetIst.Count; i++)
        {
            if (m_SelectTargetIst[i].name == "三角形")
            {
                InitTargetText(ref m_Text, m_ResultPanelText.transform.position, IntConvertString((i + 1)), m_TextInitialColor, m_CurrentTextSize);
                // Reparents the digit from TextGroup to Enter, so the digit is hidden with Enter
                // and destroyed along with the result panel.
                m_Text.transform.parent = m_ResultPanelEnter.transform;
                m_Text.name = (i + 1).ToString();
                m_ResultPanelTextIst.Add(m_Text);
            }
        }

        // Total width of the answer row with no gaps, for example 1.5 for three digits that are
        // each 0.5 wide.
        float ResultPanelTextLength = StringLength(m_ResultPanelTextIst, 0);

        for (int i = 0; i < m_ResultPanelTextIst.Count; i++)
        {
            // Puts every digit at the row's left start plus half the first digit's width, for
            // example -0.75 + 0.25 = -0.5. ArrangeText then moves the following digits rightward
            // from the first one, giving local x -0.5, 0 and 0.5 in the example.
            m_ResultPanelTextIst[i].transform.localPosition = new Vector3(-ResultPanelTextLength / 2 + m_ResultPanelTextIst[0].GetComponent<Renderer>().bounds.extents.x, 0, 0);
        }

        ArrangeText(m_ResultPanelTextIst, 0);
    }

    /// <summary>
    /// Maps 1–4 to their circled digits. Any other value gives an empty string, so this mapping has
    /// to grow if more than four buttons or slots are used.
    /// </summary>
    private string IntConvertString(int Int)
    {
        string strArrays = string.Empty;
        switch (Int)
        {
            case 1:
                strArrays = "①";
                break;
            case 2:
                strArrays = "②";
                break;
            case 3:
                strArrays = "③";
                break;
            case 4:
                strArrays = "④";
                break;
            default:

                break;
        }
        return strArrays;
    }

    /// <summary>
    /// Instantiates a text under TextGroup at a world position, with the given text, colour and
    /// size. The ref parameter writes the new object back into the caller's field, which callers
    /// such as FindRightTarget then use to rename or reparent it.
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color, int FontSize)
    {
        TextTarget = Instantiate(m_TextPrefab);
        TextTarget.name = "TextTarget";

        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color; 
        TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
    }

    /// <summary>
    /// Sums the renderer widths in a list and adds Offset once per item, including the last one.
    /// For example, widths 0.5, 0.5 and 0.5 with Offset 0.1 give 1.8.
    /// </summary>
    private float StringLength(List<GameObject> Ist, float Offset)
    {
        float length = 0f;

        for (int i = 0; i < Ist.Count; i++)
        {
            length = length + Ist[i].GetComponent<Renderer>().bounds.size.x;
        }

        length = length + Ist.Count * Offset;

        return length;
    }

    /// <summary>
    /// Chains each item after the one before it in local x: the gap between centres is the two half
    /// widths plus offset, so neighbours touch when offset is 0. The first item is not moved, so
    /// the caller places it first.
    /// </summary>
    private void ArrangeText(List<GameObject> Ist, float offset)
    {
        for (int i = 1; i < Ist.Count; i++)
        {
            float length = Ist[i - 1].transform.GetComponent<Renderer>().bounds.extents.x + Ist[i].transform.GetComponent<Renderer>().bounds.extents.x + offset;
            Ist[i].transform.localPosition = Ist[i - 1].transform.localPosition + (length) * new Vector3(1, 0, 0);
        }
    }

    /// <summary>
    /// Sorts ascending in place and returns the same list. For each i, it swaps list[i] with any
    /// later element that is smaller, so after pass i the smallest remaining value is at i.
    /// </summary>
    private List<float> BubblingArrange(List<float> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (list[i] > list[j])
                {
                    float temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }

        }
        return list;
    }

    private List<int> BubblingArrange(List<int> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (list[i] > list[j])
                {
                    int temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Same in-place ascending sort, but keyed on the integer parsed from each object's name. A
    /// name that is not an integer makes int.Parse throw, so this relies on the selected digits
    /// being named "1".."4".
    /// </summary>
    private List<GameObject> BubblingArrange(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (int.Parse(list[i].name) > int.Parse(list[j].name))
                {
                    GameObject temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }

        }
        return list;
    }

    /// <summary>
    /// Chains items along x at ObjdistanceX and adds GroupObjdistanceX before every index that is a
    /// multiple of SeveralGroup (index 1 excepted). For example, SeveralGroup 2 with distance 1 and
    /// gap 0.5 gives steps of 1, 1.5, 1 and 1.5. SeveralGroup 0 divides by zero.
    /// </summary>
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                // Integer division drops the remainder, so i equals (i / SeveralGroup) *
                // SeveralGroup only when i is an exact multiple of SeveralGroup.
                if ((i == i / SeveralGroup * SeveralGroup) && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceX) * new Vector3(1, 0, 0);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Lays items out in groups of Num. The vertical type builds columns that stack upward and step
    /// right by ObjdistanceX; the horizontal type builds rows that step right and stack upward by
    /// ObjdistanceY. The number of groups is Count / Num rounded up, for example 5 items with Num 2
    /// give 3 groups. Num 0 divides by zero.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:

                    // Each pass chains every item from the group's second element to the end of
                    // the list, not just to the group's end. A later pass then re-anchors its own
                    // group head and overwrites the positions after it, so the final layout is
                    // correct once all passes have run. With 5 items and Num 2 the groups end up
                    // as {0,1}, {2,3} and {4}.
                    for (int i = 0; i < ((Ist.Count % Num == 0) ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + (ObjdistanceX) * new Vector3(1, 0, 0);
                        }

                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + (ObjdistanceY) * new Vector3(0, 1, 0);
                        }
                    }

                    break;

                case ArrangeType.MoreRowFixedNumHorizontal:

                    for (int i = 0; i < ((Ist.Count % Num == 0) ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + (ObjdistanceY) * new Vector3(0, 1, 0);
                        }

                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + (ObjdistanceX) * new Vector3(1, 0, 0);
                        }
                    }

                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Simple chain: each item is placed one fixed step right of, or above, the item before it;
    /// item 0 keeps its position.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceX) * new Vector3(1, 0, 0);
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceY) * new Vector3(0, 1, 0);
                    }
                    break;

            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// 传入参数是list,待定距离，阵列类型
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="Objdistance"></param>
    /// <param name="IsTween"></param>
    /// <param name="arrangeType"></param>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads the list around its own position along one axis. With an even count, the two
        // middle items move half a step out and the rest follow a full step apart; with an odd
        // count, the middle item stays and its neighbours sit one, two, three steps out. Non-tween
        // moves write localPosition from world values, which matches only while the parent sits at
        // the origin without rotation or scale, as the groups built in InitGroup do. A single item
        // is left alone.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:

                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    // Even count, for example four items at x0 with distance 3.5: the left pass
                    // moves item 1 to x0 - 1.75 and item 0 to x0 - 5.25, and the right pass moves
                    // item 2 to x0 + 1.75 and item 3 to x0 + 5.25.
                    if (Ist.Count % 2 == 0)
                    {
                        float Position_X_L = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Position_X_L, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Position_X_L, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                Position_X_L += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Position_X_L, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Position_X_L, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                Position_X_L += Objdistance;
                            }

                        }

                        float Position_X_R = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Position_X_R, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Position_X_R, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                Position_X_R += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Position_X_R, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Position_X_R, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                Position_X_R += Objdistance;
                            }

                        }
                    }
                    else
                    {
                        // Odd count: item Count/2 keeps its place. Offsets start at a full step,
                        // so five items with distance 2 end up at -4, -2, 0, 2 and 4 relative to
                        // their start.
                        float Position_X_L = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                // In this odd-count tween branch, the target x is measured from
                                // this manager's transform, not from the item's own position.
                                iTween.MoveTo(Ist[i], iTween.Hash("x", base.transform.position.x - Position_X_L, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Position_X_L, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Position_X_L += Objdistance;
                        }

                        float Position_X_R = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", base.transform.position.x + Position_X_R, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Position_X_R, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Position_X_R += Objdistance;
                        }
                    }

                    break;
                case ArrangeType.CentreArrangeVertical:

                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    if (Ist.Count % 2 == 0)
                    {
                        float Position_Y_L = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Position_Y_L, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Position_Y_L, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                Position_Y_L += Objdistance;
                            }

                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Position_Y_L, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Position_Y_L, Ist[i].transform.position.z);
                                }
                                Position_Y_L += Objdistance;
                            }

                        }

                        float Position_Y_R = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Position_Y_R, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + Position_Y_R, Ist[Ist.Count / 2].transform.position.z);
                                }
                                Position_Y_R += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Position_Y_R, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Position_Y_R, Ist[i].transform.position.z);
                                }
                                Position_Y_R += Objdistance;
                            }

                        }
                    }
                    else
                    {
                        float Position_Y_L = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", base.transform.position.y - Position_Y_L, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Position_Y_L, Ist[i].transform.position.z);
                            }
                            Position_Y_L += Objdistance;
                        }

                        float Position_Y_R = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", base.transform.position.y + Position_Y_R, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Position_Y_R, Ist[i].transform.position.z);
                            }
                            Position_Y_R += Objdistance;
                        }
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    #endregion

    #region ~~~~~~~~~~~~~~~~~~~~   回调方法   ~~~~~~~~~~~~~~~~~~~~
    /// <summary>
    /// Ignored while an animation is running. Otherwise it marks the test as not passed and
    /// rebuilds it through NewTest; the pre-drawn arrays are reused, so the same items come back in
    /// the same order.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet input: a button is armed on "down" and acts on "up". Leaving an armed button disarms
    /// it, so sliding off a button cancels the press. Events from the confirm button are ignored by
    /// every branch here.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                // Exit only undoes a press on the button that is still armed. For a select button
                // the label goes back to white.
                if (sender != p_iOSConfirmButton)
                { 
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextSelectButtonColor;
                    }
                    if (m_buttonName.transform.parent.name == "RightButtonGroup" && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true); ;

                    }
                }
                break;
            // Down only records the pressed button and gives visual feedback; the action waits for
            // "up".
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    return;
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextInitialColor;
                    }
                    if (m_buttonName.transform.parent.name == "RightButtonGroup")
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    }
                }
                break;
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    // This branch checks only that some button is armed, through
                    // UnityEngine.Object's implicit bool, not that it is the button released. It
                    // then toggles the button's Enter marker and selects or deselects its digit.
                    // ProduceSelectClickText clears the input block again.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton)
                    {
                        m_IsClickButton = null;
                        if (m_buttonName.transform.Find("Enter").gameObject.activeSelf)
                        {
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        }
                        else
                        {
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        }
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextInitialColor;
                        m_duringAnimation = true;
                        ProduceSelectClickText();

                    }
                    if (m_buttonName.transform.parent.name == "RightButtonGroup" && m_IsClickButton)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        m_MoveIndex = 0;
                        // Sorts the selected digits by button number, so StartMove checks them in
                        // slot order starting from m_MoveIndex 0. The scale pop's oncomplete
                        // starts the checking chain in ClickEvent.
                        BubblingArrange(m_SelectButtonTextIst);
                        m_duringAnimation = true;

                        iTween.ScaleFrom(m_buttonName, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ClickEvent", "oncompletetarget", this.gameObject));
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Entry point for mouse events. The animation check comes first, so the base handler does not
    /// run at all while an animation is playing. After the base handler, p_blocked can stop further
    /// handling, the redo button is served, and status-bar children go no further. Only objects
    /// whose parent is SelectButtonGroup or RightButtonGroup react after that.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {

        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }


        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The confirm button is not stored as m_buttonName, so the tablet handler keeps working on
        // the last game button.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        // Tablets use the press-and-release handling in iOSMouseActions. Other devices use hover
        // feedback and act immediately on "down".
        if (ResourceManager.Instance.isTablet == true)
        {
            iOSMouseActions(sender, eventString); ;
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextInitialColor;
                    }
                    if (m_buttonName.transform.parent.name == "RightButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    }
                    break;

                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextSelectButtonColor;
                    }
                    if (m_buttonName.transform.parent.name == "RightButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    break;

                // Desktop "down" acts at once. A select button toggles its Enter marker and its
                // digit. The confirm button hides its marker, resets the move index, sorts the
                // selections and starts the scale pop whose oncomplete runs ClickEvent.
                case "down":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        if (m_buttonName.transform.Find("Enter").gameObject.activeSelf)
                        {
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        }
                        else
                        {
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        }
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextInitialColor;
                        m_duringAnimation = true;
                        ProduceSelectClickText();
                    }
                    if (m_buttonName.transform.parent.name == "RightButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        m_MoveIndex = 0;
                        if (m_SelectButtonTextIst.Count > 0)
                        {
                            BubblingArrange(m_SelectButtonTextIst);
                        }
                        m_duringAnimation = true;

                        iTween.ScaleFrom(m_buttonName, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ClickEvent", "oncompletetarget", this.gameObject));
                        
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Toggles the pressed button's digit in m_SelectButtonTextIst, matching by the circled text.
    /// If no digit matches, a new one is created at the button's label position, named after the
    /// button, and the label is dimmed. If one matches, that digit is destroyed and removed. Either
    /// way, the input block set by the caller is cleared.
    /// </summary>
    private void ProduceSelectClickText()
    {
        bool create = true;
        int theIndex = 0;
        for (int i = 0; i < m_SelectButtonTextIst.Count; i++)
        {
            // theIndex keeps the last match. Digits are only created when none matches, so there
            // is at most one.
            if (m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text.Equals(m_SelectButtonTextIst[i].GetComponent<TextMesh>().text))
            {
                create = false;
                theIndex = i;
               
            }
            else
            {

            }
        }
        if (create)
        {
            InitTargetText(ref m_Text, m_buttonName.transform.Find("Text").position, m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text, m_TextInitialColor, m_CurrentTextSize);
            m_Text.name = m_buttonName.name;
            // Alpha 102 out of 255 (about 40%) marks the button as selected while its copy of the
            // digit is on screen.
            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(m_TextInitialColor.r, m_TextInitialColor.g, m_TextInitialColor.b, 102);
            m_SelectButtonTextIst.Add(m_Text);
        }
        else
        {
            Destroy(m_SelectButtonTextIst[theIndex]);
            m_SelectButtonTextIst.RemoveAt(theIndex);
        }
        m_duringAnimation = false;
    }

    /// <summary>
    /// First step of the checking chain, reached from the confirm button's scale tween. The fade
    /// and the flip run side by side; the flip's oncomplete callbacks carry the chain on to
    /// StartMove.
    /// </summary>
    private void ClickEvent()
    {
        //思路:
        //1.先选择目标透明
        HideSelectTarget();
        //2.反转未选择目标
        TurnUnnecessaryTarget();

        //3.跑起，遍历
        //4.点击不允许操作,只能等遍历结束开启
    }

    //选择目标逐渐透明
    private void HideSelectTarget()
    {
        // Fades every target and every button to 40% alpha over one second, leaving the moving
        // digits as the main thing on screen.
        for (int i = 0; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ColorTo(m_SelectTargetIst[i], iTween.Hash("a", 0.4f, "time", 1, "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0.4f, "time", 1, "easetype", iTween.EaseType.linear));
        }
    }

    //旋转目标出现
    private void TurnUnnecessaryTarget()
    {
        // Turns the result panel 90° on x, edge-on to the camera, so AnginTurnUnnecessary can swap
        // its contents out of sight. The panel itself is passed along as the callback's argument.
        iTween.RotateAdd(m_ResultPanel, iTween.Hash("x", -90, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "AnginTurnUnnecessary",
            "oncompleteparams", m_ResultPanel, "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Second half of the flip: hides "?", shows Enter with the answer digits, and turns the panel
    /// back by 90°. Its oncomplete then starts moving the first selection.
    /// </summary>
    private void AnginTurnUnnecessary(GameObject obj)
    {
        obj.transform.Find("Text").gameObject.SetActive(false);
        obj.transform.Find("Enter").gameObject.SetActive(true);
        iTween.RotateAdd(obj, iTween.Hash("x", 90, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "StartMove",
            "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Moves the current selection to the start point, then JudgeResult runs. With nothing
    /// selected, the test fails at once: every answer digit turns red and drops to the ground. The
    /// three answer digits always exist, so the last one's tween reaches InvokeFinish.
    /// </summary>
    private void StartMove()
    {
        if (m_SelectButtonTextIst.Count > 0)
        {
            iTween.MoveTo(m_SelectButtonTextIst[m_MoveIndex], iTween.Hash("position", m_StartMoveGoalDot.transform.position, "time", 1.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "JudgeResult",
            "oncompletetarget", this.gameObject));
        }
        else
        {
            // Marks a failure caused by answer digits left on the panel, so FailedEffect places
            // the beacon on the first of them.
            m_ErrorState = true;

            m_currentTestIsCorrect = false;

            for (int i = 0; i < m_ResultPanelTextIst.Count; i++)
            {
                m_ResultPanelTextIst[i].GetComponent<TextMesh>().color = m_TextErrorColor;
                if (i == m_ResultPanelTextIst.Count - 1)
                {
                    iTween.MoveTo(m_ResultPanelTextIst[i], iTween.Hash("y", m_Ground.transform.position.y+m_ResultPanelTextIst[i].GetComponent<Renderer>().bounds.extents.y - 0.2f, "time", 1.5f, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish",
                "oncompletetarget", this.gameObject));
                }
                else
                {
                    iTween.MoveTo(m_ResultPanelTextIst[i], iTween.Hash("y", m_Ground.transform.position.y + m_ResultPanelTextIst[i].GetComponent<Renderer>().bounds.extents.y - 0.2f, "time", 1.5f, "delay", 1, "easetype", iTween.EaseType.easeInBack));
                }
            }
        }
    }

    /// <summary>
    /// Chooses the path for the digit now at the start point. A match slides it over to its answer
    /// digit, and RightMoveEnd then lowers it onto that digit. A miss slides it to the end point,
    /// and ErrorMoveEnd drops it to the ground, which ends the test with no further selections
    /// checked.
    /// </summary>
    private void JudgeResult()
    {
        if (IsResult())
        {
            m_currentTestIsCorrect = true;

            //正确，从开始点移动到结果物体点
            iTween.MoveTo(m_SelectButtonTextIst[m_MoveIndex], iTween.Hash("x", m_ResultPanelTextIst[m_RightTextIndex].transform.position.x, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "RightMoveEnd",
            "oncompletetarget", this.gameObject));
        }
        else
        {
            m_currentTestIsCorrect = false;

            //错误，从开始点移动到最终点删除
            iTween.MoveTo(m_SelectButtonTextIst[m_MoveIndex], iTween.Hash("x", m_EndMoveGoalDot.transform.position.x, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ErrorMoveEnd",
            "oncompletetarget", this.gameObject));
        }

    }

    /// <summary>
    /// Linear search by name, since a selection and its answer digit share the plain slot number as
    /// their name. On a match it stores the answer's index in m_RightTextIndex for RightMoveEnd and
    /// MoveAfter.
    /// </summary>
    private bool IsResult()
    {
        bool ResultIsRight = false;
        for (int i = 0; i < m_ResultPanelTextIst.Count; i++)
        {
            if (m_SelectButtonTextIst[m_MoveIndex].name == m_ResultPanelTextIst[i].name)
            {
                ResultIsRight = true;
                m_RightTextIndex = i;
                break;
            }
        }
        return ResultIsRight;
    }

    /// <summary>
    /// Second leg of a correct move: the digit has already reached the answer's x and now moves
    /// vertically onto the answer digit at the same speed, then MoveAfter runs.
    /// </summary>
    private void RightMoveEnd()
    {
        iTween.MoveTo(m_SelectButtonTextIst[m_MoveIndex], iTween.Hash("y", m_ResultPanelTextIst[m_RightTextIndex].transform.position.y, "speed", 3, "delay", 0, "easetype", iTween.EaseType.linear, "oncomplete", "MoveAfter",
            "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Clears m_ErrorState so FailedEffect puts the beacon at the end point. The digit then turns
    /// red and falls to the ground before the result is reported.
    /// </summary>
    private void ErrorMoveEnd()
    {
        m_ErrorState = false;

        m_SelectButtonTextIst[m_MoveIndex].GetComponent<TextMesh>().color = m_TextErrorColor;

        iTween.MoveTo(m_SelectButtonTextIst[m_MoveIndex], iTween.Hash("y", m_Ground.transform.position.y + m_SelectButtonTextIst[m_MoveIndex].GetComponent<Renderer>().bounds.extents.y - 0.2f, "time", 1.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish",
           "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Takes the matched answer off the panel and colours the selection blue. If more selections
    /// remain, it goes on to the next one. After the last selection, any answer digits left over
    /// mean some right item was not selected, and the test fails; otherwise it finishes with the
    /// correct flag still true.
    /// </summary>
    private void MoveAfter()
    {
        m_ResultPanelTextIst[m_RightTextIndex].SetActive(false);
        m_ResultPanelTextIst.RemoveAt(m_RightTextIndex);
        m_SelectButtonTextIst[m_MoveIndex].GetComponent<TextMesh>().color = m_TextRightColor;
        // True only for the last selection, index Count - 1. For example, the selections ① and ③
        // against the answers ①, ③ and ④ advance once; then ④ is left over and the test fails.
        if (m_MoveIndex > m_SelectButtonTextIst.Count - 2)
        {

            if (m_ResultPanelTextIst.Count > 0)
            {
                m_ErrorState = true;

                m_currentTestIsCorrect = false;

                for (int i = 0; i < m_ResultPanelTextIst.Count; i++)
                {
                    m_ResultPanelTextIst[i].GetComponent<TextMesh>().color = m_TextErrorColor;
                    if (i == m_ResultPanelTextIst.Count - 1)
                    {
                        iTween.MoveTo(m_ResultPanelTextIst[i], iTween.Hash("y", m_Ground.transform.position.y + m_ResultPanelTextIst[i].GetComponent<Renderer>().bounds.extents.y - 0.2f, "time", 1.5f, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish",
                    "oncompletetarget", this.gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ResultPanelTextIst[i], iTween.Hash("y", m_Ground.transform.position.y + m_ResultPanelTextIst[i].GetComponent<Renderer>().bounds.extents.y - 0.2f, "time", 1.5f, "delay", 1, "easetype", iTween.EaseType.easeInBack));
                    }
                }
            }
            else
            {
                InvokeFinish();
            }
        }
        else
        {
            m_MoveIndex++;
            StartMove();
        }
    }

    /// <summary>
    /// Waits 0.5 s before Finish so the last tween can settle on screen.
    /// </summary>
    private void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Shows the player and reports the result. A success advances m_currentTest before the status
    /// bar update, so the next NewTest builds the next test's data. A failure keeps the index,
    /// shows the beacon and reports the failure.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            Debug.Log("zheng");

            m_currentTest++;

            // Progress fraction after this success, for example 1 / 7 ≈ 0.14 after the first test.
            float percent = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(percent);

        }
        else
        {
            Debug.Log("cyi");

            // The failure path calls the same player update as the success path; what separates
            // the two outcomes here is the beacon and UpdateStatusBarOnFailure.
            UpdatePlayerOnSuccess();

            p_beaconMiddle.SetActive(true);
            FailedEffect();

            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// With m_ErrorState set, m_ResultPanelTextIst is non-empty on both paths that set it, so index
    /// 0 exists. Otherwise the beacon goes to the end point's x at y 0, where the wrong digit fell.
    /// </summary>
    private void FailedEffect()
    {
        if (m_ErrorState)
        {
            p_beaconMiddle.transform.position = m_ResultPanelTextIst[0].transform.position;
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(m_EndMoveGoalDot.transform.position.x, 0, 0);
        }
    }

    #endregion

    #region ~~~~~~~~~~~~~~~~~~~~   本关特殊方法实现   ~~~~~~~~~~~~~~~~~~~~

    /// <summary>
    /// Destroys everything built for the current test. The single-object fields hold the last
    /// created instance. Destroying the group parents also removes every button, target and
    /// selected digit under them, and destroying the result panel removes the answer digits under
    /// Enter. FunctionGot, the ground and the anchors are kept.
    /// </summary>
    private void ClearALLTarget()
    {
         
        if (m_Text != null)
        {
            Destroy(m_Text);
        }
        if (m_SelectButton != null)
        {
            Destroy(m_SelectButton);
        }
        if (m_SelectPlatform != null)
        {
            Destroy(m_SelectPlatform);
        }
        if (m_TargetButtom != null)
        {
            Destroy(m_TargetButtom);
        }
        if (m_TitlePanel != null)
        {
            Destroy(m_TitlePanel);
        }
        if (m_ResultPanel != null)
        {
            Destroy(m_ResultPanel);
        }
        if (m_RightButton != null)
        {
            Destroy(m_RightButton);
        }
        if (m_ErrorTarget != null)
        {
            Destroy(m_ErrorTarget);
        }
        if (m_RightTarget != null)
        {
            Destroy(m_RightTarget);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_RightButtonGroup != null)
        {
            Destroy(m_RightButtonGroup);
        }


        // The lists are cleared after the objects are destroyed so the next build does not see
        // references to destroyed objects; each Init method appends to them.
        m_SelectButtonIst.Clear();
        m_SelectTargetIst.Clear();
        m_SelectTargetArrangeIst.Clear();
        m_ResultPanelTextIst.Clear();
        m_SelectButtonTextIst.Clear();
    }

    /// <summary>
    /// Resets the per-attempt state and rebuilds the scene for m_currentTest from the arrays drawn
    /// in Start. It serves both a redo, with the same index, and the next test after m_currentTest
    /// has advanced.
    /// </summary>
    protected override void NewTest()
    {

        ClearALLTarget();

        //创建游戏元素

        m_duringAnimation = false;

        m_IsClickButton = null;

        m_MoveIndex = 0;

        m_RightTextIndex = 0;

        // BuildSectionUI ends in InitState, which blocks input again until the new intro animation
        // finishes.
        BuildSectionUI();
    }
    #endregion


}
