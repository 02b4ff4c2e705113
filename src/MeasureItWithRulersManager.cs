/*
 * Runs a ruler-measuring exercise of seven rounds. Each round shows a block of random length
 * between two dotted lines, under a ruler labelled with one of five units, and the player either
 * lines the ruler up or picks the matching length. Start loads and patches the prefabs, sets up
 * the scene, and draws every round's length, unit and (at level 1) answer labels in advance;
 * BuildSectionUI then builds the round, and NewTest destroys it and calls BuildSectionUI again. At
 * level 0 a double-click or the tablet confirm button runs CompareTarget, and a hit lets Update
 * trace a line. At level 1 the chosen answer button carries a line along the ruler. Both paths
 * reach ShowChild, then a chain of iTween oncomplete callbacks and Invoke calls ends in Finish,
 * while m_duringAnimation blocks MouseActions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Derives from SectionManager and overrides its LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest; the p_ fields used below come from that base.
/// </summary>
public class MeasureItWithRulersManager : SectionManager
{
    /// <summary>
    /// On tablets, the answer button that took a press and is waiting for its release; exit or
    /// release clears it, so a choice is made only when press and release land on the same button.
    /// </summary>
    GameObject m_IsClickButton;
    /// <summary>
    /// Last object that sent a mouse event, other than the tablet confirm button; selection,
    /// hiding, moving and ClearALLTarget all act on it, so at level 1 it ends up holding the chosen
    /// answer button.
    /// </summary>
    GameObject m_buttonName;

    float m_targetborderX;
    float m_targetborderY;

    //和目标位置的差距
    public float m_inPlaceDistance;

    //生成数量的位置
    int m_selectedNum;
    //最大测试次数
    int m_maxTest = 7;
    //最大结果数
    int m_maxResult = 11;
    //当前等级
    int m_currentLevel;

    //当前测试结果
    bool m_currentTestIsCorrect;

    //当前关卡
    int m_currentTest;

    //按钮数量
    int m_buttonMax = 4;

    //目标数量
    int[] m_objects;
    //单位数量
    int[] m_btnUnits;

    /// <summary>
    /// Scratch values for the random draws in InitGameVariables: a unit index into m_btnUnitTypeIst
    /// and a length; each is kept only if it differs from the previous round's value.
    /// </summary>
    int btnUnitTemp;
    int objectTemp;

    /// <summary>
    /// Level 1 only: for each round, four distinct length labels between 2 and 10 for the answer
    /// buttons, one of which is always the round's true length; at level 0 every entry stays null.
    /// </summary>
    List<string>[] m_btnTexts;

    //线段位置个数
    int m_linePosCound = 5;
    //加点次数
    int m_countDot = 0;
    //画线
    VectorLine m_line;
    //线的列表
    List<VectorLine> m_listLines = new List<VectorLine>();
    //线的位置列表
    List<Vector2> m_linePos = new List<Vector2>() { Vector2.zero, Vector2.zero };

    /// <summary>
    /// True while a measuring line is live; Update advances or redraws the line each frame while it
    /// is set, and ShowChild clears it before the line is destroyed.
    /// </summary>
    bool m_IsLine = false;

    /// <summary>
    /// Set by a desktop double-click or the tablet confirm button; Update drops it on the next
    /// frame unless the ruler is in range and no line has started this round.
    /// </summary>
    bool m_IsMDoubleClick = false;
    /// <summary>
    /// Lets Update start the level 0 line only once per round; SetLine() clears it and NewTest sets
    /// it again.
    /// </summary>
    bool m_IsStartLine = true;
    //是否添加
    bool m_addLine = false;

    /// <summary>
    /// Set by Finish after any round; the next level 0 line start removes its duplicated first
    /// point once and clears the flag.
    /// </summary>
    bool m_IsRepeat = false;

    /// <summary>
    /// Raised by AddStartMoveDot to ask Update to append one point at MoveGoalDot's current
    /// position on the next frame.
    /// </summary>
    bool m_IsAdd = false;

    /// <summary>
    /// While true, MouseActions ignores all input and RedoCurrentTest does nothing; set when a
    /// measurement or selection starts, cleared after a failed alignment or by NewTest.
    /// </summary>
    bool m_duringAnimation = false;

    /// <summary>
    /// Result of the last CompareTarget: true only when the ruler was within 0.1 of the aligned
    /// position.
    /// </summary>
    bool m_IsEnterRange = false;

    /// <summary>
    /// OnGUI looks for double-clicks only while this is false.
    /// </summary>
    bool m_IsAllowDoubleClick = false;

    /// <summary>
    /// Tablet, level 0: set on each build so that Update enables the confirm button the first time
    /// the ruler's x leaves m_InitialPos.
    /// </summary>
    bool m_IsMoveDistance = false;

    /// <summary>
    /// Ruler x right after InitRuler placed it at random.
    /// </summary>
    float m_InitialPos;

    //预设按键管理
    GameObject m_promptPrefab;
    /// <summary>
    /// Loaded from p_assetBundle by LoadAssetBundle. InitAllfont edits the text prefabs themselves,
    /// so every copy instantiated later already carries the default Chinese font.
    /// </summary>
    GameObject m_RulersGroundPrefab;
    GameObject m_FunctionGotPrefab;
    GameObject m_rulerPrefab;
    GameObject m_rulerButtonPrefab;
    GameObject m_DottedlinePrefab;
    GameObject m_TextMeshPrefab;
    GameObject m_MeasureTargetPrefab;
    GameObject m_MeasurePlatformPrefab;
    //变量管理
    GameObject m_TextMesh;
    /// <summary>
    /// Marker children of the ruler that bound the level 1 line; being ruler children they move
    /// with it, and each is shown only while the line is drawn.
    /// </summary>
    GameObject m_lineStartDot;
    GameObject m_lineEndDot;
    //左边的单位
    GameObject m_stratDotText;
    /// <summary>
    /// Built once in InitBackGround and not destroyed by ClearALLTarget, so it lasts across rounds;
    /// the player and a wrong answer's number are set on its top edge.
    /// </summary>
    GameObject m_RulersGround;
    /// <summary>
    /// Holds the named goal-dot children found by InitPritAndAllDot; it also survives NewTest, so
    /// references found on round 0 stay valid.
    /// </summary>
    GameObject m_FunctionGot;
    GameObject m_prompt;
    /// <summary>
    /// The draggable ruler, rebuilt each round; Update clamps its x every frame.
    /// </summary>
    GameObject m_ruler;
    //尺子背景
    GameObject m_rulerBackGround;
    /// <summary>
    /// Parent of the ruler's numbered segments, which InitRuler lists in m_TargetIst in child
    /// order.
    /// </summary>
    GameObject m_rulerChild;
    //按键
    GameObject m_btnChlid;
    //虚线
    GameObject m_Dottedline;
    /// <summary>
    /// Placed half the round's length either side of the centre, so their gap matches the block;
    /// the left one is the line the ruler has to meet.
    /// </summary>
    GameObject m_dottedlineL;
    GameObject m_dottedlineR;

    //底部的卡纸
    GameObject m_MeasurePlatform;

    //方块
    GameObject m_MeasureTarget;
    //右边的单位
    GameObject m_RightUnitText;
    //右边的结果
    GameObject m_RightResultText;
    //选取的数据文本
    GameObject m_SelectResultText;

    //文件夹管理
    GameObject m_rulerGroup;
    /// <summary>
    /// Per-round containers made by InitGroup; ClearALLTarget destroys each one with its contents,
    /// which is how buttons, texts and shown segments go away between rounds.
    /// </summary>
    GameObject m_excessGroup;
    GameObject m_btnGroup;
    GameObject m_TextGroup;
    //列表管理
    List<Transform> m_TargetIst = new List<Transform>();
    /// <summary>
    /// The current round's answer buttons in creation order; HideBtn walks this list.
    /// </summary>
    List<GameObject> m_ButtonIst = new List<GameObject>();
    /// <summary>
    /// Unit names. A round's unit is stored as an index into this list, and the same index picks a
    /// child of the MeasureTarget prefab, so both orders must agree.
    /// </summary>
    List<string> m_btnUnitTypeIst = new List<string>();

    /// <summary>
    /// Filled once, one entry per child of the MeasureTarget prefab; m_TargetLengthIst is refilled
    /// each round from the chosen child and read at length minus 2.
    /// </summary>
    List<GameObject> m_TargetTypeIst = new List<GameObject>();//方块类型列表
    List<GameObject> m_TargetLengthIst = new List<GameObject>();//方块长度列表
    //目标位置管理
    GameObject m_MoveGoalDot;
    /// <summary>
    /// Anchors found under m_FunctionGot. InitPritAndAllDot resets their local positions each
    /// round, but it leaves out MoveGoalDot, which InitDottedline places and LineTween moves.
    /// </summary>
    GameObject m_DottedLineGoalDot;
    GameObject m_RulerGoalDot;
    GameObject m_RulerSecondGoalDot;
    GameObject m_PlatformGoalDot;
    GameObject m_TargetGoalDot;
    GameObject m_ButtonGoalDot;
    GameObject m_WaitSelectGoalDot;
    GameObject m_SelectButtonGoalDot;
    GameObject m_ResultGoalDot;
    GameObject m_ResultJudgeGoalDot;
    GameObject m_dotEndGoal;
    //颜色相关
    //线的颜色
    Color32 m_SetLineColor = new Color32(51, 51, 51, 255);
    Color32 m_DottedLineColor = new Color32(51, 51, 51, 255);

    /// <summary>
    /// Blue highlight used after a measurement for the dotted lines, the chosen number and, on a
    /// correct answer, the right-hand value and unit; the two dark greys are the resting colours.
    /// </summary>
    Color32 m_ChangeDottedLineColor = new Color32(60, 120, 210, 255);

    //背景管理
    GameObject m_BackGroundPrefab;
    /// <summary>
    /// The scene's existing object named Background, given the bundle sprite; m_BackGroundTop is an
    /// overlay made only when the bundle background has a Top child.
    /// </summary>
    GameObject m_BackGround;
    GameObject m_BackGroundTop;


    /// <summary>
    /// Picks the axis along which CentreArrangeTarget spreads its items.
    /// </summary>
    enum ArrangeType
    {
        CentreArrangeHorizontal,
        CentreArrangeVertical,
    }
    /// <summary>
    /// Order matters: prefabs must be loaded before InitAllfont patches them, InitBackGround fills
    /// the unit list that InitGameVariables draws from, and BuildSectionUI reads the per-round
    /// arrays that InitGameVariables fills.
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
    /// <summary>
    /// Does nothing while p_blocked is set. Otherwise it turns an in-range request into a line,
    /// advances that level's line, handles the tablet confirm unlock and clamps the ruler.
    /// </summary>
    void Update()
    {
        if (p_blocked)
        {
            return;
        }
        // Starts a measurement once per round, and only after a confirm request that CompareTarget
        // found in range; at level 0 it also turns off the ruler's mouse dragging.
        if (m_IsMDoubleClick && m_IsStartLine && m_IsEnterRange)
        {
            if (m_currentLevel == 0)
            {
                m_ruler.GetComponent<Measurement_MouseMove>().IsMouse = false;
            }
            SetLine();
            m_IsLine = true;
            m_countDot = 0;

            ShowRightText();
        }
        else
        {
            // A request that fails these tests is dropped here, so a double-click on a misplaced
            // ruler does not carry into later frames.
            m_IsMDoubleClick = false;
        }

        if (m_IsLine)
        {
            // Level 1 rebuilds a two-point line between the ruler's end markers every frame, so
            // the line follows them while they tween.
            if (m_currentLevel == 1)
            {
                SetLine(m_lineStartDot, m_lineEndDot);
            }
            else
            {
                // Level 0: the tail follows MoveGoalDot, converted into this object's local space
                // because the line is drawn with drawTransform set to this transform.
                Vector3 pos = transform.InverseTransformPoint(m_MoveGoalDot.transform.position);

                // One point is added per AddStartMoveDot call. The first add is doubled to give a
                // fixed start and a moving tail, and after a repeat round the duplicate is taken
                // out again; reaching m_linePosCound points stops any more adds.
                if (m_IsAdd && !m_addLine)
                {
                    m_line.points2.Add(pos);
                    if (m_line.points2.Count == 1)
                    {
                        m_line.points2.Add(pos);
                        if (m_IsRepeat)
                        {
                            m_line.points2.Remove(m_line.points2[0]);
                            m_IsRepeat = false;
                        }
                    }
                    else if (m_line.points2.Count == m_linePosCound)
                    {
                        m_addLine = true;
                    }
                    m_IsAdd = false;
                }
                // The last point tracks MoveGoalDot every frame, so the newest segment stretches
                // during each tween; a line with one point is not drawn.
                if (m_line.points2.Count >= 2)
                {
                    m_line.points2[m_line.points2.Count - 1] = pos;
                    m_line.Draw();
                }
                //调整c层级
                if (GameObject.Find("VectorCanvas"))
                {
                    // Puts the Vectrosity canvas in world space at sorting order 6 so the level 0
                    // line sorts among the sprites; the level 1 path uses order 4.
                    GameObject go = GameObject.Find("VectorCanvas");
                    go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                    go.GetComponent<Canvas>().sortingLayerName = "Default";
                    go.GetComponent<Canvas>().sortingOrder = 6;
                }
            }
        }
        // Tablet, level 0: the confirm button is enabled the first time the ruler has moved, and
        // only once per build.
        if (m_IsMoveDistance)
        {
            if (m_InitialPos != m_ruler.transform.position.x)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                }
                m_IsMoveDistance = false;
            }
        }

        // Keeps the ruler's x within 8 plus its background's half-width minus 1 either side of 0,
        // and forces z to 0. With a half-width of 7 the range is −14 to 14; at −14 the ruler spans
        // −21 to −7, so one unit of it stays inside −8 to 8.
        m_ruler.transform.position = new Vector3(Mathf.Clamp(m_ruler.transform.position.x,
         -8 - m_ruler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x + 1, 8 + m_ruler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x - 1), m_ruler.transform.position.y, 0);
    }

    protected override void LoadAssetBundle()
    {
        // Loads each prefab by name. RulersGround and RulersFunctionGot are instantiated once in
        // InitBackGround, and BG_3 only lends its sprites to the scene background.
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("RulerTextMesh");
        m_promptPrefab = p_assetBundle.LoadAsset<GameObject>("Prompt");
        m_RulersGroundPrefab = p_assetBundle.LoadAsset<GameObject>("RulersGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("RulersFunctionGot");
        m_rulerPrefab = p_assetBundle.LoadAsset<GameObject>("Ruler");
        m_rulerButtonPrefab = p_assetBundle.LoadAsset<GameObject>("RulerButton");
        m_MeasurePlatformPrefab = p_assetBundle.LoadAsset<GameObject>("MeasurePlatform");
        m_MeasureTargetPrefab = p_assetBundle.LoadAsset<GameObject>("MeasureTarget");
        m_DottedlinePrefab = p_assetBundle.LoadAsset<GameObject>("Dottedline");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_3");

    }
    /// <summary>
    /// 初始化文本
    /// </summary>
    void InitAllfont()
    {
        // Edits the prefab assets rather than instances, so it must run before anything is
        // instantiated; each text gets both the font and that font's material, since the
        // MeshRenderer material is what draws the glyphs.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_rulerButtonPrefab.transform.Find("Length").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_rulerButtonPrefab.transform.Find("Length").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_rulerButtonPrefab.transform.Find("Unit").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_rulerButtonPrefab.transform.Find("Unit").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;


        m_rulerPrefab.transform.Find("StartDotText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_rulerPrefab.transform.Find("StartDotText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_promptPrefab.transform.Find("TextMesh").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_promptPrefab.transform.Find("TextMesh").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

    }
    void ChangeBackGround(GameObject BG)
    {
        // Reuses the scene object named Background and gives it the sprite of BG at sorting order
        // 0. If BG has a Top child, an overlay at sorting order 90 becomes its child, with its top
        // edge at local y 6, so it draws over the round's sprites.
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
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }

    }
    void InitBackGround()
    {
        // One-time setup that must precede InitGameVariables. It puts the status bar's top edge at
        // y 6 and the ruler strip 16 wide with its bottom edge at y −6, then lists the five unit
        // names whose order defines the unit indices.
        ChangeBackGround(m_BackGroundPrefab);
        float boardHeight = 6;
        //卡纸支架
        p_statusBar.transform.position = new Vector3(0f, boardHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);
        //初始化目标位置方块排序数据
        foreach (Transform childObject in m_MeasureTargetPrefab.transform)
        {
            m_TargetTypeIst.Add(childObject.gameObject);
        }
        //实例化尺子测量物体背景
        m_RulersGround = Instantiate(m_RulersGroundPrefab);
        m_RulersGround.name = "RulersGround";
        //尺子物体背景尺寸
        m_RulersGround.transform.localScale = new Vector3(16f * 1, 1 * 1, 1f);
        //尺子物体背景位置
        m_RulersGround.transform.position = new Vector3(0, -6 + m_RulersGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;

        //单位类型
        m_btnUnitTypeIst.Add("厘米");
        m_btnUnitTypeIst.Add("寸");
        m_btnUnitTypeIst.Add("分米");
        m_btnUnitTypeIst.Add("尺");
        m_btnUnitTypeIst.Add("米");
        // Width and height of the ruler's first segment sprite, measured on the prefab.
        m_targetborderX = m_rulerPrefab.transform.Find("RulerChild/1").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetborderY = m_rulerPrefab.transform.Find("RulerChild/1").GetComponent<SpriteRenderer>().bounds.size.y;
    }
    //游戏基本数据初始化
    protected override void InitGameVariables()
    {
        // Draws all seven rounds up front. Rounds 0 to 2 (m_maxTest / 2 is 3) take lengths from
        // Random.Range(2, 6), which is 2 to 5 because the integer upper bound is exclusive; rounds
        // 3 to 6 take Random.Range(5, 11), which is 5 to 10. Units are indices 0 to 4 of
        // m_btnUnitTypeIst.
        m_currentLevel = GameController.Instance.currentLevel;

        m_objects = new int[m_maxTest];
        m_btnUnits = new int[m_maxTest];

        m_btnTexts = new List<string>[m_maxTest];
        bool isSame = false;
        bool isObjectSame = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            // maxSize is 6 for the first three rounds and 11 for the rest.
            int maxSize = i < m_maxTest / 2 ? m_maxResult - 5 : m_maxResult;
            isSame = true;
            while (isSame)
            {
                // Retries until the unit differs from the previous round's, so ending needs at
                // least two units in the list.
                btnUnitTemp = UnityEngine.Random.Range(0, m_btnUnitTypeIst.Count);
                if (i == 0)
                {
                    m_btnUnits[i] = btnUnitTemp;
                    isSame = false;
                }
                else if (i > 0 && m_btnUnits[i - 1] != btnUnitTemp)
                {
                    m_btnUnits[i] = btnUnitTemp;
                    isSame = false;
                }

            }
            isObjectSame = true;
            // Same retry for the length: no two consecutive rounds share a length, drawn from four
            // values in the first half and six in the second.
            while (isObjectSame)
            {
                if (i < m_maxTest / 2)
                {
                    objectTemp = UnityEngine.Random.Range(2, maxSize);
                }
                else if (i >= m_maxTest / 2)
                {
                    objectTemp = UnityEngine.Random.Range(5, maxSize);
                }
                if (i == 0)
                {
                    m_objects[i] = objectTemp;
                    isObjectSame = false;
                }
                else if (i > 0 && m_objects[i - 1] != objectTemp)
                {
                    m_objects[i] = objectTemp;
                    isObjectSame = false;
                }
            }
            // Level 1 answer labels: distinct values 2 to 10 are collected until there are
            // m_buttonMax of them, so m_buttonMax must stay at most 9 or the loop cannot end.
            if (m_currentLevel == 1)
            {

                m_btnTexts[i] = new List<string>();
                while (m_btnTexts[i].Count < m_buttonMax)
                {

                    string text = UnityEngine.Random.Range(2, m_maxResult).ToString();
                    if (m_btnTexts[i].Count == 0)
                    {
                        m_btnTexts[i].Add(text);
                    }
                    else
                    {
                        bool isSame1 = false;
                        for (int j = 0; j < m_btnTexts[i].Count; j++)
                        {
                            if (text == m_btnTexts[i][j])
                            {
                                isSame1 = true;
                            }
                        }
                        if (!isSame1)
                        {
                            m_btnTexts[i].Add(text);
                        }
                    }
                }
                // If the true length was not drawn, one random slot is overwritten with it; since
                // it was absent, no duplicate can arise. Labels 3, 7, 9, 4 with true length 5 and
                // slot 2 become 3, 7, 5, 4.
                bool isCurrent = false;
                for (int j = 0; j < m_btnTexts[i].Count; j++)
                {
                    if (m_objects[i].ToString() == m_btnTexts[i][j])
                    {
                        isCurrent = true;
                    }
                }
                if (isCurrent == false)
                {
                    m_btnTexts[i][UnityEngine.Random.Range(0, m_buttonMax)] = m_objects[i].ToString();
                }
            }
        }
    }
    /// <summary>
    /// 初始化对象即点目标位置
    /// </summary>
    void InitPritAndAllDot()
    {

        // The goal dots are looked up only on round 0, since m_FunctionGot is kept between rounds.
        // Their local positions are set every round so each build starts from the same layout,
        // from y −4 for the second ruler spot up to 4.5 for the select-button spot.
        if (m_currentTest == 0)
        {
            m_MoveGoalDot = m_FunctionGot.transform.Find("MoveGoalDot").gameObject;
            m_DottedLineGoalDot = m_FunctionGot.transform.Find("DottedLineGoalDot").gameObject;
            m_RulerGoalDot = m_FunctionGot.transform.Find("RulerGoalDot").gameObject;
            m_RulerSecondGoalDot = m_FunctionGot.transform.Find("RulerSecondGoalDot").gameObject;
            m_PlatformGoalDot = m_FunctionGot.transform.Find("PlatformGoalDot").gameObject;
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_ButtonGoalDot = m_FunctionGot.transform.Find("ButtonGoalDot").gameObject;
            m_WaitSelectGoalDot = m_FunctionGot.transform.Find("WaitSelectGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_ResultGoalDot = m_FunctionGot.transform.Find("ResultGoalDot").gameObject;
            m_ResultJudgeGoalDot = m_FunctionGot.transform.Find("ResultJudgeGoalDot").gameObject;
        }
        m_DottedLineGoalDot.transform.localPosition = new Vector3(0, -3.5f, 0);
        m_RulerGoalDot.transform.localPosition = new Vector3(0, -2.5f, 0);
        m_RulerSecondGoalDot.transform.localPosition = new Vector3(0, -4f, 0);
        m_PlatformGoalDot.transform.localPosition = new Vector3(0, -1.5f, 0);
        m_TargetGoalDot.transform.localPosition = new Vector3(0, -1.35f, 0);
        m_ButtonGoalDot.transform.localPosition = new Vector3(0, 3.5f, 0);
        m_WaitSelectGoalDot.transform.localPosition = new Vector3(0, 3.0f, 0);
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(0, 4.5f, 0);
        m_ResultGoalDot.transform.localPosition = new Vector3(0, 1.8f, 0);
        m_ResultJudgeGoalDot.transform.localPosition = new Vector3(0, 1.2f, 0);

    }
    //初始化操作对象
    protected override void BuildSectionUI()
    {
        // Builds one round and is called again by NewTest after ClearALLTarget. Goal dots are
        // placed first, groups must exist before buttons and texts are parented to them, and
        // OpeningPrompt needs both the prompt and the dotted lines. The player is hidden and
        // parked at x −7.5 on the ruler strip until Finish shows it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2.85f);
        p_player.gameObject.SetActive(false);
        p_player.transform.position = new Vector3(-7.5f, m_RulersGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;



        InitPritAndAllDot();
        InitGroup();
        InitPrompt();
        InitRuler();
        InitDottedline();
        InitPlatform();
        InitTraget();
        if (m_currentLevel == 1)
        {
            InitButton();
        }
        OpeningPrompt();
        // The right-hand answer: the true length at ResultGoalDot with its unit 0.95 to the right,
        // both hidden until ShowRightText fades them in.
        InitTargetText(ref m_RightUnitText, m_ResultGoalDot.transform.position + new Vector3(0.95f, -0.05f, 0), m_btnUnitTypeIst[m_btnUnits[m_currentTest]], new Color32(51, 51, 51, 255));
        m_RightUnitText.SetActive(false);
        m_RightUnitText.GetComponent<TextMesh>().fontSize = 45;
        InitTargetText(ref m_RightResultText, m_ResultGoalDot.transform.position, m_objects[m_currentTest].ToString(), new Color32(51, 51, 51, 255));
        m_RightResultText.SetActive(false);
        // Arms the one-time confirm-button unlock that Update watches on tablets at level 0.
        if (ResourceManager.Instance.isTablet && m_currentLevel == 0)
        {
            m_IsMoveDistance = true;
        }

    }
    void InitGroup()
    {
        // Containers sit at the origin. CentreArrangeTarget depends on that for BtnGroup, because
        // it reads world positions and writes local ones, and MouseActions tells answer buttons
        // apart by the parent name BtnGroup.
        m_rulerGroup = new GameObject("RulerGroup");
        m_rulerGroup.transform.position = Vector3.zero;

        m_excessGroup = new GameObject("ExcessGroup");
        m_excessGroup.transform.position = Vector3.zero;

        m_btnGroup = new GameObject("BtnGroup");
        m_btnGroup.transform.position = Vector3.zero;

        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;

    }
    /// <summary>
    /// 开始提示
    /// </summary>
    void OpeningPrompt()
    {
        //0.电脑单次测量，平板单次测量
        //1.电脑最终选择，平板先选择再选择
        if (m_currentTest == 0)
        {
            //0.电脑单次测量，平板单次测量
            if (m_currentLevel == 0)
            {

                // The instruction is shown only on round 0; later rounds set the same text with
                // the prompt hidden, and CompareTarget shows it again on a miss. Every branch
                // tints the left dotted line blue as the target; tablet texts ask for sliding and
                // the upper-right button, desktop texts for dragging and a double-click.
                if (ResourceManager.Instance.isTablet)
                {
                    Prompt(true, new Vector3(0, 1.5f, 0), "点击左右滑动尺子将0对齐左边线，点击右上按键确认");
                    m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
                }
                else
                {
                    Prompt(true, new Vector3(0, 1.5f, 0), "点击拖动尺子将0对齐左边线，双击确定");
                    m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
                }

            }
            else if (m_currentLevel == 1)
            {
                //1.电脑最终选择，平板先选择再选择
                if (ResourceManager.Instance.isTablet)
                {
                    Prompt(true, new Vector3(0, 1.5f, 0), "点击左右滑动尺子测量，先选择对应尺寸按键再点确认");
                    m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
                }
                else
                {
                    Prompt(true, new Vector3(0, 1.5f, 0), "点击左右滑动尺子测量，选择对应尺寸按键确认");
                    m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
                }

            }

        }
        else if (m_currentLevel == 0)
        {
            //0.电脑单次测量，平板单次测量
            if (ResourceManager.Instance.isTablet)
            {
                Prompt(false, new Vector3(0, 1.5f, 0), "点击左右滑动尺子将0对齐左边线，点击右上按键确认");
                m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
            }
            else
            {
                Prompt(false, new Vector3(0, 1.5f, 0), "点击拖动尺子将0对齐左边线，双击确定");
                m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
            }
        }
        else if (m_currentLevel == 1)
        {
            //1.电脑最终选择，平板先选择再选择
            if (ResourceManager.Instance.isTablet)
            {
                Prompt(false, new Vector3(0, 1.5f, 0), "点击左右滑动尺子测量，先选择对应尺寸按键再点确认");
                m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
            }
            else
            {
                Prompt(false, new Vector3(0, 1.5f, 0), "点击左右滑动尺子测量，选择对应尺寸按键确认");
                m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
            }
        }
    }
    /// <summary>
    /// 测量物体
    /// </summary>
    void InitRuler()
    {
        m_ruler = Instantiate(m_rulerPrefab);
        m_ruler.name = "Ruler";
        // A fresh ruler goes to a random x between −3 and 3 on the ruler goal line, and that x is
        // recorded for the tablet unlock.
        m_ruler.transform.position = new Vector3(UnityEngine.Random.Range(-3f, 3f), m_RulerGoalDot.transform.position.y, 0);

        m_InitialPos = m_ruler.transform.position.x;
        // Measurement_MouseMove is attached by Type: either taken from an assembly loaded from a
        // TextAsset in the bundle named after the current unit, or looked up by name among the
        // loaded assemblies.
        if (ResourceManager.Instance.loadFromAssembly)
        {

            string unitName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
            TextAsset textAsset = p_assetBundle.LoadAsset<TextAsset>(unitName);
            System.Reflection.Assembly a = System.Reflection.Assembly.Load(textAsset.bytes);
            m_ruler.AddComponent(a.GetType("Measurement_MouseMove"));

        }
        else
        {
            m_ruler.AddComponent(System.Type.GetType("Measurement_MouseMove"));
        }
        // Vertical drag limits 0.58 either side of the starting height.
        m_ruler.GetComponent<Measurement_MouseMove>().Min = m_ruler.transform.position.y - 0.58f;
        m_ruler.GetComponent<Measurement_MouseMove>().Max = m_ruler.transform.position.y + 0.58f;
        //单个目标物体
        m_rulerChild = m_ruler.transform.Find("RulerChild").gameObject;
        m_rulerChild.transform.localPosition = Vector3.zero;
        // Segments in child order; ShowChild shows the first m_selectedNum of them and
        // AfterMoveDrawLine ends the line at entry m_selectedNum − 1, so a length of 5 ends at
        // entry 4.
        foreach (Transform childObject in m_rulerChild.transform)
        {
            m_TargetIst.Add(childObject);
        }
        m_rulerBackGround = m_ruler.transform.Find("RulerBackGround").gameObject;
        m_rulerBackGround.transform.localPosition = Vector3.zero;
        //线的初始位置
        m_lineStartDot = m_ruler.transform.Find("LineStartDot").gameObject;
        m_lineEndDot = m_ruler.transform.Find("LineEndDot").gameObject;
        //左边显示的单位
        m_stratDotText = m_ruler.transform.Find("StartDotText").gameObject;
        // The ruler's starting label shows this round's unit.
        m_stratDotText.GetComponent<TextMesh>().text = m_btnUnitTypeIst[m_btnUnits[m_currentTest]];
    }
    /// <summary>
    ///根据类型和长度返回GameObject物体
    /// </summary>
    /// <returns></returns>
    GameObject FindTargetTypeAndLength()
    {
        // Picks the round's block: the MeasureTarget child for the unit index, then its child at
        // length − 2, so length 2 is entry 0 and length 10 is entry 8. m_TargetLengthIst must
        // start empty, which ClearALLTarget ensures; otherwise the index would land on last
        // round's entries.
        foreach (Transform childObject in m_TargetTypeIst[m_btnUnits[m_currentTest]].transform)
        {
            m_TargetLengthIst.Add(childObject.gameObject);
        }
        return m_TargetLengthIst[m_objects[m_currentTest] - 2];
    }
    void InitTraget()
    {
        // A copy of the chosen block is set on the target goal dot.
        m_MeasureTarget = Instantiate(FindTargetTypeAndLength());
        m_MeasureTarget.name = "MeasureTarget";
        m_MeasureTarget.transform.position = m_TargetGoalDot.transform.position;

    }
    void InitDottedline()
    {
        // Centres the dotted lines on DottedLineGoalDot. For length 4 the left line sits at local
        // x −2 and the right at 2. MoveGoalDot starts at the right line's x, 0.575 below the ruler
        // goal line, which is where the level 0 line begins.
        m_Dottedline = Instantiate(m_DottedlinePrefab);
        m_Dottedline.transform.position = m_DottedLineGoalDot.transform.position;
        m_Dottedline.name = "Dottedline";
        //左右虚线
        m_dottedlineR = m_Dottedline.transform.Find("dottedlineR").gameObject;
        m_dottedlineL = m_Dottedline.transform.Find("dottedlineL").gameObject;
        m_dottedlineL.transform.localPosition = new Vector3(-m_objects[m_currentTest] / 2f, 0, 0);
        m_dottedlineR.transform.localPosition = new Vector3(m_objects[m_currentTest] / 2f, 0, 0);
        m_dottedlineL.transform.localScale = new Vector3(1.5f, 1.8f, 1f);
        m_dottedlineR.transform.localScale = new Vector3(1.5f, 1.8f, 1f);
        m_dottedlineL.GetComponent<SpriteRenderer>().color = m_DottedLineColor;
        m_dottedlineR.GetComponent<SpriteRenderer>().color = m_DottedLineColor;
        m_MoveGoalDot.transform.localPosition = new Vector3(m_dottedlineR.transform.position.x, m_RulerGoalDot.transform.position.y - 0.575f, 0);
    }

    void InitButton()
    {
        // Level 1 only, since m_btnTexts is filled only there. Four buttons are made at
        // ButtonGoalDot, each labelled with the round's unit and one entry of m_btnTexts and given
        // OnMouseAction, then spread 3.5 apart along x.
        for (int i = 0; i < m_buttonMax; i++)
        {
            m_btnChlid = Instantiate(m_rulerButtonPrefab);
            m_btnChlid.transform.parent = m_btnGroup.transform;
            m_btnChlid.AddComponent<OnMouseAction>();
            m_btnChlid.transform.localPosition = m_ButtonGoalDot.transform.position;
            m_btnChlid.transform.Find("Unit").gameObject.GetComponent<TextMesh>().text = m_btnUnitTypeIst[m_btnUnits[m_currentTest]];
            Debug.Log(m_btnTexts[m_currentTest][i] + "ssssssssssssssssssssssssss");
            m_btnChlid.transform.Find("Length").GetComponent<TextMesh>().text = m_btnTexts[m_currentTest][i];
            m_ButtonIst.Add(m_btnChlid);
        }
        //排列组合列表
        CentreArrangeTarget(m_ButtonIst, 3.5f, false, 0, ArrangeType.CentreArrangeHorizontal);
    }
    //初始化底部
    void InitPlatform()
    {
        m_MeasurePlatform = Instantiate(m_MeasurePlatformPrefab);
        m_MeasurePlatform.name = "MeasurePlatform";
        m_MeasurePlatform.transform.position = m_PlatformGoalDot.transform.position;
    }

    //初始化提示数据
    void InitPrompt()
    {
        // Made hidden; OpeningPrompt and Prompt set its position and text later.
        m_prompt = Instantiate(m_promptPrefab);
        m_prompt.name = "Prompt";
        m_prompt.SetActive(false);
        m_prompt.transform.position = new Vector3(-m_objects[m_currentTest] / 2.0f, 1.5f, 0f);
    }
    //提示信息
    void Prompt(bool IsShow, Vector3 Pos, string Str)
    {
        m_prompt.SetActive(IsShow);
        m_prompt.transform.position = Pos;
        m_prompt.transform.Find("TextMesh").GetComponent<TextMesh>().text = Str;
    }
    //初始化目标数据
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, String TextNum, Color32 color)
    {
        // Makes a text from the shared prefab under TextGroup, so ClearALLTarget removes it; the
        // ref parameter stores the new object in the caller's field, replacing any earlier
        // reference.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color;
    }
    //根据类型，目标中心点排列
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, float ExecuteTime, ArrangeType arrangeType)
    {
        // Spreads items that all start at one centre along one axis, keeping that centre. With an
        // even count the two middle items go half a step either side and each further item one
        // step more; with an odd count the middle item stays. A single item is left as it is, and
        // an empty list only logs an error.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                //横向居中排列
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // Four buttons at x 0 with step 3.5: items 1 and 0 move to −1.75 and −5.25,
                    // items 2 and 3 to 1.75 and 5.25.
                    if (Ist.Count % 2 == 0)
                    {
                        // The untweened path reads world positions and writes localPosition, so
                        // items land right only under a parent at the origin with no rotation or
                        // scale, as BtnGroup is.
                        float pos_L = Objdistance / 2.0F;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == (Ist.Count / 2 - 1))
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - pos_L, "time", ExecuteTime, "easeType", iTween.EaseType.linear));
                                else
                                ////移动的是物体在屏幕里面的距离，局部的和全局的移动需要区分开来，先移动然后在获取是否已经到达指定位置，比如测试时候的重做，必须调用这个函数
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - pos_L, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                pos_L += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - pos_L, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - pos_L, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                pos_L += Objdistance;
                            }
                        }

                        float pos_R = Objdistance / 2.0F;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == (Ist.Count / 2))
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + pos_R, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + pos_R, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                pos_R += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + pos_R, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + pos_R, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                pos_R += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd count: item Count / 2 is not moved. The tweened path here measures
                        // from this component's own position, not from each item's.
                        float pos_L = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - pos_L, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - pos_L, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            pos_L += Objdistance;
                        }
                        float pos_R = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + pos_R, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + pos_R, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            pos_R += Objdistance;
                        }
                    }
                    break;
                //纵向居中排列
                case ArrangeType.CentreArrangeVertical:
                    // Mirrors the horizontal case on y; lower indices move down, so item 0 ends
                    // lowest.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {
                        float pos_Up = Objdistance / 2.0F;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == (Ist.Count / 2 - 1))
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - pos_Up, "time", ExecuteTime, "easeType", iTween.EaseType.linear));
                                else
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - pos_Up, Ist[Ist.Count / 2 - 1].transform.position.z);
                                pos_Up += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - pos_Up, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - pos_Up, Ist[i].transform.position.z);
                                pos_Up += Objdistance;
                            }
                        }

                        float pos_Down = Objdistance / 2.0F;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == (Ist.Count / 2))
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + pos_Down, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + pos_Down, Ist[Ist.Count / 2].transform.position.z);
                                pos_Down += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + pos_Down, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + pos_Down, Ist[i].transform.position.z);
                                pos_Down += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float pos_Up = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - pos_Up, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - pos_Up, Ist[i].transform.position.z);
                            pos_Up += Objdistance;
                        }
                        float pos_Down = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + pos_Down, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + pos_Down, Ist[i].transform.position.z);
                            pos_Down += Objdistance;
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
    //画线
    void SetLine()
    {
        // Starts the level 0 line with no points; Update adds them as AddStartMoveDot fires.
        // Clearing m_IsStartLine stops Update from starting a second line this round, and
        // resetting m_addLine allows adds again.
        m_IsStartLine = false;
        m_line = new VectorLine("line", new List<Vector2>(), null, 0.08f, LineType.Continuous, Joins.Fill);
        m_line.drawTransform = transform;
        m_line.color = m_SetLineColor;
        m_addLine = false;
    }
    void SetLine(GameObject startObj, GameObject targetObj)
    {
        // Runs every frame at level 1: the previous line is destroyed first so only one exists,
        // then a discrete two-point line is built from the markers' world x and y and drawn at
        // once.
        ClearLine();
        m_linePos[0] = new Vector2(startObj.transform.position.x, startObj.transform.position.y);
        m_linePos[1] = new Vector2(targetObj.transform.position.x, targetObj.transform.position.y);
        m_line = new VectorLine("line", m_linePos, null, 0.08f, LineType.Discrete, Joins.Weld);
        m_line.drawTransform = transform;

        m_line.color = m_SetLineColor;
        m_line.Draw();
        m_listLines.Add(m_line);
        //调整层级
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject go = GameObject.Find("VectorCanvas");
            go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go.GetComponent<Canvas>().sortingLayerName = "Default";
            go.GetComponent<Canvas>().sortingOrder = 4;
        }
    }
    void ClearLine()
    {
        // Destroys the lines tracked in m_listLines and empties the list, so it holds at most the
        // line SetLine adds next.
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }
    //显示右边的结果
    void ShowRightText()
    {
        // Reached from Update at level 0 and from a 0.5 s Invoke after a level 1 choice. It
        // highlights both dotted lines and fades the right-hand value and unit in from alpha 0
        // over one second; the unit's fade calls InvokeNext when done, so the next step waits for
        // it.
        m_dottedlineL.GetComponent<SpriteRenderer>().color = m_ChangeDottedLineColor;
        m_dottedlineR.GetComponent<SpriteRenderer>().color = m_ChangeDottedLineColor;
        m_RightResultText.SetActive(true);
        m_RightUnitText.SetActive(true);
        iTween.ColorFrom(m_RightResultText, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.linear));
        iTween.ColorFrom(m_RightUnitText, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeNext", "oncompletetarget", gameObject));
    }
    void InvokeNext()
    {
        // Level 0 starts the tracing tween. Level 1 hides the chosen button's Button child and,
        // after 0.3 s, moves the button over one second to 1 above the line's start marker, then
        // AfterMoveDrawLine runs.
        if (m_currentLevel == 0)
        {
            //继续加点
            LineTween();
        }
        else if (m_currentLevel == 1)
        {
            m_buttonName.transform.Find("Button").gameObject.SetActive(false);
            iTween.MoveTo(m_buttonName, iTween.Hash("x", m_lineStartDot.transform.position.x, "y", m_lineStartDot.transform.position.y + 1, "delay", 0.3f, "time", 1, "easeType", iTween.EaseType.easeInOutQuad, "oncomplete", "AfterMoveDrawLine", "onCompleteTarget", this.gameObject));
        }
    }
    //比较目标
    void CompareTarget()
    {
        if (m_currentTest == 0)
        {
            // On round 0 the instruction is hidden and the left line reset to black before
            // judging.
            m_prompt.SetActive(false);
            m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        }
        // Tests whether the ruler's pivot is 6.5 right of the left dotted line, within 0.1. For
        // length 6 with an unscaled dotted-line parent the left line is at x −3, so the ruler must
        // sit between 3.4 and 3.6 and is snapped to 3.5. The x > 0 test rules out the mirror spot
        // 6.5 to the left, which lies below −7.4 since the left line is at −1 or less.
        m_inPlaceDistance = Mathf.Abs(m_ruler.transform.position.x - m_dottedlineL.transform.position.x);
        //放置的误差允许范围内
        if (m_inPlaceDistance > 6.4f && m_inPlaceDistance < 6.6f && m_ruler.transform.position.x > 0)
        {
            iTween.MoveTo(m_ruler, iTween.Hash("x", m_dottedlineL.transform.position.x + 6.5f, "time", 0.1f));
            // m_IsMDoubleClick is already set, so the next Update starts the line.
            m_IsEnterRange = true;
        }
        else
        {
            // A miss flashes the prompt and tints the left line blue; after 0.3 s the prompt fades
            // out and ResetPrompt runs. On tablets the confirm button comes back after 0.3 s
            // together with input.
            m_IsEnterRange = false;
            m_prompt.SetActive(true);
            m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1f, 1f);
            iTween.ColorTo(m_prompt, iTween.Hash("a", 0, "time", 0.3f, "delay", 0.3f, "oncomplete", "ResetPrompt", "oncompletetarget", gameObject));

            if (ResourceManager.Instance.isTablet)
            {
                Invoke("InvokeChangeiOSConfirmButton", 0.3f);
            }
        }
    }
    void InvokeChangeiOSConfirmButton()
    {
        // Ends the failed-alignment pause on tablets: input is unblocked and the confirm button
        // enabled.
        m_duringAnimation = false;
        ChangeiOSConfirmButton(true);
    }
    //重置提示
    void ResetPrompt()
    {
        // Hides the prompt and puts its alpha back to 1, ready for the next miss.
        m_prompt.SetActive(false);
        m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        iTween.ColorTo(m_prompt, iTween.Hash("a", 1, "time", 0.1f));
    }
    /// <summary>
    /// 移动一个目标点
    /// </summary>
    void LineTween()
    {
        // Moves MoveGoalDot in two legs chosen by m_countDot. From 0 or 1 it rises to the top edge
        // of the ruler background, calling AddStartMoveDot both as it starts and when it ends;
        // from 2 it slides to the left dotted line's x and calls AddStartMoveDot at the end.
        if (m_countDot <= 1)
        {
            iTween.MoveTo(m_MoveGoalDot, iTween.Hash(
                "y", m_ruler.transform.position.y + m_rulerBackGround.GetComponent<Renderer>().bounds.extents.y,
                "time", 1,
                "onstart", "AddStartMoveDot",
                "onstarttarget", this.gameObject,
                "oncomplete", "AddStartMoveDot",
                "oncompletetarget", this.gameObject));
        }
        else if (m_countDot == 2)
        {
            iTween.MoveTo(m_MoveGoalDot, iTween.Hash(
                "x", m_dottedlineL.transform.position.x,
                "time", 1,
                "oncomplete", "AddStartMoveDot",
                "oncompletetarget", this.gameObject));
        }
    }
    /// <summary>
    /// 增加初始化移动点
    /// </summary>
    void AddStartMoveDot()
    {
        // Trace from m_countDot 0: the rise's start makes it 1 and does nothing more, the rise's
        // end makes it 2 and starts the slide, and the slide's end makes it 3 and calls CutOut.
        // Each call also raises m_IsAdd so Update adds a corner point.
        m_IsAdd = true;
        m_countDot++;
        if (m_countDot > 1 && m_countDot < 3)
        {
            LineTween();
        }
        else if (m_countDot >= 3)
        {
            CutOut();
        }
    }
    void CutOut()
    {
        // Reached only at level 0 after an in-range alignment. m_selectedNum is set to the true
        // length, so ShowChild always judges level 0 rounds correct.
        InitTargetText(ref m_SelectResultText, new Vector3(0, m_ruler.transform.position.y, 0), m_objects[m_currentTest].ToString(), m_ChangeDottedLineColor);
        m_SelectResultText.SetActive(false);
        if (m_currentLevel == 0)
        {
            m_selectedNum = m_objects[m_currentTest];
        }
        ShowChild();

    }
    void RedoCurrentTest()
    {
        // Does nothing during an animation chain. It marks the round not correct, rebuilds it
        // through NewTest and disables the tablet confirm button; at level 0 the button returns
        // once the ruler moves.
        if (m_duringAnimation == false)
        {
            m_currentTestIsCorrect = false;
            NewTest();
            ChangeiOSConfirmButton(false);
        }
    }
    void iOSMouseActions(GameObject sender, String eventString)
    {
        // Tablet input. A press on an answer button only records it and shows its rim; the choice
        // is made on release over that same button, and leaving it first cancels. The confirm
        // button runs CompareTarget at level 0 and is disabled after any press.
        switch (eventString)
        {
            case "enter":
                break;

            case "exit":
                //此处要注意sender对象不是物体，而是按键“确定按键”，如果为按下选择框时候获取“m_buttonName”的值则为尺子选择物体的按键了
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "BtnGroup" && m_IsClickButton == m_buttonName)
                {
                    m_IsClickButton = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }

                break;

            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    if (m_currentLevel == 0)
                    {
                        m_IsMDoubleClick = true;
                        m_duringAnimation = true;
                        CompareTarget();
                    }
                    ChangeiOSConfirmButton(false);
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                }

                break;
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_IsClickButton = null;

                            // Same choice steps as the desktop press: after 0.1 s the other
                            // buttons hide, the ruler's drag is frozen, input is blocked, the
                            // length is read from the button label and ShowRightText starts after
                            // 0.5 s.
                            Invoke("ClickEvent", 0.1f);
                            m_ruler.GetComponent<Measurement_MouseMove>().enabled = false;
                            m_duringAnimation = true;
                            m_prompt.SetActive(false);
                            // The label came from m_btnTexts, so it parses to a whole number from
                            // 2 to 10.
                            m_selectedNum = int.Parse(m_buttonName.transform.Find("Length").GetComponent<TextMesh>().text);
                            Invoke("ShowRightText", 0.5f);
                        }
                    }
                }

                break;
        }
    }
    protected override void MouseActions(GameObject sender, String eventString)
    {
        // All input is ignored during animations, before the base class sees it. Redo is checked
        // before the status-bar filter, so it is handled even if the redo control sits under the
        // status bar.
        if (m_duringAnimation) { return; }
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
            // Records the sender for the steps that follow; the confirm button is left out so a
            // tablet confirm does not replace the chosen answer button.
            m_buttonName = sender;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    // Only children of BtnGroup are answer buttons; their rims show while hovered.
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }

                    break;

                case "exit":
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }


                    break;

                // On desktop a single press chooses at once.
                case "down":
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);

                        Invoke("ClickEvent", 0.1f);
                        m_ruler.GetComponent<Measurement_MouseMove>().enabled = false;
                        m_duringAnimation = true;
                        m_prompt.SetActive(false);
                        m_selectedNum = int.Parse(m_buttonName.transform.Find("Length").GetComponent<TextMesh>().text);
                        Invoke("ShowRightText", 0.5f);
                    }

                    break;
            }
        }
    }

    void ClickEvent()
    {
        HideBtn();
    }
    //隐藏所有按键除了选择的尺子
    void HideBtn()
    {
        // Hides every answer button except m_buttonName and strips the kept one's Click and Rim
        // children, so it travels as a plain label.
        for (int i = 0; i < m_ButtonIst.Count; i++)
        {
            if (m_ButtonIst[i] != m_buttonName)
            {
                m_ButtonIst[i].gameObject.SetActive(false);
            }
            else
            {
                m_ButtonIst[i].transform.Find("Click").gameObject.SetActive(false);
                m_ButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
            }
        }
    }
    void AfterMoveDrawLine()
    {

        // The chosen button becomes a child of the end marker so it rides along, and m_IsLine
        // makes Update redraw the line while the end marker moves, after 0.5 s over one second, to
        // 0.5 right of segment m_selectedNum − 1; choosing 7 aims at entry 6. CorrectOffset
        // follows.
        m_buttonName.transform.parent = m_lineEndDot.transform;
        m_lineStartDot.SetActive(true);
        m_lineEndDot.SetActive(true);
        m_IsLine = true;
        iTween.MoveTo(m_lineEndDot, iTween.Hash("x", m_TargetIst[m_selectedNum - 1].transform.position.x + 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.5f, "time", 1, "oncomplete", "CorrectOffset", "onCompleteTarget", this.gameObject));

    }
    void CorrectOffset()
    {
        // Detaches and fades the button, lifts both markers to the ruler background's top edge,
        // then after 1 s slides the ruler to 6.5 right of the left dotted line, the spot
        // CompareTarget asks for, so the drawn length lines up with the block. The markers move
        // with the ruler as its children.
        m_buttonName.transform.parent = null;
        iTween.ColorTo(m_buttonName, iTween.Hash("a", 0f, "time", 0.5f));
        iTween.MoveTo(m_lineStartDot, iTween.Hash("y", m_rulerBackGround.GetComponent<Renderer>().bounds.max.y, "delay", 0.5f, "time", 0.5f));
        iTween.MoveTo(m_lineEndDot, iTween.Hash("y", m_rulerBackGround.GetComponent<Renderer>().bounds.max.y, "delay", 0.5f, "time", 0.5f));
        iTween.MoveTo(m_ruler, iTween.Hash("x", m_dottedlineL.transform.position.x + 6.5f, "delay", 1f, "easeType", iTween.EaseType.linear, "time", 1, "oncomplete", "ProduceSelectText", "onCompleteTarget", this.gameObject));

    }
    void ProduceSelectText()
    {
        // Makes the chosen number in the highlight colour at x 0 on the ruler's height, hidden
        // until MoveSelectText.
        InitTargetText(ref m_SelectResultText, new Vector3(0, m_ruler.transform.position.y, 0), m_selectedNum.ToString(), m_ChangeDottedLineColor);
        m_SelectResultText.SetActive(false);
        ShowChild();
    }
    void ShowChild()
    {


        // Judges the round, then swaps the ruler for its measured part: labels and markers hidden,
        // background faded to alpha 0.2, and the first m_selectedNum segments shown under
        // RulerGroup. m_IsLine is cleared before the line is destroyed so Update stops using it.
        m_currentTestIsCorrect = m_objects[m_currentTest] == m_selectedNum;
        m_stratDotText.SetActive(false);
        m_lineStartDot.SetActive(false);
        m_lineEndDot.SetActive(false);
        iTween.ColorTo(m_rulerBackGround, iTween.Hash("a", 0.2f, "time", 0.2f));
        // Needs m_selectedNum to be no more than the ruler's segment count; moving the segments to
        // RulerGroup keeps them apart from the ruler, and they are destroyed with that group.
        for (int i = 0; i < m_selectedNum; i++)
        {
            m_TargetIst[i].gameObject.SetActive(true);
            m_TargetIst[i].parent = m_rulerGroup.transform;
        }


        m_IsLine = false;
        if (m_currentLevel == 0)
        {
            m_line.points2.Clear();
            VectorLine.Destroy(ref m_line);
        }
        else if (m_currentLevel == 1)
        {
            ClearLine();
        }
        Invoke("MoveSelectText", 0.5f);
    }
    void MoveSelectText()
    {
        // Grows the chosen number from zero while moving it to the judging spot, then calls
        // JudgText.
        m_SelectResultText.SetActive(true);
        iTween.ScaleFrom(m_SelectResultText, iTween.Hash("scale", Vector3.zero, "time", 1));
        iTween.MoveTo(m_SelectResultText, iTween.Hash("position", m_ResultJudgeGoalDot.transform.position, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "JudgText", "oncompletetarget", this.gameObject));
    }
    void JudgText()
    {
        // A correct number flies up into the right-hand result; a wrong one turns red and drops
        // onto the top edge of the ruler strip before finishing.
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_SelectResultText, iTween.Hash("position", m_ResultGoalDot.transform.position, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "RightResult", "oncompletetarget", this.gameObject));
        }
        else
        {
            m_SelectResultText.GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo(m_SelectResultText, iTween.Hash("y", m_RulersGround.transform.position.y + m_SelectResultText.GetComponent<Renderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));

        }
    }
    void RightResult()
    {
        // The flying number is hidden and the right-hand value and unit take the highlight colour
        // to show the match.
        m_SelectResultText.SetActive(false);
        m_RightResultText.GetComponent<TextMesh>().color = m_ChangeDottedLineColor;
        m_RightUnitText.GetComponent<TextMesh>().color = m_ChangeDottedLineColor;
        InvokeFinish();
    }
    void InvokeFinish()
    {
        // Half-second pause before Finish.
        Invoke("Finish", 0.5f);
    }
    void Finish()
    {
        // Shows the player and sets m_IsRepeat for the next line. Only a correct round advances
        // m_currentTest; progress is rounds passed over seven, so after the third correct round it
        // is 3/7, about 0.43. A wrong round keeps m_currentTest, so any rebuild reuses the same
        // length and unit, and shows the middle beacon at the origin.
        p_player.SetActive(true);

        m_IsRepeat = true;
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            p_beaconMiddle.transform.position = Vector3.zero;
            UpdateStatusBarOnFailure();
        }
    }
    void ClearALLTarget()
    {
        // Destroys this round's objects, skipping any that are null, and clears the lists the Init
        // methods append to, so the next BuildSectionUI starts from empty lists. m_buttonName goes
        // too, which at level 1 is the chosen button CorrectOffset detached from BtnGroup;
        // m_RulersGround and m_FunctionGot are kept.
        if (m_buttonName != null)
        {
            Destroy(m_buttonName);
        }
        if (m_excessGroup != null)
        {
            Destroy(m_excessGroup);
        }
        if (m_ruler != null)
        {
            Destroy(m_ruler);
        }
        if (m_btnGroup != null)
        {
            Destroy(m_btnGroup);
        }
        if (m_rulerGroup != null)
        {
            Destroy(m_rulerGroup);
        }
        if (m_Dottedline != null)
        {
            Destroy(m_Dottedline);
        }
        if (m_prompt != null)
        {
            Destroy(m_prompt);
        }
        if (m_MeasurePlatform != null)
        {
            Destroy(m_MeasurePlatform);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        if (m_MeasureTarget != null)
        {
            Destroy(m_MeasureTarget);
        }

        m_TargetIst.Clear();
        m_ButtonIst.Clear();
        m_TargetLengthIst.Clear();
    }
    protected override void NewTest()
    {
        // Resets the flags that gate Update's line start and mouse input, hides the player and
        // rebuilds the round for the current m_currentTest.
        ClearALLTarget();
        m_IsStartLine = true;
        m_IsMDoubleClick = false;
        m_IsEnterRange = false;
        m_selectedNum = 0;
        p_player.SetActive(false);
        m_duringAnimation = false;
        BuildSectionUI();
    }
    //双击事件
    void OnGUI()
    {
        // Desktop double-click detection for level 0. The cursor is mapped to world space and must
        // lie between x −8 and 8 and y −5 and 4.
        Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 pos1 = Camera.main.ScreenToWorldPoint(pos);
        if (pos1.x > -8 && pos1.x < 8 && pos1.y > -5 && pos1.y < 4 && !m_IsAllowDoubleClick)
        {

            if (!ResourceManager.Instance.isTablet)
            {
                Event currentEvent = Event.current;
                if (m_currentLevel == 0 && currentEvent.isMouse && currentEvent.clickCount == 2 && currentEvent.button == 0)
                {
                    // Input is blocked while CompareTarget runs and stays blocked only when the
                    // ruler was in range, so after a miss the player can adjust and double-click
                    // again.
                    m_duringAnimation = true;
                    m_IsMDoubleClick = true;
                    CompareTarget();
                    m_duringAnimation = m_IsEnterRange;
                }

            }
        }

    }
}
