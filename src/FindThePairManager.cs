/*
 * Runs a matching exercise: a figure is shown, and the player picks which of four candidate shapes
 * has the same number of sides (level 0) or angles (level 1) as that figure. Start loads prefabs,
 * builds the static scene and draws random choices for seven tests up front, then BuildSectionUI
 * lays out the test indexed by m_currentTest. A pick arriving through MouseActions sets off a
 * chain of Invoke, coroutine and iTween oncomplete callbacks that fits the figure's pieces onto
 * the chosen shape's dots, judges the result and ends in Finish. m_duringAnimation blocks input
 * while that chain runs, and NewTest clears the per-test objects and lists before rebuilding,
 * because the layout methods append to those shared lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;

/// <summary>
/// Section manager for the exercise. Inherited members prefixed p_ (player, status bar, redo and
/// confirm buttons, asset bundle, blocked flag) come from SectionManager.
/// </summary>
public class FindThePairManager : SectionManager
{
    /// <summary>
    /// Target y scale for each piece's "Enter" child in the sides animation, indexed by
    /// m_FinalTarget (chosen shape's dot count minus 3). With 8 entries, only shapes with 3 to 10
    /// target dots have a length here: 3 dots gives index 0 and 3.83, 10 dots gives index 7 and
    /// 1.42.
    /// </summary>
    float[] m_SideLong = new float[8] 
    {
        3.83f,3.31f,
        2.34f,2.10f,
        1.79f,1.66f,
        1.50f,1.42f
    };
    /// <summary>
    /// Last object that sent a mouse event, other than the iOS confirm button; MouseActions sets it
    /// before the tablet or desktop handlers read it.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Candidate button the player chose, set in HideBtn; its "Target/CurrentTarget" child is the
    /// shape the pieces are fitted onto.
    /// </summary>
    private GameObject m_CurrentClickTarget;
    /// <summary>
    /// Number of pieces in play, set from m_SelectTargetIst.Count once a shape is chosen.
    /// HideUnnecessaryTarget scales away the pieces from this index on, and Update passes it to
    /// RefurbishNumPanel.
    /// </summary>
    private int m_buttonNumber;
    /// <summary>
    /// Number parsed from the chosen button's name, which InitTargetButton sets to the shape index
    /// plus 3.
    /// </summary>
    private int m_CurrentClickTargetNumber;
    /// <summary>
    /// Added to a shape index to get its piece count: shape index 2 gives 5 pieces.
    /// </summary>
    private int m_IndexOffset = 3;
    private int m_maxResult = 10;
    /// <summary>
    /// Number of tests drawn in InitGameVariables; Finish divides the count of passed tests by it
    /// to get the progress fraction.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Tablet only: the candidate button pressed on "down", cleared on "exit" or "up", so a release
    /// counts as a pick only after a press.
    /// </summary>
    private GameObject m_IsSelectButtonClick;
    /// <summary>
    /// Neutral tint for the contrast figure and the colour ErrorFlicker restores between its red
    /// flashes.
    /// </summary>
    private Color32 m_TargetChangeColor = new Color32(137,  62, 27, 255);
    private Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);

    /// <summary>
    /// When set and input is not blocked, Update moves the number panel every frame.
    /// </summary>
    private bool m_IsRefurbish;
    private int m_currentLevel;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Per test, a random order of the four shape indices 0 to 3; position i says which shape the
    /// i-th candidate button shows.
    /// </summary>
    private List<int>[] m_SelectTargetIndex;
    /// <summary>
    /// Per test, a position in that order; the shape at that position sets the contrast figure and
    /// the piece count.
    /// </summary>
    private int[] m_ContrastTargetIndex;
    /// <summary>
    /// Per test, which variant of the contrast shape's image to show, drawn from that shape's entry
    /// in m_ELASContrastTargetObjectIst.
    /// </summary>
    private int[] m_ContrastTargetTypeIndex;
    /// <summary>
    /// Per test, a random position in the shape order, drawn to differ from the previous test's
    /// value.
    /// </summary>
    private int[] m_CurrentIndex;
    /// <summary>
    /// Per test, 0 for the sides task or 1 for the angles task. It picks the piece prefab, the dot
    /// group, the prompt text and which reveal animation runs.
    /// </summary>
    private int[] m_CurrentType;
    private int m_TempTargetIndex;
    private int m_TempCurrentIndex;
    private int TempTargetNum;
    /// <summary>
    /// Chosen shape's target-dot count minus 3; it indexes m_SideLong and m_ELASAngleIst.
    /// </summary>
    private int m_FinalTarget;
    /// <summary>
    /// True from a pick until NewTest; MouseActions and RedoCurrentTest ignore input while it is
    /// set, so a running animation chain cannot be restarted or doubled.
    /// </summary>
    private bool m_duringAnimation;
    //PrefabLoad
    private GameObject m_ELASAnglePackagePrefab;
    private GameObject m_ELASTargetObjectPackagePrefab;
    private GameObject m_ELASContrastTargetObjectPackagePrefab;
    private GameObject m_ELASNumberPanelPrefab;
    private GameObject m_ELASCancelButtonPrefab;
    private GameObject m_ELASAngleButtonPrefab;
    private GameObject m_ELASSideButtonPrefab;
    private GameObject m_ELASTargetButtonPrefab;
    private GameObject m_ELASelectTargetPanelPrefab;
    private GameObject m_ELASGroundPrefab;
    private GameObject m_ELASFunctionGotPrefab;
    private GameObject m_TopPanelTargetPrefab;

    //Prefab
    private GameObject m_ELASTargetObject;
    private GameObject m_ELASContrastTargetObject;
    private GameObject m_ELASTargetButton;
    private GameObject m_SelectTarget;
    private GameObject m_AngleTarget;
    private GameObject m_ELASCancelButton;
    private GameObject m_ELASGround;
    private GameObject m_ELASNumberPanel;
    private GameObject m_ELASNumberPanelText;
    private GameObject m_ELASelectTargetPanel;
    private GameObject m_ELASFunctionGot;
    private GameObject m_TopPanelTarget;
   
    //Group
    private GameObject m_SelectTargetGroup;
    private GameObject m_TargetButtonGroup;

    //Target
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();
    private List<GameObject> m_TargetButtonIst = new List<GameObject>();
    private List<GameObject> m_AllTargetDotIst = new List<GameObject>();
    private List<GameObject> m_AllCloseDotIst = new List<GameObject>();
    private List<GameObject> m_RightTargetIst = new List<GameObject>();
    private List<GameObject> m_ErrorTargetIst = new List<GameObject>();
    private List<GameObject> m_ELASAngleIst = new List<GameObject>();
    private List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();
    /// <summary>
    /// One list of image variants per child group of the contrast package, filled in
    /// InitBackGround. The fixed length of 8 means that package must have no more than 8 child
    /// groups.
    /// </summary>
    private List<GameObject>[] m_ELASContrastTargetObjectIst = new List<GameObject>[8];

    //小点
    private GameObject m_TargetGoalDot;         //黑色框的生成小点（当前目标）
    private GameObject m_SelectTargetGoalDot;   //选择目标生成小点
    private GameObject m_NumberButtonGoalDot;   //数量按钮生成小点
    private GameObject m_TargetButtonGoalDot;   //目标按钮生成小点
    private GameObject m_PanelGoalDot;          //多个目标生成小点
    private GameObject m_NumberPanelGoalDot;    //数字弹板的位置小点
    private GameObject m_ErrorGoalDot;          //当前目标生成小点（错误）
    private GameObject m_TopPanelGoalDot;
    //Prefab
    private GameObject m_BackGroundPrefab;
    //GameObject
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    /// <summary>
    /// Layout modes. ArrangeTarget handles only the two OneRow cases and CentreArrangeTarget only
    /// the two Centre cases; any other value leaves the objects where they are.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical,
    }

    /// <summary>
    /// Order matters: InitAllfont edits prefabs that LoadAssetBundle fetched, and InitGameVariables
    /// reads the contrast lists that InitBackGround fills.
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
    /// Keeps the number panel following m_buttonNumber while refresh is on and the section isn't
    /// blocked.
    /// </summary>
    void Update()
    {
        if (!p_blocked && m_IsRefurbish)
        {
            RefurbishNumPanel(m_buttonNumber);
        }
    }

    /// <summary>
    /// Puts the number panel 0.5 above piece number Int (pieces are named from 1, so piece Int sits
    /// at list index Int-1) and shows Int. For zero or less it sits over the cancel button instead.
    /// Int must not exceed the number of pieces.
    /// </summary>
    void RefurbishNumPanel(int Int)
    {
        if (Int > 0)
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_SelectTargetIst[Int - 1].transform.position.y + 0.5f, 0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }

    /// <summary>
    /// Fetches every prefab by name from the section's asset bundle; the other setup methods use
    /// these fields without checking for null.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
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
        m_TopPanelTargetPrefab = p_assetBundle.LoadAsset<GameObject>("TopPanelTarget");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
    }

    //初始化动态字体
    void InitAllfont()
    {
        // The prefabs themselves get the default Chinese font and its material, so every number
        // panel and prompt instantiated later shows that font.
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelTargetPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelTargetPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Reuses the scene object named "Background" and swaps in the given prefab's sprite at sorting
    /// order 0. If the prefab has a "Top" child, a strip at order 90 is added so it draws over the
    /// game objects.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float OffSetTop = 6;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)   //背景图上处理
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Puts the strip's top edge at local y 6: a strip 2 units tall (extents 1) ends up
            // centred at y 5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, OffSetTop - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /// <summary>
    /// Sets the background, copies the angle, shape and contrast prefab children into lists, places
    /// the ground, and creates ELASFunctionGot, whose marker children InitPritAndAllDot finds
    /// later.
    /// </summary>
    void InitBackGround()
    {
        float OffSetTop = 6;
        ChangeBackGround(m_BackGroundPrefab);
        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
        {
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
        {
            m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
        }
        // Each child group of the contrast package becomes one list of image variants, so index k
        // in m_ELASContrastTargetObjectIst matches shape index k.
        for (int i = 0; i < m_ELASContrastTargetObjectPackagePrefab.transform.childCount; i++)
        {
            m_ELASContrastTargetObjectIst[i] = new List<GameObject>();
            for (int j = 0; j < m_ELASContrastTargetObjectPackagePrefab.transform.GetChild(i).childCount; j++)
            {
                m_ELASContrastTargetObjectIst[i].Add(m_ELASContrastTargetObjectPackagePrefab.transform.GetChild(i).GetChild(j).gameObject);
            }
        }
        m_ELASGround = Instantiate(m_ELASGroundPrefab);
        m_ELASGround.name = "Ground";
        // Sets the ground's bottom edge at y = -6: its centre is raised by its own half-height.
        m_ELASGround.transform.position = new Vector3(0, -OffSetTop + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_ELASFunctionGot = Instantiate(m_ELASFunctionGotPrefab);
        m_ELASFunctionGot.name = "ELASFunctionGot";
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }
    /// <summary>
    /// Draws all seven tests before any of them is built, so a redo rebuilds the same test with the
    /// same choices.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_ContrastTargetIndex = new int[m_maxTest];
        m_ContrastTargetTypeIndex = new int[m_maxTest];
        m_SelectTargetIndex = new List<int>[m_maxTest];
        m_CurrentIndex = new int[m_maxTest];
        m_CurrentType = new int[m_maxTest];
        bool IsRepeat = false;
        bool ContinueRand = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Four candidates per test, which InitTargetButton also reads as its button count.
            TempTargetNum = 4;
            m_SelectTargetIndex[i] = new List<int>();
            // Rejection sampling: values in 0 to 3 are drawn until four different ones are kept,
            // which gives a random order of all four shape indices.
            while (m_SelectTargetIndex[i].Count < TempTargetNum)
            {
                m_TempTargetIndex = UnityEngine.Random.Range(0, 4); //返回指定范围内的数字
                if (m_SelectTargetIndex[i].Count == 0)
                {
                    m_SelectTargetIndex[i].Add(m_TempTargetIndex);
                }
                else
                {
                    IsRepeat = false;
                    for (int j = 0; j < m_SelectTargetIndex[i].Count; j++)
                    {
                        if (m_TempTargetIndex == m_SelectTargetIndex[i][j])
                        {
                            IsRepeat = true;
                            break;
                        }
                    }
                    if (!IsRepeat)
                    {
                        m_SelectTargetIndex[i].Add(m_TempTargetIndex);
                    }
                }
            }
            // Redraws until the position differs from the previous test's. Test 0 has no previous
            // value and takes the first draw.
            if (m_SelectTargetIndex[i].Count > 1)
            {
                ContinueRand = true;
                while (ContinueRand)
                {
                    m_TempCurrentIndex = UnityEngine.Random.Range(0, m_SelectTargetIndex[i].Count);
                    if (i == 0)
                    {
                        m_CurrentIndex[i] = m_TempCurrentIndex;
                        ContinueRand = false;
                    }
                    else
                    {
                        if (m_CurrentIndex[i - 1] != m_TempCurrentIndex)
                        {
                            m_CurrentIndex[i] = m_TempCurrentIndex;
                            ContinueRand = false;
                        }
                    }
                }

            }
            // Picks the contrast shape by position, so with order [2,0,3,1] and position 0 the
            // figure is shape 2, with 5 pieces.
            m_ContrastTargetIndex[i] = UnityEngine.Random.Range(0, m_SelectTargetIndex[i].Count);
            // The variant range comes from that shape's contrast list, which must hold at least
            // one entry.
            m_ContrastTargetTypeIndex[i] = UnityEngine.Random.Range(0, m_ELASContrastTargetObjectIst[m_SelectTargetIndex[i][m_ContrastTargetIndex[i]]].Count);
            // Levels other than 0 and 1 leave the entry at the int array default of 0, so they run
            // the sides task.
            if (m_currentLevel == 0)
            {
                m_CurrentType[i] = 0;
            }
            else if (m_currentLevel == 1)
            {
                m_CurrentType[i] = 1;
            }
        }
    }
    /// <summary>
    /// Finds the markers once, on the first build (test 0), and moves them to their layout places
    /// on every build.
    /// </summary>
    void InitPritAndAllDot()
    {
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
        m_TargetGoalDot.transform.localPosition = new Vector3(0, 2, 0);
        m_PanelGoalDot.transform.localPosition = new Vector3(0, -3, 0);
        // Takes the panel marker's world y as a local value. This holds because ELASFunctionGot is
        // placed at the origin.
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
        m_TopPanelGoalDot.transform.localPosition = new Vector3(0, 4.3f, 0);
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 1, 0);
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Builds one test: a hidden, upright player on the ground at x -8, the markers, the groups,
    /// the candidate panel and buttons, the hidden pieces, the contrast figure and the prompt.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // The player's centre is raised by its own half-height above the ground's centre line.
        p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        InitPritAndAllDot();
        InitGroup();
        InitSelectTargetPanel();
        InitTargetButton();
        // Piece count is the contrast shape index plus 3. Passing false makes the pieces
        // non-clickable and shows their "Enter" look.
        InitSelectTarget(m_SelectTargetIndex[m_currentTest][m_ContrastTargetIndex[m_currentTest]] + m_IndexOffset, m_SelectTargetGoalDot, false); // false 参数表示不可选
        // Pieces stay hidden until ShowSelectTarget reveals them after a pick.
        for (int i = 0; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].SetActive(false);
        }
        // Created after the pieces, at the panel marker; ShowSelectTarget fades it out when the
        // player picks.
        InitContrastTarget();
        InitTopPanel();
    }
    //动态生成父物体
    void InitGroup()
    {
        // Fresh parents at the origin for each build. Destroying them in ClearALLTarget also
        // removes the pieces and buttons under them.
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;
    }
    //初始化生成迷完图案
    void InitTarget(int Index)
    {
        // Spawns the shape for the given index at the current-target marker. InitTargetButton then
        // moves it into a button.
        m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[Index]);
        m_ELASTargetObject.name = "CurrentTarget";
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
    }
    //遍历生成迷完图案的点
    void ErgodicTargetDot(GameObject InitTarget, int StateType)
    {

        // Lists are refilled from scratch each call, so earlier dots never mix in.
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();

        // Type 0 reads the "SideDot" groups and type 1 the "AngleDot" groups. TargetDot children
        // are where the pieces land; CloseDot children are where they close into the shape.
        if (StateType == 0)
        {
            for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
            }
            for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
            }
        }
        else if (StateType == 1)
        {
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
    /// Spawns the panel behind the candidate and contrast area at the panel marker.
    /// </summary>
    void InitSelectTargetPanel()
    {
        m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }
    /// <summary>
    /// Index chain for the current test: shape = order[contrast position], then variant = the drawn
    /// type index within that shape's list. It is scaled to 0.8 and tinted with the neutral colour.
    /// </summary>
    void InitContrastTarget()
    {
        m_ELASContrastTargetObject = Instantiate(m_ELASContrastTargetObjectIst[m_SelectTargetIndex[m_currentTest][m_ContrastTargetIndex[m_currentTest]]][m_ContrastTargetTypeIndex[m_currentTest]]);
        m_ELASContrastTargetObject.name = "ContrastTarget";
        m_ELASContrastTargetObject.transform.position = m_PanelGoalDot.transform.position;
        m_ELASContrastTargetObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        m_ELASContrastTargetObject.GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
    }

    /// <summary>
    /// Makes the cancel button, named "0", plus TargetNum pieces named "1" to TargetNum under the
    /// select group, then lines them up in one row starting one unit right of Pos.
    /// </summary>
    void InitSelectTarget(int TargetNum, GameObject Pos, bool IsSelect)
    {
        m_ELASCancelButton = Instantiate(m_ELASCancelButtonPrefab);
        m_ELASCancelButton.name = "0";
        m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
        // Setting a local position from a world position works because the group sits at the
        // origin.
        m_ELASCancelButton.transform.localPosition = Pos.transform.position;
        m_ELASCancelButton.AddComponent<OnMouseAction>();
        // The piece prefab depends on the task type: a side piece for 0, an angle piece for 1.
        for (int i = 0; i < TargetNum; i++)
        {
            if (m_CurrentType[m_currentTest] == 0)
            {
                m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
            }
            else if (m_CurrentType[m_currentTest] == 1)
            {
                m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
            }
            m_SelectTarget.name = (i + 1).ToString();
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1, Pos.transform.position.y, Pos.transform.position.z);
            // Clickable pieces get OnMouseAction. Otherwise the cancel button is hidden and each
            // piece switches from its "Idle" child to its "Enter" child.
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
            m_SelectTargetIst.Add(m_SelectTarget);
        }
        // Spacing 1 to the right: with the marker at x -5, five pieces land at x -4, -3, -2, -1
        // and 0.
        ArrangeTarget(m_SelectTargetIst, 1, 0, ArrangeType.OneRowRandomNumHorizontal);
        // Angle pieces are lifted by half the height of the last piece's Idle sprite, so they rest
        // on the row line instead of being centred on it.
        if (m_CurrentType[m_currentTest] == 1)
        {
            float Y_OffSet = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x, m_SelectTargetIst[i].transform.position.y + Y_OffSet, 0);
            }
        }
    }
    /// <summary>
    /// Places one angle visual, chosen by Index, under the "Target" child of each of the first Num
    /// objects; Parent must hold at least Num entries.
    /// </summary>
    void InitAngle(int Index, int Num, List<GameObject> Parent)
    {
        for (int i = 0; i < Num; i++)
        {
            m_AngleTarget = Instantiate(m_ELASAngleIst[Index]);
            m_AngleTarget.name = "AngleTarget";
            m_AngleTarget.transform.parent = Parent[i].transform.Find("Target").transform;
            m_AngleTarget.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Makes the four candidate buttons in the current test's shape order. Each holds a shape, is
    /// named with that shape's piece count (index + 3) and is scaled to 0.8.
    /// </summary>
    void InitTargetButton()
    {
        for (int i = 0; i < TempTargetNum; i++)
        {
            m_ELASTargetButton = Instantiate(m_ELASTargetButtonPrefab);
            InitTarget(m_SelectTargetIndex[m_currentTest][i]);
            m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
            m_ELASTargetObject.transform.localPosition = Vector3.zero;
            // The name is the shape index plus 3; HideBtn parses it back to a number.
            m_ELASTargetButton.name = (m_SelectTargetIndex[m_currentTest][i] + 3).ToString();
            m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
            m_ELASTargetButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            // All buttons start at the same spot; the centring step below spreads them out.
            m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
            m_ELASTargetButton.AddComponent<OnMouseAction>();
            m_TargetButtonIst.Add(m_ELASTargetButton);
        }
        // Centres four buttons on the marker, 4 units apart: with the marker at x 0 they land at
        // -6, -2, 2 and 6.
        CentreArrangeTarget(m_TargetButtonIst, 4, false, ArrangeType.CentreArrangeHorizontal);
    }
    /// <summary>
    /// Creates the number panel at its marker and caches its text child for RefurbishNumPanel.
    /// </summary>
    void InitNumberPanel()
    {
        m_ELASNumberPanel = Instantiate(m_ELASNumberPanelPrefab);
        m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
        m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;
    }
    /// <summary>
    /// The prompt text asks for a figure with the same number of sides (type 0) or angles (type 1)
    /// on a fixed orange panel.
    /// </summary>
    void InitTopPanel()
    {
        m_TopPanelTarget = Instantiate(m_TopPanelTargetPrefab);
        m_TopPanelTarget.name = "TopPanelTarget";
        m_TopPanelTarget.transform.position = m_TopPanelGoalDot.transform.position;
        m_TopPanelTarget.transform.Find("Panel").GetComponent<SpriteRenderer>().color = new Color32(248, 194, 100, 255);
        if (m_CurrentType[m_currentTest] == 0)
        {
            m_TopPanelTarget.transform.Find("Text").GetComponent<TextMesh>().text = "选择相同边数的图形";
        }
        else if (m_CurrentType[m_currentTest] == 1)
        {
            m_TopPanelTarget.transform.Find("Text").GetComponent<TextMesh>().text = "选择相同角数的图形";
        }
    }
    /// <summary>
    /// Chains each item off the one before it, so only item 0's position matters on entry; only the
    /// horizontal and vertical one-row modes are handled.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // An empty list is logged as an error and nothing moves.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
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
    /// Spreads objects that start at one shared spot evenly around it, moving them instantly or,
    /// when IsTween is set, with a one-second linear iTween.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween,ArrangeType arrangeType)       //按照一个中心点进行排列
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
                    else
                    {
                        //数量是2个倍数个的情况
                        if (Ist.Count % 2 == 0)
                        {
                            // Even count: the two middle items sit half a spacing either side of
                            // the centre, and each item further out adds one spacing. For 4 items
                            // at spacing 4 the offsets are -6, -2, +2 and +6.
                            float OffSet = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - OffSet, "time", 1, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - OffSet, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    OffSet += Objdistance;

                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - OffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - OffSet, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    OffSet += Objdistance;
                                }
                            }
                            float RightOffSet = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + RightOffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + RightOffSet, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    RightOffSet += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + RightOffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + RightOffSet, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    RightOffSet += Objdistance;
                                }
                            }
                        }
                        else
                        {
                            // Odd count: the middle item stays put and the others sit 1, 2, ...
                            // spacings away on each side. For 3 items at spacing 2 the offsets are
                            // -2, 0 and +2.
                            float OffSet = Objdistance;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - OffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - OffSet, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                OffSet += Objdistance;
                            }
                            float RightOffSet = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + RightOffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + RightOffSet, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                RightOffSet += Objdistance;
                            }
                        }
                    }
                    break;
                // Same even and odd rules as the horizontal case, applied to y.
                case ArrangeType.CentreArrangeVertical:
                     if (Ist.Count == 1)
                    {
                        return;
                    }
                    else
                    {
                        //数量是2个倍数个的情况
                        if (Ist.Count % 2 == 0)
                        {
                            float OffSet = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - OffSet,  "time", 1,"easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - OffSet, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    OffSet += Objdistance;
                                    
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                         iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - OffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - OffSet, Ist[i].transform.position.z);
                                    }
                                    OffSet += Objdistance;
                                }
                            }
                            float RightOffSet = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + RightOffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + RightOffSet, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    RightOffSet += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + RightOffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + RightOffSet, Ist[i].transform.position.z);
                                    }
                                    RightOffSet += Objdistance;
                                }
                            }
                        }
                        else
                        {
                            float OffSet = Objdistance;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - OffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - OffSet, Ist[i].transform.position.z);
                                }
                                OffSet += Objdistance;
                            }
                            float RightOffSet = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + RightOffSet, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + RightOffSet, Ist[i].transform.position.z);
                                }
                                RightOffSet += Objdistance;
                            }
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
    /// Ignored during an animation; otherwise resets the confirm button and the result and rebuilds
    /// the same test, since m_currentTest is not changed.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Tablet input: "down" on a candidate arms it and shows its rim, "exit" from the armed button
    /// disarms it and clears all rims, and "up" while armed commits the pick.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            // Only the armed button clears the rims, so dragging off some other button leaves the
            // rims alone.
            case "exit":
                if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                {
                    if (m_IsSelectButtonClick == m_buttonName)
                    {
                        m_IsSelectButtonClick = null;
                        for(int i=0;i<m_TargetButtonIst.Count;i++)
                        {
                            m_TargetButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
                        }

                    }
                    
                }
                break;
            // A press on the confirm button just resets it and skips the candidate handling.
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                    return;
                }
                if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                {
                    m_IsSelectButtonClick = m_buttonName;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }
                break;
            // Commits the same way the desktop "down" does: lock input, reveal the pieces, and
            // after 1.5 s run HideBtn.
            case "up":
                if (m_buttonName.transform.parent.name == "TargetButtonGroup" && m_IsSelectButtonClick)
                {
                    m_IsSelectButtonClick = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    m_duringAnimation = true;
                    ShowSelectTarget();
                    Invoke("HideBtn", 1.5f);
                }
                break;
        }
    }


    /// <summary>
    /// Shared input entry. The animation lock is checked before the base handler, so no part of
    /// input runs during a sequence; the redo button, status-bar buttons and confirm button are
    /// then sorted out before the platform handler.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status-bar children were already handled by the base call.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The confirm button is not stored, so the candidate pressed before it stays current.
        if (!(sender == p_iOSConfirmButton))
        {
            m_buttonName = sender;
        }
        // Tablets take the press-and-release path; other platforms treat hover as rim highlight
        // and "down" as the pick.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    break;
                // A single press commits the pick at once on desktop.
                case "down":
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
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
    /// Scales every piece from index m_buttonNumber on to zero, then hides it through Hide.
    /// </summary>
    void HideUnnecessaryTarget()
    {
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
        }

    }
    /// <summary>
    /// Shrinks away the other candidates and sends the chosen one to x 0. From there
    /// MoveCurrentNumberButton carries the sequence on.
    /// </summary>
    void HideBtn()
    {
        for (int i = 0; i < m_TargetButtonIst.Count; i++)
        {
            if (m_TargetButtonIst[i] != m_buttonName)
            {
                iTween.ScaleTo(m_TargetButtonIst[i] , iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i],"oncompletetarget",gameObject));
            }
            else
            {
                // The chosen button is the one matching m_buttonName, which the click set.
                m_CurrentClickTarget = m_TargetButtonIst[i];
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                // Speed 6 after a 1 s delay, so the move lasts distance/6: about 1 s from x 6 and
                // about 0.33 s from x 2. A button already at x 0 skips the move.
                if (m_CurrentClickTarget.transform.position.x != 0)
                {
                    iTween.MoveTo(m_CurrentClickTarget, iTween.Hash("x", 0, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", gameObject));
                }
                else
                {
                    MoveCurrentNumberButton(m_CurrentClickTarget);
                }

            }
        }
    }
    /// <summary>
    /// Turns the hidden pieces on and fades them in after 0.5 s, while the contrast figure fades
    /// out and is then hidden.
    /// </summary>
    void ShowSelectTarget()
    {
        for (int i = 0; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].SetActive(true);
            // ColorFrom starts at alpha 0 and returns to the current colour.
            iTween.ColorFrom(m_SelectTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5));
        }
        iTween.ColorTo(m_ELASContrastTargetObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASContrastTargetObject, "oncompletetarget", gameObject));
    }
    /// <summary>
    /// iTween oncomplete target that hides the object passed to it.
    /// </summary>
    void Hide(GameObject I)
    {
        I.SetActive(false);
    }
    /// <summary>
    /// Grows the chosen button from 0.8 back to full size and fades out its "Idle" look. One second
    /// later HideSelectTargetPanelAndMoveTarget runs.
    /// </summary>
    void MoveCurrentNumberButton(GameObject I)
    {
        iTween.ScaleTo(I, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", gameObject));
        Invoke("HideSelectTargetPanelAndMoveTarget", 1);
    }
    /// <summary>
    /// Fades the panel away, finds the shape inside the chosen button and collects its dots for the
    /// task type. It then puts an angle visual on each piece, splits the pieces into fitting and
    /// surplus, and after a second starts moving them.
    /// </summary>
    void HideSelectTargetPanelAndMoveTarget()
    {
        iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
        // The shape was named "CurrentTarget" in InitTarget and placed under the button's "Target"
        // child.
        m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
        ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
        m_buttonNumber = m_SelectTargetIst.Count;
        // Dot count minus 3 gives the shape index for m_SideLong and m_ELASAngleIst: 5 target dots
        // give 2.
        m_FinalTarget = m_AllTargetDotIst.Count - 3;
        InitAngle(m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
        Distinguish_Right_Error_Dot();
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }

    /// <summary>
    /// Puts the first pieces, up to the number of target dots, in the fitting list and the rest in
    /// the surplus list. With 5 pieces and 4 dots, pieces 0 to 3 fit and piece 4 is surplus; with 5
    /// pieces and 6 dots all 5 fit and none are surplus.
    /// </summary>
    void Distinguish_Right_Error_Dot()
    {
        
        // Both lists are appended to, so they must start empty; ClearALLTarget empties them for
        // each test.
        if (m_buttonNumber <= m_AllTargetDotIst.Count)
        {
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < m_AllTargetDotIst.Count; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
            for (int i = m_AllTargetDotIst.Count; i < m_buttonNumber; i++)
            {
                m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
    }
    /// <summary>
    /// Waits one second before the fitting pieces start moving.
    /// </summary>
    IEnumerator MoveToTargetRelativelyTargetDot()
    {

        yield return new WaitForSeconds(1);
        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);
    }
    /// <summary>
    /// Moves and rotates each piece onto the dot at the same index, staggered by 0.1 s per item.
    /// targetIst must hold at least as many entries as Ist.
    /// </summary>
    void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst,int StateType)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            // The last item starts last and runs as long as the others, so it finishes last. That
            // makes its oncomplete the point where all moves are done, and it starts the reveal
            // for the task type.
            if (i == Ist.Count - 1)
            {
                if (StateType == 0)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", gameObject));
                }
                else if (StateType == 1)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", gameObject));
                }
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            }

            // Rotation goes to each dot's Euler angles so the pieces line up with the shape's
            // outline.
            iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
        }

    }

    /// <summary>
    /// Sides reveal: stretches each fitting piece's "Enter" child to the y length that m_SideLong
    /// gives for the chosen shape. The last piece's tween then moves on to closing.
    /// </summary>
    void ShowRelativelyTargetSide()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }
    /// <summary>
    /// Angles reveal: fades out each piece's "Enter" look and fades in its "Target" child, which
    /// holds the angle visual from InitAngle. The last piece then moves on to closing.
    /// </summary>
    void ShowRelativelyTargetAngle()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }
    /// <summary>
    /// Moves and rotates each fitting piece onto the close dot at the same index, so there must be
    /// at least as many close dots as fitting pieces. The last one calls TargetJudge with the task
    /// type.
    /// </summary>
    void MoveToTargetRelativelyCloseDot()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType[m_currentTest], "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
            iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
        }
    }
    /// <summary>
    /// Judges the fit by comparing the number of fitting pieces with the number of close dots.
    /// </summary>
    void TargetJudge(int StateType)
    {
        // Equal counts mean the shape is complete: its outline and fill fade in, its rim and the
        // pieces fade out, and ErrorJudge runs 3.5 s later to check for surplus pieces.
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 2, "easeType", iTween.EaseType.linear));
            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));
            for (int i = 0; i < m_RightTargetIst.Count; i++)
            {
                iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", gameObject));
            }
            Invoke("ErrorJudge", 3.5f);
        }
        else
        {
            // Too few pieces to close the shape: the fitting pieces flash red, then ErrorFlicker
            // calls ErrorDropOut. For angle tasks the flashing sprite is the placed angle visual.
            if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
            {
                if (StateType == 0)
                {
                    StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
                }
                else if (StateType == 1)
                {
                    StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
                }

            }
        }
    }
    /// <summary>
    /// Any surplus piece means failure and those pieces flash red. With none left over, the test
    /// passes and Finish follows after 0.5 s.
    /// </summary>
    void ErrorJudge()
    {
        if (m_ErrorTargetIst.Count > 0)
        {
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));

        }
        else
        {
            m_currentTestIsCorrect = true;
            InvokeFinish();
        }
    }
    /// <summary>
    /// Waits 1.5 s, then turns the sprite at Path red, neutral, red, with FlickerTime between
    /// steps. At 0.25 that is 2.25 s in all, after which ErrorDropOut runs with the current task
    /// type.
    /// </summary>
    IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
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
        ErrorDropOut(m_CurrentType[m_currentTest]);
    }
    /// <summary>
    /// Failure drop. If the pieces fell short, the shape and the whole piece group fall; otherwise
    /// the surplus pieces fall to the ground. The last tween calls InvokeFinish, and ErrorGoalDot
    /// marks where the failure effect appears.
    /// </summary>
    void ErrorDropOut(int type)
    {
        m_currentTestIsCorrect = false;
        // The same count test as TargetJudge, telling a shortfall apart from a surplus.
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            // Failure marker at the shape sprite's left edge, at y 0.
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);
            // Ground centre plus the shape's half-height, used as the drop height.
            float Jude = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y", Jude, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
            // Moves the piece group by the same drop (the +1 matches the 1-unit gap between the
            // target and button markers), so the pieces sitting on the shape fall with it.
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", Jude - m_TargetGoalDot.transform.position.y + 1, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
        else
        {
            // Surplus case. The marker goes to the first surplus piece, which must exist; the
            // other branch covers the case of no surplus. Type 0 drops by half the Enter sprite
            // height, type 1 by its full height.
            if (type == 0)
            {
                m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
                float Jude = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
                for (int i = 0; i < m_ErrorTargetIst.Count; i++)
                {
                    if (i == 0)
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", Jude, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", Jude, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                    else
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", Jude, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", Jude, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                }

            }
            else if (type == 1)
            {
                m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
                float Jude = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
                for (int i = 0; i < m_ErrorTargetIst.Count; i++)
                {
                    if (i == 0)
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", Jude, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", Jude, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                    else
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", Jude, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", Jude, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                }

            }
        }

    }
    /// <summary>
    /// Adds a half-second pause before Finish.
    /// </summary>
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// Shows the player and reports the result. A pass moves to the next test and reports progress
    /// as passed/7, so the third pass gives 3/7, about 0.43. A fail shows the beacon at the failure
    /// marker.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            ++m_currentTest;
            // Counted after the increment, so the test just passed is included.
            float successPercentage = (float)(m_currentTest) / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(successPercentage);
        }
        else
        {
            // The failure path also calls the success player update before the failure effect and
            // status bar.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Puts the middle beacon at the marker ErrorDropOut placed.
    /// </summary>
    void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }
    /// <summary>
    /// Destroys this test's root objects (children go with them) and empties every per-test list.
    /// BuildSectionUI and Distinguish_Right_Error_Dot append to these lists, so they must start
    /// empty.
    /// </summary>
    void ClearALLTarget()
    {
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
        // Clearing these matters for the rebuild: InitSelectTarget's count and the piece split
        // both read m_SelectTargetIst.
        m_SelectTargetIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
        m_TargetButtonIst.Clear();
    }
    /// <summary>
    /// Clears, unlocks input, disarms the tablet pick and rebuilds the test that m_currentTest now
    /// points at.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsSelectButtonClick = null;
        BuildSectionUI();
    }
}
