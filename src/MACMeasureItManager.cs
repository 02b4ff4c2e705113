/*
 * Runs a ruler-measuring mini-game over a fixed run of tests. At start it loads prefabs from the
 * section's asset bundle and lays out the scenery. It then rolls every test's unit system, ruler
 * unit, correct length and four answer choices into parallel arrays indexed by m_currentTest.
 * BuildSectionUI spawns the bridge, dotted guides, one or two rulers and the answer buttons for
 * the current test. Picking a button starts a chain of timed iTween callbacks (TextMove,
 * AfterMoveDrawLine, CorrectOffset, ShowChild, InvokeFinish, Finish) that animates the measurement
 * and reports success or failure to the status bar. NewTest destroys the per-test objects and
 * rebuilds them from the same arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Vectrosity;

/// <summary>
/// Level 0 uses one draggable answer ruler. Level 1 hides that ruler and lets the player drag a
/// second ruler labelled in a neighbouring unit, revealing the answer ruler only after a choice.
/// </summary>
public class MACMeasureItManager : SectionManager {

  #region Public data members

  #endregion Public data members

  #region Public methods

  #endregion Public methods

  #region Private data members
  /// <summary>
  /// Last object that sent a mouse event other than the iOS confirm button. After a choice it is
  /// the chosen answer button, which the animation chain moves and ClearALLTarget destroys.
  /// </summary>
  private GameObject m_buttonName;
  /// <summary>
  /// Tablet only: the button pressed by the last "down". An "up" commits a choice only while this
  /// is set, and "exit" from that same button clears it.
  /// </summary>
  private GameObject m_IsClickButton;

  /// <summary>
  /// Number of tests per run; it sizes every per-test array and is the denominator of the progress
  /// fraction in Finish.
  /// </summary>
  private int m_maxTest = 7;
  private int m_currentLevel;
  private int m_currentTest;
  /// <summary>
  /// Set in ShowChild when the chosen length equals the correct one, and read by Finish.
  /// </summary>
  private bool m_currentTestIsCorrect;
  /// <summary>
  /// True from the moment a choice is committed until NewTest; while set, MouseActions ignores all
  /// input and RedoCurrentTest does nothing.
  /// </summary>
  private bool m_duringAnimation;

  /// <summary>
  /// Per-test layout kind: 0 builds m_Ruler from the big ruler prefab and the target ruler from the
  /// small one, 1 does the opposite; level 0 only ever stores 0.
  /// </summary>
  private int[] m_LevelType;
  /// <summary>
  /// Per-test unit system, 0 or 1, rolled at random and passed to UnitType.
  /// </summary>
  private int[] m_DateType;
  /// <summary>
  /// Per-test correct length in ruler segments; the bridge gap and dotted guides are sized from it.
  /// </summary>
  private int[] m_ObjectNums;
  /// <summary>
  /// Per-test index into that test's unit-name list, giving the unit shown on m_Ruler and on the
  /// buttons.
  /// </summary>
  private int[] m_RulerUnits;
  private int[] m_TargetRulerUnits;
  /// <summary>
  /// Per-test answer choices in segments; each list ends with m_buttonMax distinct values, one of
  /// them the correct length.
  /// </summary>
  private List<int>[] m_ButtonTexts;
  private List<string>[] m_btnUnitTypeIst;

  /// <summary>
  /// Scratch rolls for the reroll loops that keep consecutive tests from repeating a value.
  /// </summary>
  private int m_ObjectNumsTemp;
  private int m_RulerUnitsTemp;

  /// <summary>
  /// Width and height of one big-ruler segment, measured once from the prefab and used to stack
  /// rows vertically.
  /// </summary>
  private float m_targetborderX;
  private float m_targetborderY;
  /// <summary>
  /// Length in segments that the player picked, parsed back from the chosen button's label.
  /// </summary>
  private int m_selectedNum = 0;
  private int m_buttonMax = 4;

  /// <summary>
  /// Height of the water strip's bottom sprite; the bridge and end dot are placed relative to it.
  /// </summary>
  private float m_BGWaterHigh;
  /// <summary>
  /// Segment count of the big ruler prefab, the upper bound for correct lengths.
  /// </summary>
  private int m_maxResult;

  /// <summary>
  /// Child dots of the current m_Ruler; the measuring line is drawn between them.
  /// </summary>
  private GameObject m_LineStartDot;
  private GameObject m_LineEndDot;

  //Prifabs
  private GameObject m_BGWaterPrefab;
  private GameObject m_BigRulerPrefab;
  private GameObject m_SmallRulerPrefab;
  private GameObject m_FunctionGotPrefab;
  private GameObject m_ArchBridgePrefab;
  private GameObject m_RulerButtonPrefab;
  private GameObject m_DottedLinePrefab;


  private GameObject m_BGWater;
  private GameObject m_FunctionGot;
  private GameObject m_Button;
  private GameObject m_DottedLine;
  private GameObject m_DottedLineLeft;
  private GameObject m_DottedLineRight;
  private GameObject m_ArchBridge;
  private GameObject m_ArchBridgeLeft;
  private GameObject m_ArchBridgeRight;

  private GameObject m_Ruler;
  private GameObject m_RulerBackGround;
  private GameObject m_RulerChild;
  private GameObject m_TargetRuler;
  private GameObject m_TargetRulerBackGround;
  private GameObject m_TargetRulerChild;

  private GameObject m_RulerGroup;
  private GameObject m_RulerExcessGroup;
  private GameObject m_TargetRulerGroup;
  private GameObject m_ButtonGroup;

  private List<GameObject> m_TargetRulerChildIst = new List<GameObject>();
  private List<GameObject> m_RulerChildIst = new List<GameObject>();
  private List<GameObject> m_buttonIst = new List<GameObject>();

  /// <summary>
  /// Marker objects inside m_FunctionGot whose positions, set per level in InitPritAndAllDot,
  /// anchor the rulers, buttons and the final resting row.
  /// </summary>
  private GameObject m_EndGoalDot;
  private GameObject m_RulerGoalDot;
  private GameObject m_SecondRulerGoalDot;
  private GameObject m_ButtonGoalDot;

  /// <summary>
  /// Prefab picked for the current test's rulers, held only until Instantiate.
  /// </summary>
  private GameObject TempInitRuler;
  private GameObject TempInitTargetRuler;

  /// <summary>
  /// Measuring-line state: m_linePos is reused as the two-point list, m_listLines records lines
  /// still to destroy, and m_IsLine makes Update redraw the line every frame.
  /// </summary>
  private VectorLine m_line;
  private List<VectorLine> m_listLines = new List<VectorLine>();
  private List<Vector2> m_linePos = new List<Vector2>() {Vector2.zero, Vector2.zero};
  private bool m_IsLine = false;

  private GameObject m_BackGroundPrefab;
  private GameObject m_BackGround;
  private GameObject m_BackGroundTop;

  #endregion Private data members

  #region Private methods
  private static Dictionary<string, int> cql = new Dictionary<string, int>();
  private static Dictionary<string, int> cqm = new Dictionary<string, int>();

  #endregion Private methods

  #region MonoBehaviour methods
  private void Start()
  {
    #region Important! Always make this call in the very first line of your section manager.
    // Realize the canvases (base and particle canvas) in this specific section.
    BuildCommonUI();
    #endregion
    // m_currentTest is zeroed only here; NewTest leaves it alone, so a redo rebuilds the same
    // test.
    m_currentTest = 0;

    #region Load prefabs, bg, audio from the asset bundle
    // Prefabs must be loaded before InitAllfont patches them and InitBackGround instantiates them.
    LoadAssetBundle();
    #endregion
    InitAllfont();
    // InitBackGround must run before InitGameVariables, because it measures m_maxResult, the bound
    // for generated lengths.
    InitBackGround();
    #region Initialize game variables
    InitGameVariables();
    #endregion

    // Start with the first test in the section.
    BuildSectionUI();
  }//End of Start()

  private void Update()
  {
    // While the section isn't blocked: redraw the measuring line if an answer is being animated,
    // then clamp the draggable ruler's x.
    if(!p_blocked)
    {
      if(m_IsLine)
      {
        SetLine(m_LineStartDot, m_LineEndDot);
      }
      RulerClamp();
    }
  }//End of Update()

  #endregion MonoBehaviour methods

  #region Helper methods
  protected override void LoadAssetBundle()
  {
    m_ArchBridgePrefab = p_assetBundle.LoadAsset<GameObject>("MACMeasureItManagerArchBridge");
    m_BGWaterPrefab = p_assetBundle.LoadAsset<GameObject>("MACMeasureItManagerBGWater");
    m_BigRulerPrefab = p_assetBundle.LoadAsset<GameObject>("MACMeasureItManagerBigRuler");
    m_SmallRulerPrefab = p_assetBundle.LoadAsset<GameObject>("MACMeasureItManagerSmallRuler");
    m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MACMeasureItManagerFunctionGot");
    m_RulerButtonPrefab = p_assetBundle.LoadAsset<GameObject>("MACMeasureItManagerRulerButton");
    m_DottedLinePrefab = p_assetBundle.LoadAsset<GameObject>("MACMeasureItManagerDottedLine");
    //Main Background
    m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_041502");
  }

  /// <summary>
  /// Writes the default font and its material into the loaded prefab assets rather than into
  /// instances, so every later Instantiate of the button or rulers inherits them. A TextMesh needs
  /// both the font and the font's material to render its glyphs.
  /// </summary>
  private void InitAllfont()
  {
    m_RulerButtonPrefab.transform.Find("Length").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
    m_RulerButtonPrefab.transform.Find("Length").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    m_RulerButtonPrefab.transform.Find("Unit").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
    m_RulerButtonPrefab.transform.Find("Unit").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

    m_BigRulerPrefab.transform.Find("StartDotText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
    m_BigRulerPrefab.transform.Find("StartDotText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    m_SmallRulerPrefab.transform.Find("StartDotText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
    m_SmallRulerPrefab.transform.Find("StartDotText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

  }

  #region BackGround
  /// <summary>
  /// Reuses the scene object named Background, swapping in the prefab's sprite at sorting order 0.
  /// If the prefab has a Top child, a separate overlay sprite is created at sorting order 90, above
  /// the game sprites. It is parented to the background with its top edge at local y 6, so a 0.5
  /// extent puts its centre at 5.5.
  /// </summary>
  private void ChangeBackGround(GameObject BG)
  {
    m_BackGround = GameObject.Find("Background");
    m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
    m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
    if (BG.transform.Find("Top") != null)
    {
      m_BackGroundTop = new GameObject("BackgroundTop");
      m_BackGroundTop.AddComponent<SpriteRenderer>();
      m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
      m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
      m_BackGroundTop.transform.parent = m_BackGround.transform;
      m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
    }
    else
    {
      Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
    }
  }
  #endregion

  /// <summary>
  /// Builds the scenery that survives every NewTest and derives the shared measurements. BGHigh
  /// acts as the scene's half-height: the status bar's top edge goes to y 6 and the water to y -6.
  /// </summary>
  private void InitBackGround()
  {
    float BGHigh = 6f;
    ChangeBackGround(m_BackGroundPrefab);

    // Subtracting the extent aligns the bar's top edge, not its centre, with y 6; an extent of 0.4
    // gives y 5.6.
    p_statusBar.transform.position = new Vector3(0, BGHigh - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

    m_BGWater = Instantiate(m_BGWaterPrefab);
    // Later layout treats -6 plus this height as the water surface.
    m_BGWaterHigh = m_BGWater.transform.Find("Buttom").GetComponent<SpriteRenderer>().bounds.size.y;
    m_BGWater.name = "BGWater";
    m_BGWater.transform.position = new Vector3(0, -BGHigh, 0);

    // This position is provisional; InitArchBridge repositions the bridge for each test.
    m_ArchBridge = Instantiate(m_ArchBridgePrefab);
    m_ArchBridge.name = "ArchBridge";
    m_ArchBridge.transform.position = new Vector3(0, m_BGWaterHigh, 0);
    m_ArchBridgeLeft = m_ArchBridge.transform.Find("Left").gameObject;
    m_ArchBridgeRight = m_ArchBridge.transform.Find("Right").gameObject;

    m_FunctionGot = Instantiate(m_FunctionGotPrefab);
    m_FunctionGot.name = "FunctionGot";
    m_FunctionGot.transform.position = Vector3.zero;

    // Segment sizes are read from the first child of the big ruler prefab only, so the layout
    // assumes all segments share that size.
    m_targetborderX = m_BigRulerPrefab.transform.Find("RulerChild/1").GetComponent<SpriteRenderer>().bounds.size.x;
    m_targetborderY = m_BigRulerPrefab.transform.Find("RulerChild/1").GetComponent<SpriteRenderer>().bounds.size.y;

    // The child count is the longest reachable correct length: a 10-child ruler allows correct
    // lengths from 2 to 10.
    m_maxResult = m_BigRulerPrefab.transform.Find("RulerChild").childCount;
  }

  /// <summary>
  /// Initialize game varibles.
  /// </summary>
  protected override void InitGameVariables() {
    // The whole run is generated here up front; later code only indexes these arrays by
    // m_currentTest.
    m_currentLevel = GameController.Instance.currentLevel;

    m_LevelType = new int[m_maxTest];
    m_DateType = new int[m_maxTest];
    m_btnUnitTypeIst = new List<string>[m_maxTest];

    m_RulerUnits = new int[m_maxTest];
    m_ObjectNums = new int[m_maxTest];
    m_TargetRulerUnits = new int[m_maxTest];

    m_ButtonTexts = new List<int>[m_maxTest];

    bool IsDifferent = false;
    bool IsDifferent2 = false;

    for (int i = 0; i < m_maxTest; i++)
    {
      /*"当前关卡：第一关("0")：有尺找物体、第二关("1")：有物体填尺"; */
      if (m_currentLevel == 0)
      {
        m_LevelType[i] = 0;
      }else if (m_currentLevel == 1)
      {
        // With m_maxTest at 7, 7 / 2 is 3, so tests 0 to 2 get type 0 and tests 3 to 6 get type 1.
        bool Type = i < m_maxTest / 2 ? true : false;
        if (Type)
        {
          m_LevelType[i] = 0;
        }
        else
        {
          m_LevelType[i] = 1;
        }
      }
      ////----------------------做题部分-----------------------////

      #region 设置每道题的数据
      //设置每道题的单位制      米制(0)    英制(1)
      m_DateType[i] = UnityEngine.Random.Range(0, 2);
      // Filled with four unit names; m_RulerUnits indexes into this list.
      m_btnUnitTypeIst[i] = new List<string>();
      UnitType(m_btnUnitTypeIst[i], m_DateType[i]);

      //设置每道题的尺子单位
      IsDifferent = true;
      // Rerolls until the unit index differs from the previous test's; the first test keeps its
      // first roll. Level 1 narrows the range so InitTargetRuler's neighbouring unit exists: type
      // 0 rolls 1 to 3, so index minus one is valid, and type 1 rolls 0 to 2, so index plus one is
      // valid.
      while (IsDifferent)
      {
        if (m_currentLevel == 0)
        {
          m_RulerUnitsTemp = UnityEngine.Random.Range(0, m_btnUnitTypeIst[i].Count);
        }else if (m_currentLevel == 1)
        {
          if (m_LevelType[i] == 0)
          {
            m_RulerUnitsTemp = UnityEngine.Random.Range(1, m_btnUnitTypeIst[i].Count);
          }
          else if (m_LevelType[i] == 1)
          {
            m_RulerUnitsTemp = UnityEngine.Random.Range(0, m_btnUnitTypeIst[i].Count - 1);
          }
        }
        if (i == 0)
        {
          m_RulerUnits[i] = m_RulerUnitsTemp;
          IsDifferent = false;
        }
        else if (i > 0)
        {
          if (m_RulerUnits[i - 1] != m_RulerUnitsTemp)
          {
            m_RulerUnits[i] = m_RulerUnitsTemp;
            IsDifferent = false;
          }
        }
      }

      //设置每道题的尺子值
      IsDifferent = true;
      // The int overload of Random.Range excludes its upper bound, so the +1 makes m_maxResult
      // itself reachable. Lengths run from 2 to m_maxResult and never repeat back to back.
      while (IsDifferent)
      {
        m_ObjectNumsTemp = UnityEngine.Random.Range(2, m_maxResult + 1);
        if (i == 0)
        {
          m_ObjectNums[i] = m_ObjectNumsTemp;
          IsDifferent = false;
        }
        else if (i > 0)
        {
          if (m_ObjectNums[i - 1] != m_ObjectNumsTemp)
          {
            m_ObjectNums[i] = m_ObjectNumsTemp;
            IsDifferent = false;
          }
        }
      }

      //设置每道题的按钮选项
      m_ButtonTexts[i] = new List<int>();

      // Draws distinct choices from 2 to m_maxResult - 1 until m_buttonMax are collected. The loop
      // only ends if that range holds at least four values, so m_maxResult must be 6 or more.
      while (m_ButtonTexts[i].Count < m_buttonMax)
      {
        int randomText = UnityEngine.Random.Range(2, m_maxResult);
        if (m_ButtonTexts[i].Count == 0)
        {
          m_ButtonTexts[i].Add(randomText);
        }
        else if (m_ButtonTexts[i].Count > 0)
        {
          IsDifferent2 = false;
          // Linear duplicate check; IsDifferent2 true means the roll is already taken and is
          // dropped.
          for (int b = 0; b < m_ButtonTexts[i].Count; b++)
          {
            if (randomText == m_ButtonTexts[i][b])
            {
              IsDifferent2 = true;
            }
          }
          if (!IsDifferent2)
          {
            m_ButtonTexts[i].Add(randomText);
          }
        }
      }

      // Guarantees the correct length is offered. If it is missing, a random slot is overwritten.
      // Since the value was absent, no duplicate can appear: choices 3, 5, 6, 8 with answer 10 may
      // become 3, 10, 6, 8.
      bool IsUncludeRulerNumber = false;
      for (int q = 0; q < m_ButtonTexts[i].Count; q++)
      {
        if (m_ObjectNums[i] == m_ButtonTexts[i][q])
        {
          IsUncludeRulerNumber = true;
        }
      }
      if (!IsUncludeRulerNumber)
      {
        int index = UnityEngine.Random.Range(0, m_buttonMax);
        m_ButtonTexts[i][index] = m_ObjectNums[i];
      }
      #endregion
    }
  }

  /// <summary>
  /// Appends the four unit names of the chosen system, smallest first, each a tenth of the next.
  /// This order matters: InitTargetRuler labels with index ±1 and InitButtonUnit scales labels by
  /// ten. A type other than 0 or 1 leaves the list empty.
  /// </summary>
  private void UnitType(List<string> Ist, int Type)
  {
    if (Type == 0)
    {
      Ist.Add("毫米");
      Ist.Add("厘米");
      Ist.Add("分米");
      Ist.Add("米");
    }
    else if (Type == 1)
    {
      Ist.Add("分");
      Ist.Add("寸");
      Ist.Add("尺");
      Ist.Add("丈");
    }
  }

  /// <summary>
  /// While m_currentTest is 0 the four marker dots are looked up; every build then repositions them
  /// for the level. m_FunctionGot is never destroyed by ClearALLTarget, so the cached references
  /// stay valid. Level 1 raises the end dot to 1.5 segment heights above the water instead of 0.5,
  /// leaving room for the target row that ShowTargetChild places one segment below it.
  /// </summary>
  private void InitPritAndAllDot()
  {
    if (m_currentTest == 0)
    {
      m_EndGoalDot = m_FunctionGot.transform.Find("EndGoalDot").gameObject;
      m_RulerGoalDot = m_FunctionGot.transform.Find("RulerGoalDot").gameObject;
      m_SecondRulerGoalDot = m_FunctionGot.transform.Find("SecondRulerGoalDot").gameObject;
      m_ButtonGoalDot = m_FunctionGot.transform.Find("ButtonGoalDot").gameObject;
    }
    if (m_currentLevel == 0)
    {
      m_RulerGoalDot.transform.position = new Vector3(0, -1.5f, 0);
      m_EndGoalDot.transform.position = new Vector3(0, -6f + m_BGWaterHigh + 0.5f * m_targetborderY, 0);
      m_ButtonGoalDot.transform.position = new Vector3(0, 3f, 0);
    }
    else if (m_currentLevel == 1)
    {

      m_RulerGoalDot.transform.position = new Vector3(0, 0.5f, 0);
      m_SecondRulerGoalDot.transform.position = new Vector3(0, -1f, 0);
      m_EndGoalDot.transform.position = new Vector3(0, -6f + m_BGWaterHigh + 1.5f * m_targetborderY, 0);
      m_ButtonGoalDot.transform.position = new Vector3(0, 3.5f, 0);
    }
  }

  /// <summary>
  /// Build the UI (sprites, animation, etc.) for the section based on the initialized game
  /// variables.
  /// </summary>
  protected override void BuildSectionUI()
  {
    //桥定位
    InitArchBridge(m_ArchBridge);
    //player定位
    InitPlayer();
    //各个点初始化及定位
    InitPritAndAllDot();
    //容器初始化
    InitGroup();
    //初始化虚线
    InitDottedLine();
    //初始化尺子以及定位
    if (m_currentLevel == 0)
    {
      // The order above matters: the dots must be positioned before InitGroup copies them, and the
      // bridge before InitDottedLine is offset from it. Level 0 builds a single draggable ruler.
      InitRuler(true);
    }
    else if (m_currentLevel == 1)
    {
      // Level 1: the answer ruler is built without the drag component and hidden until ShowRuler;
      // the player drags the target ruler instead.
      InitRuler(false);
      m_Ruler.SetActive(false);
      InitTargetRuler();
    }
    //初始化按钮以及定位
    InitButton();
  }

  /// <summary>
  /// Sets the bridge on the water surface (y -6 plus the water height), one segment lower in level
  /// 0. Its two halves open symmetrically so the gap equals the correct length in world units: a
  /// length of 5 puts them at local x -2.5 and 2.5.
  /// </summary>
  private void InitArchBridge(GameObject Bridge)
  {
    if (m_currentLevel == 0)
    {
      Bridge.transform.position = new Vector3(0, -6f + m_BGWaterHigh - m_targetborderY, 0);
    }
    else if (m_currentLevel == 1)
    {
      Bridge.transform.position = new Vector3(0, -6f + m_BGWaterHigh, 0);
    }
    float X = m_ObjectNums[m_currentTest] / 2f;
    m_ArchBridgeLeft.transform.localPosition = new Vector3(-X, 0, 0);
    m_ArchBridgeRight.transform.localPosition = new Vector3(X, 0, 0);
  }

  /// <summary>
  /// Initialize player.
  /// </summary>
  private void InitPlayer(){
    p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
    p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
    p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

    // Hidden until Finish shows it. It is placed at x -8, resting on the top of the left bridge
    // half by its own half-height.
    p_player.gameObject.SetActive(false);
    p_player.GetComponent<SpriteRenderer>().sortingOrder = 15;
    p_player.transform.position = new Vector3(-8, m_ArchBridge.transform.Find("Left").GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
  }

  /// <summary>
  /// Creates the empty per-test parents that ShowChild and ShowTargetChild fill with ruler
  /// segments. Each starts at its ruler's anchor; reparenting through transform.parent keeps world
  /// positions, so segments stay put until a group is tweened. ClearALLTarget destroys all of them.
  /// </summary>
  private void InitGroup()
  {
    m_RulerGroup = new GameObject("RulerGroup");
    m_RulerGroup.transform.position = m_RulerGoalDot.transform.position;

    m_RulerExcessGroup = new GameObject("RulerExcessGroup");
    m_RulerExcessGroup.transform.position = m_RulerGoalDot.transform.position;

    m_TargetRulerGroup = new GameObject("TragetRulerGroup");
    m_TargetRulerGroup.transform.position = m_SecondRulerGoalDot.transform.position;

    m_ButtonGroup = new GameObject("ButtonGroup");
    m_ButtonGroup.transform.position = Vector3.zero;
  }

  private void InitDottedLine()
  {
    // The guides sit 2.2 above the bridge and spread by the same half-length as the bridge halves,
    // so their x marks both ends of the correct length. FailedEffect and CorrectOffset read those
    // positions.
    m_DottedLine = Instantiate(m_DottedLinePrefab);
    m_DottedLine.name = "DottedLine";
    m_DottedLine.transform.position = m_ArchBridge.transform.position + new Vector3(0, 2.2f, 0);
    m_DottedLineLeft = m_DottedLine.transform.Find("Left").gameObject;
    m_DottedLineRight = m_DottedLine.transform.Find("Right").gameObject;

    float X = m_ObjectNums[m_currentTest] / 2f;
    m_DottedLineLeft.transform.localPosition = new Vector3(-X, 0, 0);
    m_DottedLineRight.transform.localPosition = new Vector3(X, 0, 0);
  }

  /// <summary>
  /// Builds the answer ruler at a random x between -3 and 3 on the ruler anchor's row, using the
  /// big prefab for type 0 and the small one for type 1.
  /// </summary>
  private void InitRuler(bool IsMove)
  {
    if (m_LevelType[m_currentTest] == 0)
    {
      TempInitRuler = m_BigRulerPrefab;
    }
    else if (m_LevelType[m_currentTest] == 1)
    {
      TempInitRuler = m_SmallRulerPrefab;
    }
    m_Ruler = Instantiate(TempInitRuler);
    m_Ruler.transform.position = new Vector3(UnityEngine.Random.Range(-3f, 3f), m_RulerGoalDot.transform.position.y, 0);
    // Only draggable rulers get the drag component, with vertical limits 0.6 below and above the
    // spawn height.
    if (IsMove)
    {
      string s;
      // When loadFromAssembly is set, the component type is looked up by name in an assembly
      // loaded from raw bytes stored in the bundle under the current unit's name, rather than
      // taken from the compiled-in class.
      if(ResourceManager.Instance.loadFromAssembly)
      {
        s = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade] [GameController.Instance.currentUnit].unitName;
        TextAsset t = p_assetBundle.LoadAsset<TextAsset>(s);
        System.Reflection.Assembly assembly = System.Reflection.Assembly.Load (t.bytes);
        m_Ruler.AddComponent (assembly.GetType("MACMeasureIt_MouseMove"));
      }
      else
      {
        m_Ruler.AddComponent<MACMeasureIt_MouseMove>();
      }
      m_Ruler.GetComponent<MACMeasureIt_MouseMove>().Min = m_Ruler.transform.position.y - 0.6f;
      m_Ruler.GetComponent<MACMeasureIt_MouseMove>().Max = m_Ruler.transform.position.y + 0.6f;
    }
    m_RulerChild = m_Ruler.transform.Find("RulerChild").gameObject;
    m_RulerChild.transform.localPosition = Vector3.zero;
    //遍历将所有子物体存入列表
    foreach (Transform child in m_RulerChild.transform)
    {
      m_RulerChildIst.Add(child.gameObject);
    }

    m_RulerBackGround = m_Ruler.transform.Find("RulerBackGround").gameObject;
    m_RulerBackGround.transform.localPosition = Vector3.zero;


    m_LineStartDot = m_Ruler.transform.Find("LineStartDot").gameObject;
    m_LineEndDot = m_Ruler.transform.Find("LineEndDot").gameObject;

    // Labels the ruler's start with this test's unit name.
    m_Ruler.transform.Find("StartDotText").GetComponent<TextMesh>().text = m_btnUnitTypeIst[m_currentTest] [m_RulerUnits[m_currentTest]];

  }

  /// <summary>
  /// Level 1 only: builds the draggable ruler of the other size, labelled in the neighbouring unit.
  /// When the answer ruler is big (type 0) the target is small and one unit smaller; otherwise it
  /// is big and one unit larger. Both indices stay in range because InitGameVariables restricted
  /// m_RulerUnits per type.
  /// </summary>
  private void InitTargetRuler()
  {
    if (m_LevelType[m_currentTest] == 0)
    {
      TempInitTargetRuler = m_SmallRulerPrefab;
    }
    else if (m_LevelType[m_currentTest] == 1)
    {
      TempInitTargetRuler = m_BigRulerPrefab;
    }
    m_TargetRuler = Instantiate(TempInitTargetRuler);
    m_TargetRuler.transform.position = new Vector3(UnityEngine.Random.Range(-3f, 3f), m_SecondRulerGoalDot.transform.position.y, 0);
    string s;
    if(ResourceManager.Instance.loadFromAssembly)
    {
      s = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade] [GameController.Instance.currentUnit].unitName;
      TextAsset t = p_assetBundle.LoadAsset<TextAsset>(s);
      System.Reflection.Assembly assembly = System.Reflection.Assembly.Load (t.bytes);
      m_TargetRuler.AddComponent (assembly.GetType("MACMeasureIt_MouseMove"));
    }
    else
    {
      m_TargetRuler.AddComponent<MACMeasureIt_MouseMove>();
    }
    m_TargetRuler.GetComponent<MACMeasureIt_MouseMove>().Min = m_TargetRuler.transform.position.y - 0.6f;
    m_TargetRuler.GetComponent<MACMeasureIt_MouseMove>().Max = m_TargetRuler.transform.position.y + 0.6f;

    m_TargetRulerChild = m_TargetRuler.transform.Find("RulerChild").gameObject;
    m_TargetRulerChild.transform.localPosition = Vector3.zero;
    //遍历将所有子物体存入列表
    foreach (Transform child in m_TargetRulerChild.transform)
    {
      // Listed so ShowTargetChild can pull out the first m_ObjectNums segments.
      m_TargetRulerChildIst.Add(child.gameObject);
    }

    m_TargetRulerBackGround = m_TargetRuler.transform.Find("RulerBackGround").gameObject;
    m_TargetRulerBackGround.transform.localPosition = Vector3.zero;
    if (m_LevelType[m_currentTest] == 0)
    {
      m_TargetRuler.transform.Find("StartDotText").GetComponent<TextMesh>().text = m_btnUnitTypeIst[m_currentTest] [m_RulerUnits[m_currentTest] - 1];
    }
    else if (m_LevelType[m_currentTest] == 1)
    {
      m_TargetRuler.transform.Find("StartDotText").GetComponent<TextMesh>().text = m_btnUnitTypeIst[m_currentTest] [m_RulerUnits[m_currentTest] + 1];
    }
  }

  /// <summary>
  /// Spawns m_buttonMax buttons at the button anchor, then spreads them 3.5 apart horizontally.
  /// ButtonGroup sits at the origin, so local and world x agree: four buttons at x 0 end at -5.25,
  /// -1.75, 1.75 and 5.25.
  /// </summary>
  private void InitButton()
  {
    for(int i = 0; i < m_buttonMax; i++)
    {
      m_Button = Instantiate(m_RulerButtonPrefab);
      // MouseActions recognises answer buttons by their parent being named ButtonGroup.
      m_Button.transform.parent = m_ButtonGroup.transform;
      m_Button.AddComponent<OnMouseAction>();
      m_Button.transform.localPosition = m_ButtonGoalDot.transform.position;

      InitButtonUnit(m_Button, i);

      m_buttonIst.Add(m_Button);
    }
    CentreArrangeTarget(m_buttonIst, 3.5f, false, 0, ArrangeType.CentreArrangeHorizontal);
  }

  /// <summary>
  /// Each button shows the answer ruler's unit and one choice. For type 1 in level 1 the number
  /// shown is ten times the segment count, and the click handlers divide by ten to recover it: a
  /// choice of 4 is shown as 40.
  /// </summary>
  private void InitButtonUnit(GameObject Button, int Index)
  {
    if(m_currentLevel == 0)
    {
      Button.transform.Find("Unit").gameObject.GetComponent<TextMesh>().text = m_btnUnitTypeIst[m_currentTest] [m_RulerUnits[m_currentTest]];
      Button.transform.Find("Length").GetComponent<TextMesh>().text = m_ButtonTexts[m_currentTest][Index].ToString();
    }else if(m_currentLevel == 1)
    {
      if(m_LevelType[m_currentTest] == 0)
      {
        Button.transform.Find("Unit").gameObject.GetComponent<TextMesh>().text = m_btnUnitTypeIst[m_currentTest] [m_RulerUnits[m_currentTest]];
        Button.transform.Find("Length").GetComponent<TextMesh>().text = m_ButtonTexts[m_currentTest][Index].ToString();
      }else if(m_LevelType[m_currentTest] == 1)
      {
        Button.transform.Find("Unit").gameObject.GetComponent<TextMesh>().text = m_btnUnitTypeIst[m_currentTest] [m_RulerUnits[m_currentTest]];
        Button.transform.Find("Length").GetComponent<TextMesh>().text = (m_ButtonTexts[m_currentTest][Index] * 10).ToString();
      }
    }
  }

  private enum ArrangeType
  {
    CentreArrangeHorizontal,
    CentreArrangeVertical,
  }
  /// <summary>
  /// Spreads objects around their shared current position with Objdistance between neighbours,
  /// either instantly or by iTween over ExecuteTime. Even counts put the two middle items half a
  /// gap to either side and step outward. Odd counts leave the middle item in place and move the
  /// rest by whole gaps. A single item is left alone, and an empty list only logs an error.
  /// </summary>
  private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, float ExecuteTime, ArrangeType arrangeType)
  {
    if (Ist.Count > 0)
    {
      switch (arrangeType)
      {
        case ArrangeType.CentreArrangeHorizontal:
          if (Ist.Count == 1)
            return;
          if (Ist.Count % 2 == 0)
          {
            float count = Objdistance / 2f;
            // Walks left from the lower middle item; count grows by one gap per step: 0.5, 1.5,
            // 2.5 gaps.
            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
            {
              if (i == Ist.Count / 2 - 1)
              {
                if (IsTween)
                {
                  iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - count, "time", ExecuteTime, "easeType", iTween.EaseType.linear));
                }
                else
                {
                  Ist[Ist.Count / 2 - 1].transform.localPosition
                      = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - count,
                                            Ist[Ist.Count / 2 - 1].transform.position.y,
                                            Ist[Ist.Count / 2 - 1].transform.position.z);
                }
                count += Objdistance;
              }
              else
              {
                if (IsTween)
                {
                  iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - count, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                }
                else
                {
                  Ist[i].transform.localPosition
                      = new Vector3(Ist[i].transform.position.x - count,
                                            Ist[i].transform.position.y,
                                            Ist[i].transform.position.z);
                }
                count += Objdistance;
              }
            }
            float count2 = Objdistance / 2f;
            // Mirror image for the right half, starting at the upper middle item.
            for (int j = Ist.Count / 2; j < Ist.Count; j++)
            {
              if (j == Ist.Count / 2)
              {
                if (IsTween)
                {
                  iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + count2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                }
                else
                {
                  Ist[Ist.Count / 2].transform.localPosition
                      = new Vector3(Ist[Ist.Count / 2].transform.position.x + count2,
                                            Ist[Ist.Count / 2].transform.position.y,
                                            Ist[Ist.Count / 2].transform.position.z);
                }
                count2 += Objdistance;
              }
              else
              {
                if (IsTween)
                {
                  iTween.MoveTo(Ist[j], iTween.Hash("x", Ist[j].transform.position.x + count2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                }
                else
                {
                  Ist[j].transform.localPosition
                      = new Vector3(Ist[j].transform.position.x + count2,
                                            Ist[j].transform.position.y,
                                            Ist[j].transform.position.z);
                }
                count2 += Objdistance;
              }
            }
          }
          else
          {
            float count = Objdistance;
            // Odd count: with 5 items, index 2 stays, indices 1 and 0 move left by 1 and 2 gaps,
            // and indices 3 and 4 move right by the same.
            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
            {
              if (IsTween)
              {
                iTween.MoveTo(Ist[i], iTween.Hash("x", base.transform.position.x - count, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
              }
              else
              {
                Ist[i].transform.localPosition
                    = new Vector3(Ist[i].transform.position.x - count,
                                          Ist[i].transform.position.y,
                                          Ist[i].transform.position.z);
              }
              count += Objdistance;
            }
            float count2 = Objdistance;
            for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++)
            {
              if (IsTween)
              {
                iTween.MoveTo(Ist[j], iTween.Hash("x", base.transform.position.x + count2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
              }
              else
              {
                Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x + count2,
                                                              Ist[j].transform.position.y,
                                                              Ist[j].transform.position.z);
              }
              count2 += Objdistance;
            }
          }
          break;
        case ArrangeType.CentreArrangeVertical:
          if (Ist.Count == 1)
            return;
          // Same scheme as the horizontal case, applied to y.
          if (Ist.Count % 2 == 0)
          {
            float count = Objdistance / 2f;
            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
            {
              if (i == Ist.Count / 2 - 1)
              {
                if (IsTween)
                {
                  iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - count, "time", ExecuteTime, "easeType", iTween.EaseType.linear));
                }
                else
                {
                  Ist[Ist.Count / 2 - 1].transform.localPosition
                                  = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
                                                        Ist[Ist.Count / 2 - 1].transform.position.y - count,
                                                        Ist[Ist.Count / 2 - 1].transform.position.z);
                }
                count += Objdistance;
              }
              else
              {
                if (IsTween)
                {
                  iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - count, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                }
                else
                {
                  Ist[i].transform.localPosition
                                  = new Vector3(Ist[i].transform.position.x,
                                                        Ist[i].transform.position.y - count,
                                                        Ist[i].transform.position.z);
                }
                count += Objdistance;
              }
            }
            float count3 = Objdistance / 2f;
            for (int j = Ist.Count / 2; j < Ist.Count; j++)
            {
              if (j == Ist.Count / 2)
              {
                if (IsTween)
                {
                  iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + count3, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                }
                else
                {
                  Ist[Ist.Count / 2].transform.localPosition
                          = new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                                Ist[Ist.Count / 2].transform.position.y + count3,
                                                Ist[Ist.Count / 2].transform.position.z);
                }
                count3 += Objdistance;
              }
              else
              {
                if (IsTween)
                {
                  iTween.MoveTo(Ist[j], iTween.Hash("y", Ist[j].transform.position.y + count3, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                }
                else
                {
                  Ist[j].transform.localPosition
                          = new Vector3(Ist[j].transform.position.x,
                                                Ist[j].transform.position.y + count3,
                                                Ist[j].transform.position.z);
                }
                count3 += Objdistance;
              }
            }
          }
          else
          {
            float count = Objdistance;
            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
            {
              if (IsTween)
              {
                iTween.MoveTo(Ist[i], iTween.Hash("y", base.transform.position.y - count, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
              }
              else
              {
                Ist[i].transform.localPosition
                                = new Vector3(Ist[i].transform.position.x,
                                                      Ist[i].transform.position.y - count,
                                                      Ist[i].transform.position.z);
              }
              count += Objdistance;
            }
            float count2 = Objdistance;
            for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++)
            {
              if (IsTween)
              {
                iTween.MoveTo(Ist[j], iTween.Hash("y", base.transform.position.y + count2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
              }
              else
              {
                Ist[j].transform.localPosition = new Vector3(Ist[j].transform.position.x,
                                                              Ist[j].transform.position.y + count2,
                                                              Ist[j].transform.position.z);
              }
              count2 += Objdistance;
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
  /// Rebuilds the measuring line on every call: earlier lines are destroyed, then a new two-point
  /// VectorLine between the dots' world x and y is drawn and recorded for the next clear. The
  /// VectorCanvas is switched to world space at sorting order 6 so the line sorts among the
  /// sprites.
  /// </summary>
  private void SetLine(GameObject startObj, GameObject targetObj)
  {
    ClearLine();
      m_linePos[0] = new Vector2(startObj.transform.position.x, startObj.transform.position.y);
      m_linePos[1] = new Vector2(targetObj.transform.position.x, targetObj.transform.position.y);
      m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.08f, LineType.Discrete, Joins.Weld);
      m_line.drawTransform = base.transform;
    m_line.color =new Color32(60,120,210,255);

      m_line.Draw();
      m_listLines.Add(m_line);
      if (GameObject.Find("VectorCanvas"))
      {
        GameObject o = GameObject.Find("VectorCanvas");
        o.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        o.GetComponent<Canvas>().sortingLayerName = "Default";
        o.GetComponent<Canvas>().sortingOrder = 6;
      }
  }

  /// <summary>
  /// Destroys the recorded lines and empties the record. It runs before every redraw and once more
  /// when the animation stops drawing.
  /// </summary>
  private void ClearLine()
  {
    for (int i = 0; i < m_listLines.Count; i++)
      VectorLine.Destroy(m_listLines);
    m_listLines.Clear();
  }

  /// <summary>
  /// Keeps the dragged ruler within ±(8 + half its background width − 2), so at least 2 units of
  /// background overlap the ±8 band. A half-width of 4 gives -10 to 10. Level 1 clamps only the
  /// target ruler, the one the player drags.
  /// </summary>
  private void RulerClamp()
  {
    if (m_currentLevel == 0)
    {
      m_Ruler.transform.position = new Vector3(Mathf.Clamp(m_Ruler.transform.position.x, -8 - m_Ruler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x + 2f, 8 + m_Ruler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x - 2f), m_Ruler.transform.position.y, 0);

    }
    else if (m_currentLevel == 1)
    {
      m_TargetRuler.transform.position = new Vector3(Mathf.Clamp(m_TargetRuler.transform.position.x, -8 - m_TargetRuler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x + 2f, 8 + m_TargetRuler.transform.Find("RulerBackGround").GetComponent<Renderer>().bounds.extents.x - 2f), m_TargetRuler.transform.position.y, 0);

    }
  }

  /// <summary>
  /// Respond to redo button click event.
  /// </summary>
  private void RedoCurrentTest() {
    // Ignored during an animation; otherwise rebuilds the same test, since m_currentTest is
    // unchanged.
    if (!m_duringAnimation) {
      ChangeiOSConfirmButton(false);
      m_currentTestIsCorrect = false;
      NewTest();
    }
  }//End of RedoCurrentTest()

  /// <summary>
  /// mouse event if it is iOS.
  /// </summary>
  private void iOSMouseActions(GameObject sender, string eventString)
  {
    // Tablet flow needs a press and release on a button. Down marks it and lights its Rim and
    // Click; exit from the marked button unmarks and unlights it; up commits only while a button
    // is still marked.
    switch (eventString)
    {
      case "enter":
        {
          break;
        }
      case "exit":
        {
          // m_buttonName was already set to the sender by MouseActions before this call.
          if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "ButtonGroup")
          {
            if (m_IsClickButton == m_buttonName)
            {
              m_IsClickButton = null;
              m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
              m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            }
          }
          break;
        }
      case "down":
        {
          if (sender == p_iOSConfirmButton)
          {
          }
          else
          {
            if (m_buttonName.transform.parent.name == "ButtonGroup")
            {
              m_IsClickButton = m_buttonName;
              m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
              m_buttonName.transform.Find("Click").gameObject.SetActive(true);
            }
          }
          break;
        }
      case "up":
        {
          if (sender != p_iOSConfirmButton)
          {
            if (m_buttonName.transform.parent.name == "ButtonGroup")
            {
              if(m_IsClickButton)
              {
                m_IsClickButton = null;
                // Commit path, matching the desktop down case: HideBtn runs after 0.1 s, input is
                // locked, and the choice is parsed from the label. Level 0 animates at once, while
                // level 1 first reveals the hidden ruler after 0.5 s.
                m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                m_buttonName.transform.Find("Click").gameObject.SetActive(true);

                Invoke("HideBtn", 0.1f);
                m_duringAnimation = true;
                if (m_LevelType[m_currentTest] == 0)
                {
                  m_selectedNum = int.Parse(m_buttonName.transform.Find("Length").gameObject.GetComponent<TextMesh>().text);
                }
                else if (m_LevelType[m_currentTest] == 1)
                {
                  m_selectedNum = int.Parse(m_buttonName.transform.Find("Length").gameObject.GetComponent<TextMesh>().text) / 10;
                }
                if (m_currentLevel == 0)
                {
                  m_Ruler.GetComponent<MACMeasureIt_MouseMove>().enabled = false;
                  TextMove();
                }
                else if (m_currentLevel == 1)
                {
                  m_TargetRuler.GetComponent<MACMeasureIt_MouseMove>().enabled = false;
                  Invoke("ShowRuler", 0.5f);
                }
              }
            }
          }
          break;
        }
    }
  }

  /// <summary>
  /// mouse event.
  /// </summary>
  protected override void MouseActions(GameObject sender, string eventString)
  {
    // Input is swallowed entirely while an answer is animating, including the base handling.
    if (m_duringAnimation)
    {
      return;
    }
    base.MouseActions(sender, eventString);

    if (p_blocked)
    {
      return;
    }

    // Redo fires on press.
    if (sender == p_redo && eventString == "down")
    {
      RedoCurrentTest();
    }
    // Other status bar controls are left to the base handler.
    if (sender.transform.parent == p_statusBar.transform)
    {
      return;
    }
    // The confirm button never replaces m_buttonName, so the last real target is kept for the
    // tablet flow.
    if(sender != p_iOSConfirmButton)
    {
      m_buttonName = sender;
    }
    if(ResourceManager.Instance.isTablet)
    {
      iOSMouseActions(sender, eventString);
    }
    else
    {
      switch (eventString)
      {
        case "enter":
          {

            // Only answer buttons react to hover, recognised by their parent's name.
            if (m_buttonName.transform.parent.name == "ButtonGroup")
            {
              m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
              m_buttonName.transform.Find("Click").gameObject.SetActive(true);
            }

            break;
          }
        case "exit":
          {
            if (m_buttonName.transform.parent.name == "ButtonGroup")
            {
              m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
              m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            }
            break;
          }
        case "down":
          {
            // The desktop path commits on the first press, without waiting for a release.
            if (m_buttonName.transform.parent.name == "ButtonGroup")
            {
              m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
              m_buttonName.transform.Find("Click").gameObject.SetActive(true);
              Invoke("HideBtn", 0.1f);
              m_duringAnimation = true;
              // Type 1 labels carry ten times the segment count; integer division recovers it, so
              // "40" gives 4.
              if (m_LevelType[m_currentTest] == 0)
              {
                m_selectedNum = int.Parse(m_buttonName.transform.Find("Length").gameObject.GetComponent<TextMesh>().text);
              }
              else if (m_LevelType[m_currentTest] == 1)
              {
                m_selectedNum = int.Parse(m_buttonName.transform.Find("Length").gameObject.GetComponent<TextMesh>().text) / 10;
              }
              if (m_currentLevel == 0)
              {
                m_Ruler.GetComponent<MACMeasureIt_MouseMove>().enabled = false;
                TextMove();
              }
              else if (m_currentLevel == 1)
              {
                m_TargetRuler.GetComponent<MACMeasureIt_MouseMove>().enabled = false;
                Invoke("ShowRuler", 0.5f);
              }
            }
            break;
          }
      }
    }
  }//End of MouseActions()

  /// <summary>
  /// Runs 0.1 s after a choice. The other buttons are hidden, and the chosen one loses its frame
  /// and highlight, keeping only its text recoloured to the line's colour.
  /// </summary>
  private void HideBtn()
  {

    for (int i = 0; i < m_buttonIst.Count; i++)
    {
      if (m_buttonIst[i] != m_buttonName)
      {
        m_buttonIst[i].gameObject.SetActive(false);
      }
      else
      {
        m_buttonIst[i].transform.Find("Button").gameObject.SetActive(false);
        m_buttonIst[i].transform.Find("Click").gameObject.SetActive(false);
        m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);

        m_buttonIst[i].transform.Find("Unit").GetComponent<TextMesh>().color = new Color32(60 , 120 , 210 , 255);
        m_buttonIst[i].transform.Find("Length").GetComponent<TextMesh>().color = new Color32(60 , 120 , 210 , 255);
      }
    }
  }

  /// <summary>
  /// Level 1 only: moves the hidden answer ruler to the target ruler's current x and shows it. It
  /// fades in from transparent over 0.5 s, then starts TextMove.
  /// </summary>
  private void ShowRuler()
  {
    m_Ruler.transform.position = new Vector3(m_TargetRuler.transform.position.x, m_Ruler.transform.position.y, 0);
    m_Ruler.SetActive(true);
    iTween.ColorFrom(m_Ruler, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "TextMove", "oncompletetarget", gameObject));

  }

  /// <summary>
  /// After a 0.5 s delay, flies the chosen button over 1 s to one unit above the line's start dot;
  /// AfterMoveDrawLine follows.
  /// </summary>
  private void TextMove()
  {
    iTween.MoveTo(m_buttonName, iTween.Hash("x", m_LineStartDot.transform.position.x, "y", m_LineStartDot.transform.position.y + 1, "delay", 0.5f, "time", 1, "easeType", iTween.EaseType.easeInOutQuad, "oncomplete", "AfterMoveDrawLine", "onCompleteTarget", gameObject));
  }

  private void AfterMoveDrawLine()
  {
    // The button is parented to the end dot so it rides along as the dot slides. Per-frame line
    // drawing is switched on, and the end dot moves to 0.5 right of the segment at index
    // m_selectedNum - 1, the last segment of the chosen length.
    m_buttonName.transform.parent = m_LineEndDot.transform;
    m_LineStartDot.SetActive(true);
    m_LineEndDot.SetActive(true);
    m_IsLine = true;
    iTween.MoveTo(m_LineEndDot, iTween.Hash("x", m_RulerChildIst[m_selectedNum - 1].transform.position.x + 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.5f, "time", 1, "oncomplete", "CorrectOffset", "onCompleteTarget", gameObject));
  }

  /// <summary>
  /// Detaches and fades the button and lifts both dots to the top edge of the ruler background.
  /// After 1 s the ruler or rulers slide to 5 right of the left dotted guide. Only the m_Ruler
  /// tween chains on to ShowChild; the target ruler just moves alongside.
  /// </summary>
  private void CorrectOffset()
  {
    m_buttonName.transform.parent = null;
    iTween.ColorTo(m_buttonName, iTween.Hash("a", 0f, "time", 0.5f));
    iTween.MoveTo(m_LineStartDot, iTween.Hash("y", m_RulerBackGround.GetComponent<Renderer>().bounds.max.y, "delay", 0.5, "time", 0.5));
    iTween.MoveTo(m_LineEndDot, iTween.Hash("y", m_RulerBackGround.GetComponent<Renderer>().bounds.max.y, "delay", 0.5, "time", 0.5));

    if(m_Ruler)
    { 
      iTween.MoveTo(m_Ruler, iTween.Hash("x", m_DottedLineLeft.transform.position.x + 5, "delay", 1f, "easeType", iTween.EaseType.linear, "time", 1, "oncomplete", "ShowChild", "onCompleteTarget", gameObject));
    }
    if(m_TargetRuler)
    {
      iTween.MoveTo(m_TargetRuler, iTween.Hash("x", m_DottedLineLeft.transform.position.x + 5, "delay", 1f, "easeType", iTween.EaseType.linear, "time", 1));
    }
  }

  private void ShowChild()
  {
    // Scores the answer, then breaks up the answer ruler: its first m_selectedNum segments move
    // into m_RulerGroup.
    m_currentTestIsCorrect = m_ObjectNums[m_currentTest] == m_selectedNum;
    if(m_currentLevel == 1)
    {
      ShowTargetChild();
    }
    m_Ruler.transform.Find("StartDotText").gameObject.SetActive(false);
    m_LineStartDot.SetActive(false);
    m_LineEndDot.SetActive(false);
    m_DottedLineLeft.SetActive(false);
    m_DottedLineRight.SetActive(false);
    iTween.ColorTo(m_RulerBackGround, iTween.Hash("a", 0.2f, "time", 0.2f));
    for (int i = 0; i < m_selectedNum; i++)
    {
      m_RulerChildIst[i].gameObject.SetActive(true);
      m_RulerChildIst[i].transform.parent = m_RulerGroup.transform;
    }
    // Runs only when the choice is too long, once per extra segment. It always takes the element
    // at the correct length's index, because RemoveAt shifts the rest down: with length 5 and
    // choice 7, it moves the 6th segment and then the 7th.
    for (int i = m_selectedNum, j = m_ObjectNums[m_currentTest]; j < i; j++)
    {
      m_RulerChildIst[m_ObjectNums[m_currentTest]].transform.SetParent(m_RulerExcessGroup.transform);
      if (m_RulerChildIst[m_ObjectNums[m_currentTest]] != null)
      {
        m_RulerChildIst.RemoveAt(m_ObjectNums[m_currentTest]);
      }
    }
    // Line drawing stops before the groups start moving.
    m_IsLine = false;
    ClearLine();
    // With an excess, the kept row moves to the end dot and the excess row moves to half a segment
    // above the right guide; that second tween triggers InvokeFinish. Otherwise the kept row's
    // tween triggers it.
    if (m_RulerExcessGroup.transform.childCount > 0)
    {
      iTween.MoveTo(m_RulerGroup, iTween.Hash("position", m_EndGoalDot.transform.position, "time", 0.5f, "delay", 1f, "easeType", iTween.EaseType.linear));
      iTween.MoveTo(m_RulerExcessGroup, iTween.Hash("y", m_DottedLineRight.transform.position.y + m_targetborderY / 2f, "delay", 1.5f, "time", 1f, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

    }
    else
      iTween.MoveTo(m_RulerGroup, iTween.Hash("position", m_EndGoalDot.transform.position, "delay", 1f, "easeType", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "InvokeFinish", "onCompleteTarget", gameObject));
  }
  /// <summary>
  /// Level 1: moves the first m_ObjectNums target segments into their group and places it one
  /// segment height below the end dot, so the correct length lines up under the answer row.
  /// </summary>
  private void ShowTargetChild()
  {
    m_TargetRuler.transform.Find("StartDotText").gameObject.SetActive(false);
    iTween.ColorTo(m_TargetRulerBackGround, iTween.Hash("a", 0.2f, "time", 0.2f));
    for (int i = 0; i < m_ObjectNums[m_currentTest]; i++)
    {
      m_TargetRulerChildIst[i].gameObject.SetActive(true);
      m_TargetRulerChildIst[i].transform.parent = m_TargetRulerGroup.transform;
    }
      iTween.MoveTo(m_TargetRulerGroup, iTween.Hash("position", m_EndGoalDot.transform.position - new Vector3(0, m_targetborderY, 0), "time", 0.5, "delay", 1f, "easeType", iTween.EaseType.linear));
  }

  private void InvokeFinish()
  {
    // Adds a 0.5 s pause between the last tween and Finish.
    Invoke("Finish", 0.5f);
  }

  /// <summary>
  /// Shows the player and reports the result. On success the counter advances first, so the
  /// fraction is tests done over m_maxTest: the third success gives 3 / 7, about 0.43. On failure
  /// the counter stays, so the next build of the section uses the same test, and the middle beacon
  /// marks where the chosen length ended.
  /// </summary>
  private void Finish()
  {
    p_player.SetActive(true);
    if(m_currentTestIsCorrect)
    {
      m_currentTest++;
      float percent = (float)m_currentTest / (float)m_maxTest;
      UpdatePlayerOnSuccess();
      UpdateStatusBarOnSuccess(percent);
    }
    else
    {
      UpdatePlayerOnSuccess();
      p_beaconMiddle.SetActive(true);
      FailedEffect();
      UpdateStatusBarOnFailure();
    }
  }

  /// <summary>
  /// Places the beacon at the end of the player's answer. When too long it goes past the right
  /// guide; otherwise it goes to the left guide plus the chosen length plus 0.5. With the guide at
  /// -2.5 and a choice of 3 it lands at x 1. Its y and z come from this manager's transform.
  /// </summary>
  private void FailedEffect()
  {
    if (m_ObjectNums[m_currentTest] < m_selectedNum)
    {
      p_beaconMiddle.transform.position = new Vector3(m_DottedLineRight.transform.position.x + 0.5f, transform.position.y, transform.position.z);
    }
    else
    {
      p_beaconMiddle.transform.position = new Vector3(m_DottedLineLeft.transform.position.x + m_selectedNum + 0.5f, transform.position.y, transform.position.z);
    }
  }

  /// <summary>
  /// Destroys everything built for one test, while the scenery, marker dots and bridge persist.
  /// m_buttonName is destroyed on its own because CorrectOffset may have detached it from
  /// ButtonGroup. The child lists are cleared because they hold destroyed segments and InitRuler
  /// appends to them.
  /// </summary>
  private void ClearALLTarget()
  {
    if (m_buttonName != null)
      Destroy(m_buttonName);
    if (m_DottedLine != null)
      Destroy(m_DottedLine);
    if (m_Ruler != null)
      Destroy(m_Ruler);
    if (m_TargetRuler != null)
      Destroy(m_TargetRuler);
    if (m_RulerGroup != null)
      Destroy(m_RulerGroup);
    if (m_RulerExcessGroup != null)
      Destroy(m_RulerExcessGroup);
    if (m_TargetRulerGroup != null)
      Destroy(m_TargetRulerGroup);
    if (m_ButtonGroup != null)
      Destroy(m_ButtonGroup);

    m_TargetRulerChildIst.Clear();
    m_RulerChildIst.Clear();
    m_buttonIst.Clear();
  }

  /// <summary>
  /// Start the next test in this section.
  /// </summary>
  protected override void NewTest() {
    // Resets the per-answer flags so input is accepted again, then rebuilds the section from the
    // arrays at m_currentTest.
    ClearALLTarget();
    m_duringAnimation = false;
    m_selectedNum = 0;
    m_IsLine = false;
    m_IsClickButton = null;
    BuildSectionUI();
  }//End of NewTest()
  #endregion Helper methods
}//End of MACMeasureItManager
