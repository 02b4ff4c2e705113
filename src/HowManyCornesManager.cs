/*
 * Runs a Unity counting exercise. The player picks how many pieces to fit onto a shape. The chosen
 * pieces fly onto the shape's target dots and then onto its close dots, and the answer is judged
 * by comparing counts. Start loads the prefabs, builds the background, draws all seven tests in
 * advance and calls BuildSectionUI; NewTest repeats that build after ClearALLTarget for each later
 * test. Level 0 shows one shape and ten clickable numbered buttons, while level 1 shows three
 * shapes to choose from and a preset row of buttons. Input comes in through MouseActions, and from
 * there iTween oncomplete callbacks, Invoke calls and coroutines carry control on to Finish, with
 * m_duringAnimation blocking input in the meantime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
*类型0边的个数-看一边的长短
*类型1角
*第一关 一个目标
*第二关 三个目标
*/
public class HowManyCornesManager : SectionManager 
{

	/// <summary>
	/// Holds the last object that sent a mouse event, except the confirm button, so a confirm press
	/// still acts on the button chosen before it. The name of this object's parent decides how each
	/// event is handled.
	/// </summary>
	GameObject m_buttonName;
	/// <summary>
	/// Holds the shape button the player committed to in level 1.
	/// HideSelectTargetPanelAndMoveTarget takes the shape to judge from inside it.
	/// </summary>
	GameObject m_CurrentClickTarget;
	/// <summary>
	/// Parsed from the clicked button's name: the cancel button gives 0 and button "n" gives n. It
	/// is therefore also how many leading entries of m_SelectTargetIst count as chosen. In level 1
	/// it is overwritten with the full row size.
	/// </summary>
	int m_buttonNumber;//目标选中数量
	int m_CurrentClickTargetNumber;
	/// <summary>
	/// Tablet only: the shape button that was pressed and not yet released. It is cleared when the
	/// pointer leaves that button, so a release commits only when press and release hit the same
	/// button.
	/// </summary>
	GameObject m_IsSelectButtonClick;
	int m_currentLevel;
	/// <summary>
	/// Index of the test being played, from 0 to 6. It only advances in Finish after a correct
	/// answer, so a failed or redone test is rebuilt from the same drawn data.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Set to true only by ErrorJudge when no piece is left over. ErrorDropOut and RedoCurrentTest
	/// set it back to false.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event. It is set when a choice is committed and reset
	/// only by NewTest.
	/// </summary>
	bool m_duringAnimation;

	//target
	bool m_IsRefurbish;
	/// <summary>
	/// For each test, distinct random indices from 0 to 3 into m_ELASTargetObjectIst: one index per
	/// test in level 0, three in level 1.
	/// </summary>
	List<int>[] m_TargetIndex;//目标选择index
	/// <summary>
	/// A position within that test's m_TargetIndex list. In level 1, the index stored there plus
	/// m_IndexOffset sets how many preset buttons are built. It stays 0 when a test has only one
	/// index.
	/// </summary>
	int[] m_CurrentIndex;//当前目标index
	/// <summary>
	/// Picks side (0) or angle (1) handling: which dot subtree is read, which button prefab is
	/// built, what flickers and how far errors drop. InitGameVariables sets 1 for both levels.
	/// </summary>
	int[] m_CurrentType;//目标边--0/角操作--1
    /// <summary>
    /// The y scale given to a right piece's Enter sprite in side mode, indexed by m_FinalTarget, so
    /// that index must stay within these eight entries.
    /// </summary>
    float[] m_SideLong = new float[]{3.83f, 3.31f, 2.34f, 2.1f, 1.79f, 1.66f, 1.5f, 1.42f };
	int m_TempTargetIndex;
	int m_TempCurrentIndex;int TempTargetNum;

	/// <summary>
	/// Added to a shape index to name shape buttons and size the level-1 row, and subtracted from a
	/// shape's target-dot count to get m_FinalTarget. For example, index 2 gives a button named
	/// "5", and 5 target dots give m_FinalTarget 2.
	/// </summary>
	int m_IndexOffset = 3;//索引补偿值
	/// <summary>
	/// Indexes both m_ELASAngleIst in InitAngle and m_SideLong. A shape with fewer than three
	/// target dots would make it negative.
	/// </summary>
	int m_FinalTarget;//达到最终目标的索引值
	int m_maxResult = 10;//最大产生目标数
	/// <summary>
	/// Sizes the per-test arrays and is the denominator of the progress fraction in Finish.
	/// </summary>
	int m_maxTest = 7;//每关最大试题数

	/// <summary>
	/// Prefabs loaded once from p_assetBundle. The two package prefabs are only read for their
	/// children, which InitBackGround copies into lists.
	/// </summary>
	GameObject m_ELASAnglePackagePrefab;
	GameObject m_ELASTargetObjectPackagePrefab;
	GameObject m_ELASNumberPanelPrefab;
	GameObject m_ELASCancelButtonPrefab;
	GameObject m_ELASAngleButtonPrefab;
	GameObject m_ELASSideButtonPrefab;
	GameObject m_ELASTargetButtonPrefab;
	GameObject m_ELASelectTargetPanelPrefab;
	GameObject m_ELASGroundPrefab;// 地面
	GameObject m_ELASFunctionGotPrefab;

	/// <summary>
	/// Live objects of the current test. In level 1, m_ELASTargetObject is repointed to the shape
	/// inside the chosen button before judging.
	/// </summary>
	GameObject m_ELASTargetObject;
	GameObject m_ELASTargetButton;
	GameObject m_SelectTarget;
	GameObject m_AngleTarget;
	GameObject m_ELASCancelButton;
	GameObject m_ELASGround;
	GameObject m_ELASNumberPanel;
	/// <summary>
	/// The Text child of the number panel; its TextMesh shows the chosen count.
	/// </summary>
	GameObject m_ELASNumberPanelText;

	GameObject m_ELASelectTargetPanel;
	GameObject m_ELASFunctionGot;

	//group
	GameObject m_SelectTargetGroup;
	/// <summary>
	/// Empty parents created at the origin for each test. Their names, SelectButtonGroup and
	/// TargetButtonGroup, are what the mouse handlers compare a sender's parent against, and
	/// destroying them in ClearALLTarget removes every button at once.
	/// </summary>
	GameObject m_TargetButtonGroup;

	/// <summary>
	/// The numbered buttons in order, so entry i is the button named i + 1. The cancel button is
	/// not in this list.
	/// </summary>
	List<GameObject> m_SelectTargetIst = new List<GameObject>();
	List<GameObject> m_TargetButtonIst = new List<GameObject>();
	/// <summary>
	/// Target dots and close dots of the current shape, in child order. Right piece i goes to
	/// target dot i and then to close dot i.
	/// </summary>
	List<GameObject> m_AllTargetDotIst = new List<GameObject>();
	List<GameObject> m_AllCloseDotIst = new List<GameObject>();
	/// <summary>
	/// Filled by Distinguish_Right_Error_Dot: right pieces are fitted onto dots, and error pieces
	/// are the leftovers that flicker and drop.
	/// </summary>
	List<GameObject> m_RightTargetIst = new List<GameObject>();
	List<GameObject> m_ErrorTargetIst = new List<GameObject>();

	/// <summary>
	/// Children of the two package prefabs, filled once in package order. They are indexed by
	/// m_FinalTarget and by m_TargetIndex values.
	/// </summary>
	List<GameObject> m_ELASAngleIst = new List<GameObject>();
	List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();

	//PritGoalDot
	GameObject m_TargetGoalDot;
	/// <summary>
	/// Layout anchors found under m_ELASFunctionGot. ErrorDropOut moves m_ErrorGoalDot to where
	/// FailedEffect later places the failure beacon.
	/// </summary>
	GameObject m_SelectTargetGoalDot;
	GameObject m_NumberButtonGoalDot;
	GameObject m_TargetButtonGoalDot;
	GameObject m_PanelGoalDot;
	GameObject m_NumberPanelGoalDot;
	GameObject m_ErrorGoalDot;

	/// <summary>
	/// ErrorFlicker switches the flickering sprites between these two colours, starting and ending
	/// on the error colour.
	/// </summary>
	Color32 m_TargetChangeColor = new Color32(137,62,27,255);
	Color32 m_TargetErrorColor = new Color32(255,90,90,255);

	//背景  
	GameObject m_BackGroundPrefab;
	/// <summary>
	/// The scene object named Background, which is reused, and an optional overlay created over it.
	/// </summary>
	GameObject m_BackGround;
	GameObject m_BackGroundTop;


	/// <summary>
	/// LoadAssetBundle must run first because the font, background and list setup all read its
	/// prefabs. InitBackGround creates the ground and the goal-dot holder that BuildSectionUI
	/// reads. InitGameVariables must also precede BuildSectionUI, which indexes the drawn arrays
	/// with m_currentTest.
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
    
	void Update()
	{
		// Keeps the number panel following the button for the current count every frame while
		// hovering is active.
		if (m_IsRefurbish && !p_blocked)
			RefurbishNumPanel(m_buttonNumber);
	}

	/// <summary>
	/// Places the number panel 0.5 above the button the count refers to. Int 3 uses
	/// m_SelectTargetIst[2], the third button, while 0 uses the cancel button. The text always
	/// shows Int.
	/// </summary>
	void RefurbishNumPanel(int Int)
	{
		if (Int > 0)
		{
			m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, 
				m_SelectTargetIst[Int - 1].transform.position.y + 0.5f,
				0);
			m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
		}
		else
		{
			m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, 
				m_ELASCancelButton.transform.position.y + 0.5f,
				0);
			m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
		}
	}

	protected override void LoadAssetBundle()
	{
		// Every prefab the section uses is loaded by name here; later steps assume none of these
		// lookups failed.
		m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
		m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
		m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject> ("ELASTargetObjectPackage");
		m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");            
		m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
		m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
		m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
		m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");      
		m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");      
		m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");  
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
	}


	/// <summary>
	/// The font is set on the prefab, not on an instance, so every number panel instantiated
	/// afterwards carries it. This has to run after LoadAssetBundle.
	/// </summary>
	void InitAllfont()
	{
		m_ELASNumberPanelPrefab.transform.Find ("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;

		m_ELASNumberPanelPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Copies BG's sprite onto the scene object named Background at sorting order 0. If BG has a
	/// Top child, a new BackgroundTop sprite at order 90 is parented to Background and raised so
	/// its top edge sits 6 above Background's origin. A sprite half-height of 1, for example, puts
	/// it at local y 5.
	/// </summary>
	void ChangeBackGround(GameObject BG)
	{
		float HalfCameraH = 6;
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

		if (BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3(0, HalfCameraH - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	/// <summary>
	/// Called once from Start, so both index lists fill exactly once. The ground is placed with its
	/// bottom edge at y = -6. The goal-dot holder sits at the origin, so its dots' local and world
	/// positions coincide.
	/// </summary>
	void InitBackGround()
	{
		float HalfCameraH = 6;
		ChangeBackGround(m_BackGroundPrefab);

		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
		{
			m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
		{
			m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
		}

		m_ELASGround=GameObject.Instantiate(m_ELASGroundPrefab);
		m_ELASGround.name="Ground";
		m_ELASGround.transform.position = new Vector3(0,-HalfCameraH+m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

		m_ELASFunctionGot = GameObject.Instantiate(m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name = "ELASFunctionGot";
		m_ELASFunctionGot.transform.position = Vector3.zero;
	}

	/// <summary>
	/// Draws all seven tests before play starts, so a redone or failed test replays the same
	/// shapes.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_TargetIndex = new List<int>[m_maxTest];//List<int>相当于二维数组
		m_CurrentIndex = new int[m_maxTest]; 
		m_CurrentType = new int[m_maxTest];

		bool KeyValue = false;
		bool KeyValueSelect = false;
		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				TempTargetNum = 1;
			}
			else if (m_currentLevel == 1)
			{
				TempTargetNum = 3;
			}
			m_TargetIndex[i] = new List<int>();
			while (m_TargetIndex[i].Count < TempTargetNum)
			{
				// Random.Range with integer bounds excludes the maximum, so indices run from 0 to
				// 3. A repeated draw is discarded and drawn again, which makes level 1's three
				// picks three different shapes out of four.
				m_TempTargetIndex = Random.Range(0, 4);
				if (m_TargetIndex[i].Count == 0)
				{
					m_TargetIndex[i].Add(m_TempTargetIndex);
				}
				else
				{
					KeyValue = false;
					for (int j = 0; j < m_TargetIndex[i].Count; j++)
					{
						if (m_TempTargetIndex == m_TargetIndex[i][j])
						{
							KeyValue = true;
							break;
						}
					}
					if (!KeyValue)
					{
						m_TargetIndex[i].Add(m_TempTargetIndex);
					}
				}					
			}
			// Only reached with several indices. It redraws while the pick equals the previous
			// test's position, so consecutive tests differ: a previous pick of 1 forces 0 or 2.
			if (m_TargetIndex[i].Count > 1)
			{
				KeyValueSelect = true;
				while(KeyValueSelect)
				{
					m_TempCurrentIndex = Random.Range(0, m_TargetIndex[i].Count);
					if (i == 0)
					{
						m_CurrentIndex[i] = m_TempCurrentIndex;
						KeyValueSelect = false;
					}
					else if (m_CurrentIndex[i-1] != m_TempCurrentIndex)
					{
						m_CurrentIndex[i] = m_TempCurrentIndex;
						KeyValueSelect = false;
					}
				}
			}	
			// Both levels choose angle handling.
			if (m_currentLevel == 0)
			{
				m_CurrentType[i] = 1;
			}
			else if (m_currentLevel == 1)
			{
				m_CurrentType[i] = 1;
			}

		}
	}

	/// <summary>
	/// The goal dots are looked up only while m_currentTest is 0, and later tests reuse the stored
	/// references. Their positions are reset on every call, in dependent order: the select anchor
	/// takes the panel's y, and the number anchor sits 0.3 above it, giving (0,-3), (-5,-3) and
	/// (-5,-2.7).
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
		}

		m_TargetGoalDot.transform.localPosition=new Vector3(0,2,0);
		m_PanelGoalDot.transform.localPosition=new Vector3(0,-3,0);
		m_SelectTargetGoalDot.transform.localPosition=new Vector3(-5,m_PanelGoalDot.transform.position.y,0);
		m_TargetButtonGoalDot.transform.localPosition=new Vector3(0,2,0);
		m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x,m_SelectTargetGoalDot.transform.position.y+0.3f,0);
		m_ErrorGoalDot.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The player is hidden, rotation-frozen, scaled to 0.8 and placed at x -8, at the ground's y
	/// plus half its own height. Level 0 builds the single shape, reads its dots for the current
	/// type, and adds ten clickable buttons and a hidden number panel. Level 1 builds three shape
	/// buttons and a non-clickable row sized from the drawn index; its dots are read only after a
	/// shape is chosen.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.gameObject.SetActive(false);        
		p_player.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		InitPritAndAllDot();
		InitGroup();
		InitSelectTargetPanel();

		if (m_currentLevel == 0)
		{
			InitTarget(m_TargetIndex[m_currentTest][0]);
			ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
			InitSelectTarget(10, m_SelectTargetGoalDot, true);
			InitNumberPanel();
			m_ELASNumberPanel.SetActive(false);
		}
		else if (m_currentLevel == 1)
		{
			InitTargetButton();
			InitSelectTarget(m_TargetIndex[m_currentTest][m_CurrentIndex[m_currentTest]] + m_IndexOffset, m_SelectTargetGoalDot, false);
		}
	}

	/// <summary>
	/// Fresh parents are made for every build because ClearALLTarget destroys the previous ones.
	/// </summary>
	void InitGroup()
	{
		m_SelectTargetGroup = new GameObject("SelectButtonGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;

		m_TargetButtonGroup = new GameObject("TargetButtonGroup");
		m_TargetButtonGroup.transform.position = Vector3.zero;
	}

	/// <summary>
	/// The name CurrentTarget is what HideSelectTargetPanelAndMoveTarget looks up under the chosen
	/// level-1 button. Each call overwrites m_ELASTargetObject, so after InitTargetButton it points
	/// at the last shape built.
	/// </summary>
	void InitTarget(int Index)
	{
		m_ELASTargetObject = GameObject.Instantiate(m_ELASTargetObjectIst[Index]);
		m_ELASTargetObject.name = "CurrentTarget";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
	}

	/// <summary>
	/// Clears and refills both dot lists in child order from the shape's SideDot or AngleDot
	/// subtree. Any other StateType leaves them empty. The target-dot count later decides how many
	/// pieces are right and what m_FinalTarget is.
	/// </summary>
	void ErgodicTargetDot(GameObject InitTarget, int StateType)
	{
		m_AllTargetDotIst.Clear();
		m_AllCloseDotIst.Clear();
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

	void InitSelectTargetPanel()
	{
		// The panel sits at the panel anchor, (0,-3), and is faded out and hidden once a choice is
		// committed.
		m_ELASelectTargetPanel = GameObject.Instantiate(m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
	}

	/// <summary>
	/// Builds a cancel button named "0", then TargetNum buttons named "1" to TargetNum, so
	/// int.Parse of a name gives the count chosen. Each button starts 1 right of Pos, and
	/// ArrangeTarget then spaces them 1 apart: with Pos at x -5, the cancel sits at -5 and ten
	/// buttons run from -4 to 5. Without IsSelect the row is preset: the cancel is hidden, every
	/// button shows its Enter state, and none gets a mouse handler.
	/// </summary>
	void InitSelectTarget(int TargetNum, GameObject Pos, bool IsSelect)
	{
		m_ELASCancelButton = GameObject.Instantiate (m_ELASCancelButtonPrefab);
		m_ELASCancelButton.name = "0";
		m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
		m_ELASCancelButton.transform.localPosition=Pos.transform.position;
		m_ELASCancelButton.AddComponent<OnMouseAction>();

		for (int i = 0; i < TargetNum; i++)
		{
			if (m_CurrentType[m_currentTest] == 0)
			{
				m_SelectTarget = GameObject.Instantiate (m_ELASSideButtonPrefab);
			}
			else if (m_CurrentType[m_currentTest] == 1)
			{
				m_SelectTarget = GameObject.Instantiate (m_ELASAngleButtonPrefab);
			}
			m_SelectTarget.name = (i + 1).ToString(); 
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1,
				Pos.transform.position.y,
				Pos.transform.position.z);

			// Only clickable buttons get OnMouseAction, which is what routes their events to
			// MouseActions.
			if (IsSelect)
				m_SelectTarget.AddComponent<OnMouseAction>();
			else
			{
				m_ELASCancelButton.SetActive(false);
				m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
				m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
			}
			m_SelectTargetIst.Add(m_SelectTarget);
		}

		ArrangeTarget(m_SelectTargetIst,1,0,ArrangeType.OneRowRandomNumHorizontal);

		// Raises every angle button by half the height of the Idle sprite of the last button
		// built.
		if (m_CurrentType[m_currentTest] == 1)
		{
			float Extents = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
			for (int i = 0; i < m_SelectTargetIst.Count; i++)
			{
				m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x,
					m_SelectTargetIst[i].transform.position.y + Extents,
					0);
			}
		}
	}

	/// <summary>
	/// Puts one copy of m_ELASAngleIst[Index] into the Target child of each of the first Num
	/// parents. Num must not exceed Parent.Count.
	/// </summary>
	void InitAngle(int Index, int Num, List<GameObject> Parent)
	{
		for (int i = 0; i < Num; i++)
		{
			m_AngleTarget = GameObject.Instantiate (m_ELASAngleIst[Index]);
			m_AngleTarget.name = "AngleTarget"; 
			m_AngleTarget.transform.parent = Parent[i].transform.Find ("Target").transform;
			m_AngleTarget.transform.localPosition = Vector3.zero;
		}
	}
		
	/// <summary>
	/// The loop is fixed at three, matching the three indices drawn for level 1. Each button wraps
	/// a shape built by InitTarget and is named index + 3. All start at the same anchor, then
	/// CentreArrangeTarget spreads them 5 apart: the middle one stays at x 0 and the others go to
	/// -5 and 5.
	/// </summary>
	void InitTargetButton()
	{
		for (int i = 0; i < 3; i++)
		{
			m_ELASTargetButton = GameObject.Instantiate(m_ELASTargetButtonPrefab);

			//build target
			InitTarget(m_TargetIndex[m_currentTest][i]);
			m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
			m_ELASTargetObject.transform.localPosition = Vector3.zero;

			m_ELASTargetButton.name = (m_TargetIndex[m_currentTest][i] + m_IndexOffset).ToString();
			m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
			m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
			m_ELASTargetButton.AddComponent<OnMouseAction>();
			m_TargetButtonIst.Add(m_ELASTargetButton);
		}
		CentreArrangeTarget(m_TargetButtonIst,5,false,ArrangeType.CentreArrangeHorizontal);
	}

	void InitNumberPanel()
	{
		m_ELASNumberPanel = GameObject.Instantiate (m_ELASNumberPanelPrefab);
		m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;
	}

	/// <summary>
	/// Only the two OneRow values are handled by ArrangeTarget and the two Centre values by
	/// CentreArrangeTarget; the MoreRow values have no handling.
	/// </summary>
	enum ArrangeType
	{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical,
	}
		
	/// <summary>
	/// Lays the objects out as a chain: each is placed one step from the previous object's
	/// already-updated position, so the first stays put. Types other than the two OneRow values
	/// leave positions unchanged, and an empty list only logs an error.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{	
		if (Ist.Count > 0)
		{
			switch(arrangeType)
			{
			case ArrangeType.OneRowRandomNumHorizontal:
				for (int i = 1; i < Ist.Count; i++)
				{
					Ist[i].transform.position = Ist[i-1].transform.position+ObjdistanceX*new Vector3 (1, 0, 0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for (int i = 1; i < Ist.Count; i++)
				{
					Ist[i].transform.position = Ist[i-1].transform.position+ObjdistanceY*new Vector3 (0, 1, 0);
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
	/// Spreads objects that share one starting point symmetrically about it, moving each relative
	/// to its own position. The group parents sit at the origin, so assigning world values to
	/// localPosition gives the same result. A single item returns unchanged, and an empty list only
	/// logs.
	/// </summary>
	void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
	{
		if (Ist.Count > 0)
		{
			switch(arrangeType)
			{
			case ArrangeType.CentreArrangeHorizontal:
				if (Ist.Count == 1)
					return;
				// Even count: the two middle items move half a step each way and every further
				// item one more step. With 4 items and step 5, items 1 and 0 move -2.5 and -7.5,
				// and items 2 and 3 move +2.5 and +7.5.
				if (Ist.Count % 2 == 0)
				{
					float Offset = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					{
						if (i == Ist.Count / 2 - 1)
						{
							if (IsTween)
								iTween.MoveTo(Ist[Ist.Count / 2 - 1], 
									iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Offset,
										"time", 1f,
										"easeType", iTween.EaseType.easeOutElastic));
							else
								Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Offset,
									                                                 Ist[Ist.Count / 2 - 1].transform.position.y,
									                                                 Ist[Ist.Count / 2 - 1].transform.position.z);
							Offset = Offset + Objdistance;
						}
						else
						{
							if (IsTween)
								iTween.MoveTo (Ist [i], 
									iTween.Hash ("x", Ist [i].transform.position.x - Offset,
										"easeType", iTween.EaseType.easeOutElastic, "time", 1f));
							else
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - Offset,
									Ist [i].transform.position.y,
									Ist [i].transform.position.z);
							Offset = Offset + Objdistance;
						}
					}

					Offset = Objdistance / 2;
					for (int i = Ist.Count / 2; i < Ist.Count; i++)
					{
						if (i == Ist.Count / 2)
						{
							if (IsTween)
								iTween.MoveTo(Ist[Ist.Count / 2], 
									iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Offset,
										"easeType", iTween.EaseType.easeOutElastic,
										"time", 1f));
							else
								Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Offset,
									                                                 Ist[Ist.Count / 2].transform.position.y,
									                                                 Ist[Ist.Count / 2].transform.position.z);
							Offset = Offset + Objdistance;
						}
						else
						{
							if (IsTween)
								iTween.MoveTo(Ist[i],
									iTween.Hash("x", Ist[i].transform.position.x + Offset,
										"easeType", iTween.EaseType.easeOutElastic,
										"time", 1f));
							else
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Offset,
									                                        Ist[i].transform.position.y,
									                                        Ist[i].transform.position.z);
							Offset = Offset + Objdistance;
						}
					}
				}
				else
				{
					// Odd count: the middle item, Count / 2, stays put and the others move a whole
					// step at a time. With 3 items and step 5, item 0 moves -5 and item 2 moves
					// +5.
					float Offset = Objdistance;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					{
						if (IsTween)
							iTween.MoveTo(Ist[i], 
								iTween.Hash("x", transform.position.x - Offset,
									"easeType", iTween.EaseType.easeOutElastic,
									"time", 1f));
						else
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Offset,
								                                Ist[i].transform.position.y,
								                                Ist[i].transform.position.z);
						Offset = Offset + Objdistance;
					}
					Offset = Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
					{
						if (IsTween)
							iTween.MoveTo(Ist[i], 
								iTween.Hash("x", transform.position.x + Offset,
									"easeType", iTween.EaseType.easeOutElastic,
									"time", 1f));
						else
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Offset,
								                                Ist[i].transform.position.y,
								                                Ist[i].transform.position.z);
						Offset = Offset + Objdistance;
					}
				}
				break;
			// The vertical layout mirrors the horizontal one on the y axis, with the same offsets.
			case ArrangeType.CentreArrangeVertical:
				if (Ist.Count == 1)
					return;
				if (Ist.Count % 2 == 0)
				{
					float Offset = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					{
						if (i == Ist.Count / 2 - 1)
						{
							if (IsTween)
								iTween.MoveTo(Ist[Ist.Count / 2 - 1], 
									iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Offset,
										"time", 1f,
										"easeType", iTween.EaseType.easeOutElastic));
							else
								Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
									                                                 Ist[Ist.Count / 2 - 1].transform.position.y - Offset,
									                                                 Ist[Ist.Count / 2 - 1].transform.position.z);
							Offset = Offset + Objdistance;
						}
						else
						{
							if (IsTween)
								iTween.MoveTo(Ist[i], 
									iTween.Hash("y", Ist[i].transform.position.y - Offset,
										"easeType", iTween.EaseType.easeOutElastic, "time", 1f));
							else
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
									Ist[i].transform.position.y - Offset,
									Ist[i].transform.position.z);
							Offset = Offset + Objdistance;
						}
					}

					Offset = Objdistance / 2;
					for (int i = Ist.Count / 2; i < Ist.Count; i++)
					{
						if (i == Ist.Count / 2)
						{
							if (IsTween)
								iTween.MoveTo(Ist[Ist.Count / 2], 
									iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Offset,
										"easeType", iTween.EaseType.easeOutElastic,
										"time", 1f));
							else
								Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x,
									                                                 Ist[Ist.Count / 2].transform.position.y + Offset,
									                                                 Ist[Ist.Count / 2].transform.position.z);
							Offset = Offset + Objdistance;
						}
						else
						{
							if (IsTween)
								iTween.MoveTo(Ist[i],
									iTween.Hash("y", Ist[i].transform.position.y + Offset,
										"easeType", iTween.EaseType.easeOutElastic,
										"time", 1f));
							else
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
									Ist[i].transform.position.y + Offset,
									Ist[i].transform.position.z);
							Offset = Offset + Objdistance;
						}
					}
				}
				else
				{
					float Offset = Objdistance;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					{
						if (IsTween)
							iTween.MoveTo(Ist[i], 
								iTween.Hash("y", transform.position.y - Offset,
									"easeType", iTween.EaseType.easeOutElastic,
									"time", 1f));
						else
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
								                                Ist[i].transform.position.y - Offset,
								                                Ist[i].transform.position.z);
						Offset = Offset + Objdistance;
					}
					Offset = Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
					{
						if (IsTween)
							iTween.MoveTo(Ist[i], 
								iTween.Hash("y", transform.position.y + Offset,
									"easeType", iTween.EaseType.easeOutElastic,
									"time", 1f));
						else
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
								                                Ist[i].transform.position.y + Offset,
								                                Ist[i].transform.position.z);
						Offset = Offset + Objdistance;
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
	/// Ignored while animating. Because m_currentTest is unchanged, NewTest rebuilds the same drawn
	/// test.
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
	/// Tablet input, where a hover-like enter acts as the choice and a separate confirm press
	/// commits it.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		switch(eventString)
		{
		case "enter":
			// Entering a numbered button first clears every highlight, then highlights buttons 1
			// to n and the button itself, and enables confirm. Choosing 3 after 5, for example,
			// leaves only three lit.
			if (m_buttonName.transform.parent.name == "SelectButtonGroup")
			{
				m_buttonNumber = int.Parse(m_buttonName.name);
				m_IsRefurbish = false;
				m_ELASNumberPanel.SetActive(false);
				m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
				m_ELASCancelButton.transform.Find("Enter").gameObject.SetActive(false);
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
				ChangeiOSConfirmButton(true);
			}
			break;
		case "exit":
			// Leaving the button that is still pressed cancels that press and removes its rim.
			if (m_buttonName.transform.parent.name == "TargetButtonGroup" && sender == m_IsSelectButtonClick)
			{
				m_IsSelectButtonClick = null;	
				m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
			}
			break;
		case "down":
			// Confirm commits m_buttonNumber, which the last enter set, using the same sequence as
			// a desktop click on a numbered button.
			if (sender == p_iOSConfirmButton)
			{
				RefurbishNumPanel(m_buttonNumber);
				m_ELASNumberPanel.SetActive(true);
				iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
				m_ELASCancelButton.SetActive(false);
				for (int i = 0; i < m_buttonNumber; i++)
				{
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
				} 
				m_duringAnimation = true;
				HideUnnecessaryTarget();
				// A count of 0 skips the fitting animation and treats the test as failed at once.
				if (m_buttonNumber == 0)
				{      
					iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
					ErrorDropOut(m_CurrentType[m_currentTest]);
				}
				else
				{                      
					HideSelectTargetPanelAndMoveTarget();
				}
				ChangeiOSConfirmButton(false);
			}
			else if (m_buttonName.transform.parent.name == "TargetButtonGroup")
			{
				// Records the pressed shape button and keeps the rim on it alone.
				m_IsSelectButtonClick = sender;
				for (int i = 0; i < m_TargetButtonIst.Count; i++)
				{
					m_TargetButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
				}
				m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
			}
			break;
		case "up":
			if (m_buttonName.transform.parent.name == "TargetButtonGroup")
			{
				// Commits only when the press was recorded and not cancelled by an exit. HideBtn
				// runs 0.3 s later.
				if (m_IsSelectButtonClick)
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_duringAnimation = true;
					Invoke("HideBtn", 0.3f);
					m_IsSelectButtonClick = null;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Input is dropped while animating or blocked, and status-bar children are left to the base
	/// class. The redo button still falls through to the checks below.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) 
	{
		if(m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);

		if(p_blocked)
			return;
		
		if(sender == p_redo && eventString == "down")
			RedoCurrentTest();
		
		if(sender.transform.parent == p_statusBar.transform)
			return;


		// The confirm button is kept out of m_buttonName so the tablet confirm path still sees the
		// chosen button.
		if (sender != p_iOSConfirmButton)
			m_buttonName = sender;


		// Tablets use the select-then-confirm flow; other devices use hover and click.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			switch (eventString)
			{
			case "enter":
				// Hover rims a shape button. On a numbered button, hover lights buttons 1 to n and
				// starts the number panel following the count.
				if (m_buttonName.transform.parent.name == "TargetButtonGroup")
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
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

				// Leaving a numbered button stops the panel following and clears every highlight.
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
				// Clicking a shape button commits to it and starts HideBtn after 0.3 s.
				if (m_buttonName.transform.parent.name == "TargetButtonGroup")
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_duringAnimation = true;
					Invoke("HideBtn", 0.3f);
				}

				// Clicking a numbered button commits its count. The panel flashes and fades, the
				// cancel button goes, the chosen buttons switch to Enter and the rest shrink away;
				// a count of 0 fails at once.
				if (m_buttonName.transform.parent.name == "SelectButtonGroup")
				{
					m_buttonNumber = int.Parse(m_buttonName.name);
					RefurbishNumPanel(m_buttonNumber);
					m_ELASNumberPanel.SetActive(true);
					iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
					m_ELASCancelButton.SetActive(false);
					for (int i = 0; i < m_buttonNumber; i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					m_duringAnimation = true;
					HideUnnecessaryTarget();
					if (m_buttonNumber == 0)
					{
						
							iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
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
	/// Shrinks every button past the chosen count to zero over 0.5 s and then deactivates it
	/// through Hide. With 4 chosen out of 10, buttons 5 to 10 go.
	/// </summary>
	void HideUnnecessaryTarget()
	{
		for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
		{
			iTween.ScaleTo(m_SelectTargetIst[i], 
				iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce,
					"oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// Shrinks and hides the shapes that were not chosen. The chosen one slides to x 0 after a 1 s
	/// delay unless it is already there, then MoveCurrentNumberButton runs.
	/// </summary>
	void HideBtn()
	{
		for (int i = 0; i < m_TargetButtonIst.Count; i++)
		{
			if (m_TargetButtonIst[i] != m_buttonName)
			{
				iTween.ScaleTo(m_TargetButtonIst[i], 
					iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce,
						"oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i], "oncompletetarget", gameObject));
			}
			else
			{
				m_CurrentClickTarget = m_TargetButtonIst[i];
				m_CurrentClickTargetNumber =  int.Parse(m_CurrentClickTarget.name);
				m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
				if (m_CurrentClickTarget.transform.position.x != 0)
				{
					iTween.MoveTo(m_CurrentClickTarget, 
						iTween.Hash("x", 0, "speed", 6, "delay",1,
							"easeType", iTween.EaseType.easeOutElastic,
							"oncomplete","MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", gameObject));
				}
				else
				{
					MoveCurrentNumberButton(m_CurrentClickTarget);
				}


			}
		}
	}

	/// <summary>
	/// Used by name as the oncomplete target of many tweens, to deactivate the object once its fade
	/// or shrink ends.
	/// </summary>
	void Hide(GameObject I)
	{
		I.SetActive(false);
	}

	/// <summary>
	/// Fades out the chosen button's Idle frame after 0.5 s and then hides it. The next step starts
	/// after 1 s, once that fade is done.
	/// </summary>
	void MoveCurrentNumberButton(GameObject I)
	{
		iTween.ColorTo(I.transform.Find("Idle").gameObject, 
			iTween.Hash("a", 0, "time", 0.5f,"delay",0.5f,
				"oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", gameObject));
		Invoke("HideSelectTargetPanelAndMoveTarget",1);
	}

	/// <summary>
	/// Fades out and hides the button panel and builds the fit. In level 1 the judged shape becomes
	/// the one inside the chosen button, its dots are read, and every preset button counts as
	/// chosen.
	/// </summary>
	void HideSelectTargetPanelAndMoveTarget()
	{
		iTween.ColorTo(m_ELASelectTargetPanel, 
			iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));
		//如果关卡为动态
		if (m_currentLevel == 1)
		{
			m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;

			ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
			m_buttonNumber = m_SelectTargetIst.Count;
		}
		// Example: a shape with 4 target dots gives m_FinalTarget 1. Each chosen button then gets
		// angle graphic 1, and side mode uses m_SideLong[1].
		m_FinalTarget = m_AllTargetDotIst.Count - m_IndexOffset;
		InitAngle(m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
		Distinguish_Right_Error_Dot();
		StartCoroutine(MoveToTargetRelativelyTargetDot());
	}

	/// <summary>
	/// The first min(chosen, target dots) buttons are right and the rest are errors. Choosing 6 on
	/// a 4-dot shape makes buttons 1 to 4 right and 5 to 6 errors. Choosing fewer than the dots
	/// leaves no errors, and TargetJudge catches that case instead.
	/// </summary>
	void Distinguish_Right_Error_Dot()
	{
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
	/// Waits 1 s so the panel fade and button shrinking finish before the pieces move.
	/// </summary>
	IEnumerator MoveToTargetRelativelyTargetDot()
	{
		yield return new WaitForSeconds(1);
		MoveRightTargetList(m_RightTargetIst,m_AllTargetDotIst,m_CurrentType[m_currentTest]);
	}

	/// <summary>
	/// Moves and rotates each right piece onto the matching target dot with a staggered delay of
	/// 0.5 + 0.1 i, so three pieces start at 0.5, 0.6 and 0.7 s. Only the last piece's completion
	/// continues the chain, choosing the side or angle reveal.
	/// </summary>
	void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
	{
		for (int i = 0; i < Ist.Count; i++)
		{
			if (i == Ist.Count - 1)
			{
				if (StateType == 0)
				{
					iTween.MoveTo(Ist[i], 
						iTween.Hash("position", targetIst[i].transform.position,
							"time", 1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutElastic,
							"oncomplete", "ShowRelativelyTargetSide",
							"oncompletetarget", gameObject));
				}
				else if (StateType == 1)
				{
					iTween.MoveTo(Ist[i], 
						iTween.Hash("position", targetIst[i].transform.position,
							"time", 1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutElastic,
							"oncomplete", "ShowRelativelyTargetAngle",
							"oncompletetarget", gameObject));
				}
			}
			else
			{
				iTween.MoveTo(Ist[i], 
					iTween.Hash("position", targetIst[i].transform.position,
						"time", 1,
						"delay", 0.5f + i * 0.1f,
						"easeType", iTween.EaseType.easeOutElastic));
			}

			iTween.RotateTo(Ist[i],
				iTween.Hash("rotation", targetIst[i].transform.eulerAngles,
					"time", 1,
					"delay", 0.5f + i * 0.1f,
					"easeType", iTween.EaseType.easeOutElastic));
		}
	}
		
	/// <summary>
	/// Stretches each right piece's Enter sprite to this shape's side length. Only the last piece's
	/// completion moves everything on to the close dots.
	/// </summary>
	void ShowRelativelyTargetSide()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{
			if (i == m_RightTargetIst.Count - 1)
			{
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, 
					iTween.Hash("y", m_SideLong[m_FinalTarget],
						"time", 1f, "delay", 0.5f,
						"easetype", iTween.EaseType.easeOutElastic,
						"oncomplete", "MoveToTargetRelativelyCloseDot",
						"oncompletetarget", gameObject));
			}
			else
			{
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, 
					iTween.Hash("y", m_SideLong[m_FinalTarget],
						"time", 1f, "delay", 0.5f,
						"easetype", iTween.EaseType.easeOutElastic));
			}
		}

	}

	/// <summary>
	/// Fades each right piece's Enter sprite out while its Target child, with the angle graphic
	/// added by InitAngle, fades in from transparent. The last piece's completion continues the
	/// chain.
	/// </summary>
	void ShowRelativelyTargetAngle()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{
			iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, 
				iTween.Hash("a", 0,
					"time", 1f, "delay", 0.5f,
					"easetype", iTween.EaseType.easeOutElastic));
			m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
			if (i == m_RightTargetIst.Count - 1)
			{
				iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, 
					iTween.Hash("a", 0,
						"time", 1f, "delay", 0.5f,
						"easetype", iTween.EaseType.easeOutElastic,
						"oncomplete", "MoveToTargetRelativelyCloseDot",
						"oncompletetarget", gameObject));
			}
			else
			{
				iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,
					iTween.Hash("a", 0,
						"time", 1f, "delay", 0.5f,
						"easetype", iTween.EaseType.easeOutElastic));
			}
		}
	}
		
	/// <summary>
	/// Moves and rotates right piece i onto close dot i over 0.5 s. Only the last piece's
	/// completion calls TargetJudge, passing the current type as its parameter.
	/// </summary>
	void MoveToTargetRelativelyCloseDot()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{
			if (i == m_RightTargetIst.Count - 1)
            {
                iTween.MoveTo(m_RightTargetIst[i],
                        iTween.Hash("position", m_AllCloseDotIst[i].transform.position,
                            "time", 0.5f,
                            "delay", 0.5f,
                            "easeType", iTween.EaseType.easeOutElastic,
                            "oncomplete", "TargetJudge",
                            "oncompleteparams", m_CurrentType[m_currentTest],
                            "oncompletetarget", gameObject));
            }
			else
			{
				iTween.MoveTo(m_RightTargetIst[i], 
					iTween.Hash("position", m_AllCloseDotIst[i].transform.position,
						"time", 0.5f,
						"delay",0.5f,
						"easeType", iTween.EaseType.easeOutElastic));
			}
			iTween.RotateTo(m_RightTargetIst[i], 
				iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles,
					"time", 0.5f,
					"delay", 0.5f,
					"easeType", iTween.EaseType.easeOutElastic));
		}
	}
		
	/// <summary>
	/// When the right pieces match the close dots one for one, the shape's Target and then, after 2
	/// s, its Fill fade in, while the rim and pieces fade out; ErrorJudge follows 3.5 s later. With
	/// too few pieces, the fitted pieces flicker and ErrorFlicker then drops them through
	/// ErrorDropOut.
	/// </summary>
	void TargetJudge(int StateType)
	{
		//目标回到切口
		if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
		{
			//目标变透明  不占位
			m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, 
				iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
			//小黄人填色
			m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, 
				iTween.Hash("a",0,"time",1f, "delay", 2, "easeType", iTween.EaseType.easeOutElastic));
			iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, 
				iTween.Hash("a",0,"time",0.5f, "delay",1,"oncompete","Hide","oncompleteparams",m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));
			for (int i = 0; i < m_RightTargetIst.Count; i++)
			{
				iTween.ColorTo(m_RightTargetIst[i], 
					iTween.Hash("a",0,"time",0.5f, "delay",1,"oncompete","Hide","oncompleteparams",m_RightTargetIst[i], "oncompletetarget", gameObject));
			}
			Invoke("ErrorJudge", 3.5f);
		}
		else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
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
		
	/// <summary>
	/// With the shape complete, any leftover error pieces flicker and then drop. With none left
	/// over, the test counts as correct.
	/// </summary>
	void ErrorJudge()
	{
		if (m_ErrorTargetIst.Count > 0)
		{
			StartCoroutine(ErrorFlicker(m_ErrorTargetIst , "Enter", 0.25f));
		}
		else
		{
			m_currentTestIsCorrect = true;
			InvokeFinish();
		}
	}

	/// <summary>
	/// Waits 1.5 s, then switches the sprite at Path on every listed piece to the error colour,
	/// then the other colour, then the error colour again, each held for FlickerTime. With 0.25 s
	/// the whole flicker takes 2.25 s before ErrorDropOut.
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
	/// 边操作、角操作分开进行是为了最后的显示效果更全面
	/// </summary>
	/// <param name="type">边或角的操作</param>
	void ErrorDropOut(int type)
	{
		// With too few pieces, including a count of 0, the shape and the whole button group drop
		// together. Otherwise the error pieces drop in turn. Each path ends in InvokeFinish, and
		// m_ErrorGoalDot marks where the failure beacon will appear.
		m_currentTestIsCorrect = false;
		//如果选择的目标数小于应选数  都做下落处理
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
		{
			//当前目标下落
			m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 
				0, 
				0);
			// The shape drops until its centre is half its Target height above the ground's y. The
			// group drops by the same distance: with ground y -5 and half-height 1 the shape goes
			// from 2 to -4, and the group from 0 to -6.
			float CurrentDropOutDis = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
			iTween.MoveTo(m_ELASTargetObject, 
				iTween.Hash("y", CurrentDropOutDis,
					"time",1,
					"delay", 0.5f, 
					"easeType", iTween.EaseType.easeOutBounce));

			//选择目标下落
			iTween.MoveTo(m_SelectTargetGroup, 
				iTween.Hash("y", CurrentDropOutDis - m_TargetGoalDot.transform.position.y,
					"time",1,
					"delay", 0.5f, 
					"easeType", iTween.EaseType.easeOutBounce,
					"oncomplete", "InvokeFinish",
					"oncompletetarget", gameObject));

		}
		//如果选择的目标数大于应选择数  所有目标下落处理
		else if (type == 0)
		{
			// Side pieces land with their centre half an Enter height above the ground's y, 0.1 s
			// apart. Only the last piece's tween calls InvokeFinish; a single piece is both first
			// and last.
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			float CurrentDropOutDis = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++)
			{
				if (i == 0 && i == m_ErrorTargetIst.Count - 1)
				{
					iTween.MoveTo(m_ErrorTargetIst[i], 
						iTween.Hash("y", CurrentDropOutDis,
							"time",1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutBounce,
							"oncomplete", "InvokeFinish",
							"oncompletetarget", gameObject));
				}
				else if (i == 0)
				{
					iTween.MoveTo(m_ErrorTargetIst[i], 
						iTween.Hash("y", CurrentDropOutDis,
							"time",1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutBounce));
				}
				else if (i == m_ErrorTargetIst.Count - 1)
				{
					iTween.MoveTo(m_ErrorTargetIst[i], 
						iTween.Hash("y", CurrentDropOutDis,
							"time",1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutBounce,
							"oncomplete", "InvokeFinish",
							"oncompletetarget", gameObject));
				}
				else
				{
					iTween.MoveTo(m_ErrorTargetIst[i], 
						iTween.Hash("y", CurrentDropOutDis,
							"time",1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutBounce));
				}
			}
		}
		//如果选择的目标数大于应选择数  所有目标下落处理
		//带三角的所有目标下落处理
		else if (type == 1)
		{
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			// Angle pieces use the full Enter height rather than half of it, so they stop higher
			// above the ground than side pieces.
			float CurrentDropOutDis = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++)
			{
				if (i == 0 && i == m_ErrorTargetIst.Count - 1)
				{
					iTween.MoveTo(m_ErrorTargetIst[i], 
						iTween.Hash("y", CurrentDropOutDis,
							"time",1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutBounce,
							"oncomplete", "InvokeFinish",
							"oncompletetarget", gameObject));
				}
				else if (i == 0)
				{
					iTween.MoveTo(m_ErrorTargetIst[i], 
						iTween.Hash("y", CurrentDropOutDis,
							"time",1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutBounce));
				}
				else if (i == m_ErrorTargetIst.Count - 1)
				{
					iTween.MoveTo(m_ErrorTargetIst[i], 
						iTween.Hash("y", CurrentDropOutDis,
							"time",1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutBounce,
							"oncomplete", "InvokeFinish",
							"oncompletetarget", gameObject));
				}
				else
				{
					iTween.MoveTo(m_ErrorTargetIst[i], 
						iTween.Hash("y", CurrentDropOutDis,
							"time",1,
							"delay", 0.5f + i * 0.1f,
							"easeType", iTween.EaseType.easeOutBounce));
				}
			}
		}
	}


	/// <summary>
	/// Adds 0.5 s after the last animation before Finish.
	/// </summary>
	void InvokeFinish()
	{
		Invoke("Finish", 0.5f);
	}

	/// <summary>
	/// Shows the player and updates it in both outcomes. Success advances the test and reports
	/// progress; failure shows the beacon at the error mark and keeps the same test.
	/// </summary>
	void Finish()
	{
		p_player.SetActive(true);  
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress after the third correct test is 3 / 7, about 0.43; the casts avoid integer
			// division to 0.
			float a = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(a);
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
	/// m_ErrorGoalDot was placed by ErrorDropOut, so this must run after it.
	/// </summary>
	void FailedEffect()
	{
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}


	/// <summary>
	/// Destroying the group parents also removes every button and level-1 shape under them. The
	/// lists are cleared so the next build starts empty, since several of them are only ever
	/// appended to.
	/// </summary>
	void ClearALLTarget()
	{
		if (m_ELASTargetObject != null)
			Destroy (m_ELASTargetObject);
		if (m_SelectTargetGroup != null)
			Destroy (m_SelectTargetGroup);
		if (m_TargetButtonGroup != null)
			Destroy (m_TargetButtonGroup);
		if (m_ELASNumberPanel != null)
			Destroy (m_ELASNumberPanel);
		if (m_ELASelectTargetPanel != null)
			Destroy (m_ELASelectTargetPanel);

		m_SelectTargetIst.Clear ();
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		m_RightTargetIst.Clear ();
		m_ErrorTargetIst.Clear ();
		m_TargetButtonIst.Clear ();
	}

	/// <summary>
	/// Rebuilds the scene for m_currentTest after clearing. The input flags are reset here because
	/// the animation chain that set them has ended.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget();
		m_duringAnimation = false;
		m_IsSelectButtonClick = null;
		BuildSectionUI();
	}
}
