/*
 * Runs a counting game made of rounds. Each round spawns a random number of targets, from 2 to 10,
 * in two centred rows. Each click labels a target with the running count, plays its frame
 * animation and flies it to an end point. When the count reaches the round's number, all clicked
 * targets gather, grow and then call Finish, which updates the player and the status bar. Start
 * must load the prefabs, place the ground and fill the number table before BuildSectionUI runs.
 * NewTest destroys the round's targets, resets the shared state and rebuilds, and the redo button
 * uses the same path.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Overrides the SectionManager steps for loading, variables, layout, input and new rounds. Fields
/// with the p_ prefix, such as the player, status bar, redo and confirm buttons, beacon, asset
/// bundle and blocked flag, come from the base class.
/// </summary>
public class CountingOnALineFruitCountingManager : SectionManager
{
    #region Constant

    /// <summary>
    /// 题目最大结果，宗旨是> 10
    /// </summary>
    int m_maxResult = 11;

    /// <summary>
    /// 题目数量
    /// </summary>
    int m_maxTest = 8;

    /// <summary>
    /// Last sender passed through MouseActions, except the confirm button. Because the confirm
    /// button is never stored here, a confirm press acts on the target touched before it.
    /// </summary>
    GameObject m_currentClickSendr;

    /// <summary>
    /// Target pressed on a touch device and not yet released or left. It is null when no press is
    /// pending, and NewTest resets it.
    /// </summary>
    GameObject m_IsTouchClick;

    /// <summary>
    /// BuildSectionUI sets this and m_TargetborderY to m_TargetSize, so each is 1 or 0.7.
    /// </summary>
    float m_TargetBorderX;

    float m_TargetborderY;

    float m_TargetSize;

    float m_GoundYValue;

    float m_currentNumber;

    /// <summary>
    /// Size of the upper row, which is the target count divided by two and rounded down.
    /// </summary>
    int targetNumHalf;

    /// <summary>
    /// Copied from GameController in InitGameVariables. Level 1 adds the number popup on each
    /// clicked target's panel.
    /// </summary>
    int m_currentLevel;

    /// <summary>
    /// Index of the current round in m_objectNumbers. Only Finish advances it, on success, so a
    /// redo rebuilds the same round.
    /// </summary>
    int m_currentTest;

    /// <summary>
    /// Share of rounds completed, passed to the status bar.
    /// </summary>
    float percentage;

    /// <summary>
    /// Number of targets counted in this round. It becomes each clicked target's label and its
    /// sorting boost, and the round ends when it equals m_objectNumbers[m_currentTest].
    /// </summary>
    int m_selectedNum;

    /// <summary>
    /// 放置随机数
    /// </summary>
    int[] m_objectNumbers;

    /// <summary>
    /// Candidate value drawn while filling m_objectNumbers.
    /// </summary>
    int m_objectNumbersTemp;

    /// <summary>
    /// Candidate X and Y coordinates drawn in RandomTarget.
    /// </summary>
    float m_positionXTemp;

    float m_positionYTemp;

    /// <summary>
    /// Reset to true for each candidate in RandomTarget and cleared when the candidate is too close
    /// to an accepted point.
    /// </summary>
    bool m_IsAccord = true;

    /// <summary>
    /// Set when the count is reached. Finish chooses between the success and failure paths on it.
    /// </summary>
    bool m_currentTestIsCorrect;

    /// <summary>
    /// 是否动画还在执行；如果执行完之前点击了重做按钮会导致游戏UI混乱
    /// 所以游戏执行前判断改变量，如果true则禁止操作
    /// </summary>
    bool m_duringAnimation;

    /// <summary>
    /// Filled from the asset bundle in LoadAssetBundle. The prefabs that carry text get their font
    /// in InitAllfont.
    /// </summary>
    GameObject m_TextMeshPrefab, m_WallPrefab, m_GroundPrefab, m_FunctionGotPrefab, m_TargetPrefab, m_NumberPanelPrefab, m_PencilPrefab, m_TargetTweenPrefab;

    /// <summary>
    /// m_Target holds only the most recently instantiated target. m_TargetGroup is recreated each
    /// round as the parent of all targets.
    /// </summary>
    GameObject m_Ground, m_TextMesh, m_Target, m_TargetTween, m_FunctionGot, m_Wall, m_NumberPanel, m_NumberPanelText, m_Pencil, m_TargetGroup;

    /// <summary>
    /// Child markers of FunctionGot that set the row and end positions. They are looked up in round
    /// 0 and reused afterwards.
    /// </summary>
    GameObject m_EndGoalDot, m_fixProduceARowDot, m_fixProduceTwoRowUpDot, m_fixProduceTwoRowDownDot;

    GameObject m_BackGroundPrefab, m_BackGround, m_BackGroundTop;

    /// <summary>
    /// Upper and lower rows hold the same objects as m_TargetIst, split by TargetArrangeClassify.
    /// </summary>
    List<GameObject> m_fixProduceTwoRowUpIst = new List<GameObject>();

    List<GameObject> m_fixProduceTwoRowDownIst = new List<GameObject>();

    List<GameObject> m_TargetIst = new List<GameObject>();

    /// <summary>
    /// Clicked targets in click order, which EndMove animates together.
    /// </summary>
    List<GameObject> m_TargetArrangeIst = new List<GameObject>();

    /// <summary>
    /// Children of the tween prefab, in child order. Their sprites become each target's animation
    /// frames.
    /// </summary>
    List<GameObject> m_TargetTweenIst = new List<GameObject>();

    Color32 m_LineColor = new Color32(30, 32, 137, 255);

    #endregion

    private void Start() 
    {
        // The base UI is built first, then the prefabs are loaded before anything instantiates or
        // edits them.
        BuildCommonUI();
        // Must be 0 before BuildSectionUI, which indexes m_objectNumbers and looks up the marker
        // dots only in round 0.
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        // Must run before BuildSectionUI: InitPlayer reads m_Ground's bounds, InitTarget needs
        // m_TargetTweenIst, and the marker dots live under m_FunctionGot.
        InitBackGround();
        // Fills m_objectNumbers, which BuildSectionUI reads.
        InitGameVariables();
        BuildSectionUI();
    }

    private void Update() { }

    protected override void LoadAssetBundle()
    {
        // Names must match assets in p_assetBundle. A missing name gives null and fails later,
        // where the prefab is first used.
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_TextMesh");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerFunctionGot");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerNumberPanel");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerFruitGround");
        m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerTarget");
        m_TargetTweenPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerTargetTween");
        m_WallPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_Wall");
        m_PencilPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerPencil");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Ligature");
    }

    /// <summary>
    /// 把文字转换成台湾体
    /// </summary>
    private void InitAllfont()
    {
        // Sets the font on the prefab assets themselves, so every later Instantiate inherits it.
        // The material is set with it so the glyphs render from the font's texture.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        // Targets and the number panel keep their label in a child named "Text".
        m_TargetPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TargetPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// 动态改变游戏背景
    /// </summary>
    /// <param name="BG"></param>
    private void ChangeBackGround(GameObject BG)
    {
        // Needs a scene object named "Background". Only its sprite and sorting order are replaced.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        //如果背景里面有上部分工具栏，将会把工具栏提出为SpriteRenderer并放置到背景上，否则不执行
        if (BG.transform.Find("Top") != null)
        {
            // A new top strip is created on each call, drawn at order 90 above the game objects.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Setting it 6 minus half its rendered height places the strip's upper edge at 6 in
            // the background's local space.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /// <summary>
    /// 初始化加载场景背景
    /// </summary>
    private void InitBackGround()
    {
        //调用改变游戏背景方法改变游戏背景
        ChangeBackGround(m_BackGroundPrefab);

        float xb = 6f;
        // Puts the status bar's top edge at y 6. For example, a half-height of 0.5 centres it at
        // 5.5.
        p_statusBar.transform.position = new Vector3(0, xb - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        // Frame order follows the tween prefab's child order.
        foreach (Transform item in m_TargetTweenPrefab.transform)
        {
            m_TargetTweenIst.Add(item.gameObject);
        }
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // Puts the ground's bottom edge at y -6.
        m_Ground.transform.position = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_Wall = Instantiate(m_WallPrefab);
        m_Wall.name = "Wall";
        // Rests the wall directly on top of the ground.
        m_Wall.transform.position = new Vector3(0, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + (m_Wall.GetComponent<SpriteRenderer>().bounds.extents.y), 0);

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // At the origin, so the dot offsets set in InitPritAndAllDot are measured from the world
        // origin.
        m_FunctionGot.transform.position = Vector3.zero;
    }

    /// <summary>
    /// 根据游戏难度，初始化游戏变量
    /// </summary>
    protected override void InitGameVariables()
    {
        // The level is read once per scene. Rounds built later keep this value.
        m_currentLevel = GameController.Instance.currentLevel;

        #region 创建随机数
        // One number per round, m_maxTest entries.
        m_objectNumbers = new int[m_maxTest];
        bool judge = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            judge = true;
            while (judge)
            {
                // The integer Random.Range excludes its upper bound, so the values run from 2 to
                // 10.
                m_objectNumbersTemp = Random.Range(2, m_maxResult);
                if (i == 0)
                {
                    m_objectNumbers[i] = m_objectNumbersTemp;
                    judge = false;
                }
                else if (i > 0)
                {
                    // Only the previous entry is compared, so 5,7,5 is allowed while 5,5 forces
                    // another draw.
                    if (m_objectNumbers[i - 1] != m_objectNumbersTemp)
                    {
                        m_objectNumbers[i] = m_objectNumbersTemp;
                        judge = false;
                    }
                }
            }

        }
        #endregion
    }

    /// <summary>
    /// 绑定提示点对象，初始化其位置；只执行一次
    /// </summary>
    private void InitPritAndAllDot()
    {
        // Children are looked up only when m_currentTest is 0, and later rounds reuse the stored
        // references.
        if (m_currentTest == 0)
        {
            m_EndGoalDot = m_FunctionGot.transform.Find("EndGoalDot").gameObject;
            m_fixProduceARowDot = m_FunctionGot.transform.Find("FixProduceARowDot").gameObject;
            m_fixProduceTwoRowUpDot = m_FunctionGot.transform.Find("FixProduceTwoRowUpDot").gameObject;
            m_fixProduceTwoRowDownDot = m_FunctionGot.transform.Find("FixProduceTwoRowDownDot").gameObject;
        }
        // Positions are reapplied every round. The upper row goes at y 3, the lower at -0.5, and
        // the end point at (6.5, 3.5).
        m_fixProduceARowDot.transform.localPosition = new Vector3(0, 1, 0);
        m_fixProduceTwoRowUpDot.transform.localPosition = new Vector3(0, 3, 0);
        m_fixProduceTwoRowDownDot.transform.localPosition = new Vector3(0, -0.5f, 0);
        m_EndGoalDot.transform.localPosition = new Vector3(6.5f, 3.5f, 0);
    }

    /// <summary>
    /// 初始化关卡布置；只执行一次
    /// </summary>
    protected override void BuildSectionUI()
    {
        //根据数量改变物体大小
        if (m_objectNumbers[m_currentTest] < 9)
        {
            // Counts from 2 to 8 use full-size targets.
            m_TargetSize = 1f;
        }
        else
        {
            // Counts of 9 or 10 shrink targets to 0.7, which also shrinks row spacing from 2 to
            // 1.4.
            m_TargetSize = 0.7f;
        }

        m_TargetborderY = 1 * m_TargetSize;         //定义物体的限制范围：Y方向
        m_TargetBorderX = 1 * m_TargetSize;        //定义间隔：X方向

        // Order matters: the group must exist before targets are parented to it, and the dots must
        // be placed before TargetArrangeClassify copies their positions.
        InitPlayer();
        InitGroup();

        //绑定提示点，移动线点
        InitPritAndAllDot();

        InitTarget();
    }

    /// <summary>
    /// 初始化Player
    /// </summary>
    private void InitPlayer()
    {
        // The player stays hidden until Finish shows it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.gameObject.SetActive(false);
        // Starts at x -8, with its bottom edge 0.1 below the ground's top.
        p_player.transform.position = new Vector3(-8, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }

    /// <summary>
    /// 建立一个管理组，用于更方便管理物体
    /// </summary>
    private void InitGroup()
    {
        // A fresh group is made each round, and ClearALLTarget destroys the previous one.
        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// 初始化对象
    /// </summary>
    private void InitTarget()
    {
        // Spawns m_objectNumbers[m_currentTest] targets, so 2 to 10.
        for (int targetCount = 0; targetCount < m_objectNumbers[m_currentTest]; targetCount++)
        {
            m_Target = Instantiate(m_TargetPrefab);
            // MouseActions recognises a target by its parent's name "TargetGroup".
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localScale = new Vector3(1 * m_TargetSize, 1 * m_TargetSize, 1 * m_TargetSize);
            m_Target.transform.localPosition = Vector3.zero;
            m_Target.name = "target" + targetCount;
            m_Target.AddComponent<OnMouseAction>();

            //美术指定物体的Titween方向是那个，所有都为"End"
            m_Target.transform.Find("End").gameObject.AddComponent<SpriteAnimator>();
            // The frame array is sized to the tween list and filled index by index.
            m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_TargetTweenIst.Count];
            for (int i = 0; i < m_TargetTweenIst.Count; i++)
            {
                m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().sprites[i] = m_TargetTweenIst[i].GetComponent<SpriteRenderer>().sprite;
            }
            // Plays at 8 frames per second for one cycle. It stays disabled until RightClickEvent
            // enables it on click.
            m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
            m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;
            m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().enableAnimation = false;

            m_TargetIst.Add(m_Target);
        }

        //根据物体数量，分类物体的位置
        TargetArrangeClassify(m_TargetIst);

        //相同类型的物体排序
        ArrangeTarget(m_fixProduceTwoRowUpIst, 2f * m_TargetSize, true);
        // Both rows are centred on their dot with spacing twice the target size, so 2 or 1.4.
        ArrangeTarget(m_fixProduceTwoRowDownIst, 2f * m_TargetSize, true);
    }

    /// <summary>
    /// 分类物体的位置
    /// </summary>
    /// <param name="Ist"></param>
    private void TargetArrangeClassify(List<GameObject> Ist)
    {
        int listCountTag = Ist.Count;

        //结果除以2，得到整型数据
        targetNumHalf = (listCountTag) / 2;

        //上一行放置数据前半段
        for (int i = 0; i < targetNumHalf; i++)
        {
            m_fixProduceTwoRowUpIst.Add(Ist[i]);
            // Assigns the dot's world position as a local position. This matches because
            // TargetGroup sits at the origin. Every target in a row starts stacked on the same
            // point.
            Ist[i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
        }
        //下一行放置后半段
        for (int i = targetNumHalf; i < Ist.Count; i++)
        {
            m_fixProduceTwoRowDownIst.Add(Ist[i]);
            Ist[i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
        }
    }
    /// <summary>
    /// 按先后顺序排列，Mark位置有两种排布方式：如果IsAllTargetCentre= true,则以原点为中心，向左右两边分布排列；
    /// = false,以右边局部中心点往右排序
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="Objdistance"></param>
    /// <param name="IsAllTargetCentre"></param>
    private void ArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsAllTargetCentre)
    {
        // An empty list only logs an error.
        if (Ist.Count > 0)
        {
            if (IsAllTargetCentre == false)
            {
                for (int i = 1; i < Ist.Count; i++)
                {
                    // Non-centred mode chains each item one step right of the previous one, while
                    // the first item keeps its place.
                    Ist[i].transform.position = Ist[i - 1].transform.position + Objdistance * new Vector3(1, 0, 0);
                }
            }
            else
            {
                if (Ist.Count == 1)
                {
                    // A single item stays on its row's dot.
                    return;
                }

                //Iist为双数
                if (Ist.Count % 2 == 0)
                {
                    // For an even count, items spread by half steps. With 4 items and a spacing of
                    // 2, the offsets are -3, -1, +1, +3.
                    float ObjdistanceNew = Objdistance / 2;
                    for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                    {

                        if (i == Ist.Count / 2 - 1)
                        {
                            // Reads the world position and writes the local position, which are
                            // equal under the origin-placed group. Each offset is added to the
                            // shared starting dot.
                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - ObjdistanceNew, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                            ObjdistanceNew += Objdistance;
                        }
                        else
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjdistanceNew, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            ObjdistanceNew += Objdistance;
                        }
                    }

                    float ObjdistanceNew2 = Objdistance / 2;
                    for (int i = Ist.Count / 2; i < Ist.Count; i++)
                    {
                        if (i == Ist.Count / 2)
                        {
                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + ObjdistanceNew2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                            ObjdistanceNew2 += Objdistance;
                        }
                        else
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjdistanceNew2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            ObjdistanceNew2 += Objdistance;
                        }
                    }
                }
                //Iist为单数
                else
                {
                    // For an odd count, the middle item at index Count/2 stays put. With 3 items
                    // and a spacing of 2, the offsets are -2, 0, +2.
                    float ObjdistanceNew = Objdistance;
                    for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                    {

                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjdistanceNew, Ist[i].transform.position.y, Ist[i].transform.position.z);
                        ObjdistanceNew += Objdistance;
                    }

                    float ObjdistanceNew2 = Objdistance;
                    // Starts one past the middle, so the centre item is not moved.
                    for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                    {

                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjdistanceNew2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                        ObjdistanceNew2 += Objdistance;
                    }
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    /// <summary>
    /// 随机化场景布局
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="X_Interval">设置X最小距离</param>
    /// <param name="Y_Interval">设置Y最小距离</param>
    private void RandomTarget(List<GameObject> Ist, float X_Interval, float Y_Interval)
    {
        //定义初始X,Y坐标
        float[] m_SignItemX = new float[Ist.Count];
        // Accepted coordinates, indexed like Ist.
        float[] m_SignItemY = new float[Ist.Count];

        ///记录每次随机生成在允许范围没有交叉的坐标
        bool m_panDuan = false;

        for (int i = 0; i < Ist.Count; i++)
        {
            m_panDuan = true;
            while (m_panDuan)
            {
                m_IsAccord = true;
                bool farOnX = true;
                bool farOnY = true;

                // X is drawn in [-6, 6). The 2.85f bound selects the float overload for Y, giving
                // [-1, 2.85].
                m_positionXTemp = Random.Range(-6f, 6f);
                m_positionYTemp = Random.Range(-1, 2.85f);

                if (i == 0)
                {
                    m_SignItemX[i] = m_positionXTemp;
                    m_SignItemY[i] = m_positionYTemp;
                    m_panDuan = false;
                }
                else if (i > 0)
                {
                    for (int l = 0; l < i; l++)
                    {
                        // Too close on X when the candidate lies within X_Interval of an earlier
                        // point.
                        if (!(m_SignItemX[l] + X_Interval < m_positionXTemp || m_SignItemX[l] - X_Interval > m_positionXTemp))
                        {
                            farOnX = false;
                        }

                        if (!(m_SignItemY[l] + Y_Interval < m_positionYTemp || m_SignItemY[l] - Y_Interval > m_positionYTemp))
                        {
                            farOnY = false;
                        }

                        // Rejected only when close on both axes to the same earlier point. With
                        // intervals 1.5 and 1 and an earlier point at (0,0), a candidate at (1,2)
                        // passes because Y is far.
                        if (farOnX == false && farOnY == false)
                        {
                            m_IsAccord = false;
                            break;
                        }
                        else
                        {

                            // Reset before checking against the next earlier point.
                            farOnX = true;
                            farOnY = true;
                        }
                    }
                }
                if (m_IsAccord == true)
                {
                    m_SignItemX[i] = m_positionXTemp;
                    m_SignItemY[i] = m_positionYTemp;
                    m_panDuan = false;
                }
            }
        }

        // World positions are applied only after every point has been accepted.
        for (int j = 0; j < Ist.Count; j++)
        {
            Ist[j].transform.position = new Vector3(m_SignItemX[j], m_SignItemY[j], 0);
        }
    }

    /// <summary>
    /// 重做当前测试
    /// </summary>
    void RedoCurrentTest()
    {
        //当游戏动画不停运行时，点击重做，不做任何事情
        if (!m_duringAnimation)
        {
            // Hides the confirm button and clears the flag, then NewTest rebuilds the same round.
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    /// <summary>
    /// 触屏设备的操作事件，如果是触屏设备则执行另一个操作方法；
    /// 按下单位时记录并高亮，抬起时完成点击；
    /// 或按下确认按钮完成点击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventString"></param>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                //当前方法不是用于游戏角色的，很有可能用于施法后的其他物体；
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && sender == m_IsTouchClick)
                {
                    m_IsTouchClick = null;
                    m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
                }
                break;
            case "down":

                // The confirm button counts and moves m_currentClickSendr, the last target
                // touched.
                if (sender == p_iOSConfirmButton)
                {
                    RightClickEvent();
                    MoveTarget(m_currentClickSendr);
                    ChangeiOSConfirmButton(false);
                }
                //点击对象理由对象存储起来
                else if (m_currentClickSendr.transform.parent.name == "TargetGroup")
                {
                    // A press on a target only records and highlights it. Counting waits for
                    // release or confirm.
                    m_IsTouchClick = sender;
                    m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(true);
                }
                break;
            case "up":
                // Counts on release while a press is recorded. The target's collider is then
                // disabled, so it cannot be counted again.
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_IsTouchClick)
                {
                    RightClickEvent();
                    MoveTarget(m_currentClickSendr);
                }
                break;
        }
    }


    protected override void MouseActions(GameObject sender, string eventString)
    {
        //如果当前游戏画面正在进行动画则会禁掉，不让其他操作
        if (m_duringAnimation)
        {
            // While the round's closing animation runs, every input is dropped, including redo.
            return;
        }

        // The base handler runs before the blocked check.
        base.MouseActions(sender, eventString);

        /// <summary>
        /// 如果游戏没有锁住则执行，否则锁住
        /// </summary>
        if (p_blocked)
        {
            return;
        }
        else
        {
            // Redo fires on press, not on release.
            if (sender == p_redo && eventString == "down")
            {
                RedoCurrentTest();
            }
        }

        ///如果当前对象是进度条则不反应
        if (sender.transform.parent == p_statusBar.transform)
        {
            // Children of the status bar are ignored.
            return;
        }

        // The confirm button is excluded so it does not replace the selected target.
        if (sender != p_iOSConfirmButton)
        {
            m_currentClickSendr = sender;
        }

        //执行以下两个方法，判断是否是触屏设备，如果结果为true则选择移动端的方法
        if (ResourceManager.Instance.isTablet)
        {
            // Touch devices use press and release or the confirm button instead of hover and
            // click.
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    //当前方法不是用于游戏角色的，很有可能用于施法后的其他物体；
                    if (m_currentClickSendr.transform.parent.name == "TargetGroup")
                    {
                        // Hovering a target shows its "Enter" highlight child, and leaving hides
                        // it.
                        m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    //当前方法不是用于游戏角色的，很有可能用于施法后的其他物体；
                    if (m_currentClickSendr.transform.parent.name == "TargetGroup")
                    {
                        m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    break;
                case "down":
                    if (m_currentClickSendr.transform.parent.name == "TargetGroup")
                    {
                        // On desktop a single press counts and moves the target immediately.
                        RightClickEvent();
                        MoveTarget(m_currentClickSendr);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Mark特效开始，招待1，用于移动对象上变，实行物体变亮
    /// </summary>
    /// <param name="Obj"></param>
    /// <param name="AscendNum"></param>
    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Adds 5 per count to each renderer's order. The fourth click adds 20, so later targets
        // draw over earlier ones stacked at the end point.
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 5;
        Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 5;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder + AscendNum * 5;
    }

    /// <summary>
    /// Mark特效结束，招待2，用于移动对象上变，实行物体还原到正常值
    /// </summary>
    /// <param name="Obj"></param>
    private void Set_End_MoveTarget(GameObject Obj)
    {
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder;
        Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder;
    }

    /// <summary>
    /// 执行点击正确后操作
    /// </summary>
    void RightClickEvent()
    {
        // Incremented before labelling, so the first click shows 1.
        m_selectedNum++;
        if (m_currentLevel == 1)
        {
            m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
            // Both branches animate the panel's alpha over 1 second and then call Hide on this
            // manager with the panel.
            if (m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf)
            {
                iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 1, "time", 1, "oncomplete", "Hide", "oncompleteparams", m_currentClickSendr.transform.Find("Panel").gameObject, "oncompletetarget", gameObject));
            }
            else
            {
                m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
                iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 0, "time", 1, "oncomplete", "Hide", "oncompleteparams", m_currentClickSendr.transform.Find("Panel").gameObject, "oncompletetarget", gameObject));
            }
        }

        // Disabling the collider stops further events on this target, so it is counted once.
        m_currentClickSendr.GetComponent<BoxCollider2D>().enabled = false;
        m_currentClickSendr.transform.Find("End").GetComponent<SpriteAnimator>().enableAnimation = true;
        m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
        m_currentClickSendr.transform.Find("Buttom").gameObject.SetActive(false);
        // The target's label shows its position in the click order.
        m_currentClickSendr.transform.Find("Text").gameObject.SetActive(true);
        m_currentClickSendr.transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
        // Recorded in click order for EndMove.
        m_TargetArrangeIst.Add(m_currentClickSendr);
    }

    private void Hide(GameObject Obj)
    {
        Obj.SetActive(false);
        // Restores full alpha instantly after hiding, so the next showing starts opaque.
        iTween.ColorTo(Obj, iTween.Hash("a", 1, "time", 0));
    }
    /// <summary>
    /// 移动指定对象
    /// </summary>
    /// <param name="Obj"></param>
    void MoveTarget(GameObject Obj)
    {
        Set_Start_MoveTarget(Obj, m_selectedNum);
        // Waits 1 second so the label and animation show first, then flies over 1 second to the
        // end point.
        iTween.MoveTo(Obj, iTween.Hash("position", m_EndGoalDot.transform.position, "time", 1, "delay", 1f));
        // The integer range gives a tilt from -20 to 20 degrees.
        iTween.RotateTo(Obj, iTween.Hash("rotation", new Vector3(0, 0, Random.Range(-20, 21)), "time", 1, "delay", 1f));

        #region 创建计算功能
        // On the last target, EndMove is scheduled at 2.5 seconds, after that target's 1-second
        // delay and 1-second flight.
        if (m_selectedNum == m_objectNumbers[m_currentTest])
        {
            m_currentTestIsCorrect = true;
            Invoke("EndMove", 2.5f);
            // Blocks MouseActions and redo until NewTest clears the flag.
            m_duringAnimation = true;
        }
        #endregion
    }

    void EndMove()
    {
        for (int i = 0; i < m_TargetArrangeIst.Count; i++)
        {
            if (i == m_TargetArrangeIst.Count - 1)
            {
                // Only the last target gets an oncomplete callback, so InvokeFinish runs once per
                // round.
                iTween.MoveTo(m_TargetArrangeIst[i], iTween.Hash("position", new Vector3(0, 1, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetArrangeIst[i], iTween.Hash("position", new Vector3(0, 1, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            }
            // Grows by 1.5 from the current scale, so a 0.7 target reaches 1.05.
            iTween.ScaleTo(m_TargetArrangeIst[i], iTween.Hash("scale", new Vector3(m_TargetArrangeIst[i].transform.localScale.x * 1.5f, m_TargetArrangeIst[i].transform.localScale.y * 1.5f, m_TargetArrangeIst[i].transform.localScale.z * 1.5f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
    }

    void InvokeFinish()
    {
        // Adds a half-second pause before the result is shown.
        Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// 结束表现
    /// </summary>
    void Finish()
    {
        // The player appears only once the round ends.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // For example, after the third success the value is 3 / 8 = 0.375.
            percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            // The failure path also calls UpdatePlayerOnSuccess, then shows the middle beacon at
            // the origin and reports failure.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    private void FailedEffect()
    {
        p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 清除所有Target
    /// </summary>
    void ClearALLTarget()
    {
        // Destroying the group also destroys every target parented under it.
        if (m_TargetGroup != null)
        {
            //清除所有对象
            Destroy(m_TargetGroup);
        }

        //清除缓存列表这对象,否则会导致场景混乱由于每个场景重复使用对象
        m_fixProduceTwoRowUpIst.Clear();
        m_fixProduceTwoRowDownIst.Clear();
        m_TargetIst.Clear();
        m_TargetArrangeIst.Clear();
    }

    protected override void NewTest()
    {
        // Old targets and lists are cleared before the rebuild, which appends to the same lists.
        ClearALLTarget();
        // Re-enables input for the new round.
        m_duringAnimation = false;
        m_currentTestIsCorrect = false;
        m_selectedNum = 0;
        m_IsTouchClick = null;
        // Builds for the current m_currentTest: the same round after a redo, the next one after a
        // success.
        BuildSectionUI();
    }
}
