/*
 * Runs a round-based shape puzzle: the player picks, from three or four candidate shapes, the
 * shape whose side or angle count matches a row of pieces, and the pieces are then laid onto the
 * chosen shape to show whether they fit. Start loads prefabs, precomputes the options, answer and
 * question type for every test in InitGameVariables, and then BuildSectionUI builds the round for
 * m_currentTest. A click on a candidate sets m_duringAnimation and starts a chain of Invoke calls,
 * coroutines and iTween oncomplete callbacks that ends in Finish. Each step of that chain fills
 * shared lists (pieces, dots, right and error pieces) that the next step reads. NewTest destroys
 * the round's objects, clears those lists and rebuilds the round for whatever index m_currentTest
 * holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 形状_寻找配对
/// </summary>
public class ShapesFindThePairManager : SectionManager
{
    /// <summary>
    /// The last GameObject that sent a mouse event (other than the iOS confirm button); the hover,
    /// press and HideBtn logic all compare against it.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// The candidate button the player committed to; HideBtn sets it and
    /// HideSelectTargetPanelAndMoveTarget reads the chosen shape from it.
    /// </summary>
    private GameObject m_CurrentClickTarget;
    /// <summary>
    /// Number of pieces in the current round, set from m_SelectTargetIst.Count once a candidate is
    /// chosen; it decides how many pieces count as right and which ones become error pieces.
    /// </summary>
    private int m_buttonNumber;
    /// <summary>
    /// The chosen button's name parsed back to an int, which is the shape index plus m_IndexOffset.
    /// </summary>
    private int m_CurrentClickTargetNumber;
    /// <summary>
    /// Tablet-only pending press: holds the candidate pressed on "down" until "up" commits it or
    /// "exit" cancels it.
    /// </summary>
    private GameObject m_IsSelectButtonClick;

    //整个栏目中数据的数组
    private int m_currentLevel;
    /// <summary>
    /// Index of the test being played, from 0 up to m_maxTest - 1; every per-test array is indexed
    /// by it.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Result of the current round, read by Finish; only ErrorJudge sets it to true.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions and RedoCurrentTest ignore all input, so the animation chain cannot
    /// be started twice; NewTest resets it.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Gate for the per-frame number panel refresh in Update.
    /// </summary>
    private bool m_IsRefurbish;

    /// <summary>
    /// Scale targets for the side pieces' "Enter" sprite, indexed by m_FinalTarget (dot count minus
    /// m_IndexOffset), so a shape with 3 dots uses 3.83 and one with 10 dots would use the last
    /// entry, 1.42.
    /// </summary>
    private float[] m_SideLong = new float[8] { 3.83f, 3.31f, 2.34f, 2.1f, 1.79f, 1.66f, 1.5f, 1.42f };
    /// <summary>
    /// Offset between a shape index and the names and piece counts derived from it: index 0 gives a
    /// button named "3" and 3 pieces.
    /// </summary>
    private int m_IndexOffset = 3;
   
    /// <summary>
    /// Per test, the distinct shape indices (0..3) offered as candidates, in the random order the
    /// buttons are laid out.
    /// </summary>
    private List<int>[] m_SelectTargetIndex;
    /// <summary>
    /// Per test, the position inside m_SelectTargetIndex[test] of the answer shape.
    /// </summary>
    private int[] m_ContrastTargetIndex;
    /// <summary>
    /// Per test, which variant of the answer shape's contrast objects is shown.
    /// </summary>
    private int[] m_ContrastTargetTypeIndex;
    /// <summary>
    /// Per test, a random position in the option list chosen so it differs from the previous test's
    /// value.
    /// </summary>
    private int[] m_CurrentIndex;
    /// <summary>
    /// Per test question type: 0 means sides, 1 means angles; it picks the piece prefab, dot group,
    /// prompt text and animation path.
    /// </summary>
    private int[] m_CurrentType;
    private int m_TempTargetIndex;
    private int m_TempCurrentIndex;
    /// <summary>
    /// Seven tests are played; this sizes all per-test arrays and is the denominator of the
    /// progress value in Finish.
    /// </summary>
    private int m_maxResult = 10;
    private int m_maxTest = 7;
    /// <summary>
    /// Number of candidate shapes per test, 3 on levels 0 and 1 and 4 on levels 2 to 4;
    /// InitTargetButton reads the last value set here.
    /// </summary>
    private int TempTargetNum;
    /// <summary>
    /// Index into m_SideLong and m_ELASAngleIst, computed as the chosen shape's target dot count
    /// minus m_IndexOffset.
    /// </summary>
    private int m_FinalTarget;
    #region 预先制作素材在此赋值

    //制作预设的目标
    private GameObject m_ELASAnglePackagePrefab;
    //制作预设的目标
    private GameObject m_ELASTargetObjectPackagePrefab;
    //制作预设的对比目标
    private GameObject m_ELASContrastTargetObjectPackagePrefab;

    //制作预设的半透明底板
    private GameObject m_ELASNumberPanelPrefab;

    //制作预设的取消按钮
    private GameObject m_ELASCancelButtonPrefab;

    //制作预设的数字按钮
    private GameObject m_ELASAngleButtonPrefab;

    //制作预设的数字按钮
    private GameObject m_ELASSideButtonPrefab;

    //制作预设的目标按钮
    private GameObject m_ELASTargetButtonPrefab;

    //制作预设的物体选择面板
    private GameObject m_ELASelectTargetPanelPrefab;

    //地形
    private GameObject m_ELASGroundPrefab;

    //引导点
    private GameObject m_ELASFunctionGotPrefab;


    //gui
    private GameObject m_TopPanelTargetPrefab ;

    //背景
    private GameObject m_BackGroundPrefab;
    #endregion
    #region 在实例化游戏中的GameObject赋值

  

    //当前目标位置
    private GameObject m_ELASTargetObject;
    /// <summary>
    /// The contrast shape shown on the panel before a choice; it is faded out and deactivated once
    /// the pieces appear.
    /// </summary>
    private GameObject m_ELASContrastTargetObject;

    /// <summary>
    /// Scratch reference to the button most recently created in InitTargetButton.
    /// </summary>
    private GameObject m_ELASTargetButton;
    /// <summary>
    /// Scratch reference to the piece most recently created; InitSelectTarget reads its Idle sprite
    /// size for the angle offset.
    /// </summary>
    private GameObject m_SelectTarget;
    /// <summary>
    /// Scratch reference to the angle sprite most recently created by InitAngle.
    /// </summary>
    private GameObject m_AngleTarget;
    

    /// <summary>
    /// Button named "0"; RefurbishNumPanel places the number panel above it when the count is zero.
    /// </summary>
    private GameObject m_ELASCancelButton;
    //地形
    private GameObject m_ELASGround;
    /// <summary>
    /// Number panel instance; RefurbishNumPanel moves it and needs it created by InitNumberPanel
    /// first.
    /// </summary>
    private GameObject m_ELASNumberPanel;
    /// <summary>
    /// Cached "Text" child of the number panel so Update does not search for it each frame.
    /// </summary>
    private GameObject m_ELASNumberPanelText;

    //物体选择面板
    private GameObject m_ELASelectTargetPanel;
    //引导点
    private GameObject m_ELASFunctionGot;

    /// <summary>
    /// Prompt panel at the top, text set by question type.
    /// </summary>
    private GameObject m_TopPanelTarget;

    //背景
    private GameObject m_BackGround;
    /// <summary>
    /// Extra sprite created by ChangeBackGround only when the background prefab has a "Top" child.
    /// </summary>
    private GameObject m_BackGroundTop;
    #endregion
    #region 脚本（组、List）


    //选择物体组
    private GameObject m_SelectTargetGroup;

    //目标按钮组
    private GameObject m_TargetButtonGroup;
  

    /// <summary>
    /// Pieces of the current round, named "1" to n, in left-to-right order; index i is matched to
    /// dot i.
    /// </summary>
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();
    /// <summary>
    /// Candidate shape buttons of the current round, in the order of m_SelectTargetIndex for the
    /// test.
    /// </summary>
    private List<GameObject> m_TargetButtonIst = new List<GameObject>();
    /// <summary>
    /// The chosen shape's target dots for the question type, filled by ErgodicTargetDot; the pieces
    /// first move onto these.
    /// </summary>
    private List<GameObject> m_AllTargetDotIst = new List<GameObject>();
    /// <summary>
    /// The chosen shape's close dots; right pieces move onto these, and TargetJudge compares its
    /// count with the right list.
    /// </summary>
    private List<GameObject> m_AllCloseDotIst = new List<GameObject>();
    /// <summary>
    /// Pieces that have a target dot, the first min(m_buttonNumber, target dot count) pieces.
    /// </summary>
    private List<GameObject> m_RightTargetIst = new List<GameObject>();
    /// <summary>
    /// Pieces left over after every target dot is taken; a non-empty list fails the round in
    /// ErrorJudge.
    /// </summary>
    private List<GameObject> m_ErrorTargetIst = new List<GameObject>();

    /// <summary>
    /// Angle sprite prefabs, one per child of the angle package, indexed by m_FinalTarget.
    /// </summary>
    private List<GameObject> m_ELASAngleIst = new List<GameObject>();
    /// <summary>
    /// Candidate shape prefabs, one per child of the target package, indexed by shape index.
    /// </summary>
    private List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();
    /// <summary>
    /// Contrast variants grouped per shape index; the array has eight slots, so the contrast
    /// package may have at most eight children.
    /// </summary>
    private List<GameObject>[] m_ELASContrastTargetObjectIst = new List<GameObject>[8];
    #endregion
    #region 引导
    
    /// <summary>
    /// Guide dots are children of m_ELASFunctionGot and mark where each part of the round is built.
    /// </summary>
    private GameObject m_TargetGoalDot;
    private GameObject m_SelectTargetGoalDot;
    private GameObject m_NumberButtonGoalDot;
    private GameObject m_TargetButtonGoalDot;
    private GameObject m_PanelGoalDot;
    private GameObject m_NumberPanelGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_TopPanelGoalDot;
    #endregion
    #region 颜色
    /// <summary>
    /// Brown used for the contrast shape and to restore pieces between error flashes.
    /// </summary>
    private Color32 m_TargetChangeColor = new Color32(137, 62, 27, 255);
    /// <summary>
    /// Red used for the error flashes.
    /// </summary>
    private Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);
    #endregion

    /// <summary>
    /// Layout modes; ArrangeTarget handles the first two and CentreArrangeTarget the next two, the
    /// last two are handled by neither.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal = 0,
        OneRowRandomNumVertical = 1,
        CentreArrangeHorizontal = 2,
        CentreArrangeVertical = 3,
        MoreRowFixedNumHorizontal = 4,
        MoreRowFixedNumVertical = 5
    }




	// Use this for initialization
	void Start ()
    {
        
        //搭建栏目的基础UI 顶部工具栏 底部选项摄像机
        BuildCommonUI();

        //玩家当前的测试

        m_currentTest = 0;
        /*
         0：选择相同边数
         1：选择相同角数
         */

        LoadAssetBundle();
        // Order matters: fonts and background need the prefabs from LoadAssetBundle, and
        // BuildSectionUI needs the lists and per-test data built by the two calls before it.
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();

    }

    /// <summary>
    /// 更新数字面板
    /// </summary>
    private void RefurbishNumPanel(int Int)
    {
        // Int is a piece count: a value n above zero puts the panel 0.5 above piece n-1, so 2 sits
        // over the second piece; zero puts it over the cancel button.
        if (Int > 0)
        {
            //当数字按钮数大于0时更新
            m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_SelectTargetIst[Int - 1].transform.position.y + 0.5f, 0);
            // Both branches show the count itself, so the panel reads "0" above the cancel button.
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            //当数字按钮数等于0时更新
            m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);
            // Same text update as the other branch; only the anchor differs.
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }
	
    // Update is called once per frame
	void Update ()
    {
        //控制数字面板的更新
        if (p_blocked == false && m_IsRefurbish == true)
        {
            // Runs every frame while the flag is set, so the panel follows the current count
            // without an explicit call.
            RefurbishNumPanel(m_buttonNumber);
        }
    }

    /// <summary>
    /// 加载资源包
    /// </summary>
    protected override void LoadAssetBundle()
    {
        //目标
        m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
        // Each asset name must exist in the bundle, since later steps read children of these
        // prefabs without null checks.
        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetObjectPackage");
        m_ELASContrastTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASContrastTargetObjectPackage");
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
        m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
        m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");

        // Prompt panel prefab; its Text child gets the Chinese font in InitAllfont.
        m_TopPanelTargetPrefab = p_assetBundle.LoadAsset<GameObject>("TopPanelTarget");

        //背景相关
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");

    }
    /// <summary>
    /// 修改字体
    /// </summary>
    private void InitAllfont()
    {
        //数字面板
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        // The TextMesh font and the renderer material are set together so the text renders with
        // the font's own atlas material.
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        // Changes are made on the prefab, so every later instance of the top panel inherits the
        // font.
        m_TopPanelTargetPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelTargetPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;


    }

    /// <summary>
    /// 改变背景
    /// </summary>
    /// <param name="BG"></param>
    private void ChangeBackGround(GameObject BG)
    {
        // Top edge of the play area in world units; the top strip is aligned to it.
        float StatusBarHeight = 6;//底
        //设置背景
        m_BackGround = GameObject.Find("Background");
        // Reuses the scene object named "Background" and only swaps its sprite in.
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        // Order 0 keeps the background behind every other sprite.
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        //设置遮挡位置（如果有顶工具栏遮挡）
        if ((BG.transform.Find("Top")) != null)
        {
            // The top strip is a new sprite object drawn at order 90, above most of the round's
            // sprites.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Sets the strip's centre half its height below y = 6 so its top edge lines up with
            // the status bar; a strip 2 units tall gets local y 5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, StatusBarHeight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            // Only a log; nothing is created when the prefab has no Top child.
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }

    }


    /// <summary>
    /// 初始化背景,主要制作地形，背景图片改变  面板储存
    /// </summary>
    private void InitBackGround()
    {
        //顶部工具栏高度，暂时放在这
        float StatusBarHeight = 6;

        // Background sprite is swapped before anything else is built.
        ChangeBackGround(m_BackGroundPrefab);



        // Each child of the angle package becomes one entry, so child order defines the
        // m_FinalTarget index.
        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
        {
            GameObject ELASTargetObjectProjetc = m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject;
            m_ELASAngleIst.Add(ELASTargetObjectProjetc);
        }

        // Child order of the target package defines the shape index used by the options, button
        // names and piece counts.
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
        {
            GameObject ELASTargetObjectProjetc = m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject;

            m_ELASTargetObjectIst.Add(ELASTargetObjectProjetc);

        }

        // Child i of the contrast package becomes the list of variants for shape index i.
        for (int i = 0; i < m_ELASContrastTargetObjectPackagePrefab.transform.childCount; i++)
        {
            // A fresh list per slot; slots beyond the package's child count stay null.
            m_ELASContrastTargetObjectIst[i] = new List<GameObject>();

            for (int j = 0; j < m_ELASContrastTargetObjectPackagePrefab.transform.GetChild(i).childCount; j++)
            {
                // Grandchildren are the variants that m_ContrastTargetTypeIndex chooses between.
                GameObject ELASContrastTargetObjectProjetc = m_ELASContrastTargetObjectPackagePrefab.transform.GetChild(i).GetChild(j).gameObject;
                m_ELASContrastTargetObjectIst[i].Add(ELASContrastTargetObjectProjetc);
            }

        }


        //地形
        m_ELASGround = Instantiate(m_ELASGroundPrefab);
        // The ground sits so its bottom edge is at y = -6: a sprite 3 units tall is centred at
        // -4.5; ErrorDropOut drops objects onto it.
        m_ELASGround.name = "Ground";
        m_ELASGround.transform.position = new Vector3(0, (-StatusBarHeight + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y), 0);

        //功能引导
        m_ELASFunctionGot = Instantiate(m_ELASFunctionGotPrefab);
        // Guide dot root stays at the origin, so the guide dots' local and world positions match.
        m_ELASFunctionGot.name = "ELASFunctionGot";
        // InitPritAndAllDot relies on this origin placement when it mixes local and world
        // positions.
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }
    /// <summary>
    /// 初始化游戏的变量
    /// </summary>
    protected override void InitGameVariables()
    {
        // All tests of a session share one level, read once here.
        m_currentLevel = GameController.Instance.currentLevel;

        // One slot per test for every per-test array.
        m_ContrastTargetIndex = new int[m_maxTest];
        m_ContrastTargetTypeIndex = new int[m_maxTest];  
        m_SelectTargetIndex = new List<int>[m_maxTest];
        m_CurrentIndex = new int[m_maxTest];
        m_CurrentType = new int[m_maxTest];
        // Scratch flags for the two rejection-sampling loops below.
        bool IsComtinue = false;
        bool IsCurrentIndex = false;
        // Builds the data for all tests up front, so redoing a test replays the same options and
        // answer.
        for (int i = 0; i < m_maxTest; i++)
        {
            //数字选项的数目会随着关卡数目不同而不同
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                // Levels 0 and 1 offer three candidates.
                TempTargetNum = 3;

            }
            else
                if (m_currentLevel == 2 || m_currentLevel == 3||m_currentLevel == 4)
                {
                    // Levels 2 to 4 offer four candidates, which uses every index 0..3 in random
                    // order.
                    TempTargetNum = 4;

                }

            #region 生成选择选项index

            // Option list for test i, filled with distinct shape indices.
            m_SelectTargetIndex[i] = new List<int>();


            // Draws 0..3 (the upper bound of Random.Range for ints is exclusive) and keeps only
            // unseen values, so with 3 options a draw sequence 2, 2, 0, 3 gives [2, 0, 3].
            while (m_SelectTargetIndex[i].Count < TempTargetNum)
            {
                // Only shape indices 0 to 3 are ever offered.
                m_TempTargetIndex = Random.Range(0, 4);

                // The first draw cannot clash with anything.
                if (m_SelectTargetIndex[i].Count == 0)
                {
                    m_SelectTargetIndex[i].Add(m_TempTargetIndex);
                }
                else
                {
                    //初始重复值
                    IsComtinue = false;
                    // Linear duplicate check; the lists hold at most four items.
                    for (int j = 0; j < m_SelectTargetIndex[i].Count; j++)
                    {

                        if (m_TempTargetIndex == m_SelectTargetIndex[i][j])
                        {
                            IsComtinue = true;
                            break;
                        }
                    }

                    // Duplicates are dropped and the loop draws again.
                    if (!IsComtinue)
                    {
                        m_SelectTargetIndex[i].Add(m_TempTargetIndex);
                    }

                }

            }

            #endregion

            #region 生成初始对比原型index
            //判断是否数组数大于零，大于零，从选项随机抽取index，赋值给于当前原型
            if (m_SelectTargetIndex[i].Count > 1)
            {
                // Repeats draws until the value differs from the previous test's, so two tests in
                // a row never get the same position; with one option this would never end, which
                // the Count > 1 check avoids.
                IsCurrentIndex = true;
                while (IsCurrentIndex)
                {
                    // A position inside the option list, not a shape index.
                    m_TempCurrentIndex = Random.Range(0, m_SelectTargetIndex[i].Count);
                    if (i == 0)
                    {
                        // The first test has no previous value to avoid.
                        m_CurrentIndex[i] = m_TempCurrentIndex;
                        IsCurrentIndex = false;
                    }
                    else
                    {
                        // For example, if test 2 got position 1, test 3 keeps drawing until it
                        // gets 0, 2 or 3.
                        if (m_CurrentIndex[i - 1] != m_TempCurrentIndex)
                        {
                            m_CurrentIndex[i] = m_TempCurrentIndex;
                            IsCurrentIndex = false;
                        }

                    }

                }
            }
            #endregion
            
            //储存选择选项的index
            
            m_ContrastTargetIndex[i] = Random.Range(0, m_SelectTargetIndex[i].Count);
            // Picks a variant among the contrast objects of the answer shape: option position →
            // shape index → variant list.
            m_ContrastTargetTypeIndex[i] = Random.Range(0, m_ELASContrastTargetObjectIst[m_SelectTargetIndex[i][m_ContrastTargetIndex[i]]].Count);

            //根据关卡类型设置题目类型
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                // Levels 0 and 1 only ask about sides.
                m_CurrentType[i] = 0;

            }
            else
            {
                //或者数字边和角数
                if (m_currentLevel == 2 || m_currentLevel == 3)
                {
                    // Levels 2 and 3 only ask about angles.
                    m_CurrentType[i] = 1;
                }
                else
                {
                    // Higher levels pick sides or angles at random per test (the upper bound 2 is
                    // exclusive).
                    m_CurrentType[i] = Random.Range(0, 2);
                }
            }
        }
    }
   

    /// <summary>
    /// Builds the whole round for m_currentTest; it is called again from NewTest after
    /// ClearALLTarget has destroyed the previous round, and m_currentTest must be below m_maxTest.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The player is configured and placed on the ground but stays inactive until Finish
        // activates it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        //暂时停用
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Feet rest on the ground: ground y plus half the player's rendered height, at x = -8.
        p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        // Order 20 draws the player above the background.
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;





        //生成引导
        InitPritAndAllDot();
        //生成组
        InitGroup();
        //初始化下面的选择面板
        InitSelectTargetPanel();
        //初始化选择按钮
        InitTargetButton();
        //初始化选择的按钮，untouch
        InitSelectTarget(m_SelectTargetIndex[m_currentTest][m_ContrastTargetIndex[m_currentTest]] + m_IndexOffset, m_SelectTargetGoalDot, false);
        // The pieces are built as the count of the answer shape (shape index + 3) and hidden until
        // a candidate is clicked; ShowSelectTarget reveals them.
        for (int i = 0; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].SetActive(false);
        }
        //生成目标
        InitContrastTarget();

        // Built last; its prompt text depends on the current question type.
        InitTopPanel();

    }

    /// <summary>
    /// Positions all guide dots for the round; they are placed before any other object because
    /// everything else is built at their positions.
    /// </summary>
    private void InitPritAndAllDot()
    {
        // The dots are looked up only for the first test; later rounds reuse the cached
        // references, which stay valid because the guide root is never destroyed.
        if (m_currentTest == 0)
        {
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
            m_TopPanelGoalDot = m_ELASFunctionGot.transform.Find("TopPanelGoalDot").gameObject;
        }
        // Guide root is at the origin, so these local positions are also world positions.
        m_TargetGoalDot.transform.localPosition = new Vector3(0, 2, 0);
        m_PanelGoalDot.transform.localPosition = new Vector3(0, -3f, 0);
        // Uses the panel dot's world y, so the pieces start level with the selection panel at x =
        // -5.
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
        m_TopPanelGoalDot.transform.localPosition = new Vector3(0, 4.3f, 0);
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 1f, 0);
        // The number panel sits 0.3 above where the pieces start.
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
        // Reset here; ErrorDropOut later moves it to where an error occurred.
        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 实例化群组。如Button 、面板。 统一管理
    /// </summary>
    private void InitGroup()
    {
        //实例数字按钮群组
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        // Both groups sit at the origin, which is why children can be given world positions
        // through localPosition; ClearALLTarget destroys them each round.
        m_SelectTargetGroup.transform.position = Vector3.zero;
        //实例目标选择按钮群组
        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// 实例化当前目标
    /// </summary>
    private void InitTarget(int Index)
    {
        //当前目标位置
        m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[Index]);
        // The name is looked up later as "Target/CurrentTarget" under the chosen button.
        m_ELASTargetObject.name = "CurrentTarget";
        // Placed at the target dot first; InitTargetButton then reparents it under a button.
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;

    }

    /// <summary>
    /// 遍历List或者位置，根据目标类型，主要用于后期上下无遍历，最外侧从list【0】开始，圆心在List最后
    /// </summary>
    /// <param name="InitTarget">目标</param>
    /// <param name="StateType">目标类型 0为边，1为角</param>
    private void ErgodicTargetDot(GameObject InitTarget, int StateType)
    {
        // Clearing first keeps dots from a previous call out of the lists.
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        //当前类型是边
        if (StateType == 0)
        {
            // Side dots are read from SideDot/TargetDot and SideDot/CloseDot; the shape prefab
            // must have both paths.
            for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
            }
            for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
            }

        }
            //当前类型是角
        else if (StateType == 1)
        {
            // Angle dots come from AngleDot/TargetDot and AngleDot/CloseDot.
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
            }

            for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
            }
        }



    }

    /// <summary>
    /// 实例化物体选择框
    /// </summary>
    private void InitSelectTargetPanel()
    {
        // One selection panel per round, placed on the panel guide dot.
        m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }

    /// <summary>
    /// 生成目标实例化
    /// </summary>
    private void InitContrastTarget()
    {
        // Picks the contrast object through three lookups: the answer's position in the options
        // gives a shape index, which selects a variant list, and the stored variant index picks
        // the prefab.
        m_ELASContrastTargetObject = Instantiate(m_ELASContrastTargetObjectIst[m_SelectTargetIndex[m_currentTest][m_ContrastTargetIndex[m_currentTest]]][m_ContrastTargetTypeIndex[m_currentTest]]);

        m_ELASContrastTargetObject.name = "ContrastTarget";
        // Shares the panel's position, so it shows on the panel until ShowSelectTarget fades it.
        m_ELASContrastTargetObject.transform.position = m_PanelGoalDot.transform.position;
        m_ELASContrastTargetObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        // Tinted brown, the same colour the error flashes restore.
        m_ELASContrastTargetObject.GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
        

    }


    /// <summary>
    /// 实例化选择按钮
    /// </summary>
    /// <param name="TargetNum">选择目标</param>
    /// <param name="Pos">实例位置</param>
    /// <param name="IsSelect">是否可操作</param>
    private void InitSelectTarget(int TargetNum, GameObject Pos, bool IsSelect)
    {
        //初始化取消按钮
        m_ELASCancelButton = Instantiate(m_ELASCancelButtonPrefab);
        m_ELASCancelButton.name = "0";
        m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
        // Pos's world position is used as a local position, which matches only because the group
        // sits at the origin.
        m_ELASCancelButton.transform.localPosition = Pos.transform.position;
        m_ELASCancelButton.AddComponent<OnMouseAction>();

        //初始化数字按钮
        float DistanceX = 0;

        // TargetNum pieces named "1" to TargetNum; for a shape index of 2 this builds 5 pieces.
        for (int i = 0; i < TargetNum; i++)
        {
            // m_CurrentType only holds 0 or 1, so one of the two prefabs is always chosen.
            if (m_CurrentType[m_currentTest] == 0)
            {
                m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
            }
            else
                if (m_CurrentType[m_currentTest] == 1)
                {
                    m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
                }

            m_SelectTarget.name = (i + 1).ToString();
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            // All pieces start at the same spot one unit right of Pos; ArrangeTarget spreads them
            // afterwards.
            m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1, Pos.transform.position.y, Pos.transform.position.z);
            // Clickable pieces get the mouse handler; otherwise the cancel button is hidden and
            // each piece shows its Enter state instead of Idle.
            if (IsSelect)
            {
                m_SelectTarget.AddComponent<OnMouseAction>();
            }
            else
            {
                m_ELASCancelButton.SetActive(false);
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }
            // The list order is the left-to-right order set by ArrangeTarget and the order pieces
            // are matched to dots.
            m_SelectTargetIst.Add(m_SelectTarget);
        }

        //排列数字面板
        ArrangeTarget(m_SelectTargetIst, 1, 0,

            ArrangeType.OneRowRandomNumHorizontal);
        //当题目类型是角时，实例位置往上偏移
        if (m_CurrentType[m_currentTest] == 1)
        {
            // Uses the Idle sprite of the last created piece as the height for every piece, so all
            // angle pieces share one offset.
            float ObjectExtents = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {

                // Lifts each angle piece by half that sprite's height.
                m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x, m_SelectTargetIst[i].transform.position.y + ObjectExtents, 0);
            }
        }

    }

    /// <summary>
    /// 实例化选项中目标
    /// </summary>
    /// <param name="Num"></param>
    private void InitAngle(int Index, int Num, List<GameObject> Parent)
    {
        // Adds one angle sprite under each of the first Num entries of Parent; Parent needs at
        // least Num entries, each with a "Target" child.
        for (int i = 0; i < Num; i++)
        {
            // Every piece gets the same angle prefab, selected by Index.
            m_AngleTarget = Instantiate(m_ELASAngleIst[Index]);

            m_AngleTarget.name = "AngleTarget";
            m_AngleTarget.transform.parent = Parent[i].transform.Find("Target").transform;
            m_AngleTarget.transform.localPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// 实例化 选项按钮
    /// </summary>
    private void InitTargetButton()
    {
        //实例化目标选择按钮
        for (int i = 0; i < TempTargetNum; i++)
        {
            // One button per option, in the stored option order, so button i shows shape
            // m_SelectTargetIndex[test][i].
            m_ELASTargetButton = Instantiate(m_ELASTargetButtonPrefab);
            // InitTarget overwrites m_ELASTargetObject each time; the shape is then moved under
            // this button's Target child.
            InitTarget(m_SelectTargetIndex[m_currentTest][i]);
            m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
            m_ELASTargetObject.transform.localPosition=Vector3.zero;
            // The button name encodes the shape index plus the offset, and HideBtn parses it back
            // with int.Parse.
            m_ELASTargetButton.name = (m_SelectTargetIndex[m_currentTest][i] + m_IndexOffset).ToString();
            m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
            m_ELASTargetButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            // All buttons start at the same spot before CentreArrangeTarget spreads them.
            m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
            m_ELASTargetButton.AddComponent<OnMouseAction>();
            m_TargetButtonIst.Add(m_ELASTargetButton);
        }
        //排列目标按钮
        CentreArrangeTarget(m_TargetButtonIst, 4f, false, 
            ArrangeType.CentreArrangeHorizontal);


    }

    /// <summary>
    /// 实例化数字面板
    /// </summary>
    private void InitNumberPanel()
    {
        //实例化数字面板
        m_ELASNumberPanel = Instantiate(m_ELASNumberPanelPrefab);
        // Starts on its guide dot; RefurbishNumPanel moves it later.
        m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;

        //储存储存对象
        m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;


    }
    /// <summary>
    /// 实例化上方面板
    /// </summary>
    private void InitTopPanel()
    {
        // One prompt panel per round; ClearALLTarget destroys it.
        m_TopPanelTarget = Instantiate(m_TopPanelTargetPrefab);
        m_TopPanelTarget.name = "TopPanelTarget";
        m_TopPanelTarget.transform.position = m_TopPanelGoalDot.transform.position;
        // Panel colour is set on the instance, so the prefab keeps its own colour.
        m_TopPanelTarget.transform.Find("Panel").GetComponent<SpriteRenderer>().color = new Color32(248, 194, 100, 255);
        if (m_CurrentType[m_currentTest] == 0)
        {
            m_TopPanelTarget.transform.Find("Text").GetComponent<TextMesh>().text = "选择相同边数的图形";
        }
        else
            if (m_CurrentType[m_currentTest] == 1)
            {
                m_TopPanelTarget.transform.Find("Text").GetComponent<TextMesh>().text = "选择相同角数的图形";
            }



    }



    #region 目标排序部分
    /// <summary>
    /// 横纵规则数量（如图1）
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ObjdistanceX"></param>
    /// <param name="ObjdistanceY"></param>
    /// <param name="arrangeType"></param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        //判断传入的列表值大于0
        if (Ist.Count > 0)
        {

            // Each item is placed relative to the previous item's new position, so spacing
            // accumulates from item 0, which stays where it is.
            switch (arrangeType)
            {
                //生成横向一列
                case ArrangeType.OneRowRandomNumHorizontal:
                    // Horizontal row: item i ends at item 0's x plus i times ObjdistanceX.
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                    }
                    break;
                //生成纵向一列
                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        // The vertical case steps by ObjdistanceY along y in the same way.
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));

                    }
                    break;
            }
        }
        else
        {
            // An empty list only logs an error and changes nothing.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }

    }
    /// <summary>
    /// 以原型位置为中心，偶数排序如图2，奇数排序如图3
    /// </summary>
    /// <param name="Ist">传入需要排列的列表</param>
    /// <param name="Objdistance">每个对象之间x位置偏移量</param>
    /// <param name="IsTween">是否通过itween动画进行移动</param>
    /// <param name="arrangeType">用参数传入横向或者纵向</param>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween,

        ArrangeType arrangeType)
    {
        //判断传入的列表值大于0
        if (Ist.Count > 0)
        {

            // Positions are offsets from each item's current coordinate, so this only centres the
            // list when every item starts on the same point.
            switch (arrangeType)
            {
                //如果是水平方向排列
                case ArrangeType.CentreArrangeHorizontal:

                    // A single item is already centred and is left in place.
                    if (Ist.Count == 1)
                    {

                        return;
                    }

                    //如果为偶数
                    else if (Ist.Count % 2 == 0)
                    {
                        #region 遍历列表左一位置开始
                        // Even count, left half: the item just left of centre moves half a spacing
                        // left and each item further left one more spacing; with spacing 4 and
                        // four items, index 1 goes to -2 and index 0 to -6.
                        float Diversification = Objdistance / 2;
                        for (int j = Ist.Count / 2 - 1; j >= 0; j--)
                        {

                            if (j == (Ist.Count / 2 - 1))
                            {

                                if (IsTween)
                                {
                                    // With IsTween the move is animated over one second instead of
                                    // set at once.
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x"
                                              , (Ist[Ist.Count / 2 - 1].transform.position.x - Diversification),

                                                 "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    // localPosition is set from world coordinates; this matches
                                    // the intended spot only when the parent sits at the origin.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition =
                          new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x
                                       - Diversification, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }

                                // After each item the offset grows by one spacing.
                                Diversification += Objdistance;
                            }
                            else
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[j], iTween.Hash("x", (Ist[j].transform.position.x - Diversification),

                                                  "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition =
                          new Vector3((Ist[j].transform.position.x - Diversification),
                                      Ist[j].transform.position.y, Ist[j].transform.position.z);

                                }

                                Diversification += Objdistance;

                            }
                        }
                        #endregion
                        #region 遍历列表右一位置开始
                        // Right half mirrors the left half: index Count/2 moves half a spacing
                        // right, then each next item one spacing further.
                        float Diversification1 = Objdistance / 2;
                        for (int j = Ist.Count / 2; j < Ist.Count; j++)
                        {

                            if (j == (Ist.Count / 2))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x",
                                            (Ist[Ist.Count / 2].transform.position.x + Diversification1), "easeType",
                                                                       iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition =
                          new Vector3((Ist[Ist.Count / 2].transform.position.x + Diversification1),
                                        Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }

                                // Offset grows by one spacing per item, as on the left.
                                Diversification1 += Objdistance;

                            }
                            else
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[j], iTween.Hash("x", (Ist[j].transform.position.x + Diversification1), "easeType",
                                                                         iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition =
                          new Vector3((Ist[j].transform.position.x + Diversification1),
                                      Ist[j].transform.position.y, Ist[j].transform.position.z);
                                }
                                Diversification1 += Objdistance;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 左侧遍历
                        // Odd count: the middle item at Count/2 stays put and the others sit whole
                        // spacings away; with three items and spacing 4 the ends go to -4 and 4.
                        float Diversification = Objdistance;

                        // Walks from the item left of the middle outward to index 0.
                        for (int j = Ist.Count / 2 - 1; j >= 0; j--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[j], iTween.Hash("x", (transform.position.x - Diversification), "easeType",
                                                                   iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition =
                          new Vector3((Ist[j].transform.position.x - Diversification),
                                       Ist[j].transform.position.y, Ist[j].transform.position.z);
                            }

                            // Each further item moves one more spacing.
                            Diversification += Objdistance;
                        }
                        #endregion
                        #region 右侧遍历
                        // Right side starts at one full spacing from the middle.
                        float Diversification1 = Objdistance;
                        // Starts after the middle item, which is skipped.
                        for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[j], iTween.Hash("x", (transform.position.x + Diversification1), "easeType",
                                                                    iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition =
                          new Vector3((Ist[j].transform.position.x + Diversification1),
                                      Ist[j].transform.position.y, Ist[j].transform.position.z);
                            }
                            Diversification1 += Objdistance;
                        }
                        #endregion

                    }


                    // The vertical case below repeats the same even and odd scheme on y, with
                    // "left" becoming down and "right" up.
                    break;
                //如果是垂直方向排列
                case ArrangeType.CentreArrangeVertical:

                    // A single item is left in place.
                    if (Ist.Count == 1)
                    {

                        return;
                    }

                    //如果为偶数
                    else if (Ist.Count % 2 == 0)
                    {
                        #region 遍历列表下一位置开始
                        // Even count, lower half: half a spacing below centre, then one more
                        // spacing per item.
                        float Diversification = Objdistance / 2;
                        for (int j = Ist.Count / 2 - 1; j >= 0; j--)
                        {

                            if (j == (Ist.Count / 2 - 1))
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y"
                                              , (Ist[Ist.Count / 2 - 1].transform.position.y - Diversification),

                                                "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition =
                          new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x
                                      , Ist[Ist.Count / 2 - 1].transform.position.y - Diversification, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }

                                Diversification += Objdistance;
                            }
                            else
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[j], iTween.Hash("y", (Ist[j].transform.position.y - Diversification),

                                                  "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition =
                          new Vector3(Ist[j].transform.position.x
                                      , (Ist[j].transform.position.y - Diversification),
                                       Ist[j].transform.position.z);

                                }

                                Diversification += Objdistance;

                            }
                        }
                        #endregion
                        #region 遍历列表上一位置开始
                        // Upper half mirrors the lower half.
                        float Diversification1 = Objdistance / 2;
                        for (int j = Ist.Count / 2; j < Ist.Count; j++)
                        {

                            if (j == (Ist.Count / 2))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y",
                                            (Ist[Ist.Count / 2].transform.position.y + Diversification1), "easeType",
                                                                       iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition =
                          new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                        (Ist[Ist.Count / 2].transform.position.y + Diversification1)
                                        , Ist[Ist.Count / 2].transform.position.z);
                                }

                                Diversification1 += Objdistance;

                            }
                            else
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[j], iTween.Hash("y", (Ist[j].transform.position.y + Diversification1),
                                                                         "easeType",
                                                                         iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[j].transform.localPosition =
                          new Vector3(Ist[j].transform.position.x,
                                      (Ist[j].transform.position.y + Diversification1), Ist[j].transform.position.z);
                                }
                                Diversification1 += Objdistance;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 下遍历
                        // Odd count: the middle item stays and the rest move whole spacings down
                        // or up.
                        float Diversification = Objdistance;

                        for (int j = Ist.Count / 2 - 1; j >= 0; j--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[j], iTween.Hash("y", (transform.position.y - Diversification), "easeType",
                                                                        iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition =
                          new Vector3(Ist[j].transform.position.x,
                                        (Ist[j].transform.position.y - Diversification), Ist[j].transform.position.z);
                            }

                            Diversification += Objdistance;
                        }
                        #endregion
                        #region 上遍历
                        // Upward side starts one full spacing from the middle.
                        float Diversification1 = Objdistance;
                        for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[j], iTween.Hash("y", (transform.position.y + Diversification1), "easeType",
                                                                       iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[j].transform.localPosition =
                          new Vector3(Ist[j].transform.position.x,
                                        (Ist[j].transform.position.y + Diversification1), Ist[j].transform.position.z);
                            }
                            Diversification1 += Objdistance;
                        }
                        #endregion

                    }


                    break;

            }
        }
        else
        {
            // Logged and ignored for an empty list, as in ArrangeTarget.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }


    }
    #endregion
    #region 测试相关
    /// <summary>
    /// 重做
    /// </summary>
    private void RedoCurrentTest()
    {
        // Ignored while the answer animation runs, so a redo cannot destroy objects that pending
        // tweens and Invoke calls still use.
        if (!m_duringAnimation)
        {
            // Resets the confirm button and the result before rebuilding the same test, since
            // m_currentTest is not changed.
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            //新建测试
            NewTest();
        }

    }


    /// <summary>
    /// 设置ios鼠标事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventString"></param>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: a press marks a candidate, leaving it cancels, and releasing it commits;
        // MouseActions has already stored the sender in m_buttonName.
        switch (eventString)
        {
            case "enter":
                break;
            //鼠标离开
            case "exit":
                // Parent name is how a candidate button is told apart from other senders.
                if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                {
                    // Cancels only when the pending press is on the button being left, and turns
                    // off every candidate's rim.
                    if (m_IsSelectButtonClick == m_buttonName)
                    {
                        m_IsSelectButtonClick = null;
                        for (int i = 0; i < m_TargetButtonIst.Count; i++)
                        {
                            m_TargetButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
                        }
                    }
                }
                break;
            //鼠标按下
            case "down":

                // The confirm button only resets itself here.
                if (sender == p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                }
                else if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                {
                    // Remembers the pressed candidate and shows its rim as feedback.
                    m_IsSelectButtonClick = m_buttonName;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }
                break;
            //鼠标松开
            case "up":
                if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                {
                    // Unity objects convert to false when null, so this is true only while a press
                    // is pending.
                    if (m_IsSelectButtonClick)
                    {
                        m_IsSelectButtonClick = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        // Same commit sequence as the desktop "down": lock input, reveal the
                        // pieces and, 1.5 seconds later, start HideBtn.
                        m_duringAnimation = true;
                        ShowSelectTarget();
                        Invoke("HideBtn", 1.5f);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// 鼠标操作事件
    /// </summary>
    /// <param name="sender">发送者</param>
	/// <param name="eventString">事件状态</param> 
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Drops every event while the answer animation runs, including the base handling.
        if (m_duringAnimation)
        {
            return;
        }
        // Base handling runs first and may set p_blocked, which is checked right after.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        //点击重作
        if (sender == p_redo && eventString == "down")
        {

            // Redo runs on press; later checks still see this sender.
            RedoCurrentTest();
        }

        // Status bar children stop here, so m_buttonName is never set to one of them.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        //点击目标选项按钮

        if (sender != p_iOSConfirmButton)
        {
            // The confirm button does not replace the stored sender, so its events still act on
            // the last real button.
            m_buttonName = sender;
        }



        if (ResourceManager.Instance.isTablet == true)
        {
            // Tablets use the press-and-release flow; other devices use hover and immediate click.
            iOSMouseActions(sender, eventString);
        }
        else
        {


            switch (eventString)
            {

                //鼠标进入
                case "enter":
                    // Hover only toggles the rim on candidate buttons.
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                //鼠标离开
                case "exit":
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    break;
                //鼠标按下
                case "down":
                    //如果点击目标按钮

                    //探险父节点是物体目标组
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {

                        // A press on a candidate commits at once: rim shown, input locked, pieces
                        // revealed, and HideBtn scheduled after 1.5 seconds.
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_duringAnimation = true;
                        ShowSelectTarget();
                        Invoke("HideBtn", 1.5f);

                    }
                    break;
            }
        }
    }
    /// <summary>
    /// 隐藏不必要的按钮
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        // Shrinks every piece from index m_buttonNumber onward and then deactivates it through
        // Hide; with m_buttonNumber 3 and 5 pieces, indices 3 and 4 go.
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f,
                "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// 隐藏按钮
    /// </summary>
    private void HideBtn()
    {

        // Runs 1.5 seconds after the click and splits the candidates into the chosen one and the
        // rest.
        for (int i = 0; i < m_TargetButtonIst.Count; i++)
        {

            //如果不是点击按钮
            if (m_TargetButtonIst[i] != m_buttonName)
            {
                //缩放
                iTween.ScaleTo(m_TargetButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f,
                    "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i], "oncompletetarget", gameObject));
            }
            else
            {

                // Stores the chosen button; later steps read the shape from it.
                m_CurrentClickTarget = m_TargetButtonIst[i];
                // Recovers the shape index plus offset from the name set in InitTargetButton.
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
                // Rim is turned off once the choice is taken.
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                //如果点击的按钮不在原点
                if (m_CurrentClickTarget.transform.position.x != 0)
                {
                    //移动到原点
                    iTween.MoveTo(m_CurrentClickTarget, iTween.Hash("x", 0, "speed", 6, "delay", 1, "easeType",
                                    iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams",
                                    m_CurrentClickTarget, "oncompletetarget", gameObject));

                }
                else
                {
                    // A button already at x = 0 skips the move and goes straight to the next step.
                    MoveCurrentNumberButton(m_CurrentClickTarget);
                }



            }
        }
    }

    /// <summary>
    /// 展示选择的目标
    /// </summary>
    private void ShowSelectTarget()
    {

        // Activates every piece and fades it in from transparent after a 0.5 second delay.
        for (int i = 0; i < m_SelectTargetIst.Count; i++)
        {
            //显示选择目标
            m_SelectTargetIst[i].SetActive(true);
            iTween.ColorFrom(m_SelectTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5));
        }

        // The contrast shape fades out at the same time and is deactivated by Hide when the fade
        // ends.
        iTween.ColorTo(m_ELASContrastTargetObject, iTween.Hash("a", 0,
            "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASContrastTargetObject, "oncompletetarget", gameObject));
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="I"></param>
    private void Hide(GameObject I)
    {
        // iTween oncomplete target; it receives the object passed as oncompleteparams.
        I.SetActive(false);
    }

    /// <summary>
    /// 移动当前选择的数字按钮
    /// </summary>
    private void MoveCurrentNumberButton(GameObject I)
    {

        // Grows the chosen button from the 0.8 scale set in InitTargetButton to full size.
        iTween.ScaleTo(I, iTween.Hash("scale", Vector3.one,

                   "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        // Fades out the button's Idle sprite and then deactivates it.
        iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f,
"oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", gameObject));
        // Continues the chain one second later without waiting for the tweens to finish.
        Invoke("HideSelectTargetPanelAndMoveTarget", 1);
    }

    /// <summary>
    /// 关闭选择面板并且移动目标
    /// </summary>
    private void HideSelectTargetPanelAndMoveTarget()
    {
        // The selection panel fades out and is deactivated when the fade ends.
        iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f
            , "oncomplete"
        , "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
        // Points m_ELASTargetObject at the chosen button's shape, which later steps reveal, drop
        // or destroy.
        m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
        // Collects the chosen shape's target and close dots for the current question type.
        ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);

        // All pieces take part; the count equals the answer shape's index plus the offset.
        m_buttonNumber = m_SelectTargetIst.Count;
        // For example, a chosen shape with 4 target dots gives m_FinalTarget 1.
        m_FinalTarget = m_AllTargetDotIst.Count - m_IndexOffset;

        // Adds the angle sprite chosen by m_FinalTarget under every piece; it stays hidden until
        // the angle animation activates each piece's Target child.
        InitAngle(m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
        // Must run before the coroutine, which moves the right list it fills.
        Distinguish_Right_Error_Dot();
        // The coroutine waits one second before moving the pieces.
        StartCoroutine(MoveToTargetRelativelyTargetDot());

    }


    /// <summary>
    /// 区分目标里面的正确点数目与错误点数目
    /// </summary>
    private void Distinguish_Right_Error_Dot()
    {
        //选择数目不多于当前目标
        if (m_buttonNumber <= m_AllTargetDotIst.Count)
        {

            // With no more pieces than dots, every piece is right; 3 pieces and 4 dots give 3
            // right and no error pieces.
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
        else
        {
            // With more pieces than dots, the first dot-count pieces are right and the rest are
            // errors; 5 pieces and 4 dots give 4 right and 1 error.
            for (int i = 0; i < m_AllTargetDotIst.Count; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }

            // Both lists only grow; ClearALLTarget empties them between rounds.
            for (int i = (m_AllTargetDotIst.Count); i < m_buttonNumber; i++)
            {
                m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }

    }

    /// <summary>
    /// 将目标移动到相对应的点，先移动位置，在播放缩放动画
    /// </summary>
	private IEnumerator MoveToTargetRelativelyTargetDot()
    {

        // Lets the panel fade and the other callbacks settle before the pieces move.
        yield return new WaitForSeconds(1);
        // Right pieces move onto the target dots; the right list is never longer than the dot
        // list, so every index has a dot.
        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);

    }

    /// <summary>
    /// 移动正确的物体
    /// </summary>
    /// <param name="Ist">操作列表</param>
    /// <param name="targetIst">目标列表</param>
    /// <param name="StateType">目标类型</param>
    private void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
    {
        // Piece i goes to dot i with a delay of 0.5 + 0.1·i seconds, so the pieces move one after
        // another.
        for (int i = 0; i < Ist.Count; i++)
        {

            // Every move lasts one second, so the last piece, with the longest delay, finishes
            // last and alone carries the callback; with 4 pieces it ends at 2.8 seconds.
            if (i == (Ist.Count - 1))
            {
                // Sides continue with the length animation, angles with the angle reveal.
                if (StateType == 0)
                {
                    //移动到目标点
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1,
                        "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear,
                        "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", gameObject));

                }
                else
                    if (StateType == 1)
                    {
                        //移动到目标点
                        iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1,
                            "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear,
                            "oncomplete","ShowRelativelyTargetAngle", "oncompletetarget", gameObject));
                    }



            }
            else
            {
                //移动到目标点  
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1,
                "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            }

            // Each piece also turns to its dot's rotation over the same time.
            iTween.RotateTo(Ist[i],
                    iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1,
                    "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));

        }


    }

    /// <summary>
    /// 展示相对目标全部完整
    /// </summary>
    private void ShowRelativelyTargetSide()
    {

        // Stretches each right piece's Enter sprite on y to the length stored for the chosen
        // shape; m_FinalTarget must be 0..7.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == (m_RightTargetIst.Count - 1))
            {
                // Only the last piece's tween continues the chain, to the closing move.
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,
                    iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear
                    , "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,
                    iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// 显示相对角的完整
    /// </summary>
    private void ShowRelativelyTargetAngle()
    {

        // Each right piece fades out its Enter sprite and fades in its Target child, which holds
        // the angle sprite added by InitAngle.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash
                ("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));

            // The Target child must be active before ColorFrom can show it.
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);

            //播放相对角目标的渐显
            if (i == (m_RightTargetIst.Count - 1))
            {
                // As with sides, the last piece's tween continues the chain.
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,
                    iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear
                    , "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,
                    iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }



    }


    /// <summary>
    /// 移动相对目标闭合
    /// </summary>
    private void MoveToTargetRelativelyCloseDot()
    {
        // Moves right piece i onto close dot i; the close dot list must have at least as many
        // entries as the right list.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            // All moves share the same delay and time, so the last piece's callback fires when the
            // whole group has arrived.
            if (i == (m_RightTargetIst.Count - 1))
            {
                //移动到目标点
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f,
                    "delay", 0.5f, "easeType", iTween.EaseType.linear,
                    "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType[m_currentTest], "oncompletetarget", gameObject));

            }
            else
            {
                //移动到目标点
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f,
                    "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
            // Also turns each piece to its close dot's rotation.
            iTween.RotateTo(m_RightTargetIst[i],
                    iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5f,
                    "delay", 0.5f, "easeType", iTween.EaseType.linear));

        }

    }

    /// <summary>
    /// 目标闭合判斷
    /// </summary>
    private void TargetJudge(int StateType)
    {
        // Closed when every close dot got a piece: the shape's outline and fill appear and the
        // pieces fade away.
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {

            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            // The fill fades in two seconds later, after the outline.
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1f,
                "delay", 2, "easeType", iTween.EaseType.linear));
            // The shape's Rim fades out after one second and is then deactivated.
            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1,
            "oncomplete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));

            for (int i = 0; i < m_RightTargetIst.Count; i++)
            {
                iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 1,
            "oncomplete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", gameObject));
            }

            // After 3.5 seconds ErrorJudge checks for leftover pieces.
            Invoke("ErrorJudge", 3.5f);

        }
        //没有闭合
        else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            // Not closed: fewer pieces than close dots, e.g. 3 pieces on a shape with 4 close
            // dots; the pieces flash red before the drop.
            if (StateType == 0)
            {

                //闪烁变化表示不闭合
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
            }
            else
                if (StateType == 1)
                {

                    //闪烁变化表示不闭合
                    StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
                }

        }
    }

    /// <summary>
    /// 错误判斷
    /// </summary>
    private void ErrorJudge()
    {
        //如果错误目标注列表数量大于0,直接错误掉落
        if (m_ErrorTargetIst.Count > 0)
        {

            //形成漏洞
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));

        }
        else
        {
            //证明第一题回答成功
            m_currentTestIsCorrect = true;
            // Correct only when the shape closed and no pieces were left over.
            InvokeFinish();
            //没有问题
        }
    }

    /// <summary>
    /// 错误闪烁
    /// </summary>
    /// <param name="Ist"></param>
    private IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {

        // Waits 1.5 seconds, then flashes red, brown, red with FlickerTime between steps; with
        // 0.25 the drop starts 2.25 seconds after the call and the pieces stay red.
        yield return new WaitForSeconds(1.5f);

        //显示错误的目标
        for (int i = 0; i < Ist.Count; i++)
        {
            
            // Each object needs a child at Path with a SpriteRenderer.
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
            
        }
        yield return new WaitForSeconds(FlickerTime);

        for (int i = 0; i < Ist.Count; i++)
        {

            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetChangeColor;

        }
        yield return new WaitForSeconds(FlickerTime);

        for (int i = 0; i < Ist.Count; i++)
        {

            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;

        }
        yield return new WaitForSeconds(FlickerTime);

        // Always ends in the drop, which also marks the round as failed.
        ErrorDropOut(m_CurrentType[m_currentTest]);

    }

    /// <summary>
    /// 错误掉落
    /// </summary>
    /// <param name="type"></param>
    private void ErrorDropOut(int type)
    {
        // Both drop paths fail the round.
        m_currentTestIsCorrect = false;

        //如果不一致，主要是由于右侧数量小于闭合数量
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {

            // Marks the shape's left edge (at y 0) as the spot for the failure beacon.
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);
            // Resting height for the shape: ground y plus half the height of its Target sprite.
            float GoalDotPosition = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            // The shape falls to the ground.
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y",
              GoalDotPosition, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
            // The pieces' group falls by the same distance plus one unit, relative to the target
            // guide dot, and its completion continues to InvokeFinish.
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y",
              (GoalDotPosition - m_TargetGoalDot.transform.position.y) + 1, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack
              ,"oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
        else
        {
            if (type == 0)
            {
                // Leftover pieces fall instead; the first of them marks the spot for the failure
                // beacon, and this branch needs at least one error piece, which ErrorJudge
                // ensures.
                m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
                // Side pieces come to rest at ground y plus half the height of the first error
                // piece's Enter sprite.
                float GoalDotPosition = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
                // Drops are staggered by 0.1 seconds per piece and only the last piece's move
                // calls InvokeFinish; a single piece is both first and last.
                for (int i = 0; i < m_ErrorTargetIst.Count; i++)
                {

                    if (i == 0)
                    {


                        if (i == (m_ErrorTargetIst.Count - 1))
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",
                              GoalDotPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack
                              , "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",
                              GoalDotPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));

                        }
                    }
                    else
                    {

                        if (i == (m_ErrorTargetIst.Count - 1))
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",
                            GoalDotPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack
            , "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",
                           GoalDotPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));

                        }
                    }
                }
            }
            else
                if (type == 1)
                {

                    m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
           
                    // Angle pieces use the full sprite height instead of half.
                    float GoalDotPosition = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
                    // Same staggered drop as the side case.
                    for (int i = 0; i < m_ErrorTargetIst.Count; i++)
                    {

                        if (i == 0)
                        {


                            if (i == (m_ErrorTargetIst.Count - 1))
                            {
                                iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",
                                  GoalDotPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack
                                  , "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                            }
                            else
                            {
                                iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",
                                  GoalDotPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));

                            }
                        }
                        else
                        {

                            if (i == (m_ErrorTargetIst.Count - 1))
                            {
                                iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",
                                GoalDotPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack
                , "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

                            }
                            else
                            {
                                iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",
                               GoalDotPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));

                            }
                        }
                    }
                }
        }
    }


    /// <summary>
    /// 调用完成
    /// </summary>
    private void InvokeFinish()
    {
        // Waits half a second before Finish.
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// 完成
    /// </summary>
    private void Finish()
    {
        //暂时控制玩家活跃状态
        p_player.SetActive(true);

        // Success moves on to the next test; after the third correct test the progress is 3 / 7,
        // about 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            //计算LearingBar
            float normalisedProgress = (float)m_currentTest / (float)m_maxTest;
            // The test counter is raised before the progress value is computed from it.
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(normalisedProgress);
        }
        else
        {

            // On failure m_currentTest is unchanged, so the next build replays the same test.
            UpdatePlayerOnSuccess();
            // The beacon is shown and then moved onto the spot ErrorDropOut recorded.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// 测试错误
    /// </summary>
    private void FailedEffect()
    {
       // The beacon goes where the error was marked: the shape's left edge or the first leftover
       // piece.
       p_beaconMiddle.transform.position=m_ErrorGoalDot.transform.position;
    }
    #endregion

    #region 通用重置部分
    /// <summary>
    /// 清除当前所有的目标
    /// </summary>
    private void ClearALLTarget()
    {
        // Each destroy is guarded, since some objects do not exist before the first round or may
        // already be gone.
        if (m_ELASTargetObject != null)
        {
            Destroy(m_ELASTargetObject);

        }
        if (m_SelectTargetGroup != null)
        {
            // Destroying a group also destroys its pieces, buttons and the shapes under them.
            Destroy(m_SelectTargetGroup);
        }
        if (m_TargetButtonGroup != null)
        {
            Destroy(m_TargetButtonGroup);
        }
        if (m_ELASNumberPanel != null)
        {
            Destroy(m_ELASNumberPanel);
        }
        if (m_ELASelectTargetPanel != null)
        {
            Destroy(m_ELASelectTargetPanel);
        }
        if (m_ELASContrastTargetObject != null)
        {
            Destroy(m_ELASContrastTargetObject);
        }
        if (m_TopPanelTarget != null)
        {
            Destroy(m_TopPanelTarget);
        }
        // Clears every per-round list, so the next round's dot and right/error lists start empty;
        // the prefab lists loaded at start are kept.
        m_SelectTargetIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
        m_TargetButtonIst.Clear();
    }

    /// <summary>
    /// 新建测试
    /// </summary>
    protected override void NewTest()
    {
        // Removes the old round before rebuilding, so names and lists from two rounds do not mix.
        ClearALLTarget();
        // Unlocks input for the new round and drops any pending tablet press.
        m_duringAnimation = false;
        m_IsSelectButtonClick = null;
        // Builds the round for the current m_currentTest, the next test after a success or the
        // same one after a redo or failure.
        BuildSectionUI();
    }


    #endregion
}
