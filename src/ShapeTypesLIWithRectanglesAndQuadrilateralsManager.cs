/*
 * Runs one shape-measuring exercise: the learner sees a shape, picks one of four number buttons,
 * and watches that many side bars or angle markers get laid onto the shape to show whether the
 * count fits. Start loads the prefabs and draws all seven questions up front into arrays indexed
 * by m_currentTest. BuildSectionUI then spawns the current shape and its buttons. A button press
 * sets m_duringAnimation and starts a chain of Invoke calls, iTween oncomplete callbacks and
 * coroutines, from HideBtn through ProduceMeasureTarget, the marker placement, TargetJudge and
 * ErrorJudge, to InvokeFinish and Finish. The spawned-item lists are shared by these steps and
 * emptied by ClearALLTarget before NewTest rebuilds a question.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Per-question data lives in arrays of length m_maxTest filled once by InitGameVariables.
/// Everything spawned for one question hangs under the target objects and three group objects, so
/// ClearALLTarget can remove a question by destroying a handful of roots.
/// </summary>
public class ShapeTypesLIWithRectanglesAndQuadrilateralsManager : SectionManager
{
    /// <summary>
    /// ArrangeTarget handles only the two OneRow values and CentreArrangeTarget only the two Centre
    /// values; any other value falls through both switches and leaves every position unchanged.
    /// </summary>
    enum ArrangeType{OneRowRandomNumHorizontal, OneRowRandomNumVertical, CentreArrangeHorizontal, CentreArrangeVertical,MoreRowFixedNumHorizontal, MoreRowFixedNumVertical}

    //记录点击的按钮名字
    GameObject m_buttonName;


    //点击按钮列表被点击的那个按钮
    GameObject m_CurrentClickTarget;
    //点击按钮列表被点击的那个按钮的名字（数值）
    int m_CurrentClickTargetNumber;

    //点击之后的按钮
    GameObject m_IsSelectButtonClick;

    //每个题目中的目标物体数据表
    List<List<float>>[] m_SideLong = new List<List<float>>[2];
    //生成提示的物体数量
    int m_buttonMax = 4;
    //目标物体二维值转为一维值偏移量
    int m_IndexOffset = 3;
    //最大正确数
    int m_maxResult = 10;
    //最大测试数
    int m_maxTest = 7;

    //每个关卡
    int m_currentLevel;
    //每关的题目次数
    int m_currentTest;
    //是否当前题目正确
    bool m_currentTestIsCorrect;
    //是否执行动画中
    bool m_duringAnimation;
    //目标重新改为原本颜色
    Color32 m_TargetChangeColor = new Color32(137,62,27,255);
    //目标物体判断错误修改为警示颜色
    Color32 m_TargetErrorColor = new Color32(255,90,90,255);

    //每个列表里面的随机目标物体种类
    List<int>[] m_TargetIndex;
    //每个列表中当前最终目标物体颜色的索引
    int[] m_TargetTypeIndex;
    //生成提示的物体列表
    List<int>[] m_NumberButtonIndex;
    //当前类型，长：0，角：1
    int[] m_CurrentType;

    //临时目标物体索引
    int m_TempTargetIndex;
    //临时生成提示物体列表目标物体索引
    int m_TempNumberButtonIndex;

    //角包，长：0，角：1
    GameObject m_ELASAnglePackagePrefab;
    //数字按钮包
    GameObject m_ELASNumberButtonPackagePrefab;
    //目标物体包
    GameObject m_ELASTargetObjectPackagePrefab;
    //提示面板
    GameObject m_ELASNumberPanelPrefab;
    //取消按钮
    GameObject m_ELASCancelButtonPrefab;
    //角按钮
    GameObject m_ELASAngleButtonPrefab;
    //长按钮
    GameObject m_ELASSideButtonPrefab;
    //目标物体按钮（透明色），用于包围目标物体点击可高亮显示
    GameObject m_ELASTargetButtonPrefab;
    //选择目标面板
    GameObject m_ELASelectTargetPanelPrefab;

    //环境
    GameObject m_ELASGroundPrefab;
    //功能点
    GameObject m_ELASFunctionGotPrefab;
    //目标物体
    GameObject m_ELASTargetObject;
    //目标物体周围背景按钮
    GameObject m_ELASTargetObjectBG;
    //当前数字按钮
    GameObject m_ELASNumberButton;
    //当前目标物体按钮
    GameObject m_ELASTargetButton;
    //当前测量选择目标按钮
    GameObject m_SelectTarget;
    //当前测量选择角按钮里面的目标物体
    GameObject m_AngleTarget;
    //当前的取消按钮
    GameObject m_ELASCancelButton;
    //当前的环境
    GameObject m_ELASGround;
    //提示面板
    GameObject m_ELASNumberPanel;
    //提示面板显示的文本
    GameObject m_ELASNumberPanelText;
    //当前选择目标面板
    GameObject m_ELASelectTargetPanel;
    //当前的功能点
    GameObject m_ELASFunctionGot;

    //选择目标面板按钮生成组
    GameObject m_SelectTargetGroup;
    //目标物体按钮生成组
    GameObject m_TargetButtonGroup;
    //提示物体按钮生成组
    GameObject m_NumberButtonGroup;

    //每次实例化出来的测量选择目标列表
    List<GameObject> m_SelectTargetIst = new List<GameObject>();
    //每次实例化出来的选择数字按钮列表
    List<GameObject> m_NumberButtonIst = new List<GameObject>();
    //所有目标物体
    List<GameObject> m_AllTargetDotIst = new List<GameObject>();
    //所有最接近目标物体
    List<GameObject> m_AllCloseDotIst = new List<GameObject>();
    //正确的目标物体
    List<GameObject> m_RightTargetIst = new List<GameObject>();
    //错误的目标物体
    List<GameObject> m_ErrorTargetIst = new List<GameObject>();
    //角包，长：0，角：1
    List<GameObject> m_ELASAngleIst = new List<GameObject>();
    //多维度目标物体列表
    List<GameObject>[] m_ELASTargetObjectIst = new List<GameObject>[8];
    //包含正确数与干扰数的列表（距离见相对）
    List<GameObject> m_ELASNumberButtonIst = new List<GameObject>();

    //每题加载出来相对静止的目标物体的基本点
    GameObject m_TargetGoalDot;
    //每题加载出来相对静止的选择测量目标区域的基本点
    GameObject m_SelectTargetGoalDot;
    //每题加载出来相对静止的数字按钮区域的基本点
    GameObject m_NumberButtonGoalDot;
    //每题加载出来相对静止的目标物体按钮区域的基本点
    GameObject m_TargetButtonGoalDot;
    //每题加载出来相对静止的测量和数量对比面板区域的基本点
    GameObject m_PanelGoalDot;
    //每题加载出来相对静止的对比物体数和正确物体数面板区域的基本点
    GameObject m_NumberPanelGoalDot;
    //每题加载出来相对静止的目标物体处理错误返回位置区域的基本点
    GameObject m_ErrorGoalDot;

    //静态连线
    VectorLine m_line;
    //线列表
    List<VectorLine> m_listLines = new List<VectorLine>();
    //动态链接线，只记录起点，终点位置，线的数据
    List<Vector2> m_linePos = new List<Vector2>(){Vector2.zero, Vector2.zero};
    //设置动态连接线
    bool m_IsSetLine;

    //加载的背景预制体
	GameObject m_BackGroundPrefab;
    //背景
    GameObject m_BackGround;
    //背景门口
    GameObject m_BackGroundTop;

	/// <summary>
	/// The order of these calls matters. LoadAssetBundle fills the prefab fields that InitAllfont
	/// and InitBackGround read. InitBackGround fills the target and button lists that
	/// InitGameVariables draws from. BuildSectionUI needs both the ground and the drawn question
	/// data.
	/// </summary>
	void Start () {
        BuildCommonUI();

        // Reset before any building, because InitPritAndAllDot looks up its anchor objects only
        // while m_currentTest is 0.
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    //物体之间添加动态线
    void Update()
    {
        // While m_IsSetLine is on, the lines are torn down and rebuilt every frame, so they follow
        // the selection items as those tween into place. ProduceMeasureTarget turns the flag on,
        // and MoveToTargetRelativelyTargetDot turns it off one second later.
        if(!p_blocked && m_IsSetLine)
        {
            // The two calls differ only in the end-point offset: for angle questions each line
            // ends 0.2 lower on the selection item than for side questions.
            if(m_CurrentType[m_currentTest] == 0)
            {
                //如果是长用数字按钮的文本游戏物体
                SetLine(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject,m_SelectTargetIst,0.5f, 0.0f, -0.5f, 0.0f);
            }
            else
            {
                //如果是角用数字按钮的文本游戏物体
                SetLine(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject,m_SelectTargetIst,0.5f, 0.0f, -0.5f, -0.2f);
            }
        }
    }

    //加载资源
    protected override void LoadAssetBundle()
    {
        // Each prefab is looked up by its name in the bundle. A name the bundle lacks leaves its
        // field null, and the failure shows only where that prefab is first used.
        m_ELASGroundPrefab = p_assetBundle.LoadAsset("ELASGround") as GameObject;
        //角包
        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset("ELASAnglePackage") as GameObject;
        //目标物体包
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset("ELASMultilayerTargetObjectPackage") as GameObject;
        //数字按钮包
        m_ELASNumberButtonPackagePrefab = p_assetBundle.LoadAsset("ELASNumberButtonPackage") as GameObject;
        //提示面板
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset("ELASNumberPanel") as GameObject;
        //长按钮
        m_ELASSideButtonPrefab = p_assetBundle.LoadAsset("ELASSideButton") as GameObject;
        //目标按钮
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset("ELASTargetButton") as GameObject;
        //取消按钮
        m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset("ELASCancelButton") as GameObject;
        //角按钮
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset("ELASAngleButton") as GameObject;
        //功能点
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset("ELASFunctionGot") as GameObject;
        //测量选择面板
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset("ELASelectTargetPanel") as GameObject;
        //背景
		m_BackGroundPrefab = p_assetBundle.LoadAsset("BG_Huang") as GameObject;
        
    }

    /// <summary>
    /// Edits the loaded prefab itself rather than instances, so every number button instantiated
    /// later inherits the font. Each child of the package must have Text/NumberText, Text/TypeText
    /// and Text/BGText, each carrying a TextMesh and a MeshRenderer.
    /// </summary>
    void InitAllfont()
    {
        for(int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++)
        {
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/NumberText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/BGText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            // The renderer material is swapped together with the font, so the glyphs sample the
            // new font's texture and not the old one.
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/NumberText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/BGText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }   
    }

    //初始化目标物体可选择的长
    void InitTargetSizeLong()
    {
        //长方形可选择数值
        m_SideLong[0] = new List<List<float>>();

        //重复1：长宽高相等
        m_SideLong[0].Add(new List<float>());
        // Table 0 is read only by ShowRelativelyTargetSide, and only when the target group index
        // is 0. The row is chosen by m_TargetTypeIndex, and entry i becomes the y scale of the
        // i-th side bar, so a three-value row covers at most three bars.
        m_SideLong[0][0].Add(3.83f);
        m_SideLong[0][0].Add(3.83f);
        m_SideLong[0][0].Add(3.83f);
        //重复2：两个长对应0，2.2，1.7，2.2 // 两个宽对应0，2.2，1.7，2.2 // 两个高对应0，2.2，1.7，2.2
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][1].Add(3.2f);
        m_SideLong[0][1].Add(3.2f);
        m_SideLong[0][1].Add(4.2f);
        //重复3：两个长对应0，1.8，3.2，2 // 两个宽对应0，1.8，3.2，2，// 两个高对应0，1.8，3.2，2，
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][2].Add(2.9f);
        m_SideLong[0][2].Add(3.2f);
        m_SideLong[0][2].Add(5f);
        //重复4：两个长对应0，1.8，2.7，1.8，重复3：两个宽对应0，1.8，2.7，1.8，重复3：两个高对应0，1.8，2.7，1.8
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][3].Add(2.9f);
        m_SideLong[0][3].Add(3.6f);
        m_SideLong[0][3].Add(3.6f);

        //重复更多，更多都有可能成立
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][4].Add(4.0f);
        m_SideLong[0][4].Add(2.3f);
        m_SideLong[0][4].Add(4.2f);

        //正方形可选择数值
        m_SideLong[1] = new List<List<float>>();
        //重复1：长宽相等
        m_SideLong[1].Add(new List<float>());
        // Table 1 serves every target group other than 0. Its rows hold four values, so up to four
        // bars can be scaled, and the group's variant index must stay below the six rows.
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        //重复2：长对应0，2.2，1.7，2 // 宽对应0，2.2，1.7，2，
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][1].Add(3.2f);
        m_SideLong[1][1].Add(2.3f);
        m_SideLong[1][1].Add(1.6f);
        m_SideLong[1][1].Add(2.3f);
        //重复3：长对应0，2.3，1.9，2.3 //宽对应0，2.3，1.9，2.3，
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][2].Add(3.2f);
        m_SideLong[1][2].Add(2.4f);
        m_SideLong[1][2].Add(3.2f);
        m_SideLong[1][2].Add(2.4f);
        //重复4：长对应0，2.2，2.3，2.2 //宽对应0，2.2，2.3，2.2，
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][3].Add(3.2f);
        m_SideLong[1][3].Add(2.2f);
        m_SideLong[1][3].Add(3.2f);
        m_SideLong[1][3].Add(2.2f);
        //重复5：长对应0，2.4，2.9，2.8 //宽对应0，2.4，2.9，2.8
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][4].Add(3.2f);
        m_SideLong[1][4].Add(2.2f);
        m_SideLong[1][4].Add(1.6f);
        m_SideLong[1][4].Add(2.9f);
        //重复更多，更多都可能成立
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
    }

    //更改背景
    void ChangeBackGround(GameObject BG)
    {
        // Fixed vertical half-extent of the play area; the same 6 appears in InitBackGround for
        // the ground.
        float GroundHight = 6f;
        // 背景图
        m_BackGround = GameObject.Find("Background");
        // Reuses the scene object named "Background" and only swaps its sprite. GameObject.Find
        // needs that object to be active and named exactly so.
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // 背景门合子
        if(BG.transform.Find("Top") != null)
        {
            // The optional top strip is built as a fresh sprite object at sorting order 90. That
            // draws it above the player (20) and the line canvas (6).
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;

            // Puts the strip's top edge 6 units above the background's pivot. For example, a strip
            // with half-height 0.75 gets local y 5.25.
            m_BackGroundTop.transform.localPosition = new Vector3(0,GroundHight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    //初始化带遮罩背景
    void InitBackGround()
    {
		//预制体实例
        float GroundHight = 6f;

		// The background is set first; everything below only reads prefabs, so it does not depend
		// on the background.
		ChangeBackGround(m_BackGroundPrefab);

        //初始化目标长
        InitTargetSizeLong();

        // 输入角或者长包
        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount;i++ )
        {
            // Angle marker prefabs are kept in package order. InitSelectTarget picks one with the
            // same index as the target group, so the two packages must list shapes in the same
            // order.
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }

        // 输入目标图形包
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount;i++ )
        {
            // m_ELASTargetObjectIst has eight slots, so the package may have at most eight
            // children. Each child is a group whose own children are that shape's variants.
            m_ELASTargetObjectIst[i] = new List<GameObject>();
            for(int j = 0; j < m_ELASTargetObjectPackagePrefab.transform.GetChild(i).childCount; j++)
            {
                m_ELASTargetObjectIst[i].Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).GetChild(j).gameObject);
            }
        }

        // 输入数字按钮包
        for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++)
        {
            // The position of a button in this list fixes its value: InitNumberButton names the
            // button with its index plus m_IndexOffset, so index 0 stands for 3.
            m_ELASNumberButtonIst.Add(m_ELASNumberButtonPackagePrefab.transform.GetChild(i).gameObject);
        }

        //地面的环境
        m_ELASGround = Instantiate(m_ELASGroundPrefab);
        m_ELASGround.name = "Ground";
        // Places the ground so its bottom edge sits at y -6. For example, a half-height of 1.5
        // puts its pivot at y -4.5.
        m_ELASGround.transform.position = new Vector3(0,-GroundHight + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y,0);
        //功能点
        m_ELASFunctionGot = Instantiate(m_ELASFunctionGotPrefab);
        m_ELASFunctionGot.name = "ELASFunctionGot";
        // Sits at the origin. Its named anchor children become the reference points that
        // InitPritAndAllDot positions for every question.
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }

    //初始化计数变量
    protected override void InitGameVariables()
    {
        // The level is read once, so all seven questions drawn below share it.
        m_currentLevel = GameController.Instance.currentLevel;

        //每个列表里面的随机目标物体种类
        m_TargetIndex = new List<int>[m_maxTest];
        //每个列表中当前最终目标物体颜色的索引
        m_TargetTypeIndex = new int[m_maxTest];
        //生成提示的物体列表
        m_NumberButtonIndex = new List<int>[m_maxTest];
        // Each array holds one entry per question. A failed question keeps its entry, because
        // m_currentTest advances only in the success branch of Finish.
        m_CurrentType = new int[m_maxTest];

        // These flags mark a duplicate found during the distinct-index draws below.
        bool m_IsTure = false;
        bool m_IsTure1 = false;

        for(int i = 0; i < m_maxTest ; i++)
        {
            //随机一个目标物体
            int m_ReceiveTargetNumber = 1;

            m_TargetIndex[i] = new List<int>();
            // With m_ReceiveTargetNumber at 1, the first pick lands in an empty list and is always
            // kept. The duplicate check below is therefore never reached for target groups.
            while(m_TargetIndex[i].Count < m_ReceiveTargetNumber)
            {
                if (m_currentLevel == 0)
                {
                    // Level 0 draws only group 0 or 1. Other levels draw over the whole array
                    // length of 8, so every slot must have been filled from the package.
                    m_TempTargetIndex = Random.Range(0,2);
                }
                else
                {
                    //进入目标物体有几个目标物体根据目标物体列表决定
                    m_TempTargetIndex = Random.Range(0,m_ELASTargetObjectIst.Length);
                }

                if(m_TargetIndex[i].Count == 0)
                {
                    m_TargetIndex[i].Add(m_TempTargetIndex);
                }
                else
                {
                    m_IsTure = false;
                    for(int z = 0; z < m_TargetIndex[i].Count ; z++)
                    {
                        if(m_TempTargetIndex == m_TargetIndex[i][z])
                        {
                            m_IsTure = true;
                            break;
                        }
                    }
                    if(!m_IsTure)
                    {
                        m_TargetIndex[i].Add(m_TempTargetIndex);
                    }
                }
            }

            if (m_currentLevel == 0)
            {
                m_TargetTypeIndex[i] = Random.Range (1, m_ELASTargetObjectIst[m_TargetIndex[i][0]].Count);
            }
            else if (m_currentLevel == 1)
            {
                m_TargetTypeIndex[i] = Random.Range (0, 1);   
            }
            else if (m_currentLevel == 2)
            {
                m_TargetTypeIndex[i] = Random.Range (0, m_ELASTargetObjectIst[m_TargetIndex[i][0]].Count);
            }

            //生成提示的物体列表
            m_NumberButtonIndex[i] = new List<int>();
            // Draws four distinct button indices by rejecting repeats. The package must therefore
            // hold at least four buttons, or this loop never ends.
            while(m_NumberButtonIndex[i].Count < m_buttonMax)
            {
                //进入按钮的需要出现几个根椐按钮列表决定
                m_TempNumberButtonIndex = Random.Range(0,m_ELASNumberButtonIst.Count);
                if(m_NumberButtonIndex[i].Count == 0)
                {
                    m_NumberButtonIndex[i].Add(m_TempNumberButtonIndex);
                }
                else
                {
                    m_IsTure1 = false;
                    for(int z = 0; z < m_NumberButtonIndex[i].Count ; z++)
                    {
                        //判断数据是否重复，重复则为True
                        if(m_TempNumberButtonIndex == m_NumberButtonIndex[i][z])
                        {
                            m_IsTure1 = true;
                            break;
                        }
                    }
                    //数据不重复，则添加索引数据
                    if(!m_IsTure1)
                    {
                        m_NumberButtonIndex[i].Add(m_TempNumberButtonIndex);
                    }
                }
            }

            //判断生成提示的物体列表里面是否含有目标物体
            bool IsTrue2 = false;
            // The correct answer is the button whose index equals the target group index. If the
            // four draws miss it, one random slot is overwritten. This cannot create a duplicate,
            // because that index was absent. Example: target group 2 and draws {0, 4, 5, 1} give
            // one slot set to 2, and that button shows the value 5.
            for(int z = 0; z < m_NumberButtonIndex[i].Count ; z++)
            {
                //判断数据是否重复，重复则为True
                if(m_TargetIndex[i].Count > 0)
                {
                    if(m_TargetIndex[i][0] == m_NumberButtonIndex[i][z])
                    {
                        IsTrue2 = true;
                        break;
                    }
                }
                else
                {
                    // Reached only if the target list were empty, which the draw loop above rules
                    // out.
                    Debug.LogError("实例目标物体的列表为空，查看目标物体数据初始化");
                }
            }
            if(!IsTrue2)
            {
                //随机一个索引改变
                m_NumberButtonIndex[i][Random.Range(0,m_buttonMax)] = m_TargetIndex[i][0];
            }

            // Variant 0 of any group is treated as an angle question (type 1); every other variant
            // is a side question (type 0).
            if(m_TargetTypeIndex[i] == 0)
            {
                //改变类型
                m_CurrentType[i] = 1;
            }
            else
            {
                m_CurrentType[i] = 0;
            }
        }
    }

    //初始化所有虚线包括按钮，目标，面板，功能组的虚线
    void InitPritAndAllDot()
    {
        // The anchors are found once. The references stay valid because the object holding them is
        // created in InitBackGround and is not destroyed by ClearALLTarget.
        if (m_currentTest == 0)
        {
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_NumberButtonGoalDot = m_ELASFunctionGot.transform.Find("NumberButtonGoalDot").gameObject;
            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }
        
        // All anchors are reset for every question, because ErrorDropOut moves m_ErrorGoalDot on a
        // wrong answer.
        m_TargetGoalDot.transform.localPosition = new Vector3(3.5f,1f,0.0f);
        m_PanelGoalDot.transform.localPosition = new Vector3(0.0f,-3f,0.0f);
        // Reads the world y of PanelGoalDot just set above. The same holds for NumberPanelGoalDot
        // reading SelectTargetGoalDot, so these lines must keep their order.
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5f,m_PanelGoalDot.transform.position.y,0.0f);
        m_NumberButtonGoalDot.transform.localPosition = new Vector3(-5f,2.5f,0.0f);
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0.0f,2.0f,0.0f);
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x,m_SelectTargetGoalDot.transform.position.y+0.3f,0.0f);
        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }

    //生成每一个关卡的UI
    protected override void BuildSectionUI()
    {
        // The player stays hidden until Finish shows it. It is placed at x -8 with its centre half
        // its height above the ground's pivot, and drawn at order 20.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.transform.position = new Vector3(-8f, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        // The anchors must be positioned first, because InitTarget and InitNumberButton take their
        // positions from them.
        InitPritAndAllDot();

        // Groups come next so the buttons have a parent. The target's marker lists are filled
        // before any button can be pressed, because the judging steps read them.
        InitGroup();
        //目标物体生成目标
        InitTarget();
        //设置所有的目标物体
        ErgodicTargetDot(m_ELASTargetObject,m_CurrentType[m_currentTest]);
        //初始化按钮
        InitNumberButton();
    }

    //生成完整的一个原始按钮+目标物体组
    void InitGroup()
    {
        //注意： 一定要建立有继承关系的组，这样改背景的时候可以一起移动
        //选择目标托盘生成组
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        // Fresh groups are created for every question, because ClearALLTarget destroys the
        // previous ones together with their children.
        m_SelectTargetGroup.transform.position = Vector3.zero;
        //目标托盘生成组
        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;

        //数字按钮组
        m_NumberButtonGroup = new GameObject("NumberButtonGroup");
        m_NumberButtonGroup.transform.position = Vector3.zero;
    }

    //初始化目标物体
    void InitTarget()
    {
        //目标物体
        m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[m_TargetIndex[m_currentTest][0]][m_TargetTypeIndex[m_currentTest]]);
        // The shape shown is variant m_TargetTypeIndex of group m_TargetIndex[0] for the current
        // question, placed on TargetGoalDot.
        m_ELASTargetObject.name = "Target";
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;

        //目标物体的背景按钮
        m_ELASTargetObjectBG = Instantiate(m_ELASTargetButtonPrefab);
        m_ELASTargetObjectBG.name = "TargetBG";
        m_ELASTargetObjectBG.transform.position = m_TargetGoalDot.transform.position;
        // The backdrop sits on the same point, slightly larger than unit scale, and later slides
        // and fades together with the shape.
        m_ELASTargetObjectBG.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
    }

    //初始化正确点和所有接近正确点
    void ErgodicTargetDot(GameObject InitTarget,int StateType)
    {
        //遍历所有目标物体
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        
        //判断当前类型是长
        if(StateType == 0)
        {
            //遍历长
            for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++)
            {
                // Child order is significant: the i-th marker receives the i-th selection item in
                // MoveRightTargetList, and the close markers pair up the same way.
                m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
            }

            //遍历所有最接近目标物体
            for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
            }
        }
        //判断当前类型是角
        else if(StateType == 1)
        {
            //遍历角
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++)
            {
                // Angle questions read the AngleDot branch, so each shape variant must carry both
                // SideDot and AngleDot children with TargetDot and CloseDot.
                m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
            }

            //遍历所有最接近目标物体
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
            }
        }
    }

    //初始化显示正确物体数与最接近物体数面板
    void InitSelectTargetPanel()
    {
        m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }

    //初始化可选择与数量无关按钮
    void InitSelectTarget(int TargetNum, Vector3 Pos, int StateArrange)
    {
        //角包围盒的高
        float AngleHight = 0;

		// TargetNum is the value parsed from the chosen button's name, so it is at least 3. After
		// the loop, mode 0 chains the items horizontally 1.0 apart, while mode 1 spreads them
		// vertically about their common start point 0.8 apart, using tweens.
		for (int i = 0; i < TargetNum ; i++)
		{
			//判断是长还是角
			if(m_CurrentType[m_currentTest] == 0)
			{
				//生成长按钮
				m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
                // Side bars are turned 90 degrees about z before placement.
                m_SelectTarget.transform.localEulerAngles = new Vector3(0,0,90);
			}
			else if(m_CurrentType[m_currentTest] == 1)
			{
				//生成角按钮
				m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
				
				//生成提示目标物体
				m_AngleTarget = Instantiate(m_ELASAngleIst[m_TargetIndex[m_currentTest][0]]);
				// Angle items carry a copy of the angle marker for the current target group,
				// attached under the item's Target child at its origin.
				m_AngleTarget.name = "AngleTarget";
                m_AngleTarget.transform.parent = m_SelectTarget.transform.Find("Target").transform;
				m_AngleTarget.transform.localPosition = Vector3.zero;

                AngleHight = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
			}

			// Items are named 1 to n in creation order.
			m_SelectTarget.name = (i+1).ToString();
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            // Every item starts at the same local point. The centred arrangement relies on this to
            // spread them symmetrically.
            m_SelectTarget.transform.localPosition = Pos;
            // In mode 1 the Enter sprite replaces Idle. Enter is what ShowRelativelyTargetSide
            // scales and ShowRelativelyTargetAngle fades.
            if(StateArrange == 1)
            {
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }

			//把实例数据给存进列表方便读取
			m_SelectTargetIst.Add(m_SelectTarget);
        }
        //判断当前的排列方式
        if (StateArrange == 0)
        {
            //一个隔开一定距离
            ArrangeTarget(m_SelectTargetIst, 1.0f,0.0f, ArrangeType.OneRowRandomNumHorizontal);
        }
        else if (StateArrange == 1)
        {
            //这是方式第二种方式和第一种方式完全不同
            CentreArrangeTarget(m_SelectTargetIst, 0.8f,true, ArrangeType.CentreArrangeVertical);
        }
    }

    //显示数量数字按钮
    void InitNumberButton()
    {
        // Creates the four buttons drawn for this question, in draw order.
        for (int i = 0; i < m_buttonMax ; i++)
        {
            m_ELASNumberButton = Instantiate(m_ELASNumberButtonIst[m_NumberButtonIndex[m_currentTest][i]]);
            // The name holds the value: index plus 3, so index 2 becomes "5". HideBtn later parses
            // that name into the number of selection items.
            m_ELASNumberButton.name = (m_NumberButtonIndex[m_currentTest][i] + m_IndexOffset).ToString();
            m_ELASNumberButton.transform.parent = m_NumberButtonGroup.transform;
            // The anchor's world position is written as a local position. This lands on the anchor
            // because the group sits at the origin.
            m_ELASNumberButton.transform.localPosition = m_NumberButtonGoalDot.transform.position;
            m_ELASNumberButton.AddComponent<OnMouseAction>();
            
            //把实例数据给存进列表方便读取
            m_NumberButtonIst.Add(m_ELASNumberButton);
        }
        // Chains the buttons downward, each 1.5 below the one before. From an anchor at y 2.5 they
        // land at 2.5, 1.0, -0.5 and -2.0.
        ArrangeTarget(m_NumberButtonIst, 0.0f, -1.5f, ArrangeType.OneRowRandomNumVertical);
    }

    //偏移量排列函数，按照(0,距离，0)的规律进行排列
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX,float ObjdistanceY, ArrangeType arrangeType)
    {
        // The first item keeps its place, and each later item is set from its predecessor, so list
        // order becomes on-screen order. An empty list only logs an error.
        if(Ist.Count > 0)
        {
            switch(arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal : //数量很多也要排列成一排,水平方向
                    for(int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0) ;
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical :
                    for(int i = 1; i < Ist.Count; i++)
                    {
                        //(0,-1.5,0)
                        Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0,1,0) ;
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    //按照中心对齐排列
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance,bool IsTween, ArrangeType arrangeType)
    {
        // IsReceieve simply mirrors IsTween. It selects between a one-second linear iTween move
        // and an instant position write.
        bool IsReceieve = false;
        if (IsTween)
            IsReceieve = true;

        if(Ist.Count > 0)
        {
            switch(arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal :
                    // A single item is already centred, so it is left where it is.
                    if(Ist.Count == 1)
                    {
                        return;
                    }
                    //假如是偶数
                    if(Ist.Count % 2 == 0)
                    {
                        // Even count: the items spread outward from their shared start at
                        // half-step offsets. With four items and a spacing of 0.8, index 1 moves
                        // -0.4, index 0 moves -1.2, index 2 moves +0.4 and index 3 moves +1.2.
                        float i7 = Objdistance / 2;
                        for(int j = Ist.Count / 2 - 1;j >= 0 ; j--)
                        {
                            // Both branches apply the same offset and step. The first only spells
                            // out the middle index explicitly.
                            if(j == Ist.Count / 2 - 1)
                            {
                                if(IsReceieve)
                                {
                                    // The tween moves x only, measured from the item's current
                                    // position. Items that do not start together therefore end up
                                    // shifted rather than centred.
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1],iTween.Hash("x",Ist[Ist.Count / 2 - 1].transform.position.x - i7, "time", 1.0f, "easeType",iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - i7, Ist[Ist.Count / 2 - 1].transform.position.y ,Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                
                                i7 += Objdistance;
                            }
                            else
                            {
                                if(IsReceieve)
                                {
                                    iTween.MoveTo(Ist[j],iTween.Hash("x", Ist[j].transform.position.x - i7,"easeType",iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x - i7, Ist[j].transform.position.y ,Ist[j].transform.position.z);
                                }
                                
                                i7 += Objdistance;
                            }
                        }

                        float i8 = Objdistance / 2;
                        // The right half starts at index Count/2 and moves in the positive
                        // direction, mirroring the left half.
                        for(int j = Ist.Count / 2 ;j < Ist.Count ; j++)
                        {
                            if(j == Ist.Count / 2)
                            {
                                if(IsReceieve)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2],iTween.Hash("x",Ist[Ist.Count / 2].transform.position.x + i8, "easeType",iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + i8 ,Ist[Ist.Count / 2].transform.position.y ,Ist[Ist.Count / 2].transform.position.z);
                                }
                                
                                i8 += Objdistance;
                            }
                            else
                            {
                                if(IsReceieve)
                                {
                                    iTween.MoveTo(Ist[j],iTween.Hash("x", Ist[j].transform.position.x + i8 ,"easeType",iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x + i8 ,Ist[j].transform.position.y ,Ist[j].transform.position.z);
                                }
                                
                                i8 += Objdistance;
                            }
                        }
                    }
                    //假如是奇数
                    else
                    {
                        //从右往左
                        float i5 = Objdistance;
                        // Odd count: the middle index Count/2 stays put, and the others step out
                        // one full spacing at a time. With five items and a spacing of 0.8 the
                        // offsets are -1.6, -0.8, 0, +0.8 and +1.6.
                        for(int j = Ist.Count / 2 - 1;j >= 0 ; j--)
                        {
                            if(IsReceieve)
                            {
                                iTween.MoveTo(Ist[j],iTween.Hash("x", Ist[j].transform.position.x - i5,"easeType",iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x - i5, Ist[j].transform.position.y ,Ist[j].transform.position.z);
                            }
                            
                            i5 += Objdistance;
                        }
                        //从左往右
                        float i6 = Objdistance;
                        for(int j = Ist.Count / 2 + 1 ;j < Ist.Count; j++)
                        {
                            if(IsReceieve)
                            {
                                iTween.MoveTo(Ist[j],iTween.Hash("x", Ist[j].transform.position.x + i6,"easeType",iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x + i6,Ist[j].transform.position.y ,Ist[j].transform.position.z);
                            }
                            
                            i6 += Objdistance;
                        }
                    }
                    break;
                // Same scheme on the y axis. Lower indices move down, so the item named "1" ends
                // up lowest.
                case ArrangeType.CentreArrangeVertical :
                    if(Ist.Count == 1)
                    {
                        return;
                    }
                    //假如是偶数
                    if(Ist.Count % 2 == 0)
                    {
                        float i7 = Objdistance / 2;
                        for(int j = Ist.Count / 2 - 1;j >= 0 ; j--)
                        {
                            if(j == Ist.Count / 2 - 1)
                            {
                                if(IsReceieve)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1],iTween.Hash("y",Ist[Ist.Count / 2 - 1].transform.position.y - i7, "time", 1.0f, "easeType",iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - i7,Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                
                                i7 += Objdistance;
                            }
                            else
                            {
                                if(IsReceieve)
                                {
                                    iTween.MoveTo(Ist[j],iTween.Hash("y", Ist[j].transform.position.y - i7,"easeType",iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x, Ist[j].transform.position.y - i7,Ist[j].transform.position.z);
                                }
                                
                                i7 += Objdistance;
                            }
                        }

                        float i8 = Objdistance / 2;
                        for(int j = Ist.Count / 2 ;j < Ist.Count ; j++)
                        {
                            if(j == Ist.Count / 2)
                            {
                                if(IsReceieve)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2],iTween.Hash("y",Ist[Ist.Count / 2].transform.position.y + i8, "easeType",iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + i8,Ist[Ist.Count / 2].transform.position.z);
                                }
                                
                                i8 += Objdistance;
                            }
                            else
                            {
                                if(IsReceieve)
                                {
                                    iTween.MoveTo(Ist[j],iTween.Hash("y", Ist[j].transform.position.y + i8,"easeType",iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x, Ist[j].transform.position.y + i8,Ist[j].transform.position.z);
                                }
                                
                                i8 += Objdistance;
                            }
                        }
                    }
                    //假如是奇数
                    else
                    {
                        //从右往左
                        float i5 = Objdistance;
                        for(int j = Ist.Count / 2 - 1;j >= 0 ; j--)
                        {
                            if(IsReceieve)
                            {
                                iTween.MoveTo(Ist[j],iTween.Hash("y", Ist[j].transform.position.y - i5,"easeType",iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x,Ist[j].transform.position.y - i5,Ist[j].transform.position.z);
                            }
                            
                            i5 += Objdistance;
                        }
                        //从左往右
                        float i6 = Objdistance;
                        for(int j = Ist.Count / 2 + 1 ;j < Ist.Count; j++)
                        {
                            if(IsReceieve)
                            {
                                iTween.MoveTo(Ist[j],iTween.Hash("y", Ist[j].transform.position.y + i6,"easeType",iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x,Ist[j].transform.position.y + i6,Ist[j].transform.position.z);
                            }
                            
                            i6 += Objdistance;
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

    //添加动态线
    void SetLine(GameObject obj, List<GameObject> objList,float OffsetX, float OffsetY, float OffsetTargetX,float OffsetTargetY)
    {
        // Previous lines are removed first, so each call, one per frame from Update, replaces them
        // rather than piling them up.
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            // A line starts 0.5 to the right of the given object, plus the caller's y offset.
            m_linePos[0] = new Vector2(obj.transform.position.x + OffsetX, obj.transform.position.y + OffsetY);
            // It ends at each list item, shifted by the caller's target offsets: 0.5 to the left,
            // and 0.2 lower for angle questions.
            m_linePos[1] = new Vector2(objList[i].transform.position.x + OffsetTargetX, objList[i].transform.position.y + OffsetTargetY);
            // Two points with LineType.Discrete make exactly one segment per item.
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = new Color32(60, 120, 210, 255);
            m_line.Draw();
            m_listLines.Add(m_line);
        }
        // Vectrosity's canvas is switched to world space at sorting order 6, so the lines render
        // among the scene sprites rather than as a screen overlay.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject canvasObj = GameObject.Find("VectorCanvas");
            canvasObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvasObj.GetComponent<Canvas>().sortingLayerName = "Default";
            canvasObj.GetComponent<Canvas>().sortingOrder = 6;
        }
    }

    //清空动态线
    void ClearLine()
    {
        // Destroys the lines made by the last SetLine call and empties the tracking list, so the
        // next rebuild starts from nothing.
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    //重新开始当前操作
    void RedoCurrentTest()
    {
        // Redo is ignored while an animation chain is running. Rebuilding mid-chain would leave
        // pending callbacks pointing at destroyed objects.
        if (!m_duringAnimation)
        {
            //删除之前部分的的操作，清空质量条上面刷新的操作，清空有关操作
            ChangeiOSConfirmButton(false);
            // NewTest rebuilds the question at the current m_currentTest, so the same question
            // comes back.
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    //Ipad版操作
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // On tablets, a choice needs a down and then an up on a number button with no exit in
        // between; an exit drops the pending selection.
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                // m_buttonName has already been set from the sender by MouseActions, except when
                // the sender is the confirm button.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "NumberButtonGroup")
                {
                    if (m_IsSelectButtonClick == m_buttonName)
                    {
                        m_IsSelectButtonClick = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                    {
                        // Remembers the pressed button. The rim shows it as pending until the up
                        // or exit event.
                        m_IsSelectButtonClick = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                }
                break;
            case "up":
                // m_IsSelectButtonClick is tested through Unity's object truthiness, so a cleared
                // or destroyed reference counts as false.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "NumberButtonGroup" && m_IsSelectButtonClick)
                {
                    m_IsSelectButtonClick = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);

                    // Input is locked before the 0.3 second delay, so no second choice can start
                    // while HideBtn is pending.
                    m_duringAnimation = true;
                    Invoke("HideBtn", 0.3f);
                }
                break;
        }
    }

    /// <summary>
    /// Routes pointer events: it ignores everything during animations and handles redo. It records
    /// the last real sender in m_buttonName and hands the rest to the tablet or desktop handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // During an animation chain, even the base handler is skipped.
        if (m_duringAnimation)
        {
            return;
        }

        // The base handler runs before the p_blocked check, so it still sees events while this
        // class ignores them.
        base.MouseActions(sender, eventString);

        if(p_blocked)
        {
            return;
        }

        //删除掉之前的操作
        if (sender == p_redo && eventString == "down")
        {
            // Execution continues after a redo, so the redo button itself also passes through the
            // checks below.
            RedoCurrentTest();
        }
        //下面是显示的视图操作
        //判断是否是质量条组的东西
        if(sender.transform.parent == p_statusBar.transform)
        {
            // Items on the status bar are left to the base handler.
            return;
        }
        //判断不是确认框标记按钮名字
        if (sender != p_iOSConfirmButton)
        {
            // The confirm button is not recorded, so m_buttonName keeps the last real button for
            // the tablet up event.
            m_buttonName = sender;
        }
        //查看是Pad还是PC，Pad怎么操作，PC怎么操作

        if (ResourceManager.Instance.isTablet)
        {
            // Tablets use the press-and-release flow above; the desktop flow below selects on the
            // press itself.
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                //判断鼠标进入
                case "enter":
                    // Only children of the group named "NumberButtonGroup" react. That name must
                    // match the one given in InitGroup.
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    break;
                    //判断鼠标按下
                case "down":
                    // On desktop a single press commits the choice and locks input before the
                    // delayed HideBtn.
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        //禁止操作
                        m_duringAnimation = true;
                        Invoke("HideBtn", 0.3f);
                    }
                    break;
            }
        }
    }

    //把其他的提示数字按钮隐藏掉
    void HideBtn()
    {
        // The chosen button is found by reference equality with m_buttonName. Every other button
        // shrinks away.
        for (int i = 0; i < m_NumberButtonIst.Count; i++)
        {
            if (m_NumberButtonIst[i] != m_buttonName)
            {
                // Each other button shrinks to zero over 0.5 seconds with easeInBack. Its
                // completion calls Hide to deactivate it.
                iTween.ScaleTo(m_NumberButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack
                    , "oncomplete", "Hide", "oncompleteparams", m_NumberButtonIst[i], "oncompletetarget", gameObject));
            }
            else
            {
                // From here on, m_CurrentClickTarget holds the chosen button for the whole
                // animation chain.
                m_CurrentClickTarget = m_NumberButtonIst[i];

                //m_CurrentClickTarget的名字转换为数值
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);

                // Parsing the name gives the item count, for example "6" gives 6. Names come only
                // from InitNumberButton, so they always parse.
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);

                // After one second the chosen button travels back to the button anchor at speed 6.
                // Arriving triggers MoveCurrentNumberButton.
                iTween.MoveTo(m_CurrentClickTarget,iTween.Hash("position",m_NumberButtonGoalDot.transform.position,"speed",6,"delay",1,"easeType",iTween.EaseType.linear,"oncomplete","MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", gameObject));
            }
        }
    }

    /// <summary>
    /// Shared oncomplete target for iTween fades and shrinks. It receives the object to deactivate
    /// as its parameter.
    /// </summary>
    void Hide(GameObject I)
    {
        //成为失活状态
        I.SetActive(false);
    }

    //移动当前选择按钮
    void MoveCurrentNumberButton(GameObject I)
    {
        //当前物体的文字循环
        iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f
            , "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", gameObject));
        // The Idle sprite fades out over 0.5 seconds and is then deactivated. MoveTarget follows
        // after one second, independent of that fade.
        Invoke("MoveTarget",1.0f);
    }

    //移动目标物体和目标物体按钮
    void MoveTarget()
    {
        // Both texts are tinted blue, then the shape and its backdrop slide 2 units left. Only the
        // shape's tween carries MoveTargetAfter, which works because both share distance, speed
        // and delay.
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().color = new Color32(80, 166, 255, 255);
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(80, 166, 255, 255);

        //目标物体
        iTween.MoveBy(m_ELASTargetObject, iTween.Hash("x",-2.0f,"speed",3.5f,"delay",0.5f,"easeType",iTween.EaseType.linear,"oncomplete","MoveTargetAfter", "oncompletetarget", gameObject));
        //目标物体背景按钮
        iTween.MoveBy(m_ELASTargetObjectBG, iTween.Hash("x",-2.0f,"speed",3.5f,"delay",0.5f,"easeType",iTween.EaseType.linear));
    }

    //移动后渐隐单位
    void MoveTargetAfter()
    {
        // The backdrop fades out after 0.5 seconds and is deactivated, leaving the bare shape.
        iTween.ColorTo(m_ELASTargetObjectBG ,iTween.Hash("a", 0
                        , "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide"
                        , "oncompleteparams", m_ELASTargetObjectBG, "oncompletetarget", gameObject));

        //渐隐后将单位字体变成黑色
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(51,51,51,255);

        // After one second the number text moves to y 1, and AgainMoveText follows when it
        // arrives.
        iTween.MoveTo(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, iTween.Hash("y", 1
                        , "time", 1.0f, "delay", 1, "easetype", iTween.EaseType.easeInBack
                        ,"oncomplete", "AgainMoveText", "oncompletetarget", gameObject));
    }

    //再次移动文本
    void AgainMoveText()
    {
        //第二次改变当前数字按钮文本颜色并移动到指定位置
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().text = m_CurrentClickTarget.name;
        // The number text now shows the button's name, which is its value, in dark grey.
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().color = new Color32(51,51,51,255);

        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(80,166,255,255);

        // The type label moves to x -3, the same x at which ProduceMeasureTarget creates the
        // selection items.
        iTween.MoveTo(m_CurrentClickTarget.transform.Find("Text/TypeText").gameObject, iTween.Hash("position", new Vector3(-3, 1,0)
                        , "time", 1.0f, "delay", 1, "easetype", iTween.EaseType.easeInBack
                        ,"oncomplete", "InvokeProduceMeasureTarget", "oncompletetarget", gameObject));
    }

    //无参调用有参
    void InvokeProduceMeasureTarget()
    {
        // iTween can call a method but cannot delay it, so this wrapper adds the 0.5 second pause
        // through Invoke.
        Invoke("ProduceMeasureTarget",0.5f);
    }

	//生成测量目标物体面板
	void ProduceMeasureTarget()
	{
        //准备隐藏和生成测量时的颜色和文本线面板
		m_CurrentClickTarget.transform.Find("Text/TypeText").gameObject.SetActive(false);

        // Creates as many items as the chosen value at local (-3, 1.2) in mode 1, so they show
        // Enter and tween apart vertically.
        InitSelectTarget(m_CurrentClickTargetNumber, new Vector3(-3, 1.2f,0),1);

        // From here, Update draws a line from the number text to each item every frame until the
        // coroutine clears them.
        m_IsSetLine = true;

        //分开写富余代码容易看明白
        Distinguish_Right_Error_Dot();

        //控制程序启动器
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }

    //判断正确或者错误目标物体
    void Distinguish_Right_Error_Dot()
    {
        //选择值列表数量小于等于记录目标物体数量
        if(m_SelectTargetIst.Count <= m_AllTargetDotIst.Count)
        {
            // If no more items were chosen than there are target markers, all of them count as
            // placed and none as extra.
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
        //选择值列表数量大于记录目标物体数量
        else
        {
            // Otherwise the first items, one per target marker, are placed and the rest become
            // extras. For example, 5 items on 4 markers give 4 placed and 1 extra.
            for (int i = 0; i < m_AllTargetDotIst.Count; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
            for(int i = m_AllTargetDotIst.Count; i < m_SelectTargetIst.Count; i++)
            {
                m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
    }

    //等待产生能接受测量的按钮之后马上移动测量目标物体到测量按钮位置
    /// <summary>
    /// 1秒后关闭动态连接线，显示相关判断面板，切换player的位置，效果消失
    /// 移动相关目标物体和表示正确物体数和正确物体数的面板动画
    /// </summary>
    IEnumerator MoveToTargetRelativelyTargetDot()
    {
        // The one-second wait matches the spread tween, so the lines follow the items until they
        // settle.
        yield return new WaitForSeconds(1.0f);

        //关掉动态链接虚拟线
        m_IsSetLine = false;
        // The lines are switched off before clearing; otherwise Update would redraw them on the
        // next frame.
        ClearLine();

        //用于比较判断的数量从-1-0-1然后消失后显示出来，距离大小进行相关处理
        iTween.ColorTo(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, iTween.Hash("a", 0.2f, "time", 1, "delay", 0.5f));

        //把目标物体和最接近的物体位置相对参考性移动
        MoveRightTargetList(m_RightTargetIst,m_AllTargetDotIst,m_CurrentType[m_currentTest]);
    }

    //移动正确面板到正确和最接近的提示物上面
    void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst,int StateType)
    {
        //判断当前所有正确面板
        for(int i = 0; i < Ist.Count; i++)
        {
            // The last item has the largest delay (0.5 + 0.1i) with the same one-second duration,
            // so its completion marks the end of the whole group. Four items have delays 0.5, 0.6,
            // 0.7 and 0.8, so the callback fires at 1.8 seconds.
            if(i == Ist.Count - 1)
            {
                //判断是长或者角还是其他
                if(StateType == 0)
                {
                    // Side questions continue with bar scaling, and angle questions with the
                    // marker fade.
                    iTween.MoveTo(Ist[i], iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f + i * 0.1f,"easeType",iTween.EaseType.linear,"oncomplete","ShowRelativelyTargetSide", "oncompletetarget", gameObject));
                }
                else if(StateType == 1)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f + i * 0.1f,"easeType",iTween.EaseType.linear,"oncomplete","ShowRelativelyTargetAngle", "oncompletetarget", gameObject));
                }
            }
            else
            {
                // The index is shared with targetIst, so there must be at least as many markers as
                // items. Distinguish_Right_Error_Dot guarantees this.
                iTween.MoveTo(Ist[i], iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f + i * 0.1f,"easeType",iTween.EaseType.linear));
            }
            //旋转正确面板
            iTween.RotateTo(Ist[i],iTween.Hash("rotation",targetIst[i].transform.eulerAngles,"time",1,"delay",0.5f + i * 0.1f,"easeType",iTween.EaseType.linear));
        }
    }

    //显示长提示图形
    void ShowRelativelyTargetSide()
    {
        int ReceiveIndex = 0;
        // Target group 0 reads the three-value table and every other group reads the four-value
        // table.
        if(m_TargetIndex[m_currentTest][0] == 0)
        {
            ReceiveIndex = 0;
        }
        else
        {
            ReceiveIndex = 1;
        }
        for(int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if(i == m_RightTargetIst.Count - 1)
            {
                // Bar i is stretched along y to entry i of the row for this variant. For group 0
                // with variant 2, the bars become 2.9, 3.2 and 5.0 tall. Only the last bar's tween
                // continues the chain, and all bars share the same timing.
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("y",m_SideLong[ReceiveIndex][m_TargetTypeIndex[m_currentTest]][i],"time",1.0f,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","MoveToTargetRelativelyCloseDot","oncompletetarget",gameObject));
            }
            else
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("y",m_SideLong[ReceiveIndex][m_TargetTypeIndex[m_currentTest]][i],"time",1.0f,"delay",0.5f,"easetype",iTween.EaseType.linear));
            }
        }
    }

    //显示角提示图形
    void ShowRelativelyTargetAngle()
    {
        // Each angle item fades out its Enter sprite and fades in the marker copy under Target.
        // The last item's fade continues the chain.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));

            //打开正确提示地图物体目标
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);

            if (i == m_RightTargetIst.Count - 1)
            {
                //显示正确提示地图物体目标
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                //显示正确提示地图物体目标
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Moves each placed item from its target marker onto the close marker with the same index over
    /// 0.5 seconds. There must be at least as many close markers as placed items.
    /// </summary>
    void MoveToTargetRelativelyCloseDot()
    {
        //移动正确面板到对应最接近的提示物上面
        for (int i = 0; i < m_RightTargetIst.Count;i++ )
        {
            if(i == m_RightTargetIst.Count - 1)
            {
                // Every tween here has the same timing, so the last one's TargetJudge call comes
                // after all items have arrived.
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear,"oncomplete","TargetJudge", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position",m_AllCloseDotIst[i].transform.position,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear));
            }
            //旋转正确面板
            iTween.RotateTo(m_RightTargetIst[i],iTween.Hash("rotation",m_AllCloseDotIst[i].transform.eulerAngles,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear));
        }
    }

    //目标物体判断，正确在地图上闪烁，错误在选择面板闪烁
    void TargetJudge()
    {
        //选择框错误的提示数量
        if(m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            //显示本身身上的线
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            //显示正确提示目标物体显示
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a",0,"time",0.5f,"delay",0.5f));
            //正面目标物体上混色
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            // Equal counts mean every close marker got an item. The shape's outline fades in, its
            // fill fades in after two seconds, and its rim fades out.
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a",0,"time",1.0f,"delay",2,"easeType",iTween.EaseType.linear));
            //最后锁住目标，面板消失
            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a",0,"time",0.5f,"delay",1.0f,"oncompete","Hide","oncompleteparams",m_ELASTargetObject.transform.Find("Rim").gameObject,"oncompletetarget", gameObject));

            //额外数量正确面板消失
            for (int i = 0; i < m_RightTargetIst.Count ; i++)
            {
                // The placed items fade out after one second.
                iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 1.0f, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", gameObject));
            }

            //下面开始为错误判断，判断DOT是否严重错误（判断是和正确闪烁错误的DOT一起闪烁），判断是否延迟1..5s
            Invoke("ErrorJudge", 3.5f);
        }
        //连接线的数量少于总数量的数量就算错误
        else if(m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            // With fewer placed items than close markers, the placed ones flicker: the bar for
            // side questions, or the marker copy for angle questions.
            if(m_CurrentType[m_currentTest] == 0)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst,"Enter",0.25f));
            }
            else if(m_CurrentType[m_currentTest] == 1)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst,"Target/AngleTarget",0.25f));
            }
        }
    }

    /// <summary>
    /// Runs 3.5 seconds after a full placement, once the fades started in TargetJudge have had time
    /// to finish.
    /// </summary>
    void ErrorJudge()
    {
        //看是否少摆放又多摆放了
        //全部摆放正确了物体，还有多余物体
        if (m_ErrorTargetIst.Count > 0)
        {
            // Every marker was filled, but extra items remain. Those extras flicker, and the
            // answer then fails in ErrorDropOut.
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));
        }
        else
        {
            // This is the only place that marks a question as answered correctly.
            m_currentTestIsCorrect = true;
            InvokeFinish();
        }
    }

    //错误闪烁
    /// <param name="Ist">列表</param>
    /// <param name="Path">路径</param>
    /// <param name="FlickerTime">闪烁时间</param>
    IEnumerator ErrorFlicker(List<GameObject> Ist,string Path,float FlickerTime)
    {
        // After 1.5 seconds the sprites switch to the error colour, back to the base colour, then
        // to the error colour again, FlickerTime apart. With 0.25 that totals 2.25 seconds, and
        // the sprites stay in the error colour.
        yield return new WaitForSeconds (1.5f);

        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
        }

        yield return new WaitForSeconds (FlickerTime);

        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
        }

        yield return new WaitForSeconds (FlickerTime);

        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
        }

        yield return new WaitForSeconds (FlickerTime);

        // The fall animation depends on the current question's type.
        ErrorDropOut(m_CurrentType[m_currentTest]);
    }

    //错误滑出
    void ErrorDropOut(int type)
    {
        // Every path into this method is a wrong answer.
        m_currentTestIsCorrect = false;
        //少摆放了物体
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            // Too few items: the failure marker goes to the left edge of the shape's outline. The
            // shape falls to ground y plus the outline's half-height, and the selection group
            // falls one unit lower. For example, ground y -4.5 with half-height 1.2 gives -3.3 and
            // -4.3. The group's tween calls InvokeFinish.
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x,0f,0f);
            //正面目标物体降落位置
            float ErrorDropY = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            //目标物体滑落
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y", ErrorDropY, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
            //选择面板滑落
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", ErrorDropY - 1, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
        }
        //0：长
                else if(type == 0)//多摆放几个
        {
            // Extra side bars: the marker is offset left of -3.1 by the first bar's y half-extent.
            // Each extra falls to a stack height ErrorDropY + i * 0.14, one 0.1 seconds after the
            // other, so three extras land at +0, +0.14 and +0.28.
            m_ErrorGoalDot.transform.position = new Vector3(-3.1f - m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y,0f,0f);
            //多摆放时，即长，每个提示物体面板降落位置
            float ErrorDropY = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x ;
            // Only the last extra's tween calls InvokeFinish. The i == 0 branch gives the same
            // height as the general formula with i set to 0.
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                //假如第一个
                if(i == 0)
                {
                    //假如最后一个，调用一次力的函数
                    if(i == m_ErrorTargetIst.Count - 1)
                    {
                        //减少正确面板降落
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", ErrorDropY, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack,"oncomplete","InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        //减少正确面板降落
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", ErrorDropY, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
                //不是第一个，在第一个面板下面开始生成其他不同层次的面板
                else
                {
                    //假如最后一个，调用一次力的函数
                    if(i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", ErrorDropY + i * 0.14f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack,"oncomplete","InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        //减少正确面板降落
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", ErrorDropY + i * 0.14f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
            }
        }
        //1：角
        else if(type == 1)//多摆放几个
        {
            // Extra angle items follow the same scheme. The base height uses the sprite's full
            // height, and the stack step is 0.18.
            m_ErrorGoalDot.transform.position = new Vector3(-3.1f - m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x,0f,0f);
            //多摆放时，即角，每个提示物体面板降落位置
            float ErrorDropY = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                //假如第一个
                if(i == 0)
                {
                    //假如最后一个，调用一次力的函数
                    if(i == m_ErrorTargetIst.Count - 1)
                    {
                        //减少正确面板降落
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", ErrorDropY, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        //减少正确面板降落
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", ErrorDropY, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
                //不是第一个，在第一个面板下面开始生成其他不同层次的面板
                else
                {
                    //假如最后一个，调用一次力的函数
                    if (i == m_ErrorTargetIst.Count - 1)
                    {                        //减少正确面板降落
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", ErrorDropY + i * 0.18f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack,"oncomplete","InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        //减少正确面板降落
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", ErrorDropY + i * 0.18f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    } 
                }
            }
        }
    }

	//走向回归函数
	void InvokeFinish()
	{
		// Adds a 0.5 second pause before Finish, since an iTween completion cannot delay the call
		// itself.
		Invoke("Finish",0.5f);
	}

	/// <summary>
	/// Shows the player and reports the result to the status bar. Whatever follows Finish comes
	/// from those calls.
	/// </summary>
	void Finish()
	{
		//先显示角色
		p_player.SetActive(true);
		
		if(m_currentTestIsCorrect)
		{
			// The question index advances only here, so a failed question is rebuilt unchanged by
			// the next NewTest.
			m_currentTest ++;
			
            // Progress is the share of the seven questions answered; after the third success it is
            // 3/7, about 0.43.
            float progressPercentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progressPercentage);
		}
		else
		{
            UpdatePlayerOnSuccess();
            // The failure beacon is shown and then moved by FailedEffect to m_ErrorGoalDot, which
            // ErrorDropOut placed for this failure.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}

    //错误特效
    void FailedEffect()
    {
        //错误特效
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    /// <summary>
    /// Destroying the groups also destroys the selection items and buttons parented to them. The
    /// lists are then cleared, so the next question does not touch destroyed objects.
    /// </summary>
    void ClearALLTarget()
    {

        if (m_ELASTargetObjectBG != null)
        {
            Destroy(m_ELASTargetObjectBG);
        }

        if (m_ELASTargetObject != null)
        {
            Destroy(m_ELASTargetObject);
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_TargetButtonGroup != null)
        {
            Destroy(m_TargetButtonGroup);
        }
        if (m_NumberButtonGroup != null)
        {
            Destroy(m_NumberButtonGroup);
        }
        // m_ELASAngleIst and m_ELASNumberButtonIst hold package prefabs and are kept; only the
        // per-question lists are emptied.
        m_SelectTargetIst.Clear();
        m_NumberButtonIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
    }

	//下一题，开启新一轮测试,删除掉之前添加数值
	protected override void NewTest()
	{
        // Clears the old question before unlocking input, so no stale object can be selected.
        ClearALLTarget();
        
	    m_duringAnimation = false;
	    m_IsSelectButtonClick = null;

	    // Rebuilds the question at the current m_currentTest, using the data drawn at Start.
	    BuildSectionUI();
	}
}
