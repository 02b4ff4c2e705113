/*
 * Runs one number-line addition exercise: each question shows two or three addends and their sum
 * as arcs on a rolling line, hides one of those values behind a highlighted "?" arc, and asks the
 * player to pick the hidden value from four buttons. Start loads the prefabs, sets fonts and the
 * background, then InitGameVariables draws the numbers for all questions at once into parallel
 * arrays indexed by m_currentTest. BuildSectionUI builds the current question, and NewTest tears
 * it down through ClearALLTarget and builds it again. A button press checks the answer and reveals
 * the real arc. A chain of iTween callbacks then runs JudgeText, RightInvoke or ErrorInvoke, and
 * finally Finish, which reports progress. m_duringAnimation blocks input from the press until the
 * next NewTest.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Describe：算式的滚动或目标相关
/// 选取加法
/// 带没学过每个人的数字的运算式
/// </summary>
public class RollingEquationsManager : SectionManager
{
    /// <summary>
    /// Last sender MouseActions received other than the iOS confirm button; both input paths test
    /// its parent's name to tell answer buttons from other senders.
    /// </summary>
    private GameObject m_buttonName;            //看看按钮的名字是啥子...
    /// <summary>
    /// The answer button chosen by the press; it is the object that HideBtn, JudgeText, ErrorColor,
    /// RightInvoke, ErrorInvoke and FailedEffect all animate or read.
    /// </summary>
    private GameObject m_buttonClickTraget;     //需要被点击的对象
    //for text
    GameObject m_addendFirstFigure;              //加数 
    GameObject m_addendSecondFigure;
    GameObject m_addendThirdFigure;
    GameObject m_sumFigure;                      //和
    GameObject m_variableFigure;                 //待求结果的数  

    /// <summary>
    /// Label of the value hidden in this question, chosen by ChangeSelectColor; the chosen button
    /// flies to its position, and RightInvoke restores its colour.
    /// </summary>
    GameObject m_EndSelectFigure;

    //for arcline
    GameObject m_IsClickButton;
    GameObject m_addendFirstArcLine;           //弧线--第一个加数
    GameObject m_addendSecondArcLine;          //弧线--第二个加数
    GameObject m_addendThirdArcLine;
    GameObject m_sumArcLine;                   //弧线--和
    GameObject m_variableArcLine;              //弧线--变量--需要被点击的对象
    /// <summary>
    /// Child of the real arc that matches the hidden value; it is hidden while the question is
    /// open, then shown again in ShowArrangeArcLine.
    /// </summary>
    GameObject m_beReplacedArcLine;            //弧线--需要被弧线，在变化时使用

    /// <summary>
    /// Parsed from the chosen button's text and compared with the hidden value in
    /// ShowArrangeArcLine.
    /// </summary>
    private int m_selectedNum = 0;              //选择的数(从按钮上选取出来的数)
    private int m_currentLevel;

    private int m_currentTest;                  //当前的测试
    /// <summary>
    /// Set in ShowArrangeArcLine and read by JudgeText and Finish to choose the success or failure
    /// path; RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;        //当前的测试是否是否正确

    /// <summary>
    /// Hidden value minus one, which is the child index for that value in the arc child lists;
    /// ArrangeArcLine uses it when it lays the arcs out again after a press.
    /// </summary>
    int m_correctArcIndex;                      //用于计数，方便调用数组
    /// <summary>
    /// Slot 0 holds the sum arc and slots 1 to 3 hold the addend arcs; the slot named by
    /// m_randomPositions is replaced by m_variableArcLine.
    /// </summary>
    List<GameObject> m_allArcLine = new List<GameObject>();           //放弧线的列表
    /// <summary>
    /// Numeric values in the same slot order as m_allArcLine, so m_randomPositions picks the hidden
    /// value from both lists.
    /// </summary>
    List<int> m_allArcLineText = new List<int>();              //放text的列表

    /// <summary>
    /// Child transforms of each arc instance, in hierarchy order; the code reads child k as the arc
    /// for the value k+1.
    /// </summary>
    List<Transform> m_variableArcLineIst = new List<Transform>();
    List<Transform> m_addendFirstIst = new List<Transform>();
    List<Transform> m_addendSecondIst = new List<Transform>();
    List<Transform> m_addendThirdIst = new List<Transform>();

    List<Transform> m_sumArcLineIst = new List<Transform>();
    List<GameObject> m_buttonIst = new List<GameObject>();

    /// <summary>
    /// Height of the active sum arc child; labels sit this far plus 0.4 above or below the line.
    /// </summary>
    float m_arcLineHigh;                           //弧线的高度

    private Color32 m_InitialColor = new Color32(51, 51, 51, 255);
    private Color32 m_ChangeColor = new Color32(51, 153, 255, 255); //需要改变的颜色

    /// <summary>
    /// One entry per question; InitGameVariables fills these, and they stay unchanged across redos,
    /// so a redo shows the same numbers again.
    /// </summary>
    int[] m_sums;                                //和
    int sumTemp;
    int[] m_addendFirsts;                        //加数第一个
    int[] m_addendSeconds;                       //加数第二个...
    int[] m_addendThirds;
    /// <summary>
    /// Which slot is hidden in each question: 0 is the sum, 1 to 3 are the addends.
    /// </summary>
    int[] m_randomPositions;                     //随机位置数组
    /// <summary>
    /// 0 keeps the arcs as built; 1 flips the whole arc group about the X axis and swaps the label
    /// sides.
    /// </summary>
    int[] m_turnOvers;                           //翻转数组

    /// <summary>
    /// Four distinct answer strings per question; ProduceRightButtonText may overwrite one entry
    /// with the correct value.
    /// </summary>
    List<string>[] m_btnTexts;                   //按钮上的文字

    /// <summary>
    /// Number of answer buttons, which is also the number of strings drawn per question.
    /// </summary>
    int m_buttonMax = 4;
    /// <summary>
    /// Exclusive upper bound of Random.Range, so sums run from 5 to 11.
    /// </summary>
    int m_maxResult = 12;                        //控制最大总和
    /// <summary>
    /// Question count per session; Finish divides by it to get the progress fraction.
    /// </summary>
    int m_maxTest = 7;                           //最大出题数量

    GameObject m_equationPrefab;
    GameObject m_rollingButtonPrefab;
    GameObject m_arcLinePrefab;
    GameObject m_rollingLinePrefab;
    GameObject m_blackDotPrefab;
    GameObject m_textMeshPrefab;
    private GameObject m_GroundPrefab;

    private GameObject m_Ground;
    private GameObject m_equation;
    GameObject m_rollingButton;
    GameObject m_arcLine;
    GameObject m_rollingLine;
    private GameObject m_textMesh;
    GameObject m_frontBlackDot;                 //for extra black dot
    GameObject m_endBlackDot;                   //for extra black dot
    /// <summary>
    /// World position of the line's "Mark" child; every arc and label is laid out from it.
    /// </summary>
    Vector3 m_zoreDot;                          //起点
    /// <summary>
    /// Right end of the sum arc, where the end dot is placed.
    /// </summary>
    Vector3 m_maxDot;                           //终点

    /// <summary>
    /// Parent objects for labels, buttons and arcs, so each group can be moved, faded or destroyed
    /// in one call.
    /// </summary>
    GameObject m_textMeshGroup;                 //归类
    GameObject m_rollingButtonGroup;
    GameObject m_arcLineGroup;
    /// <summary>
    /// True from the press until NewTest; while it is set, MouseActions and RedoCurrentTest return
    /// early.
    /// </summary>
    bool m_duringAnimation = false;

    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;


    static Dictionary<string, int> ckw;
    static Dictionary<string, int> ckx;

    private void Start()
    {
        // BuildCommonUI runs before any other step here; later code uses base fields such as
        // p_statusBar, p_player and p_assetBundle, which are set elsewhere.
        BuildCommonUI();

        m_currentTest = 0;

        // The order matters: fonts are set on the loaded prefabs, InitBackGround reads
        // m_currentLevel, InitGameVariables branches on that level, and BuildSectionUI uses the
        // arrays it fills.
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();

        BuildSectionUI();
    }

    /// <summary>
    /// Loads each prefab by name from the section's asset bundle; later Instantiate calls depend on
    /// all eight of these.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_equationPrefab = p_assetBundle.LoadAsset<GameObject>("Equation");
        m_rollingButtonPrefab = p_assetBundle.LoadAsset<GameObject>("RollingButton");
        m_arcLinePrefab = p_assetBundle.LoadAsset<GameObject>("ArcLine");
        m_rollingLinePrefab = p_assetBundle.LoadAsset<GameObject>("RollingLine");
        m_blackDotPrefab = p_assetBundle.LoadAsset<GameObject>("BlackDot");
        m_textMeshPrefab = p_assetBundle.LoadAsset<GameObject>("TextMesh");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("RollingEquationsGreedGround");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_1");
    }



    void InitAllfont()
    {
        // Changes the loaded prefab objects themselves, so every instance made later inherits the
        // font; a TextMesh needs the font's material on its MeshRenderer as well to draw the
        // glyphs.
        m_textMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_rollingButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_rollingButtonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_rollingLinePrefab.transform.Find("StartText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_rollingLinePrefab.transform.Find("StartText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Copies the prefab's sprite onto the scene object named "Background". If the prefab has a
    /// "Top" child, it also adds an overlay drawn at sorting order 90.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // Without a "Top" child, only a log line is written and no overlay is made.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // The overlay's centre sits half its height below local y 6, so its top edge lines up
            // with y 6 in the Background object's space.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /// <summary>
    /// Places the fixed scene parts: the status bar's top edge at y 6, the ground's bottom edge at
    /// y -6, and the equation at (-3, 3.5).
    /// </summary>
    void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        // Stored here rather than in InitGameVariables, which runs after this and branches on the
        // level.
        m_currentLevel = GameController.Instance.currentLevel;
        float marginY = 6;

        p_statusBar.transform.position = new Vector3(0, marginY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = new Vector3(1, 1, 1);
        // Adding the half-height to -6 puts the bottom of the ground sprite at y -6; later code
        // uses -6 plus the ground height as the ground's top.
        m_Ground.transform.position = new Vector3(0, -marginY + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_equation = Instantiate(m_equationPrefab);
        m_equation.transform.position = new Vector3(-3, 3.5f, 0);
        m_equation.name = "Equation";
    }

    /// <summary>
    /// Draws the sum, addends, hidden slot, flip flag and button texts for every question before
    /// the first one is built.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_sums = new int[m_maxTest];
        m_addendFirsts = new int[m_maxTest];
        m_addendSeconds = new int[m_maxTest];
        m_randomPositions = new int[m_maxTest];
        m_turnOvers = new int[m_maxTest];
        m_btnTexts = new List<string>[m_maxTest];
        bool isSame = false;

        if (m_currentLevel == 3)
        {
            m_addendThirds = new int[m_maxTest];
        }

        for (int i = 0; i < m_maxTest; i++)
        {
            //总和的随机赋初值
            isSame = true;
            // Redraws until the sum differs from the previous question's sum; only neighbours are
            // compared, so 7, 8, 7 is allowed but 7, 7 is not.
            while (isSame)
            {
                sumTemp = Random.Range(5, m_maxResult);
                if (i == 0)
                {
                    m_sums[i] = sumTemp;
                    isSame = false;
                }
                else if (i > 0 && m_sums[i - 1] != sumTemp)
                {
                    m_sums[i] = sumTemp;
                    isSame = false;
                }
            }

            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
            {
                // Random.Range excludes its upper bound, so the first addend runs from 1 to sum-2
                // and the second, sum minus the first, is at least 2; for example, sum 7 gives a
                // first addend from 1 to 5.
                m_addendFirsts[i] = Random.Range(1, m_sums[i] - 1);                        //加数的随机赋初值
                m_addendSeconds[i] = m_sums[i] - m_addendFirsts[i];
            }
            else if (m_currentLevel == 3)
            {
                // Three-addend case: the first runs from 1 to sum-3 and the second from 1 to
                // sum-first-1, so the third is at least 1. For sum 5 and first 2, the second is 1
                // or 2 and the third is 2 or 1.
                m_addendFirsts[i] = Random.Range(1, m_sums[i] - 2);
                m_addendSeconds[i] = Random.Range(1, m_sums[i] - m_addendFirsts[i]);
                m_addendThirds[i] = m_sums[i] - m_addendFirsts[i] - m_addendSeconds[i];
            }

            //位置数量的随机赋初值
            if (m_currentLevel == 0)
            {
                // Level 0 always hides the second addend, and level 1 always hides the first.
                m_randomPositions[i] = 2;
            }
            else if (m_currentLevel == 1)
            {
                m_randomPositions[i] = 1;
            }
            else if (m_currentLevel == 2)
            {
                // Level 2 draws the hidden slot from 0 to 2, which covers the sum or either
                // addend.
                m_randomPositions[i] = Random.Range(0, 3);
            }
            else if (m_currentLevel == 3)
            {
                // Level 3 draws from 0 to 3, so the third addend can also be hidden.
                m_randomPositions[i] = Random.Range(0, 4);
            }

            //翻转状态--0为正常   1为翻转
            m_turnOvers[i] = Random.Range(0, 2);

            //文本的随机赋初值
            m_btnTexts[i] = new List<string>();
            // Draws strings from 2 to the sum until four distinct ones are collected; since the
            // sum is at least 5, there are always at least four candidates (2 to 5), so the loop
            // ends.
            while (m_btnTexts[i].Count < m_buttonMax)
            {
                string temp = Random.Range(2, m_sums[i] + 1).ToString();

                if (m_btnTexts[i].Count == 0)
                {
                    m_btnTexts[i].Add(temp);
                }
                else
                {
                    // Set when the drawn string is already in the list; a repeat is dropped and
                    // another one is drawn.
                    bool isRight = false;
                    for (int j = 0; j < m_btnTexts[i].Count; j++)
                    {
                        if (temp == m_btnTexts[i][j])
                        {
                            isRight = true;
                        }
                    }
                    if (!isRight)
                    {
                        m_btnTexts[i].Add(temp);
                    }
                }

            }
        }
    }


    void InitPritAndAllDot()
    {

    }

    //自定义动态UI初始化
    protected override void BuildSectionUI()
    {
        // The player is placed standing on the ground at x -8 but hidden until Finish shows it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 15;

        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.transform.localPosition = new Vector3(-8, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.size.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);

        //需要放到列表中，方便点击做出判断
        m_allArcLineText.Add(m_sums[m_currentTest]);
        // Together with the sum added just above, this fills the list in the same slot order as
        // m_allArcLine, which ProduceRightButtonText relies on to read the correct answer.
        m_allArcLineText.Add(m_addendFirsts[m_currentTest]);
        m_allArcLineText.Add(m_addendSeconds[m_currentTest]);
        if (m_currentLevel == 3)
        {
            m_allArcLineText.Add(m_addendThirds[m_currentTest]);
        }

        // The order matters: the group's y comes from the rolling line, the arcs are parented
        // under the groups, and the dots need m_zoreDot, m_maxDot and the arc child lists.
        InitRollingLine();       //滚动线初始化
        InitGroup();
        InitArcLine();           //弧线初始化
        InitBlackDot();

        // Flips the arc group after the arcs are built; a rotation about X leaves every x
        // coordinate unchanged, so the label x positions that follow still match.
        JudgeArcLineState(); // gf 间半圆状态更新

        InitAllArcLineText(); // gf 弧线上文字更新

        if (m_equation)
        {
            m_equation.SetActive(true);
        }
        // Runs after m_allArcLineText is filled, because ProduceRightButtonText reads it.
        InitButton();            //按钮初始化

        // Must come after InitAllArcLineText, because it takes the hidden value's label from the
        // figures made there.
        ChangeSelectColor();
    }

    void InitGroup()
    {
        m_arcLineGroup = new GameObject("ArcLineGroup");
        // The arc group's origin shares the rolling line's y, so a flip about X mirrors the arcs
        // across that height.
        m_arcLineGroup.transform.position = new Vector3(0, m_rollingLine.transform.position.y, 0);
        m_rollingButtonGroup = new GameObject("RollingButtonGroup");
        // Buttons are laid out 3.5 units up; the text group stays at the origin, so label
        // positions are effectively world positions.
        m_rollingButtonGroup.transform.position = new Vector3(0, 3.5f, 0);
        m_textMeshGroup = new GameObject("TextMeshGroup");
        m_textMeshGroup.transform.position = Vector3.zero;
    }

    void InitRollingLine()
    {
        m_rollingLine = Instantiate(m_rollingLinePrefab);
        m_rollingLine.name = "RollingLine";
        // The line's "Mark" child sets the zero point that InitArcLine reads.
        m_rollingLine.transform.position = new Vector3(-7.5f, -1.5f, 0);
    }

    /// <summary>
    /// Places a dot at the right end of the highlighted part of the chain, and another at the end
    /// of the sum arc.
    /// </summary>
    void InitBlackDot()
    {
        //gf 展示时间半圆上的小点.......................................................................
        m_frontBlackDot = Instantiate(m_blackDotPrefab);
        if (m_randomPositions[m_currentTest] == 0)                     //和发生变化
        {
            m_frontBlackDot.transform.position = new Vector3(m_variableArcLineIst[4].GetComponent<Renderer>().bounds.size.x + m_zoreDot.x, m_zoreDot.y, m_zoreDot.z);
        }
        else if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)  //加数发生变化
        {
            if (m_randomPositions[m_currentTest] == 1)
            {
                m_frontBlackDot.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x, m_zoreDot.y, m_zoreDot.z);
            }
            else
            {
                m_frontBlackDot.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_variableArcLineIst[0].gameObject.GetComponent<Renderer>().bounds.size.x, m_zoreDot.y, m_zoreDot.z);
            }
        }
        else if (m_currentLevel == 3)
        {
            if (m_randomPositions[m_currentTest] == 1 || m_randomPositions[m_currentTest] == 2)
            {
                m_frontBlackDot.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x, m_zoreDot.y, m_zoreDot.z);
            }
            else
            {
                m_frontBlackDot.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_variableArcLineIst[0].gameObject.GetComponent<Renderer>().bounds.size.x, m_zoreDot.y, m_zoreDot.z);
            }
        }

        //gf 展示时间半圆末尾多出的的小点.......................................................................
        m_endBlackDot = Instantiate(m_blackDotPrefab);
        // The end dot is not parented to a group, so the flip leaves it alone; ClearALLTarget
        // destroys it separately.
        m_endBlackDot.transform.position = m_maxDot;

    }

    void InitButton()
    {
        // Done before the buttons are labelled, so one of the four always shows the correct value.
        ProduceRightButtonText();

        for (int i = 0; i < m_buttonMax; i++)
        {
            m_rollingButton = Instantiate(m_rollingButtonPrefab);
            m_rollingButton.transform.parent = m_rollingButtonGroup.transform;
            // OnMouseAction is what raises the enter/exit/down/up events that MouseActions
            // receives.
            m_rollingButton.AddComponent<OnMouseAction>();                        //为按钮添加脚本

            // The first button is placed at local x -1 and the rest at local zero; ArrangeTarget
            // then spaces them 2 apart, giving local x -1, 1, 3 and 5.
            if (i == 0)
            {
                m_rollingButton.transform.localPosition = new Vector3(-1, 0f, 0);
            }
            else
            {
                m_rollingButton.transform.localPosition = Vector3.zero;
            }

            m_rollingButton.transform.Find("Text").GetComponent<TextMesh>().text = m_btnTexts[m_currentTest][i];   //为按钮赋文字
            m_buttonIst.Add(m_rollingButton);       //放到列表中，方便重新部署
        }

        ArrangeTarget(m_buttonIst, 2);
    }

    void InitArcLine()
    {
        m_zoreDot = m_rollingLine.transform.Find("Mark").position;                 //取小方块的位置--即数轴的起点0点

        //放置于起点   
        m_sumArcLine = Instantiate(m_arcLinePrefab);
        m_sumArcLine.transform.position = m_zoreDot;
        // The sum arc is flipped about X, so it opens to the opposite side of the line from the
        // addend arcs.
        m_sumArcLine.transform.rotation = Quaternion.Euler(180, 0, 0);
        m_sumArcLine.name = "SumArcLine";
        m_sumArcLine.transform.parent = m_arcLineGroup.transform;
        foreach (Transform child in m_sumArcLine.transform)
        {
            m_sumArcLineIst.Add(child);
        }
        // Child index is the value minus one, so sum 7 turns on the seventh child; its width sets
        // m_maxDot.
        m_sumArcLineIst[m_sums[m_currentTest] - 1].gameObject.SetActive(true);
        m_maxDot = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.size.x, m_zoreDot.y, m_zoreDot.z);

        m_addendFirstArcLine = Instantiate(m_arcLinePrefab);
        m_addendFirstArcLine.transform.position = m_zoreDot;
        m_addendFirstArcLine.name = "AddendFirstArcLine";
        m_addendFirstArcLine.transform.parent = m_arcLineGroup.transform;
        foreach (Transform child in m_addendFirstArcLine.transform)
        {
            m_addendFirstIst.Add(child);
        }
        m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].gameObject.SetActive(true);

        // The second addend starts where the first ends: the zero x plus the width of the first
        // arc's active child.
        m_addendSecondArcLine = Instantiate(m_arcLinePrefab);
        //放到第一个的后面
        m_addendSecondArcLine.transform.position = new Vector3(m_zoreDot.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x, m_zoreDot.y, m_zoreDot.z);
        m_addendSecondArcLine.name = "AddendSecondArcLine";
        m_addendSecondArcLine.transform.parent = m_arcLineGroup.transform;
        foreach (Transform child in m_addendSecondArcLine.transform)
        {
            m_addendSecondIst.Add(child);
        }
        m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].gameObject.SetActive(true);

        // The third addend starts after the combined widths of the first two.
        if (m_currentLevel == 3)
        {
            m_addendThirdArcLine = Instantiate(m_arcLinePrefab);
            //放到第一个和第二个的后面
            m_addendThirdArcLine.transform.position = new Vector3(
                m_zoreDot.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x,
                m_zoreDot.y, m_zoreDot.z);
            m_addendThirdArcLine.name = "AddendThirdArcLine";
            m_addendThirdArcLine.transform.parent = m_arcLineGroup.transform;
            foreach (Transform child in m_addendThirdArcLine.transform)
            {
                m_addendThirdIst.Add(child);
            }
            m_addendThirdIst[m_addendThirds[m_currentTest] - 1].gameObject.SetActive(true);
        }

        //把对象放入列表中以方便变化
        m_allArcLine.Add(m_sumArcLine);
        // The order here fixes slot numbering: 0 sum, 1 first, 2 second, 3 third.
        m_allArcLine.Add(m_addendFirstArcLine);
        m_allArcLine.Add(m_addendSecondArcLine);
        if (m_currentLevel == 3) m_allArcLine.Add(m_addendThirdArcLine);


        // Copies the position and rotation of the arc it replaces, so a hidden sum keeps the sum
        // arc's flipped orientation.
        m_variableArcLine = Instantiate(m_arcLinePrefab);                       //变量的弧线要在数组转换之前
        m_variableArcLine.transform.position = m_allArcLine[m_randomPositions[m_currentTest]].transform.position;
        m_variableArcLine.transform.rotation = m_allArcLine[m_randomPositions[m_currentTest]].transform.rotation;
        m_variableArcLine.name = "VariableArcLine";
        // The whole real arc is hidden; it stays under the arc group, so ShowArrangeArcLine turns
        // it back on later.
        m_allArcLine[m_randomPositions[m_currentTest]].SetActive(false);                      //被替换的弧线先隐藏--然之后会被点击的颜色替换掉
        m_allArcLine[m_randomPositions[m_currentTest]] = m_variableArcLine;
        m_variableArcLine.transform.parent = m_arcLineGroup.transform;
        foreach (Transform child in m_variableArcLine.transform)
        {
            // Every child and its "Corner" part get the highlight colour, whichever child is
            // shown.
            child.Find("Corner").gameObject.GetComponent<SpriteRenderer>().color = m_ChangeColor;
            child.gameObject.GetComponent<SpriteRenderer>().color = m_ChangeColor;
            m_variableArcLineIst.Add(child);
        }
        if (m_randomPositions[m_currentTest] == 0)
        {
            m_variableArcLineIst[4].gameObject.SetActive(true);
        }
        else
        {
            m_variableArcLineIst[0].gameObject.SetActive(true);
        }

        //arcLine合并
        ArrangeArcLine(0);                                       //弧线的合并

        // Measured before JudgeArcLineState rotates the group; a flip about X keeps the height
        // unchanged anyway.
        m_arcLineHigh = m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.size.y;                        //弧线的高度
    }

    //gf  初始化弧线上的文字（及变动后弧线上文字的默认输出方式）
    private void InitAllArcLineText()
    {
        //gf 弧线上的文字**********************************************************************************
        //sum
        m_sumFigure = Instantiate(m_textMeshPrefab);
        // Every label shows its value with a leading "+" at font size 60; the "?" label gets the
        // highlight colour.
        m_sumFigure.GetComponent<TextMesh>().text = "+" + m_sums[m_currentTest].ToString();
        m_sumFigure.GetComponent<TextMesh>().fontSize = 60;
        m_sumFigure.transform.parent = m_textMeshGroup.transform;

        //第一个加数
        m_addendFirstFigure = Instantiate(m_textMeshPrefab);
        m_addendFirstFigure.GetComponent<TextMesh>().text = "+" + m_addendFirsts[m_currentTest].ToString();
        m_addendFirstFigure.GetComponent<TextMesh>().fontSize = 60;
        m_addendFirstFigure.transform.parent = m_textMeshGroup.transform;

        //第二个加数
        m_addendSecondFigure = Instantiate(m_textMeshPrefab);
        m_addendSecondFigure.GetComponent<TextMesh>().text = "+" + m_addendSeconds[m_currentTest].ToString();
        m_addendSecondFigure.GetComponent<TextMesh>().fontSize = 60;
        m_addendSecondFigure.transform.parent = m_textMeshGroup.transform;

        //第三个加数
        if (m_currentLevel == 3)
        {
            m_addendThirdFigure = Instantiate(m_textMeshPrefab);
            m_addendThirdFigure.GetComponent<TextMesh>().text = "+" + m_addendThirds[m_currentTest].ToString();
            m_addendThirdFigure.GetComponent<TextMesh>().fontSize = 60;
            m_addendThirdFigure.transform.parent = m_textMeshGroup.transform;
        }

        //需要被求出的"变量"运算式
        m_variableFigure = Instantiate(m_textMeshPrefab);
        m_variableFigure.GetComponent<TextMesh>().text = "+" + "?";
        m_variableFigure.GetComponent<TextMesh>().fontSize = 60;
        m_variableFigure.GetComponent<TextMesh>().color = m_ChangeColor;
        m_variableFigure.transform.parent = m_textMeshGroup.transform;

        // Unflipped, the sum label goes below the line and the addend labels above it; flipped,
        // the sides swap. Each label is centred over its arc using half the active child's width.
        if (m_turnOvers[m_currentTest] == 0)
        {
            if (m_randomPositions[m_currentTest] == 0)
            {
                m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                m_sumFigure.SetActive(false);
                m_variableFigure.transform.position = new Vector3(m_zoreDot.x + m_variableArcLineIst[4].gameObject.GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                if (m_currentLevel == 3)
                {
                    m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                }
            }
            else if (m_randomPositions[m_currentTest] == 1)
            {
                m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + -m_arcLineHigh - 0.4f, 0);
                m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendFirstFigure.SetActive(false);
                m_variableFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_variableArcLineIst[0].gameObject.GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                if (m_currentLevel == 3)
                {
                    m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                }
            }
            else if (m_randomPositions[m_currentTest] == 2)
            {
                m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + -m_arcLineHigh - 0.4f, 0);
                m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendSecondFigure.SetActive(false);
                m_variableFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_variableArcLineIst[0].gameObject.GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                if (m_currentLevel == 3)
                {
                    m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                }
            }
            else if (m_randomPositions[m_currentTest] == 3)
            {
                // Slot 3 is drawn only at level 3, so the "?" and the third label are placed only
                // inside the level check.
                m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + -m_arcLineHigh - 0.4f, 0);
                m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                if (m_currentLevel == 3)
                {
                    m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                    m_addendThirdFigure.SetActive(false);
                    m_variableFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_variableArcLineIst[0].gameObject.GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                }
            }
        }
        else if (m_turnOvers[m_currentTest] == 1)
        {
            // Same layout as the unflipped case, with every label on the opposite side of the
            // line.
            if (m_randomPositions[m_currentTest] == 0)
            {
                m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_sumFigure.SetActive(false);
                m_variableFigure.transform.position = new Vector3(m_zoreDot.x + m_variableArcLineIst[4].gameObject.GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                if (m_currentLevel == 3)
                {
                    m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                }
            }
            else if (m_randomPositions[m_currentTest] == 1)
            {
                m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                m_addendFirstFigure.SetActive(false);
                m_variableFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_variableArcLineIst[0].gameObject.GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                if (m_currentLevel == 3)
                {
                    m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                }
            }
            else if (m_randomPositions[m_currentTest] == 2)
            {
                m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                m_addendSecondFigure.SetActive(false);
                m_variableFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_variableArcLineIst[0].gameObject.GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                if (m_currentLevel == 3)
                {
                    m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                }
            }
            else if (m_randomPositions[m_currentTest] == 3)
            {
                m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
                m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                if (m_currentLevel == 3)
                {
                    m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                    m_addendThirdFigure.SetActive(false);
                    m_variableFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_variableArcLineIst[0].gameObject.GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
                }
            }
        }
    }

    /// <summary>
    /// Places each item a fixed distance to the right of the one before it, in world space; the
    /// first item keeps its position. For example, spacing 2 with the first item at x -1 puts the
    /// others at 1, 3 and 5.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float Objdistance)
    {
        // Starts at 1 because the first item is the anchor; an empty or single-item list leaves
        // everything unchanged.
        for (int i = 1; i < Ist.Count; i++)
        {
            Ist[i].transform.position = Ist[i - 1].transform.position + Objdistance * new Vector3(1, 0, 0);
        }
    }

    //gf 实现圆弧画线的连接展示
    void ArrangeArcLine(int variableArcLine)
    {
        m_allArcLine[0].transform.position = m_zoreDot;
        m_allArcLine[1].transform.position = m_zoreDot;
        if (m_randomPositions[m_currentTest] == 1)
        {
            m_allArcLine[2].transform.position = new Vector3(m_variableArcLineIst[variableArcLine].gameObject.GetComponent<Renderer>().bounds.size.x + m_zoreDot.x, m_zoreDot.y, m_zoreDot.z);
        }
        else
        {
            m_allArcLine[2].transform.position = new Vector3(m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x + m_zoreDot.x, m_zoreDot.y, m_zoreDot.z);
        }

        if (m_currentLevel == 3)
        {
            if (m_randomPositions[m_currentTest] == 1)
            {
                m_allArcLine[3].transform.position =
                    new Vector3(m_variableArcLineIst[variableArcLine].gameObject.GetComponent<Renderer>().bounds.size.x +
                        m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x + m_zoreDot.x, m_zoreDot.y, m_zoreDot.z);
            }
            else if (m_randomPositions[m_currentTest] == 2)
            {
                m_allArcLine[3].transform.position =
                    new Vector3(m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x +
                        m_variableArcLineIst[variableArcLine].gameObject.GetComponent<Renderer>().bounds.size.x + m_zoreDot.x, m_zoreDot.y, m_zoreDot.z);
            }
            else
            {
                m_allArcLine[3].transform.position =
                    new Vector3(m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x +
                        m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].gameObject.GetComponent<Renderer>().bounds.size.x + m_zoreDot.x, m_zoreDot.y, m_zoreDot.z);
            }
        }
    }

    /// <summary>
    /// Finds the real arc child and the label for the hidden slot, colours both with the highlight
    /// colour, and hides the arc child until the answer is given.
    /// </summary>
    void ChangeSelectColor()
    {
        if (m_randomPositions[m_currentTest] == 0)                               //替换弧线的选择
        {
            m_beReplacedArcLine = m_sumArcLineIst[m_sums[m_currentTest] - 1].gameObject;
            m_EndSelectFigure = m_sumFigure;
        }
        else if (m_randomPositions[m_currentTest] == 1)
        {
            m_beReplacedArcLine = m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].gameObject;
            m_EndSelectFigure = m_addendFirstFigure;
        }
        else if (m_randomPositions[m_currentTest] == 2)
        {
            m_beReplacedArcLine = m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].gameObject;
            m_EndSelectFigure = m_addendSecondFigure;
        }
        else if (m_randomPositions[m_currentTest] == 3)
        {
            m_beReplacedArcLine = m_addendThirdIst[m_addendThirds[m_currentTest] - 1].gameObject;
            m_EndSelectFigure = m_addendThirdFigure;
        }

        // The real arc is coloured now so that ShowArrangeArcLine reveals it already highlighted;
        // RightInvoke sets the colour back.
        m_beReplacedArcLine.transform.Find("Corner").gameObject.GetComponent<SpriteRenderer>().color = m_ChangeColor;
        m_beReplacedArcLine.GetComponent<SpriteRenderer>().color = m_ChangeColor;
        m_EndSelectFigure.GetComponent<TextMesh>().color = m_ChangeColor;
        // The label was already turned off in InitAllArcLineText; it is still the move target for
        // the chosen button.
        m_beReplacedArcLine.SetActive(false);
    }

    /// <summary>
    /// Mirrors the whole arc group when the question's flip flag is 1; a flag of 0 leaves the
    /// rotation as built.
    /// </summary>
    void JudgeArcLineState()      //绕X周的时间弧线为180°--圆弧需翻转
    {
        if (m_turnOvers[m_currentTest] == 0)
        {

        }
        else if (m_turnOvers[m_currentTest] == 1)
        {
            
            // The group is created fresh by InitGroup in every build, so the rotation does not
            // carry over from an earlier question or a redo.
            m_arcLineGroup.transform.rotation = Quaternion.Euler(180, 0, 0);
        }
    }

    /// <summary>
    /// Makes sure one of the stored button strings equals the hidden value by writing it into a
    /// random slot if it is missing.
    /// </summary>
    void ProduceRightButtonText()
    {
        bool isRight = false;
        
        if (m_btnTexts[m_currentTest]!=null)
        {
            for (int i = 0; i < m_btnTexts[m_currentTest].Count; i++)
            {
                // Compares text: the hidden value is read from m_allArcLineText at the hidden slot
                // and turned into a string, the same form as the button strings.
                if (m_allArcLineText[m_randomPositions[m_currentTest]].ToString() == m_btnTexts[m_currentTest][i])
                {
                    isRight = true;
                }
            }
            if (!isRight)
            {
                // If the answer is missing, none of the four strings equals it, so overwriting any
                // slot keeps them distinct; the change persists in m_btnTexts, so a redo finds it
                // already present.
                m_btnTexts[m_currentTest][Random.Range(0, m_buttonMax)] = m_allArcLineText[m_randomPositions[m_currentTest]].ToString();
            }
        }
        else
        {
            Debug.LogError("按钮的列表不存在！！！！");
        }
    }

    private void RedoCurrentTest()
    {
        // Ignored during the answer animation, so a question cannot be rebuilt in the middle of
        // the iTween chain.
        if (m_duringAnimation)
        {
            return;
        }

        m_currentTestIsCorrect = false;

        // m_currentTest is not advanced, so NewTest rebuilds the same question from the stored
        // arrays.
        NewTest();
    }

    //适配ipad点击方式
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet input: a press on a button marks it and shows its rim; releasing on the same
        // button commits the answer, and sliding off cancels it.
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                // Only cancels when the button being left is the one that was pressed.
                if (sender!=p_iOSConfirmButton && m_buttonName.transform.parent.name == "RollingButtonGroup" && m_IsClickButton==m_buttonName)
                {
                    m_IsClickButton = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }
                break;
            case "down":
                // The confirm button is handed back to the base through ChangeiOSConfirmButton; it
                // never becomes m_buttonName.
                if (sender == p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                }
                else if (m_buttonName.transform.parent.name == "RollingButtonGroup")
                {
                    m_IsClickButton = m_buttonName;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }
                break;
            case "up":
                // Commits only when the release comes from the button that got the press; the
                // steps after this match the desktop "down" case.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "RollingButtonGroup" && m_IsClickButton == m_buttonName)
                {
                    m_IsClickButton = null;
                    m_equation.SetActive(false);
                    m_duringAnimation = true;
                    m_buttonClickTraget = m_buttonName;
                    // Button text is one of the strings from m_btnTexts, so it parses as a whole
                    // number.
                    m_selectedNum = int.Parse(m_buttonClickTraget.transform.Find("Text").GetComponent<TextMesh>().text);               //取得按钮的文字，可以显示数字在数轴上

                    //点击后先把碰撞机制关掉
                    m_buttonClickTraget.GetComponent<BoxCollider2D>().enabled = false;

                    // Hides the other buttons before the reveal, so only the chosen number flies
                    // to the label.
                    HideBtn();
                    ShowArrangeArcLine();

                    // Flies the chosen button to just above the hidden label after a half-second
                    // pause; when it arrives, JudgeText runs on this object.
                    iTween.MoveTo(m_buttonClickTraget, iTween.Hash(
                           "x", m_EndSelectFigure.transform.position.x + 0.165f, "y", m_EndSelectFigure.transform.position.y + 0.8f,
                            "delay", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear,
                            "oncomplete", "JudgeText", "onCompleteTarget", gameObject));

                }
                break;
        }
    }


    /// <summary>
    /// Entry point for pointer events from the buttons and common UI: filters them, tracks the
    /// sender, and dispatches to the tablet or desktop handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Once an answer is committed, every event is dropped until NewTest clears the flag.
        if (m_duringAnimation)
        {
            return;
        }

        //base表示调用父类中的方法--即按钮
        base.MouseActions(sender, eventString);

        // p_blocked is checked after the base handler has already seen the event.
        if (p_blocked)
        {
            return;
        }

        //重新测试按钮--重开
        if (sender == p_redo && eventString == "down")
        {
            // Redo reacts to "down" only; execution still continues to the checks below.
            RedoCurrentTest();
        }

        // Children of the status bar are handled by the base alone.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        //gf 获得当前点击的对象
        if (sender!=p_iOSConfirmButton)  //额外加间的兼容
        {
            // The confirm button is left out so that the tablet path still knows which answer
            // button was pressed.
            m_buttonName = sender;
        }

        // Tablets need the two-step press and release, while the desktop commits on the first
        // press.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                // Hover shows or hides the button's "Rim" child; anything outside the button group
                // is ignored.
                case "enter":
                    if (m_buttonName.transform.parent.name == "RollingButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "RollingButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    break;
                // Pressing an answer button starts the whole answer sequence at once.
                case "down":
                    if (m_buttonName.transform.parent.name == "RollingButtonGroup")
                    {
                        // The flag is set before anything else runs, so the events fired while the
                        // answer animates are dropped.
                        m_equation.SetActive(false);
                        m_duringAnimation = true;
                        m_buttonClickTraget = m_buttonName;
                        m_selectedNum = int.Parse(m_buttonClickTraget.transform.Find("Text").GetComponent<TextMesh>().text);               //取得按钮的文字，可以显示数字在数轴上

                        //点击后先把碰撞机制关掉
                        m_buttonClickTraget.GetComponent<BoxCollider2D>().enabled = false;

                        HideBtn();
                        ShowArrangeArcLine();

                        // Uses m_EndSelectFigure from ChangeSelectColor; it is turned off but
                        // still has a valid position.
                        iTween.MoveTo(m_buttonClickTraget, iTween.Hash(
                               "x", m_EndSelectFigure.transform.position.x + 0.165f, "y", m_EndSelectFigure.transform.position.y + 0.8f,
                                "delay", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear,
                                "oncomplete", "JudgeText", "onCompleteTarget", gameObject));

                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Turns off every unchosen button; the chosen one loses its "Button" and "Rim" children, so
    /// only its number stays visible while it moves.
    /// </summary>
    void HideBtn()
    {
        for (int i = 0; i < m_buttonIst.Count; i++)
        {
            // Compared by reference with the clicked object stored just before this is called.
            if (m_buttonIst[i] != m_buttonClickTraget)
            {
                m_buttonIst[i].gameObject.SetActive(false);
            }
            else
            {
                m_buttonIst[i].transform.Find("Button").gameObject.SetActive(false);
                m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Puts the sum and addend labels back over the arcs once ArrangeArcLine has moved them, and
    /// keeps each label on its side of the line for the flip state.
    /// </summary>
    void ArrangeText()
    {
        // Uses the arc positions as they are now, so this must run after ArrangeArcLine.
        if (m_turnOvers[m_currentTest] == 0)
        {
            m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
            m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
            m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
            if (m_currentLevel == 3)
            {
                m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
            }
        }
        else
        {
            m_sumFigure.transform.position = new Vector3(m_zoreDot.x + m_sumArcLineIst[m_sums[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y + m_arcLineHigh + 0.4f, 0);
            m_addendFirstFigure.transform.position = new Vector3(m_allArcLine[1].transform.position.x + m_addendFirstIst[m_addendFirsts[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
            m_addendSecondFigure.transform.position = new Vector3(m_allArcLine[2].transform.position.x + m_addendSecondIst[m_addendSeconds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
            if (m_currentLevel == 3)
            {
                m_addendThirdFigure.transform.position = new Vector3(m_allArcLine[3].transform.position.x + m_addendThirdIst[m_addendThirds[m_currentTest] - 1].GetComponent<Renderer>().bounds.extents.x, m_zoreDot.y - m_arcLineHigh - 0.4f, 0);
            }
        }
    }


    /// <summary>
    /// Grades the choice, then reveals the real arc and label for the hidden slot and lays out the
    /// chain again with the answer's width.
    /// </summary>
    void ShowArrangeArcLine()
    {
        //如果和
        if (m_randomPositions[m_currentTest] == 0)
        {
            // For example, with sum 9 hidden and the button 9 chosen, the answer is correct and
            // m_correctArcIndex becomes 8.
            m_currentTestIsCorrect = m_selectedNum == m_sums[m_currentTest];
            m_correctArcIndex = m_sums[m_currentTest] - 1;
        }
        else if (m_randomPositions[m_currentTest] == 1)
        {
            m_currentTestIsCorrect = m_selectedNum == m_addendFirsts[m_currentTest];
            m_correctArcIndex = m_addendFirsts[m_currentTest] - 1;
        }
        else if (m_randomPositions[m_currentTest] == 2)
        {
            m_currentTestIsCorrect = m_selectedNum == m_addendSeconds[m_currentTest];
            m_correctArcIndex = m_addendSeconds[m_currentTest] - 1;
        }
        else if (m_randomPositions[m_currentTest] == 3)
        {
            m_currentTestIsCorrect = m_selectedNum == m_addendThirds[m_currentTest];
            m_correctArcIndex = m_addendThirds[m_currentTest] - 1;
        }

        // Turns on every direct child of both groups, including the real arc and label that were
        // hidden at build time.
        foreach (Transform child in m_arcLineGroup.transform)
        {
            child.gameObject.SetActive(true);
        }

        foreach (Transform child in m_textMeshGroup.transform)
        {
            child.gameObject.SetActive(true);
        }
        m_variableFigure.SetActive(false);
        m_variableArcLine.SetActive(false);
        m_frontBlackDot.SetActive(false);
        // The real arc child keeps the highlight colour that ChangeSelectColor gave it until
        // RightInvoke sets it back.
        m_beReplacedArcLine.SetActive(true);  //变成了其中的间的颜色，需求不一致
        // Passes the hidden value's child index, so the arcs after the hidden slot are placed from
        // the width of that child.
        ArrangeArcLine(m_correctArcIndex);
        ArrangeText();
    }

    /// <summary>
    /// Runs when the chosen button reaches the label. A correct choice drops into the label and
    /// shrinks; a wrong one turns red and falls to the ground.
    /// </summary>
    void JudgeText()
    {
        if (m_currentTestIsCorrect)
        {
            // Drops to the label's y over 1 second after a 0.5-second pause, with easeInBack;
            // RightInvoke runs when it lands.
            iTween.MoveTo(m_buttonClickTraget, iTween.Hash(
                "y", m_EndSelectFigure.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack,
                "oncomplete", "RightInvoke", "oncompletetarget", gameObject));

            iTween.ScaleTo(m_buttonClickTraget, iTween.Hash(
                "scale", new Vector3(0.6f, 0.6f, 0.6f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
        else
        {
            // The target y, -6 plus the ground height plus 0.3, is just above the top of the
            // ground, because the ground's bottom edge sits at -6.
            iTween.MoveTo(m_buttonClickTraget, iTween.Hash(
                "position", new Vector3(m_buttonClickTraget.transform.position.x, -6 + m_Ground.GetComponent<Renderer>().bounds.size.y + 0.3f, 0),
                "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "onstart", "ErrorColor", "onstarttarget", gameObject,
                "oncomplete", "ErrorInvoke", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Called by iTween when the fall starts, so the number turns red only once it begins to drop.
    /// </summary>
    void ErrorColor()
    {
        m_buttonClickTraget.transform.Find("Text").GetComponent<TextMesh>().color = Color.red;
    }

    /// <summary>
    /// Hides the button that landed, sets the revealed arc and label back to the normal colour, and
    /// moves the whole line picture up 2 units before fading it.
    /// </summary>
    void RightInvoke()
    {
        m_buttonClickTraget.SetActive(false);
        m_beReplacedArcLine.transform.Find("Corner").gameObject.GetComponent<SpriteRenderer>().color = m_InitialColor;
        m_beReplacedArcLine.GetComponent<SpriteRenderer>().color = m_InitialColor;
        m_EndSelectFigure.GetComponent<TextMesh>().color = m_InitialColor;

        // Every lift uses the same 0.5-second delay and 1-second duration, so the line, dots, arcs
        // and labels move as one.
        iTween.MoveBy(m_rollingLine, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveBy(m_frontBlackDot, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveBy(m_endBlackDot, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        if (m_turnOvers[m_currentTest] == 0)
        {
            iTween.MoveBy(m_arcLineGroup, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            // MoveBy works along the object's own axes by default, and the flipped group's y axis
            // points down, so -2 also lifts it.
            iTween.MoveBy(m_arcLineGroup, iTween.Hash("y", -2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }

        iTween.MoveBy(m_textMeshGroup, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        // The fades start at 1.5 seconds, just as the lift ends, and take the alpha down to 0.2.
        iTween.ColorTo(m_rollingLine, iTween.Hash("a", 0.2f, "time", 0.5f, "delay", 1.5f));
        iTween.ColorTo(m_frontBlackDot, iTween.Hash("a", 0.2f, "time", 0.5f, "delay", 1.5f));
        iTween.ColorTo(m_endBlackDot, iTween.Hash("a", 0.2f, "time", 0.5f, "delay", 1.5f));
        iTween.ColorTo(m_arcLineGroup, iTween.Hash("a", 0.2f, "time", 0.5f, "delay", 1.5f));
        // Only this fade calls Finish; it has the same timing as the other fades, so they all end
        // together.
        iTween.ColorTo(m_textMeshGroup, iTween.Hash("a", 0.2f, "time", 0.5f, "delay", 1.5f, "oncomplete", "Finish", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Lifts the picture just as RightInvoke does, but skips the fade and keeps the wrong button
    /// visible on the ground.
    /// </summary>
    void ErrorInvoke()
    {
        m_buttonClickTraget.SetActive(true);
        iTween.MoveBy(m_rollingLine, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveBy(m_frontBlackDot, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveBy(m_endBlackDot, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        if (m_turnOvers[m_currentTest] == 0)
        {
            iTween.MoveBy(m_arcLineGroup, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveBy(m_arcLineGroup, iTween.Hash("y", -2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
        // Finish is called when the text group's lift ends.
        iTween.MoveBy(m_textMeshGroup, iTween.Hash("y", 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Finish", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Last step of the answer chain: shows the player and reports a success with progress, or a
    /// failure with a marker.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            // Only a correct answer advances the question, so a wrong one leaves m_currentTest on
            // the same question.
            m_currentTest++;
            // Fraction of questions answered correctly; for example, after 3 of 7 it is about
            // 0.43.
            float percentage = (float)m_currentTest / (float)m_maxTest;
            //gg 选择了正确的数字，执行成功动画
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            //gg 选择了错误的数字，播出正确内容+没有进度
            UpdatePlayerOnSuccess();
            // The marker goes where the wrong button landed; FailedEffect copies that position.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Moves the middle marker onto the wrong button, which ErrorInvoke left on the ground.
    /// </summary>
    void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_buttonClickTraget.transform.position;
    }

    /// <summary>
    /// Destroys everything built for a question except the ground, background and equation, and
    /// empties the lists so the next build indexes from zero.
    /// </summary>
    void ClearALLTarget()
    {
        // The checks skip objects that were never created; the arcs, buttons and labels go with
        // their group parents.
        if (m_frontBlackDot != null)
        {
            Destroy(m_frontBlackDot);
        }
        if (m_endBlackDot != null)
        {
            Destroy(m_endBlackDot);
        }
        if (m_textMeshGroup != null)
        {
            Destroy(m_textMeshGroup);
        }
        if (m_rollingButtonGroup != null)
        {
            Destroy(m_rollingButtonGroup);
        }
        if (m_arcLineGroup != null)
        {
            Destroy(m_arcLineGroup);
        }
        if (m_rollingLine != null)
        {
            Destroy(m_rollingLine);
        }

        // The lists are emptied at once even though Destroy removes the objects only at the end of
        // the frame; the next build appends fresh children, and index value-1 is only right when
        // the lists start empty.
        m_addendFirstIst.Clear();
        m_addendSecondIst.Clear();
        m_addendThirdIst.Clear();
        m_sumArcLineIst.Clear();
        m_variableArcLineIst.Clear();
        m_allArcLine.Clear();
        m_allArcLineText.Clear();
        m_buttonIst.Clear();
    }


    /// <summary>
    /// Rebuilds the scene for the question at m_currentTest, after a redo or for the next question.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_selectedNum = 0;
        // Clearing this flag lets MouseActions accept input again, so it must be reset before the
        // new buttons appear.
        m_duringAnimation = false;

        // Uses the stored question data, so the numbers, hidden slot and flip all come from
        // InitGameVariables.
        BuildSectionUI();
    }
}
