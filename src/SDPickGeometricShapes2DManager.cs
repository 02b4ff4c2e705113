/*
 * Runs a seven-test geometry exercise in which the player matches a number of side or angle pieces
 * to a shape, then animates whether the pieces fit. Start loads the bundle assets, builds the
 * background, rolls every test's shape indices and piece type from the current level, and calls
 * BuildSectionUI. BuildSectionUI lays out either one shape plus numbered buttons (levels 0 and 2)
 * or three shape buttons plus a fixed row of pieces (levels 1 and 3). MouseActions sends input to
 * a desktop or tablet branch that commits a choice and sets m_duringAnimation to lock input. The
 * outcome then plays out through iTween oncomplete callbacks, Invoke timers and coroutines, ending
 * in Finish; NewTest clears everything built and calls BuildSectionUI again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The p_ members and the Update/Finish status calls are not declared here and come from
/// SectionManager, which calls back into the overridden LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class SDPickGeometricShapes2DManager : SectionManager
{
    /// <summary>
    /// ArrangeTarget handles only the two OneRow values and CentreArrangeTarget only the two
    /// CentreArrange values; the MoreRowFixedNum values match no case in either method and move
    /// nothing.
    /// </summary>
    private enum ArrangeType { OneRowRandomNumHorizontal,OneRowRandomNumVertical,CentreArrangeHorizontal,CentreArrangeVertical,MoreRowFixedNumHorizontal,MoreRowFixedNumVertical };

    /// <summary>
    /// Y scale given to each side piece's Enter sprite once it sits on its dot, indexed by
    /// m_FinalTarget (target-dot count minus m_IndexOffset). A shape with 4 target dots reads index
    /// 1, 3.31; the eight entries cover dot counts 3 to 10.
    /// </summary>
    float[] m_SideLong = new float[] { 3.83f,3.31f,2.34f,2.1f,1.79f,1.66f,1.5f,1.42f};
    /// <summary>
    /// Converts between shape index and piece count: target buttons are named index + 3, levels 1
    /// and 3 lay out index + 3 pieces, and m_FinalTarget is dot count minus 3. Shape index 2 gives
    /// a button named "5" and five pieces.
    /// </summary>
    int m_IndexOffset = 3;

    /// <summary>
    /// Last object the pointer acted on, other than the confirm button; the handlers compare its
    /// parent's name to tell select buttons from target buttons and parse its own name as a count.
    /// </summary>
    GameObject m_buttonName = null;
    /// <summary>
    /// Target button chosen in levels 1 and 3, set in HideBtn; its shape becomes the one judged.
    /// </summary>
    GameObject m_CurrentClickTarget = null;

    /// <summary>
    /// ErrorFlicker alternates wrong pieces between these two colours, ending on the error colour.
    /// </summary>
    Color32 m_TargetChangeColor = new Color32(137,62,27,255);
    Color32 m_TargetErrorColor = new Color32(255,90,90,255);

    /// <summary>
    /// Number of pieces the player committed: parsed from a select button's name ("0" for the
    /// cancel button), or in levels 1 and 3 the whole piece row.
    /// </summary>
    int m_buttonNumber = 0;
    int m_CurrentClickTargetNumber = 0;

    /// <summary>
    /// Numbered select buttons built in levels 0 and 2, so the choice there ranges from 0 (cancel
    /// button) to 10.
    /// </summary>
    int m_maxResult = 10;
    /// <summary>
    /// Tests per section; sizes the per-test arrays and is the divisor for progress in Finish.
    /// </summary>
    int m_maxTest = 7;
    int m_currentLevel;
    int m_currentTest;
    /// <summary>
    /// Set true only in ErrorJudge when no piece is left over; every failure path sets it false
    /// before Finish reads it.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Tablet path only: target button pressed down and not yet released or left; "up" commits the
    /// choice only while this is still set.
    /// </summary>
    GameObject m_IsSelectButtonClick = null;

    /// <summary>
    /// While true MouseActions drops all input; set when a choice is committed and cleared only in
    /// NewTest.
    /// </summary>
    bool m_duringAnimation = false;

    /// <summary>
    /// When true, Update re-places the number panel over button m_buttonNumber on every unblocked
    /// frame.
    /// </summary>
    bool m_IsRefurbish = false;

    /// <summary>
    /// Per test, distinct shape indices in 0..3: one entry in levels 0 and 2, three in levels 1 and
    /// 3.
    /// </summary>
    List<int>[] m_TargetIndex = null;
    /// <summary>
    /// Per test, which entry of m_TargetIndex[i] sets the piece count; left at the array default 0
    /// when the list holds one entry.
    /// </summary>
    int[] m_CurrentIndex = null;
    /// <summary>
    /// Per test, 0 builds side buttons and reads the shape's SideDot children, 1 builds angle
    /// buttons and reads AngleDot.
    /// </summary>
    int[] m_CurrentType = null;

    /// <summary>
    /// Scratch values for the random draws in InitGameVariables; TempTargetNum keeps its last value
    /// from one test to the next.
    /// </summary>
    int m_TempTargetIndex = 0;
    int m_TempCurrentIndex = 0;
    int TempTargetNum = 0;

    /// <summary>
    /// Index into m_SideLong and m_ELASAngleIst, computed as target-dot count minus m_IndexOffset
    /// in HideSelectTargetPanelAndMoveTarget.
    /// </summary>
    int m_FinalTarget = 0;

    /// <summary>
    /// Templates filled by LoadAssetBundle; InitAllfont edits the number-panel one in place before
    /// any copy is made.
    /// </summary>
    GameObject m_ELASAnglePackagePrefab = null;
    GameObject m_ELASTargetObjectPackagePrefab = null;
    GameObject m_ELASNumberPanelPrefab = null;
    GameObject m_ELASCancelButtonPrefab = null;
    GameObject m_ELASAngleButtonPrefab = null;         
    GameObject m_ELASSideButtonPrefab = null;
    GameObject m_ELASTargetButtonPrefab = null;
    GameObject m_ELASelectTargetPanelPrefab = null;
    GameObject m_ELASGroundPrefab = null;    
    GameObject m_ELASFunctionGotPrefab = null;

    /// <summary>
    /// Live instances for the current test. m_ELASTargetObject is the shape being judged; in levels
    /// 1 and 3 it ends up pointing at the shape inside the clicked target button.
    /// </summary>
    GameObject m_ELASTargetObject = null;
    GameObject m_ELASTargetButton = null;
    GameObject m_SelectTarget = null;
    GameObject m_AngleTarget = null;
    GameObject m_ELASCancelButton = null;
    GameObject m_ELASGround = null;  
    GameObject m_ELASNumberPanel = null;
    GameObject m_ELASNumberPanelText = null;  
    GameObject m_ELASelectTargetPanel = null;
    GameObject m_ELASFunctionGot = null;
    
    /// <summary>
    /// Parents rebuilt at the origin on every build. Their names, "SelectButtonGroup" and
    /// "TargetButtonGroup", are what the mouse handlers test, and destroying them in ClearALLTarget
    /// removes every button beneath.
    /// </summary>
    GameObject m_SelectTargetGroup = null;
    GameObject m_TargetButtonGroup = null;

    /// <summary>
    /// Anchor children of the ELASFunctionGot instance, found by name on the first test only and
    /// repositioned on each build; they set where the shape, buttons, panels and failure beacon go.
    /// </summary>
    GameObject m_TargetGoalDot = null;
    GameObject m_SelectTargetGoalDot = null;
    GameObject m_NumberButtonGoalDot = null;
    GameObject m_TargetButtonGoalDot = null;
    GameObject m_PanelGoalDot = null;
    GameObject m_NumberPanelGoalDot = null;
    GameObject m_ErrorGoalDot = null; 

    /// <summary>
    /// Select buttons in name order: element k is the button named k+1, so a count n covers indices
    /// 0..n-1.
    /// </summary>
    List<GameObject> m_SelectTargetIst = new List<GameObject>();
    List<GameObject> m_TargetButtonIst = new List<GameObject>();
    /// <summary>
    /// Target and close dots of the judged shape, in child order; piece i goes to target dot i,
    /// then to close dot i.
    /// </summary>
    List<GameObject> m_AllTargetDotIst = new List<GameObject>();
    List<GameObject> m_AllCloseDotIst = new List<GameObject>();
    /// <summary>
    /// Split of the chosen pieces by Distinguish_Right_Error_Dot: the first pieces up to the
    /// target-dot count are right, any beyond are errors.
    /// </summary>
    List<GameObject> m_RightTargetIst = new List<GameObject>();
    List<GameObject> m_ErrorTargetIst = new List<GameObject>();
    /// <summary>
    /// Children of the two package prefabs, used as templates: angle markers indexed by
    /// m_FinalTarget, shapes indexed by m_TargetIndex values.
    /// </summary>
    List<GameObject> m_ELASAngleIst = new List<GameObject>();
    List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();

    GameObject m_BackGroundPrefab = null;
    GameObject m_BackGround = null;
    GameObject m_BackGroundTop = null;

    /// <summary>
    /// Order matters: assets must be loaded before InitAllfont edits the number-panel prefab and
    /// before InitBackGround reads the package prefabs, and m_currentTest must be 0 so
    /// InitPritAndAllDot looks up the goal dots in the first build.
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
    /// Keeps the number panel over the currently hovered or picked button each frame, while the
    /// section is not blocked.
    /// </summary>
    void Update()
    {
        if(!p_blocked && m_IsRefurbish)
        {
	        RefurbishNumPanel(m_buttonNumber);
        } 
    }

    /// <summary>
    /// Places the number panel 0.5 above button Int (list index Int-1) and shows Int; for 0 it sits
    /// above the cancel button instead. Hovering button "4" puts it over m_SelectTargetIst[3].
    /// </summary>
    void RefurbishNumPanel(int Int)
    {
        if(Int > 0)
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int-1].transform.position.x,m_SelectTargetIst[Int-1].transform.position.y + 0.5f,0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x,m_ELASCancelButton.transform.position.y + 0.5f,0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }

    #region 游戏界面
    /// <summary>
    /// Looks up each template by name in p_assetBundle; an asset that is missing or not a
    /// GameObject leaves its field null.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_ELASGroundPrefab = p_assetBundle.LoadAsset("ELASGround") as GameObject;

        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset("ELASAnglePackage") as GameObject;
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset("ELASTargetObjectPackage") as GameObject;
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset("ELASNumberPanel") as GameObject;
        m_ELASSideButtonPrefab = p_assetBundle.LoadAsset("ELASSideButton") as GameObject;
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset("ELASTargetButton") as GameObject;
        m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset("ELASCancelButton") as GameObject;
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset("ELASAngleButton") as GameObject;
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset("ELASFunctionGot") as GameObject;
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset("ELASelectTargetPanel") as GameObject;
        m_BackGroundPrefab = p_assetBundle.LoadAsset("BG_Huang") as GameObject;
    }

    /// <summary>
    /// Changes the prefab itself, so every number panel instantiated afterwards by InitNumberPanel
    /// already carries the default Chinese font and its material.
    /// </summary>
    void InitAllfont()
    {
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Copies BG's sprite onto the scene object named "Background" at sorting order 0, and, when BG
    /// has a "Top" child, adds a copy of that sprite in front at sorting order 90.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float camTopY = 6f;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        if(BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Sets the top strip's centre one half-height below y = 6 (local to the background),
            // so its upper edge sits at 6.
            m_BackGroundTop.transform.localPosition = new Vector3(0,camTopY-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }

    }
    /// <summary>
    /// Sets the background, collects the angle and shape templates, and places the ground and the
    /// goal-dot holder; runs once from Start, and nothing here is cleared by ClearALLTarget.
    /// </summary>
    void InitBackGround()
    {
        float camTopY = 6f;
        ChangeBackGround(m_BackGroundPrefab);

        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
        {
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
        {
            m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
        }

        m_ELASGround = Instantiate(m_ELASGroundPrefab);
        m_ELASGround.name = "Ground";
        // Centres the ground one half-height above y = -6, so its bottom edge sits at -6.
        m_ELASGround.transform.position = new Vector3(0,-camTopY+m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y,0);     
        
        m_ELASFunctionGot = Instantiate(m_ELASFunctionGotPrefab);
        m_ELASFunctionGot.name = "ELASFunctionGot";
        // Goal dots are children of this object, so placing it at the origin makes their local
        // positions equal to world positions.
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Pre-rolls all seven tests at once from GameController's current level, so redoing a test
    /// reuses the same shapes.
    /// </summary>
    override protected void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_TargetIndex = new List<int>[m_maxTest];
        m_CurrentIndex = new int[m_maxTest];
        m_CurrentType = new int[m_maxTest];

        bool Isp = false;
        bool Isp1 = false;

        for(int i = 0;i < m_maxTest;i++)
        {
            // Levels 0 and 2 show one shape; levels 1 and 3 offer three to choose from.
            if(m_currentLevel == 0 || m_currentLevel == 2)
            {
                TempTargetNum = 1;
            }
            else if(m_currentLevel == 1 || m_currentLevel == 3)
            {
                TempTargetNum = 3;
            }

            m_TargetIndex[i] = new List<int>();
            // Draws until the list holds TempTargetNum distinct values; a repeat is discarded and
            // drawn again, which ends because 4 values exceed the 3 needed.
            while(m_TargetIndex[i].Count < TempTargetNum)
            {
                // The int overload of Random.Range excludes the upper bound, so draws are 0..3.
                m_TempTargetIndex = Random.Range(0,4);

                if(m_TargetIndex[i].Count == 0)
                {
                    m_TargetIndex[i].Add(m_TempTargetIndex);
                }
                else
                {
                    Isp = false;
                    for(int j = 0;j < m_TargetIndex[i].Count;j++)
                    {
                        if(m_TempTargetIndex == m_TargetIndex[i][j])
                        {
                            Isp = true;
                            break;
                        }
                    }

                    if(!Isp)      //不在列表中才添加
                    {
                        m_TargetIndex[i].Add(m_TempTargetIndex);
                    }
                }
            }

            // With three shapes, picks which one sets the piece count, redrawing until it differs
            // from the previous test's choice; if test 2 used position 1, test 3 takes 0 or 2.
            if(m_TargetIndex[i].Count > 1)
            {
                Isp1 = true;
                while(Isp1)
                {
                    m_TempCurrentIndex = Random.Range(0,m_TargetIndex[i].Count);

                    if(i == 0)
                    {
                        m_CurrentIndex[i] = m_TempCurrentIndex;
                        Isp1 = false;
                    }
                    else
                    {
                        if(m_CurrentIndex[i-1] != m_TempCurrentIndex)
                        {
                            m_CurrentIndex[i] = m_TempCurrentIndex;
                            Isp1 = false;
                        }
                    }
                }
            }

            // Levels 0 and 1 work with angles (type 1), levels 2 and 3 with sides (type 0).
            if(m_currentLevel == 0)
            {
                m_CurrentType[i] = 1;
            }
            else if(m_currentLevel == 1)
            {
                m_CurrentType[i] = 1;
            }
            else if(m_currentLevel == 2)
            {
                m_CurrentType[i] = 0;
            }
            else if(m_currentLevel == 3)
            {
                m_CurrentType[i] = 0;
            }
        }
    }

    /// <summary>
    /// Looks up the goal dots only when m_currentTest is 0 and reuses them afterwards, which holds
    /// because ELASFunctionGot is never destroyed.
    /// </summary>
    void InitPritAndAllDot()
    {
        if(m_currentTest == 0)
        {
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }

        m_TargetGoalDot.transform.localPosition = new Vector3(0,2,0);

        m_PanelGoalDot.transform.localPosition = new Vector3(0,-3,0);

        // Reads PanelGoalDot's world y, so PanelGoalDot must be placed first; with the holder at
        // the origin this puts the select row anchor at (-5, -3).
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5,m_PanelGoalDot.transform.position.y,0);

        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0,2,0);

        // The number panel anchor sits 0.3 above the select row anchor, read from its world
        // position just set.
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x ,m_SelectTargetGoalDot.transform.position.y + 0.3f,0);

        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Builds one test from m_TargetIndex, m_CurrentIndex and m_CurrentType at m_currentTest; runs
    /// from Start and again from every NewTest.
    /// </summary>
    override protected void BuildSectionUI()
    {  
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        // The player stays hidden until Finish shows it.
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
        // Centres the player one half-height above the ground's centre, at x = -8.
        p_player.transform.position = new Vector3(-8,m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y,0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        
        InitPritAndAllDot();
        InitGroup();
        InitSelectTargetPanel();
        // Levels 0 and 2: one shape and ten clickable numbered buttons, number panel created but
        // hidden until a button is entered.
        if(m_currentLevel == 0 || m_currentLevel == 2)
        {  
            InitTarget(m_TargetIndex[m_currentTest][0]);
            ErgodicTargetDot(m_ELASTargetObject,m_CurrentType[m_currentTest]);
            InitSelectTarget(m_maxResult,m_SelectTargetGoalDot,true);
            InitNumberPanel();
            m_ELASNumberPanel.SetActive(false);
        }
        else if(m_currentLevel == 1 || m_currentLevel == 3)
        {
            InitTargetButton();
            // Levels 1 and 3: three clickable shape buttons and a row of index + 3 pieces that
            // cannot be clicked; with shape index 1 the row holds four pieces.
            InitSelectTarget(m_TargetIndex[m_currentTest][m_CurrentIndex[m_currentTest]]+m_IndexOffset,m_SelectTargetGoalDot,false);
        }
    }

    /// <summary>
    /// Fresh parents each build, since ClearALLTarget destroys the previous ones.
    /// </summary>
    void InitGroup()
    {
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;

        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;
    }


    /// <summary>
    /// Copies shape template Index at the target anchor and names it "CurrentTarget", the name
    /// HideSelectTargetPanelAndMoveTarget looks up inside a clicked target button.
    /// </summary>
    void InitTarget(int Index)
    {
        m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[Index]);
        m_ELASTargetObject.name = "CurrentTarget";
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
    }

    /// <summary>
    /// Clears both dot lists and refills them from "SideDot" (type 0) or "AngleDot" (type 1) under
    /// the shape; any other type leaves them empty.
    /// </summary>
    void ErgodicTargetDot(GameObject InitTarget,int StateType)
    {
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();

        if(StateType == 0)
        {
            for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount ; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
            }

            for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount ; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
            }
        }
        else if(StateType == 1)
        {
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount ; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
            }

            for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount ; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// The panel backing the select row, placed at PanelGoalDot and faded out once a choice is
    /// committed.
    /// </summary>
    void InitSelectTargetPanel()
    {      
        m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }

    /// <summary>
    /// Builds a cancel button named "0" at Pos and TargetNum pieces named "1".."TargetNum"; the
    /// mouse handlers parse these names to get the chosen count.
    /// </summary>
    void InitSelectTarget(int TargetNum,GameObject Pos,bool IsSelect)
    {
        m_ELASCancelButton = Instantiate(m_ELASCancelButtonPrefab);
        m_ELASCancelButton.name = "0";
        m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
        // Pos's world position is assigned as local position; the group sits at the origin, so
        // both agree.
        m_ELASCancelButton.transform.localPosition = Pos.transform.position;
        m_ELASCancelButton.AddComponent<OnMouseAction>();

        float Var = 0;        

        for(int i = 0;i < TargetNum;i++)
        {
            if(m_CurrentType[m_currentTest] == 0)
            {
                // Type 0 uses side pieces, type 1 angle pieces; m_SelectTarget keeps the last one
                // made.
                m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
            }
            else if(m_CurrentType[m_currentTest] == 1)
            {
                m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
            }

            m_SelectTarget.name = (i+1).ToString();
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            // Every piece starts one unit right of Pos; ArrangeTarget then spreads them from the
            // first.
            m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1,Pos.transform.position.y,Pos.transform.position.z);

            // Clickable pieces get OnMouseAction; a fixed row instead hides the cancel button and
            // shows each piece already in its Enter state.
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

        // Chains pieces one unit apart: with Pos at x = -5, the cancel button sits at -5, piece
        // "1" at -4 and piece "10" at 5.
        ArrangeTarget(m_SelectTargetIst,1,0,ArrangeType.OneRowRandomNumHorizontal);

        // Angle pieces are raised by half the Idle sprite height, read from the last piece since
        // all share one template.
        if(m_CurrentType[m_currentTest] == 1)        //调整Target的位置，使得其中心相对于Rim在中心
        {
            Var = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x,m_SelectTargetIst[i].transform.position.y+Var,0);
            }
        }
    }

    /// <summary>
    /// Puts one copy of angle template Index under the "Target" child of each of the first Num
    /// parents; Parent must hold at least Num entries.
    /// </summary>
    void InitAngle(int Index,int Num,List<GameObject> Parent)
    {
        for(int i = 0;i < Num;i++)
        {
            m_AngleTarget = Instantiate(m_ELASAngleIst[Index]);
            m_AngleTarget.name = "AngleTarget";
            m_AngleTarget.transform.parent = Parent[i].transform.Find("Target").transform;
            m_AngleTarget.transform.localPosition = Vector3.zero;    
        }
    }

    /// <summary>
    /// Builds exactly three shape buttons, which relies on m_TargetIndex holding three entries
    /// (levels 1 and 3).
    /// </summary>
    void InitTargetButton()
    {
        for (int i = 0; i < 3; i++)
        {
            m_ELASTargetButton = Instantiate(m_ELASTargetButtonPrefab);
            InitTarget(m_TargetIndex[m_currentTest][i]);
            m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
            m_ELASTargetObject.transform.localPosition = Vector3.zero;
            // The button is named for its piece count (shape index + 3), parsed back in HideBtn.
            m_ELASTargetButton.name = (m_TargetIndex[m_currentTest][i]+m_IndexOffset).ToString();
            m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
            m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;

            m_ELASTargetButton.AddComponent<OnMouseAction>();
            m_TargetButtonIst.Add(m_ELASTargetButton);
        }
        // All three buttons start at the same anchor; centring with spacing 5 leaves the middle
        // one in place and moves the others to -5 and +5.
        CentreArrangeTarget(m_TargetButtonIst,5,false,ArrangeType.CentreArrangeHorizontal);        
    }

    /// <summary>
    /// Only levels 0 and 2 build the number panel; its "Text" child is cached for
    /// RefurbishNumPanel.
    /// </summary>
    void InitNumberPanel()
    {
        m_ELASNumberPanel = Instantiate(m_ELASNumberPanelPrefab);
        m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
        m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;
    }  

    /// <summary>
    /// Leaves the first object where it is and puts each later one at the previous one's position
    /// plus ObjdistanceX (horizontal) or ObjdistanceY (vertical); an empty list logs an error.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType)
    {
        if(Ist.Count > 0)
        {
            switch(arrangeType)
            {
            case ArrangeType.OneRowRandomNumHorizontal:
                for (int i = 1; i < Ist.Count; i++) 
                {
                    Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
                }
                break;
            case ArrangeType.OneRowRandomNumVertical:
                for (int i = 1; i < Ist.Count; i++) 
                {
                    Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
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
    /// Spreads objects that start at one point symmetrically about it, along x or y, either
    /// instantly or with one-second linear iTween moves; one object stays, an empty list logs an
    /// error.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType)
    {
        if(Ist.Count > 0)
        {
            switch(arrangeType)
            {
            case ArrangeType.CentreArrangeHorizontal:
                if(Ist.Count == 1)
                {
                    return;
                }
                // Even count: the two middle objects move half a spacing each way, then outward
                // one spacing at a time. Four objects at 0 with spacing 2 end at -3, -1, 1, 3.
                if(Ist.Count % 2 == 0)
                {
                    float temp_Even_Ver = Objdistance/2;
                    for (int i = Ist.Count/2-1; i >= 0; i--) 
                    {
                        if(i == (Ist.Count/2 - 1))
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("x",Ist[Ist.Count/2-1].transform.position.x-temp_Even_Ver,"time",1,"easeType",iTween.EaseType.linear));
                            }
                            else
                            {
                                // Writes a local position computed from world coordinates, which
                                // matches only because the parent groups sit at the origin.
                                Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x-temp_Even_Ver,Ist[Ist.Count/2-1].transform.position.y,Ist[Ist.Count/2-1].transform.position.z);
                            }
                            temp_Even_Ver += Objdistance;
                        }
                        else
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x-temp_Even_Ver,"easeType",iTween.EaseType.linear,"time",1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x-temp_Even_Ver,Ist[i].transform.position.y,Ist[i].transform.position.z);
                            }
                            temp_Even_Ver += Objdistance;
                        }
                    }

                    float temp_Even_Pos = Objdistance/2;
                    for (int i = Ist.Count/2; i < Ist.Count; i++) 
                    {
                        if(i == (Ist.Count/2))
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("x",Ist[Ist.Count/2].transform.position.x+temp_Even_Pos,"easeType",iTween.EaseType.linear,"time",1));
                            }
                            else
                            {
                                Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x+temp_Even_Pos,Ist[Ist.Count/2].transform.position.y,Ist[Ist.Count/2].transform.position.z);
                            }
                            temp_Even_Pos += Objdistance;
                        }
                        else
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x+temp_Even_Pos,"easeType",iTween.EaseType.linear,"time",1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x+temp_Even_Pos,Ist[i].transform.position.y,Ist[i].transform.position.z);
                            }
                            temp_Even_Pos += Objdistance;
                        }
                    }
                }
                else
                {
                    // Odd count: the middle object stays and neighbours go out one spacing at a
                    // time; three objects at 0 with spacing 5 end at -5, 0, 5.
                    float temp_Odd_Ver = Objdistance;
                    for (int i = Ist.Count/2-1; i >= 0; i--) 
                    {
                        if(IsTween)
                        {
                            iTween.MoveTo(Ist[i],iTween.Hash("x",transform.position.x-temp_Odd_Ver,"easeType",iTween.EaseType.linear,"time",1));
                        }
                        else
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x-temp_Odd_Ver,Ist[i].transform.position.y,Ist[i].transform.position.z);
                        }
                        temp_Odd_Ver += Objdistance;
                    }

                    float temp_Odd_Pos = Objdistance;
                    for (int i = Ist.Count/2+1; i < Ist.Count; i++) 
                    {
                        if(IsTween)
                        {
                            iTween.MoveTo(Ist[i],iTween.Hash("x",transform.position.x+temp_Odd_Pos,"easeType",iTween.EaseType.linear,"time",1));
                        }
                        else
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x+temp_Odd_Pos,Ist[i].transform.position.y,Ist[i].transform.position.z);
                        }
                        temp_Odd_Pos += Objdistance;
                    }
                }
                break;
            case ArrangeType.CentreArrangeVertical:
                if(Ist.Count == 1)
                {
                    return;
                }
                if(Ist.Count % 2 == 0)
                {
                    float temp_Even_Ver = Objdistance/2;
                    for (int i = Ist.Count/2-1; i >= 0; i--) 
                    {
                        if(i == (Ist.Count/2 - 1))
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("y",Ist[Ist.Count/2-1].transform.position.y-temp_Even_Ver,"time",1,"easeType",iTween.EaseType.linear));
                            }
                            else
                            {
                                Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x,Ist[Ist.Count/2-1].transform.position.y-temp_Even_Ver,Ist[Ist.Count/2-1].transform.position.z);
                            }
                            temp_Even_Ver += Objdistance;
                        }
                        else
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y-temp_Even_Ver,"easeType",iTween.EaseType.linear,"time",1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y-temp_Even_Ver,Ist[i].transform.position.z);
                            }
                            temp_Even_Ver += Objdistance;
                        }
                    }

                    float temp_Even_Pos = Objdistance/2;
                    for (int i = Ist.Count/2; i < Ist.Count; i++) 
                    {
                        if(i == (Ist.Count/2))
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("y",Ist[Ist.Count/2].transform.position.y+temp_Even_Pos,"easeType",iTween.EaseType.linear,"time",1));
                            }
                            else
                            {
                                Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x,Ist[Ist.Count/2].transform.position.y+temp_Even_Pos,Ist[Ist.Count/2].transform.position.z);
                            }
                            temp_Even_Pos += Objdistance;
                        }
                        else
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y+temp_Even_Pos,"easeType",iTween.EaseType.linear,"time",1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y+temp_Even_Pos,Ist[i].transform.position.z);
                            }
                            temp_Even_Pos += Objdistance;
                        }
                    }
                }
                else
                {
                    float temp_Odd_Ver = Objdistance;
                    for (int i = Ist.Count/2-1; i >= 0; i--) 
                    {
                        if(IsTween)
                        {
                            iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y-temp_Odd_Ver,"easeType",iTween.EaseType.linear,"time",1));
                        }
                        else
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y-temp_Odd_Ver,Ist[i].transform.position.z);
                        }
                        temp_Odd_Ver += Objdistance;
                    }

                    float temp_Odd_Pos = Objdistance;
                    for (int i = Ist.Count/2+1; i < Ist.Count; i++) 
                    {
                        if(IsTween)
                        {
                            iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y+temp_Odd_Pos,"easeType",iTween.EaseType.linear,"time",1));
                        }
                        else
                        {
                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y+temp_Odd_Pos,Ist[i].transform.position.z);
                        }
                        temp_Odd_Pos += Objdistance;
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
   
    #endregion

    #region 游戏逻辑
    /// <summary>
    /// Ignored during an animation; otherwise disables the confirm button, marks the test failed
    /// and rebuilds the same test through NewTest.
    /// </summary>
    void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    /// <summary>
    /// Tablet handling: "enter" on a numbered piece selects it and enables the confirm button,
    /// confirm "down" commits that choice, and a target button commits on "up" only if it was
    /// pressed and not left in between.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch(eventString)
        {
            case "enter":
                if(sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // Recomputes the highlight from scratch: clears every Enter state, then
                        // lights pieces 1..n, so picking a smaller number after a larger one
                        // clears the extras.
                        m_buttonNumber = int.Parse(m_buttonName.name);              
                        m_IsRefurbish = false;
                        m_ELASNumberPanel.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);

                        for (int i = 0; i < m_SelectTargetIst.Count; i++) 
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }

                        m_IsRefurbish = true;
                        m_ELASNumberPanel.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

                        for (int i = 0; i < m_buttonNumber; i++) 
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }

                        // Confirm stays off until a piece is selected and is turned back off on
                        // commit or redo.
                        ChangeiOSConfirmButton(true);
                    }
                }              
                break;

            case "exit":
                if(sender != p_iOSConfirmButton)
                {
                    // Leaving a pressed target button cancels the press, so the following "up"
                    // does nothing.
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
                    {
                        if (m_IsSelectButtonClick == m_buttonName) 
                        {
                            m_IsSelectButtonClick = null;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }
                    }
                }                    
                break;

            case "down":
                // Confirm commits the count in m_buttonNumber, kept from the last selection
                // because the confirm button never overwrites m_buttonName.
                if(sender == p_iOSConfirmButton)
                {
                    RefurbishNumPanel(m_buttonNumber);
                    m_ELASNumberPanel.SetActive(true);
                    iTween.ColorTo(m_ELASNumberPanel,iTween.Hash("a",0,"time",0.5f));
                    m_ELASCancelButton.SetActive(false);
                    for (int i = 0; i < m_buttonNumber; i++) 
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    m_duringAnimation = true;
                    HideUnnecessaryTarget();

                    // Zero pieces skips placement: the panel fades and the drop-out failure runs
                    // at once.
                    if(m_buttonNumber == 0)
                    {
                        iTween.ColorTo(m_ELASelectTargetPanel,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_ELASelectTargetPanel,"oncompletetarget",gameObject));
                        ErrorDropOut(m_CurrentType[m_currentTest]);
                    }
                    else
                    {
                        HideSelectTargetPanelAndMoveTarget();
                    }

                    ChangeiOSConfirmButton(false);
                }
                else 
                {
                    // A press only marks and outlines the target button; the commit waits for
                    // "up".
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_IsSelectButtonClick = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                }
                break;

            case "up":
                if(sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
                    {
                        if (m_IsSelectButtonClick != null) 
                        {
                            m_IsSelectButtonClick = null;
                            // Locks input, then after 0.3 s HideBtn keeps this button and shrinks
                            // the others.
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_duringAnimation = true;
                            Invoke("HideBtn",0.3f);
                        }                     
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Input entry point. Everything is dropped during an animation, even before the base class
    /// sees it; then the base handles its own controls, and a blocked state, the redo button and
    /// status-bar children stop processing before the shape and piece handling.
    /// </summary>
    override protected void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);
        
        if (p_blocked)
            return;
	
        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }


        if (sender.transform.parent == p_statusBar.transform) 
        {
            return;
        }


        // The confirm button is not recorded, so a confirm press still refers to the piece or
        // button chosen before it.
        if(sender != p_iOSConfirmButton)
        {    		
            m_buttonName = sender;
        }

        // isTablet routes to the press/confirm flow; the other branch reacts to hover and click
        // directly.
        if (ResourceManager.Instance.isTablet) 
        {
            iOSMouseActions (sender, eventString);
        }
        else 
        {
	        switch(eventString)
	        {
	            case "enter":
	        		        
	                if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
	                {
	                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
	                } 
	                // Hovering piece n shows its number above it and lights pieces 1..n; hovering
	                // the cancel button shows 0 and lights nothing else.
	                if (m_buttonName.transform.parent.name == "SelectButtonGroup")
	                {
	                    m_buttonNumber = int.Parse(m_buttonName.name);              
	                    m_IsRefurbish = true;
	                    m_ELASNumberPanel.SetActive(true);
	                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

	                    for (int i = 0; i < m_buttonNumber; i++) 
	                    {
	                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
	                    }
	                }
	                break;

	            case "exit":
	                if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
	                {
	                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
	                }
	                // Leaving a piece stops the number panel following and clears every lit piece.
	                if (m_buttonName.transform.parent.name == "SelectButtonGroup") 
	                {
	                    m_buttonNumber = int.Parse(m_buttonName.name);
	                    m_IsRefurbish = false;
	                    m_ELASNumberPanel.SetActive(false);
	                    m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
	                    for (int i = 0; i < m_SelectTargetIst.Count; i++) 
	                    {
	                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
	                    }
	                }
	                break;
	            case "down":
	                // Clicking a target button commits immediately: input locks and HideBtn runs
	                // after 0.3 s.
	                if (m_buttonName.transform.parent.name == "TargetButtonGroup")
	                {
	                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
	                    m_duringAnimation = true;//Judgment the main animation start
	                    Invoke("HideBtn",0.3f);//Waiting for a little bit of time and then hide the extra button
	                }
	                // Clicking piece n commits n: the panel fades out, the cancel button hides,
	                // pieces 1..n switch from Idle to Enter, and pieces after n shrink away.
	                if (m_buttonName.transform.parent.name == "SelectButtonGroup")
	                {
	                    m_buttonNumber = int.Parse(m_buttonName.name);
	                    RefurbishNumPanel(m_buttonNumber);
	                    m_ELASNumberPanel.SetActive(true);
	                    iTween.ColorTo(m_ELASNumberPanel,iTween.Hash("a",0,"time",0.5f));
	                    m_ELASCancelButton.SetActive(false);
	                    for (int i = 0; i < m_buttonNumber; i++) 
	                    {
	                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
	                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
	                    }
	                    m_duringAnimation = true;//Judgment the main animation start
	                    HideUnnecessaryTarget();

	                    if(m_buttonNumber == 0)
	                    {
	                        iTween.ColorTo(m_ELASelectTargetPanel,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_ELASelectTargetPanel,"oncompletetarget",gameObject));
	                        ErrorDropOut(m_CurrentType[m_currentTest]);
	                    }
	                    else
	                    {
	                        HideSelectTargetPanelAndMoveTarget();
	                    }
	                }
	                break;
	        }
        }     
    }
        
    /// <summary>
    /// Shrinks pieces from index m_buttonNumber onward to zero and then deactivates them through
    /// Hide; choosing 4 removes pieces "5" to "10".
    /// </summary>
    void HideUnnecessaryTarget()
    {
        for(int i = m_buttonNumber;i < m_SelectTargetIst.Count;i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i],iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","Hide","oncompleteparams",m_SelectTargetIst[i],"oncompletetarget",gameObject));
        }
    }

    /// <summary>
    /// Shrinks every target button except the clicked one; the clicked one loses its outline and,
    /// if off centre, waits 1 s and glides to x = 0 before MoveCurrentNumberButton runs.
    /// </summary>
    void HideBtn()
    {
        for(int i = 0;i < m_TargetButtonIst.Count;i++)
        {
            if(m_TargetButtonIst[i] != m_buttonName)
            {
                iTween.ScaleTo(m_TargetButtonIst[i],iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","Hide","oncompleteparams",m_TargetButtonIst[i],"oncompletetarget",gameObject));
            }
            else
            {
                m_CurrentClickTarget = m_TargetButtonIst[i];
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                // The middle of the three buttons already sits at x = 0 and goes straight on.
                if(m_CurrentClickTarget.transform.position.x != 0)
                {
                    iTween.MoveTo(m_CurrentClickTarget,iTween.Hash("x",0,"speed",6,"delay",1,"easeType",iTween.EaseType.linear,"oncomplete","MoveCurrentNumberButton","oncompleteparams",m_CurrentClickTarget,"oncompletetarget",gameObject));
                }
                else
                {
                    MoveCurrentNumberButton(m_CurrentClickTarget);
                }
            }
        }
    }
    
    /// <summary>
    /// Callback for iTween oncomplete handlers and the fade chains; deactivates the object passed
    /// as oncompleteparams.
    /// </summary>
    void Hide(GameObject I)
    {
        I.SetActive(false);
    }

    /// <summary>
    /// Fades the clicked button's Idle sprite over 0.5 s after 0.5 s, then hides it; the 1 s Invoke
    /// starts the next step as that fade ends.
    /// </summary>
    void MoveCurrentNumberButton(GameObject I)
    {
        iTween.ColorTo(I.transform.Find("Idle").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",0.5f,"oncomplete","Hide","oncompleteparams",I.transform.Find("Idle").gameObject,"oncompletetarget",gameObject));
        Invoke("HideSelectTargetPanelAndMoveTarget",1);
    }

    /// <summary>
    /// Starts judging: fades the select panel, fixes the shape and piece count for levels 1 and 3,
    /// splits pieces into right and error, and one second later moves the right ones onto the
    /// shape.
    /// </summary>
    void HideSelectTargetPanelAndMoveTarget()
    {
        iTween.ColorTo(m_ELASelectTargetPanel,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_ELASelectTargetPanel,"oncompletetarget",gameObject));
        if(m_currentLevel == 1 || m_currentLevel == 3)
        {
            // In levels 1 and 3 the judged shape is the copy inside the clicked button, and every
            // piece in the row counts as chosen.
            m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
            ErgodicTargetDot(m_ELASTargetObject,m_CurrentType[m_currentTest]);
            m_buttonNumber = m_SelectTargetIst.Count;
        }

        // A shape with 5 target dots gives m_FinalTarget 2, selecting m_SideLong[2] and angle
        // template 2.
        m_FinalTarget = m_AllTargetDotIst.Count - m_IndexOffset;

        if(m_CurrentType[m_currentTest] == 1)
        {
            // Angle pieces receive their markers now; the markers' "Target" parent is shown later
            // by ShowRelativelyTargetAngle.
            InitAngle(m_FinalTarget,m_buttonNumber,m_SelectTargetIst);
        }

        Distinguish_Right_Error_Dot();
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }

    /// <summary>
    /// Piece i is right when i is below the target-dot count; with 5 dots and 7 pieces chosen,
    /// pieces "1"-"5" are right and "6"-"7" are errors, with 3 chosen all three are right.
    /// </summary>
    void Distinguish_Right_Error_Dot()
    {
        if(m_buttonNumber <= m_AllTargetDotIst.Count)
        {
            for(int i = 0;i < m_buttonNumber;i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
        else
        {
            for(int i = 0;i < m_AllTargetDotIst.Count;i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }

            for(int i = m_AllTargetDotIst.Count;i < m_buttonNumber;i++)
            {
                m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
    }

    /// <summary>
    /// Waits one second after the split before the pieces start moving.
    /// </summary>
    IEnumerator MoveToTargetRelativelyTargetDot()
    {
        yield return new WaitForSeconds(1);
        MoveRightTargetList(m_RightTargetIst,m_AllTargetDotIst,m_CurrentType[m_currentTest]);
    }

    /// <summary>
    /// Moves and turns piece i onto dot i over 1 s with a 0.5 + 0.1i s delay; only the last piece's
    /// move, which finishes latest, starts the next step.
    /// </summary>
    void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst,int StateType)
    {
        for(int i = 0;i < Ist.Count;i++)
        {
            if(i == (Ist.Count-1))
            {
                if(StateType == 0)
                {
                    iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear,"oncomplete","ShowRelativelyTargetSide","oncompletetarget",gameObject));
                }
                else if(StateType == 1)
                {
                    iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear,"oncomplete","ShowRelativelyTargetAngle","oncompletetarget",gameObject));
                }
            }
            else
            {
                iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear));
            }
            iTween.RotateTo(Ist[i],iTween.Hash("rotation",targetIst[i].transform.eulerAngles,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Stretches every right side piece's Enter sprite to m_SideLong[m_FinalTarget] in y; the last
    /// piece's stretch starts the close-dot move.
    /// </summary>
    void ShowRelativelyTargetSide()
    {
        for(int i = 0;i < m_RightTargetIst.Count;i++)
        {
            if(i == (m_RightTargetIst.Count-1))
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("y",m_SideLong[m_FinalTarget],"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","MoveToTargetRelativelyCloseDot","oncompletetarget",gameObject));
            }
            else
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("y",m_SideLong[m_FinalTarget],"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Fades out each right piece's Enter sprite while showing its "Target" child and fading it in
    /// from alpha 0; the last fade starts the close-dot move.
    /// </summary>
    void ShowRelativelyTargetAngle()
    {
        for(int i = 0;i < m_RightTargetIst.Count;i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("a",0,"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear));
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);

            if(i == (m_RightTargetIst.Count-1))
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,iTween.Hash("a",0,"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","MoveToTargetRelativelyCloseDot","oncompletetarget",gameObject));
            }
            else
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,iTween.Hash("a",0,"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Moves and turns right piece i onto close dot i in 0.5 s; the last move calls TargetJudge
    /// with the current type.
    /// </summary>
    void MoveToTargetRelativelyCloseDot()
    {
        for(int i = 0;i < m_RightTargetIst.Count;i++)
        {
            if(i == (m_RightTargetIst.Count-1))
            {
                iTween.MoveTo(m_RightTargetIst[i],iTween.Hash("position",m_AllCloseDotIst[i].transform.position,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear,"oncomplete","TargetJudge","oncompleteparams",m_CurrentType[m_currentTest],"oncompletetarget",gameObject));
            }
            else
            {
                iTween.MoveTo(m_RightTargetIst[i],iTween.Hash("position",m_AllCloseDotIst[i].transform.position,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear));
            }
            iTween.RotateTo(m_RightTargetIst[i],iTween.Hash("rotation",m_AllCloseDotIst[i].transform.eulerAngles,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Equal counts mean the shape is closed: its Target and Fill are shown and fade in while its
    /// Rim and the pieces fade out, and ErrorJudge follows at 3.5 s, after the Fill fade (2 s delay
    /// plus 1 s) ends. Fewer right pieces flash red, then drop.
    /// </summary>
    void TargetJudge(int StateType)
    {
        if(m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",0.5f));

            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject,iTween.Hash("a",0,"time",1,"delay",2,"easeType",iTween.EaseType.linear));

            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",1,"oncompete","Hide","oncompleteparams",m_ELASTargetObject.transform.Find("Rim").gameObject,"oncompletetarget",gameObject));

            for(int i = 0;i < m_RightTargetIst.Count;i++)
            {
                iTween.ColorTo(m_RightTargetIst[i],iTween.Hash("a",0,"time",0.5f,"delay",1,"oncompete","Hide","oncompleteparams",m_RightTargetIst[i],"oncompletetarget",gameObject));
            }

            Invoke("ErrorJudge",3.5f);
        }
        else if(m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            if(StateType == 0)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst,"Enter",0.25f));
            }
            else if(StateType == 1)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst,"Target/AngleTarget",0.25f));  
            }
        }
    }

    /// <summary>
    /// Closed shape with leftover pieces: the extras flash and drop, failing the test. No
    /// leftovers: the test passes.
    /// </summary>
    void ErrorJudge()
    {
        if(m_ErrorTargetIst.Count > 0)
        {
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst,"Enter",0.25f));
        }
        else
        {
            m_currentTestIsCorrect = true;
            InvokeFinish();
        }
    }

    /// <summary>
    /// Flashes the sprite at Path on every piece: error colour after 1.5 s, then the change colour
    /// and the error colour again at FlickerTime steps, so with 0.25 s the drop-out starts 2.25 s
    /// in.
    /// </summary>
    IEnumerator ErrorFlicker(List<GameObject> Ist,string Path,float FlickerTime)
    {
        yield return new WaitForSeconds(1.5f);//First time change the color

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
    /// Fails the test and drops the failing objects to the ground; the last tween's oncomplete
    /// calls InvokeFinish. Also places m_ErrorGoalDot, where FailedEffect shows the beacon.
    /// </summary>
    void ErrorDropOut(int type)//In the error case, error object share the same goal
    {
        m_currentTestIsCorrect = false;

        // Too few pieces (including zero): the shape and the whole piece group fall together, the
        // error mark going to the left edge of the shape's Target sprite.
        if(m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x,0,0);
            float End_Pos = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;

            iTween.MoveTo(m_ELASTargetObject,iTween.Hash("y",End_Pos,"time",1,"delay",0.5f,"easeType",iTween.EaseType.easeInBack));
            // Moving the group, which sits at the origin, to End_Pos minus the target anchor's y
            // gives it the same drop as the shape: with the anchor at 2 and End_Pos -4, both fall
            // 6.
            iTween.MoveTo(m_SelectTargetGroup,iTween.Hash("y",End_Pos - m_TargetGoalDot.transform.position.y,"time",1,"delay",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
        }
        else
        {
            // Too many pieces: only the extras fall, each 0.1 s after the one before, and the
            // error mark goes to the first extra piece.
            if(type == 0)
            {
                m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
                // Side pieces are lowered until their centre is half the Enter sprite's height
                // above the ground's centre.
                float End_Pos = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
                for (int i = 0; i < m_ErrorTargetIst.Count; i++) 
                {
                    if(i == 0)
                    {
                        if(i == (m_ErrorTargetIst.Count-1))
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",End_Pos,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",End_Pos,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
                        }
                    }
                    else
                    {
                        if(i == (m_ErrorTargetIst.Count-1))
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",End_Pos,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",End_Pos,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
                        }
                    }
                }
            }
            else if(type == 1)
            {
                m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
                // Angle pieces use the full Enter sprite height as the offset instead of half.
                float End_Pos = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;

                for (int i = 0; i < m_ErrorTargetIst.Count; i++) 
                {
                    if(i == 0)
                    {
                        if(i == (m_ErrorTargetIst.Count-1))
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",End_Pos,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",End_Pos,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
                        }
                    }
                    else
                    {
                        if(i == (m_ErrorTargetIst.Count-1))
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",End_Pos,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",End_Pos,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
                        }
                    }
                }
            }         
        }
    }

    /// <summary>
    /// Half-second pause before Finish, used by the pass path and at the end of every drop-out.
    /// </summary>
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Shows the player and reports the outcome; only a correct test moves on to the next index, so
    /// after a failure the same test is rebuilt.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            // Progress is completed tests over m_maxTest; after the third correct test it is 3 /
            // 7, about 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;
            
            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnSuccess();
            // On failure the beacon appears at m_ErrorGoalDot, placed by ErrorDropOut.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Moves the beacon to the error position set by ErrorDropOut.
    /// </summary>
    void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    /// <summary>
    /// Destroys the shape, both groups (taking every piece and button with them) and the two
    /// panels, then empties the lists so the next build starts clean; the goal dots, ground and
    /// background stay.
    /// </summary>
    void ClearALLTarget()
    {
        if(m_ELASTargetObject != null)
        {
            Destroy(m_ELASTargetObject);
        }

        if(m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }

        if(m_TargetButtonGroup != null)
        {
            Destroy(m_TargetButtonGroup);
        }

        if(m_ELASNumberPanel != null)
        {
            Destroy(m_ELASNumberPanel);
        }

        if(m_ELASelectTargetPanel != null)
        {
            Destroy(m_ELASelectTargetPanel);
        }

        m_SelectTargetIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
        m_TargetButtonIst.Clear();
    }

    /// <summary>
    /// Resets the input lock and the tablet press before rebuilding the current test, since the
    /// animation chain leaves m_duringAnimation set.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;//Refresh Init
        m_IsSelectButtonClick = null;
        BuildSectionUI();
    }
    #endregion
}
