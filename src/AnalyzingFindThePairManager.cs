/*
 * Runs a shape-matching exercise of seven rounds, each built from random choices made once, before
 * the first round. At the start, shape prefabs and their contrast variants are loaded from the
 * asset bundle into lists, and InitGameVariables picks every round's shape indices, the contrast
 * shape and its variant. BuildSectionUI then lays out one round: target buttons, a hidden row of
 * select targets and a tinted contrast shape. Picking a button starts a chain of Invoke, coroutine
 * and iTween oncomplete callbacks that fits the select targets onto the chosen shape's dots and
 * judges the match. Finish reports the result, and NewTest destroys the round's objects and
 * rebuilds it from m_currentTest.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AnalyzingFindThePairManager : SectionManager
{
	/// <summary>
	/// Holds the last sender other than the confirm button; the input handlers and HideBtn compare
	/// buttons against it.
	/// </summary>
	private GameObject m_buttonName;//当前点击的按键的名字
	private GameObject m_CurrentClickTarget;//当前点击的目标按键
    private int m_buttonNumber;//选择按键个数
    private int m_CurrentClickTargetNumber;//当前点击的目标按键的序号

	/// <summary>
	/// Tablet only: the target button pressed with "down" and not yet released or dragged off, so
	/// "up" knows whether a press is still live.
	/// </summary>
	private GameObject m_IsSelectButtonClick;

	private int m_currentLevel;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a choice starts its animation chain; MouseActions ignores all input until NewTest
	/// clears it.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// When true, Update moves the number panel every frame unless p_blocked is set.
	/// </summary>
	private bool m_IsRefurbish;

	/// <summary>
	/// Per round, a list of distinct shape indices in 0..3, one for each target button, in button
	/// order.
	/// </summary>
	private List<int>[] m_SelectTargetIndex;
	/// <summary>
	/// Per round, a position within that round's m_SelectTargetIndex list, which picks the shape
	/// shown as the contrast object.
	/// </summary>
	private int[] m_ContrastTargetIndex;
	/// <summary>
	/// Per round, which variant of the contrast shape's group in m_ELASContrastTargetObjectIst is
	/// shown.
	/// </summary>
	private int[] m_ContrastTargetTypeIndex;
	/// <summary>
	/// Per round, a random position in the shape list, drawn so that it differs from the previous
	/// round's value.
	/// </summary>
	private int[] m_CurrentIndex;
	/// <summary>
	/// Per round, 0 or 1; it selects side or angle mode for buttons, dot paths, prompt text,
	/// animations and error drops.
	/// </summary>
	private int[] m_CurrentType;
	private int m_TempTargetIndex;
	private int m_TempCurrentIndex;
	/// <summary>
	/// How many shape indices each round gets; InitGameVariables sets it from the level and
	/// InitTargetButton reads the last value set as its button count.
	/// </summary>
	private int TempTargetNum;
	/// <summary>
	/// Target-dot count of the chosen shape minus m_IndexOffset; it indexes m_SideLong and
	/// m_ELASAngleIst, so it must fall in 0..7 and within the angle list.
	/// </summary>
	private int m_FinalTarget;

	#region Tips

	/// <summary>
	/// Order matters: fonts are set on prefabs loaded by LoadAssetBundle, InitBackGround fills the
	/// lists InitGameVariables samples from, and BuildSectionUI reads the random data built in
	/// InitGameVariables.
	/// </summary>
	private void Start ()
	{
		BuildCommonUI();

		m_currentTest = 0;

		LoadAssetBundle ();
		InitAllfont ();
		InitBackGround ();

		InitGameVariables ();
		BuildSectionUI ();
	}

	/// <summary>
	/// The number panel is placed only when m_IsRefurbish is set; the panel object comes from
	/// InitNumberPanel, which must run before this is enabled.
	/// </summary>
	private void Update()
    {
        if (m_IsRefurbish && !p_blocked)
        {
            RefurbishNumPanel(m_buttonNumber);
        }
    }
	/// <summary>
	/// Places the number panel 0.5 units above a marker and shows Int. For Int = 3 the marker is
	/// the third select target (index 2); for zero or below it is the cancel button.
	/// </summary>
	private void RefurbishNumPanel(int Int)
    {
        if (Int > 0)
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_SelectTargetIst[Int - 1].transform.position.y + 0.5f, 0f);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0f);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }
    #region 核心控制变量

    /// <summary>
    /// Y-scale targets for a select target's Enter child in side mode, indexed by m_FinalTarget;
    /// eight entries, so indices 0..7.
    /// </summary>
    private float[] m_SideLong = new float[8] { 3.83f,3.31f,2.34f,2.1f,1.79f,1.66f,1.5f,1.42f};
    /// <summary>
    /// Added to a shape index to get a button name and the select-target count, and subtracted from
    /// a target-dot count to get m_FinalTarget. Shape index 2 gives button "5" and five select
    /// targets.
    /// </summary>
    private int m_IndexOffset = 3;
    /// <summary>
    /// 需要测试的关数，即测试次数
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// 颜色
    /// </summary>
    private Color32 m_TargetChangeColor = new Color32(137, 62, 27, 255);
	/// <summary>
	/// m_TargetChangeColor tints the contrast object and restores flickering items; this colour is
	/// the flicker's error state.
	/// </summary>
	private Color32 m_TargetErrorColor = new Color32 (255, 90, 90, 255);
	#endregion
	#region 游戏物体
	#region 组
	/// <summary>
	/// Select targets for the current round, in row order; index i is paired with target dot i and
	/// close dot i.
	/// </summary>
	private List<GameObject> m_SelectTargetIst = new List<GameObject> ();
	/// <summary>
	/// Target buttons for the current round, in the same order as m_SelectTargetIndex for that
	/// round.
	/// </summary>
	private List<GameObject> m_TargetButtonIst = new List<GameObject>();
    #endregion
    #region 比对的点
    /// <summary>
    /// Filled by ErgodicTargetDot from the chosen shape; its count decides how many select targets
    /// are right.
    /// </summary>
    private List<GameObject> m_AllTargetDotIst = new List<GameObject>();
    private List<GameObject> m_AllCloseDotIst = new List<GameObject> ();
	/// <summary>
	/// Select targets that got a target dot; the rest go to m_ErrorTargetIst.
	/// </summary>
	private List<GameObject> m_RightTargetIst = new List<GameObject> ();
	private List<GameObject> m_ErrorTargetIst = new List<GameObject> ();
	#endregion
	#endregion
	#region AllGameObject
	private List<GameObject> m_ELASAngleIst= new List<GameObject> ();
    private List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();
    /// <summary>
    /// Indexed first by shape index, then by variant; sized eight, so the contrast package prefab
    /// may hold at most eight child groups.
    /// </summary>
    private List<GameObject> []m_ELASContrastTargetObjectIst=new List<GameObject>[8];
    #endregion
    #endregion

    #region 相关游戏物体接口
    #region Clone的游戏物体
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
	#endregion
	#region instantiate出来的游戏物体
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
	#endregion
	#region 放置处理的两个范围
	private GameObject m_SelectTargetGroup;
	private GameObject m_TargetButtonGroup;
	#endregion
	#region 位置处理到达的点
	private GameObject m_TargetGoalDot;
	private GameObject m_SelectTargetGoalDot;
	private GameObject m_NumberButtonGoalDot;
	private GameObject m_TargetButtonGoalDot;
	private GameObject m_PanelGoalDot;
	private GameObject m_NumberPanelGoalDot;
	private GameObject m_ErrorGoalDot;
    private GameObject m_TopPanelGoalDot;
	#endregion
	#endregion
	#region 通用内容
	/// <summary>
	/// 背景接口
	/// </summary>
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
	#endregion

	#region 核心判断变量
	private int m_maxResult = 10;
	/// <summary>
	/// ArrangeTarget handles only the two OneRow values and CentreArrangeTarget only the two Centre
	/// values; the MoreRow values match neither switch and move nothing.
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
	#endregion

	#region 加载资源
	/// <summary>
	/// Only loads prefab references; nothing is instantiated here, so the Init methods below depend
	/// on these fields being set first.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASGround");

		m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject> ("ELASAnglePackage");
		m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject> ("ELASTargetObjectPackage");
		m_ELASContrastTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject> ("ELASContrastTargetObjectPackage");
		m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASNumberPanel");

		m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASSideButton");
		m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASTargetButton");
		m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASCancelButton");
		m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASAngleButton");
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");

        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASelectTargetPanel");

        m_TopPanelTargetPrefab = p_assetBundle.LoadAsset<GameObject>("TopPanelTarget");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
    }

    /// <summary>
    /// Changes the loaded prefabs themselves, so every later Instantiate of the number panel or top
    /// panel already carries the font and its material.
    /// </summary>
    private void InitAllfont()
    {
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelTargetPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelTargetPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// 修改背景。HardCode，必须确保背景物体中有SpriteRenderer，并且背景Sprite不能太高，否则会出rendering顺序问题。
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        // The scene object named "Background" takes the prefab's sprite at sorting order 0, so
        // everything with a higher order draws over it.
        float y = 6;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            // A new BackgroundTop object is created on each call; it draws at order 90, above the
            // player at 20.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
           
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Local y of 6 minus half the sprite height puts its top edge at y = 6 when the
            // background sits at the origin unscaled.
            m_BackGroundTop.transform.localPosition = new Vector3(0, y - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// Besides setting the background, this fills the shape, angle and contrast lists from the
    /// package prefabs' children, so it must run before InitGameVariables samples them.
    /// </summary>
    private void InitBackGround()
    {
        float y = 6;
        ChangeBackGround(m_BackGroundPrefab);


		//填充全部List
		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++) 
			  {
				m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
			  }
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++) 
			  {
             m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
        }
		for (int i = 0; i < m_ELASContrastTargetObjectPackagePrefab.transform.childCount; i++) 
			  {
             // Each child of the contrast package becomes one group, and its own children become
             // the variants that m_ContrastTargetTypeIndex picks from.
             m_ELASContrastTargetObjectIst[i]= new List<GameObject>();

                for (int j = 0; j < m_ELASContrastTargetObjectPackagePrefab.transform.GetChild(i).childCount; j++)
                {
                    m_ELASContrastTargetObjectIst[i].Add(m_ELASContrastTargetObjectPackagePrefab.transform.GetChild(i).GetChild(j).gameObject);
                }
			  }


		m_ELASGround= Instantiate (m_ELASGroundPrefab);
		m_ELASGround.name="Ground";
		// Centre y = -6 + half height puts the ground's bottom edge at y = -6.
		m_ELASGround.transform.position= new Vector3(0,-y+m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y,0);
		m_ELASFunctionGot= Instantiate (m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name= "ELASFunctionGot";
		// This object persists across rounds; ClearALLTarget does not destroy it, so the goal dots
		// found inside it stay valid.
		m_ELASFunctionGot.transform.position = Vector3.zero;

    }
    #endregion
    #region 初始化游戏变量
    /// <summary>
    /// m_SelectTargetIndex 比对目标集中的位次
    /// m_ContrastTargetIndex 比对目标集中的指定目标位次
    /// m_ContrastTargetTypeIndex m_SelectTargetIndex 比对目标集中的指定目标的同类比对目标集中的指定目标的种类
    /// m_CurrentIndex 分类目标集中的当前选择的位次
    /// m_maxTest 次测试一共7次
    /// </summary>
    protected override void  InitGameVariables ()
	{
		// All seven rounds are generated here at once, so a rebuilt round reuses the same shapes
		// and contrast pick.
		m_currentLevel = GameController.Instance.currentLevel;

        m_ContrastTargetIndex = new int[m_maxTest];
        m_ContrastTargetTypeIndex = new int[m_maxTest];

        m_SelectTargetIndex = new List<int>[m_maxTest];

        m_CurrentIndex = new int[m_maxTest];
        m_CurrentType = new int[m_maxTest];


            bool IsSame=false, IsTempIndex = false;

             // Levels 0 and 1 take three shapes per round, levels 2 and 3 take four.
             for (int i = 0; i < m_maxTest; i++)
		{
			  if (m_currentLevel == 0 || m_currentLevel == 1)
				  {
					 TempTargetNum = 3;
				  }
			  else if (m_currentLevel == 2 || m_currentLevel == 3)
			          {
					   TempTargetNum = 4;
			          }

			// 生成比对集合
			m_SelectTargetIndex[i] = new List<int>();
				// Draws from 0..3 and keeps only new values. With three wanted, draws 2, 2, 0, 3
				// give [2, 0, 3]; with four the list is always a shuffle of 0..3.
				while (m_SelectTargetIndex[i].Count < TempTargetNum)
				  {

					m_TempTargetIndex = UnityEngine.Random.Range(0, 4);

					if (m_SelectTargetIndex[i].Count == 0)
					{
						m_SelectTargetIndex[i].Add(m_TempTargetIndex);
					}
					else 
					{
						IsSame = false;
						for (int j = 0; j < m_SelectTargetIndex[i].Count; j++)
						{
							if (m_TempTargetIndex == m_SelectTargetIndex[i][j])
							{
								IsSame = true;
								break;
							}
						}
						if (!IsSame)
						{
							m_SelectTargetIndex[i].Add(m_TempTargetIndex);
						}
					}
					
				  }

			// 生成分类集合
				if (m_SelectTargetIndex[i].Count > 1)
				{
					// Retries until the draw differs from the previous round's value; round 0
					// accepts the first draw. With more than one shape a different value always
					// exists, so the loop ends.
					IsTempIndex = true;
					while (IsTempIndex)
					{
						m_TempCurrentIndex = UnityEngine.Random.Range(0, m_SelectTargetIndex[i].Count);
						if (i == 0)
						{
							m_CurrentIndex[i] = m_TempCurrentIndex;
							IsTempIndex = false;
						}
						else
						{
							if (m_CurrentIndex[i - 1] != m_TempCurrentIndex)
							{
								m_CurrentIndex[i] = m_TempCurrentIndex;
								IsTempIndex = false;
							}
						}
					}
				}

				// Example: list [2, 0, 3] with a draw of 1 picks shape 0 as the contrast, which
				// later yields 0 + 3 = 3 select targets.
				m_ContrastTargetIndex[i] = UnityEngine.Random.Range(0, m_SelectTargetIndex[i].Count);
                
			    // The variant is drawn from the contrast group of that shape index, so that group
			    // must be non-empty.
			    m_ContrastTargetTypeIndex[i] = UnityEngine.Random.Range(0, m_ELASContrastTargetObjectIst[m_SelectTargetIndex[i][m_ContrastTargetIndex[i]]].Count);

				// The mode follows the level: sides for levels 0 and 1, angles for levels 2 and 3.
				if (m_currentLevel == 0 || m_currentLevel == 1)
				  {
					m_CurrentType[i] = 0;
				  }
			  else if (m_currentLevel == 2 || m_currentLevel == 3)
			          {
					   m_CurrentType[i] = 1;
			          }
		}
    }

    /// <summary>
    /// The dots are looked up only in round 0; later rounds reuse the cached references because
    /// their parent is never destroyed.
    /// </summary>
    private void InitPritAndAllDot ()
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
		// Reads the panel dot's world y just set above, so the select row lines up with the panel;
		// the number panel dot then reads this dot, so these three lines must keep this order.
		m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
		m_TopPanelGoalDot.transform.localPosition = new Vector3(0, 4.3f, 0);
		m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 1 , 0);
		m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
		m_ErrorGoalDot.transform.localPosition = Vector3.zero;

	}
    #endregion
    #region 布置游戏场景（包括游戏物体接口，放置处理的范围，目标，按钮，比对物体）
    /// <summary>
    /// Builds the section U.
    /// </summary>
    protected override void  BuildSectionUI()
	{
		// The player is hidden while the round is played; Finish shows it again.
		p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
		p_player.gameObject.SetActive (false);

		p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		p_player.transform.position= new Vector3(-8,m_ELASGround.transform.position.y+p_player.GetComponent<Renderer> ().bounds.extents.y,0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;

		InitPritAndAllDot ();
		InitGroup ();
		InitSelectTargetPanel ();
		InitTargetButton ();
		// The count passed is the contrast shape's index plus m_IndexOffset; with IsSelect false
		// the buttons show Enter and the cancel button is hidden.
		InitSelectTarget (m_SelectTargetIndex[m_currentTest][m_ContrastTargetIndex[m_currentTest]]+m_IndexOffset, m_SelectTargetGoalDot, false);

		// The select row is built but hidden until ShowSelectTarget fades it in after a choice.
		for (int i = 0; i < m_SelectTargetIst.Count; i++) 
			  {
				m_SelectTargetIst [i].SetActive (false);
			  }
		// Created after the buttons so it reads the same round's indices; it sits at the panel dot
		// over the hidden select row.
		InitContrastTarget ();
		InitTopPanel ();
    }
	private void InitGroup()
	{
		m_SelectTargetGroup = new GameObject ("SelectButtonGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		m_TargetButtonGroup = new GameObject ("TargetButtonGroup");
		m_TargetButtonGroup.transform.position = Vector3.zero;
	}
	/// <summary>
	/// Overwrites m_ELASTargetObject on each call; InitTargetButton reparents each copy under its
	/// button right after.
	/// </summary>
	private void InitTarget(int Index)
	{
		m_ELASTargetObject = Instantiate (m_ELASTargetObjectIst [Index]);
		m_ELASTargetObject.name = "CurrentTarget";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;

	}
	/// <summary>
	/// 遍历子集
	/// </summary>
	/// <param name="InitTarget">Init目标.</param>
	private void ErgodicTargetDot(GameObject InitTarget,int StateType)
    {
		// Both lists are cleared first, so they always reflect only the shape passed in; mode 0
		// reads SideDot and mode 1 reads AngleDot children.
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		if (StateType == 0) {
			for (int i = 0; i < InitTarget.transform.Find ("SideDot/TargetDot").childCount; i++) {
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("SideDot/TargetDot").GetChild (i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find ("SideDot/CloseDot").childCount; i++) {
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("SideDot/CloseDot").GetChild (i).gameObject);
			}
			
		} else if (StateType == 1) {
			for (int i = 0; i < InitTarget.transform.Find ("AngleDot/TargetDot").childCount; i++) {
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("AngleDot/TargetDot").GetChild (i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find ("AngleDot/CloseDot").childCount; i++) {
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("AngleDot/CloseDot").GetChild (i).gameObject);
			}
		}
    }

	private void InitSelectTargetPanel()
	{
		m_ELASelectTargetPanel= Instantiate (m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name ="ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position= m_PanelGoalDot.transform.position;
	}

    /// <summary>
    /// Picks the group by the round's contrast shape index and the variant within it, then tints it
    /// with m_TargetChangeColor.
    /// </summary>
    private void InitContrastTarget()
    {
        m_ELASContrastTargetObject =Instantiate (m_ELASContrastTargetObjectIst[m_SelectTargetIndex[m_currentTest][m_ContrastTargetIndex[m_currentTest]]][m_ContrastTargetTypeIndex[m_currentTest]]);
        m_ELASContrastTargetObject.name = "ContrastTarget";
        m_ELASContrastTargetObject.transform.position = m_PanelGoalDot.transform.position;
        m_ELASContrastTargetObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        m_ELASContrastTargetObject.GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
	}

	/// <summary>
	/// 生成按钮集
	/// </summary>
	private void InitSelectTarget(int TargetNum,GameObject Pos,bool IsSelect)
	{
		// The cancel button is named "0" so that it lines up with the numbered select targets
		// named from "1".
		m_ELASCancelButton = Instantiate (m_ELASCancelButtonPrefab);
		m_ELASCancelButton.name = "0";
		m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
		// The group sits at the origin, so a world position used as local position lands in the
		// same place.
		m_ELASCancelButton.transform.localPosition = Pos.transform.position;
		m_ELASCancelButton.AddComponent <OnMouseAction>();


		float Offsetx = 0f;



		// Each item starts one unit right of the goal dot; ArrangeTarget then spreads them. With
		// the goal at x = -5 and four items, they end at -4, -3, -2 and -1.
		for (int i = 0; i < TargetNum ;i++) 
			  {
			    if (m_CurrentType[m_currentTest] == 0)
			    {
				    m_SelectTarget = Instantiate (m_ELASSideButtonPrefab);
			    }
			    else if(m_CurrentType[m_currentTest] == 1)
			    {
				    m_SelectTarget = Instantiate (m_ELASAngleButtonPrefab);
			    }
				m_SelectTarget.name=(i + 1).ToString();
				m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;

				m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1f, Pos.transform.position.y, Pos.transform.position.z);
				// With IsSelect false, items get no click handler and show their Enter child in
				// place of Idle.
				if (IsSelect)
				{
					m_SelectTarget.AddComponent<OnMouseAction> ();
				}
				else
				{
					m_ELASCancelButton.SetActive (false);
					m_SelectTarget.transform.Find ("Enter").gameObject.SetActive (true);
					m_SelectTarget.transform.Find ("Idle").gameObject.SetActive (false);
				}
				
				m_SelectTargetIst.Add(m_SelectTarget);


			  }
        ArrangeTarget(m_SelectTargetIst, 1f, 0f, ArrangeType.OneRowRandomNumHorizontal);

        // In angle mode, every item is raised by half the Idle sprite height of the last item
        // created.
        if (m_CurrentType[m_currentTest] == 1)
        {
            float offset = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x, m_SelectTargetIst[i].transform.position.y + offset, 0);
            }
        }
    }
	private void InitAngle (int Index,int Num, List<GameObject> Parent)
	{

		for (int i = 0; i < Num; i++) 
			  {
				m_AngleTarget = Instantiate (m_ELASAngleIst [Index]);
				m_AngleTarget.name = "AngleTarget";
				m_AngleTarget.transform.parent = Parent [i].transform.Find ("Target").transform;
				m_AngleTarget.transform.localPosition = Vector3.zero;
			  }
	}
    /// <summary>
    /// 生成按钮和生成按钮之下的内容
    /// </summary>
    private void InitTargetButton()
    {
		
		// One button per shape index of the round, so the count is 3 or 4 depending on the level.
		for (int i = 0; i < TempTargetNum; i++)
		{
			  
			m_ELASTargetButton = Instantiate (m_ELASTargetButtonPrefab);
			InitTarget (m_SelectTargetIndex [m_currentTest] [i]);
			m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find ("Target");
			m_ELASTargetObject.transform.localPosition = Vector3.zero;

			// The name is the shape index plus the offset; HideBtn parses it back into
			// m_CurrentClickTargetNumber.
			m_ELASTargetButton.name = (m_SelectTargetIndex [m_currentTest] [i]+m_IndexOffset).ToString();
			m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
			m_ELASTargetButton.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
			m_ELASTargetButton.AddComponent<OnMouseAction> ();
			m_TargetButtonIst.Add(m_ELASTargetButton);
		}

		// All buttons start on the same spot, so centring spaces them 4 apart; with four buttons
		// they end at -6, -2, 2 and 6 relative to that spot.
		CentreArrangeTarget(m_TargetButtonIst, 4, false, ArrangeType.CentreArrangeHorizontal);
    }
	private void  InitNumberPanel()
	{
		m_ELASNumberPanel = Instantiate (m_ELASNumberPanelPrefab);
		m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find ("Text").gameObject;
    }
	/// <summary>
	/// The prompt text is chosen by the round's mode: same number of sides for 0, same number of
	/// angles for 1.
	/// </summary>
	private void InitTopPanel()
	{
		m_TopPanelTarget = Instantiate (m_TopPanelTargetPrefab);
		m_TopPanelTarget.name = "TopPanelTarget";
		m_TopPanelTarget.transform.position = m_TopPanelGoalDot.transform.position;
		m_TopPanelTarget.transform.Find ("Panel").GetComponent <SpriteRenderer> ().color = new Color32 (248, 194, 100, 255);

		if (m_CurrentType [m_currentTest] == 0)
		{
			m_TopPanelTarget.transform.Find ("Text").GetComponent <TextMesh> ().text = "选择相同边数的图形";
		}
		else if (m_CurrentType [m_currentTest] == 1)
		{
			m_TopPanelTarget.transform.Find ("Text").GetComponent <TextMesh> ().text = "选择相同角数的图形";
		}

	}
    /// <summary>
    /// 控制横向均匀排列
    /// </summary>
    /// <param name="Ist">Ist.</param>
    private void ArrangeTarget (List<GameObject> Ist, float ObjdistanceX,float ObjdistanceY, ArrangeType arrangeType)
	{
		// Chains from the first item, which stays put: each next item is set to the previous one's
		// position plus the spacing on one axis. An empty list only logs an error.
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
			    case ArrangeType.OneRowRandomNumHorizontal:
				    for (int i = 1; i < Ist.Count; i++)
				    {
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1f, 0f, 0f);
				    }
				    break;
			    case ArrangeType.OneRowRandomNumVertical:
				    for (int i = 1; i < Ist.Count; i++)
				    {
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0f,1f,0f);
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
	/// 整体居中排列
	/// </summary>
	/// <param name="Ist"></param>
	/// <param name="Objdistance"></param>
	/// <param name="arrangeType"></param>
	private void CentreArrangeTarget (List<GameObject> Ist,float Objdistance, bool IsTween,ArrangeType arrangeType)
	{
		// Expects all items to start on the same spot; items are pushed outward from it so the row
		// is centred there. One item stays put, and an empty list only logs an error.
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
			    case ArrangeType.CentreArrangeHorizontal:
				    if(Ist.Count==1)
				    {
					    return;
				    }
				    // Even count: the two middle items move half a spacing each way, then each
				    // further item one spacing more. Four items with spacing 4 move by -6, -2, +2
				    // and +6.
				    if (Ist.Count %2 ==0)
				    {
					    float distance = Objdistance / 2;
					    for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					    {
						    if (i == Ist.Count / 2 - 1)
						    {
							    if (IsTween)
							    {
								    iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - distance, "time", 1f ,"easeType",iTween.EaseType.linear));
							    }
							    else
							    {
								    Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - distance, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
							    }
							    distance += Objdistance;
						    }
						    else
						    {
							    if (IsTween)
							    {
								    iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - distance, "easeType", iTween.EaseType.linear,"time", 1f));
							    }
							    else
							    {
								    Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distance, Ist [i].transform.position.y, Ist [i].transform.position.z);
							    }
							    distance += Objdistance;
						    }
					    }
					    float distanceOther = Objdistance / 2;
					    for (int i = Ist.Count / 2; i < Ist.Count; i++)
					    {
						    if (i == Ist.Count / 2)
						    {
							    if (IsTween)
							    {
								    iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + distanceOther,"easeType",iTween.EaseType.linear, "time", 1f));
							    }
							    else
							    {
								    Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + distanceOther, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
							    }
							    distanceOther += Objdistance;
						    }
						    else
						    {
							    if (IsTween)
							    {
								    iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + distanceOther,"easeType",iTween.EaseType.linear, "time", 1f));
							    }
							    else
							    {
								    Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + distanceOther, Ist [i].transform.position.y, Ist [i].transform.position.z);
							    }
							    distanceOther += Objdistance;
						    }
					    }
				    }
				    else
				    {
					    // Odd count: the middle item (Count/2) stays, and neighbours move one, two
					    // and more spacings out. Three items with spacing 4 end at -4, 0 and +4.
					    float distance = Objdistance;
					    for (int i = Ist.Count/2 -1; i >= 0; i--)
					    {
						    if (IsTween)
						    {
							    iTween.MoveTo (Ist [i], iTween.Hash ("x", transform.position.x - distance,"easeType",iTween.EaseType.linear, "time", 1f));
						    }
						    else
						    {
							    Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distance, Ist [i].transform.position.y, Ist [i].transform.position.z);
						    }
						    distance += Objdistance;
					    }
					    float distancex = Objdistance;
					    for (int i = Ist.Count/2 +1; i < Ist.Count; i++)
					    {
						    if (IsTween)
						    {
							    iTween.MoveTo (Ist [i], iTween.Hash ("x", transform.position.x + distancex,"easeType",iTween.EaseType.linear, "time", 1f));
						    }
						    else
						    {
							    Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + distancex, Ist [i].transform.position.y, Ist [i].transform.position.z);
						    }
						    distancex += Objdistance;
					    }
				    }
				    break;
			    // The same scheme as the horizontal case, applied to y.
			    case ArrangeType.CentreArrangeVertical:
				    if(Ist.Count==1)
				    {
					    return;
				    }
				    if (Ist.Count %2 ==0)
				    {
					    float distance = Objdistance / 2;
					    for (int i  = Ist.Count/2 - 1; i >= 0; i--)
					    {
						    if (i == Ist.Count / 2 - 1)
						    {
							    if (IsTween)
							    {
								    iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - distance, "time", 1f ,"easeType",iTween.EaseType.linear));
							    }
							    else
							    {
								    Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y- distance, Ist [Ist.Count / 2 - 1].transform.position.z);
							    }
							    distance += Objdistance;
						    }
						    else
						    {
							    if (IsTween)
							    {
								    iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - distance,"easeType",iTween.EaseType.linear, "time", 1f));
							    }
							    else
							    {
								    Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - distance, Ist [i].transform.position.z);
							    }
							    distance += Objdistance;
						    }
					    }
					    float distanceOther = Objdistance / 2;
					    for (int i = Ist.Count / 2; i < Ist.Count; i++)
					    {
						    if (i == Ist.Count / 2)
						    {
							    if (IsTween)
							    {
								    iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + distanceOther,"easeType",iTween.EaseType.linear, "time", 1f));
							    }
							    else
							    {
								    Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y+distanceOther, Ist [Ist.Count / 2].transform.position.z);
							    }
							    distanceOther += Objdistance;
						    }
						    else
						    {
							    if (IsTween)
							    {
								    iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + distanceOther,"easeType",iTween.EaseType.linear, "time", 1f));
							    }
							    else
							    {
								    Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + distanceOther, Ist [i].transform.position.z);
							    }
							    distanceOther += Objdistance;
						    }
					    }
				    }
				    else
				    {
					    float distance = Objdistance;
					    for (int i = Ist.Count/2 -1; i >= 0; i--)
					    {
						    if (IsTween)
						    {
							    iTween.MoveTo (Ist [i], iTween.Hash ("y", transform.position.y - distance,"easeType",iTween.EaseType.linear, "time", 1f));
						    }
						    else
						    {
							    Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - distance, Ist [i].transform.position.z);
						    }
						    distance += Objdistance;
					    }
					    float distancey = Objdistance;
					    for (int i = Ist.Count/2 +1; i < Ist.Count; i++)
					    {
						    if (IsTween)
						    {
							    iTween.MoveTo (Ist [i], iTween.Hash ("y", transform.position.y + distancey,"easeType",iTween.EaseType.linear, "time", 1f));
						    }
						    else
						    {
							    Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + distancey, Ist [i].transform.position.z);
						    }
						    distancey += Objdistance;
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
    #region 点击回调
	#region 外部限制
    /// <summary>
    /// Ignored while a choice is animating; otherwise the round is rebuilt with the same random
    /// data, since m_currentTest is not advanced.
    /// </summary>
    private void RedoCurrentTest()
	{
		if (!m_duringAnimation)
        {
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;

			NewTest();
        }
	}
	#endregion
	#region 按钮点击
	/// <summary>
	/// Tablet input: "down" on a target button arms it and shows its rim, "up" while a press is
	/// still armed starts the choice, and "exit" from the armed button disarms it and hides all
	/// rims.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		switch (eventString) {
		    case "enter":
			    break;
		    case "exit":
			    // Dragging off the pressed button cancels the pending choice.
			    if (m_buttonName.transform.parent.name == "TargetButtonGroup" && sender == m_IsSelectButtonClick)
			    {
				    m_IsSelectButtonClick = null;
				    for (int i = 0; i < m_TargetButtonIst.Count; i++)
				    {
					    m_TargetButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
				    }
			    }
			    break;
		    case "down":
			    if (sender == p_iOSConfirmButton)
			    {
				    ChangeiOSConfirmButton (false);
			    } 
			    else
			    {
				    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
				    {
					    m_IsSelectButtonClick = sender;
					    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				    }
			    }
			    break;
		    // Uses the same 1.5 s delay before HideBtn as the desktop path.
		    case "up":
			    if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
				    if (m_IsSelectButtonClick)
				    {
					    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					    m_duringAnimation = true;
					    ShowSelectTarget();
					    Invoke("HideBtn", 1.5f);
					    m_IsSelectButtonClick = null;
				    }
			    }
			    break;
		}
	}

	/// <summary>
	/// The animation guard comes before the base call, so nothing, not even redo, reaches the base
	/// handler during a choice.
	/// </summary>
	protected override void  MouseActions(GameObject sender, string eventString)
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

        //红色按钮
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar items are handled only by the base class and the redo check above.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button never becomes m_buttonName, so a selected target button stays
        // remembered across a confirm press.
        if (sender != p_iOSConfirmButton)
        {
                m_buttonName = sender;
           
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        } 
        else

        #region 非ios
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
                // On desktop a single press chooses; HideBtn runs 1.5 s later, after
                // ShowSelectTarget's fades.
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
        #endregion
    }

	#endregion
	#region 动画
	/// <summary>
	/// Shrinks select targets from index m_buttonNumber onward, then hides them through the Hide
	/// callback.
	/// </summary>
	private void HideUnnecessaryTarget()
    {
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i],iTween.Hash("scale",Vector3.zero,"time",0.5f,
				"easeType", iTween.EaseType.easeInBack,"oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
        }
    }
	/// <summary>
	/// Each unchosen button shrinks to zero and is deactivated; the chosen one is centred at x = 0,
	/// moving at speed 6 after a 1 s delay, then MoveCurrentNumberButton continues the chain.
	/// </summary>
	private void HideBtn()
    {
        for (int i = 0; i < m_TargetButtonIst.Count; i++)
        {
            if (m_TargetButtonIst[i] != m_buttonName)
            {
				iTween.ScaleTo(m_TargetButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f,
					"easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i], "oncompletetarget", gameObject));
            }
            else
            {
				m_CurrentClickTarget = m_TargetButtonIst [i];//得到当前选择的目标按钮
				m_CurrentClickTargetNumber = int.Parse (m_CurrentClickTarget.name);//得到当前的目标按键的序号
				m_CurrentClickTarget.transform.Find ("Rim").gameObject.SetActive (false);
				// Already centred buttons skip the move, so the chain goes on at once and no tween
				// is started with zero distance.
				if (m_CurrentClickTarget.transform.position.x != 0)
				{
					iTween.MoveTo (m_CurrentClickTarget, iTween.Hash ("x", 0, "speed", 6,"delay",1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget,"oncompletetarget", gameObject));
				}
				else
				{	
					MoveCurrentNumberButton(m_CurrentClickTarget);
				}
			}	
        }
    }

	/// <summary>
	/// Select targets fade in from transparent after 0.5 s while the contrast object fades out over
	/// 0.5 s and is deactivated.
	/// </summary>
	private void ShowSelectTarget()
	{
		for (int i = 0; i < m_SelectTargetIst.Count; i++)
		{
			m_SelectTargetIst[i].SetActive(true);
			iTween.ColorFrom(m_SelectTargetIst[i], iTween.Hash("a", 0, "time", 0.5f ,"delay",0.5f));
		}
		iTween.ColorTo(m_ELASContrastTargetObject, iTween.Hash("a", 0, "time", 0.5f,
		"oncomplete", "Hide", "oncompleteparams", m_ELASContrastTargetObject, "oncompletetarget", gameObject));
	}
	/// <summary>
	/// Called by name from iTween oncomplete hooks; renaming it breaks those callbacks.
	/// </summary>
	private void Hide(GameObject I)
	{
		I.SetActive(false);
	}
	/// <summary>
	/// Grows the chosen button from its 0.8 scale to 1 and fades out its Idle child; the next step
	/// is started by Invoke after 1 s.
	/// </summary>
	private void MoveCurrentNumberButton(GameObject I)
	{
		iTween.ScaleTo(I, iTween.Hash("scale",Vector3.one,"easeType",iTween.EaseType.easeInBack,"time",0.5f,"delay",0.5f));
		
		iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f,"delay",0.5f,
            "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", gameObject));
		Invoke ("HideSelectTargetPanelAndMoveTarget", 1f);
	}

    private void HideSelectTargetPanelAndMoveTarget()
    {
		iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f,
        "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
		// Found by the name InitTarget gave the shape copy under this button.
		m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
		ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
        // Every select target takes part, and their count is the contrast shape index plus the
        // offset.
        m_buttonNumber = m_SelectTargetIst.Count;
		// Example: a chosen shape with 5 target dots gives 5 - 3 = 2, which picks m_SideLong[2]
		// and angle prefab 2.
		m_FinalTarget = m_AllTargetDotIst.Count - m_IndexOffset;
		// Puts one angle copy under each select target's Target child; angle mode reveals these
		// later.
		InitAngle (m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
        Distinguish_Right_Error_Dot();
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }

	/// <summary>
	/// 分辨正确的目标集和错误的目标集
	/// </summary>
    private void Distinguish_Right_Error_Dot()
	{
		// Select targets pair with target dots in order; if there are more targets than dots, the
		// surplus becomes errors. Five targets and three dots give three right and two errors.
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
    /// The 1 s wait lets the panel fade and angle set-up finish before the pieces move.
    /// </summary>
    private IEnumerator MoveToTargetRelativelyTargetDot()
    {
        yield return new WaitForSeconds(1);
        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst,m_CurrentType[m_currentTest]);
    }

	/// <summary>
	/// Each item moves and rotates to its dot over 1 s, starting 0.5 + 0.1·i s later. The last item
	/// starts latest and so finishes last, which is why only its tween carries the next-step
	/// callback.
	/// </summary>
	private void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst,int StateType)
	{

		for (int i = 0; i < Ist.Count; i++)
		{


			if (i == Ist.Count - 1)
			{
				if (StateType == 0)
				{
					iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear
						, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", gameObject));
				}
				else if (StateType ==1)
				{
					iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear
					, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", gameObject));
				}
			}
			else
			{

				iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
			}
			

			iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Stretches each Enter child's y-scale to the length chosen by m_FinalTarget; the last item's
	/// tween starts the move to the close dots.
	/// </summary>
	private void ShowRelativelyTargetSide()
	{

		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{
			if (i == m_RightTargetIst.Count-1)
			{
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget],
				"time",1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
			}
			else
			{
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find ("Enter").gameObject,iTween.Hash("y", m_SideLong[m_FinalTarget],
				"time", 1f ,"delay",0.5f,"easetype", iTween.EaseType.linear));
			}
		}
	}
	/// <summary>
	/// Fades out each Enter child and fades in the Target child holding the angle copy; the last
	/// item's fade starts the next step.
	/// </summary>
	private void ShowRelativelyTargetAngle()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{
			iTween.ColorTo (m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash ("a", 0,
				"time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			m_RightTargetIst [i].transform.Find ("Target").gameObject.SetActive (true);
			
			if (i == m_RightTargetIst.Count-1)
			{
				iTween.ColorFrom(m_RightTargetIst [i].transform.Find("Target").gameObject, iTween.Hash("a", 0,
				"time", 1f, "delay", 0.5f ,"easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
			}
			else
			{
				iTween.ColorFrom(m_RightTargetIst [i].transform.Find("Target").gameObject, iTween.Hash("a", 0,
				"time", 1f, "delay",  0.5f,"easetype", iTween.EaseType.linear));
			}
		}
	}
	/// <summary>
	/// Right item i goes to close dot i, so there must be at least as many close dots as right
	/// items. The last tween passes the round's mode to TargetJudge.
	/// </summary>
	private void MoveToTargetRelativelyCloseDot()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{


			if (i == m_RightTargetIst.Count - 1)
			{
				iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position,
				"time", 0.5f, "delay",  0.5f, "easeType", iTween.EaseType.linear
				, "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType[m_currentTest], "oncompletetarget", gameObject));
			}
			else
			{
				iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position,
				"time", 0.5f, "delay",  0.5f, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles,
				"time", 0.5f, "delay",  0.5f, "easeType", iTween.EaseType.linear));
		}
	}
	private void TargetJudge(int StateType)
	{
		
		// Equal counts mean every close dot is filled: the shape reveals its Target and Fill,
		// fades its Rim and the pieces, and ErrorJudge then checks for leftover pieces after 3.5
		// s.
		if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
		{
			m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0 ,"time",0.5f,"delay",0.5f));
			m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject,iTween.Hash("a",0,"time",1f,"delay",2, "easeType", iTween.EaseType.linear));

			iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0,
				"time",  0.5f,"delay",1,"oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));
			for (int i = 0; i < m_RightTargetIst.Count; i++)
			{
				iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0,
    			 "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", gameObject));
			}
			Invoke("ErrorJudge", 3.5f);
		}
		else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
		{
			// Too few pieces: the placed ones flash, on Enter in side mode or on the angle copy in
			// angle mode, and ErrorFlicker then drops the shape.
			if (StateType == 0)
			{
				StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
			}
			else if(StateType == 1)
			{
				StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
			}

			
		}
	}
	
	/// <summary>
	/// A round counts as correct only when the shape was filled and no select target was left over.
	/// </summary>
	private void ErrorJudge()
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
	/// After 1.5 s, flashes error, normal, error, with FlickerTime between steps; with 0.25 this
	/// lasts 2.25 s and leaves items in the error colour, then calls ErrorDropOut.
	/// </summary>
	private IEnumerator ErrorFlicker(List<GameObject> Ist,string Path, float FlickerTime)
	{
		yield return new WaitForSeconds(1.5f);
		for (int i = 0; i < Ist.Count; i++)
		{
			Ist [i].transform.Find(Path).GetComponent <SpriteRenderer> ().color  = m_TargetErrorColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		for (int i = 0; i < Ist.Count; i++)
		{
			Ist [i].transform.Find(Path).GetComponent <SpriteRenderer> ().color  = m_TargetChangeColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		for (int i = 0; i < Ist.Count; i++)
		{
			Ist [i].transform.Find(Path).GetComponent <SpriteRenderer> ().color  = m_TargetErrorColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		ErrorDropOut (m_CurrentType[m_currentTest]);


	}
	/// <summary>
	/// 放置错误内容的内容
	/// </summary>
	private void ErrorDropOut(int type)
	{
		// Every path through here ends in InvokeFinish with the round marked wrong.
		m_currentTestIsCorrect = false;
		// Too few pieces is checked first, so in that case the chosen shape falls no matter
		// whether leftover pieces exist.
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
		{
			// The beacon point goes to the shape sprite's left edge at y = 0; FailedEffect reads
			// it later.
			m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);
			float y =  m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;

			iTween.MoveTo (m_ELASTargetObject,iTween.Hash ("y", y,"time",1,"delay", 0.5f, 
            					"easeType",iTween.EaseType.easeInBack));

			// The select group falls with the shape, ending with its y offset from the shape's new
			// y by the goal dot height plus one.
			iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", y - m_TargetGoalDot.transform.position.y+1, //根据高度比为移动到的高度比
					"time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

		}
		
		else if (type == 0)
		{
			// Leftover pieces drop instead; the beacon point marks the first of them, and each
			// falls with a 0.1 s stagger.
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			float y= m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++)
			{
				// A single leftover piece is both first and last, so this case must carry the
				// InvokeFinish callback itself.
				if (i == 0)
				{
					if (i == m_ErrorTargetIst.Count - 1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", y, "time", 1
						, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack	
						, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
						
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", y, "time", 1, "delay", 0.5f + i * 0.1f
						, "easeType", iTween.EaseType.easeInBack));
					}
				}
				else if (i == m_ErrorTargetIst.Count - 1)
				{
					iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", y, "time", 1, "delay", 0.5f + i * 0.1f
					, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
				}
				else
				{
					iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", y, "time", 1, "delay", 0.5f + i * 0.1f
					, "easeType", iTween.EaseType.easeInBack));
				}
			}
		}
		else if (type == 1)
		{
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			// Angle mode drops to the full Enter height above the ground's y, not half as in side
			// mode.
			float y = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y ;

			for (int i = 0; i < m_ErrorTargetIst.Count; i++)
			{
				if (i == 0)
				{
					if (i == m_ErrorTargetIst.Count - 1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", y
						, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack
						, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
						
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", y
						, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
				else if (i == m_ErrorTargetIst.Count - 1)
				{
					iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", y
					, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack
					, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
				}
				else
				{
					iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", y
					, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
				}
			}
		}
	}

	/// <summary>
	/// Adds 0.5 s after the last drop or judge step before Finish runs.
	/// </summary>
	private void InvokeFinish()
	{
		Invoke("Finish", 0.5f);
    }

	#endregion
	#region 统计测试
	private void Finish()
	{
			p_player.SetActive (true);
			if (m_currentTestIsCorrect)
			{
				m_currentTest++;
				// m_currentTest is advanced first, so after the first pass percent is 1 / 7 ≈
				// 0.143 and after the seventh it is 1.
				float percent = m_currentTest  / (float)m_maxTest;

				UpdatePlayerOnSuccess();
				UpdateStatusBarOnSuccess(percent);
			}
			else
			{
			UpdatePlayerOnSuccess();

			// The failure beacon is shown at m_ErrorGoalDot, which ErrorDropOut placed at the
			// shape edge or at the first leftover piece.
			p_beaconMiddle.SetActive (true);
			FailedEffect();
			UpdateStatusBarOnFailure();
			}
    }
	/// <summary>
    /// 目标失败的光圈效果
    /// </summary>
    private void FailedEffect()
	{
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

	/// <summary>
	/// Destroying the two groups also removes the cancel button, the select targets, the target
	/// buttons and their shape copies.
	/// </summary>
	private void ClearALLTarget()
	{
		if (m_ELASTargetObject != null)
		{
			Destroy (m_ELASTargetObject);
		}
		if (m_SelectTargetGroup != null)
		{
			Destroy (m_SelectTargetGroup);
		}
		if (m_TargetButtonGroup != null)
		{
			Destroy (m_TargetButtonGroup);
		}
		if (m_ELASNumberPanel != null)
		{
			Destroy (m_ELASNumberPanel);
		}
		if (m_ELASelectTargetPanel != null)
		{
			Destroy (m_ELASelectTargetPanel);
		}
		if (m_ELASContrastTargetObject != null)
		{
			Destroy (m_ELASContrastTargetObject);
		}
		if (m_TopPanelTarget != null)
		{
			Destroy (m_TopPanelTarget);
		}
		// The lists must be emptied because the builders append to them and ArrangeTarget chains
		// from index 0; stale entries would point at destroyed objects.
		m_SelectTargetIst.Clear ();
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		m_RightTargetIst.Clear ();
		m_ErrorTargetIst.Clear ();
		m_TargetButtonIst.Clear ();
	}

	/// <summary>
	/// Rebuilds from m_currentTest, so a failed or redone round shows the same shapes and contrast,
	/// and a passed round moves to the next set.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget ();
		m_duringAnimation = false;
		m_IsSelectButtonClick = null;
		// Input is unlocked before the rebuild, so the new buttons respond at once.
		BuildSectionUI ();
	}
	#endregion
	#endregion
}
