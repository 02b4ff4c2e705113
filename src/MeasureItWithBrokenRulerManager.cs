/*
 * Runs a ruler-measuring subtraction exercise: each test shows an object of a generated length
 * above a broken ruler, and the player picks numbers on a button panel so that left minus right
 * equals that length. Start loads prefabs from p_assetBundle, patches their fonts, builds the
 * fixed scene and generates all m_maxTest tests at once into parallel arrays indexed by
 * m_currentTest. BuildSectionUI then lays out one test from those arrays, placing objects at named
 * anchor dots. A pick arrives through MouseActions or iOSMouseActions and starts a chain of iTween
 * oncomplete callbacks and Invoke timers that flies each operand onto the ruler, removes the
 * subtracted segments and judges the remaining result. Finish reports to the status bar, NewTest
 * destroys the per-test objects and rebuilds, and m_currentLevel (0 to 3) decides which operands
 * are fixed and which the player fills in.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;
using System;
using System.Reflection;

/// <summary>
/// All per-test state lives in fields shared by the callback chain; iTween oncomplete and Invoke
/// find their targets by method name on this gameObject, so renaming Hide, InvokeAI, ErrorReceipt,
/// ShowEqualResultText or any other callback breaks the chain without a compile error.
/// </summary>
public class MeasureItWithBrokenRulerManager : SectionManager
{
    #region SettingValues
    /// <summary>
    /// Prefab fields are filled by LoadAssetBundle and instantiated later; InitAllfont changes
    /// fonts on the loaded assets themselves, so every instance made afterwards carries the change.
    /// </summary>
    private GameObject m_DottedlinePrefab;                      //虚线预制体
    private GameObject m_RulersGroundPrefab;                    //尺子地平线 
    private GameObject m_FunctionGotPrefab;                     //点的位置
    private GameObject m_subYellowRulerPrefab;                  //尺子
    private GameObject m_SubBracketPrefab;                      //选择类括号
    private GameObject m_selectButtonPrefab;                    //按钮
    private GameObject m_fillPrefab;                            //选填方框
    private GameObject m_TextMeshPrefab;                        //文字预制体
    private GameObject m_SubSignPrefab;                         //减号预制
    private GameObject m_shearPrefab;                           //遮罩
    private GameObject m_MeasureTargetPrefab;                   //测量物体预制体父物体
    private GameObject m_MeasurePlatformPrefab;                 //测量木板

    /// <summary>
    /// Set by MoveText for the operand currently flying to the ruler; AfterMoveDrawLine and
    /// CorrectOffset act on it, and m_moveTextNum is its text parsed as an int, giving how many
    /// units the line end travels.
    /// </summary>
    private GameObject m_moveText;                              //移动的那个数字
    private int m_moveTextNum;                                  //移动物体的所代表的数值
    private GameObject m_moveTextTarget;                        //移动物体的目标
    /// <summary>
    /// Taken from the ruler's LineStartDot and LineEndDot children in MoveText; while m_IsLine is
    /// set, Update draws a segment between them every frame.
    /// </summary>
    private GameObject m_LineStartDot;                          //连结线起始点
    private GameObject m_LineEndDot;                            //连结线终点 
    private GameObject m_RulersGround;                          //尺子的实例对象
    private GameObject m_FunctionGot;                           //点位置
    private GameObject m_Dottedline;                            //虚线
    private GameObject m_dottedlineL;                           //虚线左侧点
    private GameObject m_dottedlineR;                           //虚线右侧点
    private GameObject m_MeasurePlatform;                       //测量幕布
    private GameObject m_MeasureTarget;                         //测量物体
    private GameObject m_ruler;                                 //尺子  
    private GameObject m_fill;                                  //填空
    private GameObject m_shear;                                 //遮罩
    private GameObject m_SubBracket;                            //括号
    /// <summary>
    /// Used only in level 3, where it stands in for the bracket and shows the single picked number.
    /// </summary>
    private GameObject m_FourShowTextMesh;                      //四块尺子运动的文字
    private GameObject m_ResultTextMesh;                        //结果显示
    private GameObject m_SubtrahendTextMesh;                    //减数
    private GameObject m_MinuendTextMesh;                       //被减数
    private GameObject m_SubSign;                               //减号
    private GameObject m_RightUnitText;                         //数值的单位1
    private GameObject m_RightResultText;                       //结果还是单位2
    private GameObject m_stratDotText;                          //尺子起始点文字
    /// <summary>
    /// Holds one entry of m_RulerJagIst chosen by the test's ruler length, not the ruler's
    /// RulerBackGround child; ErrorReceipt hides it and shows the full RulerBackGround before the
    /// ruler moves.
    /// </summary>
    private GameObject m_rulerBackGround;                       //尺子多余部分
    private GameObject m_rulerChild;                            //尺子起始点孩子
    private GameObject m_rulerJag;                              //小锯齿
    private GameObject m_selectButton;                          //选项按钮1
    private GameObject m_arrows;                                //选项按钮2
    private GameObject m_selectButtonManager;                   //选项按钮3
    private GameObject m_excessGroup;                           //将要去除的尺子
    /// <summary>
    /// ShowChild moves the left operand's segments into m_SubtrahendRulerGroup, then moves the
    /// first right-operand segments on into m_MinuendRulerGroup, which fades out, so only the
    /// difference stays in the subtrahend group.
    /// </summary>
    private GameObject m_SubtrahendRulerGroup;                  //减数尺子成组
    private GameObject m_MinuendRulerGroup;                     //被减数尺子成组
    private GameObject m_TextGroup;                             //文字分组
    /// <summary>
    /// Children of ButtonManager in hierarchy order; InitSelectButton indexes entries 0 through 9,
    /// so the button prefab needs at least ten of them.
    /// </summary>
    private List<Transform> m_selectButtonChildIst = new List<Transform>();     //分离出按钮副本
    private List<GameObject> m_FillIst = new List<GameObject>();                //填空词组
    /// <summary>
    /// Segment transforms under SubYellowRulerChild; ShowChild takes entries from index 0 upward,
    /// one per unit of each chosen operand.
    /// </summary>
    private List<Transform> m_RulerChildIst = new List<Transform>();            //尺子斑马线词组
    /// <summary>
    /// Indexed by the test's ruler length minus one to pick the piece that InitSubtrahendRuler
    /// activates.
    /// </summary>
    private List<Transform> m_RulerJagIst = new List<Transform>();              //小锯齿词组
    /// <summary>
    /// Filled in InitBackGround before InitGameVariables, whose random unit index is drawn from its
    /// count.
    /// </summary>
    private List<string> m_RulerUnitTypeIst = new List<string>();               //测量单位词组
    /// <summary>
    /// One child of the MeasureTarget prefab per unit, read with the same m_rulerUnits index as
    /// m_RulerUnitTypeIst, so the two lists are used in step.
    /// </summary>
    private List<GameObject> m_TargetTypeIst = new List<GameObject>();          //测量类型词组
    /// <summary>
    /// Children of the current unit's target, rebuilt each test; entry k is the object used for a
    /// target length of k + 2.
    /// </summary>
    private List<GameObject> m_TargetLengthIst = new List<GameObject>();        //测量长度词组

    #region//AssistDot
    /// <summary>
    /// Anchor children of the RulersFunctionGot instance, looked up once and repositioned every
    /// test; the other objects are placed from their world positions.
    /// </summary>
    private GameObject m_MoveGoalDot;                           //文字移动点
    private GameObject m_DottedLineGoalDot;                     //虚线
    private GameObject m_RulerGoalDot;                          //起始尺子原点
    private GameObject m_RulerSecondGoalDot;                    //出终极结果尺子运动点
    private GameObject m_PlatformGoalDot;                       //板子点
    private GameObject m_TargetGoalDot;                         //物体点
    private GameObject m_ButtonGoalDot;                         //按键显示点
    private GameObject m_WaitSelectGoalDot;                     //等待选择点
    private GameObject m_SelectButtonGoalDot;                   //选择按钮最终点
    private GameObject m_ResultGoalDot;                         //结果初始展示点
    private GameObject m_ResultJudgeGoalDot;                    //判断结果移动靠近点
    private GameObject m_dotEndGoal;                            //结束点
    #endregion//AssistDot

    #endregion//SettingValues

    #region//ColorValues
    private Color32 m_SetLineColor = new Color32(60, 120, 210, 255);    //回复初始蓝色
    private Color32 m_DottedLineColor = new Color32(51, 51, 51, 255);   //虚线黑色了 
    private Color32 m_TextColor = new Color32(51, 51, 51, 255);         //文字-黑色
    /// <summary>
    /// The blue shown once a result is revealed; 60, 120 and 210 out of 255 are about the 0.22,
    /// 0.47 and 0.82 float color given to m_ResultTextMesh.
    /// </summary>
    private Color32 m_ChangeDottedLineColor = new Color32(60, 120, 210, 255);  //虚线蓝色了
    #endregion//ColorValues

    #region//VariableValues
    private int m_fristNumber;                                  //减数
    private int m_secondNumber;                                 //被减数
    /// <summary>
    /// Half the RulerBackGround width minus 0.5, measured in InitSubtrahendRuler; ShowShear,
    /// ShowChild and MoveRemainder add or subtract it when placing things along the ruler. A half
    /// width of 5 gives 4.5.
    /// </summary>
    private float m_offset;                                     //坐标偏差            
    /// <summary>
    /// Left and right operands of the built subtraction; their difference is compared with the
    /// current m_objects entry. Levels 0 and 1 fix one side to m_rests, and level 3 keeps the right
    /// side at 0.
    /// </summary>
    private int m_SubtrahendselectedNum = 0;                    //减数
    private int m_MinuendselectedNum = 0;                       //被减数
    /// <summary>
    /// Length of every per-test array and the denominator of the pass rate reported in Finish.
    /// </summary>
    private int m_maxTest = 7;                                  //总测试次数
    /// <summary>
    /// Read from GameController: level 0 asks for the left operand, level 1 for the right, level 2
    /// for both in turn, and level 3 for a single number.
    /// </summary>
    private int m_currentLevel = 0;                             //当前所进行关卡
    /// <summary>
    /// Advances only on a correct answer in Finish, so a wrong answer or a redo rebuilds the same
    /// generated test.
    /// </summary>
    private int m_currentTest = 0;                              //当前的测试 
    private bool m_currentTestIsCorrect;                        //当前的测试成功标识 
    /// <summary>
    /// Bound for the generated numbers: m_objects falls in 2 to 5, and in levels 0 and 1 no operand
    /// exceeds 9.
    /// </summary>
    private int m_maxResult = 10;                               //减数加被减数的终极上限
    /// <summary>
    /// Per-test target length, the difference the player must produce; it also picks the measured
    /// object and spaces the dotted line.
    /// </summary>
    private int[] m_objects;                                    //减数
    /// <summary>
    /// Per-test fixed operand for levels 0 and 1; levels 2 and 3 leave it at 0.
    /// </summary>
    private int[] m_rests;                                      //被减数
    /// <summary>
    /// Per-test index into m_RulerUnitTypeIst and m_TargetTypeIst.
    /// </summary>
    private int[] m_rulerUnits;                                 //尺子的类型
    /// <summary>
    /// Per-test length of the visible ruler piece, at least 1; it selects the jag piece, shifts
    /// StartDotText and in level 2 sets the lowest button that can be picked.
    /// </summary>
    private int[] m_rulerLength;                                //尺子的长度
    private int rulerUnitTemp;                                  //尺子单位变量
    private int restsTemp;                                      //剩余变量
    private int objectTemp;                                     //数值变量
    private int rulerLengthTemp;                                //尺子的长度变量
    #endregion

    #region//Vector&&TExture
    private VectorLine m_line;                                  //线段
    private List<VectorLine> m_listLines = new List<VectorLine>();  //线段数组
    /// <summary>
    /// Two-point buffer that SetLine overwrites each frame before building the line.
    /// </summary>
    private List<Vector2> m_linePos = new List<Vector2> { Vector2.zero, Vector2.zero }; //线段点位
    #endregion

    #region//BoolSetting
    /// <summary>
    /// True while the left operand is animating and false once MinuStartMove starts the right one;
    /// AfterMoveDrawLine, CorrectOffset and ShowChild branch on it, and NewTest restores it.
    /// </summary>
    private bool m_IsMoveSub = true;                            //物体是否在移动
    /// <summary>
    /// Set in level 2 once the right operand is picked too; InvokeAI, ShowEqualResultText and
    /// ClickEvent then treat level 2 like levels 0 and 1.
    /// </summary>
    private bool m_IsAccomplish;                                //是否完成移动
    /// <summary>
    /// In level 2, false while the left slot is being filled and true for the right; the pick
    /// handlers choose where to store the parsed number by it.
    /// </summary>
    private bool m_IsMinuend;                                   //是否开启被减检测
    private bool m_IsLine;                                      //是否连线
    /// <summary>
    /// While true, MouseActions drops all input and RedoCurrentTest does nothing; it is set when
    /// the operands are complete and cleared by ErrorReceipt on a rejected pair or by NewTest.
    /// </summary>
    private bool m_duringAnimation = false;                     //是否播放动画了
    private bool m_isRefresh = true;                            //交互状态
    /// <summary>
    /// Locks the panel after a pick so a second pick cannot start another chain; cleared for the
    /// second pick in level 2, on a rejected pair and in NewTest.
    /// </summary>
    private bool m_IsTwoClick;                                  //是否连按了
    #endregion//BoolSetting 

    #region//Other
    /// <summary>
    /// The button picked last; Hide, InvokeAI and ClickAndStartAI read its Button, Rim and Number
    /// children.
    /// </summary>
    private GameObject m_buttonName;                            //当前填入的字
    /// <summary>
    /// On tablets, the button that received "down"; an "up" is accepted only on this same button.
    /// </summary>
    private GameObject m_IsClickButton;                         //按下的那个按钮
    private float m_targetborderX;                              //物体表格大小
    private float m_targetborderY;                              //物体表格高度
    private GameObject m_BackGroundPrefab;                      //背景图片预制体
    private GameObject m_BackGround;                            //背景图片名
    private GameObject m_BackGroundTop;                         //背景图片的顶部ui
    #endregion//Other

    /// <summary>
    /// m_currentTest is reset first because InitPritAndAllDot looks up the anchor dots only for
    /// test 0. Prefabs must be loaded before InitAllfont edits them, InitBackGround fills the unit
    /// list that InitGameVariables draws from, and BuildSectionUI needs the RulersGround and
    /// FunctionGot instances made in InitBackGround.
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
    /// Each asset is looked up by name in p_assetBundle; a name the bundle lacks leaves its field
    /// null, and the failure surfaces later at first use.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // text
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("RulerTextMesh");
        m_SubSignPrefab = p_assetBundle.LoadAsset<GameObject>("Sub");
        // object
        m_RulersGroundPrefab = p_assetBundle.LoadAsset<GameObject>("RulersGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("RulersFunctionGot");
        m_subYellowRulerPrefab = p_assetBundle.LoadAsset<GameObject>("SubYellowRuler");
        m_SubBracketPrefab = p_assetBundle.LoadAsset<GameObject>("SubBracket");
        m_selectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("SelectButton");
        m_fillPrefab = p_assetBundle.LoadAsset<GameObject>("Fill");
        m_shearPrefab = p_assetBundle.LoadAsset<GameObject>("Shear");
        m_DottedlinePrefab = p_assetBundle.LoadAsset<GameObject>("Dottedline");
        m_MeasurePlatformPrefab = p_assetBundle.LoadAsset<GameObject>("MeasurePlatform");
        m_MeasureTargetPrefab = p_assetBundle.LoadAsset<GameObject>("MeasureTarget");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_3");
    }

    /// <summary>
    /// Gives each TextMesh that shows digits or unit names the default Chinese font and that font's
    /// material, since a TextMesh draws glyphs from its font texture through that material; the
    /// shared text prefab also gets sorting order 10.
    /// </summary>
    void InitAllfont()
    {
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TextMeshPrefab.GetComponent<SetSortingOrder>().sortingOrder = 10;
        // Patches the Number text of every button under ButtonManager in the prefab, so all
        // instantiated panels inherit the font.
        foreach (Transform child in m_selectButtonPrefab.transform.Find("ButtonManager"))
        {
            child.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            child.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        m_subYellowRulerPrefab.transform.Find("StartDotText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_subYellowRulerPrefab.transform.Find("StartDotText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_SubBracketPrefab.transform.Find("SubtrahendText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SubBracketPrefab.transform.Find("SubtrahendText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_SubBracketPrefab.transform.Find("MinuendText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SubBracketPrefab.transform.Find("MinuendText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    //更换背景
    void ChangeBackGround(GameObject BG)
    {
        // Expects a scene object named Background and copies the prefab's sprite onto it at
        // sorting order 0, beneath everything else.
        m_BackGround = GameObject.Find("Background"); //BG为背景图片预制体
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite; //把背景图片传过来
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // If the background prefab has a Top child, its sprite becomes a new object parented to
        // the background at sorting order 90, above the play objects, placed at local y 6 minus
        // its half height.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;

            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - (m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y), 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }

    }

    void InitBackGround()
    {
        // The status bar is placed so its upper edge sits at y 6, the same height used for the
        // background top.
        ChangeBackGround(m_BackGroundPrefab);
        float offset = 6.0f;
        p_statusBar.transform.position = new Vector3(0, offset - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        // Collects one child per unit from the MeasureTarget prefab; FindTargetTypeAndLength later
        // picks from these by unit index.
        foreach (Transform child in m_MeasureTargetPrefab.transform)
        {
            m_TargetTypeIst.Add(child.gameObject);
        }

        // The ground is stretched 16 times wide and centered half its height above y -6, so its
        // lower edge sits at -6.
        m_RulersGround = Instantiate(m_RulersGroundPrefab);
        m_RulersGround.name = "RulersGround";
        m_RulersGround.transform.localScale = new Vector3(16f, 1f, 1f);
        m_RulersGround.transform.position = new Vector3(0, -6.0f + m_RulersGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;

        m_targetborderX = m_subYellowRulerPrefab.transform.Find("SubYellowRulerChild/1").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetborderY = m_subYellowRulerPrefab.transform.Find("SubYellowRulerChild/1").GetComponent<SpriteRenderer>().bounds.size.y;


        #region//ChangeText
        // The position in this list is the unit index stored in m_rulerUnits, and the same index
        // is used on m_TargetTypeIst.
        m_RulerUnitTypeIst.Add("厘米");
        m_RulerUnitTypeIst.Add("寸");
        m_RulerUnitTypeIst.Add("分米");
        m_RulerUnitTypeIst.Add("尺");
        m_RulerUnitTypeIst.Add("米");
        #endregion
    }

    /// <summary>
    /// Generates every test up front. Each value drawn in a loop is redrawn while it equals the
    /// previous test's value, and test 0 keeps its first draw. Per level the draws depend on each
    /// other: the fixed operand depends on the target, and the ruler length on both.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_objects = new int[m_maxTest];
        m_rulerUnits = new int[m_maxTest];
        m_rulerLength = new int[m_maxTest];
        m_rests = new int[m_maxTest];

        bool outerLengthBool = false;
        bool innerObjectBool = false;
        bool innerUnitBool = false;
        bool innerRestsBool = false;

        for (int i = 0; i < m_maxTest; i++)
        { 
            #region//InitUnit
            innerUnitBool = true;
            while (innerUnitBool)
            {
                // Random.Range with ints excludes the upper bound, so this gives 0 to one less
                // than the number of units.
                rulerUnitTemp = UnityEngine.Random.Range(0, m_RulerUnitTypeIst.Count);

                if (i == 0)
                {
                    m_rulerUnits[i] = rulerUnitTemp;
                    innerUnitBool = false;
                }
                else if (i > 0 && m_rulerUnits[i - 1] != rulerUnitTemp)
                {
                    m_rulerUnits[i] = rulerUnitTemp;
                    innerUnitBool = false;
                }
            }
            #endregion//InitUnit
            
            #region//InitObject
            innerObjectBool = true;
            
            while (innerObjectBool)
            {
                // With m_maxResult 10 this is Range(2, 6), so targets run from 2 to 5;
                // FindTargetTypeAndLength relies on the minimum of 2.
                objectTemp = UnityEngine.Random.Range(2, (m_maxResult / 2) + 1);

                if (i == 0)
                {
                    m_objects[i] = objectTemp;
                    innerObjectBool = false;
                }
                else if (i > 0 && m_objects[i - 1] != objectTemp)
                {
                    m_objects[i] = objectTemp;
                    innerObjectBool = false;
                }
            }
            #endregion//InitObject
        
            #region//InitRests
            if (m_currentLevel == 0)
            {
                innerRestsBool = true;

                while (innerRestsBool)
                {
                    // Level 0 fixes the right operand: Range(1, 10 - target) gives 1 to 9 -
                    // target, so with a target of 3 the rest is 1 to 6 and the expected left
                    // answer, target + rest, stays at most 9.
                    restsTemp = UnityEngine.Random.Range(1, m_maxResult - m_objects[i]);

                    if (i == 0)
                    {
                        m_rests[i] = restsTemp;
                        innerRestsBool = false;
                    }
                    else if (i > 0 && m_rests[i - 1] != restsTemp)
                    {
                        m_rests[i] = restsTemp;
                        innerRestsBool = false;
                    }
                }
            }
            else if (m_currentLevel == 1)
            {
                innerRestsBool = true;

                while (innerRestsBool)
                {
                    // Level 1 fixes the left operand: target + 1 to 9, so with a target of 4 the
                    // rest is 5 to 9 and the expected right answer, rest - target, is at least 1.
                    restsTemp = UnityEngine.Random.Range(m_objects[i] + 1, m_maxResult);

                    if (i == 0)
                    {
                        m_rests[i] = restsTemp;
                        innerRestsBool = false;
                    }
                    else if (i > 0 && m_rests[i - 1] != restsTemp)
                    {
                        m_rests[i] = restsTemp;
                        innerRestsBool = false;
                    }
                }
            }
            #endregion//InitRests

            #region//OuterLength
            if (m_currentLevel == 0)
            {
                // With a rest of 1 the only length in range is 1, so it is assigned directly
                // instead of through the loop that rejects the previous length, which could not
                // exit if that length was also 1.
                if (m_rests[i] == 1)
                {
                    m_rulerLength[i] = 1;
                }
                else
                {
                    outerLengthBool = true;

                    while (outerLengthBool)
                    {
                        // Length runs from 1 to the rest; with a rest of 4 it is 1 to 4.
                        rulerLengthTemp = UnityEngine.Random.Range(1, m_rests[i] + 1);

                        if (i == 0)
                        {
                            m_rulerLength[i] = rulerLengthTemp;
                            outerLengthBool = false;
                        }
                        else if (i > 0 && m_rulerLength[i - 1] != rulerLengthTemp)
                        {
                            m_rulerLength[i] = rulerLengthTemp;
                            outerLengthBool = false;
                        }
                    }
                }
            }
            else if (m_currentLevel == 1)
            {
                // Same as level 0 but bounded by the expected right answer, rest - target; a
                // difference of 1 forces length 1 for the same reason.
                if (m_rests[i] - m_objects[i] == 1)
                {
                    m_rulerLength[i] = 1;
                }
                else
                {
                    outerLengthBool = true;

                    while (outerLengthBool)
                    {
                        rulerLengthTemp = UnityEngine.Random.Range(1, (m_rests[i] - m_objects[i]) + 1);

                        if (i == 0)
                        {
                            m_rulerLength[i] = rulerLengthTemp;
                            outerLengthBool = false;
                        }
                        else if (i > 0 && m_rulerLength[i - 1] != rulerLengthTemp)
                        {
                            m_rulerLength[i] = rulerLengthTemp;
                            outerLengthBool = false;
                        }
                    }
                }
            }
            else if (m_currentLevel == 2 || m_currentLevel == 3)
            {
                outerLengthBool = true;

                while (outerLengthBool)
                {
                    // Levels 2 and 3 have no fixed operand, so the length is bounded by 9 -
                    // target; a target of 5 gives 1 to 4.
                    rulerLengthTemp = UnityEngine.Random.Range(1, (9 - m_objects[i]) + 1);

                    if (i == 0)
                    {
                        m_rulerLength[i] = rulerLengthTemp;
                        outerLengthBool = false;
                    }
                    else if (i > 0 && m_rulerLength[i - 1] != rulerLengthTemp)
                    {
                        m_rulerLength[i] = rulerLengthTemp;
                        outerLengthBool = false;
                    }
                }
            }
            #endregion
        }
    }


    /// <summary>
    /// The FunctionGot instance survives between tests, so its anchor children are looked up only
    /// for test 0; their positions are applied on every call.
    /// </summary>
    void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            #region//BaseDot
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
            #endregion
        }

        #region//DotPos
        // FunctionGot sits at the origin, so these local offsets set where the dotted line, ruler,
        // platform, target, panel and result texts appear vertically.
        m_DottedLineGoalDot.transform.localPosition = new Vector3(0f, -4.5f, 0f);
        m_RulerGoalDot.transform.localPosition = new Vector3(0f, -2.5f, 0f);
        m_RulerSecondGoalDot.transform.localPosition = new Vector3(0f, -4f, 0f);
        m_PlatformGoalDot.transform.localPosition = new Vector3(0f, -1.5f, 0f);
        m_TargetGoalDot.transform.localPosition = new Vector3(0f, -1.35f, 0f);
        m_ButtonGoalDot.transform.localPosition = new Vector3(0f, 3.5f, 0f);
        m_WaitSelectGoalDot.transform.localPosition = new Vector3(0f, 3f, 0f);
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(0f, 4.5f, 0f);
        m_ResultGoalDot.transform.localPosition = new Vector3(0f, 1.2f, 0f);
        m_ResultJudgeGoalDot.transform.localPosition = new Vector3(0f, 1.8f, 0f);
        #endregion
    }


    #region//SpawnSet
    /// <summary>
    /// Order matters: the anchor dots must be placed before anything positions from them, InitGroup
    /// creates m_TextGroup for the right-side texts, and InitSelectButton creates the bracket that
    /// InitExtraDate parents the fill boxes to.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_isRefresh = true;

        // The player is prepared and hidden here; Finish shows it again when the test ends.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2.85f);
        p_player.gameObject.SetActive(false);
        p_player.transform.position = new Vector3(-7.5f, m_RulersGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0.0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        InitPritAndAllDot();
        InitGroup();
        InitDottedline();
        InitPlatform();
        InitTraget();
        InitSubtrahendRuler();
        InitSelectButton();
        InitExtraDate();
        InitShear();
        // Right-side unit name and target value, placed at the result anchor (the unit 0.95 to the
        // right) and kept hidden until ShowRightText fades them in; both sit under m_TextGroup, so
        // destroying that group removes them.
        InitTargetText(ref m_RightUnitText, m_ResultGoalDot.transform.position + new Vector3(0.95f, -0.05f, 0f), m_RulerUnitTypeIst[m_rulerUnits[m_currentTest]], new Color32(51, 51, 51, 255));
        m_RightUnitText.SetActive(false);
        m_RightUnitText.GetComponent<TextMesh>().fontSize = 45;
        InitTargetText(ref m_RightResultText, m_ResultGoalDot.transform.position, m_objects[m_currentTest].ToString(), new Color32(51, 51, 51, 255));
        m_RightResultText.SetActive(false);
    }
    //放置Group
    void InitGroup()
    {
        // All three ruler groups start at x 0 on the ruler's height; MoveRemainder later sets the
        // subtrahend group's x absolutely.
        m_excessGroup = new GameObject("ExcessGroup");
        m_excessGroup.transform.position = new Vector3(0f, m_RulerGoalDot.transform.position.y, 0f);

        m_SubtrahendRulerGroup = new GameObject("SubtrahendRulerGroup");
        m_SubtrahendRulerGroup.transform.position = new Vector3(0f, m_RulerGoalDot.transform.position.y, 0f);

        m_MinuendRulerGroup = new GameObject("MinuendRulerGroup");
        m_MinuendRulerGroup.transform.position = new Vector3(0f, m_RulerGoalDot.transform.position.y, 0f);

        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }

    //放置物体
    GameObject FindTargetTypeAndLength()
    {
        // Appends the current unit's children to m_TargetLengthIst, which ClearALLTarget empties
        // between tests; otherwise the list would keep growing and the index below would still
        // land in an earlier test's entries.
        foreach (Transform child in m_TargetTypeIst[m_rulerUnits[m_currentTest]].transform)
        {
            m_TargetLengthIst.Add(child.gameObject);
        }

        // Targets start at 2, so a target of 4 takes entry 2, the third child.
        return m_TargetLengthIst[m_objects[m_currentTest] - 2];
    }

    void InitTraget()
    {
        // Instantiates a copy of a child taken from the prefab asset, placed at the target anchor.
        m_MeasureTarget = Instantiate(FindTargetTypeAndLength());
        m_MeasureTarget.name = "MeasureTarget";
        m_MeasureTarget.transform.position = m_TargetGoalDot.transform.position;
    }

    //放置虚线
    void InitDottedline()
    {
        m_Dottedline = Instantiate(m_DottedlinePrefab);
        m_Dottedline.transform.position = m_DottedLineGoalDot.transform.position;
        m_Dottedline.name = "Dottedline";
        m_dottedlineR = m_Dottedline.transform.Find("dottedlineR").gameObject;
        m_dottedlineL = m_Dottedline.transform.Find("dottedlineL").gameObject;
        // The two ends sit at minus and plus half the target, so a target of 5 puts them at -2.5
        // and 2.5, five units apart; dividing by 2f keeps odd targets from truncating.
        m_dottedlineL.transform.localPosition = new Vector3(-m_objects[m_currentTest] / 2f, 0f, 0f);
        m_dottedlineR.transform.localPosition = new Vector3(m_objects[m_currentTest] / 2f, 0f, 0f);
        m_dottedlineL.GetComponent<SpriteRenderer>().color = m_DottedLineColor;
        m_dottedlineR.GetComponent<SpriteRenderer>().color = m_DottedLineColor;
    }

    //放置幕布
    void InitPlatform()
    {
        m_MeasurePlatform = Instantiate(m_MeasurePlatformPrefab);
        m_MeasurePlatform.name = "MeasurePlatform";
        m_MeasurePlatform.transform.position = m_PlatformGoalDot.transform.position;
    }

    //放置尺子
    void InitSubtrahendRuler()
    {
        m_ruler = Instantiate(m_subYellowRulerPrefab);

        m_rulerChild = m_ruler.transform.Find("SubYellowRulerChild").gameObject;
        m_rulerJag = m_ruler.transform.Find("SubYellowRulerJag").gameObject;
        // Integer Range(0, 5) starts the ruler at an x of 0 to 4; RulerClamp then keeps it inside
        // the screen every frame.
        m_ruler.transform.position = new Vector3(UnityEngine.Random.Range(0, 5), m_RulerGoalDot.transform.position.y, 0);

        // With loadFromAssembly set, the Measurement_MouseMove type comes from an assembly loaded
        // from the bytes of a TextAsset named after the current unit; otherwise it is resolved by
        // name through Type.GetType.
        if (ResourceManager.Instance.loadFromAssembly == true)
        {
            string unitname = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
            TextAsset i_TextAsset = p_assetBundle.LoadAsset<TextAsset>(unitname);
            Assembly tmpAssembly = Assembly.Load(i_TextAsset.bytes);
            m_ruler.AddComponent(tmpAssembly.GetType("Measurement_MouseMove"));
        }
        else
            m_ruler.AddComponent(Type.GetType("Measurement_MouseMove"));

        // The drag component gets bounds 0.58 below and above the ruler's starting height.
        m_ruler.GetComponent<Measurement_MouseMove>().Min = m_ruler.transform.position.y - 0.58f;
        m_ruler.GetComponent<Measurement_MouseMove>().Max = m_ruler.transform.position.y + 0.58f;

        m_ruler.name = "Ruler";

        // Used as the distance from the ruler's center to the first unit along it when placing the
        // sign, mask and remaining segments.
        m_offset = m_ruler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x - 0.5F;

        foreach (Transform child in m_rulerChild.transform)
        {
            m_RulerChildIst.Add(child);
        }

        foreach (Transform child in m_rulerJag.transform)
        {
            m_RulerJagIst.Add(child);
        }

        #region//ChangeText
        m_stratDotText = m_ruler.transform.Find("StartDotText").gameObject;
        m_stratDotText.GetComponent<TextMesh>().text = m_RulerUnitTypeIst[m_rulerUnits[m_currentTest]];
        // The start label shows the unit name and is shifted right by one unit per ruler length,
        // so a length of 3 moves it 3 units.
        m_stratDotText.transform.localPosition = new Vector3(m_stratDotText.transform.transform.localPosition.x + m_rulerLength[m_currentTest] * 1, m_stratDotText.transform.transform.localPosition.y, m_stratDotText.transform.transform.localPosition.z);
        #endregion

        #region//NeedCut
        // A length of 3 activates jag entry 2, the third piece.
        m_rulerBackGround = m_RulerJagIst[m_rulerLength[m_currentTest] - 1].gameObject;
        m_rulerBackGround.SetActive(true);
        #endregion
    }

    //放置按钮
    void InitSelectButton()
    {
        // Levels 0 to 2 show a bracket with left and right slots that fades in from transparent;
        // level 3 instead gets a hidden single text at the waiting anchor.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            m_SubBracket = Instantiate(m_SubBracketPrefab);
            m_SubBracket.transform.position = m_WaitSelectGoalDot.transform.position;
            m_SubBracket.name = "Bracket";
            iTween.ColorFrom(m_SubBracket, iTween.Hash("a",0,"time",0.5f));
        }
        else
        {

            m_FourShowTextMesh = Instantiate(m_TextMeshPrefab);
            m_FourShowTextMesh.SetActive(false);
            m_FourShowTextMesh.transform.position = m_WaitSelectGoalDot.transform.position;
            m_FourShowTextMesh.name = "FourTextMesh";
        }

        // The fixed operand is written into its slot up front: level 0 fixes the right slot and
        // level 1 the left one.
        if (m_currentLevel == 0)
        {
            m_SubBracket.transform.Find("MinuendText").GetComponent<TextMesh>().text = m_rests[m_currentTest].ToString();
        }
        else if (m_currentLevel == 1)
        {
            m_SubBracket.transform.Find("SubtrahendText").GetComponent<TextMesh>().text = m_rests[m_currentTest].ToString();
        }

        m_selectButton = Instantiate(m_selectButtonPrefab);
        m_selectButton.transform.position = m_SelectButtonGoalDot.transform.position;
        m_selectButton.name = "SelectButton";

        m_arrows = m_selectButton.transform.Find("Arrows").gameObject;
        m_selectButtonManager = m_selectButton.transform.Find("ButtonManager").gameObject;

        // Every button is set to half alpha at once (time 0); the level branches below raise the
        // usable ones to full alpha.
        foreach (Transform child in m_selectButtonManager.transform)
        {
            iTween.ColorTo(child.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            child.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            m_selectButtonChildIst.Add(child);
        }

        // The arrow's x marks the slot being filled: -1 for the left, 1 for the right and 0 for
        // level 3's single number. Levels 0, 1 and 3 make all ten buttons opaque and add a
        // collider and OnMouseAction only where missing.
        if (m_currentLevel == 0)
        {
            m_arrows.transform.localPosition = new Vector3(-1f, -0.5f, 0f);

            for (int i = 0; i <= 9; i++)
            {
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));

                if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.75f, 0.75f);
                }

                if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                }
            }
        }
        else if (m_currentLevel == 1)
        {
            m_arrows.transform.localPosition = new Vector3(1f, -0.5f, 0f);

            for (int i = 0; i <= 9; i++)
            {
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));

                if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.75f, 0.75f);
                }

                if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                }
            }

        }
        else if (m_currentLevel == 3)
        {
            m_arrows.transform.localPosition = new Vector3(0f, -0.5f, 0f);

            for (int i = 0; i <= 9; i++)
            {
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));

                if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.75f, 0.75f);
                }

                if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                }
            }
        }

        if (m_currentLevel == 2)
        {
            m_arrows.transform.localPosition = new Vector3(-1f, -0.5f, 0f);

            // Level 2 enables only buttons from the ruler-length index up to 9, so a length of 3
            // leaves buttons 0 to 2 at half alpha; buttons that already have a collider or handler
            // get it re-enabled.
            for (int i = m_rulerLength[m_currentTest]; i <= 9; i++)
            {
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));

                if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.75f, 0.75f);
                }
                else
                {
                    m_selectButtonChildIst[i].GetComponent<BoxCollider2D>().enabled = true;
                }

                if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                }
                else
                {
                    m_selectButtonChildIst[i].GetComponent<OnMouseAction>().enabled = true;
                }
            }
        }
    }

    //放置其他杂项
    void InitExtraDate()
    {
        // Two fill boxes are made each test and parented to the bracket when there is one. Level 0
        // stacks both on the left slot and level 1 both on the right, level 2 puts one on each,
        // and level 3 has no bracket, so the local position set is a world position.
        for (int i = 0; i < 2; i++)
        {
            m_fill = Instantiate(m_fillPrefab);
            m_FillIst.Add(m_fill);

            if (m_SubBracket != null)
            {
                m_fill.transform.parent = m_SubBracket.transform;
            }

            if (m_currentLevel == 0)
            {
                m_FillIst[i].transform.localPosition = new Vector3(-1f, 0f, 0f);
            }
            else if (m_currentLevel == 1)
            {
                m_FillIst[i].transform.localPosition = new Vector3(1f, 0f, 0f);
            }
            else if (m_currentLevel == 2)
            {
                if (i == 0)
                {
                    m_FillIst[i].transform.localPosition = new Vector3(-1f, 0f, 0f);
                }
                else
                {
                    m_FillIst[i].transform.localPosition = new Vector3(1f, 0f, 0f);
                }
            }
            else if (m_currentLevel == 3)
            {
                m_FillIst[i].transform.localPosition = m_WaitSelectGoalDot.transform.position;
            }
        }

        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            // The moving operand texts sit on the bracket's left and right slots, and the result
            // text 4 units right of the bracket center; MoveText later flies them to the ruler.
            m_SubtrahendTextMesh = Instantiate(m_TextMeshPrefab);
            m_SubtrahendTextMesh.GetComponent<TextMesh>().color = m_TextColor;
            m_SubtrahendTextMesh.SetActive(false);
            m_SubtrahendTextMesh.name = "MoveSubtrahendText";
            m_SubtrahendTextMesh.transform.position = new Vector3(-1 + m_SubBracket.transform.position.x, m_SubBracket.transform.position.y, m_SubBracket.transform.position.z);

            // The fixed operand's text is filled now because MoveText parses it as an int;
            // ClickAndStartAI fills the picked side.
            if (m_currentLevel == 1)
            {
                m_SubtrahendTextMesh.GetComponent<TextMesh>().text = m_rests[m_currentTest].ToString();
            }

            m_MinuendTextMesh = Instantiate(m_TextMeshPrefab);
            m_MinuendTextMesh.GetComponent<TextMesh>().color = m_TextColor;
            m_MinuendTextMesh.SetActive(false);
            m_MinuendTextMesh.name = "MoveMinuendText";
            m_MinuendTextMesh.transform.position = new Vector3(1 + m_SubBracket.transform.position.x, m_SubBracket.transform.position.y, m_SubBracket.transform.position.z);

            if (m_currentLevel == 0)
            {
                m_MinuendTextMesh.GetComponent<TextMesh>().text = m_rests[m_currentTest].ToString();
            }

            m_SubSign = Instantiate(m_SubSignPrefab);
            m_SubSign.GetComponent<SpriteRenderer>().color = m_TextColor;
            m_SubSign.transform.position = new Vector3(0f, 2.5f, 0f);
            m_SubSign.SetActive(false);

            m_ResultTextMesh = Instantiate(m_TextMeshPrefab);
            m_ResultTextMesh.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
            m_ResultTextMesh.SetActive(false);
            m_ResultTextMesh.name = "MoveResultText";
            m_ResultTextMesh.transform.position = new Vector3(4 + m_SubBracket.transform.position.x, m_SubBracket.transform.position.y, m_SubBracket.transform.position.z); 
        }
        else if (m_currentLevel == 3)
        {
            // Level 3 stacks its single operand and result on the waiting anchor and uses no minus
            // sign.
            m_SubtrahendTextMesh = Instantiate(m_TextMeshPrefab);
            m_SubtrahendTextMesh.GetComponent<TextMesh>().color = m_TextColor;
            m_SubtrahendTextMesh.SetActive(false);
            m_SubtrahendTextMesh.name = "MoveSubtrahendText";
            m_SubtrahendTextMesh.transform.position = m_WaitSelectGoalDot.transform.position;

            m_ResultTextMesh = Instantiate(m_TextMeshPrefab);
            m_ResultTextMesh.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1.0f);
            m_ResultTextMesh.SetActive(false);
            m_ResultTextMesh.name = "MoveResultText";
            m_ResultTextMesh.transform.position = m_WaitSelectGoalDot.transform.position;

        }
    }
    //放置文本
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color)
    {
        // The ref parameter lets the caller's field receive the new object; parenting to
        // m_TextGroup ties its lifetime to that group.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color;
    }
    //放置遮罩
    void InitShear()
    {
        // The mask starts fully transparent at the origin; ShowChild later sizes, places and fades
        // it in over the removed segments.
        m_shear = Instantiate(m_shearPrefab);
        m_shear.transform.position = Vector3.zero;
        iTween.ColorTo(m_shear, iTween.Hash("a", 0.0f, "time", 0.0f));
        m_shear.name = "Shear";
    }
    #endregion

    #region//BaseFunction
    #region//UpdateClick
    /// <summary>
    /// p_blocked pauses both the line redraw and the ruler clamp.
    /// </summary>
    void Update()
    {
        if (!p_blocked)
        {
            if (m_IsLine)
            {
                SetLine(m_LineStartDot, m_LineEndDot);
            }

            RulerClamp();
        }
    }

    /// <summary>
    /// Keeps the ruler's x within -8 - halfWidth + 1 and 8 + halfWidth - length - 1; with a half
    /// width of 5 and a length of 3 that is -12 to 9. The y is kept and z is forced to 0.
    /// </summary>
    void RulerClamp()
    {
        m_ruler.transform.position = new Vector3(Mathf.Clamp(
            m_ruler.transform.position.x, 
            -8-m_ruler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x + 1,
            8 + m_ruler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x - m_rulerLength[m_currentTest] * 1 - 1), m_ruler.transform.position.y, 0);
    }

    /// <summary>
    /// Rebuilt every frame while m_IsLine is set so the line follows the end dot that iTween is
    /// moving; the previous line is cleared first so only one remains.
    /// </summary>
    void SetLine(GameObject startObj, GameObject targetObj)
    {
        ClearLine();
        m_linePos[0] = new Vector2(startObj.transform.position.x, startObj.transform.position.y);
        m_linePos[1] = new Vector2(targetObj.transform.position.x, targetObj.transform.position.y);

        m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.08f, LineType.Discrete, Joins.Weld);
        m_line.drawTransform = this.transform;
        m_line.color = new Color32(51, 51, 51, 255);
        m_line.Draw();
        m_listLines.Add(m_line);

        // The canvas found by the name VectorCanvas is switched to world space on the Default
        // layer at sorting order 6, so the line sorts among the sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject canvas = GameObject.Find("VectorCanvas");
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().sortingLayerName = ("Default");
            canvas.GetComponent<Canvas>().sortingOrder = 6;
        }
    }

    /// <summary>
    /// Destroys the lines held in m_listLines through Vectrosity and then empties the list.
    /// </summary>
    void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }

        m_listLines.Clear();
    }

    /// <summary>
    /// Ignored while the chain is animating; because m_currentTest is unchanged, NewTest rebuilds
    /// the same generated numbers.
    /// </summary>
    void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            m_currentTestIsCorrect = false;
            NewTest();
            ChangeiOSConfirmButton(false);
        }
    }
    #endregion

    #region//IOSClick
    /// <summary>
    /// Tablet input: a button is pressed on "down" and picked on "up", and only when both land on
    /// the same button and no pick is locked in.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                // Leaving the pressed button clears the pending press and its rim when
                // m_buttonName equals that button.
                if (sender != p_iOSConfirmButton && sender.transform.parent.name == "ButtonManager" && m_buttonName == m_IsClickButton)
                {
                    m_IsClickButton = null;
                    sender.transform.Find("Rim").gameObject.SetActive(false);
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                }
                else if (sender.transform.parent.name == "ButtonManager")
                {
                    m_IsClickButton = sender;
                    sender.transform.Find("Rim").gameObject.SetActive(true);
                }
                break;

            case "up":
                // The pick sequence matches the desktop "down" path: store the number, show the
                // rim, flash grey and lock the panel.
                if (sender != p_iOSConfirmButton && sender.transform.parent.name == "ButtonManager" && m_IsTwoClick == false && m_IsClickButton == sender)
                {
                    m_IsClickButton = null;
                    m_buttonName = sender;

                    if (!m_IsMinuend)
                    {
                        // int.Parse throws on text that is not an integer, so every button's
                        // Number text must hold digits.
                        m_fristNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                    }
                    else
                    {
                        m_secondNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                    }

                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    // Grey flash over 0.2 s; its oncomplete calls Hide by name on this object,
                    // which turns it back and continues to InvokeAI.
                    iTween.ColorTo(m_buttonName.transform.Find("Button").gameObject, iTween.Hash("color", new Color(0.8f, 0.8f, 0.8f, 1.0f), "time", 0.2f, "oncomplete", "Hide", "onCompleteTarget", gameObject));

                    m_IsTwoClick = true;
                }
                break;
        }
    }

    /// <summary>
    /// The animation check comes before base.MouseActions, so during an animation the base
    /// handling, redo included, also sees nothing.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) return;

        base.MouseActions(sender, eventString);

        if (p_blocked) return;

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Clicks on status bar children stop here after the redo check and never reach the button
        // handling.
        if (sender.transform.parent == p_statusBar.transform) return;

        // Desktop picks on "down" with hover rims on enter and exit; tablets take the
        // press-and-release path in iOSMouseActions.
        if (!ResourceManager.Instance.isTablet)    
        {
            switch (eventString)
            {
                case "enter":
                    if (sender.transform.parent.name == "ButtonManager")
                    {
                        sender.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (sender.transform.parent.name == "ButtonManager") 
                    {
                        sender.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    break;
                case "down":
                    // A pick is taken only while m_IsTwoClick is false, so repeated clicks during
                    // the flash are ignored.
                    if (sender.transform.parent.name == "ButtonManager" && !m_IsTwoClick)
                    {
                        m_buttonName = sender;

                        if (!m_IsMinuend)
                        {
                            m_fristNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }
                        else
                        {
                            m_secondNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }

                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        iTween.ColorTo(m_buttonName.transform.Find("Button").gameObject, iTween.Hash("color", new Color(0.8f, 0.8f, 0.8f, 1.0f), "time", 0.2f, "oncomplete", "Hide", "onCompleteTarget", gameObject));

                        m_IsTwoClick = true;
                    }
                    break;
            }
        } 
        else
        {
            iOSMouseActions(sender, eventString);
        }
    }
    #endregion

    #region//GameMainClick
    /// <summary>
    /// Second half of the pick flash: the button fades back to white over 0.2 s, then InvokeAI
    /// runs.
    /// </summary>
    void Hide()
    {
        iTween.ColorTo(m_buttonName.transform.Find("Button").gameObject, iTween.Hash("color", new Color(1.0f, 1.0f, 1.0f, 1.0f), "time", 0.2f, "oncomplete", "InvokeAI", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Ends the flash by hiding the rim and leaving the picked button grey as a mark, then records
    /// the pick through ClickAndStartAI.
    /// </summary>
    void InvokeAI()
    {
        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
        m_buttonName.transform.Find("Button").GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
        ClickAndStartAI();
        // Checking runs after 0.5 s, once ClickAndStartAI has stored all the chosen numbers.
        if (m_currentLevel != 2 || m_IsAccomplish)
        {
            Invoke("ErrorReceipt", 0.5f);
        }
    }
    //文字的显示
    void ShowEqualResultText()
    {
        // Levels 0 and 1, and level 2 after both picks, show an equals sign and the result left
        // minus right, e.g. 7 - 3 gives 4; the result fades in over 1 s and then calls
        // ShowRightText.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_IsAccomplish == true)
        {
            m_SubBracket.transform.Find("EqualSign").gameObject.SetActive(true);
            m_SubBracket.transform.Find("ResultText").gameObject.SetActive(true);
            m_SubBracket.transform.Find("ResultText").GetComponent<TextMesh>().text = (m_SubtrahendselectedNum - m_MinuendselectedNum).ToString();
            m_ResultTextMesh.GetComponent<TextMesh>().text = (m_SubtrahendselectedNum - m_MinuendselectedNum).ToString();
            iTween.ColorFrom(m_SubBracket.transform.Find("ResultText").gameObject, iTween.Hash("a", 0, "time", 1, "oncomplete", "ShowRightText", "oncompletetarget", gameObject));
        }
        else if(m_currentLevel == 3)
        {
            // Level 3 keeps the right operand at 0, so the result is the picked number itself, and
            // no bracket text is faded.
            m_ResultTextMesh.GetComponent<TextMesh>().text = (m_SubtrahendselectedNum - m_MinuendselectedNum).ToString();
            ShowRightText();
        }
    }
    //右侧尺子的结果文字
    void ShowRightText()
    {
        // Turns the dotted line blue and fades in the target value and unit over 1 s, then hands
        // on to ClickEvent.
        m_dottedlineL.GetComponent<SpriteRenderer>().color = m_ChangeDottedLineColor;
        m_dottedlineR.GetComponent<SpriteRenderer>().color = m_ChangeDottedLineColor;
        m_RightResultText.SetActive(true);
        m_RightUnitText.SetActive(true);

        iTween.ColorFrom(m_RightResultText, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.linear));
        iTween.ColorFrom(m_RightUnitText, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "ClickEvent","oncompletetarget",gameObject));
    }

    /// <summary>
    /// Dims the picked expression to alpha 0.2 before the operands start flying to the ruler
    /// through SubStartMove.
    /// </summary>
    void ClickEvent()
    {
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_IsAccomplish == true)
        {
            iTween.ColorTo(m_SubBracket, iTween.Hash("a", 0.20f, "time", 0.5f, "oncomplete", "SubStartMove", "onCompleteTarget", gameObject));
        }
        else if (m_currentLevel == 3)
        {
            iTween.ColorTo(m_FourShowTextMesh, iTween.Hash("a", 0.20f, "time", 1f, "oncomplete", "SubStartMove", "onCompleteTarget", gameObject));
        }
    }
    //开始运行
    void ClickAndStartAI()
    {
        #region//FirstTrigger
        // Level 0: the pick is the left operand and the right one is the fixed rest; both fill
        // boxes hide and the ruler stops following the mouse.
        if (m_currentLevel == 0)
        {
            m_duringAnimation = true;

            m_ruler.GetComponent<Measurement_MouseMove>().enabled = false;

            m_SubBracket.transform.Find("SubtrahendText").GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;
            m_SubtrahendTextMesh.GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;

            m_SubtrahendselectedNum = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
            m_MinuendselectedNum = m_rests[m_currentTest];

            m_FillIst[0].SetActive(false);
            m_FillIst[1].SetActive(false);
        }
        else if (m_currentLevel == 1)
        {
            // Level 1 mirrors level 0: the left operand is the fixed rest and the pick fills the
            // right slot.
            m_duringAnimation = true;

            m_ruler.GetComponent<Measurement_MouseMove>().enabled = false;

            m_SubBracket.transform.Find("MinuendText").GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;
            m_MinuendTextMesh.GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;

            m_SubtrahendselectedNum = m_rests[m_currentTest];
            m_MinuendselectedNum = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);

            m_FillIst[0].SetActive(false);
            m_FillIst[1].SetActive(false);
        }
        else if (m_currentLevel == 2)
        {
            // First pick in level 2 fills only the left slot; m_duringAnimation stays false and
            // m_IsTwoClick is cleared, so the panel accepts the second pick, which goes to the
            // right slot because m_IsMinuend is now set.
            if (m_IsMinuend == false)
            {
                
                m_SubBracket.transform.Find("SubtrahendText").GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;
                m_SubtrahendTextMesh.GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;

                m_SubtrahendselectedNum = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                
                m_FillIst[0].SetActive(false);

                m_IsMinuend = true;
                m_IsTwoClick = false;
            }
            else
            {
                // Second pick in level 2 completes the pair, locks input, hides the panel and sets
                // m_IsAccomplish so InvokeAI schedules the check.
                m_duringAnimation = true;
                m_selectButton.SetActive(false);
                m_arrows.transform.localPosition = new Vector3(1f, -0.5f, 0f);

                m_ruler.GetComponent<Measurement_MouseMove>().enabled = false;

                m_SubBracket.transform.Find("MinuendText").GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;
                m_MinuendTextMesh.GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;

                m_MinuendselectedNum = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);

                m_FillIst[0].SetActive(false);
                m_FillIst[1].SetActive(false);

                m_IsAccomplish = true;
            }
        }
        else if (m_currentLevel == 3)
        {
            // Level 3 takes the pick as the whole answer with a right operand of 0 and shows it on
            // the single text in place of a bracket.
            m_duringAnimation = true;

            m_ruler.GetComponent<Measurement_MouseMove>().enabled = false;

            m_SubtrahendTextMesh.GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;

            m_SubtrahendselectedNum = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
            m_MinuendselectedNum = 0;

            m_selectButton.SetActive(false);

            m_FillIst[0].SetActive(false);
            m_FillIst[1].SetActive(false);

            m_FourShowTextMesh.GetComponent<TextMesh>().text = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;
            m_FourShowTextMesh.SetActive(true);
        }
        #endregion//FirstTrigger
    }
    //出错鼠标归位
    void ErrorReceipt()
    {

        // A pair passes here whenever left exceeds right, whether or not the difference equals the
        // target; correctness is judged in ShowChild. In level 0 with a rest of 2, a pick of 6
        // passes even if the target is 3. Level 3 always passes.
        if (m_SubtrahendselectedNum > m_MinuendselectedNum || m_currentLevel == 3)
        {
            // The chosen jag piece is swapped for the full ruler background before the ruler
            // slides to its anchor in 0.5 s after a 0.5 s delay, then ShowEqualResultText runs.
            m_rulerBackGround.SetActive(false);
            m_ruler.transform.Find("RulerBackGround").gameObject.SetActive(true);

            iTween.MoveTo(m_ruler
                , iTween.Hash("position", m_RulerGoalDot.transform.position, "delay", 0.5f, "easeType"
                , iTween.EaseType.linear, "time", 0.5f,"oncomplete","ShowEqualResultText","onCompleteTarget",gameObject));
        }
        else
        {
            // A difference of zero or less is rejected: in level 1 with a rest of 6, picking 8
            // fails 6 > 8. The picks and locks are cleared, the ruler drags again and the panel
            // returns.
            m_SubtrahendselectedNum = 0;
            m_MinuendselectedNum = 0;
            m_IsTwoClick = false;
            m_duringAnimation = false;

            m_ruler.GetComponent<Measurement_MouseMove>().enabled = true;

            m_selectButton.SetActive(true);

            // Only the slots the level lets the player fill are emptied and get their fill boxes
            // back; level 3 never reaches this branch, which is why the bracket is used without a
            // check.
            if (m_currentLevel == 0)
            {
                m_arrows.transform.localPosition = new Vector3(-1f, -0.5f, 0f);

                m_FillIst[0].SetActive(true);
                m_SubBracket.transform.Find("SubtrahendText").GetComponent<TextMesh>().text = null;
            }
            else if (m_currentLevel == 1)
            {
                m_arrows.transform.localPosition = new Vector3(1f, -0.5f, 0f);

                m_FillIst[1].SetActive(true);
                m_SubBracket.transform.Find("MinuendText").GetComponent<TextMesh>().text = null;
            }
            else if (m_currentLevel == 2)
            {
                m_arrows.transform.localPosition = new Vector3(-1f, -0.5f, 0f);

                m_IsMinuend = false;
                m_IsAccomplish = false;
                m_FillIst[0].SetActive(true);
                m_SubBracket.transform.Find("SubtrahendText").GetComponent<TextMesh>().text = null;
                m_FillIst[1].SetActive(true);
                m_SubBracket.transform.Find("MinuendText").GetComponent<TextMesh>().text = null;
            }

            iTween.ColorTo(m_SubBracket, iTween.Hash("a", 1, "time", 1f));
        }
    }

    /// <summary>
    /// First pass of the ruler animation, for the left operand; m_IsMoveSub is still true here.
    /// </summary>
    void SubStartMove()
    {
        MoveText(m_SubtrahendTextMesh, m_ruler);
    }

    void MinuStartMove ()
    {
        // The flag flips before MoveText starts so that AfterMoveDrawLine, CorrectOffset and
        // ShowChild take their right-operand branches.
        m_IsMoveSub = false;

        MoveText(m_MinuendTextMesh, m_ruler);
    }


    /// <summary>
    /// Flies an operand text to 0.7 above the target's LineStartDot over 0.5 s, then
    /// AfterMoveDrawLine runs; the text is parsed first to learn how far the line must extend.
    /// </summary>
    void MoveText(GameObject number, GameObject target)
    {
        m_moveText = number;
        m_moveTextNum = int.Parse(m_moveText.GetComponent<TextMesh>().text);

        m_moveTextTarget = target;
        m_moveText.SetActive(true);

        m_LineStartDot = target.transform.Find("LineStartDot").gameObject;
        m_LineEndDot = target.transform.Find("LineEndDot").gameObject;

        iTween.MoveTo(m_moveText, iTween.Hash("x", m_LineStartDot.transform.position.x, "y", m_LineStartDot.transform.position.y + 0.7f, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "AfterMoveDrawLine", "onCompleteTarget", gameObject));
    }

    void AfterMoveDrawLine()
    {
        // Parenting the text to the end dot makes it ride along as that dot moves right.
        m_moveText.transform.parent = m_LineEndDot.transform;
        m_LineStartDot.SetActive(true);
        m_LineEndDot.SetActive(true);
        m_IsLine = true;

        if (m_IsMoveSub)
        {
            // The end dot moves right one unit per operand value after a 0.5 s delay; a value of 4
            // starting at x -1 ends at 3.
            iTween.MoveTo(m_LineEndDot, iTween.Hash("x", m_LineEndDot.transform.position.x + m_moveTextNum * 1, "easeType", iTween.EaseType.linear, "delay", 0.5f, "time", 0.5f, "oncomplete", "CorrectOffset", "onCompleteTarget", gameObject));
        }
        else
        {
            iTween.MoveTo(m_LineEndDot, iTween.Hash("x", m_LineEndDot.transform.position.x + m_moveTextNum * 1, "easeType", iTween.EaseType.linear, "delay", 0.5f, "time", 0.5f, "oncomplete", "CorrectOffset", "onCompleteTarget", gameObject));
        }
    }

    void CorrectOffset()
    {

        if (m_IsMoveSub)
        {
            // Left pass: the text is unparented and fades out, both dots drop to the top edge of
            // the ruler background, and ShowChild runs after 1 s.
            m_moveText.transform.parent = null;
            iTween.ColorTo(m_moveText, iTween.Hash("a", 0f, "time", 0.5f));
            iTween.MoveTo(m_LineStartDot, iTween.Hash("y", m_moveTextTarget.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.max.y, "time", 0.5f));
            iTween.MoveTo(m_LineEndDot, iTween.Hash("y", m_moveTextTarget.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.max.y, "time", 0.5f));

            Invoke("ShowChild", 1);
        }
        else
        {
            // Right pass: the text fades while still parented to the end dot, and ShowShear runs
            // after 1 s.
            iTween.ColorTo(m_moveText, iTween.Hash("a", 0f, "time", 0.5f));
            Invoke("ShowShear", 1);
        }
    }

    void ShowShear()
    {
        m_SubSign.SetActive(true);
        // The minus sign goes to ruler x - m_offset + right / 2, 0.82 above the ruler; with the
        // ruler at 1, m_offset 4.5 and a right operand of 3 that is x -2. Then ShowChild runs.
        iTween.MoveTo(m_SubSign, iTween.Hash("x", m_ruler.transform.position.x - m_offset + m_MinuendselectedNum / 2.0F * 1, "y", m_ruler.transform.position.y + 0.82f, "delay", 0.5f, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowChild", "onCompleteTarget", gameObject));
    }

    void ShowChild()
    {
        // Correct when target equals left minus right, e.g. target 3 with 7 - 4; it is recomputed
        // on both passes from the same values.
        m_currentTestIsCorrect = (m_objects[m_currentTest] == (m_SubtrahendselectedNum - m_MinuendselectedNum));

        m_LineStartDot.SetActive(false); m_LineEndDot.SetActive(false); m_IsLine = false; ClearLine();
        // The end dot returns to the start dot so the next pass starts with a zero-length line.
        m_LineEndDot.transform.localPosition = m_LineStartDot.transform.localPosition;

        if (m_IsMoveSub)
        {
            // The first left-operand segments are activated and moved into the subtrahend group;
            // reparenting keeps their world positions, so they stay where the ruler shows them.
            for (int i = 0; i < m_SubtrahendselectedNum; i++)
            {
                m_RulerChildIst[i].gameObject.SetActive(true);
                m_RulerChildIst[i].parent = m_SubtrahendRulerGroup.transform;
            }
            iTween.ColorTo(m_ruler.transform.Find("StartDotText").gameObject, iTween.Hash("a", 0.20f, "time", 0.2f));

            // Level 3 has no right operand, so it skips the second pass and goes straight to
            // MoveRemainder.
            if (m_currentLevel == 3)
            {
                iTween.ColorTo(m_ruler.transform.Find("RulerBackGround").gameObject, iTween.Hash("a", 0.20f, "time", 0.2f, "oncomplete", "MoveRemainder", "onCompleteTarget", gameObject));
            }
            else
            {
                iTween.ColorTo(m_ruler.transform.Find("RulerBackGround").gameObject, iTween.Hash("a", 0.20f, "time", 0.2f, "oncomplete", "MinuStartMove", "onCompleteTarget", gameObject));
            }
        }
        else
        {
            // Hiding the ruler leaves the segments already moved into the groups visible, since
            // they are no longer its children.
            m_ruler.SetActive(false);
           
            iTween.ColorTo(m_SubSign, iTween.Hash("a", 0f, "time", 1f));

            // The first right-operand segments move on from the subtrahend group to the minuend
            // group. With 7 - 3, segments 0 to 2 leave and 3 to 6 remain, four units, the result
            // length.
            for (int i = 0; i < m_MinuendselectedNum; i++)
            {
                m_RulerChildIst[i].parent = m_MinuendRulerGroup.transform;
            }

            // The mask is scaled to the right operand's width and centered where the minus sign
            // went; parenting it to the minuend group lets it vanish along with the removed
            // segments.
            m_shear.transform.Find("Gridding").localScale = new Vector3(m_MinuendselectedNum, 1, 1);
            m_shear.transform.position = new Vector3(m_ruler.transform.position.x - m_offset + m_MinuendselectedNum / 2.0F * 1, m_ruler.transform.position.y, m_ruler.transform.position.z);
            iTween.ColorTo(m_shear, iTween.Hash("a", 1.0f, "time", 1.0f));

            m_shear.transform.parent = m_MinuendRulerGroup.transform;

            // After a 1.5 s delay the removed group fades out over 1 s, then MoveRemainder runs.
            iTween.ColorTo(m_MinuendRulerGroup, iTween.Hash("a", 0, "easeType", iTween.EaseType.linear, "delay", 1.5f, "time", 1f, "oncomplete", "MoveRemainder", "onCompleteTarget", gameObject));
        }
    }
    //移动最后结果
    void MoveRemainder()
    {
        // Sets the subtrahend group's x to the dotted line's left end + m_offset - right; with the
        // left end at -2, m_offset 4.5 and a right operand of 3 that is -0.5. MoveSelectText
        // follows.
        m_MinuendRulerGroup.SetActive(false);
        iTween.MoveTo(m_SubtrahendRulerGroup, iTween.Hash("x", m_dottedlineL.transform.position.x + m_offset - m_MinuendselectedNum * 1, "delay", 0.5f, "easeType", iTween.EaseType.linear, "time", 1, "oncomplete", "MoveSelectText", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Shows the result text and moves it to the judge anchor over 1 s, then JudgText decides where
    /// it goes.
    /// </summary>
    void MoveSelectText()
    {
        m_ResultTextMesh.SetActive(true);
        iTween.MoveTo(m_ResultTextMesh, iTween.Hash("position", m_ResultJudgeGoalDot.transform.position, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "JudgText", "oncompletetarget", gameObject));
    }
    //判断文字
    void JudgText()
    {
        // A correct result drops onto the target value at the result anchor; a wrong one turns
        // red, draws above other sprites at order 20 and falls to the ground's center height plus
        // its own half height.
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_ResultTextMesh, iTween.Hash("position", m_ResultGoalDot.transform.position, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "RightResult", "oncompletetarget", gameObject));
        }
        else
        {
            m_ResultTextMesh.GetComponent<TextMesh>().color = Color.red; m_ResultTextMesh.GetComponent<Renderer>().sortingOrder = 20;

            iTween.MoveTo(m_ResultTextMesh, iTween.Hash("y", m_RulersGround.transform.position.y + m_ResultTextMesh.GetComponent<Renderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
    }
    //结果显示
    void RightResult()
    {
        // The moving result is hidden because the right-side target text now stands for it,
        // colored blue.
        m_ResultTextMesh.SetActive(false);
        m_RightResultText.GetComponent<TextMesh>().color = m_ChangeDottedLineColor;
        m_RightUnitText.GetComponent<TextMesh>().color = m_ChangeDottedLineColor;
        InvokeFinish();
    }

    /// <summary>
    /// Finish runs after a 0.5 s pause.
    /// </summary>
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }
    //整理过多的尺子
    void CutTheRedundant()
    {
        if (m_objects[m_currentTest] < (m_SubtrahendselectedNum - m_MinuendselectedNum))
        {
            for (int i = m_SubtrahendselectedNum, j = m_objects[m_currentTest] + m_MinuendselectedNum; j < i; j++)
            {
                m_RulerChildIst[m_objects[m_currentTest] + m_MinuendselectedNum].transform.SetParent(m_excessGroup.transform);
                if (m_RulerChildIst[m_objects[m_currentTest] + m_MinuendselectedNum] != null)
                {
                    m_RulerChildIst.RemoveAt(m_objects[m_currentTest] + m_MinuendselectedNum);
                }
            }

            iTween.MoveTo(m_SubtrahendRulerGroup, iTween.Hash("y", m_dotEndGoal.transform.position.y, "easeType", iTween.EaseType.linear, "time", 0.5f));
            iTween.MoveTo(m_excessGroup, iTween.Hash("y", m_dottedlineR.transform.position.y + m_rulerBackGround.GetComponent<Renderer>().bounds.extents.y, "delay", 0.5f, "time", 0.5f, "oncomplete", "Finish", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.MoveTo(m_SubtrahendRulerGroup, iTween.Hash("y", m_dotEndGoal.transform.position.y, "easeType", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// On success m_currentTest advances and the pass rate is tests passed over m_maxTest, e.g. 3
    /// of 7 is about 0.43. On failure m_currentTest stays, so the same numbers come back, and the
    /// beacon is shown at the origin.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float tmpTestPassRate = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(tmpTestPassRate);
        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    void FailedEffect()
    {
        p_beaconMiddle.transform.position = Vector3.zero;
    }
    #endregion

    #region//Timelime
    /// <summary>
    /// Destroys every per-test object. Unity's == null is also true for destroyed objects, so
    /// level-dependent ones that were never made, such as the bracket in level 3, are skipped. The
    /// right-side texts go with m_TextGroup. Clearing the lists lets the next build refill them
    /// from index 0.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_SubtrahendRulerGroup != null)
        {
            Destroy(m_SubtrahendRulerGroup);
        }

        if (m_MinuendRulerGroup != null)
        {
            Destroy(m_MinuendRulerGroup);
        }

        if (m_excessGroup != null)
        {
            Destroy(m_excessGroup);
        }

        if (m_ruler != null)
        {
            Destroy(m_ruler);
        }

        if (m_SubtrahendTextMesh != null)
        {
            Destroy(m_SubtrahendTextMesh);
        }

        if (m_MinuendTextMesh != null)
        {
            Destroy(m_MinuendTextMesh);
        }

        if (m_SubSign != null)
        {
            Destroy(m_SubSign);
        }

        if (m_FourShowTextMesh != null)
        {
            Destroy(m_FourShowTextMesh);
        }

        if (m_FillIst[0] != null)
        {
            Destroy(m_FillIst[0]);
        }

        if (m_FillIst[1] != null)
        {
            Destroy(m_FillIst[1]);
        } 

        if (m_Dottedline != null)
        {
            Destroy(m_Dottedline);
        }

        if (m_selectButton != null)
        {
            Destroy(m_selectButton);
        }

        if (m_MeasureTarget != null)
        {
            Destroy(m_MeasureTarget);
        }

        if (m_MeasurePlatform != null)
        {
            Destroy(m_MeasurePlatform);
        }

        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }

        if (m_SubBracket != null)
        {
            Destroy(m_SubBracket);
        }

        if (m_ResultTextMesh != null)
        {
            Destroy(m_ResultTextMesh);
        }
        m_FillIst.Clear(); m_RulerChildIst.Clear(); m_RulerJagIst.Clear(); m_selectButtonChildIst.Clear(); m_TargetLengthIst.Clear();
    }

    /// <summary>
    /// The flags return to their initial state before BuildSectionUI, so the first pick goes to the
    /// left slot and the animation starts again with the left-operand pass.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget(); m_SubtrahendselectedNum = 0; m_MinuendselectedNum = 0;

        if (m_SubBracket != null)
        {
            m_SubBracket.transform.Find("SubtrahendText").GetComponent<TextMesh>().text = null;
            m_SubBracket.transform.Find("MinuendText").GetComponent<TextMesh>().text = null;
        }
        
        p_player.SetActive(false);

        m_duringAnimation = false;
        m_IsMinuend = false;
        m_IsAccomplish = false;
        m_IsMoveSub = true;
        m_IsTwoClick = false;

        BuildSectionUI();
    }
   
    #endregion
    #endregion
}
