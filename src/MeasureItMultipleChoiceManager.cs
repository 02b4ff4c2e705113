/*
 * Runs a counting and measuring question: the answer, a count from 2 to 9, is the width of a
 * dotted region, a row of faded items runs past it, and four numbered buttons offer choices.
 * Pressing a button starts a chain of iTween oncomplete callbacks and Invoke calls, named as
 * strings: MoveText, InitLayoutClip, Correct, Getchild, then ErrorFlicker, MoveErrorTarget and
 * MoveTargetCutList when the count is wrong, and finally InvokeFinish and Finish.
 * m_duringAnimation blocks input from the press until NewTest. NewTest destroys everything built
 * for the question and rebuilds through BuildSectionUI, reusing the answers and button numbers
 * drawn once in InitGameVariables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Vectrosity;

//刻度
public class MeasureItMultipleChoiceManager : SectionManager
{
    private GameObject m_buttonName;                    //按钮名称
    private GameObject m_prompt;                        //提示
    private float m_targetBorderX;                      //x轴方向物体图片的最大边长
    private float m_targetBorderY;                      //y轴方向物体图片的最大边长
    private GameObject m_IsClickButton;                 //哪个按钮被点击了
    /// <summary>
    /// Spacing used when chaining items in a row; InitInitial sets it to the piece prefab's sprite
    /// width, and Update uses it each frame while m_IsRefreshTargetDistance is set.
    /// </summary>
    public static float m_distance;                     //图片等级临界点的大小
    /// <summary>
    /// Number of faded background items spawned per question in InitInitial.
    /// </summary>
    private int m_targetCound = 15;                     //物体的数量
    /// <summary>
    /// Question count; it sizes m_objects, m_spirits and m_btnTexts and is the denominator of the
    /// progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;                          //要完成的游戏题目个数
    /// <summary>
    /// Written only by CompareTarget: horizontal gap between m_targetGroup and the centre of the
    /// dotted region.
    /// </summary>
    public float m_inPlaceDistance;
    /// <summary>
    /// Number parsed from the pressed button's text; it is how many items InitLayoutClip spawns and
    /// what Finish compares with the answer.
    /// </summary>
    private int m_selectedNum;
    /// <summary>
    /// Exclusive upper bound for random numbers, so button values run from 2 to 9; questions in the
    /// first half use this minus 5 as their bound.
    /// </summary>
    private int m_maxResult = 10;

    //array that is going to be used to create the questions, first half lv1, second half lv2
    private int[] m_objects;
    /// <summary>
    /// Per question, an index into m_targetTypeIst choosing which item sprite is used for the row,
    /// the button logos and the spawned items.
    /// </summary>
    private int[] m_spirits;                             //小精灵随机类型
    /// <summary>
    /// Per question, four distinct number strings shown on the buttons, one of them always the
    /// answer in m_objects.
    /// </summary>
    private List<string>[] m_btnTexts;                      //存储生成随机的按键数值

    private int m_linePosCound = 5;                 //虚线段数 
    private int m_countDot;                         //虚线点数
    private VectorLine m_line;                      //线包
    /// <summary>
    /// Every segment SetLine drew in its last call; ClearLine destroys them before redrawing.
    /// </summary>
    private List<VectorLine> m_listLines = new List<VectorLine>();   //线包列表
    /// <summary>
    /// Two-point buffer reused for each segment: entry 0 is under the chosen number, entry 1 is the
    /// top of one spawned item.
    /// </summary>
    private List<Vector2> m_linePos = new List<Vector2>() { Vector2.zero, Vector2.zero };
    /// <summary>
    /// While true, Update redraws the lines from the chosen number to every item in m_targetIst
    /// each frame; set in InitLayoutClip and cleared in Getchild.
    /// </summary>
    private bool m_IsLine;
    private bool m_IsStartLine = true;              //有没有开始划线
    private bool m_addLine;                         //有没有添加线
    private bool m_IsRepeat;
    private bool m_IsAdd;
    /// <summary>
    /// While true, Update re-chains m_targetIst from its first item every frame, so tweening item 0
    /// carries the whole row along.
    /// </summary>
    private bool m_IsRefreshTargetDistance;         //是否刷新物体大小

    private bool m_next;
    private bool IslowdotSuspendGoalDot;

    /// <summary>
    /// Set when a button is committed and cleared only in NewTest; MouseActions and RedoCurrentTest
    /// ignore input while it is true.
    /// </summary>
    private bool m_duringAnimation;

    //program flow variables

    private int m_buttonMax = 4;                            //genero aleatorio de numeros em botoes, 4 botoes
    private int m_currentLevel;                             //nivel atual
    private int m_currentTest;                              //Agora no é testes atuais
    private bool m_currentTestIsCorrect;                    //no testes atuais na significa os certos

    /// <summary>
    /// Unity component created per question from the piece prefab's "Target" sprite; read by the
    /// layout methods.
    /// </summary>
    private int m_instance;

    private bool m_IsMoveDistance;
    private bool m_IsEnterRange;

    //Game Objects
    private GameObject m_dotMove;                                           // 运动框中的黄点
    private GameObject m_EndGoalDot;
    private GameObject m_ErrorSuspendGoalDot;
    private GameObject m_TextGoalDot;                                       // 刻度尺的坐标点
    private GameObject m_TargetGoalDot;                                     // 测量物体的坐标点
    private GameObject m_SlitherGoalDot;                                    // 测量条的坐标点
    private GameObject m_TableGoalDot;                                      // Table的坐标点
    private GameObject m_ButtonGoalDot;                                     // 按钮的坐标点
    private GameObject m_PromptGoalDot;                                     // 提示框的坐标点

    private GameObject m_GroundPrefab;                                      //地面
    private GameObject m_TableTargetPrefab;                                 //游戏主体
    private GameObject m_promptPrefab;                                      //提示button
    private GameObject m_bg_FunctionGotPrefab;                              //功能获得背景
    private GameObject m_texturesPrefab;                                    //物体图片
    private GameObject m_preTexturesPrefab;                                 //刚开始的物体图片
    private GameObject m_buttonPrefab;                                      //按钮
    private GameObject m_SlitherPrefab;                                     // 刻度尺
    private GameObject m_BasketPrefab;                                      //篓子
    private GameObject m_PiecePrefab;                                       //物体小碎片
    private GameObject m_BackGroundPrefab;                                  //背景
    private GameObject m_BackGround;                                        //背景
    private GameObject m_BackGroundTop;                                     //背景上部

    private GameObject m_targetGroup;
    private GameObject m_targetParent;
    private GameObject m_produceGroup;
    private GameObject m_btnGroup;
    private GameObject m_PieceGroup;

    private GameObject m_Ground;
    private GameObject m_TableTarget;
    private GameObject m_dottedlineL;
    private GameObject m_dottedlineR;
    private GameObject m_Table;
    private GameObject m_bg_FunctionGot;
    private GameObject m_target;
    private GameObject m_btnChlid;
    private GameObject m_btnLogo;

    private GameObject m_produceObj;

    private GameObject m_Slither;                                    // 刻度条
    private GameObject m_Slither_Button;                             // 刻度条点击按钮
    private GameObject m_Basket;                                     // 创建篓子
    private GameObject m_Piece;                                      // 创建小碎片

    /// <summary>
    /// Items spawned to match the chosen number, children of m_targetGroup.
    /// </summary>
    private List<GameObject> m_targetIst = new List<GameObject>();                                   // 目标物体集合
    private List<GameObject> m_targetTypeIst = new List<GameObject>();                               // 物体类型集合，动物，蔬菜，水果
    private List<GameObject> m_targetParentTypeIst = new List<GameObject>();                               // 物体类型集合，动物，蔬菜，水果
    private List<GameObject> m_buttonIst = new List<GameObject>();                                   // 按钮集合
    /// <summary>
    /// Faded background items, children of m_produceGroup; rebuilt per question, so ClearALLTarget
    /// must empty it before InitInitial appends again.
    /// </summary>
    private List<GameObject> m_produceObjIst = new List<GameObject>();                               // 随机生成物体集合
    /// <summary>
    /// Pieces whose index lies between the chosen number and the answer; they flash and drop to the
    /// ground.
    /// </summary>
    private List<GameObject> m_ErrorIst = new List<GameObject>();
    /// <summary>
    /// Numbered pieces shown after the answer is checked, children of m_PieceGroup.
    /// </summary>
    private List<GameObject> m_PieceIst = new List<GameObject>();

    //frameworkVariables
    private Color32 m_LineColor = new Color32(60, 120, 210, 255);
    /// <summary>
    /// ErrorFlicker alternates a piece's "Target" sprite between this colour and the next one.
    /// </summary>
    private Color m_TargetPanelRightColor = new Color(1f, 1f, 0.313f, 1);
    private Color m_TargetPanelErrorColor = new Color(1f, 0.3685f, 0.3685f, 1);
    /// <summary>
    /// Growing stagger used by MoveTargetCutList; it rises by 0.2 s per item.
    /// </summary>
    private float m_delayTime;

    /// <summary>
    /// Only the two OneRow values are handled by ArrangeTarget and only the two Centre values by
    /// CentreArrangeTarget; any other value passed in makes no move.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal,                               //OneRowRandomNumHorizontal 单行 横排 有一个变化数值
        OneRowRandomNumVertical,                                 //OneRowRandomNumVertical   单行 竖排 有一个变化数值

        CentreArrangeHorizontal,                                 //CentreArrangeHorizontal   横排 中间排法
        CentreArrangeVertical,                                   //CentreArrangeVertical     竖排 中间排法

        MoreRowFixedNumHorizontal,                               //MoreRowFixedNumHorizontal 多行 横排 没有变化数值
        MoreRowFixedNumVertical                                  //MoreRowFixedNumVertical   多行 竖排 没有变化数值
    }

    // Use this for initialization
    void Start()
    {
        //调用公共主函数
        BuildCommonUI();

        // Question index starts at 0; it only advances in Finish after a correct answer, so a
        // wrong answer or a redo replays the same question.
        m_currentTest = 0;

        // Order matters: prefabs must be loaded before fonts are set on them, and InitBackGround
        // fills m_targetTypeIst, whose Count InitGameVariables uses to draw m_spirits.
        // BuildSectionUI then reads all of these.
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
        // p_blocked, kept by the base class, freezes both the per-frame re-chaining and the line
        // redraw.
        if (!p_blocked)
        {
            if (m_IsRefreshTargetDistance)
            {
                // Keeps every spawned item m_distance to the right of the one before it, so when
                // Correct tweens item 0 the others follow on each frame.
                ArrangeTarget(m_targetIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
            }
            if (m_IsLine)
            {
                //给父物体添加线条
                SetLine(m_buttonName.transform.Find("Text").gameObject, m_targetIst);
            }
        }
    }

    //======================初始化资源和参数======================start=========================

    protected override void LoadAssetBundle()
    {
        // Loads every prefab this section needs from the base class's asset bundle by name; the
        // other init methods assume these are not null.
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
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_01celiang");
    }

    // 初始化所有字体
    private void InitAllfont()
    {
        // Setting the font on the prefabs, not on instances, means every button and prompt later
        // instantiated from them already has the Chinese font and its material.
        m_buttonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_buttonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_promptPrefab.transform.Find("TextMesh").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_promptPrefab.transform.Find("TextMesh").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    //换背景
    private void ChangeBackGround(GameObject BG)
    {
        //换背景
        m_BackGround = GameObject.Find("Background");
        // Reuses the scene's existing "Background" object and swaps in the prefab's sprite instead
        // of creating a new background.
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // If the prefab has a "Top" child, its sprite becomes a separate object at sorting order
        // 90, drawn above the section's content.
        if (BG.transform.Find("Top") != null)
        {
            //创建新的对象（背景上部）
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Places the top strip so its upper edge sits at local y 6, the same half-height used
            // for the view in InitBackGround.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }

    }

    // 初始化背景
    void InitBackGround()
    {
        // The value 6 below is used as half the view height: the status bar is moved down, and the
        // ground up, by half its bounds height, so both stay inside y from -6 to 6.
        ChangeBackGround(m_BackGroundPrefab);

        float Camerasize = 6;
        p_statusBar.transform.position = new Vector3(0, Camerasize - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        // Both type lists are filled from the children of container prefabs, so the number of
        // children sets the range of m_spirits indices.
        foreach (Transform child in m_preTexturesPrefab.transform)
        {
            m_targetParentTypeIst.Add(child.gameObject);
        }

        foreach (Transform child in m_texturesPrefab.transform)
        {
            m_targetTypeIst.Add(child.gameObject);
        }

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        m_Ground.transform.position = new Vector3(0, -Camerasize + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_bg_FunctionGot = Instantiate<GameObject>(m_bg_FunctionGotPrefab);
        m_bg_FunctionGot.name = "FunctionGot";
        m_bg_FunctionGot.transform.position = Vector3.zero;

        m_prompt = Instantiate<GameObject>(m_promptPrefab);
        m_prompt.SetActive(false);

        //获得物体大小
        m_targetBorderX = m_PiecePrefab.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_PiecePrefab.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.size.y;
    }

    /// <summary>
    /// Finds the anchor children of m_bg_FunctionGot on the first question and reuses the stored
    /// references afterwards, then resets all their positions every time, because other methods
    /// read them while laying out each question.
    /// </summary>
    void InitPritAndAllDot()
    {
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

        // These anchors are children of m_bg_FunctionGot, which InitBackGround placed at the
        // origin; the end anchor alone is set in world space.
        m_TargetGoalDot.transform.localPosition = new Vector3(0, -1.8f, 0);
        m_EndGoalDot.transform.position = new Vector3(0, -1.8f, 0);
        m_TextGoalDot.transform.localPosition = new Vector3(0, m_TargetGoalDot.transform.position.y + 2f, 0);
        m_ErrorSuspendGoalDot.transform.localPosition = new Vector3(0, -1.3f, 0);
        m_SlitherGoalDot.transform.localPosition = new Vector3(0, -4.8f, 0);
        m_TableGoalDot.transform.localPosition = new Vector3(0, -4.3f, 0);
        m_ButtonGoalDot.transform.localPosition = new Vector3(0, 3.5f, 0);
        m_PromptGoalDot.transform.localPosition = new Vector3(0, 2f, 0);
    }

    protected override void InitGameVariables()
    {
        // Draws all answers and button numbers for the whole run once, from the current level held
        // by GameController.
        m_currentLevel = GameController.Instance.currentLevel;  //设置难度级别

        m_objects = new int[m_maxTest];                           //存储没回答过的问题的数目
        m_spirits = new int[m_maxTest];

        //按键生成随机数
        m_btnTexts = new List<string>[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // With m_maxTest 7, m_maxTest / 2 is 3, so questions 0 to 2 get bound 5 and questions
            // 3 to 6 get bound 10.
            int Range = i < m_maxTest / 2 ? m_maxResult - 5 : m_maxResult;

            m_spirits[i] = UnityEngine.Random.Range(0, m_targetTypeIst.Count);

            // Answer rule with the integer Random.Range (upper bound excluded): question 0 is
            // always 2, questions 1 and 2 are 3 or 4, and questions 3 to 6 are 5 to 9.
            if (i == 0)
            {
                m_objects[i] = 2;
            }

            else if (i < m_maxTest / 2)
            {
                m_objects[i] = UnityEngine.Random.Range(3, Range);
            }

            else if (i >= m_maxTest / 2)
            {
                m_objects[i] = UnityEngine.Random.Range(5, Range);
            }

            m_btnTexts[i] = new List<string>() { };
            // Keeps drawing from 2 to 9 and adds only values not already present, until four
            // distinct strings exist; eight possible values make four reachable.
            while (m_btnTexts[i].Count < m_buttonMax)
            {
                string letter = (UnityEngine.Random.Range(2, m_maxResult)).ToString();

                if (m_btnTexts[i].Count == 0)
                {
                    m_btnTexts[i].Add(letter);
                }

                else
                {
                    bool isTheSame = false;
                    for (int m = 0; m < m_btnTexts[i].Count; m++)
                    {
                        if (letter == m_btnTexts[i][m])
                        {
                            isTheSame = true;
                        }
                    }

                    if (!isTheSame)
                    {
                        m_btnTexts[i].Add(letter);
                    }
                }
            }

            // If the answer was not drawn, it overwrites a random slot. The answer was absent, so
            // the four values stay distinct, e.g. values 2, 6, 8, 9 with answer 4 might become 2,
            // 4, 8, 9.
            bool IsOnly = false;
            for (int k = 0; k < m_btnTexts[i].Count; k++)
            {
                if ((m_objects[i]).ToString() == m_btnTexts[i][k])
                {
                    IsOnly = true;
                }
            }

            if (!IsOnly)
            {
                m_btnTexts[i][UnityEngine.Random.Range(0, m_buttonMax)] = (m_objects[i]).ToString();
            }
        }
    }
    //======================初始化资源和参数======================end=========================


    //======================刻度尺======================start=========================

    private void CompareTarget()
    {
        // Region centre is the right dotted line minus half the answer; e.g. with the right line
        // at x 1 and answer 4 the centre is -1, and the group snaps there if within 0.1.
        m_inPlaceDistance = Mathf.Abs(m_targetGroup.transform.position.x - (m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f));

        if (m_inPlaceDistance < 0.1f)
        {
            iTween.MoveTo(m_targetGroup, iTween.Hash("x", m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f, "time", 0.1f));
            m_IsEnterRange = true;
        }
        else if (m_currentTest > 0)
        {
            m_IsEnterRange = false;
            m_prompt.SetActive(true);
            m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0f, 0.4f, 1f, 1f);
            m_dottedlineR.GetComponent<SpriteRenderer>().color = new Color(0f, 0.4f, 1f, 1f);
            iTween.ColorTo(m_prompt, iTween.Hash("a", 0, "time", 0.3f, "delay", 0.3f, "oncomplete", "ResetPrompt", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Called by name from the fade in CompareTarget: hides the prompt, turns the lines black again
    /// and restores its alpha to 1 so the next Prompt call is visible.
    /// </summary>
    void ResetPrompt()
    {
        m_prompt.SetActive(false);
        m_dottedlineL.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        m_dottedlineR.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        iTween.ColorTo(m_prompt, iTween.Hash("a", 1, "time", 0.1f));
    }

    /// <summary>
    /// Shows or hides the shared prompt, moves it and replaces its text; the object is created once
    /// in InitBackGround and reused.
    /// </summary>
    private void Prompt(bool IsShow, Vector3 Pos, string Str)
    {
        m_prompt.SetActive(IsShow);
        m_prompt.transform.position = Pos;
        m_prompt.transform.Find("TextMesh").GetComponent<TextMesh>().text = Str;
    }
    //======================刻度尺======================end=========================

    //======================创建相应UI组件======================start=========================
    //创建测量界面
    protected override void BuildSectionUI()
    {
        // Runs on every question, from Start and from NewTest: the player is hidden and parked at
        // x -8 with its half-height above the ground, until Finish shows it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2.85f);
        p_player.SetActive(false);
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        // All per-question objects are built here; NewTest has already destroyed the previous
        // ones.
        InitInitial();
    }

    // 初始化一开始的物体和一开始的函数提示
    void InitInitial()
    {
        // Not read anywhere in this method.
        float m_CameraSize = 7;

        // Anchors must be positioned before InitTable, which uses the table anchor and the moving
        // dot.
        InitPritAndAllDot();

        //创建板子
        InitTable();

        //创建滑动条
        InitSlide(false);

        //生成开始的提示
        OpeningPrompt();

        // The spacing must be set before ArrangeTarget below and before Update uses it.
        m_distance = m_targetBorderX;

        m_produceGroup = new GameObject("ProduceGroup");
        m_produceGroup.transform.position = Vector3.zero;

        m_btnGroup = new GameObject("BtnGroup");
        m_btnGroup.transform.position = m_ButtonGoalDot.transform.position;

        m_targetGroup = new GameObject("TargetGroup");
        m_targetGroup.transform.position = m_TargetGoalDot.transform.position;

        //挂载
        if (ResourceManager.Instance.loadFromAssembly)
        {
            string unitClassName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
            TextAsset dllFile = p_assetBundle.LoadAsset<TextAsset>(unitClassName);
            System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(dllFile.bytes);
            m_produceGroup.AddComponent(assembly.GetType("MeasurementConcepts_MouseMove"));
        }
        else
        {
            m_produceGroup.AddComponent(System.Type.GetType("MeasurementConcepts_MouseMove"));
        }
        //产生最大值最小值  以及 已经改变的产生效果的 产生的物体
        m_produceGroup.GetComponent<MeasurementConcepts_MouseMove>().Max = 1f;
        m_produceGroup.GetComponent<MeasurementConcepts_MouseMove>().Min = -4;
        for (int i = 0; i < m_targetCound; i++)
        {
            //方法二 随机生成物体
            m_produceObj = Instantiate(m_targetTypeIst[m_spirits[m_currentTest]]);
            m_produceObj.transform.parent = m_produceGroup.transform;
            if (i == 0)
            {
                // On level 0 the first item starts flush with the left dotted line, half a width
                // inside it, and dragging is switched off; on other levels it starts at a random x
                // from -10 to -3, and the row is not aligned with the region.
                if (m_currentLevel == 0)
                {
                    m_produceObj.transform.localPosition = new Vector3(m_dottedlineL.transform.position.x + m_targetBorderX / 2f, 0, 0);
                    m_produceGroup.GetComponent<MeasurementConcepts_MouseMove>().IsMouse = false;
                }
                else
                {
                    m_produceObj.transform.localPosition = new Vector3(Random.Range(-10f, -3f), 0, 0);
                }
            }
            else
            {
                m_produceObj.transform.localPosition = Vector3.zero;

            }
            m_produceObjIst.Add(m_produceObj);
        }

        for (int i = 0; i < m_produceObjIst.Count; i++)
        {
            // All background items fade to half alpha so the chosen items drawn later stand out.
            iTween.ColorTo(m_produceObjIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0.1f));
        }

        // Chains the items rightwards from item 0, m_distance apart, e.g. first at -3 with width 1
        // gives -3, -2, -1 and so on.
        ArrangeTarget(m_produceObjIst, m_distance, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);

        //设置按钮
        InitButton();
    }


    //一开始的提示
    void OpeningPrompt()
    {

        // Shows the opening instruction only on the first question: level 0 asks to count the
        // objects inside the dotted region, other levels to slide and measure. The tablet and
        // desktop texts differ only in the final punctuation mark.
        if (m_currentLevel == 0)
        {
            if (m_currentTest == 0)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    Prompt(true, new Vector3(0, 2f, 0), "数一数虚线区域内的物体个数，选择对应按钮！");
                }
                else
                {
                    Prompt(true, new Vector3(0, 2f, 0), "数一数虚线区域内的物体个数，选择对应按钮!");
                }
            }

        }
        else
        {
            if (m_currentTest == 0)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    Prompt(true, new Vector3(0, 2f, 0), "点击触摸左右滑动测量，选择对应按钮！");
                }
                else
                {
                    Prompt(true, new Vector3(0, 2f, 0), "点击触摸左右滑动测量，选择对应按钮!");
                }
            }
        }
    }

    //创建虚线框
    private void InitTable()
    {
        // The table root's x is -13 plus the answer, so the region moves right as the answer
        // grows.
        m_TableTarget = Instantiate(m_TableTargetPrefab);
        m_TableTarget.name = "TableTarget";
        m_TableTarget.transform.position = new Vector3(-13 + m_objects[m_currentTest], m_TableGoalDot.transform.position.y, 0);
        m_dottedlineR = m_TableTarget.transform.Find("dottedlineR").gameObject;
        m_dottedlineL = m_TableTarget.transform.Find("dottedlineL").gameObject;
        m_Table = m_TableTarget.transform.Find("Table").gameObject;
        m_dottedlineR.transform.localPosition = new Vector3(5f, 3.5f, 0);
        // The left line is placed in world space exactly the answer's number of units left of the
        // right line, so the region's width equals the answer; e.g. right line at -3 and answer 4
        // puts the left line at -7.
        m_dottedlineL.transform.position = new Vector3(m_dottedlineR.transform.position.x - m_objects[m_currentTest], m_dottedlineR.transform.position.y, 0);
        m_dotMove.transform.localPosition = new Vector3(m_dottedlineR.transform.position.x, -1.8f, 0);
        InitBasket();

        // The dotted lines are hidden by PlayerAlpha after a press; a fresh table is active
        // anyway, but this makes both visible explicitly.
        if (m_dottedlineL != null)
        {
            m_dottedlineL.SetActive(true);
        }
        if (m_dottedlineR != null)
        {
            m_dottedlineR.SetActive(true);
        }

    }

    /// <summary>
    /// Creates the basket at the target anchor; ClearALLTarget destroys it with the rest.
    /// </summary>
    private void InitBasket()
    {
        m_Basket = Instantiate(m_BasketPrefab);
        m_Basket.name = "Basket";
        m_Basket.transform.position = m_TargetGoalDot.transform.position;
    }

    //创建N个按钮 一面是数值 另一面是物体
    private void InitButton()
    {
        // Builds m_buttonMax buttons, each with this question's item sprite as a logo and one
        // number from m_btnTexts as text; OnMouseAction on each sends events to MouseActions.
        for (int i = 0; i < m_buttonMax; i++)
        {
            m_btnChlid = Instantiate<GameObject>(m_buttonPrefab);
            m_btnChlid.transform.parent = m_btnGroup.transform;
            m_btnChlid.AddComponent<OnMouseAction>();

            // All buttons start at local x -6 and ArrangeTarget then chains them 4 apart, ending
            // at -6, -2, 2 and 6 relative to the button anchor.
            m_btnChlid.transform.localPosition = new Vector3(-6f, 0f, 0f);
            // m_btnLogo ends up holding the last button's logo; its half-height is later used by
            // SetLine and by the button tweens as the height of one item.
            m_btnLogo = Instantiate<GameObject>(m_targetTypeIst[m_spirits[m_currentTest]]);
            m_btnLogo.transform.parent = m_btnChlid.transform.Find("Logo");
            m_btnLogo.transform.localPosition = new Vector3(0f, -m_btnLogo.GetComponent<SpriteRenderer>().bounds.extents.y * 0.8f, 0f);
            m_btnLogo.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            m_btnChlid.transform.Find("Text").GetComponent<TextMesh>().text = m_btnTexts[m_currentTest][i];

            m_buttonIst.Add(m_btnChlid);
        }

        ArrangeTarget(m_buttonIst, 4f, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
    }

    //创建滑动条
    private void InitSlide(bool IsSlide)
    {
        // Creates the slider and its button; with IsSlide false, as InitInitial uses, the button
        // is centred by SliderReset and then hidden.
        m_Slither = Instantiate(m_SlitherPrefab);
        m_Slither.name = "Slither";
        m_Slither.transform.position = m_SlitherGoalDot.transform.position;
        m_Slither_Button = m_Slither.transform.Find("Button").gameObject;
        m_Slither_Button.AddComponent<OnMouseAction>();

        SliderReset();

        // With IsSlide true the two slider components are attached, from the bundle assembly or by
        // type name, and drag translation is turned off while the click component's yLock is
        // cleared.
        if (IsSlide)
        {
            m_Slither_Button.SetActive(true);
            //挂载


            if (ResourceManager.Instance.loadFromAssembly)
            {
                string unitClassName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
                TextAsset dllFile = p_assetBundle.LoadAsset<TextAsset>(unitClassName);
                System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(dllFile.bytes);
                m_Slither_Button.AddComponent(assembly.GetType("MeasurementConcepts_MouseTranslation"));


                string Class_Name = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
                TextAsset Class_dllFile = p_assetBundle.LoadAsset<TextAsset>(Class_Name);
                System.Reflection.Assembly Class = System.Reflection.Assembly.Load(Class_dllFile.bytes);
                m_Slither_Button.AddComponent(Class.GetType("MeasurementConcepts_MouseClickTran"));
            }
            else
            {
                m_Slither_Button.AddComponent(System.Type.GetType("MeasurementConcepts_MouseTranslation"));
                m_Slither_Button.AddComponent(System.Type.GetType("MeasurementConcepts_MouseClickTran"));
            }
            //取消拖动效果
            m_Slither_Button.GetComponent<MeasurementConcepts_MouseTranslation>().enabled = false;
            m_Slither_Button.GetComponent<MeasurementConcepts_MouseClickTran>().yLock = false;
        }
        else
        {
            m_Slither_Button.SetActive(false);
        }



    }

    /// <summary>
    /// Activates the slider button and puts it back at x 0, keeping its height.
    /// </summary>
    private void SliderReset()
    {
        m_Slither_Button.SetActive(true);
        m_Slither_Button.transform.position = new Vector3(0, m_Slither_Button.transform.position.y, 0);
    }

    //创建碎片
    private void InitPiece(int Num)
    {
        // Creates Num pieces labelled 1 to Num, all starting at local x -7.5 at the target
        // anchor's height, then chained one piece width apart; e.g. Num 7 gives labels 1 to 7 from
        // x -7.5 rightwards.
        m_PieceGroup = new GameObject("PieceGroup");
        m_PieceGroup.transform.position = Vector3.zero;

        for (int i = 0; i < Num; i++)
        {
            m_Piece = Instantiate(m_PiecePrefab);
            m_Piece.name = "Piece";
            m_Piece.transform.parent = m_PieceGroup.transform;
            m_Piece.transform.localPosition = new Vector3(-7.5f, m_TargetGoalDot.transform.position.y, 0);
            m_Piece.transform.Find("Text").GetComponent<TextMesh>().text = (i + 1).ToString();
            m_PieceIst.Add(m_Piece);
        }

        ArrangeTarget(m_PieceIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);

    }

    /// <summary>
    /// 操作物体排布 或者 重新更改排布
    /// </summary>
    /// <param name="Ist">物体List集合</param>
    /// <param name="ObjdistanceX">x轴方向物体之间的距离</param>
    /// <param name="ObjdistanceY">y轴方向物体之间的距离</param>
    /// <param name="arrangeType">排布类型（选择一个输入）</param>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Leaves item 0 where it is and places each later item relative to the one before it in
        // world space, so order matters and spacing accumulates. An empty list logs an error and
        // moves nothing.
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

    /// <summary>
    /// Spreads items that start on one spot outward around it, the middle one fixed; a single item
    /// is left alone. With spacing d and 4 items, items 1 and 0 move -d/2 and -3d/2 and items 2 and
    /// 3 move +d/2 and +3d/2. With 5 items, item 2 stays and the others move by d and 2d. IsTween
    /// chooses an eased iTween over ExecuteTime or an immediate set.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, float ExecuteTime, ArrangeType arrangeType)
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

                    // Even count: no item sits at the centre, so the two inner items start half a
                    // spacing away from it.
                    if (Ist.Count % 2 == 0)         //判断E
                    {
                        float Distance = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Distance, "time", ExecuteTime, "easeType", iTween.EaseType.easeInOutSine));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Distance, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }

                                Distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Distance, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }

                                Distance += Objdistance;
                            }
                        }
                        float Distance1 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Distance1, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Distance1, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                Distance1 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Distance1, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Distance1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                Distance1 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd count: the middle item at Count / 2 is skipped by both loops and
                        // stays put, and the neighbours start a full spacing away.
                        float Distance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Distance, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Distance += Objdistance;
                        }

                        float Distance1 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Distance1, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Distance1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Distance1 += Objdistance;
                        }
                    }
                    break;
                // Same scheme as the horizontal case, but on y.
                case ArrangeType.CentreArrangeVertical:

                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    if (Ist.Count % 2 == 0)         //判断
                    {
                        float Distance = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Distance, "time", ExecuteTime, "easeType", iTween.EaseType.easeInOutSine));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Distance, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                Distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Distance, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Distance, Ist[i].transform.position.z);
                                }
                                Distance += Objdistance;
                            }
                        }
                        float Distance1 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Distance1, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + Distance1, Ist[Ist.Count / 2].transform.position.z);
                                }
                                Distance1 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Distance1, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Distance1, Ist[i].transform.position.z);
                                }
                                Distance1 += Objdistance;
                            }
                        }
                    }
                    else   //判断N
                    {
                        float Distance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Distance, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Distance, Ist[i].transform.position.z);
                            }
                            Distance += Objdistance;
                        }

                        float Distance1 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Distance1, "easeType", iTween.EaseType.easeInOutSine, "time", ExecuteTime));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Distance1, Ist[i].transform.position.z);
                            }
                            Distance1 += Objdistance;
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
    //======================创建相应UI组件======================end=========================

    //======================划线======================start=========================
    private void SetLine()
    {
        // Prepares an empty continuous line in the line colour, drawn relative to this transform,
        // and clears both start flags.
        m_IsStartLine = false;
        m_line = new VectorLine("line", new List<Vector2>(), p_defaultMaterial, 0.05f, LineType.Continuous, Joins.Fill);
        m_line.color = m_LineColor;
        m_line.drawTransform = transform;
        m_addLine = false;
    }

    //more Style
    private void SetLine(GameObject obj, List<GameObject> objList)
    {
        // Clears the previous segments and draws one segment per item, from 0.3 below the chosen
        // number's text to the item's top, found by adding the logo's half-height to the item's y.
        // Update calls this each frame while m_IsLine is set.
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x, obj.transform.position.y - 0.3f);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + m_btnLogo.GetComponent<SpriteRenderer>().bounds.extents.y);
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        //线包挂载canvas
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            vectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 6;
        }
    }

    //清除线包
    private void ClearLine()
    {
        // Destroys the line objects held in m_listLines and empties the list, so SetLine and
        // Getchild start from no segments.
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }
    //======================划线======================end=========================

    //======================新问题循环了或没有======================start=========================

    private void RedoCurrentTest()
    {
        // Ignored during the answer animation; otherwise it rebuilds the same question through
        // NewTest and hides the confirm button.
        if (!m_duringAnimation)
        {
            m_currentTestIsCorrect = false;

            NewTest();

            ChangeiOSConfirmButton(false);
        }
    }
    //======================新问题循环了==================== end=========================


    //======================物体挂载方法======================start=========================
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Touch flow: "down" on a button shows its rim and remembers it, leaving the pointer
        // clears that, and "up" while a press is held commits the choice. Lifting off a button
        // does not commit, unlike the desktop flow, which commits on "down".
        switch (eventString)
        {
            case "enter":
                break;

            case "exit":
                if (m_buttonName.transform.parent.name == "BtnGroup" && m_IsClickButton == sender)
                {
                    m_IsClickButton = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }
                break;

            case "down":

                if (sender == p_iOSConfirmButton)
                {
                }
                else if (m_buttonName.transform.parent.name == "BtnGroup")
                {
                    m_IsClickButton = m_buttonName;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }

                break;

            case "up":
                if (m_buttonName.transform.parent.name == "BtnGroup" && m_IsClickButton != null)
                {
                    m_IsClickButton = null;
                    m_prompt.SetActive(false);
                    m_produceGroup.GetComponent<MeasurementConcepts_MouseMove>().IsMouse = false;
                    HideBtn();
                    m_duringAnimation = true;

                    // The button text always holds one of the numbers from m_btnTexts, so
                    // int.Parse receives a number string.
                    m_selectedNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                    // Moves the whole button over 1 s to the region centre at item height, then
                    // calls MoveText by name.
                    iTween.MoveTo(m_buttonName, iTween.Hash("position", new Vector3(m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f, m_TargetGoalDot.transform.position.y + m_btnLogo.GetComponent<SpriteRenderer>().bounds.extents.y, 0), "time", 1, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "MoveText", "onCompleteTarget", gameObject));
                }

                break;
        }
    }

    /// <summary>
    /// Every pointer event from OnMouseAction objects arrives here. Events during the animation are
    /// dropped before the base class sees them, then the base class runs and may set p_blocked, and
    /// status bar children return after the redo check.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) return;

        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }

        if ((sender == p_redo) && (eventString == "down"))
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Remembers the last object under the pointer, except the confirm button, so a press on
        // the confirm button does not replace the chosen button.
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


            switch (eventString)
            {
                case "enter":
                    // Only children of "BtnGroup" are answer buttons; other senders, such as the
                    // slider button, fall through without effect here.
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
                    // Desktop commit on press: hide the prompt, stop dragging, hide the other
                    // buttons, lock input, read the number, then start the same 1 s move as the
                    // touch path.
                    if (m_buttonName.transform.parent.name == "BtnGroup")
                    {
                        m_prompt.SetActive(false);
                        m_produceGroup.GetComponent<MeasurementConcepts_MouseMove>().IsMouse = false;
                        HideBtn();
                        m_duringAnimation = true;

                        m_selectedNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                        iTween.MoveTo(m_buttonName, iTween.Hash("position", new Vector3(m_dottedlineR.transform.position.x - m_objects[m_currentTest] / 2f, m_TargetGoalDot.transform.position.y + m_btnLogo.GetComponent<SpriteRenderer>().bounds.extents.y, 0), "time", 1, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "MoveText", "onCompleteTarget", gameObject));
                    }
                    break;
            }
        }
    }
    //======================物体挂载方法======================start=========================

    /// <summary>
    /// 移动按钮之后，隐藏其他选项
    /// 移动物体之后，其余物体降低透明度
    /// </summary>
    void HideBtn()
    {
        // Deactivates every button except the chosen one; on the chosen one only the "Button" and
        // "Rim" children are hidden, so its text and logo remain.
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
    /// 隐藏板子和降低物体透明度
    /// </summary>
    void PlayerAlpha()
    {
        // Hides both dotted lines and fades the background items further, to 0.2 alpha.
        m_dottedlineL.SetActive(false);
        m_dottedlineR.SetActive(false);
        for (int i = 0; i < m_produceObjIst.Count; i++)
        {
            iTween.ColorTo(m_produceObjIst[i].gameObject, iTween.Hash("a", 0.2f, "time", 0.1f));
        }
    }

    //移动按钮之后移动文本
    void MoveText()
    {
        // After 0.5 s the number moves 0.5 right and up to the text anchor's height, while the
        // logo moves 0.5 left and grows from 0.8 to full scale; only the text tween's completion
        // calls InitLayoutClip, so the chain continues once.
        GameObject text = m_buttonName.transform.Find("Text").gameObject;
        GameObject Logo = m_buttonName.transform.Find("Logo").gameObject;
        iTween.MoveTo(text, iTween.Hash("x", text.transform.position.x + 0.5f, "y", m_TextGoalDot.transform.position.y, "delay", 0.5f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InitLayoutClip", "oncompletetarget", gameObject));
        iTween.MoveTo(Logo, iTween.Hash("x", Logo.transform.position.x - 0.5f, "delay", 0.5f, "time", 0.5f));
        iTween.ScaleTo(Logo, iTween.Hash("scale", Vector3.one, "delay", 0.5f, "time", 0.5f));
    }

    //按钮移动后生成载体
    void InitLayoutClip()
    {
        // Lines turn on first so Update starts linking the number to the items as they appear.
        m_IsLine = true;
        for (int i = 0; i < m_selectedNum; i++)
        {
            m_target = Instantiate<GameObject>(m_targetTypeIst[m_spirits[m_currentTest]]);
            // All chosen items spawn on one spot, the left dotted line plus half the chosen
            // number, which CentreArrangeTarget needs to spread them symmetrically; e.g. left line
            // at -7 and 5 chosen gives -4.5.
            m_target.transform.position = new Vector3(m_dottedlineL.transform.position.x + m_selectedNum / 2f, m_TargetGoalDot.transform.position.y, 0);
            m_target.transform.SetParent(m_targetGroup.transform);
            m_targetIst.Add(m_target);
            m_buttonName.transform.Find("Logo").gameObject.SetActive(false);
        }

        // Spreads them one piece width apart over 0.5 s; Correct is called at 0.7 s, after these
        // tweens end, so the per-frame re-chaining it starts does not fight them.
        CentreArrangeTarget(m_targetIst, m_targetBorderX, true, 0.5f, ArrangeType.CentreArrangeHorizontal);
        Invoke("Correct", 0.7f);
    }

    //判断所选数值是否正确
    void Correct()
    {
        // From here Update keeps m_targetIst chained from its first item.
        m_IsRefreshTargetDistance = true;
        // For a wrong count, only item 0 is tweened so it sits half a width inside the left line,
        // and the chained row follows, making the surplus past the right line or the gap before it
        // visible; then InvokeGetchild. A correct row is already centred, so Getchild runs after
        // 0.5 s.
        if (m_objects[m_currentTest] != m_selectedNum)
        {
            iTween.MoveTo(m_targetIst[0], iTween.Hash("x", m_dottedlineL.transform.position.x + m_targetBorderX / 2, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeGetchild", "oncompletetarget", gameObject));
        }
        else
        {
            Invoke("Getchild", 0.5f);
        }

    }

    /// <summary>
    /// Exists because iTween's oncomplete can only call a method by name; it adds the same 0.5 s
    /// wait as the correct path.
    /// </summary>
    void InvokeGetchild()
    {
        Invoke("Getchild", 0.5f);
    }

    /// <summary>
    /// Stops row re-chaining and line drawing, hides the background items and the chosen button,
    /// and builds the numbered pieces; pieces that mark a mismatch go to ErrorFlicker, otherwise
    /// InvokeFinish runs at once.
    /// </summary>
    void Getchild()
    {
        m_IsRefreshTargetDistance = false;
        for (int j = 0; j < m_produceObjIst.Count; j++)
        {
            m_produceObjIst[j].gameObject.SetActive(false);
        }
        m_buttonName.SetActive(false);
        m_IsLine = false;
        ClearLine();
        ProducePiece();
        if (m_ErrorIst.Count > 0)
        {
            ErrorFlicker(m_ErrorIst);
        }
        else
        {
            InvokeFinish();
        }
    }

    //如果有误产生碎片图片
    void ProducePiece()
    {
        // Creates max(chosen, answer) pieces, and the ones from index min to max-1 become errors.
        // E.g. answer 5 and choice 7 give 7 pieces with labels 6 and 7 as errors; answer 5 and
        // choice 3 give 5 pieces with labels 4 and 5 as errors; equal gives none.
        int num = 0;
        if (m_selectedNum > m_objects[m_currentTest])
        {
            num = m_selectedNum;
        }
        else
        {
            num = m_objects[m_currentTest];
        }

        InitPiece(num);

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

    /// <summary>
    /// Each piece's sprite alternates the two colours at 0.1, 0.3, 0.5 and 0.7 s and ends on the
    /// error colour at 0.9 s; only the last piece's final tween calls MoveErrorTarget, so the drop
    /// starts once. Getchild calls this only with a non-empty list.
    /// </summary>
    void ErrorFlicker(List<GameObject> FlickerIst)
    {
        for (int i = 0; i < FlickerIst.Count; i++)
        {
            iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject, iTween.Hash("color", m_TargetPanelErrorColor, "time", 0.1f, "delay", 0.1f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject, iTween.Hash("color", m_TargetPanelRightColor, "time", 0.1f, "delay", 0.3f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject, iTween.Hash("color", m_TargetPanelErrorColor, "time", 0.1f, "delay", 0.5f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject, iTween.Hash("color", m_TargetPanelRightColor, "time", 0.1f, "delay", 0.7f));
            if (i == FlickerIst.Count - 1)
            {
                iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject, iTween.Hash("color", m_TargetPanelErrorColor, "time", 0.1f, "delay", 0.9f, "oncomplete", "MoveErrorTarget", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ColorTo(FlickerIst[i].transform.Find("Target").gameObject, iTween.Hash("color", m_TargetPanelErrorColor, "time", 0.1f, "delay", 0.9f));
            }
        }
    }

    /// <summary>
    /// After 0.5 s, piece i waits 0.2*(i+1) s, rises to the hover anchor at x offset 1.2*i from
    /// piece 0 and grows to 1.2, then drops to FinalDot's height 0.6 s after its rise starts. All
    /// iterations run in one frame, before any delayed tween moves piece 0, so the offsets use its
    /// starting x. Delays grow with i, so the last piece lands last and its callback InvokeFinish
    /// fires once.
    /// </summary>
    IEnumerator MoveTargetCutList(List<GameObject> Ist, GameObject FinalDot, GameObject MoveChangeDot)
    {
        yield return new WaitForSeconds(0.5f);
        m_delayTime = 0;

        for (int i = 0; i < Ist.Count; i++)
        {
            m_delayTime += 0.2f;
            // Raises each piece's sorting orders by 3*i so later pieces draw over earlier ones
            // while they overlap.
            Set_Start_MoveTarget(Ist[i], i);
            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[0].transform.position.x + i * 1.2f, "y", MoveChangeDot.transform.position.y, "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.easeInOutSine));
            iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.5f, "delay", m_delayTime));
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("y", FinalDot.transform.position.y, "time", 1f, "delay", m_delayTime + 0.6f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("y", FinalDot.transform.position.y, "time", 1f, "delay", m_delayTime + 0.6f, "easetype", iTween.EaseType.easeInOutSine));
            }
        }
    }

    //把错的扔到地板
    void MoveErrorTarget()
    {
        // Errors hover at the suspend anchor, then fall to the ground object's height.
        StartCoroutine(MoveTargetCutList(m_ErrorIst, m_Ground, m_ErrorSuspendGoalDot));
    }


    /// <summary>
    /// Adds 3*AscendNum to the sorting order of the "Target", "Rim" and "Text" children;
    /// Set_End_MoveTarget with the same number undoes it.
    /// </summary>
    void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder + (AscendNum * 3);
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder + (AscendNum * 3);
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder + (AscendNum * 3);
    }

    void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder - (AscendNum * 3);
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder - (AscendNum * 3);
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder - (AscendNum * 3);
    }

    //调用Finish函数
    void InvokeFinish()
    {
        // Lowers each error piece's sorting order by the amount MoveTargetCutList raised it, using
        // the same index; with no errors the loop does nothing. Finish follows 0.5 s later.
        for (int i = 0; i < m_ErrorIst.Count; i++)
        {
            Set_End_MoveTarget(m_ErrorIst[i], i);
        }

        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Comprobar que la respuesta es correcta.
    /// </summary>
    void Finish()
    {
        // The player is shown in both cases, and the base class's UpdatePlayerOnSuccess is called
        // in both branches.
        m_IsRepeat = true;
        p_player.SetActive(true);
        m_currentTestIsCorrect = m_objects[m_currentTest] == m_selectedNum;

        // Only a correct answer advances the question index and reports progress as a fraction,
        // e.g. the third correct answer gives 3/7, about 0.43.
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
            // For a wrong answer the middle beacon goes half a width past the right dotted line
            // when too many were chosen, or to the left line plus the chosen count plus half a
            // width when too few; y and z come from this manager's transform.
            if (m_objects[m_currentTest] < m_selectedNum)
            {
                p_beaconMiddle.transform.position = new Vector3(m_dottedlineR.transform.position.x + m_targetBorderX / 2, transform.position.y, transform.position.z);
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector3(m_dottedlineL.transform.position.x + m_selectedNum + m_targetBorderX / 2, transform.position.y, transform.position.z);
            }
            UpdateStatusBarOnFailure();
        }
    }
    //======================物体挂载方法======================end=========================


    //======================结束程序======================start================

    void ClearALLTarget()
    {
        // Destroys the current line and Vectrosity's canvas when it exists, then each group and
        // per-question object that exists. Children such as buttons, items and pieces go with
        // their groups.
        if (GameObject.Find("VectorCanvas"))
        {
            VectorLine.Destroy(ref m_line);
            Destroy(GameObject.Find("VectorCanvas"));
        }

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

        // Emptying the lists is required: InitInitial, InitButton, InitLayoutClip and ProducePiece
        // append to them, and entries from the last question would point at destroyed objects.
        m_targetIst.Clear();
        m_produceObjIst.Clear();
        m_buttonIst.Clear();
        m_ErrorIst.Clear();
        m_PieceIst.Clear();
    }

    //获得了正反馈 进入下一题
    protected override void NewTest()
    {
        // Reset order matters: old objects go first, then flags and the selection are cleared and
        // input is unlocked, and BuildSectionUI builds the question at m_currentTest with its
        // stored answer and button numbers.
        ClearALLTarget();
        m_next = false;
        m_selectedNum = 0;
        m_prompt.SetActive(false);
        m_IsEnterRange = false;
        p_player.SetActive(false);
        m_duringAnimation = false;
        m_IsStartLine = true;
        BuildSectionUI();
    }

    //======================结束程序======================end================
}
