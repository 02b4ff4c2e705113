/*
 * Runs a measuring exercise. Each round marks a length between two dotted markers on a table, and
 * that length in object widths is the round's answer. The learner measures it by dragging a
 * prebuilt row (level 0), by stretching a row's spacing with a slider (level 1), by aligning one
 * object and then using the slider (level 2), or by choosing a numbered button (level 3). Start
 * loads bundle assets, draws every round's data up front and builds the first round. Input
 * handlers only set flags or start tweens, and Update acts on those flags. An accepted answer
 * flows through CutOut or MoveText, then Getchild, the piece flashing and InvokeFinish, and ends
 * in Finish. NewTest tears the round down and rebuilds it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Reflection;
using Vectrosity;


/// <summary>
/// 
/// Measure it with objects manager.
/// 
/// </summary>
public class MeasureItWithObjectsManager : SectionManager
{
    /// <summary>
    /// Layout rules for ArrangeTarget and CentreArrangeTarget. ArrangeTarget's switch reacts to the
    /// two OneRow values and CentreArrangeTarget's switch to the two Centre values; any other value
    /// matches no case in either and moves nothing.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal,                  // 一行随机数水平
        OneRowRandomNumVertical,                    // 一行随机数垂直
        CentreArrangeHorizontal,                    // 中间排列水平
        CentreArrangeVertical,                      // 中间排列垂直
        MoreRowFixedNumHorizontal,                  // 多排固定数水平
        MoreRowFixedNumVertical                     // 多排固定数垂直
    }

    /// <summary>
    /// The last sender other than the tablet confirm button, stored by MouseActions. Every
    /// parent-name test in the input handlers reads it, and MoveText, HideBtn and Getchild treat it
    /// as the chosen count button in level 3.
    /// </summary>
    private GameObject m_buttonName;                //判断点击哪个按钮
    /// <summary>
    /// Width of the Piece prefab's Target sprite, read once in InitBackGround. It is the unit used
    /// everywhere: gap-free row spacing, piece spacing, the level 2 alignment tolerance, CutOut's
    /// counting limit and the beacon offset in Finish.
    /// </summary>
    private float m_targetBorderX;                  //目标区域
    private float m_targetBorderY;
    /// <summary>
    /// Reference value that Update compares against to detect that the learner has moved something.
    /// It holds the spacing for slider rows, the group x in level 0 and the single object's x in
    /// level 2. The tablet confirm handlers record it again, so only a later change counts.
    /// </summary>
    private float m_fristInitialDistance;           //左右手势滑动比较  
    /// <summary>
    /// Static, so the value is held by the class rather than by an instance. Update passes it to
    /// ArrangeTarget every frame while relayout is on, and LienIsEnd resets it to one object width.
    /// </summary>
    public static float m_distance;
    /// <summary>
    /// Absolute gap between the level 0 group centre and the point where the row exactly fills the
    /// markers. It is computed in CompareTarget and again when the guided group is released.
    /// </summary>
    public float m_inPlaceDistance;                 //在设定位置距离
    /// <summary>
    /// Tablet press/release pairing for count buttons. A "down" stores the button, and an "exit"
    /// clears it. An "up" answers only when it matches the released button, so sliding a finger off
    /// a button cancels the choice.
    /// </summary>
    private GameObject m_IsClickButton;

    /// <summary>
    /// The count the learner gave. NewTest resets it to 0. CutOut adds to it for levels 1 and 2, so
    /// it must start at zero each round. Level 0 and level 3 overwrite it outright.
    /// </summary>
    private int m_selectedNum;                      //选中多少个目标
    /// <summary>
    /// Number of objects built for the slider rows and for level 3's translucent row. It must
    /// exceed any answer, or CutOut could never count enough.
    /// </summary>
    private int m_targetCound;                      //最大目标数

    /// <summary>
    /// Rounds per section. It sizes the per-round arrays, and Finish divides by it for the progress
    /// fraction.
    /// </summary>
    private int m_maxTest;                          //最大测试数
    private int m_currentLevel;                     //当前等级
    /// <summary>
    /// Exclusive upper bound for late-round counts and for level 3 button labels.
    /// </summary>
    private int m_maxResult;                        //最大结果数
    /// <summary>
    /// Number of count buttons in level 3. InitGameVariables needs this many distinct labels in
    /// 2..m_maxResult-1, or its drawing loop cannot end.
    /// </summary>
    private int m_buttonMax;                        //按钮最大个数
    private int m_currentTest;                      //当前测试
    private bool m_currentTestIsCorrect;            //当前测试结果是否正确
    /// <summary>
    /// Index into m_targetTypeIst for the slider rows built by InitTarget(float, int).
    /// </summary>
    private int m_instance;
    /// <summary>
    /// Per-round answer counts, indexed by m_currentTest and fixed for the whole section once
    /// InitGameVariables has run.
    /// </summary>
    private int[] m_objects;                        //目标数量           
    /// <summary>
    /// Per-round sprite index into m_targetTypeIst, and in level 2 also into m_targetParentTypeIst.
    /// </summary>
    private int[] m_spirits;                        //目标样式
    /// <summary>
    /// Per-round button labels, filled only for level 3.
    /// </summary>
    private List<string>[] m_btnTexts;              //按钮链表

    /// <summary>
    /// Prompt is the guided first round. Awake picks it only for level 0 with the prompt flag set.
    /// It never scores, and PromptMoveAfter switches to Normal.
    /// </summary>
    private enum GameState
    {
        None = -1,
        Normal = 0,
        Prompt
    }

    //划线
    private int m_linePosCound;                     //几个画线坐标
    private int m_countDot;                         //创建二维的一个长度
    /// <summary>
    /// The last VectorLine created. ClearALLTarget destroys it through this reference together with
    /// the VectorCanvas.
    /// </summary>
    private VectorLine m_line;                      //样式
    /// <summary>
    /// Lines drawn by the latest SetLine call. ClearLine empties the list before each redraw,
    /// because SetLine runs every frame while m_IsLine is set.
    /// </summary>
    private List<VectorLine> m_listLines;           //画线的集合
    /// <summary>
    /// Two-point buffer that SetLine overwrites for every segment. The constructor seeds exactly
    /// two entries so that indices 0 and 1 exist.
    /// </summary>
    private List<Vector2> m_linePos;                //长度，宽度，是否闭环，画成点，在屏幕中线或者2d，线段连接方式，画线集合
    /// <summary>
    /// While set, Update redraws lines from the chosen button's label to every row object.
    /// InitLayoutClip sets it and Getchild clears it in level 3.
    /// </summary>
    private bool m_IsLine;
    /// <summary>
    /// A pending confirm request from a desktop double click or the tablet confirm button. Update
    /// consumes it the next time it runs, whether or not the cut happens.
    /// </summary>
    private bool m_IsMDoubleClick;
    /// <summary>
    /// Gate for CutOut in Update. The constructor and NewTest set it, and the parameterless SetLine
    /// clears it.
    /// </summary>
    private bool m_IsStartLine;
    
    private bool m_addLine;

    private bool m_IsAdd;
    private bool m_IsRefreshTargetDistance;         //移动目标宽度
    private bool m_next;                            //是否加载滑块二的内容

    private bool IslowdotSuspendGoalDot;            //是否2星滑块
    /// <summary>
    /// While set, MouseActions ignores all input and RedoCurrentTest does nothing. It covers
    /// accepted confirms and level 3 answers until NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;                 //动画播放期间其他操作不可用
    /// <summary>
    /// Set by CompareTarget only when a confirm is accepted. Update requires it before cutting.
    /// </summary>
    private bool m_IsEnterRange;                    //进入显示范围
    /// <summary>
    /// Once set, OnGUI stops reacting to double clicks, so one round can confirm only once. NewTest
    /// clears it.
    /// </summary>
    private bool m_IsAllowDoubleClick;              //允许双击
    /// <summary>
    /// Tablet only: asks Update to show the confirm button once the spacing differs from
    /// m_fristInitialDistance.
    /// </summary>
    private bool m_IsMoveDistance;                  //是否拖动测试时间长度
    /// <summary>
    /// Tablet only: the same check for levels 0 and 2, using the dragged object's x instead of the
    /// spacing.
    /// </summary>
    private bool m_IsMoveTarget;                    //是否拖动目标物体

    /// <summary>
    /// Anchor objects under Bg_FunctionGot. InitPritAndAllDot finds them on the first round and
    /// repositions them each round, and the layout reads their positions.
    /// </summary>
    private GameObject m_dotMove;
    private GameObject m_EndGoalDot;
    private GameObject m_ErrorSuspendGoalDot;
    private GameObject m_TextGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_SlitherGoalDot;
    private GameObject m_TableGoalDot;
    private GameObject m_ButtonGoalDot;
    private GameObject m_PromptGoalDot;

    //AssetBundle加载内容
    private GameObject m_GroundPrefab;
    /// <summary>
    /// Prefabs loaded by name in LoadAssetBundle. The font prefabs are edited in place by
    /// InitAllfont, so every later instance inherits the change.
    /// </summary>
    private GameObject m_TableTargetPrefab;
    private GameObject m_promptPrefab;
    private GameObject m_bg_FunctionGotPrefab;
    private GameObject m_texturesPrefab;
    private GameObject m_preTexturesPrefab;
    private GameObject m_buttonPrefab;
    private GameObject m_SlitherPrefab;
    private GameObject m_BasketPrefab;
    private GameObject m_PiecePrefab;
    private GameObject m_BackGroundPrefab;

    //构建内容
    private GameObject m_BackGround;                //背景
    /// <summary>
    /// Optional overlay built by ChangeBackGround from the background prefab's Top child.
    /// </summary>
    private GameObject m_BackGroundTop;             //顶部
    /// <summary>
    /// Parent of the measured row. It is rebuilt every round and destroyed in ClearALLTarget.
    /// Update clamps its x, so it must hold the row for the current round.
    /// </summary>
    private GameObject m_targetGroup;               //构建目标集合
    /// <summary>
    /// Level 2's single object. It is instantiated from m_targetParentTypeIst, and the slider row
    /// is matched to its sprite.
    /// </summary>
    private GameObject m_targetParent;              //构建目标父级
    private GameObject m_produceGroup;              //构建产生目标集合
    private GameObject m_btnGroup;                  //构建按钮集合
    private GameObject m_PieceGroup;                //构建解体集合
    private GameObject m_PromptGroup;               //引导

    private GameObject m_Ground;                    //地面
    /// <summary>
    /// Instantiated table holding the two markers and the table sprite. Destroying it removes the
    /// markers with it.
    /// </summary>
    private GameObject m_TableTarget;               //目标区域
    private GameObject m_dottedlineL;               //虚线左
    private GameObject m_dottedlineR;               //虚线右
    private GameObject m_Table;                     //桌子
    private GameObject m_bg_FunctionGot;            //功能集合
    private GameObject m_target;                    //构建目标
    private GameObject m_btnChlid;                  //构建按钮
    private GameObject m_btnLogo;                   //按钮标签
    private GameObject m_produceObj;                //构建产生目标
    private GameObject m_Slither;                   //滑块
    private GameObject m_Slither_Button;            //滑块按键
    private GameObject m_Basket;                    //篮子
    private GameObject m_Piece;                     //构建解体
    private GameObject m_prompt;

    //链表
    List<GameObject> m_targetIst;                   //目标列表
    /// <summary>
    /// Row sprites taken from the Textures prefab's children, chosen by m_spirits or m_instance.
    /// </summary>
    List<GameObject> m_targetTypeIst;               //目标样式
    /// <summary>
    /// Level 2 single-object sprites from the PreTextures prefab's children. They are indexed with
    /// the same m_spirits value as Textures, so this list needs an entry for every Textures child.
    /// </summary>
    List<GameObject> m_targetParentTypeIst;         //目标样式
    /// <summary>
    /// Every list below is cleared in ClearALLTarget, after the objects they name have gone with
    /// their destroyed parents.
    /// </summary>
    List<GameObject> m_buttonIst;                   //按钮列表
    List<GameObject> m_produceObjIst;               //产生目标列表
    List<GameObject> m_ErrorIst;                    //Error列表
    List<GameObject> m_PieceIst;                    //解体列表

    //游戏引导
    private bool m_IsPromptGameState;
    /// <summary>
    /// Chosen in Awake. It decides whether InitInitial builds the guided hints and whether
    /// InvokeFinish scores the round.
    /// </summary>
    private GameState m_CurrentGameState;
    private GameObject m_ClickPromptPrefab;                         //点击
    private GameObject m_DragPromptPrefab;                          //拖动
    private GameObject m_TragetDotPrefab;                           //目标区域
    private GameObject m_ClickPrompt;
    private GameObject m_DragPrompt;
    private GameObject m_TragetDot;
    private bool m_IsPropmtHide;
    private float m_CurrentPropmtPos;
    
    //区域颜色转换
    private UnityEngine.Color32 m_LineColor;
    /// <summary>
    /// ErrorFlicker alternates wrong pieces between these two colours.
    /// </summary>
    private UnityEngine.Color m_TargetPanelRightColor;
    private UnityEngine.Color m_TargetPanelErrorColor;

    //延时召唤
    float m_delayTime;

    /// <summary>
    /// Only plain values and collections are set here. The level and the prompt choice come from
    /// singletons in Awake, and all scene work waits for Start.
    /// </summary>
    public MeasureItWithObjectsManager()
    {
        m_targetCound = 15;
        m_maxTest = 7;
        m_maxResult = 10;
        m_buttonMax = 4;
        m_linePosCound = 5;

        m_listLines = new List<VectorLine>();
        // Two zero points so that SetLine can assign indices 0 and 1 without adding to the list.
        List<Vector2> l_linePos = new List<Vector2>();
        l_linePos.Add(Vector2.zero);
        l_linePos.Add(Vector2.zero);

        m_linePos = l_linePos;
        m_IsStartLine = true;

        m_targetIst = new List<GameObject>();
        m_targetTypeIst = new List<GameObject>();
        m_targetParentTypeIst = new List<GameObject>();
        m_buttonIst = new List<GameObject>();
        m_produceObjIst = new List<GameObject>();
        m_ErrorIst = new List<GameObject>();
        m_PieceIst = new List<GameObject>();

        m_IsPromptGameState = true;

        // Colour for every connecting line drawn by SetLine.
        m_LineColor = new Color32((byte)60, (byte)120, (byte)210, (byte)255);
        m_TargetPanelRightColor = new Color(1, 1, 0.313f, 1);
        m_TargetPanelErrorColor = new Color(1, 0.3685f, 0.3685f, 1);
    }

    /// <summary>
    /// Reads the current level and the prompt setting before Start builds anything. InitInitial
    /// branches on both.
    /// </summary>
    void Awake()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_IsPromptGameState = ResourceManager.Instance.p_promptLevel;

        // The guided state is limited to level 0 because only that branch builds the click and
        // drag hints that the prompt flow uses.
        if (m_IsPromptGameState && m_currentLevel == 0)
        {
            m_CurrentGameState = GameState.Prompt;
        }
        else
        {
            m_CurrentGameState = GameState.Normal;
        }
    }

    /// <summary>
    /// The order matters. LoadAssetBundle must fill the prefabs that InitAllfont edits.
    /// InitBackGround fills the sprite lists and reads the object width. InitGameVariables needs
    /// the sprite count to pick sprites. BuildSectionUI uses all of these.
    /// </summary>
    void Start()
    {
        //构建通过失败按钮常用
        base.BuildCommonUI();

        // Rounds are indexed from zero into the per-round arrays. Only Finish advances this index.
        m_currentTest = 0;

        //加载资源文件
        LoadAssetBundle();

        InitAllfont();

        //构建背景
        InitBackGround();

        //游戏逻辑
        InitGameVariables();

        BuildSectionUI();
    }

    /// <summary>
    /// Polls the flags set by input handlers and tween callbacks, so a drag, a slider move or a
    /// confirm is acted on in the frame after it happens.
    /// </summary>
    void Update()
    {
        // p_blocked belongs to the base class. While it is set, none of the per-frame checks,
        // relayout, line drawing, cutting or clamping runs.
        if (!p_blocked)
        {
            // For tablets, the confirm button appears only once the spacing has changed from the
            // value recorded at build or last confirm; the flag is then dropped so this fires
            // once.
            if (m_IsMoveDistance && m_distance != m_fristInitialDistance)
            {
                if (ResourceManager.Instance.isTablet)
                    base.ChangeiOSConfirmButton(true);

                m_IsMoveDistance = false;
            }

            if (m_IsMoveTarget)
            {
                if (m_currentLevel == 0)
                {
                    // For level 0 on a tablet, the confirm button becomes usable only after the
                    // group has moved away from the x it had when the round was built or last
                    // confirmed.
                    if (m_fristInitialDistance != m_targetGroup.transform.position.x)
                    {
                        if (ResourceManager.Instance.isTablet)
                            base.ChangeiOSConfirmButton(true);

                        m_IsMoveTarget = false;
                    }
                }
                else if (m_currentLevel == 2)
                {
                    // Same rule for level 2, but measured on the single parent object that is
                    // dragged to the left marker.
                    if (m_fristInitialDistance != m_targetParent.transform.position.x)
                    {
                        if (ResourceManager.Instance.isTablet)
                            base.ChangeiOSConfirmButton(true);

                        m_IsMoveTarget = false;
                    }
                }
            }

            // While set, the row is re-laid every frame from its first item using the shared
            // m_distance, so whatever writes m_distance (the slider) stretches or shrinks the row
            // live.
            if (m_IsRefreshTargetDistance)
            {
                ArrangeTarget(m_targetIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
            }

            if (m_IsLine)
            {
                // Redrawn every frame so the lines follow the label and the row while their tweens
                // move them.
                SetLine(m_buttonName.transform.Find("Text").gameObject, m_targetIst);
            }

            // A double click counts only when the line is still in its start state and
            // CompareTarget accepted the position; otherwise the request is dropped here so a
            // stale click cannot fire later.
            if (m_IsMDoubleClick && m_IsStartLine && m_IsEnterRange)
            {
                // The drag component is turned off before cutting so the row can no longer be
                // moved while it is being measured.
                if (m_targetGroup.GetComponent<Measurement_MouseClickTran>())
                {
                    m_targetGroup.GetComponent<Measurement_MouseClickTran>().enabled = false;
                }

                CutOut();
                m_IsMDoubleClick = false;
            }
            else
            {
                m_IsMDoubleClick = false;
            }
           
            // The group is destroyed by ClearALLTarget and rebuilt by BuildSectionUI, so this test
            // skips the clamp while it is gone.
            if (m_targetGroup)
            {
                // Clamp keeps the row on screen, scaled by the current count: with 6 objects x
                // stays within -6..6 (i.e. ±(8 + 3 - 1)). Runs every frame while unblocked, after
                // any drag or tween has moved the group this frame.
                m_targetGroup.transform.position = new Vector3(
                    Mathf.Clamp(m_targetGroup.transform.position.x, -8 - m_objects[m_currentTest] / 2f + 1, 8 + m_objects[m_currentTest] / 2f - 1),
                    m_targetGroup.transform.position.y,
                    0);
            }
        }
    }

    /// <summary>
    /// Each asset is fetched by name from p_assetBundle. Every later build step instantiates these
    /// prefabs, so this must run first.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("Ground");

        m_TableTargetPrefab = p_assetBundle.LoadAsset<GameObject>("Table");

        m_promptPrefab = p_assetBundle.LoadAsset<GameObject>("Prompt");

        m_bg_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("Bg_FunctionGot");

        m_texturesPrefab = p_assetBundle.LoadAsset<GameObject>("Textures");

        m_preTexturesPrefab = p_assetBundle.LoadAsset<GameObject>("PreTextures");

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("ObjectsButton");

        m_SlitherPrefab = p_assetBundle.LoadAsset<GameObject>("Slither");

        m_BasketPrefab = p_assetBundle.LoadAsset<GameObject>("Basket");

        m_PiecePrefab = p_assetBundle.LoadAsset<GameObject>("Piece");

        m_ClickPromptPrefab = p_assetBundle.LoadAsset<GameObject>("ClickPrompt");
        
        m_DragPromptPrefab = p_assetBundle.LoadAsset<GameObject>("DragPrompt");
        
        m_TragetDotPrefab = p_assetBundle.LoadAsset<GameObject>("TargetDot");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_020901");
    }

    /// <summary>
    /// Sets the shared font on the button and prompt prefabs themselves, and the renderer material
    /// to the font's material so glyphs draw from that font's texture.
    /// </summary>
    private void InitAllfont()
    {
        m_buttonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_buttonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_promptPrefab.transform.Find("TextMesh").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_promptPrefab.transform.Find("TextMesh").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    //改变背景
    private void ChangeBackGround(GameObject BG)
    {
        // Reuses the scene's existing Background object by name and only swaps its sprite, putting
        // it at sorting order 0 behind everything else.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
      
        if(BG.transform.Find("Top") != null)
        {
            // The Top overlay gets sorting order 90, so it covers play objects. Its local y is 6
            // minus half its height, so its top edge sits 6 units above the background's origin;
            // with a half-height of 0.75 it lands at 5.25.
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

    //构建背景
    private void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);

        // Treated as the top and bottom edge of the play area. The status bar hangs from y = 6,
        // and the ground rests on y = -6.
        float borderY = 6;
        p_statusBar.transform.position = new Vector3(0, borderY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        // These PreTextures children are level 2's single objects, and the Textures children below
        // are the row objects.
        foreach (Transform i in m_preTexturesPrefab.transform)
        {
            m_targetParentTypeIst.Add(i.gameObject);
        }

        foreach (Transform i in m_texturesPrefab.transform)
        {
            m_targetTypeIst.Add(i.gameObject);
        }

        //构建地面
        m_Ground = GameObject.Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // The ground's centre is raised by half its height, so its bottom edge sits on -borderY.
        m_Ground.transform.position =
            new Vector3(0, -borderY + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        //构建功能集合
        m_bg_FunctionGot = GameObject.Instantiate(m_bg_FunctionGotPrefab);
        m_bg_FunctionGot.name = "Bg_FunctionGot";
        m_bg_FunctionGot.transform.position = Vector3.zero;

        // One prompt text object serves the whole section. Prompt, CompareTarget and the flash
        // chain show, move and fade it.
        m_prompt = GameObject.Instantiate(m_promptPrefab);
        m_prompt.SetActive(false);

        // The Target sprite's size is taken as the size of one object. All spacing and tolerance
        // arithmetic is in these units.
        m_targetBorderX = m_PiecePrefab.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_PiecePrefab.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.size.y;
    }
    
    //初始化所有点
    private void InitPritAndAllDot()
    {
        // Bg_FunctionGot survives every round, so the anchors are looked up only once. Their
        // positions are still reset every round below.
        if (m_currentTest == 0)
        {
            m_TargetGoalDot = m_bg_FunctionGot.transform.Find("GoalDot").gameObject;
            m_TextGoalDot = m_bg_FunctionGot.transform.Find("TextGoalDot").gameObject;
            m_dotMove = m_bg_FunctionGot.transform.Find("MoveDot").gameObject;
            m_ErrorSuspendGoalDot = m_bg_FunctionGot.transform.Find("SuspendGoalDot").gameObject;
            m_EndGoalDot = m_bg_FunctionGot.transform.Find("EndGoalDot").gameObject;
            m_SlitherGoalDot = m_bg_FunctionGot.transform.Find("SlitherGoalDot").gameObject;
            m_TableGoalDot = m_bg_FunctionGot.transform.Find("TableGoalDot").gameObject;
            m_ButtonGoalDot = m_bg_FunctionGot.transform.Find("ButtonGoalDot").gameObject;
            m_PromptGoalDot = m_bg_FunctionGot.transform.Find("PromptGoalDot").gameObject;
        }

        m_TargetGoalDot.transform.localPosition = new Vector3(0, -1.8f, 0);
        m_EndGoalDot.transform.position = new Vector3(0, -1.8f, 0);

        // TextGoalDot sits 2 above the target dot's world y. Level 3 labels rise to it in
        // MoveText.
        m_TextGoalDot.transform.localPosition = new Vector3(0, m_TargetGoalDot.transform.position.y + 2f, 0);
        m_ErrorSuspendGoalDot.transform.localPosition = new Vector3(0, -1.3f, 0);

        m_SlitherGoalDot.transform.localPosition = new Vector3(0, -4.8f, 0);
        m_TableGoalDot.transform.localPosition = new Vector3(0, -4.3f, 0);
        m_ButtonGoalDot.transform.localPosition = new Vector3(0, 3.5f, 0);

        m_PromptGoalDot.transform.localPosition = new Vector3(0, 2, 0);
    }

    //构建游戏变量
    protected override void InitGameVariables()
    {
        // Draws the whole section up front. A redone round therefore keeps its count, sprite and
        // labels, and only Finish moves on to new data.
        m_objects = new int[m_maxTest];
        m_spirits = new int[m_maxTest];
        m_btnTexts = new List<string>[m_maxTest];

        for (int progress = 0; progress < m_maxTest; progress++)
        {
            //目标最大数
            int maxNum = (progress < m_maxTest / 2) ? m_maxResult - 5 : m_maxResult;

            // The sprite is drawn from m_targetTypeIst, which InitBackGround must already have
            // filled.
            m_spirits[progress] = UnityEngine.Random.Range(0, m_targetTypeIst.Count);

            //为目标赋值
            if (progress == 0)
            {
                // Round one is fixed at two objects so the guided first round always has the same
                // small answer.
                m_objects[progress] = 2;
            }
            else if(progress < m_maxTest/2)
            {
                // Random.Range with ints excludes the upper bound, so early rounds give 3..4 when
                // maxNum is 5.
                m_objects[progress] = UnityEngine.Random.Range(3, maxNum);
            }
            else if(progress >= m_maxTest/2)
            {
                // Later rounds give 5..9 when maxNum is 10, again excluding the upper bound.
                m_objects[progress] = UnityEngine.Random.Range(5, maxNum);
            }

            if (m_currentLevel == 3)
            {
                m_btnTexts[progress] = new List<string>();

                // Draws distinct labels 2..9 until there are m_buttonMax of them; duplicates are
                // rejected and drawn again, so this needs at least m_buttonMax values in that
                // range to finish.
                while (m_btnTexts[progress].Count < (m_buttonMax))
                {
                    // With m_maxResult at 10, labels range from 2 to 9.
                    string firstNum = UnityEngine.Random.Range(2, m_maxResult).ToString();
                    
                    if (m_btnTexts[progress].Count == 0)
                    {
                        m_btnTexts[progress].Add(firstNum);
                    }
                    else
                    {
                        bool IsSame = false;
                        for (int x = 0; x < m_btnTexts[progress].Count; x++)
                        {
                            if (firstNum == m_btnTexts[progress][x])
                            {
                                IsSame = true;
                            }
                        }
                        if (!IsSame)
                        {
                            m_btnTexts[progress].Add(firstNum);
                        }
                    }
                }

                // Checks whether the drawn labels already include the correct count, compared as
                // strings.
                bool IsAnswer = false;
                for (int i = 0; i < m_btnTexts[progress].Count; i++)
                {
                    if (m_objects[progress].ToString() == m_btnTexts[progress][i])
                    {
                        IsAnswer = true;
                    }
                }

                // If the right count was not drawn it overwrites one random label, so exactly one
                // button is correct; the replacement cannot repeat an existing label because the
                // answer was absent.
                if (!IsAnswer)
                {
                    m_btnTexts[progress][UnityEngine.Random.Range(0, m_buttonMax)] = m_objects[progress].ToString();
                }
            }
        }
    }

    //比较
    private void CompareTarget()
    {
        // For levels 1 and 2's second pass any confirm is accepted here. Correctness is decided
        // later by CutOut counting the objects between the markers, and this branch only locks
        // input.
        if (m_currentLevel == 1 || (m_currentLevel == 2 && m_next))
        {
            m_IsEnterRange = true;
            m_duringAnimation = true;
            m_IsAllowDoubleClick = true;

            m_prompt.SetActive(false);

            if (m_Slither)
            {
                // Turning off the knob's collider stops further slider input while the cut and the
                // pieces play out.
                m_Slither_Button.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        else if (m_currentLevel == 0)
        {
            // The row is centred on its group, so with 1-unit objects its right edge meets the
            // right marker when the centre sits half the count left of it: 4 objects put the
            // centre 2 units left of the marker.
            m_inPlaceDistance = Mathf.Abs(m_targetGroup.transform.position.x 
                - (m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f));

            // Within 0.1 units counts as in place; the tween then snaps the row exactly onto the
            // markers before measuring.
            if (m_inPlaceDistance < 0.1f)
            {
                // Hides the instruction text once the row is accepted, so it does not overlap the
                // pieces.
                m_prompt.SetActive(false);

                iTween.MoveTo(m_targetGroup, iTween.Hash("x", m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f,
                    "time", 0.1f));

                m_IsEnterRange = true;
                m_IsAllowDoubleClick = true;
                m_duringAnimation = true;
            }
            else
            {
                // Off target: markers turn blue, the prompt fades out and ResetPrompt chains back,
                // and both move flags are re-armed so the tablet confirm button only returns after
                // the next change.
                m_IsEnterRange = false;

                m_prompt.SetActive(true);
                // Markers turn blue during the miss flash; ResetPrompt sets them back to black.
                m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1, 1);
                m_dottedlineR.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1, 1);
                iTween.ColorTo(m_prompt, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "ResetPrompt", "oncompletetarget", gameObject));

                m_IsMoveTarget = true;
                m_IsMoveDistance = true;
            }
        }

        // Every confirm attempt hides the tablet confirm button until the movement checks in
        // Update show it again.
        base.ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Second step of the wrong-position flash: restores black markers and fades the prompt back
    /// in, then Hide re-enables dragging.
    /// </summary>
    private void ResetPrompt()
    {
        m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        m_dottedlineR.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        iTween.ColorTo(m_prompt, iTween.Hash("a", 1, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Colliders were switched off at confirm time; this re-enables them so the learner can drag
    /// again after a miss.
    /// </summary>
    private void Hide()
    {
        if (m_currentLevel == 2)
        {
            m_targetParent.GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (m_currentLevel == 0)
        {
            m_targetGroup.GetComponent<BoxCollider2D>().enabled = true;
        }

        m_prompt.SetActive(false);
    }

    /// <summary>
    /// Sets visibility, position and text of the single shared prompt in one call. OpeningPrompt
    /// uses it for first-round instructions.
    /// </summary>
    void Prompt(bool IsShow, Vector3 Pos, string Str)
    {
        m_prompt.SetActive(IsShow);
        m_prompt.transform.position = Pos;
        m_prompt.transform.Find("TextMesh").GetComponent<TextMesh>().text = Str;
    }

    //构建游戏UI
    protected override void BuildSectionUI()
    {
        //初始化玩家组件
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        // The player's collider is set to a fixed 1 by 2.85 box each round, and InvokeFinish turns
        // it off again for the guided walk.
        p_player.GetComponent<BoxCollider2D>().enabled = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2.85f);

        // The player stays hidden while the learner measures. InvokeFinish (guided) or Finish
        // shows it.
        p_player.gameObject.SetActive(false);

        // Starts at x = -8, with its centre half its own height above the ground's centre.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        
        // The anchors must be placed first, because InitInitial reads their positions.
        InitPritAndAllDot();

        InitInitial();
    }

    /// <summary>
    /// Builds one round for the current level. Level 0 drags a ready-made row, level 1 stretches a
    /// row with the slider, level 2 first aligns one object then (m_next) uses the slider, and
    /// level 3 picks a count from buttons.
    /// </summary>
    private void InitInitial()
    {
        // Half-width of the area where level 2's single object may appear.
        float borderX = 7f;

        if (m_currentLevel == 0)
        {
            // InitTable must come first in every level branch, because the markers it places are
            // read by the layout and hint code that follows.
            InitTable();

            //构建测试条
            OpeningPrompt();

            // Spacing equals one object width, so the prebuilt row is gap-free and its length
            // equals the count.
            m_distance = m_targetBorderX;
            m_targetGroup = new GameObject("TargetGroup");
            // Collider width equals the count in world units, which matches the row length only
            // when each object is one unit wide.
            m_targetGroup.AddComponent<BoxCollider2D>().size = 
                new Vector2(m_objects[m_currentTest], m_targetTypeIst[m_spirits[m_currentTest]].GetComponent<Renderer>().bounds.size.y);

            // Objects sit on their base, so the collider is raised by half a sprite height to
            // cover them.
            m_targetGroup.GetComponent<BoxCollider2D>().offset = new Vector2(0, m_targetTypeIst[m_spirits[m_currentTest]].GetComponent<Renderer>().bounds.extents.y);
            m_targetGroup.GetComponent<BoxCollider2D>().isTrigger = true;

            // The drag component type is found by name, either in an assembly loaded from the
            // bundle for the current unit or in the running assembly; the GetComponent calls below
            // fail if neither has it.
            if (ResourceManager.Instance.loadFromAssembly)
            {
                string luascript = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
                TextAsset luaAssembly = p_assetBundle.LoadAsset<TextAsset>(luascript);
                Assembly assembly = Assembly.Load(luaAssembly.bytes);
                m_targetGroup.AddComponent(assembly.GetType("Measurement_MouseClickTran"));
            }
            else
            {
                m_targetGroup.AddComponent(Type.GetType("Measurement_MouseClickTran"));
            }

            m_targetGroup.GetComponent<Measurement_MouseClickTran>().yLock = false;

            // In the guided round the group is parented under PromptGroup, which MouseActions uses
            // by name to drive the drag and click hints.
            if (m_CurrentGameState == GameState.Prompt)
            {
                m_PromptGroup = new GameObject("PromptGroup");
                m_PromptGroup.transform.position = Vector3.zero;

                m_targetGroup.transform.parent = m_PromptGroup.transform;
                m_targetGroup.AddComponent<OnMouseAction>();

                //构建引导点
                InitTargetDot(new Vector3(m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f, -0.8f, 0));
                // The target spot marks where the group centre must end up. This is the same x
                // that CompareTarget's in-place test uses.
                TargetDotTween();
            }

            InitTarget();
            
            // Recorded after InitTarget places the group at a random x, so any later drag is
            // detectable in Update.
            m_fristInitialDistance = m_targetGroup.transform.position.x;

            // Level 0 builds the slider with its knob hidden, since the row is dragged directly.
            InitSlide(false);

            if (m_CurrentGameState == GameState.Prompt)
            {
                //构建引导
                InitClickPrompt(new Vector3(50, 50, 0));
                // The drag hint starts on the group and loops to the target x at 3.5 units per
                // second.
                InitDragPrompt(m_targetGroup.transform.position);

                //构建Tween动画
                Vector3 DragPos = new Vector3(m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f, 0, 0);
                iTween.MoveTo(m_DragPrompt, iTween.Hash("x", DragPos.x,
                        "speed", 3.5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
            }
            
            // On a tablet the confirm button appears only after the row has been dragged.
            if (ResourceManager.Instance.isTablet)
                m_IsMoveTarget = true;
        }
        else if (m_currentLevel == 1)
        {
            InitTable();
            //构建测试条
            OpeningPrompt();

            // Level 1 builds fifteen objects at the target height, chained at a random spacing by
            // the overload below.
            InitTarget(m_TargetGoalDot.transform.position.y, m_targetCound);

            InitSlide(true);
        }
        else if (m_currentLevel == 2)
        {
            // Level 2 runs twice per round: first pass (m_next false) for alignment, second pass
            // after a correct alignment rebuilds with the slider.
            if (!m_next)
            {
                InitTable();
                // The first pass shows the slider without its knob, because only the single object
                // is dragged.
                InitSlide(false);

                //构建测试条
                OpeningPrompt();

                //初始化目标
                m_targetParent = Instantiate(m_targetParentTypeIst[m_spirits[m_currentTest]]);
                // m_objects / 2 is integer division here, so 5 objects give a range of -5 to 5,
                // and 4 objects give -5 to 5 as well.
                m_targetParent.transform.position = new Vector3
                    (
                    UnityEngine.Random.Range(-borderX + m_objects[m_currentTest] / 2, borderX - m_objects[m_currentTest] / 2),
                    m_TargetGoalDot.transform.position.y,
                    0);

                // Recorded so that Update can notice when the object is first dragged.
                m_fristInitialDistance = m_targetParent.transform.position.x;

                m_targetParent.AddComponent<BoxCollider2D>();

                if (ResourceManager.Instance.loadFromAssembly)
                {
                    string luascript = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
                    TextAsset luaAssembly = p_assetBundle.LoadAsset<TextAsset>(luascript);
                    Assembly assembly = Assembly.Load(luaAssembly.bytes);
                    m_targetParent.AddComponent(assembly.GetType("Measurement_MouseClickTran"));
                }
                else
                {
                    m_targetParent.AddComponent(Type.GetType("Measurement_MouseClickTran"));
                }

                m_targetParent.GetComponent<Measurement_MouseClickTran>().yLock = false;

                if (ResourceManager.Instance.isTablet)
                    m_IsMoveTarget = true;
            }
            else if (m_next)
            {
                // The second pass keeps the table and markers from the first pass and builds only
                // a working slider and the row.
                InitSlide(true);

                //构建测试条
                OpeningPrompt();

                SliderReset();

                // The second pass builds m_targetCound objects on the aligned object's height;
                // CutOut later keeps only those inside the marked length.
                InitTarget(m_targetParent.transform.position.y, m_targetCound);
            }

        }
        else if (m_currentLevel == 3)
        {
            InitTable();
            InitSlide(false);

            //构建测试条
            OpeningPrompt();

            // Level 3's translucent row is gap-free, one object width apart.
            m_distance = m_targetBorderX;

            m_produceGroup = new GameObject("ProduceGroup");
            m_produceGroup.transform.position = Vector3.zero;

            m_btnGroup = new GameObject("BtnGroup");
            m_btnGroup.transform.position = m_ButtonGoalDot.transform.position;

            m_targetGroup = new GameObject("TargetGroup");
            m_targetGroup.transform.position = m_TargetGoalDot.transform.position;

            if (ResourceManager.Instance.loadFromAssembly)
            {
                string luascript = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
                TextAsset luaAssembly = p_assetBundle.LoadAsset<TextAsset>(luascript);
                Assembly assembly = Assembly.Load(luaAssembly.bytes);
                m_produceGroup.AddComponent(assembly.GetType("Measurement_MouseMove"));
            }
            else
            {
                m_produceGroup.AddComponent(Type.GetType("Measurement_MouseMove"));
            }

            m_produceGroup.GetComponent<Measurement_MouseMove>().Max = 1f;
            m_produceGroup.GetComponent<Measurement_MouseMove>().Min = -4f;

            // Only the first object is placed (randomly between -10 and -3); the rest start at
            // zero and ArrangeTarget chains them rightwards from it.
            for (int i = 0; i < m_targetCound; i++)
            {
                m_produceObj = GameObject.Instantiate(m_targetTypeIst[m_spirits[m_currentTest]]);
                m_produceObj.transform.parent = m_produceGroup.transform;

                if (i == 0)
                {
                    m_produceObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-10f, -3f), 0, 0);
                }
                else
                {
                    m_produceObj.transform.localPosition = Vector3.zero;
                }

                m_produceObjIst.Add(m_produceObj);
            }

            // The produce row is faded to half opacity at the start of the round; PlayerAlpha
            // fades it further to 0.2 once an answer is chosen.
            for (int i = 0; i < m_produceObjIst.Count; i++)
            {
                iTween.ColorTo(m_produceObjIst[i].gameObject,
                    iTween.Hash("a", 0.5f, "time", 0.1f));
            }

            // Chains every produce object rightwards from the randomly placed first one.
            ArrangeTarget(m_produceObjIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);

            //初始化按钮
            InitButton();
        }
    }

    //构建测试条
    void OpeningPrompt()
    {
        // Only the first round of each level shows instructions. The tablet text asks for the
        // confirm button and the desktop text for a double click.
        if (m_currentLevel == 0)
        {
            if (m_currentTest == 0)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    Prompt(true, m_PromptGoalDot.transform.position, "点击物体左右滑动测量虚线内区域，点击确认按键!");
                }
                else
                {
                    Prompt(true, m_PromptGoalDot.transform.position, "点击物体左右滑动测量虚线内区域，双击鼠标确定!");
                }
            }
        }
        else if (m_currentLevel == 1)
        {
            if (m_currentTest == 0)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    Prompt(true, m_PromptGoalDot.transform.position, "点击滑动条左右滑动测量虚线内区域，点击确认按键!");
                }
                else
                {
                    Prompt(true, m_PromptGoalDot.transform.position, "点击滑动条左右滑动测量虚线内区域，双击鼠标确定!");
                }
            }
        }
        else if (m_currentLevel == 2)
        {
            if (!m_next)
            {
                if (m_currentTest == 0)
                {
                    if (ResourceManager.Instance.isTablet)
                    {
                        Prompt(true, m_PromptGoalDot.transform.position, "点击物体拖动到屏幕左侧位子对齐，点击确认按键");
                    }
                    else
                    {
                        Prompt(true, m_PromptGoalDot.transform.position, "点击物体拖动到屏幕左侧位子对齐，双击鼠标确定");
                    }
                }
            }
            else if (m_next && m_currentTest == 0)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    Prompt(true, m_PromptGoalDot.transform.position, "点击滑动条左右滑动测量虚线内区域，点击确认按键!");
                }
                else
                {
                    Prompt(true, m_PromptGoalDot.transform.position, "点击滑动条左右滑动测量虚线内区域，双击鼠标确定!");
                }
            }
        }
        else if (m_currentLevel == 3 && m_currentTest == 0)
        {
            if (ResourceManager.Instance.isTablet)
            {
                Prompt(true, new Vector3(0, 2, 0), "点击触摸左右滑动测量，选择对应按钮！");
            }
            else
            {
                Prompt(true, new Vector3(0, 2, 0), "点击触摸左右滑动测量，选择对应按钮!");
            }
        }
    }

    //构建桌子
    private void InitTable()
    {
        //构建目标区域
        m_TableTarget = Instantiate(m_TableTargetPrefab);
        m_TableTarget.name = "TableTarget";
        // The table moves right as the count grows so the marked length fits: with 4 objects it
        // sits at x = -9.
        m_TableTarget.transform.position = new Vector3(-13 + m_objects[m_currentTest], m_TableGoalDot.transform.position.y, 0);
        m_dottedlineR = m_TableTarget.transform.Find("dottedlineR").gameObject;
        m_dottedlineL = m_TableTarget.transform.Find("dottedlineL").gameObject;
        m_Table = m_TableTarget.transform.Find("Table").gameObject;
        // The right marker sits at a fixed spot inside the table.
        m_dottedlineR.transform.localPosition = new Vector3(5, 3.5f, 0);
        // The left marker is placed the count in world units left of the right one, so the marked
        // length in units equals the answer.
        m_dottedlineL.transform.position = new Vector3(
            m_dottedlineR.transform.position.x - m_objects[m_currentTest],
            m_dottedlineR.transform.position.y,
            0);

        // MoveDot is moved to the right marker's x at the row's height.
        m_dotMove.transform.localPosition = new Vector3(m_dottedlineR.transform.position.x, -1.8f, 0);
        
        // A fresh basket is built each round at the target dot and destroyed in ClearALLTarget.
        InitBasket();

        if (m_dottedlineL != null)
        {
            m_dottedlineL.SetActive(true);
        }

        if (m_dottedlineR != null)
        {
            m_dottedlineR.SetActive(true);
        }
    }

    //构建篮子
    private void InitBasket()
    {
        m_Basket = Instantiate(m_BasketPrefab);
        m_Basket.name = "Basket";
        m_Basket.transform.position = m_TargetGoalDot.transform.position;
    }

    //构建精灵单位
    private void InitTarget(float yAxis, int TargetNum)
    {
        // Builds the slider-driven row. The group sits at x = 0 on the given height, and the
        // objects are laid out from a fixed first position.
        m_targetGroup = new GameObject("TargetGroup");
        m_targetGroup.transform.position = new Vector3(0, yAxis, 0);

        // Level 1 uses the round's sprite. Level 2 builds a name from the aligned object's name
        // and takes the Textures entry with that name, so the row matches the object.
        if (m_currentLevel == 1)
        {
            m_instance = m_spirits[m_currentTest];
        }
        else if (m_currentLevel == 2)
        {
            //GetInstanceObjNum
            string InstanceObjName = m_targetParent.name
                .Substring(m_targetParent.name.IndexOf("_") + 1, m_targetParent.name.IndexOf("(") - 2);

            for (int i = 0; i < m_targetTypeIst.Count; i++)
            {
                if (m_targetTypeIst[i].name.Equals(InstanceObjName))
                {
                    m_instance = i;
                }
            }

        }

        for (int i = 0; i < TargetNum; i++)
        {
            m_target = Instantiate(m_targetTypeIst[m_instance]);
            m_target.transform.parent = m_targetGroup.transform;
            // Every object starts at local -7.5. ArrangeTarget then chains them from the first, so
            // only the first position matters.
            m_target.transform.localPosition = new Vector3(-7.5f, 0, 0);

            m_targetIst.Add(m_target);
        }

        // Level 1 and level 2's second pass start with a random spacing in 0..5 so the learner
        // must adjust it.
        m_distance = UnityEngine.Random.Range(0f, 5f);
        // Recorded so Update can tell when the learner has changed the spacing.
        m_fristInitialDistance = m_distance;

        ArrangeTarget(m_targetIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
        m_IsRefreshTargetDistance = true;

        // On a tablet the confirm button waits until the spacing has moved.
        if (ResourceManager.Instance.isTablet)
            m_IsMoveDistance = true;
    }

    //初始化目标
    private void InitTarget()
    {
        // Builds exactly the answer's number of objects into the level 0 group. InitInitial has
        // already created the group and set m_distance to one width.
        for (int i = 0; i < m_objects[m_currentTest]; i++)
        {
            m_target = Instantiate(m_targetTypeIst[m_spirits[m_currentTest]]);
            m_target.transform.parent = m_targetGroup.transform;

            if (i == 0)
            {
                // The first object is offset so the row is centred on the group: 4 objects of
                // width 1 start at -1.5.
                m_target.transform.localPosition = new Vector3(-m_objects[m_currentTest] / 2f * m_targetBorderX + m_targetBorderX / 2, 0, 0);
            }
            else
            {
                m_target.transform.localPosition = Vector3.zero;
            }

            m_targetIst.Add(m_target);
        }

        ArrangeTarget(m_targetIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
        // Keeps the whole row inside ±7 in x when its width equals the count.
        m_targetGroup.transform.position = new Vector3(UnityEngine.Random.Range(-7 + m_objects[m_currentTest] / 2f, 7 - m_objects[m_currentTest] / 2f), m_TargetGoalDot.transform.position.y, 0);
    }

    //构建按钮
    private void InitButton()
    {
        // One button per drawn label, each with a small copy of the round's sprite and its count
        // as text.
        for (int i = 0; i < m_buttonMax; i++)
        {
            m_btnChlid = GameObject.Instantiate(m_buttonPrefab);
            m_btnChlid.transform.parent = m_btnGroup.transform;
            m_btnChlid.AddComponent<OnMouseAction>();
            m_btnChlid.transform.localPosition = new Vector3(-6, 0, 0);

            //构建按钮左侧标识
            m_btnLogo = Instantiate(m_targetTypeIst[m_spirits[m_currentTest]]);
            // The logo is scaled to 0.8 and lowered by 0.8 of its unscaled half-height.
            m_btnLogo.transform.parent = m_btnChlid.transform.Find("Logo");
            m_btnLogo.transform.localPosition = new Vector3(0, -m_btnLogo.GetComponent<SpriteRenderer>().bounds.extents.y * 0.8f, 0);
            m_btnLogo.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            //按钮文字
            m_btnChlid.transform.Find("Text").GetComponent<TextMesh>().text = m_btnTexts[m_currentTest][i];
            m_buttonIst.Add(m_btnChlid);
        }
        // Buttons are spaced 4 units apart starting from their shared local x of -6.
        ArrangeTarget(m_buttonIst, 4, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// 构建滑块
    /// 
    /// </summary>
    /// <param name="IsSlide">If set to <c>true</c> is slide.</param>
    private void InitSlide(bool IsSlide)
    {
        // A new slider is built every round. ClearALLTarget destroys the previous one.
        m_Slither = GameObject.Instantiate(m_SlitherPrefab);
        m_Slither.name = "Slither";
        m_Slither.transform.position = m_SlitherGoalDot.transform.position;


        m_Slither_Button = m_Slither.transform.Find("Button").gameObject;

        // OnMouseAction lets the slider knob report its parent name "Slither" to MouseActions.
        m_Slither_Button.AddComponent<OnMouseAction>();

        SliderReset();

        // Only the slider levels get the two movement components on the knob. Other levels leave
        // the knob inactive.
        if (IsSlide)
        {
            m_Slither_Button.SetActive(true);
            if (ResourceManager.Instance.loadFromAssembly)
            {
                string luascript = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
                TextAsset luaAssembly = p_assetBundle.LoadAsset<TextAsset>(luascript);
                Assembly assembly = Assembly.Load(luaAssembly.bytes);
                 m_Slither_Button.AddComponent(assembly.GetType("Measurement_MouseTranslation"));

                string luascript1 = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
                TextAsset luaAssembly1 = p_assetBundle.LoadAsset<TextAsset>(luascript1);
                Assembly assembly1 = Assembly.Load(luaAssembly1.bytes);
                m_Slither_Button.AddComponent(assembly1.GetType("Measurement_MouseClickTran"));
            }
            else
            {
                m_Slither_Button.AddComponent(Type.GetType("Measurement_MouseTranslation"));
                m_Slither_Button.AddComponent(Type.GetType("Measurement_MouseClickTran"));
            }

            // Movement starts disabled; MouseActions enables both components on press of the knob
            // and disables them on release.
            m_Slither_Button.GetComponent<Measurement_MouseTranslation>().enabled = false;
            m_Slither_Button.GetComponent<Measurement_MouseClickTran>().yLock = false;
        }
        else
        {
            m_Slither_Button.SetActive(false);
        }
    }
    
    //滑块初始化
    private void SliderReset()
    {
        // Makes the knob visible and puts it back at world x 0, keeping its y. The handlers call
        // this on release, so the knob returns to the middle after every drag.
        m_Slither_Button.SetActive(true);
        m_Slither_Button.transform.position = new Vector3(0, m_Slither_Button.transform.position.y, 0);     
    }

    //构建解体片段
    private void InitPiece(int Num)
    {
        // Numbered pieces are built under a fresh group and destroyed with it in ClearALLTarget.
        m_PieceGroup = new GameObject("PieceGroup");
        m_PieceGroup.transform.position = Vector3.zero;

        for (int i = 0; i < Num; i++)
        {
            m_Piece = GameObject.Instantiate(m_PiecePrefab);
            m_Piece.name = "Piece";
            m_Piece.transform.parent = m_PieceGroup.transform;
            m_Piece.transform.localPosition = new Vector3(-7.5f, m_TargetGoalDot.transform.position.y, 0);
            // Each piece shows its 1-based position, so the wrong ones can be read off.
            m_Piece.transform.Find("Text").GetComponent<TextMesh>().text = (i + 1).ToString();
            m_PieceIst.Add(m_Piece);
        }

        // Pieces chain from the first at one object width apart, so piece i lies under object i.
        ArrangeTarget(m_PieceIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
    }

    //构建点击提示
    private void InitClickPrompt(Vector3 Pos)
    {
        // Guided round only. The hint is first placed far off screen at (50, 50) and moved into
        // view when the row is in place.
        m_ClickPrompt = Instantiate(m_ClickPromptPrefab);
        m_ClickPrompt.name = "ClickPrompt";
        m_ClickPrompt.transform.position = Pos;
    }

    //构建拖动提示
    private void InitDragPrompt(Vector3 Pos)
    {
        // Guided round only. The drag hint starts on the group, and the handlers stop or restart
        // it.
        m_DragPrompt = Instantiate(m_DragPromptPrefab);
        m_DragPrompt.name = "DragPrompt";
        m_DragPrompt.transform.position = Pos;
    }

    //构建目标区域提示
    private void InitTargetDot(Vector3 Pos)
    {
        // Guided round only. It marks the target centre and is hidden once the row is in place.
        m_TragetDot = Instantiate(m_TragetDotPrefab);
        m_TragetDot.name = "TragetDot";
        m_TragetDot.transform.position = Pos;
    }

    /// <summary>
    /// Ping-pongs the drag hint between its current x and the given x every half second.
    /// </summary>
    private void DragTween(Vector3 Pos)
    {
        iTween.MoveTo(m_DragPrompt, iTween.Hash("x", Pos.x,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }

    /// <summary>
    /// Bobs the click hint between its position and the given y.
    /// </summary>
    private void ClickTween(Vector3 Pos)
    {
        iTween.MoveTo(m_ClickPrompt, iTween.Hash("y", Pos.y,
            "time", 0.5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }

    //将拖拽部分隐藏
    private void HideDrag()
    {
        // The looping tween is stopped before hiding, so it does not keep moving the hidden hint.
        iTween.Stop(m_DragPrompt);

        m_DragPrompt.SetActive(false);
    }

    //将拖拽部分显示
    private void ShowDrag(Vector3 Pos)
    {
        m_DragPrompt.SetActive(true);
        // The hand starts half a unit right of the group before its ping-pong tween.
        m_DragPrompt.transform.position = m_targetGroup.transform.position + new Vector3(0.5f, 0, 0);
        DragTween(Pos);
    }

    /// <summary>
    /// 目标区域旋转动作
    /// 
    /// </summary>
    private void TargetDotTween()
    {
        // The two children spin in opposite directions while their scales pulse, and all four
        // tweens loop.
        iTween.RotateTo(m_TragetDot.transform.Find("1").gameObject, iTween.Hash("z", 120, "time", 2,
            "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        iTween.RotateTo(m_TragetDot.transform.Find("2").gameObject, iTween.Hash("z", -120, "time", 2,
            "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        iTween.ScaleTo(m_TragetDot.transform.Find("1").gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 0.6f), "time", 1,
           "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        iTween.ScaleTo(m_TragetDot.transform.Find("2").gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1,
           "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }

    //排列精灵单位
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Positions are world positions. The first item is the anchor, and each later one is
        // placed a fixed step from the one before: a first item at x -3 with step 1.5 gives -1.5,
        // 0, 1.5. An empty list only logs an error.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                    }
                    break;
            }

        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    //排列精灵单位中间
    private void CentreArrangeTarget
        (List<GameObject> Ist, float Objdistance, bool IsTween, float ExecuteTime, ArrangeType arrangeType)
    {
        // Spreads items symmetrically about their current spot, assuming they start together. With
        // an even count of 4 and spacing 1 the offsets are -1.5, -0.5, 0.5, 1.5. With an odd count
        // of 3 they are -1, 0, 1 and the middle item stays put. One item is left unchanged.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else if (Ist.Count % 2 == 0)
                    {
                        // In an even count the two middle items sit half a step either side of the
                        // centre, and each step outward adds a full spacing.
                        float distanceLeft = Objdistance / 2;

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - distanceLeft,
                                        "time", ExecuteTime, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - distanceLeft,
                                        Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                distanceLeft += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distanceLeft,
                                        "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distanceLeft,
                                        Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                distanceLeft += Objdistance;
                            }
                        }

                        float distanceRight = Objdistance / 2;

                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + distanceRight,
                                        "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + distanceRight,
                                        Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                distanceRight += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + distanceRight,
                                        "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + distanceRight,
                                        Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                distanceRight += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // In an odd count the middle item (index Count / 2) is skipped, and its
                        // neighbours move a full spacing away.
                        float distanceLeft = Objdistance;

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distanceLeft,
                                "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distanceLeft,
                                    Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            distanceLeft += Objdistance;
                        }

                        float distanceRight = Objdistance;

                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + distanceRight,
                                "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + distanceRight,
                                    Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            distanceRight += Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else if (Ist.Count % 2 == 0)
                    {
                        float distanceDown = Objdistance / 2;

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1],
                                        iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - distanceDown, "time", ExecuteTime, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
                                        Ist[Ist.Count / 2 - 1].transform.position.y - distanceDown, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                distanceDown += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - distanceDown, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                        Ist[i].transform.position.y - distanceDown, Ist[i].transform.position.z);
                                }
                                distanceDown += Objdistance;
                            }
                        }

                        float distanceUp = Objdistance / 2;

                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + distanceUp, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                        Ist[Ist.Count / 2].transform.position.y + distanceUp, Ist[Ist.Count / 2].transform.position.z);
                                }
                                distanceUp += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + distanceUp, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                        Ist[i].transform.position.y + distanceUp, Ist[i].transform.position.z);
                                }
                                distanceUp += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float distanceDown = Objdistance;

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", base.transform.position.y - distanceDown, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                    Ist[i].transform.position.y - distanceDown, Ist[i].transform.position.z);
                            }
                            distanceDown += Objdistance;
                        }

                        float distanceUp = Objdistance;

                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", base.transform.position.y + distanceUp, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                    Ist[i].transform.position.y + distanceUp, Ist[i].transform.position.z);
                            }
                            distanceUp += Objdistance;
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
    /// Sets the line.
    /// </summary>
    private void SetLine()
    {
        // Builds an empty continuous line in the line colour and clears m_IsStartLine, which stops
        // Update from starting a cut.
        m_IsStartLine = false;

        m_line = new VectorLine("line", new List<Vector2>(), p_defaultMaterial, 0.05f, LineType.Continuous, Joins.Fill);
        m_line.color = m_LineColor;
        m_line.drawTransform = transform;

        m_addLine = false;
    }

    /// <summary>
    /// Draws the line.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void SetLine(GameObject obj, List<GameObject> objList)
    {
        // Runs every frame while m_IsLine is set, so the previous frame's lines are removed before
        // new ones are built.
        ClearLine();

        // One two-point segment per object, from just below the button text down to that object.
        for (int i = 0; i < objList.Count; i++)
        {
            // Each segment starts 0.3 below the label's centre and ends at the centre of one row
            // object.
            m_linePos[0] = new Vector2(obj.transform.position.x, obj.transform.position.y - 0.3f);
            m_linePos[1] = new Vector2(objList[i].transform.position.x,
                objList[i].transform.position.y);

            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_LineColor;
            m_line.Draw();

            m_listLines.Add(m_line);
        }

        // VectorLine's canvas is switched to world space with a set order so lines draw among
        // sprites rather than over the whole screen.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject linecanvas = GameObject.Find("VectorCanvas");
            linecanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            linecanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            linecanvas.GetComponent<Canvas>().sortingOrder = 6;
        }
    }

    /// <summary>
    /// Clears the line.选择几个后清空
    /// </summary>
    private void ClearLine()
    {
        // Destroys the whole list once per element; the list is then cleared so the next redraw
        // starts empty.
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    /// <summary>
    /// Clips the specified Ist.切割
    /// </summary>
    private void CutOut()
    {
        // Turns a confirmed attempt into m_selectedNum for levels 0–2. Level 3 never reaches here
        // and gets its count from the chosen button.
        if (m_currentLevel == 0)
        {
            // In level 0 the row already holds exactly the answer, so the count is taken directly
            // rather than measured.
            m_selectedNum = m_objects[m_currentTest];

            // The guided click hint is stopped and hidden once the learner confirms.
            if (m_ClickPrompt)
            {
                iTween.Stop(m_ClickPrompt);
                m_ClickPrompt.SetActive(false);
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            // Counts by distance from the left marker to each object's centre. For an answer of 4
            // with width 1 the limit is 3.96; spacing 0.8 from the marker gives centres 0, 0.8,
            // 1.6, 2.4, 3.2, so 5 are counted and 4.0 is left out.
            for (int i = 0; i < m_targetIst.Count; i++)
            {
                float TargetDistance = Mathf.Abs(m_targetIst[i].transform.position.x - m_dottedlineL.transform.position.x);
                // An object counts if it lies within the marked length from the left marker; the
                // 0.01 shrink keeps one just past the right marker out.
                if (TargetDistance <= (m_targetBorderX - 0.01f) * m_objects[m_currentTest])
                {
                    m_selectedNum++;
                }
            }

            // Every object past the counted ones is destroyed; the index stays at m_selectedNum
            // because RemoveAt shifts the next one into it.
            for (int i = m_targetIst.Count, j = m_selectedNum; j < i; j++)
            {
                Destroy(m_targetIst[m_selectedNum].gameObject);

                if (m_targetIst[m_selectedNum] != null)
                {
                    m_targetIst.RemoveAt(m_selectedNum);
                }
            }
        }

        // Two half-second delays let the cut settle before pieces are built; the spacing resets to
        // one object width for the next round.
        Invoke("LienIsEnd", 0.5f);
    }

    /// <summary>
    /// Second link of the delay chain after CutOut. It schedules the piece build and restores the
    /// one-width spacing.
    /// </summary>
    private void LienIsEnd()
    {
        Invoke("Getchild", 0.5f);

        m_distance = m_targetBorderX;
    }

    /// <summary>
    /// Redoes the current test.重新测试
    /// 
    /// </summary>
    private void RedoCurrentTest()
    {
        // Redo is ignored while an answer is animating, since NewTest would tear down objects the
        // tweens still use.
        if (!m_duringAnimation)
        {
            m_CurrentGameState = GameState.Normal;
            m_currentTestIsCorrect = false;
            base.ChangeiOSConfirmButton(false);
            NewTest();
        }
    }

    /// <summary>
    /// Ios the mouse actions.
    /// 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventString"></param>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet input. Presses and releases are matched through m_IsClickButton, and the confirm
        // button replaces the desktop double click.
        switch (eventString)
        {
            case "exit":
                // Leaving a count button without releasing cancels the pending press and removes
                // its highlight.
                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        if (m_buttonName == m_buttonName)
                        {
                            m_IsClickButton = null;

                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }
                    }
                }

                break;

            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    if (m_currentLevel == 0)
                    {
                        // Level 0 tablet confirm. The group's collider is turned off at once; Hide
                        // restores it after a miss.
                        m_IsMDoubleClick = true;
                        m_targetGroup.GetComponent<BoxCollider2D>().enabled = false;
                        m_fristInitialDistance = m_targetGroup.transform.position.x;
                        CompareTarget();
                    }
                    else if (m_currentLevel == 1)
                    {
                        m_IsMDoubleClick = true;
                        // Level 1 records the current spacing, so the confirm button returns only
                        // after the spacing changes again.
                        m_fristInitialDistance = m_distance;
                        CompareTarget();
                    }
                    else if (m_currentLevel == 2)
                    {
                        if (m_next)
                        {
                            // The second pass is confirmed like level 1. The count is judged later
                            // in CutOut.
                            m_IsMDoubleClick = true;
                            CompareTarget();
                        }
                        else if (!m_next)
                        {
                            // Distance from the left marker to the object's centre; it passes when
                            // the object's left edge lies within 0.1 of the marker.
                            float DotDistance = m_targetParent.transform.position.x - m_dottedlineL.transform.position.x;

                            m_targetParent.GetComponent<BoxCollider2D>().enabled = false;
                            
                            m_fristInitialDistance = m_targetParent.transform.position.x;

                            // With width 1 the object passes when the gap is at least 0.4 and less
                            // than 0.6.
                            if (DotDistance < m_targetBorderX / 2 + 0.1f && DotDistance >= m_targetBorderX / 2 - 0.1f)
                            {
                                m_targetParent.SetActive(false);
                                // The rebuild is delayed so SetActive(false) takes effect first;
                                // m_next makes it take the slider branch.
                                Invoke("BuildSectionUI", 0.1f);
                                m_next = true;

                                base.ChangeiOSConfirmButton(false);
                            }
                            else
                            {
                                m_prompt.SetActive(true);
                                m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1, 1);
                                m_dottedlineR.GetComponent<SpriteRenderer>().color = new Color(0, 0.4f, 1, 1);
                                // The flash here runs faster than in CompareTarget (0.3 s instead
                                // of 0.5 s), and the same ResetPrompt and Hide chain re-enables
                                // the object's collider.
                                iTween.ColorTo(m_prompt, iTween.Hash("a", 0, "time", 0.3f, "delay", 0.3f, "oncomplete", "ResetPrompt", "oncompletetarget", gameObject));
                            }
                        }
                    }
                }
                else
                {
                    // Pressing a count button highlights it and stores it as the pending choice
                    // that "up" must match.
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        m_IsClickButton = m_buttonName;

                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }

                    // The knob's movement components are enabled only while it is held, and the
                    // knob is enlarged to show the grab.
                    if (m_buttonName.transform.parent.name == "Slither")
                    {
                        m_Slither_Button.GetComponent<Measurement_MouseTranslation>().enabled = true;
                        m_Slither_Button.GetComponent<Measurement_MouseClickTran>().enabled = true;
                        m_buttonName.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    }

                    // Touching the guided row stops and hides the drag hint.
                    if (m_buttonName.transform.parent.name == "PromptGroup")
                    {
                        Debug.Log("按下");
                        HideDrag();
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
                            m_IsClickButton = null;

                            m_prompt.SetActive(false);

                            m_produceGroup.GetComponent<Measurement_MouseMove>().IsMouse = false;

                            HideBtn();

                            m_duringAnimation = true;

                            // The button label is parsed as the chosen count, so labels must
                            // remain plain integers.
                            m_selectedNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);

                            // The tablet sends the chosen button to the target centre, raised by
                            // half the logo's height. The completion callback MoveText continues
                            // the answer.
                            iTween.MoveTo(m_buttonName, iTween.Hash
                                (
                                    "position", new Vector3(m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f,
                                    m_TargetGoalDot.transform.position.y + m_btnLogo.GetComponent<SpriteRenderer>().bounds.extents.y, 0),
                                     "time", 1.0f,
                                     "easeType", iTween.EaseType.linear,
                                     "oncomplete", "MoveText",
                                     "onCompleteTarget", gameObject));
                        }
                    }

                    // Releasing the knob disables its movement, restores its size and snaps it
                    // back to x 0.
                    if (m_buttonName.transform.parent.name == "Slither")
                    {
                        m_Slither_Button.GetComponent<Measurement_MouseTranslation>().enabled = false;
                        m_Slither_Button.GetComponent<Measurement_MouseClickTran>().enabled = false;
                        m_buttonName.transform.localScale = Vector3.one;

                        SliderReset();
                    }

                    // On release of the guided row, a position within 0.1 of the target hides the
                    // target spot and moves a bobbing click hint to a fixed platform-specific
                    // spot. Any other position restarts the drag hint.
                    if (m_buttonName.transform.parent.name == "PromptGroup")
                    {
                        m_inPlaceDistance = Mathf.Abs(m_targetGroup.transform.position.x 
                            - (m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f));

                        if (m_inPlaceDistance < 0.1f)
                        {
                            m_TragetDot.SetActive(false);
                            Vector3 tipPos = new Vector3();

                            if (ResourceManager.Instance.isTablet)
                            {
                                tipPos = new Vector3(7.0f, 3.5f, 0);
                            }
                            else
                            {
                                tipPos = new Vector3(3, 0, 0);
                            }
 
                            m_ClickPrompt.transform.position = tipPos;
                            ClickTween(tipPos + new Vector3(0, 0.5f, 0));
                        }
                        else
                        {  
                            // The drag hint ping-pongs between half a unit right of the group (set
                            // in ShowDrag) and half a unit left of it.
                            Vector3 DragPos = m_targetGroup.transform.position - new Vector3(0.5f, 0, 0);
                            ShowDrag(DragPos);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Mouses the actions.
    /// 鼠标操作
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="eventString">Event string.</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input is ignored during answer animations, including redo.
        if (m_duringAnimation) { return; }
        // The base class sees the event first and may set p_blocked, so the block test follows the
        // call.
        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }

        if ((sender == p_redo) && (eventString == "down"))
        {
            RedoCurrentTest();
        }

        // Status bar items are handled by the base class alone.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button is not stored as the current target, so later "up" handling still
        // refers to the object last touched.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        if (ResourceManager.Instance.isTablet)
        {
            // On a tablet all further handling goes through iOSMouseActions. The switch below
            // serves only desktop input.
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                // Desktop hover shows the button's rim, and leaving hides it.
                case "enter":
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

                case "down":
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        // On desktop a count button answers on press; the tablet path waits for
                        // release.
                        m_prompt.SetActive(false);

                        m_produceGroup.GetComponent<Measurement_MouseMove>().IsMouse = false;

                        HideBtn();

                        m_duringAnimation = true;

                        m_selectedNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);

                        // On desktop the chosen button flies to the target dot and then continues
                        // in MoveText.
                        iTween.MoveTo(m_buttonName, iTween.Hash
                            (
                                "position", m_TargetGoalDot.transform.position,
                                 "time", 1.0f,
                                 "easeType", iTween.EaseType.linear,
                                 "oncomplete", "MoveText",
                                 "onCompleteTarget", gameObject));
                    }

                    // The desktop knob handling mirrors the tablet path: movement is on only while
                    // the knob is pressed.
                    if (m_buttonName.transform.parent.name == "Slither")
                    {
                        m_Slither_Button.GetComponent<Measurement_MouseTranslation>().enabled = true;
                        m_Slither_Button.GetComponent<Measurement_MouseClickTran>().enabled = true;
                        m_buttonName.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    }

                    if (m_buttonName.transform.parent.name == "PromptGroup")
                    {
                        Debug.Log("按下");
                        HideDrag();
                    }

                    break;

                case "up":
                    if (m_buttonName.transform.parent.name == "Slither")
                    {
                        m_Slither_Button.GetComponent<Measurement_MouseTranslation>().enabled = false;
                        m_Slither_Button.GetComponent<Measurement_MouseClickTran>().enabled = false;
                        m_buttonName.transform.localScale = Vector3.one;

                        SliderReset();
                    }

                    if (m_buttonName.transform.parent.name == "PromptGroup")
                    {
                        m_inPlaceDistance = Mathf.Abs(m_targetGroup.transform.position.x 
                            - (m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f));

                        if (m_inPlaceDistance < 0.1f)
                        {
                            m_TragetDot.SetActive(false);
                            Vector3 tipPos = new Vector3();

                            if (ResourceManager.Instance.isTablet)
                            {
                                tipPos = new Vector3(7.0f, 3.5f, 0);
                            }
                            else
                            {
                                tipPos = new Vector3(3, 0, 0);
                            }

                            m_ClickPrompt.transform.position = tipPos;
                            ClickTween(tipPos + new Vector3(0, 0.5f, 0));
                        }
                        else
                        {
                            Vector3 DragPos = m_targetGroup.transform.position - new Vector3(0.5f, 0, 0);
                            ShowDrag(DragPos);
                        }
                    }

                    break;
            }
        }
    }

    //隐藏按钮
    private void HideBtn()
    {
        // Every other button is hidden. The chosen one loses its face and rim but keeps its label
        // and logo for MoveText.
        for (int i = 0; i < m_buttonIst.Count; i++)
        {
            if (m_buttonIst[i] != m_buttonName)
            {
                m_buttonIst[i].gameObject.SetActive(false);
            }
            else
            {
                m_buttonIst[i].transform.Find("Button").gameObject.SetActive(false);
                m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);
            }
        }
        
        PlayerAlpha();
    }

    /// <summary>
    /// Removes the markers and dims the produce row to 0.2 so the built answer stands out.
    /// </summary>
    private void PlayerAlpha()
    {
        m_dottedlineL.SetActive(false);
        m_dottedlineR.SetActive(false);

        for (int i = 0; i < m_produceObjIst.Count; i++)
        {
            iTween.ColorTo(m_produceObjIst[i].gameObject,
                iTween.Hash("a", 0.2f, "time", 0.1f));
        }
    }

    /// <summary>
    /// The label rises to the text anchor and shifts 0.5 right, while the logo shifts 0.5 left and
    /// grows to full size. The label tween's completion, about 1 s later, calls InitLayoutClip.
    /// </summary>
    private void MoveText()
    {
        GameObject Text = m_buttonName.transform.Find("Text").gameObject;
        GameObject Logo = m_buttonName.transform.Find("Logo").gameObject;

        iTween.MoveTo(Text, iTween.Hash("x", Text.transform.position.x + 0.5f, "y", m_TextGoalDot.transform.position.y,
            "delay", 0.5f, "time", 0.5f, "easeType", iTween.EaseType.linear,
            "oncomplete", "InitLayoutClip", "oncompletetarget", gameObject));

        iTween.MoveTo(Logo, iTween.Hash("x", Logo.transform.position.x - 0.5f, "delay", 0.5f, "time", 0.5f));

        iTween.ScaleTo(Logo, iTween.Hash("scale", Vector3.one, "delay", 0.5f, "time", 0.5f));
    }
    /// <summary>
    /// Builds the chosen number of objects and turns on the lines from the label to them.
    /// </summary>
    private void InitLayoutClip()
    {
        m_IsLine = true;

        for (int i = 0; i < m_selectedNum; i++)
        {
            m_target = GameObject.Instantiate(m_targetTypeIst[m_spirits[m_currentTest]]);
            // All new objects start at one point; CentreArrangeTarget below spreads them about it.
            m_target.transform.position = new Vector3(m_dottedlineL.transform.position.x + m_selectedNum / 2f, m_TargetGoalDot.transform.position.y, 0);
            m_target.transform.SetParent(m_targetGroup.transform);
            m_targetIst.Add(m_target);
            m_buttonName.transform.Find("Logo").gameObject.SetActive(false);
        }

        CentreArrangeTarget(m_targetIst, m_targetBorderX, true, 0.5f, ArrangeType.CentreArrangeHorizontal);

        // 0.7 s leaves time for the 0.5 s spread tween to finish before Correct runs.
        Invoke("Correct", 0.7f);
    }

    private void Correct()
    {
        // With relayout on, Update re-chains the row from its first object each frame, so tweening
        // only that first object carries the whole row.
        m_IsRefreshTargetDistance = true;

        // A wrong count slides the row so its first object sits at the left marker, showing the
        // mismatch before pieces appear.
        if (m_objects[m_currentTest] != m_selectedNum)
        {
            iTween.MoveTo(m_targetIst[0], iTween.Hash("x", m_dottedlineL.transform.position.x + m_targetBorderX / 2, "time", 0.5f, "delay", 0.5f,
                    "easeType", iTween.EaseType.linear, "oncomplete", "InvokeGetchild", "oncompletetarget", gameObject));
        }
        else
        {
            Invoke("Getchild", 0.5f);
        }
    }

    /// <summary>
    /// Gives the slide in Correct an extra half second before the pieces are built.
    /// </summary>
    private void InvokeGetchild()
    {
        Invoke("Getchild", 0.5f);
    }

    //生产解体片段
    private void Getchild()
    {
        // Stops the per-frame relayout so the final row stays put while pieces are shown.
        m_IsRefreshTargetDistance = false;

        // Builds the numbered pieces and fills m_ErrorIst with the ones that differ between the
        // chosen and the correct count.
        ProducePiece();
        
        // Level 3 clears the produce row, the chosen button and the connecting lines before the
        // pieces are judged.
        if (m_currentLevel == 3)
        {
            for (int i = 0; i < m_produceObjIst.Count; i++)
            {
                m_produceObjIst[i].gameObject.SetActive(false);
            }
            
            m_buttonName.SetActive(false);

            m_IsLine = false;
            ClearLine();
        }

        // With no wrong pieces the round finishes at once; otherwise the flash chain ends in
        // MoveErrorTarget, which ends in InvokeFinish.
        if (m_ErrorIst.Count > 0)
        {
            ErrorFlicker(m_ErrorIst);
        }
        else
        {
            InvokeFinish();
        }
    }

    //片段解体
    private void ProducePiece()
    {
        // ProducePiece adds to m_ErrorIst without clearing it, so it relies on ClearALLTarget
        // having emptied the list at the start of the round.
        int ObjPieceNum = 0;
        // Pieces cover the larger of the chosen and correct counts; the extra ones are the wrong
        // ones: choosing 6 for 4 marks pieces 5 and 6, choosing 3 for 4 marks piece 4.
        if (m_selectedNum > m_objects[m_currentTest])
        {
            ObjPieceNum = m_selectedNum;
        }
        else
        {
            ObjPieceNum = m_objects[m_currentTest];
        }

        InitPiece(ObjPieceNum);

        if (m_selectedNum > m_objects[m_currentTest])
        {
            for (int i = m_objects[m_currentTest]; i < m_selectedNum; i++)
            {
                m_ErrorIst.Add(m_PieceIst[i]);
            }
        }
        else
        {
            for (int i = m_selectedNum; i < m_objects[m_currentTest]; i++)
            {
                m_ErrorIst.Add(m_PieceIst[i]);
            }
        }
    }

    //错误闪烁
    private void ErrorFlicker(List<GameObject> FlickerIst)
    {
        // Each wrong piece alternates between the error and right colours every 0.2 s and ends on
        // the error colour at 0.9 s.
        for (int i = 0; i < FlickerIst.Count; i++)
        {
            iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject,
                iTween.Hash("color", m_TargetPanelErrorColor, "time", 0.1f, "delay", 0.1f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject,
                iTween.Hash("color", m_TargetPanelRightColor, "time", 0.1f, "delay", 0.3f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject,
                iTween.Hash("color", m_TargetPanelErrorColor, "time", 0.1f, "delay", 0.5f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject,
                iTween.Hash("color", m_TargetPanelRightColor, "time", 0.1f, "delay", 0.7f));

            // Only the last piece carries the completion callback, so the drop starts once, after
            // every piece has flashed.
            if (i == FlickerIst.Count - 1)
            {
                iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject,
                iTween.Hash("color", m_TargetPanelErrorColor, "time", 0.1f, "delay", 0.9f, "oncomplete", "MoveErrorTarget", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject,
                iTween.Hash("color", m_TargetPanelErrorColor, "time", 0.1f, "delay", 0.9f));
            }
        }
    }

    //移动
    private IEnumerator MoveTargetCutList(List<GameObject> Ist, GameObject FinalDot, GameObject MoveChangeDot)
    {
        // The coroutine waits half a second before starting, so the last flash can settle.
        yield return new WaitForSeconds(0.5f);

        m_delayTime = 0;

        for (int i = 0; i < Ist.Count; i++)
        {
            // Each piece starts 0.2 s after the previous, so pieces lift and fall one after
            // another.
            m_delayTime += 0.2f;

            // Raising sorting by 3 per index keeps later pieces drawn over earlier ones while they
            // overlap; Set_End_MoveTarget undoes the same amount.
            Set_Start_MoveTarget(Ist[i], i);

            // Targets are read from the first piece's position before its delayed tween begins.
            // Three pieces with the first at 1.5 go to 1.5, 2.7 and 3.9, rising at 0.2, 0.4 and
            // 0.6 s and falling 0.6 s after each rise starts.
            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[0].transform.position.x + (i * 1.2f),
                "y", MoveChangeDot.transform.position.y, "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));

            iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.5f, "delay", m_delayTime));

            // Only the last piece calls InvokeFinish, after its fall ends.
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("y", FinalDot.transform.position.y, "time", 1f, "delay", m_delayTime + 0.6f,
               "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("y", FinalDot.transform.position.y, "time", 1f, "delay", m_delayTime + 0.6f,
                    "easetype", iTween.EaseType.linear));
            }
        }
    }

    //解体片段移动
    private void MoveErrorTarget()
    {
        // The wrong pieces lift to the suspend anchor and then drop to the ground's height.
        StartCoroutine(MoveTargetCutList(m_ErrorIst, m_Ground, m_ErrorSuspendGoalDot));
    }

    //移动前设置
    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Raises the sorting order of the Target, Rim and Text renderers by three times the
        // piece's index.
        Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 3;
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 3;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder + AscendNum * 3;
    }

    //移动后设置
    private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder - AscendNum * 3;
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder - AscendNum * 3;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder - AscendNum * 3;
    }

    /// <summary>
    /// Finish this instance.
    /// 
    /// </summary>
    private void InvokeFinish()
    {
        // Reached either straight from Getchild or after the last wrong piece lands.
        switch (m_CurrentGameState)
        {
            case GameState.Normal:
                // The round is judged only on the count, whatever path chose it.
                m_currentTestIsCorrect = m_objects[m_currentTest] == m_selectedNum;

                for (int i = 0; i < m_ErrorIst.Count; i++)
                {
                    // Undoes Set_Start_MoveTarget with the same index, so each piece's sorting
                    // returns to its prefab value.
                    Set_End_MoveTarget(m_ErrorIst[i], i);
                }

                // The half-second pause lets the final positions show before Finish updates the
                // player and the status bar.
                Invoke("Finish", 0.5f);
                break;

            // The guided round never scores: the player walks across and PromptMoveAfter restarts
            // the round in normal play.
            case GameState.Prompt:
                // The collider is turned off before the walk, and the player crosses to x = 9 at
                // 3.5 units per second.
                p_player.GetComponent<BoxCollider2D>().enabled = false;
                p_player.SetActive(true);
                p_playerAnimator.SetInteger("walkstatus", 1);
                iTween.MoveTo(p_player, iTween.Hash("x", 9, "speed", 3.5f, "easetype", iTween.EaseType.linear,
                    "oncomplete", "PromptMoveAfter", "oncompletetarget", gameObject));
                break;

        }
    }

    /// <summary>
    /// Ends the guided round in the same way as a redo. m_currentTest is not advanced, so the first
    /// scored round reuses the guided round's data.
    /// </summary>
    private void PromptMoveAfter()
    {
        m_CurrentGameState = GameState.Normal;
        m_currentTestIsCorrect = false;
        base.ChangeiOSConfirmButton(false);

        NewTest();
    }

    /// <summary>
    /// Scores the round. Success advances the round index and the progress bar; failure leaves the
    /// index unchanged and places the beacon.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress is the fraction of rounds done, e.g. 3 of 7 gives about 0.43.
            float t = (float)m_currentTest / (float)m_maxTest;
            this.UpdatePlayerOnSuccess();
            this.UpdateStatusBarOnSuccess(t);
            
        }
        else
        {
            this.UpdatePlayerOnSuccess();

            p_beaconMiddle.SetActive(true);

            // The beacon marks where the row went wrong: past the right marker when too many were
            // chosen, else just after the last object chosen.
            if (m_objects[m_currentTest] < m_selectedNum)
            {
                // Too many chosen: the beacon sits half an object width right of the right marker.
                p_beaconMiddle.transform.position = new Vector3(m_dottedlineR.transform.position.x + m_targetBorderX / 2, base.transform.position.y, base.transform.position.z);
            }
            else
            {
                // Too few chosen: with the left marker at -5, width 1 and 3 chosen, the beacon
                // lands at -1.5, the centre of the first missing object. The count is added as
                // world units here.
                p_beaconMiddle.transform.position = new Vector3(m_dottedlineL.transform.position.x + m_selectedNum + m_targetBorderX / 2, base.transform.position.y, base.transform.position.z);
            }
            
            this.UpdateStatusBarOnFailure();
        }
    }

    private void ClearALLTarget()
    {
        // The VectorCanvas is destroyed together with the last line, and SetLine sets up its
        // render mode again the next time lines are drawn.
        if (GameObject.Find("VectorCanvas"))
        {
            VectorLine.Destroy(ref m_line);
            Destroy(GameObject.Find("VectorCanvas"));
        }

        // Child objects go with their destroyed parents, so removing the groups, table and slider
        // also removes the markers, the row, the buttons, the pieces and the knob.
        if (m_targetParent != null)
        {
            Destroy(m_targetParent);
        }

        if (m_produceGroup != null)
        {
            Destroy(m_produceGroup);
        }

        if (m_btnGroup != null)
        {
            Destroy(m_btnGroup);
        }

        if (m_targetGroup != null)
        {
            Destroy(m_targetGroup);
        }

        if (m_TableTarget != null)
        {
            Destroy(m_TableTarget);
        }

        if (m_Basket != null)
        {
            Destroy(m_Basket);
        }

        if (m_Slither != null)
        {
            Destroy(m_Slither);
        }
        
        if (m_PieceGroup != null)
        {
            Destroy(m_PieceGroup);
        }

        if (m_DragPrompt != null)
        {
            Destroy(m_DragPrompt);
        }

        if (m_ClickPrompt != null)
        {
            Destroy(m_ClickPrompt);
        }

        if (m_TragetDot != null)
        {
            Destroy(m_TragetDot);
        }

        // Only the reference lists remain; clearing them keeps stale entries out of the next
        // round's layout and error lists.
        m_targetIst.Clear();
        m_produceObjIst.Clear();
        m_buttonIst.Clear();
        m_ErrorIst.Clear();
        m_PieceIst.Clear();
    }


    /// <summary>
    /// Clears every object of the round and resets the per-round flags before building the round
    /// again; m_currentTest is advanced only in Finish.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();

        // Clearing m_next sends level 2 back to its alignment pass.
        m_next = false;
        // CutOut adds to this count, so it must restart at zero.
        m_selectedNum = 0;
        m_prompt.SetActive(false);
        m_IsEnterRange = false;
        p_player.SetActive(false);
        m_duringAnimation = false;
        m_IsStartLine = true;
        m_IsMDoubleClick = false;
        m_IsAllowDoubleClick = false;
        m_IsRefreshTargetDistance = false;

        // Rebuilds the round at the current m_currentTest with the data drawn in
        // InitGameVariables.
        BuildSectionUI();
    }

    void OnGUI()
    {
        // Converts the mouse position to a world point with z 0 for the area test below.
        Vector3 inputclosePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(inputclosePos);
        // Desktop double clicks count only inside this world area and only until a confirm has
        // been accepted.
        if (worldPos.x > -8 && worldPos.x < 8 && worldPos.y > -5 && worldPos.y < 8
            && !m_IsAllowDoubleClick && !ResourceManager.Instance.isTablet)
        {
            Event e = Event.current;

            if (m_currentLevel == 2)
            {
                // A left-button event with clickCount 2 is taken as the desktop confirm.
                if (e.isMouse && e.clickCount == 2 && e.button == 0 && m_next)
                {
                    m_IsMDoubleClick = true;
                    CompareTarget();

                }
                else if (e.isMouse && e.clickCount == 2 && e.button == 0 && !m_next)
                {
                    // Uses the same alignment test as the tablet confirm: the gap from the left
                    // marker to the object's centre must be within 0.1 of half an object width.
                    float DotDistance = m_targetParent.transform.position.x - m_dottedlineL.transform.position.x;

                    if (DotDistance < m_targetBorderX / 2 + 0.1f && DotDistance >= m_targetBorderX / 2 - 0.1f)
                    {
                        m_targetParent.SetActive(false);

                        // The first-pass slider is destroyed here because BuildSectionUI builds a
                        // new one for the second pass.
                        if (m_Slither != null)
                        {
                            Destroy(m_Slither);
                        }

                        Invoke("BuildSectionUI", 0.1f);
                        m_next = true;
                    }
                }
            }
            else if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                // Levels 0 and 1 send every double click to CompareTarget, which decides whether
                // to accept it.
                if (e.isMouse && e.clickCount == 2 && e.button == 0)
                {
                    m_IsMDoubleClick = true;
                    CompareTarget();
                }
            }
        }
    }
}
