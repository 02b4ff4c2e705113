/*
 * Runs an eight-round counting exercise. Each round spawns 2 to 20 clickable targets in two
 * centred rows, and each click or tap on a target numbers it, plays its animation and flies it to
 * a goal point. Start loads prefabs, sets fonts and the background, and draws every round's count.
 * BuildSectionUI then sizes, spawns and lays out the targets. MouseActions filters input and
 * passes it to desktop hover/click handling or a tablet press-release path, and both end in
 * RightClickEvent and MoveTarget. When the picks equal the round's count, EndMove gathers the
 * targets, Finish moves the player and status bar on, and NewTest clears and rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectToTwentyFruitCountingManager : SectionManager {
    /* Game Difficulty Setup */
    private int m_maxResult = 21;
    /// <summary>
    /// Number of rounds: the size of m_objectNumbers and the divisor of the progress percentage.
    /// </summary>
    private int m_maxTest = 8;

    /* Object Setup */
    GameObject m_currentClickSendr = null;
    /// <summary>
    /// Holds the target pressed on a tablet until the matching release; clearing it on exit stops a
    /// press that slides off a target from being counted.
    /// </summary>
    GameObject m_IsTouchClick = null;
    float m_TargetBorderX;
    float m_TargetborderY;
    float m_TargetSize;
    float m_GoundYValue;
    float m_currentNumber;
    int targetNumHalf;
    int m_currentLevel;
    int m_currentTest;
    float percentage;
    /// <summary>
    /// Count of targets picked in the current round. It is the number written on each picked
    /// target, the sorting-order step in Set_Start_MoveTarget, and it is compared with the round's
    /// count to end the round.
    /// </summary>
    int m_selectedNum;
    bool m_IsAccord=true;
    Color32 m_LineColor = new Color32(30, 32, 137, 255);
    int[] m_objectNumbers;
    int m_objectNumbersTemp;
    float m_positionXTemp;
    float m_positionYTemp;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when the last target is picked and cleared in NewTest; while true, MouseActions and
    /// RedoCurrentTest ignore all input.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Two rows filled by TargetArrangeClassify: the first half of the targets goes up, the rest
    /// (including the extra one for odd counts) goes down.
    /// </summary>
    List<GameObject> m_fixProduceTwoRowUpIst = new List<GameObject>();
    List<GameObject> m_fixProduceTwoRowDownIst = new List<GameObject>();
    List<GameObject> m_TargetIst=new List<GameObject>();
    /// <summary>
    /// Targets in the order they were picked, which EndMove walks to gather them.
    /// </summary>
    List<GameObject> m_TargetArrangeIst = new List<GameObject>();
    /// <summary>
    /// Frames of the pick animation, taken from the tween prefab's children in hierarchy order.
    /// </summary>
    List<GameObject> m_TargetTweenIst=new List<GameObject>();
    

    /* Prefab Instantiates */
    GameObject m_TextMeshPrefab;
    GameObject m_WallPrefab;
    GameObject m_GroundPrefab;
    GameObject m_FunctionGotPrefab;
    GameObject m_TargetPrefab;
    GameObject m_NumberPanelPrefab;
    GameObject m_PencilPrefab;
    GameObject m_TargetTweenPrefab;

    /* Generated objects */
    GameObject m_Ground;
    GameObject m_TextMesh;
    GameObject m_Target;
    GameObject m_TargetTween;
    GameObject m_FunctionGot;
    GameObject m_Wall;
    GameObject m_NumberPanel;
    GameObject m_NumberPanelText;
    GameObject m_Pencil;
    GameObject m_TargetGroup;
    GameObject m_EndGoalDot;
    GameObject m_fixProduceARowDot;
    GameObject m_fixProduceTwoRowUpDot;
    GameObject m_fixProduceTwoRowDownDot;


    /*对于BackGround的修改*/
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;


    // Use this for initialization
    void Start () {
        // Order matters: prefabs must be loaded before fonts are set on them, and the background,
        // ground and goal dots must exist before BuildSectionUI places the player and targets.
        BuildCommonUI();

        m_currentTest = 0;

        // m_currentTest is zeroed first because BuildSectionUI uses it to index m_objectNumbers.
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();

        InitGameVariables();
        BuildSectionUI();
    }
	
	// Update is called once per frame
	void Update () {
	}

    /*与BackGround相关*/
    /*加载背景素材*/
    protected override void LoadAssetBundle()
    {
        // Only prefab references are loaded here; instances are created later in InitBackGround
        // and InitTarget.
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

    /*设置字体*/
    void InitAllfont()
    {
        // Changing the prefabs, not instances, means every target and panel made later already
        // uses the default Chinese font, with the renderer material set to that font's material so
        // the glyphs draw.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TargetPrefab.transform.Find("Text").GetComponent<TextMesh>().font
            = ResourceManager.Instance.defaultChineseFont;
        m_TargetPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font
            = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /*除了换背景，如果有Top工具栏，同时加上*/
    void ChangeBackGround(GameObject BG)
    {
        // The scene's existing Background object is reused and only its sprite is swapped, kept at
        // sorting order 0 behind everything.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            // A separate top strip is made only if the prefab has a Top child; at sorting order 90
            // it draws above the targets and player.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // The local y of 6 minus half its height puts the strip's top edge at 6, the same sky
            // height used for the status bar.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /*初始化背景*/
    void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);//利用BackGround替换其中的一些UI不符合情况的素材
        // The visible area is treated as spanning y from -6 to 6; the status bar, ground and top
        // strip are placed against these edges.
        int m_SkyHeight = 6;

        // Centre minus half height puts the status bar's top edge exactly at y = 6.
        p_statusBar.transform.position = new Vector3(0, m_SkyHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        /*添加对动画效果的使用预处理*/
        foreach (Transform child in m_TargetTweenPrefab.transform)
        {
            // Collected once here; InitTarget copies these sprites into each target's animator
            // every round.
            m_TargetTweenIst.Add(child.gameObject);
        }

        /*添加Ground*/
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // Negative sky height plus half height puts the ground's bottom edge at y = -6.
        m_Ground.transform.position = new Vector3(0, -m_SkyHeight + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        /*添加Wall*/
        m_Wall = Instantiate(m_WallPrefab);
        m_Wall.name = "Wall";
        // The wall rests on the ground: its centre is the ground's top edge plus half the wall's
        // height.
        m_Wall.transform.position = new Vector3(0, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + m_Wall.GetComponent<SpriteRenderer>().bounds.extents.y
            , 0);

        /*添加枝干*/
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // Kept at the origin because target placement copies the goal dots' world positions into
        // TargetGroup-local positions, and TargetGroup is also at the origin.
        m_FunctionGot.transform.position = Vector3.zero;
    }

    /*负责对游戏难度设置*/
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;  
        // Drawn once per session, so Redo rebuilds the same round with the same count.
        m_objectNumbers = new int[m_maxTest];   
        bool m_isSame = false;         
        for (int i = 0; i < m_maxTest; i++)
        {
            m_isSame = true;
            while (m_isSame)
            {
                // The lower bound rises with the round: round 0 draws from 2 to 20, round 7 from 9
                // to 20, since the integer Random.Range excludes m_maxResult.
                int m_RandomLowLimit = 2 + i;
                m_objectNumbersTemp = Random.Range(m_RandomLowLimit, m_maxResult);
                // A draw equal to the previous round's count is rejected and drawn again, so two
                // rounds in a row never have the same count; counts further apart may still
                // repeat.
                if (i == 0)
                {
                    m_objectNumbers[i] = m_objectNumbersTemp;
                    m_isSame = false;
                }
                else if (m_objectNumbers[i - 1] != m_objectNumbersTemp)
                {
                    m_objectNumbers[i] = m_objectNumbersTemp;
                    m_isSame = false;
                }
            }
        }
    }

    //负责点初始化
    void InitPritAndAllDot()
    {
        // The dot children are looked up only when m_currentTest is 0 and reused afterwards; their
        // local positions are reset every round.
        if (m_currentTest == 0)
        {
            m_EndGoalDot = m_FunctionGot.transform.Find("EndGoalDot").gameObject;
            m_fixProduceARowDot = m_FunctionGot.transform.Find("FixProduceARowDot").gameObject;
            m_fixProduceTwoRowUpDot = m_FunctionGot.transform.Find("FixProduceTwoRowUpDot").gameObject;
            m_fixProduceTwoRowDownDot = m_FunctionGot.transform.Find("FixProduceTwoRowDownDot").gameObject;
        }
        // The one-row dot is positioned here but is not used by the shown layout code; the up and
        // down dots set the y of the two rows, and the goal dot is where picked targets fly.
        m_fixProduceARowDot.transform.localPosition = new Vector3(0, 1, 0);
        m_fixProduceTwoRowUpDot.transform.localPosition = new Vector3(0, 3, 0);
        m_fixProduceTwoRowDownDot.transform.localPosition = new Vector3(0, -0.5f, 0);
        m_EndGoalDot.transform.localPosition = new Vector3(6.5f, 3.5f, 0);
    }

    //负责初始化所有内容
    protected override void BuildSectionUI()
    {
        // Counts of 9 or more are drawn at 70% scale so both rows fit; for example, 12 targets
        // give 6 per row spaced 1.4 apart instead of 2.
        if (m_objectNumbers[m_currentTest] < 9)
        {
            m_TargetSize = 1f;
        }
        else
        {
            m_TargetSize = 0.7f;
        }
        m_TargetborderY = 1.0f*m_TargetSize;
        m_TargetBorderX = 1.0f*m_TargetSize;
        InitPlayer();
        InitGroup();
        InitPritAndAllDot();
        InitTarget();
    }

    
    void InitPlayer()
    { 
        // The player is set up and hidden each round; Finish shows it again when the round ends.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.SetActive(false);
        // x = -8 keeps the player at the far left, and the y is the ground's centre plus half the
        // player's height minus 0.1.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y-0.1f,0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }

    //负责分组并生成目标组
    void InitGroup()
    {
        // A fresh parent each round, so ClearALLTarget can remove every target by destroying this
        // one object.
        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;
        
    }

    //负责目标生成以及排列
    void InitTarget()
    {
        // One target per unit of the round's count; the number of targets is the answer the child
        // counts up to.
        for (int i = 0; i < m_objectNumbers[m_currentTest]; i++)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.transform.parent = m_TargetGroup.transform;
            // Scale follows m_TargetSize so each target shrinks together with the row spacing.
            m_Target.transform.localScale = new Vector3(1f*m_TargetSize,1f*m_TargetSize,1f*m_TargetSize);
            m_Target.transform.localPosition = Vector3.zero;

            m_Target.name="target"+i;
            // OnMouseAction is added so the target sends the enter/exit/down/up events handled in
            // MouseActions.
            m_Target.AddComponent<OnMouseAction>();

            /*处理点击之后的那个动画效果*/
            m_Target.transform.Find("End").gameObject.AddComponent<SpriteAnimator>();
            // Each target's End child gets its own animator holding all tween frames; it stays
            // disabled until RightClickEvent turns it on, and then plays once at 8 frames per
            // second.
            m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_TargetTweenIst.Count];
            for (int j = 0; j < m_TargetTweenIst.Count; j++)
            {
                m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().sprites[j] =
                   m_TargetTweenIst[j].GetComponent<SpriteRenderer>().sprite;
            } 
            m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
            m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;          
            m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().enableAnimation = false;
            m_TargetIst.Add(m_Target);            
        }   
        // Classification first puts every target on its row's dot; ArrangeTarget then spreads each
        // row sideways from that shared starting point.
        TargetArrangeClassify(m_TargetIst);
        // Spacing is two target sizes, and centring keeps each row symmetric about the dot's x.
        ArrangeTarget(m_fixProduceTwoRowUpIst,2f*m_TargetSize,true);    //该函数设置的目标开始显示点坐标
        ArrangeTarget(m_fixProduceTwoRowDownIst, 2f * m_TargetSize, true);
    }

    /// <summary>
    /// Splits the targets in two: with 7 targets, targetNumHalf is 3, so 3 go to the up row and 4
    /// to the down row.
    /// </summary>
    void TargetArrangeClassify(List<GameObject> Ist) //分组函数
    {

        int m_Temp = Ist.Count;
        targetNumHalf = m_Temp / 2;
        for (int i = 0; i < targetNumHalf; i++)
        {
            m_fixProduceTwoRowUpIst.Add(Ist[i]);
            // A world position is written as a local position; this gives the same point only
            // because TargetGroup sits at the origin.
            Ist[i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
        }
        for (int i = targetNumHalf; i < Ist.Count; i++)
        {
            m_fixProduceTwoRowDownIst.Add(Ist[i]);
            Ist[i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
        }
    }

    /// <summary>
    /// Spreads a row along x. It reads each item's world position and writes a local position,
    /// which match only while the parent is at the origin.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist,float Objdistance, bool IsAllTargetCentre)  //设置目标生成点坐标
    {
        // An empty list only logs an error and changes nothing.
        if (Ist.Count > 0)
        {
            if (!IsAllTargetCentre)
            {
                // Non-centred mode: each item is placed one spacing to the right of the previous
                // item, starting from the first item's current position.
                for (int i = 1; i < Ist.Count; i++)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position +
                        Objdistance * new Vector3(1, 0, 0);
                }
            }
            else if(IsAllTargetCentre)
            {
                // A single item stays on its dot, which is already the centre.
                if (Ist.Count == 1)
                {
                    return;
                }
                if (Ist.Count % 2 == 0)
                {
                    // Even counts leave a gap at the centre: with 4 items and spacing 2, items 1
                    // and 0 move to -1 and -3, and items 2 and 3 move to +1 and +3 relative to the
                    // dot.
                    float m_XForIstIndex = Objdistance / 2;
                    for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                    {
                        if (i == Ist.Count / 2 - 1)
                        {
                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x -m_XForIstIndex,
                                Ist[Ist.Count / 2 - 1].transform.position.y
                                , Ist[Ist.Count / 2 - 1].transform.position.z);
                            m_XForIstIndex += Objdistance;
                        }
                        else
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x -m_XForIstIndex,
                            Ist[i].transform.position.y
                            , Ist[i].transform.position.z);
                            m_XForIstIndex += Objdistance;
                        }
                    }
                    float m_X2ForIstIndex = Objdistance / 2;
                    for (int i = Ist.Count / 2; i < Ist.Count; i++)
                    {
                        if (i == Ist.Count / 2)
                        {
                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x +m_X2ForIstIndex,
                                Ist[Ist.Count / 2].transform.position.y
                                , Ist[Ist.Count / 2].transform.position.z);
                            m_X2ForIstIndex += Objdistance;
                        }
                        else
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x+m_X2ForIstIndex,
                            Ist[i].transform.position.y
                            , Ist[i].transform.position.z);
                            m_X2ForIstIndex += Objdistance;
                        }
                    }
                }
                else
                {
                    // Odd counts keep the middle item (index Count/2) on the dot: with 5 items and
                    // spacing 2, items 1 and 0 go to -2 and -4, and items 3 and 4 go to +2 and +4.
                    float m_XForIstIndex = Objdistance;
                    for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                    {      
                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x- m_XForIstIndex,
                                Ist[i].transform.position.y
                                , Ist[i].transform.position.z);
                        m_XForIstIndex += Objdistance;
                    }
                    float m_X2ForIstIndex = Objdistance;
                    for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + m_X2ForIstIndex,
                                Ist[i].transform.position.y
                                , Ist[i].transform.position.z);
                            m_X2ForIstIndex += Objdistance;
                    }
                }
                
            }
        }
        else
        {
            // The log reports the length of the list that was rejected.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    /// <summary>
    /// Scatters items at random in x from -6 to 6 and y from -1 to 2.85, redrawing a candidate
    /// until it is clear of every earlier item.
    /// </summary>
    void RandomTarget(List<GameObject>Ist,float X_Interval,float Y_Interval)
    {
        float[] m_IstX = new float[Ist.Count];
        float[] m_IstY = new float[Ist.Count];
        bool m_isSame = false;
        for (int i = 0; i < Ist.Count; i++)
        {
            m_isSame = true;
            while (m_isSame)
            {
                // Reset for each candidate; it turns false only when some earlier point is too
                // close on both axes.
                m_IsAccord = true;
                bool x = true, y = true;
                m_positionXTemp = Random.Range(-6f, 6f);
                m_positionYTemp = Random.Range(-1f, 2.85f);

                if (i == 0)
                {
                    m_IstX[i] = m_positionXTemp;
                    m_IstY[i] = m_positionYTemp;

                    m_isSame = false;
                }
                else if (i > 0)
                {

                    for (int j = 0; j < i; j++)
                    {
                        // A candidate is rejected only if it is within X_Interval and also within
                        // Y_Interval of the same earlier point, so being close on one axis alone
                        // is allowed.
                        if (m_IstX[j] + X_Interval >= m_positionXTemp && m_IstX[j] - X_Interval <= m_positionXTemp)
                        {
                            x = false;
                        }
                        if (m_IstY[j] + Y_Interval >= m_positionYTemp && m_IstY[j] - Y_Interval <= m_positionYTemp)
                        {
                            y = false;
                        }
                        if (!x && !y)
                        {
                            m_IsAccord = false;
                            break;
                        }
                        x = true; y = true;
                    }
                }
                if (m_IsAccord)
                {
                    m_IstX[i] = m_positionXTemp;
                    m_IstY[i] = m_positionYTemp;

                    m_isSame = false;
                }


            }
        }
        for (int i = 0; i < Ist.Count; i++)
        {
            // Positions are applied only after all of them are chosen, so rejected candidates
            // never move any object.
            Ist[i].transform.position = new Vector3(m_IstX[i], m_IstY[i], 0);
        }
    }

    //负责重画
    void RedoCurrentTest()
    {
        // Redo is ignored once the final pick has started the end animation.
        if (m_duringAnimation)
            return; // user is abusing the status bar. Don't allow interaction at this point.

        // Hides the tablet confirm button and rebuilds the current round from scratch with the
        // same count.
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    //负责ipad操作检测
    private void iOSMouseActions(GameObject sender,string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                // Leaving the target that was pressed cancels the press and its highlight, so the
                // following up event does nothing.
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && sender == m_IsTouchClick)
                {
                    m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
                    m_IsTouchClick = null;
                }
                break;
            case "down":
                // The confirm button counts m_currentClickSendr, which MouseActions does not
                // overwrite when the sender is the button.
                if (sender == p_iOSConfirmButton)
                {
                    RightClickEvent();
                    MoveTarget(m_currentClickSendr);
                    ChangeiOSConfirmButton(false);
                }              
                else if(m_currentClickSendr.transform.parent.name == "TargetGroup")
                {
                    // The press is only remembered here; the target is counted on release.
                    m_IsTouchClick = sender;
                    m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(true);
                }
                break;
            case "up":
                // Counting on release only when a press is pending means a release without a
                // matching press on a target is ignored.
                if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_IsTouchClick!=null)
                {
                    RightClickEvent();
                    MoveTarget(m_currentClickSendr);

                    m_IsTouchClick = null;
                }
                break;

        }


    }

    //操作检测
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input, including the status bar, is dropped during the end animation.
        if (m_duringAnimation)
            return; // user is abusing the status bar. Don't allow interaction at this point.

        base.MouseActions(sender, eventString);

        // p_blocked is checked only after the base handler runs, so the base handler still
        // receives every event.
        if (p_blocked)
            return;

        // A redo press is handled here, and the status-bar check below then stops it from reaching
        // target handling.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status-bar children are never treated as targets.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Keeping the last target when the confirm button fires lets the button act on that
        // target.
        if (sender != p_iOSConfirmButton)
            m_currentClickSendr = sender;


        // Tablets count on press-then-release; other devices count on the down event and show a
        // hover highlight.
        if (ResourceManager.Instance.isTablet)
        {
           iOSMouseActions(sender,eventString);

        }
        else
        {
             switch (eventString)
             {
                 case "enter":
                     // The parent-name test limits the highlight and counting to children of
                     // TargetGroup, that is, the spawned targets.
                     if (m_currentClickSendr.transform.parent.name == "TargetGroup")
                         m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(true);       
                     break;
                 case "exit":
                     if (m_currentClickSendr.transform.parent.name == "TargetGroup")
                         m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
                     break;
                 case "down":
                     if (m_currentClickSendr.transform.parent.name == "TargetGroup")
                     {
                         RightClickEvent();
                         MoveTarget(m_currentClickSendr);
                     }
                     break;
             }
        }

        
    }

    /// <summary>
    /// Raises all three layers of a picked target by 5 per pick, so later picks draw above earlier
    /// ones at the goal; the third pick adds 15.
    /// </summary>
    void Set_Start_MoveTarget(GameObject Obj,int AscendNum)
    {
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder =
            Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 5;
        Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder =
            Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 5;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder + AscendNum * 5;
    }
    void Set_End_MoveTarget(GameObject Obj)
    {
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder =
            Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder;
        Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder =
            Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder;
    }

    //数字目标点击事件；
    void RightClickEvent()
    {
        // Increments the pick count first, so the first target picked shows 1.
        m_selectedNum++;
        // Level 1 also flashes the count on the target's Panel; other levels show only the number
        // on the target.
        if (m_currentLevel == 1)
        {
            m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
            // If the panel is still showing from a running fade, it is faded from full alpha
            // instead of being activated again; both paths end in Hide.
            if (m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf)
            {
                iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject,
                iTween.Hash("a", 1,
                "time", 1,
                "oncomplete", "Hide",
                "oncompleteparams", m_currentClickSendr.transform.Find("Panel").gameObject,
                "oncompletetarget", this.gameObject));            
            }
            else
            {              
                // Activated, then faded to alpha 0 over one second.
                m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
                iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject,
               iTween.Hash("a", 0,
               "time", 1,
               "oncomplete", "Hide",
               "oncompleteparams", m_currentClickSendr.transform.Find("Panel").gameObject,
               "oncompletetarget", this.gameObject));
            }
            
            
        }
        // Disabling the collider stops the same target from being counted twice.
        m_currentClickSendr.GetComponent<BoxCollider2D>().enabled = false;
        m_currentClickSendr.transform.Find("End").GetComponent<SpriteAnimator>().enableAnimation = true;
        m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
        m_currentClickSendr.transform.Find("Buttom").gameObject.SetActive(false);
        m_currentClickSendr.transform.Find("Text").gameObject.SetActive(true);
        m_currentClickSendr.transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();   
        // The target is added to the picked list only after it has been numbered.
        m_TargetArrangeIst.Add(m_currentClickSendr);
    }

    /// <summary>
    /// Called by iTween when the fade completes. It hides the panel and resets alpha to 1 at once,
    /// so the next activation starts visible.
    /// </summary>
    void Hide(GameObject Obj)
    {
       Obj.SetActive(false);
       // Zero time applies the alpha change immediately.
       iTween.ColorTo(Obj, iTween.Hash("a", 1,
                                          "time", 0));
    }

    //目标点选中与非选中移动
    void MoveTarget(GameObject Obj)
    {
        // The layers are raised before the move so the target is already above earlier picks when
        // it lands.
        Set_Start_MoveTarget(Obj,m_selectedNum);
        // The one-second delay lets the pick animation and panel flash play in place before the
        // target flies to the goal, arriving about two seconds after the pick.
        iTween.MoveTo(Obj, iTween.Hash("position", m_EndGoalDot.transform.position,
            "time", 1,
            "delay", 1f));
        // The integer Random.Range gives a tilt from -20 to 20 degrees inclusive, so the landed
        // targets form an untidy pile.
        iTween.RotateTo(Obj, iTween.Hash("rotation", new Vector3(0, 0, Random.Range(-20, 21)),
          "time", 1,
          "delay", 1f));

        // The round ends when picks reach the spawned count.
        if (m_selectedNum == m_objectNumbers[m_currentTest])
        {
            m_currentTestIsCorrect = true;
            // EndMove starts 2.5 s after the last pick, half a second after that pick reaches the
            // goal; the flag set next blocks input until NewTest.
            Invoke("EndMove", 2.5f);
            m_duringAnimation = true;
        }
    }

    //点达成效果
    void EndMove()
    {
        // Every picked target moves to (0, 1, 0) and grows to 1.5 times its size after a 0.5 s
        // delay.
        for (int i = 0; i < m_TargetArrangeIst.Count; i++)
        {
            // Only the last target gets the completion callback, so InvokeFinish runs once and not
            // once per target.
            if (i == m_TargetArrangeIst.Count - 1)
            {
                iTween.MoveTo(m_TargetArrangeIst[i], iTween.Hash("position", 
                   new Vector3(0, 1, 0),
                   "time", 1,
                   "delay", 0.5f,
                   "easetype",iTween.EaseType.easeInBack,
                   "oncomplete", "InvokeFinish",
                   "oncompletetarget", this.gameObject));
               
            }
            else
            {
                iTween.MoveTo(m_TargetArrangeIst[i], iTween.Hash("position",
                   new Vector3(0, 1, 0),
                   "time", 1,
                   "delay", 0.5f,
                   "easetype", iTween.EaseType.easeInBack));
               
            }
            // The scale is computed from the current local scale, so a target at 0.7 ends at 1.05.
            iTween.ScaleTo(m_TargetArrangeIst[i], iTween.Hash("scale",
                   new Vector3(m_TargetArrangeIst[i].transform.localScale.x*1.5f,
                   m_TargetArrangeIst[i].transform.localScale.y * 1.5f, 
                   m_TargetArrangeIst[i].transform.localScale.z * 1.5f),
                   "time", 1,
                   "delay", 0.5f,
                   "easetype", iTween.EaseType.easeInBack));
        }
    } 

    /// <summary>
    /// Adds another half second after the gather animation before Finish runs.
    /// </summary>
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }

    //判断完成
    void Finish()
    {
         // Shows the player that InitPlayer hid, before the player and status-bar updates.
         p_player.SetActive(true);
        if (m_currentTestIsCorrect == true)
        {
           
            m_currentTest++;
            // Progress is rounds completed out of 8; after the third success it is 3/8 = 0.375.
            percentage = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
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
        // Centres the beacon that the failure branch activates.
        p_beaconMiddle.transform.position = new Vector3(0,0, 0);
    }

    //清除所有操作对象
    void ClearALLTarget()
    {
        if (m_TargetGroup != null)
        {
            // Destroying the group also removes every target under it; the lists are cleared so
            // they hold no references to destroyed objects.
            Destroy(m_TargetGroup);
        }
        m_fixProduceTwoRowUpIst.Clear();
        m_fixProduceTwoRowDownIst.Clear();
        m_TargetIst.Clear();
        m_TargetArrangeIst.Clear();
    }

    //从头开始的操作
    protected override void NewTest()
    {
        // The old targets and lists are cleared before BuildSectionUI spawns new ones, so the row
        // lists start empty.
        ClearALLTarget();
        m_duringAnimation = false;
        m_currentTestIsCorrect = false;
        m_selectedNum = 0;
        m_IsTouchClick = null;
        // Rebuilds from m_objectNumbers[m_currentTest], so after Finish has incremented the round
        // the next count is used, and after Redo the same count is used.
        BuildSectionUI();
    }
}
