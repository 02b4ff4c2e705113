/*
 * A counting exercise scene built on SectionManager. It draws a set of eight tests, each with a
 * number of identical sprites to count. The sprites are either scattered at random or laid out in
 * two centred rows. The player clicks or taps each sprite once: a new sprite counts, while a
 * sprite clicked again counts as a repeat. On level 0, a Vectrosity line follows the clicks and
 * the pointer. When the number of clicks reaches the number of sprites, the counted sprites fly
 * into a box and ride off on the conveyor, and Finish compares the counts to score the test. Start
 * must run InitBackGround before InitGameVariables, because the sprite type list it fills sets the
 * random range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;         // 使用它的 List
using System;
using Vectrosity;

public class ObjectToTwentyLigatureCountingManager : SectionManager
{
	//- Typed field -//
    private string m_buttonName;                                    // 上一次碰撞物体名字
    /// <summary>
    /// The object under the latest pointer event, set in MouseActions. The click handlers read it
    /// to mark, count and record that object.
    /// </summary>
    private GameObject m_currentClickSendr;                         // 当前点击碰撞物体名字
    /// <summary>
    /// World position of the latest clicked object. Update appends it as a fixed vertex of the
    /// level 0 line.
    /// </summary>
    private Vector3 m_m_currentClickSendrPos;                       // 当前点击碰撞物体坐标
    private GameObject m_BoxGoalDot;                                // 盒子目标点坐标
    private GameObject m_EndGoalDot;                                // 成对到达目标点坐标
    private GameObject m_ErrorGoalDot;                              // 错误物体目标点坐标
    private GameObject m_fixProduceARowDot;                         // 原先单行目标点排序位置
    private GameObject m_fixProduceTwoRowUpDot;                     // 原先双行目标点排序位置（上排）
    private GameObject m_fixProduceTwoRowDownDot;                   // 原先双行目标点排序位置（下排）
    private GameObject m_target;                                    // Prefab根对象
    private GameObject m_targetGroup;                               // 目标父集合
    private GameObject m_IsTouchClick;                              // 在iOS平台是否滑动
    private List<GameObject> m_fixProduceTwoRowUpIst;               // 原先单行目标物体集合（up）
    private List<GameObject> m_fixProduceTwoRowDownIst;             // 原先单行目标物体集合（down）

    private List<GameObject> m_targetIst;                           // 目标物体集合
    private List<GameObject> m_targetTypeIst;                       // 目标物体类型集合
    private List<GameObject> m_targetArrangeIst;                    // 碰撞后重新聚合物体
    private List<GameObject> m_targetArrangeLineIst;                // 碰撞后顺序物体集合
    private List<int> m_ErrorIst;                                   // 错误的物体集合的下标集合
    private List<GameObject> m_SurplusTarget;                       // 在Finish接口处的错误物体集合(逻辑处理，在最后存储)

    private float m_targetBorderX;                                  // 目标物体碰撞盒子X边界
    private float m_targetborderY;                                  // 目标物体碰撞盒子Y边界
    private float m_targetSize;                                     // 目标物体大小
    private float m_GoundYValue;                                    // 地面Y值
    private float m_currentNumber;                                  // 实际生成集合数
    /// <summary>
    /// Index where TargetArrangeClassify splits the targets into two rows: Count / 2, so an odd
    /// count puts the extra object in the second half.
    /// </summary>
    private int targetNumHalf;
    private int m_maxResult;                                        // 最大范围
    private int m_maxTest;                                          // 最大数目
    private int m_currentLevel;                                     // 当前关卡
    private int m_currentTest;                                      // 当前次数
    private float percentage;                                       // 当前通过百分比
    /// <summary>
    /// Counts every counted click, repeats included. The test ends when it equals the number of
    /// objects.
    /// </summary>
    private int m_selectedNum;                                      // 目标物体是否点击
    /// <summary>
    /// Index into m_targetArrangeIst of the earlier click that the current repeat click matched.
    /// </summary>
    private int m_IsTwoClickNum;                                    // 固定的点击物体数组下标
    private int[] m_invertedOrder;                                  // 1:顺序，0:倒序（影响排序摆放）
    private int[] m_objectNumbers;                                  // 目标物体数目集合
    private int[] m_spirits;                                        // 目标物体属性集合
    private int m_objectNumbersTemp;                                // 目标物体数目
    private int m_spiritsTemp;                                      // 目标物体属性
    private float m_positionXTemp;                                  // X位置
    private float m_positionYTemp;                                  // Y位置
    private bool m_IsInvertedOrder;                                 // 倒序正序
    private bool m_currentTestIsCorrect;                            // 问题是否完成
    private bool m_duringAnimation;                                 // 是否在问题还没回答完或发生失败反馈
    private bool m_IsAccord;                                        // 是否符合初始化条件
    private bool m_IsTwoClick;                                      // 是否双次点击
    private bool m_IsAllLine;                                       // 是否完成全部线
    private bool m_IsLine;                                          // 是否在划线限制（即划线开关）
    private bool m_addLine;                                         // 限制误操作添加
    private bool m_IsAdd;                                           // 是否允许物体参与划线
    private bool m_IsEndLien;                                       // 是最后一次划线
    private bool m_IsiosSetLine;
    private bool m_IsiosAddline;
    /// <summary>
    /// Number of points the level 0 line may hold: objects + 1, that is one fixed vertex per click
    /// plus the free end that follows the pointer.
    /// </summary>
    private int m_linePosCound;
    private VectorLine m_line;
    /// <summary>
    /// Segments drawn by SetLineTwoDot and SetLineAllDot. ClearLine destroys them together.
    /// </summary>
    private List<VectorLine> m_listLines;
    /// <summary>
    /// Two-point buffer reused for every straight segment.
    /// </summary>
    private List<Vector2> m_linePos;
    /// <summary>
    /// Free end of the level 0 line, in world space. It keeps its last value while the pointer is
    /// outside the allowed vertical band.
    /// </summary>
    private Vector3 moveDotV3;
    private List<GameObject> m_LinePictureIst;
    private float m_FixLineLength;                                  // 物体初始化长度
    private float m_CurrentLineLength;                              // 划线物体长度
    private float m_RotateAngle;                                    // 物体旋转方向
    private Color32 m_LineColor;

    // 来自 Resource
    private GameObject m_textMeshPrefab;
    private GameObject m_WallPrefab;
    private GameObject m_dotCountFunctionGotPrefab;
    private GameObject m_dotCountTexturesPrefab;
    private GameObject m_BoxPrefab;
    private GameObject m_BoxTweenPrefab;
    private GameObject m_MachinePrefab;
    private List<GameObject> m_BoxTweenIst;

    private GameObject m_dotCountFunctionGot;
    private GameObject m_dotCountTextures;
    private GameObject m_targetText;
    private GameObject m_Wall;
    private GameObject m_Box;
    private GameObject m_Machine;
    private GameObject m_Machine_Wheel;
    private GameObject m_Machine_Conveyor;
    
    // 变色用的内容
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

	//- Tasks -//
	public ObjectToTwentyLigatureCountingManager()
	{
        m_fixProduceTwoRowUpIst = new List<GameObject>();
        m_fixProduceTwoRowDownIst = new List<GameObject>();
        m_targetIst = new List<GameObject>();
        m_targetTypeIst = new List<GameObject>();
        m_targetArrangeIst = new List<GameObject>();
        m_targetArrangeLineIst = new List<GameObject>();
        m_ErrorIst = new List<int>();
        m_SurplusTarget = new List<GameObject>();
        // Random.Range with ints excludes the upper bound, so the largest possible object count is
        // 20.
        m_maxResult = 21;
        m_maxTest = 8;
        m_IsAccord = true;
        m_IsAllLine = true;
        m_IsLine = true;
        m_listLines = new List<VectorLine>();
        // The two zero points only size m_linePos. SetLineTwoDot and SetLineAllDot overwrite both
        // before each use.
        List<Vector2> temp = new List<Vector2>();
        temp.Add(Vector2.zero);
        temp.Add(Vector2.zero);
        m_linePos = temp;
        m_LinePictureIst = new List<GameObject>();
        m_LineColor = new Color32(30, 32, 137,255);
        m_BoxTweenIst = new List<GameObject>();
	}

	//- Super Methods -//
	private void Start ()
	{	
		// Order matters: fonts are set on prefabs before any are instantiated, and InitBackGround
		// fills m_targetTypeIst before InitGameVariables picks sprite types from it.
		base.BuildCommonUI();
        m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
        InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}

    private void Update()
    {
        if (!p_blocked)
        {
            // Live line drawing runs only on level 0, while the line is enabled and before the
            // final polyline takes over (m_IsEndLien). m_IsAllLine stays false from the end of a
            // test until NewTest.
            if (m_currentLevel == 0 && m_IsLine && m_IsEndLien == false && m_IsAllLine)
            {

                // 限制划线位置
                if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < 5f)
                {
                    // 限制划线位置
                    if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y > -6f)
                    {
                        
                        // Only pointer positions with world y between -6 and 5 update the free
                        // end. Outside that band the else branches leave moveDotV3 unchanged, so
                        // the line stays inside the play area.
                        moveDotV3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    }
                    else
                    {
                        moveDotV3 = moveDotV3;
                    }                    
                }
                else
                {
                    moveDotV3 = moveDotV3;
                }

                // On a tablet no mouse-button test is made. The tap handler sets m_IsAdd on
                // release, and the point is added on the next frame.
                if (ResourceManager.Instance.isTablet)
                {
                    if (m_IsAdd && m_addLine == false)
                    {
                        // 产生线的关键点集合
                        m_line.points2.Add(m_m_currentClickSendrPos);
                        if (m_line.points2.Count >= 2)
                        {
                            m_line.points2[m_line.points2.Count - 2] = m_m_currentClickSendrPos;
                        }
                        if (m_line.points2.Count == 1)
                        {
                            // After the first click there is only one point. A placeholder second
                            // point is added so the free end exists and the line can be drawn.
                            m_line.points2.Add(Vector2.zero);
                        }
                        else if (m_line.points2.Count >= m_linePosCound)
                        {
                            // With 3 objects m_linePosCound is 4, so the third click brings the
                            // count to 4 and further points are refused. The last click normally
                            // never reaches here, because EndClickEvent clears m_IsAdd first.
                            m_addLine = true;
                        }
                        m_IsAdd = false;
                        m_IsiosAddline = false;
                    }
                }
                else
                {
                    // 产生线的关键点集合
                    if (Input.GetMouseButtonDown(0) && m_IsAdd && m_addLine == false)
                    {
                        m_line.points2.Add(m_m_currentClickSendrPos);
                        if (m_line.points2.Count >= 2)
                        {
                            m_line.points2[m_line.points2.Count - 2] = m_m_currentClickSendrPos;
                        }
                        if (m_line.points2.Count == 1)
                        {
                            m_line.points2.Add(Vector2.zero);
                        }
                        else if (m_line.points2.Count >= m_linePosCound)
                        {
                            m_addLine = true;
                        }
                        m_IsAdd = false;
                    }
                }                

                // 划线
                if (m_line.points2.Count >= 2)
                {
                    // The last point always tracks the pointer, so the line shows a segment from
                    // the last clicked object to the cursor.
                    m_line.points2[m_line.points2.Count - 1] = moveDotV3;
                    m_line.Draw();
                }

                // 准备NGUI渲染部分
                if (GameObject.Find("VectorCanvas"))
                {
                    GameObject canvas = GameObject.Find("VectorCanvas");
                    canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                    canvas.GetComponent<Canvas>().sortingLayerName = "Default";
                    canvas.GetComponent<Canvas>().sortingOrder = 20;
                }
            }

            // While the final polyline is active, every frame clears the old segments and redraws
            // one segment per consecutive pair of clicked objects, so segments do not pile up.
            if (m_IsEndLien == true)
            {
                m_IsAllLine = false;
                SetLineAllDot(m_targetArrangeLineIst);
            }            
        }
    }

	/// <summary>
	/// Each asset is fetched by name from p_assetBundle. A missing name leaves its field null, and
	/// the Init methods would then fail on it.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_textMeshPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_TextMesh");
        m_dotCountFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_FunctionGot");
		m_dotCountTexturesPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_Textures");
        m_MachinePrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_Machine");
        m_BoxPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_Box");
        m_BoxTweenPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_BoxTween");
        m_WallPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_Wall");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Ligature");
    }

	/// <summary>
	/// Changes the shared prefabs rather than instances, so every later Instantiate of the label
	/// and the box inherits the Chinese font and its material.
	/// </summary>
	private void InitAllfont(){
		// textMeshPrefab
		m_textMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        //-Box
        m_BoxPrefab.transform.Find("Panel/Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_BoxPrefab.transform.Find("Panel/Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

    // 改变场景背景主题
    private void ChangeBackGround(GameObject BG)
    {
        // Reuses the scene's existing Background object and only swaps its sprite, which makes a
        // GameObject named Background a precondition.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // The optional Top child becomes an overlay at sorting order 90, placed so its upper edge
        // sits at y=6 above the background centre. For example, a top with half-height 0.5 is
        // placed at local y 5.5.
        if(BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, (6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y),0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    private void InitBackGround()
    {

        ChangeBackGround(m_BackGroundPrefab);       
        float BgTop = 6;
        // The status bar is top-aligned the same way: centre at 6 minus its half-height.
        p_statusBar.transform.position = new Vector3(0, BgTop - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        // 初始化目标类型集合
        foreach (Transform child in m_dotCountTexturesPrefab.transform)
        {
            // Every child of the textures prefab is one selectable sprite type. Its count is the
            // range used for m_spirits.
            m_targetTypeIst.Add(child.gameObject);
        }

        // 初始化盒子动画
        foreach (Transform child in m_BoxTweenPrefab.transform)
        {
            // Children of the tween prefab, in order, become the box animation frames in InitBox.
            m_BoxTweenIst.Add(child.gameObject);
        }

        // 初始化BG
        m_Wall = Instantiate(m_WallPrefab);
        m_Wall.name = "Wall";
        m_Wall.transform.position = new Vector3(0, -3, 0);

        // 实例化FunctionGot的对象，内部Prefab写死，所以方便动态代码实例化
        m_dotCountFunctionGot = Instantiate(m_dotCountFunctionGotPrefab);
        m_dotCountFunctionGot.name = "DotCountFunctionGot";
        m_dotCountFunctionGot.transform.position = Vector3.zero;
    }

    // 初始化游戏逻辑
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_objectNumbers = new int[m_maxTest];
        m_spirits = new int[m_maxTest];
        m_invertedOrder = new int[m_maxTest];
        bool randomColumn = false;
        bool randomColumn2 = false;
        // Test i draws an object count from 2+i to 20, so the minimum rises from 2 for the first
        // test to 9 for the last. Each count and each sprite type is redrawn until it differs from
        // the previous test's value.
        for (int i = 0; i < m_maxTest; i++)
        {
            randomColumn = true;
            while (randomColumn)
            {
                int tip = 2 + i;
                m_objectNumbersTemp = UnityEngine.Random.Range(tip, m_maxResult);
                if (i == 0)
                {
                    m_objectNumbers[i] = m_objectNumbersTemp;
                    randomColumn = false;
                }
                else if (m_objectNumbers[i - 1] != m_objectNumbersTemp)
                {
                    m_objectNumbers[i] = m_objectNumbersTemp;
                    randomColumn = false;
                }
            }
            randomColumn2 = true;
            while (randomColumn2)
            {
                m_spiritsTemp = UnityEngine.Random.Range(0, m_targetTypeIst.Count);
                if (i == 0)
                {
                    m_spirits[i] = m_spiritsTemp;
                    randomColumn2 = false;
                }
                else if (i > 0 && m_spirits[i - 1] != m_spiritsTemp)
                {
                    m_spirits[i] = m_spiritsTemp;
                    randomColumn2 = false;
                }
            }
            // Integer Random.Range(0, 2) yields 0 or 1. A value of 1 sets m_IsInvertedOrder, which
            // swaps which half of the objects goes to the upper row.
            m_invertedOrder[i] = UnityEngine.Random.Range(0, 2);
        }
    }

    private void InitPritAndAllDot()
    {
        m_currentNumber = m_objectNumbers[m_currentTest];
        // 是否倒序
        if (m_invertedOrder[m_currentTest] == 1)
        {
            m_IsInvertedOrder = true;
        }
        else
        {
            m_IsInvertedOrder = false;
        }
        // The markers are looked up only for the first test. The holder object survives NewTest,
        // so the references stay valid, while their positions are reset below on every test.
        if (m_currentTest == 0)
        {
            // 控制对象及位置
            m_BoxGoalDot = m_dotCountFunctionGot.transform.Find("BoxGoalDot").gameObject;
            m_EndGoalDot = m_dotCountFunctionGot.transform.Find("EndGoalDot").gameObject;
            m_ErrorGoalDot = m_dotCountFunctionGot.transform.Find("ErrorGoalDot").gameObject;
            m_fixProduceARowDot = m_dotCountFunctionGot.transform.Find("FixProduceARowDot").gameObject;
            m_fixProduceTwoRowUpDot = m_dotCountFunctionGot.transform.Find("FixProduceTwoRowUpDot").gameObject;
            m_fixProduceTwoRowDownDot = m_dotCountFunctionGot.transform.Find("FixProduceTwoRowDownDot").gameObject;          
        }
        m_BoxGoalDot.transform.localPosition = new Vector3(0, -4.8f, 0);
        m_ErrorGoalDot.transform.localPosition = new Vector3(-2, -4.8f, 0);      
        m_fixProduceARowDot.transform.localPosition = new Vector3(0, 1, 0);
        m_fixProduceTwoRowUpDot.transform.localPosition = new Vector3(0, 3, 0);
        m_fixProduceTwoRowDownDot.transform.localPosition = new Vector3(0, -0.5f, 0);
    }

    // 场景里UI及物体构建
    protected override void BuildSectionUI(){
        // BgTop is unused in this method. The sizes set here feed the spacing that RandomTarget
        // enforces.
        float BgTop = 6;    //Background 离y中心的距离
        m_targetSize = 1;
        m_targetborderY = 1 * m_targetSize;
        m_targetBorderX = 1 * m_targetSize;     
        m_buttonName = " ";       
        // The build order is required: SetLine reads the current test's count, the player is
        // placed on the conveyor that InitMachine creates, and InitTarget and InitBox read the
        // markers that InitPritAndAllDot positions.
        SetLine();
        InitMachine();
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.gameObject.SetActive(false);
        // The player stands at x -7.5 on the conveyor: conveyor y plus the player's half-height,
        // minus 0.1. The player stays hidden until Finish activates it.
        p_player.transform.position = new Vector3(-7.5f, m_Machine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        InitGroup();
        InitPritAndAllDot();
        InitTarget();
        InitBox();
    }

    // 初始化Target容器
    private void InitGroup()
    {
        m_targetGroup = new GameObject("TargetGroup");
        m_targetGroup.transform.position = Vector3.zero;
    }

    // 初始化Target
    private void InitTarget()
    {
        // Objects are named target0, target1, and so on. The repeat-click check and m_buttonName
        // compare by name, so these names must stay unique within a test.
        for (int i = 0; i < m_objectNumbers[m_currentTest]; i++)
        {
            m_target = Instantiate(m_targetTypeIst[m_spirits[m_currentTest]]);
            m_target.transform.parent = m_targetGroup.transform;
            m_target.transform.localScale = new Vector3(1 * m_targetSize, 1 * m_targetSize, 1 * m_targetSize);
            m_target.transform.localPosition = Vector3.zero;
            m_target.name = "target" + i;
            m_target.AddComponent<OnMouseAction>();
            m_targetIst.Add(m_target);
            m_targetText = Instantiate(m_textMeshPrefab);
            m_targetText.transform.parent = m_target.transform.Find("Panel");
            m_targetText.GetComponent<TextMesh>().fontSize = 45;
            // The label sits under the object's Panel child. RightClickEvent writes the running
            // count into it on level 1.
            m_targetText.GetComponent<SetSortingOrder>().sortingOrder = 26;
            m_targetText.transform.localPosition = Vector3.zero;
            m_targetText.name = "Text";
        }
        InitTatgetArrange();
    }

    // 初始化Target的排布方式
    private void InitTatgetArrange()
    {
        // Level 0 always scatters the objects. Level 1 uses two centred rows until percentage
        // reaches 0.5; with eight tests, that means after four successful tests, and the rest are
        // scattered.
        if (m_currentLevel == 0)
        {
            // 每个物体的间距理论最小（0.5f），碰到边即为0.5f
            RandomTarget(m_targetIst, m_targetBorderX + 0.5f, m_targetborderY + 0.5f);
        }
        else if (m_currentLevel == 1)
        {
            // 随机现实排序方式，动态生成一样效果的迭代集合给Level0，随机Level0逻辑
            if (percentage < 0.5)
            {
                TargetArrangeClassify(m_targetIst, m_IsInvertedOrder);
                ArrangeTarget(m_fixProduceTwoRowUpIst, 1.5f, true);
                ArrangeTarget(m_fixProduceTwoRowDownIst, 1.5f, true);
            }
            else
            {
                // 每个物体的间距理论最小（0.5f），碰到边即为0.5f
                RandomTarget(m_targetIst, m_targetBorderX + 0.5f, m_targetborderY + 0.5f);
            }
        }
    }

    // 初始化流水线
    private void InitMachine()
    {
        m_Machine = Instantiate(m_MachinePrefab);
        m_Machine.name = "Machine";
        m_Machine_Wheel = m_Machine.transform.Find("Wheel").gameObject;
        m_Machine_Conveyor = m_Machine.transform.Find("Conveyor").gameObject;
        // The machine is raised by the wheel's half-height so that the wheel's bottom rests on
        // y=-6.
        m_Machine.transform.position = new Vector3(0, -6 + m_Machine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
    }

    // 初始化盒子
    private void InitBox()
    {
        m_Box = Instantiate(m_BoxPrefab);
        m_Box.name = "Box";
        m_Box.transform.position = m_BoxGoalDot.transform.position;

        // Spriter动画调用
        m_Box.transform.Find("Target").gameObject.AddComponent<SpriteAnimator>();
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_BoxTweenIst.Count];
        for (int i = 0; i < m_BoxTweenIst.Count; i++)
        {
            // Spriter动画数组赋值
            m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().sprites[i] = m_BoxTweenIst[i].GetComponent<SpriteRenderer>().sprite;
        }
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().enableAnimation = false;
    }

    // 分类集合，让单行集合变成双行集合
    private void TargetArrangeClassify(List<GameObject> Ist, bool IsBool)
    {
        // Every object in a half is put on the same row marker. ArrangeTarget then spreads them
        // out around that point. Writing world positions into localPosition works because
        // TargetGroup sits at the origin.
        int targetNum = Ist.Count;
        targetNumHalf = targetNum / 2;
        // For example, with 7 objects and IsBool false, objects 0 to 2 go to the upper row and 3
        // to 6 to the lower row. With IsBool true, the rows swap.
        if (IsBool == false)
        {
            for (int i = 0; i < targetNumHalf; i++)
            {
                m_fixProduceTwoRowUpIst.Add(Ist[i]);
                Ist[i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
            }
            for (int i = targetNumHalf; i < Ist.Count; i++)
            {
                m_fixProduceTwoRowDownIst.Add(Ist[i]);
                Ist[i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
            }
        }
        else
        {
            for (int i = 0; i < targetNumHalf; i++)
            {
                m_fixProduceTwoRowDownIst.Add(Ist[i]);
                Ist[i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
            }
            for (int i = targetNumHalf; i < Ist.Count; i++)
            {
                m_fixProduceTwoRowUpIst.Add(Ist[i]);
                Ist[i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
            }
        }      
    }

    // 序列目标物体的排列方式
    private void ArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsAllTargetCentre)
    {
        if (Ist.Count > 0)
        {
            // 指定离散列集合摆放的方式（不垂直于X轴集合摆放方式）
            if (IsAllTargetCentre == false)
            {
                // Chain mode: each object is placed Objdistance to the right of the previous one,
                // starting from wherever the first object already is.
                for (int i = 1; i < Ist.Count; i++)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (Objdistance * new Vector3(1, 0, 0));
                }
            }
            else //指定垂直X轴集合摆放（显示集合位置不自由控制，只能居中）
            {
                // Centred mode moves each object away from its own current x, so it lays out a
                // centred row only when all objects start on one point, as TargetArrangeClassify
                // leaves them. A single object stays where it is.
                if (Ist.Count == 1)
                {
                    return;
                }
                else
                {
                    // 波数为偶数
                    if (Ist.Count % 2 == 0)
                    {
                        // Even count, for example 4 with spacing 1.5: indices 1 and 0 move by
                        // -0.75 and -2.25, and indices 2 and 3 by +0.75 and +2.25. The gap at the
                        // centre is one full spacing.
                        float adjustment = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                //为中心底部波峰摆放方式
                                Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - adjustment, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                adjustment += Objdistance;
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - adjustment, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                adjustment += Objdistance;
                            }
                        }
                        float adjustment2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {

                            if (i == Ist.Count / 2)
                            {
                                //为中心底部波峰摆放方式
                                Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + adjustment2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                adjustment2 += Objdistance;
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + adjustment2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                adjustment2 += Objdistance;
                            }

                        }
                    }
                    else //波数为奇数
                    {
                        // Odd count, for example 5 with spacing 1.5: the middle index 2 stays put,
                        // indices 1 and 0 move by -1.5 and -3, and indices 3 and 4 by +1.5 and +3.
                        float adjustment = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - adjustment, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            adjustment += Objdistance;
                        }
                        float adjustment2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + adjustment2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            adjustment2 += Objdistance;
                        }
                    }
                }
            }
        }
        else
        {
            // An empty list is only logged; no object is moved.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    // 随机排列，指定间距大小
    private void RandomTarget(List<GameObject> Ist, float X_Interval, float Y_Interval)
    {
        // Rejection sampling: each object draws candidates in x -7..7 and y -1.5..3.5 until one is
        // accepted, then all positions are applied at the end.
        float[] m_targetxs = new float[Ist.Count];
        float[] m_targetys = new float[Ist.Count];
        bool IsBool = false;
        for (int i = 0; i < Ist.Count; i++)
        {
            IsBool = true;
            while (IsBool)
            {
                m_IsAccord = true;
                bool IsTrue = true;
                bool IsTrue2 = true;
                m_positionXTemp = UnityEngine.Random.Range(-7f, 7f);
                m_positionYTemp = UnityEngine.Random.Range(-1.5f, 3.5f);
                if (i == 0)
                {
                    m_targetxs[i] = m_positionXTemp;
                    m_targetys[i] = m_positionYTemp;
                    IsBool = false;
                }
                else if (i > 0)
                {
                    // 实现符合效果
                    for (int j = 0; j < i; j++)
                    {
                        // A candidate is rejected only when it is within X_Interval horizontally
                        // and within Y_Interval vertically of some earlier object. For example,
                        // with interval 1.5 and an earlier object at (0,0), the candidate (1,1) is
                        // rejected but (1,2) is accepted.
                        if (!(m_targetxs[j] + X_Interval < m_positionXTemp) && !(m_targetxs[j] - X_Interval > m_positionXTemp))
                        {
                            IsTrue = false;
                        }
                        if (!(m_targetys[j] + Y_Interval < m_positionYTemp) && !(m_targetys[j] - Y_Interval > m_positionYTemp) )
                        {
                            IsTrue2 = false;
                        }
                        if (IsTrue == false && IsTrue2 == false)
                        {
                            m_IsAccord = false;
                            break;
                        }
                        // Both flags are reset before the next earlier object is checked, so a
                        // clash needs both axes to overlap with the same object.
                        IsTrue = true;
                        IsTrue2 = true;
                    }
                }
                if (m_IsAccord)
                {
                    m_targetxs[i] = m_positionXTemp;
                    m_targetys[i] = m_positionYTemp;
                    IsBool = false;
                }
            }
        }

        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.position = new Vector3(m_targetxs[i], m_targetys[i], 0);
        }
    }

    // 初始化线条
    private void SetLine()
    {
        m_linePosCound = m_objectNumbers[m_currentTest] + 1;
        // Any previous line is destroyed through the ref overload before a fresh continuous line
        // is made. Its points start empty, which is what the first-click branch in Update expects.
        VectorLine.Destroy(ref m_line);
        m_line = new VectorLine("line", new List<Vector2>(), p_defaultMaterial, 0.05f, LineType.Continuous, Joins.Fill);
        m_line.color = m_LineColor;
        m_line.drawTransform = transform;
    }

    // Level1 两点划线
    private void SetLineTwoDot(List<GameObject> objList)
    {
        // Draws a single segment between the last two objects in the list, after removing all
        // earlier segments.
        ClearLine();
        m_linePos[0] = new Vector2(objList[objList.Count - 2].transform.position.x, objList[objList.Count - 2].transform.position.y);
        m_linePos[1] = new Vector2(objList[objList.Count - 1].transform.position.x, objList[objList.Count - 1].transform.position.y);
        m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
        m_line.drawTransform = transform;
        m_line.color = m_LineColor;
        m_line.Draw();
        m_listLines.Add(m_line);

        // 准备NGUI渲染部分
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject canvas = GameObject.Find("VectorCanvas");
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().sortingLayerName = "Default";
            canvas.GetComponent<Canvas>().sortingOrder = 20;
        }
    }

    // Level2 两点划线
    private void SetLineAllDot(List<GameObject> objList)
    {
        // Clicks in order A, B, A, C produce segments A-B, B-A and A-C. Repeats are included
        // because m_targetArrangeLineIst stores every counted click.
        ClearLine();
        for (int i = 1; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(objList[i - 1].transform.position.x, objList[i - 1].transform.position.y);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y);
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        // 准备NGUI渲染部分
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject canvas = GameObject.Find("VectorCanvas");
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().sortingLayerName = "Default";
            canvas.GetComponent<Canvas>().sortingOrder = 20;
        }
    }

    // 清理划线
    private void ClearLine()
    {
        VectorLine.Destroy(m_listLines);
        m_listLines.Clear();
    }

    // 重做流程（重开本次Level数目逻辑）
    private void RedoCurrentTest()
    {
        // A redo rebuilds the current test without changing m_currentTest, so the same count and
        // sprite type come back.
        if(!m_duringAnimation){
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    // iOS平台响应事件
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            // Dragging off the object that was pressed clears m_IsTouchClick, so releasing
            // elsewhere does not count.
            case "exit":
                //  当手指离开碰撞的那一刻
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf)
                {
                    if (sender == m_IsTouchClick)
                    {
                        m_IsTouchClick = null;
                        m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
                    }
                }
                break;
            case "down":
                // 不显示控制时效果是需求问题
                if (sender == p_iOSConfirmButton)
                {
                    return;
                }
                else
                {
                    //  当手指点击碰撞的那一刻
                    m_IsTwoClick = false;
                    if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf)
                    {
                        m_IsTouchClick = sender;
                        m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(true);
                    }
                }               
                break;
            case "up":
                // The count happens on release, and only if the press started on an object, which
                // left m_IsTouchClick set. Releasing on the same object that was counted last is
                // ignored through m_buttonName.
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_buttonName != m_currentClickSendr.name)
                {
                    if (m_IsTouchClick != null)
                    {
                        //  当手指在点击碰撞目标的内部松开的那一刻
                        JudgeRepeatClick();
                        if (!m_IsTwoClick)
                        {
                            RightClickEvent();
                        }
                        else
                        {
                            ErrorClickEvent();
                        }
                        m_buttonName = m_currentClickSendr.name;
                        // The test ends when total clicks reach the object count, even if some
                        // were repeats. m_duringAnimation then blocks all input until NewTest.
                        if (m_selectedNum == m_objectNumbers[m_currentTest])
                        {
                            EndClickEvent();
                            if (m_currentLevel == 1)
                            {
                                ShowBackdrop();
                            }
                            m_duringAnimation = true;
                        }
                        m_IsTouchClick = null;
                    }
                }                
                break;
            default:
                break; 
        }
    }

    // 当点击触发碰撞的时候所做的逻辑
	protected override void MouseActions(GameObject sender, string eventString){
        if (m_duringAnimation) {
			return;
		}
		// The base class handles the event first. If it leaves p_blocked set, nothing else runs.
		base.MouseActions(sender, eventString);
		if (p_blocked) {
            return;
		}
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform) {
			return;
        }
        // The confirm button never replaces the current object, so the tablet handler reads the
        // last touched object when it receives that button's events.
        if (sender != p_iOSConfirmButton)
        {
            m_currentClickSendr = sender;
            m_m_currentClickSendrPos = sender.transform.position;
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
                    m_IsTwoClick = false;
                    if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf)
                    {
                        m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf)
                    {
                        m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    break;
                case "down":
                    // A click on the same object as the previous counted click is ignored. For
                    // example, clicks A, A, B count as two clicks, not as a repeat.
                    if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_buttonName != m_currentClickSendr.name)
                    {
                        JudgeRepeatClick();
                        if (m_IsTwoClick == false)
                        {
                            RightClickEvent();
                        }
                        else
                        {
                            ErrorClickEvent();
                        }
                        m_buttonName = m_currentClickSendr.name;
                        if (m_selectedNum == m_objectNumbers[m_currentTest])
                        {
                            EndClickEvent();
                            if (m_currentLevel == 1)
                            {
                                ShowBackdrop();
                            }
                            m_duringAnimation = true;
                        }
                    }
                    break;
                    
            }
        }
	}

    // 判定是否重复点击
    private void JudgeRepeatClick()
    {
        for (int i = 0; i < m_targetArrangeIst.Count; i++)
        {
            // Names are unique, so at most one entry matches. The flag is only ever set here; it
            // is cleared by the next enter or touch-down event.
            if (m_currentClickSendr.name == m_targetArrangeIst[i].name)
            {
                m_IsTwoClick = true;
                m_IsTwoClickNum = i;
            }
        }
    }

    // 点击事件
    private void RightClickEvent()
    {
        if (m_currentLevel == 0)
        {
            m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
            m_currentClickSendr.transform.Find("Target").gameObject.SetActive(true);
            m_currentClickSendr.transform.Find("Dot").gameObject.SetActive(true);
            // Level 0 reveals the Target and Dot children. Level 1 instead shows the running count
            // on the Panel label.
            m_selectedNum++;
        }
        else if (m_currentLevel == 1)
        {
            m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
            m_selectedNum++;
            m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
            if (m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf)
            {
                // If the panel is already visible, its alpha animates from 1 back to the current
                // value over one second. On first use, the panel is activated and faded to
                // transparent.
                iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 1, "time", 1));
            }
            else
            {
                m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
                iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 0, "time", 1));
            }
        }
        // Only first-time clicks go into m_targetArrangeIst, while every counted click goes into
        // the line list. m_IsAdd tells Update to pin a line vertex.
        m_targetArrangeIst.Add(m_currentClickSendr);
        m_targetArrangeLineIst.Add(m_currentClickSendr);
        m_IsAdd = true;
    }

    // 重复点击事件
    private void ErrorClickEvent()
    {
        if (m_currentLevel == 0)
        {
            m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
            m_currentClickSendr.transform.Find("Error").gameObject.SetActive(true);
            m_selectedNum++;
        }
        else if (m_currentLevel == 1)
        {
            m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
            m_selectedNum++;
            m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
            if (m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf)
            {
                iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 1, "time", 1));
            }
            else
            {
                m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
                iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 0, "time", 1));
            }
        }
        // The repeat is not added to m_targetArrangeIst. Only the index of the earlier entry it
        // matched is stored, for ShowBackdrop to mark.
        m_ErrorIst.Add(m_IsTwoClickNum);
        m_targetArrangeLineIst.Add(m_currentClickSendr);
        m_IsAdd = true;
    }

    // 清理操作
    private void EndClickEvent(){
        // Clearing m_IsAdd first keeps Update from appending the final click to the live line that
        // CorrectLine is about to destroy.
        m_IsAdd = false;
        CorrectLine();
        Invoke("ClickComplete", 1f);
    }

    // 错误处理
    private void ShowBackdrop()
    {
        // Level 1 reveals every counted object. Each one whose index is in m_ErrorIst has its
        // Target swapped for the Error mark. For example, with clicks A, B, A, entry 0 (A) shows
        // the error.
        for (int i = 0; i < m_targetArrangeIst.Count; i++)
        {
            m_targetArrangeIst[i].transform.Find("Target").gameObject.SetActive(true);
            m_targetArrangeIst[i].transform.Find("Dot").gameObject.SetActive(true);
            for (int j = 0; j < m_ErrorIst.Count; j++)
            {
                if (i == m_ErrorIst[j])
                {
                    m_targetArrangeIst[i].transform.Find("Target").gameObject.SetActive(false);
                    m_targetArrangeIst[i].transform.Find("Error").gameObject.SetActive(true);
                }
            }
        }
    }

    private void CorrectLine()
    {
        // Setting m_IsEndLien makes Update redraw the full click path every frame, and clearing
        // m_IsLine stops the live line until NewTest.
        m_IsEndLien = true;
        m_IsLine = false;
        m_line.points2.Clear();
        VectorLine.Destroy(ref m_line);
    }
    
    // 摆正错误物体
    private void ClickComplete()
    {
        // Clearing m_IsEndLien stops the per-frame redraw, so the ClearLine that follows removes
        // the path for good.
        m_IsEndLien = false;
        ClearLine();
        // 关闭遮罩与错误点标记
        for (int i = 0; i < m_targetArrangeIst.Count; i++)
        {
            m_targetArrangeIst[i].transform.Find("Bubble").gameObject.SetActive(false);
            m_targetArrangeIst[i].transform.Find("Dot").gameObject.SetActive(false);            
        }
        StartCoroutine(MoveTargetList(m_targetArrangeIst, m_Box.transform.Find("Dot").gameObject, true));
    }

    private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool IsRandom)
    {
        // After one second, each object flies to the box's Dot. On the random path, object i takes
        // 0.5+0.1i seconds; with 10 objects, the first lands after 0.5 s and the last after 1.4 s.
        yield return new WaitForSeconds(1);
        for (int i = 0; i < Ist.Count; i++)
        {
            if (IsRandom == true)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y, "time", 0.5f + (0.1f * i), "easetype", iTween.EaseType.linear, "oncomplete", "HideTarget", "oncompleteparams", i, "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y, "time", 1));
            }          
        }
    }

    private void HideTarget(int Obj)
    {
        // The index arrives through iTween's oncompleteparams. Because flight time grows with the
        // index, the last index lands last and schedules the box closing.
        m_targetArrangeIst[Obj].SetActive(false);
        if (Obj == m_targetArrangeIst.Count - 1)
        {
            Invoke("CloseBox", 0.5f);
        }
    }

    private void CloseBox()
    {
        m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().enableAnimation = true;
        // The box animation plays first. The conveyor starts one second later.
        Invoke("MoveMachine", 1);
    }

    // 物体生成完的移动处理逻辑
    private void MoveMachine()
    {
        m_Box.transform.Find("Panel").gameObject.SetActive(true);
        // Total clicks minus repeats is the number of distinct objects packed. For example, 7
        // clicks with 2 repeats shows 5.
        m_Box.transform.Find("Panel/Text").GetComponent<TextMesh>().text = (m_selectedNum - m_ErrorIst.Count).ToString();
        // The conveyor, the packed objects and the box all move 11 units right at speed 4 after a
        // 0.5 s delay. Only the box move calls InvokeFinish, so the test is scored once.
        iTween.MoveBy(m_Machine_Conveyor, iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        for (int i = 0; i < m_targetArrangeIst.Count; i++)
        {
            iTween.MoveBy(m_targetArrangeIst[i], iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
        iTween.MoveBy(m_Box, iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }

    // 移动完成，启用多目标处理的部分逻辑
    private void InvokeFinish()
    {
        // Because the test ends when total clicks equal the object count, this holds only when no
        // click was a repeat. For example, 6 objects with 2 repeats packs 4, and 4 does not equal
        // 6.
        m_currentTestIsCorrect = m_objectNumbers[m_currentTest] == m_targetArrangeIst.Count;
        if (m_ErrorIst.Count > 0)
        {
            // The objects left active are those never counted, since the counted ones were hidden
            // by HideTarget. They drop onto the conveyor surface before Finish runs two seconds
            // later.
            SurplusTarget();            
            for (int i = 0; i < m_SurplusTarget.Count; i++)
            {
                m_SurplusTarget[i].transform.Find("Bubble").gameObject.SetActive(false);
                iTween.MoveTo(m_SurplusTarget[i], iTween.Hash("y", m_Machine_Conveyor.transform.position.y + m_SurplusTarget[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            } 
            Invoke("Finish", 2f);
        }
        else
        {
            Invoke("Finish", 0.5f);
        }
    }

    // 计算错误的个数（非对应关系）
    private void SurplusTarget()
    {
        for (int i = 0; i < m_targetIst.Count; i++)
        {
            // Counted objects are inactive after HideTarget. Each repeat leaves exactly one object
            // uncounted, so this list has as many entries as m_ErrorIst.
            if (m_targetIst[i].activeSelf)
            {
                m_SurplusTarget.Add(m_targetIst[i]);
            }
        }
    }

    // 按位置排序
    private GameObject ErrorIstSort(List<GameObject> Ist)
    {
        // Sorts the given list in place by ascending x and returns its first element, the leftmost
        // object. The caller's list order changes.
        for (int i = 0; i < Ist.Count; i++)
		{
		    for (int j = i; j < Ist.Count; j++)
		    {
                if (Ist[i].transform.position.x > Ist[j].transform.position.x)
		        {
                    GameObject temp = Ist[i];
                    Ist[i] = Ist[j];
                    Ist[j] = temp;
		        }
		    }
		}
        return Ist[0];
    }

    // 动画播放完毕所需要做的处理（逻辑）
    private void Finish(){
        m_IsEndLien = false;
        ClearLine();
        p_player.SetActive(true);
        // A success advances the test and the progress. For example, the third success gives 3/8 =
        // 0.375. A failure keeps m_currentTest, so the same test is played again.
        if(m_currentTestIsCorrect){
			m_currentTest ++;
			percentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}else{
			UpdatePlayerOnSuccess();
        p_beaconMiddle.SetActive(true);
            FailedEffect();
			UpdateStatusBarOnFailure();
		}

	}

    // 错误效果
    private void FailedEffect()
    {
        // 错误反应，在最大值的方向上呈现
        if (m_ErrorIst.Count > 0)
        {
        // The beacon is moved to the x of the leftmost uncounted object and keeps this manager's y
        // and z.
        p_beaconMiddle.transform.position = new Vector3(ErrorIstSort(m_SurplusTarget).transform.position.x, transform.position.y, transform.position.z);
        }
        else
        {
        p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
        }

    }

    // 清除
    private void ClearALLTarget()
    {
        // Only objects created per test are destroyed here. The wall, the marker holder and the
        // background stay, and InitPritAndAllDot relies on them.
        if (m_Box != null)
        {
            Destroy(m_Box);
        }
        if (m_Machine != null)
        {
            Destroy(m_Machine);
        }
        if (m_targetGroup != null)
        {
            Destroy(m_targetGroup);
        }
        m_LinePictureIst.Clear();
        m_fixProduceTwoRowUpIst.Clear();
        m_fixProduceTwoRowDownIst.Clear();
        m_targetIst.Clear();
        m_targetArrangeIst.Clear();
        m_targetArrangeLineIst.Clear();        
        m_ErrorIst.Clear();
        m_SurplusTarget.Clear();
    }

    // 重开游戏
	protected override void NewTest(){
        // Resets every per-test flag to its starting value before BuildSectionUI rebuilds the
        // line, machine, objects and box for the current m_currentTest.
        ClearALLTarget();
        m_duringAnimation = false;
        m_addLine = false;
        m_IsAllLine = true;
        m_IsLine = true;
        m_IsAdd = false;
        m_IsiosAddline = false;
        m_IsiosSetLine = false;
        m_selectedNum = 0;
        m_IsTwoClickNum = 0;
        m_IsTouchClick = null;
		BuildSectionUI();
	}
}
