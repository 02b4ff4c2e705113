/*
 * Runs one section of a picking game. It loads prefabs from an asset bundle, builds a background,
 * ground and a drifting prompt panel, then for each of m_maxTest rounds spawns a set of right and
 * wrong targets at random, spaced-out positions over a backdrop of rising bubbles. Start builds
 * the shared scene once, and InitGameVariables draws in advance which template indices each round
 * shows. BuildSectionUI then builds the round for m_currentTest, and NewTest tears it down and
 * rebuilds it. Clicks arrive through MouseActions, get judged by the clicked object's name, and
 * chain through iTween oncomplete callbacks and Invoke calls into Finish, while m_duringAnimation
 * blocks input during every animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Relies on SectionManager for p_assetBundle, p_player, p_redo, p_iOSConfirmButton, p_statusBar,
/// p_blocked and the status-bar and test-finished hooks called below.
/// </summary>
public class TheQuadRangleOfLifeManager : SectionManager
{
    #region button 预置体
    /// <summary>
    /// Loaded once in LoadAssetBundle. The right, error and bubble prefabs act as containers whose
    /// direct children are the individual variants, collected by ErgodicAllTarget.
    /// </summary>
    GameObject m_FunctionGotPrefab;
    GameObject m_GroundPrefab;
    GameObject m_PanelPrefab;
    GameObject m_RightTargetPrefab;
    GameObject m_ErrorTargetPrefab;
    GameObject m_BubblePrefab;

    /// <summary>
    /// Holds FunctionGot, whose PanelGoalDot and BubbleGoalDot children are looked up in
    /// InitPritAndAllDot. It is not destroyed between rounds.
    /// </summary>
    GameObject m_FunctionGot;//功能对象
    GameObject m_Ground;//地面
    GameObject m_Panel;//控制台
    /// <summary>
    /// m_RightTarget, m_ErrorTarget and m_Bubble each keep only the most recently instantiated
    /// object, because every spawn loop overwrites them.
    /// </summary>
    GameObject m_RightTarget;//点击对象
    GameObject m_ErrorTarget;//点击对象
    GameObject m_Bubble;//背景气泡对象
    #endregion
    /// <summary>
    /// The name "TargetGroup" is what the mouse handlers compare against a sender's parent name to
    /// tell a clickable target from any other sender.
    /// </summary>
    GameObject m_TargetGroup;//点击对象组合
    GameObject m_BubbleGroup;//背景气泡对象
    /// <summary>
    /// Parent for the fading copies made by ChangeCurrectShape, so that destroying the group in
    /// ClearALLTarget removes any copies left over.
    /// </summary>
    GameObject m_DisappearTargetGroup;//消失点击对象
    GameObject m_PanelGoalDot;//控制台目标

    /// <summary>
    /// Set by MouseActions to the last sender that is not the iOS confirm button. Every highlight,
    /// judge and feedback step afterwards acts on this object.
    /// </summary>
    GameObject m_buttonName;//点击对象名称
    /// <summary>
    /// The clicked object's name, which InitRightTarget and InitErrorTarget set from its Text mesh.
    /// JudgeSelectSeat compares it.
    /// </summary>
    string m_buttonClickStr;//点击对象里面的文字
    /// <summary>
    /// Used only by the tablet path. It is set on "down" and cleared on "exit" or "up", so "up"
    /// commits a pick only if the press is still on the same target.
    /// </summary>
    GameObject m_SelectClickButton;
    GameObject m_BubbleGoalDot;//背景气泡目标
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
    /// <summary>
    /// Copied from GameController in InitGameVariables. It chooses how many right and wrong targets
    /// each round has.
    /// </summary>
    int m_currentLevel;
    int m_currentTest;
    int m_maxResult = 10;
    /// <summary>
    /// Number of rounds. It sizes the per-round arrays below and is the denominator of the progress
    /// fraction in Finish.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Per-round counts of right and wrong targets, indexed by m_currentTest.
    /// </summary>
    int[] m_RightCounts, m_ErrorCounts;
    /// <summary>
    /// Per-round lists of distinct indices into the right and error package lists, drawn once in
    /// InitGameVariables. A redo of a round therefore shows the same templates.
    /// </summary>
    List<int>[] m_RightIndexs, m_ErrorIndexs;
    /// <summary>
    /// Result of the latest judgement. Finish reads it to decide between advancing and counting a
    /// failure.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// True while a tween sequence is running. MouseActions and RedoCurrentTest ignore input while
    /// it is set, and the end of each animation chain clears it.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Templates taken from the container prefabs' children. The random draws in InitGameVariables
    /// use their Count as the exclusive upper bound.
    /// </summary>
    List<GameObject> m_RightTargetPackageIst = new List<GameObject>();
    List<GameObject> m_ErrorTargetPackageIst = new List<GameObject>();
    List<GameObject> m_BubblePackageIst = new List<GameObject>();
    List<GameObject> m_RightTargetIst = new List<GameObject>();
    List<GameObject> m_ErrorTargetIst = new List<GameObject>();
    /// <summary>
    /// All target instances of the current round, right ones first and then wrong ones.
    /// RandomTarget positions them, and they are dimmed and moved as a group.
    /// </summary>
    List<GameObject> m_ArrangeTargetIst = new List<GameObject>();
    /// <summary>
    /// Only the 15 initial bubbles. Bubbles from the repeating spawner are not added.
    /// </summary>
    List<GameObject> m_BubbleIst = new List<GameObject>();

    #region 排列控制
    /// <summary>
    /// Layout modes read by the ArrangeTarget overloads and CentreArrangeTarget.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal,//一排不定水平排列
        OneRowRandomNumVertical,//一排不定竖直排列
        CentreArrangeHorizontal,//居中排列水平
        CentreArrangeVertical,//居中排列垂直
        MoreRowFixedNumHorizontal,//多排固定个数排列水平
        MoreRowFixedNumVertical//多排固定个数排列垂直
    }
    /// <summary>
    /// Minimum spacing handed to RandomTarget for the targets. Both values are set to 2.5 in
    /// InitBackGround.
    /// </summary>
    float m_targetBorderX;//目标生成都围X边界
    float m_targetBorderY;//目标生成都围Y边界
    /// <summary>
    /// Scratch candidate coordinates that RandomTarget overwrites on every placement attempt.
    /// </summary>
    float m_positionXTemp;//临时成成目标X位置
    float m_positionYTemp;//临时成成目标Y位置
    #endregion
    Color32 m_TextErrorColor = new Color32(60, 120, 210, 255);
    /// <summary>
    /// Correct picks made in the current round. SelectRightTarget compares it with
    /// m_RightCounts[m_currentTest], and NewTest resets it.
    /// </summary>
    int m_SelectCount = 0;
    /// <summary>
    /// Wrong-answer counter raised in Finish. When it reaches 2, the test ends through
    /// WaitOnFailure(1).
    /// </summary>
    int m_LifeCount = 0;
    static Dictionary<string, int> cow;
    static Dictionary<string, int> cox;
    /// <summary>
    /// The order matters. LoadAssetBundle must fill the prefabs before InitAllfont edits them and
    /// before InitBackGround instantiates them and fills the package lists. InitGameVariables needs
    /// those list counts for its draws, and BuildSectionUI needs everything above.
    /// </summary>
    void Start()
    {

        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();

    }
    void Update()
    {

    }
    /// <summary>
    /// Each prefab is fetched by a fixed asset name. A missing name leaves its field null, which
    /// fails later, when the field is first used.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("TheQuadRangleOfLifeManagerFunctionGot");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("TheQuadRangleOfLifeManagerGround");
        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("TheQuadRangleOfLifeManagerPanel");
        m_RightTargetPrefab = p_assetBundle.LoadAsset<GameObject>("TheQuadRangleOfLifeManagerRightTarget");
        m_ErrorTargetPrefab = p_assetBundle.LoadAsset<GameObject>("TheQuadRangleOfLifeManagerErrorTarget");
        m_BubblePrefab = p_assetBundle.LoadAsset<GameObject>("TheQuadRangleOfLifeManagerBubble");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_03quad");
    }
    void InitAllfont()
    {
        // The font is applied to the prefab assets themselves, so every later instance inherits
        // it. A TextMesh renders correctly only when its MeshRenderer uses the font's own
        // material, which is why both the font and the material are set.
        m_PanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_PanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        // Every variant child of the right and error prefabs must have a "Text" child.
        // Transform.Find returns null otherwise, and the GetComponent call on that null throws.
        for (int i = 0; i < m_RightTargetPrefab.transform.childCount; i++)
        {
            m_RightTargetPrefab.transform.GetChild(i).Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_RightTargetPrefab.transform.GetChild(i).Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        for (int i = 0; i < m_ErrorTargetPrefab.transform.childCount; i++)
        {
            m_ErrorTargetPrefab.transform.GetChild(i).Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_ErrorTargetPrefab.transform.GetChild(i).Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
    }
    /// <summary>
    /// Reuses the scene object named "Background" and swaps in the template's sprite at
    /// sortingOrder 0. If the template has a "Top" child, a separate overlay at sortingOrder 90 is
    /// created under the background and pinned to the top edge.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        // Treated as the background's half-height in world units. The overlay's centre is set to 6
        // minus its own half-height, so its top edge sits at y = 6. For example, extents.y = 1
        // gives localPosition y = 5.
        float m_markSpriteBackgroundExtentY = 6;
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
            m_BackGroundTop.transform.localPosition = new Vector3(0, m_markSpriteBackgroundExtentY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// Runs once from Start. The ground, FunctionGot and the package lists created here outlive
    /// every round.
    /// </summary>
    void InitBackGround()
    {
        float m_markSpriteBackgroundExtentY = 6;
        ChangeBackGround(m_BackGroundPrefab);
        m_Ground = GameObject.Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // Puts the ground's bottom edge at y = -6. For example, a sprite with extents.y 0.5 is
        // centred at -5.5. InitPlayer later stands the player on this centre.
        m_Ground.transform.position = new Vector3(0, -m_markSpriteBackgroundExtentY + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground.transform.localScale = Vector3.one;

        m_FunctionGot = GameObject.Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;

        m_targetBorderX = 2.5f;//X边界范围
        m_targetBorderY = 2.5f;//Y边界范围
        // Must run after LoadAssetBundle and before InitGameVariables, which draws indices bounded
        // by the lists filled here.
        ErgodicAllTarget();
    }
    /// <summary>
    /// Copies each container prefab's direct children into its package list, in hierarchy order.
    /// </summary>
    void ErgodicAllTarget()
    {
        foreach (Transform item in m_RightTargetPrefab.transform)
        {
            m_RightTargetPackageIst.Add(item.gameObject);
        }
        foreach (Transform item in m_ErrorTargetPrefab.transform)
        {
            m_ErrorTargetPackageIst.Add(item.gameObject);
        }
        foreach (Transform item in m_BubblePrefab.transform)
        {
            m_BubblePackageIst.Add(item.gameObject);
        }
    }
    /// <summary>
    /// Level 0 gives 2 right and 3 wrong targets per round, and level 1 gives 3 right and 2 wrong.
    /// Any other level leaves both counts at the int default of 0, so no targets are spawned.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_RightCounts = new int[m_maxTest];
        m_ErrorCounts = new int[m_maxTest];
        m_RightIndexs = new List<int>[m_maxTest];
        m_ErrorIndexs = new List<int>[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                m_RightCounts[i] = 2;
                m_ErrorCounts[i] = 3;
            }
            else if (m_currentLevel == 1)
            {
                m_RightCounts[i] = 3;
                m_ErrorCounts[i] = 2;
            }

            m_RightIndexs[i] = new List<int>();
            // Rejection sampling for distinct indices. Random.Range(int, int) excludes its upper
            // bound, so draws fall in 0..Count-1. The loop only exits once enough distinct values
            // exist, so the package needs at least m_RightCounts[i] variants.
            while (m_RightIndexs[i].Count < m_RightCounts[i])
            {
                int m_RightRandom = Random.Range(0, m_RightTargetPackageIst.Count);

                // The first draw is accepted as is, and later draws are checked linearly against
                // those already kept. For example, with 4 variants and 3 wanted, draws 2, 2, 0, 3
                // yield [2, 0, 3].
                if (m_RightIndexs[i].Count == 0)
                {
                    m_RightIndexs[i].Add(m_RightRandom);
                }
                else
                {
                    bool m_currentIsExist = false;//状态标志位,默认该随机参数没有存在在集合中
                    for (int r = 0; r < m_RightIndexs[i].Count; r++)
                    {
                        if (m_RightRandom == m_RightIndexs[i][r])
                        {
                            m_currentIsExist = true;
                            break;
                        }
                    }
                    if (!m_currentIsExist)
                    {
                        m_RightIndexs[i].Add(m_RightRandom);
                    }
                }
            }
            // Same distinct-index sampling for the wrong targets, bounded by the error package
            // count.
            m_ErrorIndexs[i] = new List<int>();
            while (m_ErrorIndexs[i].Count < m_ErrorCounts[i])
            {
                int m_ErrorRandom = Random.Range(0, m_ErrorTargetPackageIst.Count);

                if (m_ErrorIndexs[i].Count == 0)
                {
                    m_ErrorIndexs[i].Add(m_ErrorRandom);
                }
                else
                {
                    bool m_currentIsExist = false;//状态标志位,默认该随机参数没有存在在集合中
                    for (int r = 0; r < m_ErrorIndexs[i].Count; r++)
                    {
                        if (m_ErrorRandom == m_ErrorIndexs[i][r])
                        {
                            m_currentIsExist = true;
                            break;
                        }
                    }
                    if (!m_currentIsExist)
                    {
                        m_ErrorIndexs[i].Add(m_ErrorRandom);
                    }
                }
            }
        }
    }
    /// <summary>
    /// The dots are looked up only on round 0, because FunctionGot survives ClearALLTarget and the
    /// references stay valid. Their positions are reapplied every round.
    /// </summary>
    void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_PanelGoalDot = m_FunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_BubbleGoalDot = m_FunctionGot.transform.Find("BubbleGoalDot").gameObject;
        }

        // Local to FunctionGot at the origin, so the panel hovers at y = 4 and bubbles start near
        // the bottom edge at y = -6.
        m_PanelGoalDot.transform.localPosition = new Vector3(0, 4, 0);
        m_BubbleGoalDot.transform.localPosition = new Vector3(0, -6, 0);
    }
    /// <summary>
    /// The dots must be positioned before InitPanel and the bubble spawner read them. InitGroup
    /// must run before the targets are parented. Right targets are built before wrong ones, and
    /// InitState runs last, so it animates the positions RandomTarget has already set.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitPanel();
        InitRightTarget();
        InitErrorTarget();
        InitArrangeTarget();
        InitInitialBubble();

        InitState();
    }
    /// <summary>
    /// MoveFrom starts each target at y = -7 and brings it up to its placed position. Only the last
    /// target's tween calls Open, and input stays locked until that callback chain clears
    /// m_duringAnimation.
    /// </summary>
    void InitState()
    {
        m_duringAnimation = true;
        for (int i = 0; i < m_ArrangeTargetIst.Count; i++)
        {
            if (i == m_ArrangeTargetIst.Count - 1)
            {
                iTween.MoveFrom(m_ArrangeTargetIst[i], iTween.Hash("y", -7f, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutQuad,
                     "oncomplete", "Open", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveFrom(m_ArrangeTargetIst[i], iTween.Hash("y", -7f, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
            }
        }
    }
    /// <summary>
    /// iTween reaches this by method name on this.gameObject. It adds a 0.5 s pause before
    /// InitPanelState unlocks input.
    /// </summary>
    void Open()
    {
        Invoke("InitPanelState", 0.5f);
    }
    void InitPanelState()
    {
        m_duringAnimation = false;
    }
    /// <summary>
    /// The player is hidden in this section but still configured. It is placed at x = -8 with its
    /// bottom resting on the ground's centre line, which is the ground y plus half the player's
    /// height.
    /// </summary>
    void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }

    /// <summary>
    /// Creates fresh empty parents every round. ClearALLTarget destroys them, which also removes
    /// every child parented under them.
    /// </summary>
    void InitGroup()
    {
        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;
        m_BubbleGroup = new GameObject("BubbleGroup");
        m_BubbleGroup.transform.position = Vector3.zero;
        m_DisappearTargetGroup = new GameObject("mDisappearTargetGroup");
        m_DisappearTargetGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// MonsterFly and MonsterFlyGetBack name each other as oncomplete, so the panel drifts
    /// endlessly within ±0.2 of PanelGoalDot at speed 0.1. The tween lives on m_Panel and stops
    /// when ClearALLTarget destroys it.
    /// </summary>
    void MonsterFly()
    {
        iTween.MoveTo(m_Panel, iTween.Hash("x", m_PanelGoalDot.transform.position.x + Random.Range(-0.2f, 0.2f), "y", m_PanelGoalDot.transform.position.y + Random.Range(-0.2f, 0.2f), "speed", 0.1f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "MonsterFlyGetBack", "oncompletetarget", this.gameObject));
    }
    void MonsterFlyGetBack()
    {
        iTween.MoveTo(m_Panel, iTween.Hash("x", m_PanelGoalDot.transform.position.x + Random.Range(-0.2f, 0.2f), "y", m_PanelGoalDot.transform.position.y + Random.Range(-0.2f, 0.2f), "speed", 0.1f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "MonsterFly", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Builds the prompt panel at PanelGoalDot, sets its prompt text and starts the drift loop.
    /// </summary>
    void InitPanel()
    {
        m_Panel = GameObject.Instantiate(m_PanelPrefab);
        m_Panel.name = "Panel";
        m_Panel.transform.position = m_PanelGoalDot.transform.position;
        m_Panel.transform.Find("Text").GetComponent<TextMesh>().text = "选出下列图形中近似的四边形";

        MonsterFly();
    }
    /// <summary>
    /// Each instance is named after its Text string, and that name alone decides correctness in
    /// JudgeSelectSeat. The zero position is temporary, because InitArrangeTarget scatters the
    /// targets afterwards.
    /// </summary>
    void InitRightTarget()
    {
        for (int i = 0; i < m_RightCounts[m_currentTest]; i++)
        {
            m_RightTarget = GameObject.Instantiate(m_RightTargetPackageIst[m_RightIndexs[m_currentTest][i]]);
            m_RightTarget.name = m_RightTarget.transform.Find("Text").GetComponent<TextMesh>().text;
            m_RightTarget.transform.parent = m_TargetGroup.transform;
            m_RightTarget.transform.position = Vector3.zero;
            m_RightTarget.AddComponent<OnMouseAction>();
            m_RightTargetPackageIst.Add(m_RightTarget);//选中目标物体添加到已实例化目标容器中
            m_ArrangeTargetIst.Add(m_RightTarget);//选中目标物体添加到已实例化目标容器中

        }

    }
    /// <summary>
    /// Mirrors InitRightTarget for the wrong templates. These targets are appended after the right
    /// ones in m_ArrangeTargetIst.
    /// </summary>
    void InitErrorTarget()
    {
        for (int i = 0; i < m_ErrorCounts[m_currentTest]; i++)
        {
            m_ErrorTarget = GameObject.Instantiate(m_ErrorTargetPackageIst[m_ErrorIndexs[m_currentTest][i]]);
            m_ErrorTarget.name = m_ErrorTarget.transform.Find("Text").GetComponent<TextMesh>().text;
            m_ErrorTarget.transform.parent = m_TargetGroup.transform;
            m_ErrorTarget.transform.position = Vector3.zero;
            m_ErrorTarget.AddComponent<OnMouseAction>();
            m_ErrorTargetPackageIst.Add(m_ErrorTarget);//选中目标物体添加到已实例化目标容器中
            m_ArrangeTargetIst.Add(m_ErrorTarget);//选中目标物体添加到已实例化目标容器中

        }

    }
    /// <summary>
    /// Scatters all targets of the round, keeping any two at least 2.5 apart on x or on y.
    /// </summary>
    void InitArrangeTarget()
    {
        RandomTarget(m_ArrangeTargetIst, m_targetBorderX, m_targetBorderY);

    }
    /// <summary>
    /// Random.Range(-7, 7) is the int overload, so the x offset is a whole number from -7 to 6. The
    /// y offset puts spawns at BubbleGoalDot minus 0.5, which is -6.5 while FunctionGot sits at the
    /// origin. The sorting order is 2, 3 or 4.
    /// </summary>
    void InitBubble()
    {
        m_Bubble = GameObject.Instantiate(m_BubblePackageIst[Random.Range(0, m_BubblePackageIst.Count)]);
        m_Bubble.name = "Bubble";
        m_Bubble.transform.parent = m_BubbleGroup.transform;
        m_Bubble.transform.position = m_BubbleGoalDot.transform.position + new Vector3(Random.Range(-7, 7), -0.5f, 0);
        m_Bubble.transform.localScale = new Vector3(Random.Range(0.8f, 1.2f), Random.Range(0.8f, 1.2f), Random.Range(0.8f, 1.2f));
        m_Bubble.transform.Find("Target").GetComponent<Renderer>().sortingOrder = Random.Range(2, 5);
        AscendTween(m_Bubble);
    }
    /// <summary>
    /// Spawns 15 bubbles and scatters them over the screen with 1.5 spacing, so the backdrop starts
    /// full instead of empty, then hands over to the repeating spawner.
    /// </summary>
    void InitInitialBubble()
    {
        for (int i = 0; i < 15; i++)
        {
            InitBubble();
            m_BubbleIst.Add(m_Bubble);
        }
        RandomTarget(m_BubbleIst, 1.5f, 1.5f);//初始化气泡位置
        InitLoopBubble();//循环生成气泡
    }
    void InitLoopBubble()
    {
        // Calls InitBubble by name immediately and then every 0.4 s. Only CancelInvoke in
        // ClearALLTarget stops it.
        InvokeRepeating("InitBubble", 0, 0.4f);
    }
    /// <summary>
    /// 气泡升动画
    /// </summary>
    void AscendTween(GameObject Obj)
    {
        // The child "Target" sways sideways in an endless ping-pong. Meanwhile the bubble root
        // rises to y = 6.5 at a random speed, then passes itself through oncompleteparams to
        // DestroyBubble.
        iTween.MoveBy(Obj.transform.Find("Target").gameObject, iTween.Hash("x", Random.Range(0.1f, 0.4f), "time", 1f, "easetype", iTween.EaseType.easeInOutQuad, "looptype", iTween.LoopType.pingPong));
        iTween.MoveTo(Obj, iTween.Hash("y", 6.5f, "speed", Random.Range(1f, 2f), "delay", 0.5f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "DestroyBubble",
            "oncompleteparams", Obj, "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Destroys the bubble that AscendTween passed in once it reaches the top. Bubbles still rising
    /// when BubbleGroup is destroyed go with their parent.
    /// </summary>
    void DestroyBubble(GameObject Obj)
    {
        Destroy(Obj);
    }
    /// <summary>
    /// 随机目标
    /// </summary>
    /// <param name="Ist">操作列表</param>
    /// <param name="X_Interval">X轴偏移</param>
    /// <param name="Y_Interval">Y轴偏移</param>
    void RandomTarget(List<GameObject> Ist, float X_Interval, float Y_Interval)
    {
        float[] randomX = new float[Ist.Count];
        float[] randomY = new float[Ist.Count];

        bool mFlagCirculation = false;//控制循环标志位

        bool judge = false;//状态标志位，判断是否当前选择位置重复

        for (int i = 0; i < Ist.Count; i++)
        {
            mFlagCirculation = true;//当不满足条件时多次循环
            while (mFlagCirculation)
            {
                // judge stays true unless some earlier point rejects this candidate. It is reset
                // on every attempt.
                judge = true;//当循环第一数据循环结束时
                bool JudgeX = true;//状态标志位，X轴坐标判断默认为有效数据
                bool JudgeY = true;//状态标志位，Y轴坐标判断默认为有效数据

                m_positionXTemp = Random.Range(-6.5f, 6.5f);
                m_positionYTemp = Random.Range(-3f, 2f);
                // The first item has nothing to collide with and is taken at once.
                if (i == 0)
                {
                    randomX[i] = m_positionXTemp;
                    randomY[i] = m_positionYTemp;
                    mFlagCirculation = false;
                }
                else if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        if (randomX[j] + X_Interval < m_positionXTemp || randomX[j] - X_Interval > m_positionXTemp)
                        {
                            JudgeX = true;//状态标志位，X轴坐标判断默认为有效数据
                        }
                        else
                        {
                            JudgeX = false;//判断数据无效
                        }

                        if (randomY[j] + Y_Interval < m_positionYTemp || randomY[j] - Y_Interval > m_positionYTemp)
                        {
                            JudgeY = true;//状态标志位，Y轴坐标判断默认为有效数据
                        }
                        else
                        {
                            JudgeY = false;//判断数据无效
                        }

                        // Both axes being too close means the candidate sits inside an earlier
                        // point's box. For example, with intervals 2.5 and earlier (0, 0),
                        // candidate (1, 1.9) is rejected, while (3, 0) passes because 3 > 2.5 on
                        // x.
                        if (!JudgeX && !JudgeY)//如果X和Y坐标都为false。判断失败，结束当前循环条件的一次循环，重新进行判断
                        {
                            judge = false;//当下一数据生成时，之前数据验证是否有重复
                            break;
                        }
                        JudgeX = true;
                        JudgeY = true;
                    }
                }
                if (judge)
                {
                    randomX[i] = m_positionXTemp;
                    randomY[i] = m_positionYTemp;
                    mFlagCirculation = false;
                }
            }
        }
        // Positions are applied only after every slot is found, and they are world positions with
        // z = 0.
        for (int j = 0; j < Ist.Count; j++)
        {
            Ist[j].transform.position = new Vector3(randomX[j], randomY[j], 0);
        }
    }
    /// <summary>
    /// 组排列
    /// </summary>
    /// <param name="Ist">操作列表</param>
    /// <param name="ObjdistanceX">目标之间的距离</param>
    /// <param name="SeveralGroup">几个一组</param>
    /// <param name="GroupObjdistanceX">下一组与上一组中最后一个目标之间的距离</param>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 00)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                // Integer division makes the test true when i is a multiple of SeveralGroup. For
                // SeveralGroup = 2, items 2 and 4 get the extra GroupObjdistanceX gap.
                // SeveralGroup must be non-zero, or the division throws.
                if (i == i / SeveralGroup * SeveralGroup && i > 1)//i!=0 是因为第一组数量不够不进行组拆分，当i！=0时，进行拆分
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1f, 0, 0);
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1f, 0, 0);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }


    }
    /// <summary>
    /// 前两个参数为移动 X和Y方向
    /// 当arrangeType==TheQuadRangleOfLifeManager.ArrangeType.MoreRowFixedNumHorizontal||
    /// arrangeType==TheQuadRangleOfLifeManager.ArrangeType.MoreRowFixedNumVertical
    /// 后两个参队存在，X,Y为布局的总大小，Num为几个一行
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ObjdistanceX"></param>
    /// <param name="ObjdistanceY"></param>
    /// <param name="arrangeType"></param>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)//双列队列
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    // For example, Count 5 and Num 2 give 3 groups. Pass 0 stacks items 1 to 4
                    // upward from 0, pass 1 moves 2 right of 0 and restacks 3 and 4, and pass 2
                    // moves 4 right of 2. The result is columns [0,1], [2,3], [4].
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1f, 0);
                        }
                    }
                    break;
                // Same scheme with the axes swapped. Items run along x within a row, and each
                // row's first item sits ObjdistanceY above the previous row's first item.
                case ArrangeType.MoreRowFixedNumHorizontal:

                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1f, 0);
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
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
    /// Simple chain: every item is placed ObjdistanceX right of, or ObjdistanceY above, the one
    /// before it, starting from Ist[0].
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal://适用于目标数量不固定
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1f, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:

                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1f, 0);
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
    /// 水平按照同一个方向排列
    /// 以第一个节点为中心进行镜像切换，如果object数量为偶数则以第三第四个节点为中心，也不要是三第二节点为中心镜像排列
    /// 第一个参数，操作列表
    /// 第二个参数，感官对象与感官对象之间的距离
    /// 第四个参数，以中心向两边镜像发散
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="Objdistance"></param>
    /// <param name="IsTween">是否启用动画</param>
    /// <param name="arrangeType"></param>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    // With an even count, the left half moves left by d/2, 3d/2 and so on, and the
                    // right half moves right by the same steps. For example, four items at x = 0
                    // with d = 2 end at -3, -1, 1, 3.
                    if (Ist.Count % 2 == 0)
                    {
                        //当Ist.Count为偶数，从list中间下标-1为起点，目标物体x不变，目标物x与中心点x值向左偏移Objdistance/2,并以Objdistance为左移增量交替进行修改
                        float XOffse = Objdistance / 2;//Ist.Count为偶数，从list中间下标-1为起点，目标物体x不变，目标物x与中心点x值向左偏移Objdistance/2

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - XOffse, "time", 1f, "easeType", iTween.EaseType.easeInOutQuad));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - XOffse,
                                          Ist[Ist.Count / 2 - 1].transform.position.y,
                                          Ist[Ist.Count / 2 - 1].transform.position.z
                                          );
                                }
                                XOffse += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - XOffse,
                                    "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - XOffse,
                                          Ist[i].transform.position.y,
                                          Ist[i].transform.position.z
                                          );
                                }

                                XOffse += Objdistance;
                            }
                        }
                        //当Ist.Count为偶数，从list中间下标为起点，目标物x不变，目标物x与中心点x值向右偏移Objdistance/2,并以Objdistance为左移增量交替进行修改             
                        float XooOffse = Objdistance / 2;//Ist.Count为偶数，从list中间下标为起点，目标物体x不变，目标物x与中心点x值向左偏移Objdistance/2
                        for (int j = Ist.Count / 2; j < Ist.Count; j++)
                        {
                            if (j == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + XooOffse,
                                     "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + XooOffse,
                                   Ist[Ist.Count / 2].transform.position.y,
                                   Ist[Ist.Count / 2].transform.position.z
                                   );
                                }
                                XooOffse += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[j], iTween.Hash("x", Ist[j].transform.position.x + XooOffse,
                                       "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x + XooOffse,
                                     Ist[j].transform.position.y,
                                     Ist[j].transform.position.z
                                     );
                                }
                                XooOffse += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        //当Ist.Count为奇数，以目标对象的中心为起点，目标物体x不变，目标物体与中心点X向左偏移objdistance，并以objdistance为独立增量向左交替进行修改
                        float XOffse = Objdistance;//Ist.Count为奇数，以目标对象的中心为起点，目标物体x不变，目标物体与中心点X向左偏移objdistance
                        // With an odd count, the middle item is not touched, and the sides step
                        // out by d, 2d and so on. For example, three items with d = 2 end at -2,
                        // 0, 2.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - XOffse,
                                "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - XOffse,
                                 Ist[i].transform.position.y,
                                   Ist[i].transform.position.z
                                   );
                            }
                            XOffse += Objdistance;
                        }
                        //当Ist.Count为奇数，以目标对象的中心为起点，目标物体x不变，目标物体与中心点X向右偏移objdistance，并以objdistance为独立增量向左交替进行修改
                        float XooOffse = Objdistance;//Ist.Count为奇数，以目标对象的中心为起点，目标物体x不变，目标物体与中心点X向左偏移objdistance
                        for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[j], iTween.Hash("x", transform.position.x + XooOffse,
                                 "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x + XooOffse,
                                  Ist[j].transform.position.y,
                                  Ist[j].transform.position.z
                                  );
                            }
                            XooOffse += Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:

                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    // The vertical case follows the same even and odd scheme on y instead of x.
                    if (Ist.Count % 2 == 0)
                    {
                        //当Ist.Count为偶数，从list中间下标-1为起点，目标物体y不变，目标物y与中心点y值向左偏移Objdistance/2,并以Objdistance为左移增量交替进行修改
                        float XOffse = Objdistance / 2;//Ist.Count为偶数，从list中间下标-1为起点，目标物体y不变，目标物y与中心点y值向左偏移Objdistance/2

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - XOffse,
                                        "time", 1f, "easeType", iTween.EaseType.easeInOutQuad));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
                                        Ist[Ist.Count / 2 - 1].transform.position.y - XOffse,
                            Ist[Ist.Count / 2 - 1].transform.position.z);
                                }

                                XOffse += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - XOffse,
                                    "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                     Ist[i].transform.position.y - XOffse,
                                    Ist[i].transform.position.z
                                        );
                                }
                                XOffse += Objdistance;
                            }
                        }
                        //当Ist.Count为偶数，从list中间下标为起点，目标物y不变，目标物y与中心点y值向右偏移Objdistance/2,并以Objdistance为左移增量交替进行修改             
                        float XooOffse = Objdistance / 2;//Ist.Count为偶数，从list中间下标为起点，目标物体y不变，目标物y与中心点y值向左偏移Objdistance/2
                        for (int j = Ist.Count / 2; j < Ist.Count; j++)
                        {
                            if (j == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + XooOffse,
                                    "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                     Ist[Ist.Count / 2].transform.position.y + XooOffse,
                                    Ist[Ist.Count / 2].transform.position.z);
                                }

                                XooOffse += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[j], iTween.Hash("y", Ist[j].transform.position.y + XooOffse,
                                       "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x,
                                     Ist[j].transform.position.y + XooOffse,
                                    Ist[j].transform.position.z);
                                }

                                XooOffse += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        //当Ist.Count为奇数，以目标对象的中心为起点，目标物体y不变，目标物体与中心点y向左偏移objdistance，并以objdistance为独立增量向左交替进行修改
                        float XOffse = Objdistance;//Ist.Count为奇数，以目标对象的中心为起点，目标物体y不变，目标物体与中心点y向左偏移objdistance
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - XOffse,
                                    "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                   Ist[i].transform.position.y - XOffse,
                                   Ist[i].transform.position.z
                                   );
                            }

                            XOffse += Objdistance;
                        }
                        //当Ist.Count为奇数，以目标对象的中心为起点，目标物体y不变，目标物体与中心点y向右偏移objdistance，并以objdistance为独立增量向左交替进行修改
                        float XooOffse = Objdistance;//Ist.Count为奇数，以目标对象的中心为起点，目标物体y不变，目标物体与中心点y向左偏移objdistance
                        for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[j], iTween.Hash("y", transform.position.y + XooOffse,
                                    "easeType", iTween.EaseType.easeInOutQuad, "time", 1f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x,
                                    Ist[j].transform.position.y + XooOffse,
                                    Ist[j].transform.position.z);
                            }
                            XooOffse += Objdistance;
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
    /// Ignored while animating. It rebuilds the same round (same m_currentTest and same pre-drawn
    /// templates) through NewTest.
    /// </summary>
    void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    /// <summary>
    /// Two-step touch selection. "down" highlights a target, "exit" cancels it if it is still
    /// pressed, and "up" commits only while m_SelectClickButton is still set. "enter" does nothing.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":

                if (sender == p_iOSConfirmButton)
                {
                }
                else
                {
                }

                break;
            case "exit":

                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "TargetGroup")
                {
                    if (m_SelectClickButton == m_buttonName)
                    {
                        m_SelectClickButton = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    }
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "TargetGroup")
                    {
                        m_SelectClickButton = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

                    }
                }
                break;
            case "up":
                // The commit steps match the desktop "down" path in MouseActions.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "TargetGroup" && m_SelectClickButton)
                {
                    m_SelectClickButton = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    m_buttonName.GetComponent<CircleCollider2D>().enabled = false;
                    m_duringAnimation = true;
                    m_buttonClickStr = m_buttonName.name;
                    SetSelectTragetColor_A(m_ArrangeTargetIst, 0.4f);
                    JudgeSelectSeat();
                }
                break;
        }
    }
    /// <summary>
    /// The steps run in order: input is dropped while animating, the base handler runs, p_blocked
    /// aborts, redo is handled, status-bar children are excluded, and the sender is recorded before
    /// dispatch.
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

        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        // Tablets use the press-and-release path. Other devices highlight on hover and commit on a
        // single press.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    if (m_buttonName.transform.parent.name == "TargetGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "TargetGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    break;
                // The collider is disabled first, so this target cannot be picked again, and
                // SetSelectTragetColor_A then skips it. The other targets dim to 0.4 while the
                // pick is judged.
                case "down":

                    if (m_buttonName.transform.parent.name == "TargetGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        m_buttonName.GetComponent<CircleCollider2D>().enabled = false;
                        m_duringAnimation = true;
                        m_buttonClickStr = m_buttonName.name;
                        SetSelectTragetColor_A(m_ArrangeTargetIst, 0.4f);
                        JudgeSelectSeat();
                    }
                    break;
            }
        }

    }
    /// <summary>
    /// Only targets whose CircleCollider2D is still enabled fade to the given alpha over 0.5 s, so
    /// picked targets keep their own look. The value 0.4 dims the targets and 1 restores them.
    /// </summary>
    void SetSelectTragetColor_A(List<GameObject> Ist, float a)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Ist[i].GetComponent<CircleCollider2D>().enabled)
            {//设置可以点击的为透明
                iTween.ColorTo(Ist[i], iTween.Hash("a", a, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
            }
        }
    }

    /// <summary>
    /// A pick is correct exactly when the clicked object's name equals the literal string compared
    /// here, so the text in each template decides, not which package it came from. A right pick
    /// fades the Rim and then calls RightEffset.
    /// </summary>
    void JudgeSelectSeat()
    {
        bool JudgeTextEqul = m_buttonClickStr == "四边形";
        if (JudgeTextEqul)
        {
            m_currentTestIsCorrect = true;
            iTween.ColorTo(m_buttonName.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad,
                "oncomplete", "RightEffset", "oncompletetarget", this.gameObject));
            m_SelectCount++;
        }
        else
        {
            m_currentTestIsCorrect = false;
            SelectErrorTarget();
        }

    }
    /// <summary>
    /// Called as the oncomplete of the Rim fade. It starts the shrink effect on the picked target.
    /// </summary>
    void RightEffset()
    {
        StartCoroutine(ChangeCurrectShape(m_buttonName, 3, 1f));
    }
    /// <summary>
    /// With Count 3 and time 1, the shape scales to 2/3, 1/3 and then 0, in steps of 1/3 s. Each
    /// step leaves behind a copy at the shape's previous size that fades over 1, 2/3 and 1/3 s. The
    /// shape itself ends at scale 0 without being destroyed.
    /// </summary>
    IEnumerator ChangeCurrectShape(GameObject shape, int Count, float time)//Count放个数，time持续时间
    {
        yield return new WaitForSeconds(0.1f);
        List<GameObject> destroyList = new List<GameObject>();
        // initGo is a hidden template that copies the shape's current scale and sorting order
        // after every step, so each new copy matches the size the shape had just shrunk from.
        GameObject initGo = Instantiate(shape);
        initGo.transform.position = shape.transform.position;
        initGo.transform.parent = m_DisappearTargetGroup.transform;
        destroyList.Add(initGo);
        initGo.SetActive(false);//设置当前对象具备克隆能力，为初始化克隆对象对象
        for (int i = Count; i > 0; i--)
        {
            GameObject go = Instantiate(initGo);
            go.SetActive(true);
            go.transform.position = initGo.transform.position;
            go.transform.parent = m_DisappearTargetGroup.transform;
            destroyList.Add(go);
            SpriteRenderer spriteRenderer = shape.transform.Find("Target").gameObject.GetComponent<SpriteRenderer>();
            // Raising the shape's order after the copy is made keeps the shape drawn above that
            // newest copy.
            spriteRenderer.sortingOrder++;
            iTween.ColorTo(go, iTween.Hash("a", 0, "easeType", iTween.EaseType.easeInOutQuad, "time", time * i / Count));
            iTween.ScaleTo(shape, iTween.Hash("x", (i - 1) / (float)Count, "y", (i - 1) / (float)Count, "easeType", iTween.EaseType.easeInOutQuad, "time", time / Count));
            yield return new WaitForSeconds(time / Count);

            initGo.transform.localScale = shape.transform.localScale;
            initGo.transform.Find("Target").gameObject.GetComponent<SpriteRenderer>().sortingOrder = shape.transform.Find("Target").gameObject.GetComponent<SpriteRenderer>().sortingOrder;

        }

        // Once the fades are done, the copies and the template are removed. After a further wait
        // of time seconds, control returns to the round.
        yield return new WaitForSeconds(0.2f);
        foreach (GameObject gg in destroyList)
        {
            Destroy(gg);
        }
        yield return new WaitForSeconds(time);
        ShowSelectTarget("SelectRightTarget");
    }
    /// <summary>
    /// Restores full alpha on the targets that are still pickable, then runs the named step 0.5 s
    /// later through Invoke.
    /// </summary>
    void ShowSelectTarget(string function)
    {
        SetSelectTragetColor_A(m_ArrangeTargetIst, 1);
        Invoke(function, 0.5f);
    }
    /// <summary>
    /// Once every right target is found, for example 3 picks on level 1, all targets fly up to y =
    /// 7, and the last one's tween calls InvokeFinish. Otherwise input unlocks for the next pick.
    /// </summary>
    void SelectRightTarget()
    {
        if (m_SelectCount >= m_RightCounts[m_currentTest])
        {
            for (int i = 0; i < m_ArrangeTargetIst.Count; i++)
            {
                if (i == m_ArrangeTargetIst.Count - 1)
                {
                    iTween.MoveTo(m_ArrangeTargetIst[i], iTween.Hash("y", 7f, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutQuad,
                           "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                }
                else
                {
                    iTween.MoveTo(m_ArrangeTargetIst[i], iTween.Hash("y", 7f, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
                }
            }
        }
        else
        {
            m_duringAnimation = false;
        }
    }
    /// <summary>
    /// Shows the target's "Error" and "Text" children. The text rises 0.5 while fading in over 1 s,
    /// then InvokeFinish runs, where m_currentTestIsCorrect is false.
    /// </summary>
    void SelectErrorTarget()
    {

        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
        m_buttonName.transform.Find("Error").gameObject.SetActive(true);
        m_buttonName.transform.Find("Text").gameObject.SetActive(true);
        iTween.MoveFrom(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("position", m_buttonName.transform.Find("Text").transform.position - new Vector3(0, 0.5f, 0), "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
        iTween.ColorFrom(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));

    }
    /// <summary>
    /// After a wrong pick that does not end the test, this restores the remaining targets and
    /// unlocks input through AgainSelectSeat. The wrong target keeps its collider disabled.
    /// </summary>
    void ErrorShowSelectTarget()
    {
        ShowSelectTarget("AgainSelectSeat");
    }
    void AgainSelectSeat()
    {
        m_duringAnimation = false;
    }
    /// <summary>
    /// Adds a 0.5 s pause before Finish. It is shared by the success and error paths.
    /// </summary>
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// A success advances the round and reports progress. The float cast matters: after the first
    /// round, 1 / 7 gives about 0.143, where integer division would give 0. A failure counts a
    /// life, ending the test on the second one and retrying otherwise.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            float result = (float)m_currentTest / m_maxTest;
            UpdateStatusBarOnSuccess(result);
            StartCoroutine(WaitOnFailure(0));
        }
        else
        {
            UpdateStatusBarOnFailure();

            m_LifeCount++;
            if (m_LifeCount >= 2)
            {
                StartCoroutine(WaitOnFailure(1));
            }
            else
            {
                Invoke("ErrorShowSelectTarget", 0.5f);
            }

        }
    }
    /// <summary>
    /// Despite its comment, both outcomes use it. The success path passes 0 and the second failure
    /// passes 1 second.
    /// </summary>
    IEnumerator WaitOnFailure(float time)//点击错误
    {
        yield return new WaitForSeconds(time);

        OnTestFinished();
    }

    /// <summary>
    /// Destroys the panel, which stops its drift loop, and the group parents with all their
    /// children. It then cancels every pending Invoke, including the bubble spawner, and empties
    /// the per-round lists. Ground, background and FunctionGot remain.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_Panel != null)
        {
            Destroy(m_Panel);
        }
        if (m_RightTarget != null)
        {
            Destroy(m_RightTarget);
        }
        if (m_ErrorTarget != null)
        {
            Destroy(m_ErrorTarget);
        }
        if (m_Bubble != null)
        {
            Destroy(m_Bubble);
        }
        if (m_TargetGroup != null)
        {
            Destroy(m_TargetGroup);
        }
        if (m_BubbleGroup != null)
        {
            Destroy(m_BubbleGroup);
        }
        if (m_DisappearTargetGroup != null)
        {
            Destroy(m_DisappearTargetGroup);
        }
        CancelInvoke();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
        m_ArrangeTargetIst.Clear();
        m_BubbleIst.Clear();
    }
    /// <summary>
    /// Used for redo and for rebuilding the round at the current m_currentTest. It clears input
    /// locks and selection state, and BuildSectionUI relocks input through InitState.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_buttonClickStr = string.Empty;
        m_SelectCount = 0;
        m_SelectClickButton = null;
        BuildSectionUI();
    }

}
