/*
 * Runs a shape-building exercise in a Unity scene. Each round shows either one outline or three
 * shapes to choose from, and the child supplies a count of side or corner pieces that then animate
 * onto the outline's dots. Start loads prefabs from the asset bundle, builds the background,
 * pre-rolls the shapes for every round in InitGameVariables, and then calls BuildSectionUI for the
 * current round. Mouse events reach MouseActions, which picks a desktop or tablet path. A
 * confirmed pick starts a chain of iTween callbacks and Invoke calls that ends in Finish, and
 * m_duringAnimation blocks input along that chain. NewTest destroys the round's objects and clears
 * the shared lists before it rebuilds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PickGeometricShapes2DManager : SectionManager
{
	/// <summary>
	/// Selects the layout used by ArrangeTarget and CentreArrangeTarget; ArrangeTarget matches the
	/// OneRow values and CentreArrangeTarget matches the Centre values.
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
//=====【{=================================================实例化游戏对象】
	private GameObject m_buttonName;
	/// <summary>
	/// Shape button picked in a choose-shape level, set in HideBtn;
	/// HideSelectTargetPanelAndMoveTarget later takes its Target/CurrentTarget child as the
	/// outline.
	/// </summary>
	private GameObject m_CurrentClickTarget;
	/// <summary>
	/// Count the child chose, parsed from a count button's name, so 0 means the cancel button. In
	/// levels 1 and 3 HideSelectTargetPanelAndMoveTarget overwrites it with the full button count.
	/// </summary>
	private int m_buttonNumber;
	private int m_CurrentClickTargetNumber;
	/// <summary>
	/// Tablet path only: holds the shape button pressed with "down". Leaving that button with
	/// "exit" clears it, so a later "up" is not taken as a pick.
	/// </summary>
	private GameObject m_IsSelectButtonClick;
//=====【}=================================================实例化游戏对象】

//=====【{=================================================实例化游戏变量】
	private float[] m_SideLong = {3.83f,3.31f,2.34f,2.1f,1.79f,1.66f,1.5f,1.42f};
	/// <summary>
	/// Copied from GameController in InitGameVariables; the code recognises levels 0 to 3.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Round index into the per-round arrays. Only Finish increments it, and only on a correct
	/// answer, so a failed round is built again with the same shapes.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Added to a shape index 0 to 3 to give the piece count 3 to 6. The same sum names the shape
	/// buttons, and HideBtn parses those names back.
	/// </summary>
	private int m_IndexOffset = 3;
	private int m_maxResult = 10;
	/// <summary>
	/// Sizes the three per-round arrays and divides the progress value. m_currentTest must stay
	/// below it, or the array reads go out of range.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer starts animating; only NewTest clears it, so input stays blocked from the
	/// pick until the next build.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// While true, Update moves the number panel to follow m_buttonNumber every frame.
	/// </summary>
	private bool m_IsRefurbish;
	/// <summary>
	/// For each round, a list of distinct shape indices from 0 to 3: one entry in levels 0 and 2
	/// and three entries in levels 1 and 3.
	/// </summary>
	private List<Int32>[] m_TargetIndex;
	/// <summary>
	/// For each round, the position inside m_TargetIndex of the shape whose count is shown. It is
	/// only set in three-choice rounds and stays at its default 0 otherwise.
	/// </summary>
	private Int32[] m_CurrentIndex;
	/// <summary>
	/// For each round, 0 for side pieces or 1 for corner pieces; it chooses the button prefab, the
	/// dot group and the animation path.
	/// </summary>
	private Int32[] m_CurrentType;
	private int m_TempTargetIndex;
	private int m_TempCurrentIndex;
	/// <summary>
	/// Number of shapes drawn per round. It is assigned only for levels 0 to 3 and carries over
	/// between loop passes.
	/// </summary>
	private int TempTargetNum;
	/// <summary>
	/// Index shared by the angle prefab list and m_SideLong, derived from the outline's dot count
	/// in HideSelectTargetPanelAndMoveTarget.
	/// </summary>
	private int m_FinalTarget;
	/// <summary>
	/// Restored between the two error flashes in ErrorFlicker.
	/// </summary>
	private Color32 m_TargetChangeColor = new Color32(137, 62, 27, 255);
	private Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);
//=====【}=================================================实例化游戏变理】

//=====【{=================================================实例化预制体】
	private GameObject m_ELASAnglePackagePrefab;
	private GameObject m_ELASTargetObjectPackagePrefab;
	private GameObject m_ELASNumberPanelPrefab;
	private GameObject m_ELASCancelButtonPrefab;
	private GameObject m_ELASAngleButtonPrefab;
	private GameObject m_ELASSideButtonPrefab;
	private GameObject m_ELASTargetButtonPrefab;
	private GameObject m_ELASelectTargetPanelPrefab;
	private GameObject m_ELASGroundPrefab;
	/// <summary>
	/// Template whose children are the goal dots that InitPritAndAllDot looks up by name.
	/// </summary>
	private GameObject m_ELASFunctionGotPrefab;
//=====【}=================================================实例化预制体】

//=====【{=================================================实例化资源对象】
	private GameObject m_ELASTargetObject;
	private GameObject m_ELASTargetButton;
	private GameObject m_SelectTarget;
	private GameObject m_AngleTarget;
	private GameObject m_ELASCancelButton;
	private GameObject m_ELASGround;
	private GameObject m_ELASNumberPanel;
	private GameObject m_ELASNumberPanelText;
	private GameObject m_ELASelectTargetPanel;
	private GameObject m_ELASFunctionGot;
	/// <summary>
	/// Parent of the cancel and count buttons. Its name "SelectButtonGroup" is what the mouse
	/// handlers compare against, and ErrorDropOut moves it as one unit.
	/// </summary>
	private GameObject m_SelectTargetGroup;
	/// <summary>
	/// Parent of the three shape buttons; the mouse handlers test for its name "TargetButtonGroup".
	/// </summary>
	private GameObject m_TargetButtonGroup;
	/// <summary>
	/// The goal dots are empty markers under m_ELASFunctionGot. Their positions, set in
	/// InitPritAndAllDot, anchor the shape, the panels, the buttons and the failure beacon.
	/// </summary>
	private GameObject m_TargetGoalDot;
	private GameObject m_SelectTargetGoalDot;
	private GameObject m_NumberButtonGoalDot;
	private GameObject m_TargetButtonGoalDot;
	private GameObject m_PanelGoalDot;
	private GameObject m_NumberPanelGoalDot;
	/// <summary>
	/// ErrorDropOut moves it to where the failure happened, and FailedEffect places the beacon
	/// there.
	/// </summary>
	private GameObject m_ErrorGoalDot;
//=====【}=================================================实例化资源对象】

//=====【{=================================================实例化预置体列表和资源列表】
	private List<GameObject>  m_SelectTargetIst = new List<GameObject>();
	/// <summary>
	/// The three shape buttons of a choose-shape round, in the order of m_TargetIndex.
	/// </summary>
	private List<GameObject>  m_TargetButtonIst = new List<GameObject>();
	/// <summary>
	/// Outline dots the pieces first fly to; their count minus 3 gives m_FinalTarget.
	/// </summary>
	private List<GameObject> m_AllTargetDotIst = new List<GameObject>();
	/// <summary>
	/// Closing dots the pieces move to after the outline dots. TargetJudge compares the number of
	/// placed pieces against this count.
	/// </summary>
	private List<GameObject> m_AllCloseDotIst = new List<GameObject>();
	/// <summary>
	/// Pieces that have an outline dot to go to, capped at the dot count by
	/// Distinguish_Right_Error_Dot.
	/// </summary>
	private List<GameObject> m_RightTargetIst = new List<GameObject>();
	/// <summary>
	/// Pieces beyond the dot count. If it is non-empty after a complete outline, the round fails.
	/// </summary>
	private List<GameObject> m_ErrorTargetIst = new List<GameObject>();
	/// <summary>
	/// Children of the angle package prefab, indexed by m_FinalTarget; these are prefab children
	/// and are instantiated on use.
	/// </summary>
	private List<GameObject>  m_ELASAngleIst = new List<GameObject>();
	/// <summary>
	/// Children of the shape package prefab, indexed by shape index 0 to 3 and instantiated by
	/// InitTarget.
	/// </summary>
	private List<GameObject>  m_ELASTargetObjectIst = new List<GameObject>();
//=====【}=================================================实例化预置体列表和资源列表】

//=====【{=================================================实例化提示背景】
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
//=====【}=================================================实例化提示背景】
	static Dictionary<String,int> defaultLevelToTest;
	static Dictionary<String,int> androidLevelToTest;

	/// <summary>
	/// The order matters. Prefabs must be loaded before InitAllfont edits one and before
	/// InitBackGround reads the package children, and InitGameVariables must fill the per-round
	/// arrays before BuildSectionUI indexes them.
	/// </summary>
	void Start() 
	{
		BuildCommonUI ();
		m_currentTest = 0;
		LoadAssetBundle ();
		InitAllfont();
		InitBackGround ();
		InitGameVariables ();
		BuildSectionUI ();
	}

	void Update() 
	{
		// While a count button is hovered, the number panel follows it every frame; p_blocked
		// stops this.
		if (!p_blocked && m_IsRefurbish) 
		{
			RefurbishNumPanel (m_buttonNumber);
		}
	}

	#region 初始化相关
	/// <summary>
	/// A count of 0 places the panel over the cancel button instead of a count button, since index
	/// Int - 1 would be -1.
	/// </summary>
	private void RefurbishNumPanel(int Int)
	{
		if (Int > 0) 
		{	
			// Int must not exceed m_SelectTargetIst.Count, because button Int sits at list index
			// Int - 1; for example a count of 4 places the panel 0.5 above the fourth button.
			m_ELASNumberPanel.transform.position = new Vector3 (m_SelectTargetIst [Int - 1].transform.position.x, m_SelectTargetIst [Int - 1].transform.position.y + 0.5f, 0);
			m_ELASNumberPanelText.GetComponent<TextMesh> ().text = Int.ToString ();
		} 
		else 
		{
			m_ELASNumberPanel.transform.position = new Vector3 (m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);
			m_ELASNumberPanelText.GetComponent<TextMesh> ().text = Int.ToString ();
		}
	}

	/// <summary>
	/// Looks up each prefab in p_assetBundle by name; the later init steps read these fields
	/// without checking them.
	/// </summary>
	protected override void LoadAssetBundle() 
	{
		m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASGround");
		m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject> ("ELASAnglePackage");
		m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject> ("ELASTargetObjectPackage");
		m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASNumberPanel");
		m_ELASSideButtonPrefab= p_assetBundle.LoadAsset<GameObject> ("ELASSideButton");
		m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASTargetButton");
		m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASCancelButton");
		m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASAngleButton");
		m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASFunctionGot");
		m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject> ("ELASelectTargetPanel");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_Huang");
	}

	/// <summary>
	/// Changes the prefab itself, so every number panel instantiated afterwards gets the font. It
	/// must run after LoadAssetBundle.
	/// </summary>
	void InitAllfont()
	{
		m_ELASNumberPanelPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font=ResourceManager.Instance.defaultChineseFont;
		m_ELASNumberPanelPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Copies the sprite onto the existing scene object named "Background". If BG has a "Top"
	/// child, it adds a strip at sorting order 90, above the player's 20.
	/// </summary>
	void ChangeBackGround(GameObject BG)
	{
		float orthographicSize = 6;
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		if (BG.transform.Find ("Top") != null)
		{
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Places the strip so its top edge sits at local y 6; for example a strip with a
			// half-height of 0.5 lands at local y 5.5.
			m_BackGroundTop.transform.localPosition = new Vector3 (0, orthographicSize - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0);
		} 
		else 
		{
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	/// <summary>
	/// Fills the two prefab lists from the package children, then creates the ground and the
	/// goal-dot holder. These stay for the whole section, because ClearALLTarget does not destroy
	/// them.
	/// </summary>
	void InitBackGround()
	{
		float orthographicSize = 6;
		ChangeBackGround (m_BackGroundPrefab);
		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++) 
		{
			m_ELASAngleIst.Add (m_ELASAnglePackagePrefab.transform.GetChild (i).gameObject);
		}
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++) 
		{
			m_ELASTargetObjectIst.Add (m_ELASTargetObjectPackagePrefab.transform.GetChild (i).gameObject);
		}
		m_ELASGround = Instantiate (m_ELASGroundPrefab);
		m_ELASGround.name = "Ground";
		// Puts the ground's bottom edge at y -6; for example a half-height of 1 places its centre
		// at y -5.
		m_ELASGround.transform.position = new Vector3 (0, -orthographicSize + m_ELASGround.GetComponent<SpriteRenderer> ().bounds.extents.y, 0);
		m_ELASFunctionGot = Instantiate (m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name = "ELASFunctionGot";
		m_ELASFunctionGot.transform.position = Vector3.zero;
	}
	
	protected override void InitGameVariables() 
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// The arrays are sized once for all rounds, so each round's shapes are fixed for the
		// session and a redo replays the same shapes.
		m_TargetIndex = new List<Int32>[m_maxTest];
		m_CurrentIndex = new Int32[m_maxTest];
		m_CurrentType = new Int32[m_maxTest];
		bool Repeat = false;
		bool TestControl = false;
		for (int i = 0; i < m_maxTest; i++) 
		{
			// Levels 0 and 2 show one shape and ask for a count; levels 1 and 3 show three shapes
			// and ask to pick one. Any other level leaves TempTargetNum at its last value.
			if(m_currentLevel == 0 || m_currentLevel == 2)
			{
				TempTargetNum = 1;
			}
			else if(m_currentLevel == 1 || m_currentLevel == 3)
			{
				TempTargetNum = 3;
			}
			m_TargetIndex[i] = new List<Int32>();
			// Draws distinct shape indices from 0 to 3; the loop only ends once TempTargetNum
			// distinct values exist, so TempTargetNum must stay at most 4 or it never ends.
			while (m_TargetIndex [i].Count < TempTargetNum) 
			{
				// The integer overload excludes the upper bound, so this draws 0, 1, 2 or 3,
				// matching the four children of the shape package.
				m_TempTargetIndex = UnityEngine.Random.Range (0, 4);
				// The first draw cannot be a repeat, so it is added without a scan.
				if (m_TargetIndex [i].Count == 0) 
				{
					m_TargetIndex [i].Add (m_TempTargetIndex);
				}
				else 
				{
					Repeat = false;
					// Linear scan for a duplicate; a duplicate draw is discarded and the while
					// loop draws again.
					for (int j = 0; j < m_TargetIndex [i].Count; j++) 
					{
						if (m_TempTargetIndex == m_TargetIndex [i] [j]) 
						{
							Repeat = true;
							break;
						}
					}
					if (!Repeat) 
					{
						m_TargetIndex [i].Add (m_TempTargetIndex);
					}
				}
			}
			// For three-choice levels the asked-for shape index must differ from the previous
			// round's, so the same position is not repeated twice in a row.
			if (m_TargetIndex [i].Count > 1) 
			{
				TestControl = true;
				while (TestControl) 
				{
					// Draws a position 0, 1 or 2 within the three shapes; the loop redraws until
					// it differs from the previous round's position.
					m_TempCurrentIndex = UnityEngine.Random.Range (0, m_TargetIndex [i].Count);
					// Round 0 has no previous round, so its first draw is accepted.
					if (i == 0) 
					{
						m_CurrentIndex [i] = m_TempCurrentIndex;
						TestControl = false;
					} 
					else if (m_CurrentIndex [i - 1] != m_TempCurrentIndex) 
					{
						m_CurrentIndex [i] = m_TempCurrentIndex;
						TestControl = false;
					}
				}
			}
			// Type 1 works with corners (AngleDot and angle buttons), type 0 with sides (SideDot
			// and side buttons).
			if (m_currentLevel == 0) 
			{
				m_CurrentType [i] = 1;
			} 
			else if (m_currentLevel == 1) 
			{
				m_CurrentType [i] = 1;
			}
			else if (m_currentLevel == 2) 
			{			
				m_CurrentType [i] = 0;
			}
			else if (m_currentLevel == 3) 
			{			
				m_CurrentType [i] = 0;
			}
		}
	}

	private void InitPritAndAllDot()
	{
		// Goal dots are looked up once, on the first round, then only repositioned on later
		// rounds.
		if (m_currentTest == 0) 
		{
			m_TargetGoalDot = m_ELASFunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find ("SelectTargetGoalDot").gameObject;
			m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find ("TargetButtonGoalDot").gameObject;
			m_PanelGoalDot = m_ELASFunctionGot.transform.Find ("PanelGoalDot").gameObject;
			m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find ("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot = m_ELASFunctionGot.transform.Find ("ErrorGoalDot").gameObject;
		}
		// These local positions are relative to m_ELASFunctionGot, which InitBackGround placed at
		// the origin, so they also equal world positions.
		m_TargetGoalDot.transform.localPosition = new Vector3 (0, 2, 0);
		m_PanelGoalDot.transform.localPosition = new Vector3 (0, -3, 0);
		// Uses the world position of PanelGoalDot just set above, so these two lines must keep
		// their order.
		m_SelectTargetGoalDot.transform.localPosition = new Vector3 (-5, m_PanelGoalDot.transform.position.y, 0);
		m_TargetButtonGoalDot.transform.localPosition = new Vector3 (0, 2, 0);
		// Reads the world position of SelectTargetGoalDot set two lines above; for example with
		// that dot at (-5, -3) the number panel dot lands at (-5, -2.7).
		m_NumberPanelGoalDot.transform.localPosition = new Vector3 (m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
		m_ErrorGoalDot.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Called from Start and again from NewTest. Goal dots are set first, because the groups, panel
	/// and shapes are all placed from them.
	/// </summary>
	protected override void BuildSectionUI() // 此方法构建交互界面也包括创建动态物体等。
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		// The player stays hidden during the exercise until Finish shows it again.
		p_player.gameObject.SetActive (false);
		InitPritAndAllDot ();
		InitGroup ();
		InitSelectTargetPanel ();
		p_player.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
		// Stands the player at x -8 on top of the ground; the scale is set first, so the bounds
		// used here are already the scaled size.
		p_player.transform.position = new Vector3 (-8, m_ELASGround.transform.position.y+p_player.GetComponent<Renderer>().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		if (m_currentLevel == 0 || m_currentLevel == 2) 
		{
			// Single-shape levels use the only entry of the round's list.
			InitTarget (m_TargetIndex [m_currentTest][0]);
			ErgodicTargetDot (m_ELASTargetObject, m_CurrentType[m_currentTest]);
			// Ten count buttons plus the cancel button named "0" are offered; names are parsed as
			// the chosen count, so they must stay numeric.
			InitSelectTarget (10, m_SelectTargetGoalDot,true);
			InitNumberPanel ();
			// The number panel exists but stays hidden until a count button is hovered or picked.
			m_ELASNumberPanel.SetActive (false);
		} 
		else if (m_currentLevel == 1 || m_currentLevel == 3) 
		{
			InitTargetButton ();
			// The shape button names and the count both add m_IndexOffset to the shape index, so
			// shape index 0 maps to 3 pieces; this offset must match the name given in
			// InitTargetButton.
			InitSelectTarget (m_TargetIndex [m_currentTest] [m_CurrentIndex [m_currentTest]] + m_IndexOffset, m_SelectTargetGoalDot,false);
		}
	}
	#endregion

	#region 实例化物体
	/// <summary>
	/// Creates fresh empty parents each round; ClearALLTarget destroys them and so removes every
	/// button under them.
	/// </summary>
	private void InitGroup()
	{
		m_SelectTargetGroup = new GameObject ("SelectButtonGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		m_TargetButtonGroup = new GameObject ("TargetButtonGroup");
		m_TargetButtonGroup.transform.position = Vector3.zero;
	}

	/// <summary>
	/// Overwrites m_ELASTargetObject on each call. The name "CurrentTarget" is the path
	/// HideSelectTargetPanelAndMoveTarget looks up under a shape button.
	/// </summary>
	private void InitTarget(int Index)
	{		
		m_ELASTargetObject = Instantiate (m_ELASTargetObjectIst [Index]);
		m_ELASTargetObject.name = "CurrentTarget";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
	}

	/// <summary>
	/// Clears both dot lists and refills them from the SideDot or AngleDot children of the given
	/// shape; any other StateType leaves them empty.
	/// </summary>
	private void ErgodicTargetDot(GameObject InitTarget,int StateType)
	{
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		if (StateType == 0) 
		{
			for (int i = 0; i < InitTarget.transform.Find ("SideDot/TargetDot").childCount; i++) 
			{
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("SideDot/TargetDot").GetChild (i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find ("SideDot/CloseDot").childCount; i++) 
			{
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("SideDot/CloseDot").GetChild (i).gameObject);
			}
		} 
		else if (StateType == 1) 
		{
			for (int i = 0; i < InitTarget.transform.Find ("AngleDot/TargetDot").childCount; i++) 
			{
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("AngleDot/TargetDot").GetChild (i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find ("AngleDot/CloseDot").childCount; i++) 
			{
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("AngleDot/CloseDot").GetChild (i).gameObject);
			}
		}
	}

	/// <summary>
	/// The panel is centred on PanelGoalDot; it fades out when an answer is committed and is
	/// destroyed in ClearALLTarget.
	/// </summary>
	private void InitSelectTargetPanel()
	{
		m_ELASelectTargetPanel = Instantiate (m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
	}

	/// <summary>
	/// Creates the cancel button named "0" at Pos and TargetNum buttons named 1 to TargetNum.
	/// IsSelect true makes them hoverable; false shows them pre-filled with the cancel button
	/// hidden.
	/// </summary>
	private void InitSelectTarget(int TargetNum, GameObject Pos,bool IsSelect)
	{
		m_ELASCancelButton = Instantiate (m_ELASCancelButtonPrefab);
		m_ELASCancelButton.name = "0";
		m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
		// Sets a local position from a world position; the group sits at the origin, so the two
		// agree.
		m_ELASCancelButton.transform.localPosition = Pos.transform.position;
		m_ELASCancelButton.AddComponent<OnMouseAction>();
		float TargetPosY = 0;
		for (int i = 0; i < TargetNum; i++) 
		{
			// m_CurrentType of the current round decides whether side or angle buttons are
			// created.
			if (m_CurrentType [m_currentTest] == 0) {
				m_SelectTarget = Instantiate (m_ELASSideButtonPrefab);
			} else if (m_CurrentType [m_currentTest] == 1) {
				m_SelectTarget = Instantiate (m_ELASAngleButtonPrefab);
			}
			m_SelectTarget.name = (i + 1).ToString ();
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			// Every button starts one unit right of Pos; ArrangeTarget then spreads them out, so
			// with Pos at x -5 the buttons end at -4, -3, -2 and so on.
			m_SelectTarget.transform.localPosition = new Vector3 (Pos.transform.position.x + 1, Pos.transform.position.y, Pos.transform.position.z);
			if (IsSelect) 
			{
				m_SelectTarget.AddComponent<OnMouseAction> ();
			}
			else 
			{
				// In choose-shape levels the count buttons are shown already filled and cannot be
				// clicked; the count comes from the chosen shape.
				m_ELASCancelButton.SetActive (false);
				m_SelectTarget.transform.Find ("Enter").gameObject.SetActive (true);
				m_SelectTarget.transform.Find ("Idle").gameObject.SetActive (false);
			}
			// List order matches count order, so index i holds the button named i + 1; the
			// highlight loops and RefurbishNumPanel rely on this.
			m_SelectTargetIst.Add (m_SelectTarget);
		}
		// Chains each button one unit right of the one before it, with the first one staying where
		// it is.
		ArrangeTarget (m_SelectTargetIst, 1f, 0f ,ArrangeType.OneRowRandomNumHorizontal);
		if (m_CurrentType [m_currentTest] == 1) 
		{
			// Angle buttons are lifted by half the height of their idle sprite so they sit on the
			// panel line rather than being centred on it.
			TargetPosY = m_SelectTarget.transform.Find ("Idle").GetComponent<SpriteRenderer> ().bounds.extents.y;
			for (int i = 0; i < m_SelectTargetIst.Count; i++) {
				m_SelectTargetIst [i].transform.position = new Vector3 (m_SelectTargetIst [i].transform.position.x, m_SelectTargetIst [i].transform.position.y+ TargetPosY, 0);
			}
		} 
	}

	/// <summary>
	/// Instantiates Num copies of angle prefab Index, one under the "Target" child of each of the
	/// first Num entries of Parent, so Parent must hold at least Num items.
	/// </summary>
	private void InitAngle(int Index,int Num,List<GameObject> Parent)
	{
		for (int i = 0; i < Num; i++) 
		{		
			m_AngleTarget = Instantiate (m_ELASAngleIst [Index]);
			m_AngleTarget.name = "AngleTarget";
			m_AngleTarget.transform.parent = Parent [i].transform.Find("Target").transform;
			m_AngleTarget.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Builds three shape buttons, which matches the three indices drawn for levels 1 and 3. Each
	/// InitTarget call replaces m_ELASTargetObject, so afterwards it refers to the third shape.
	/// </summary>
	private void InitTargetButton()
	{
		for (int i = 0; i < 3; i++) 
		{
			m_ELASTargetButton = Instantiate (m_ELASTargetButtonPrefab);
			InitTarget (m_TargetIndex [m_currentTest] [i]);
			m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find ("Target");
			m_ELASTargetObject.transform.localPosition = Vector3.zero;
            // HideBtn parses this name back; for example shape index 2 gives a button named "5".
            m_ELASTargetButton.name = (m_TargetIndex [m_currentTest] [i] + m_IndexOffset).ToString ();
			m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
			m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
			m_ELASTargetButton.AddComponent<OnMouseAction> ();
			m_TargetButtonIst.Add (m_ELASTargetButton);
		}
		// Three buttons at spacing 5 end at -5, 0 and +5 around TargetButtonGoalDot's x.
		CentreArrangeTarget(m_TargetButtonIst,5,false,ArrangeType.CentreArrangeHorizontal);
	}

	/// <summary>
	/// The panel's "Text" child is cached, because RefurbishNumPanel writes the count into it on
	/// every update.
	/// </summary>
	private void InitNumberPanel()
	{
		m_ELASNumberPanel = Instantiate (m_ELASNumberPanelPrefab);
		m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find ("Text").gameObject;
	}
	#endregion

	#region 实例化物体排列
	/// <summary>
	/// Positions item i relative to item i - 1, so item 0 keeps its place and the others form a
	/// chain; for example spacing 1 from x -4 gives -4, -3, -2. An empty list only logs an error.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType)
	{
		if (Ist.Count > 0) 
		{
			switch (arrangeType) 
			{
			case ArrangeType.OneRowRandomNumHorizontal:
				for (int i = 1; i < Ist.Count; i++) 
				{
					Ist [i].transform.position = Ist [i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for (int i = 1; i < Ist.Count; i++) 
				{
					Ist [i].transform.position = Ist [i-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
				}
				break;
			}
		} 
		else 
		{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// Spreads items that share one position outward around it; a single item is left unchanged and
	/// an empty list only logs an error. With IsTween the moves animate over one second instead of
	/// jumping.
	/// </summary>
	private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance, bool IsTween,ArrangeType arrangeType)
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
				// Even counts leave a gap of half a spacing on both sides of the centre; for
				// example 4 items at spacing 5 move by -7.5, -2.5, +2.5 and +7.5.
				if (Ist.Count % 2 == 0) 
				{
					// The even case starts half a spacing from the centre and grows by a full
					// spacing per item moving outward.
					float ObjdistanceX = Objdistance / 2;
					for (int i = Ist.Count/2-1; i >= 0; i--) 
					{
						if (i == Ist.Count/2 - 1) 
						{
							if (IsTween) 
							{
								iTween.MoveTo (Ist [Ist.Count/2 - 1], iTween.Hash ("x", Ist [Ist.Count/2 - 1].transform.position.x - ObjdistanceX, "time", 1f,"easeType",iTween.EaseType.linear));
							}
							else 
							{
								// Writes a local position computed from world coordinates; this
								// matches only while the parent sits at the origin, as the groups
								// here do.
								Ist [Ist.Count/2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count/2 - 1].transform.position.x - ObjdistanceX, Ist [Ist.Count/2 - 1].transform.position.y, Ist [Ist.Count/2 - 1].transform.position.z);
							}
							ObjdistanceX = ObjdistanceX + Objdistance;
						}
						else 
						{
							if (IsTween) 
							{
								iTween.MoveTo (Ist [i],iTween.Hash("x", Ist [i].transform.position.x - ObjdistanceX,"easeType",iTween.EaseType.linear,"time",1f));
							}
							else 
							{
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - ObjdistanceX, Ist [i].transform.position.y,Ist [i].transform.position.z);
							}
							ObjdistanceX = ObjdistanceX + Objdistance;
						}
					}
					// The right half starts at index Count/2 and moves the opposite way with the
					// same steps.
					float ObjdistanceZ = Objdistance / 2;
					for (int i = Ist.Count/2; i <= Ist.Count-1; i++) 
					{
						if (i == Ist.Count/2) 
						{
							if (IsTween) 
							{
								iTween.MoveTo (Ist [Ist.Count/2],iTween.Hash("x", Ist [Ist.Count/2].transform.position.x + ObjdistanceZ,"easeType",iTween.EaseType.linear,"time",1f));
							}
							else 
							{
								Ist [Ist.Count/2].transform.localPosition = new Vector3 (Ist [Ist.Count/2].transform.position.x + ObjdistanceZ, Ist [Ist.Count/2].transform.position.y, Ist [Ist.Count/2].transform.position.z);
							}
							ObjdistanceZ = ObjdistanceZ + Objdistance;
						}
						else 
						{
							if (IsTween) 
							{
								iTween.MoveTo (Ist [i],iTween.Hash("x", Ist [i].transform.position.x + ObjdistanceZ,"easeType",iTween.EaseType.linear,"time",1f));
							}
							else 
							{
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + ObjdistanceZ, Ist [i].transform.position.y,Ist [i].transform.position.z);
							}
							ObjdistanceZ = ObjdistanceZ + Objdistance;
						}
					}
				}
				else 
				{
					// Odd counts keep the middle item fixed and move the others out by whole
					// spacings; for example 3 items at spacing 5 move by -5, 0 and +5.
					float ObjdistanceX = Objdistance;
					// In the odd case index Count/2 is the middle and neither loop touches it.
					for (int i = Ist.Count/2-1; i >= 0; i--) 
					{
						if (IsTween) 
						{
							// The tween target here is measured from this manager's x, not from
							// the item, unlike the non-tween path.
							iTween.MoveTo (Ist [i],iTween.Hash("x", this.transform.position.x - ObjdistanceX,"easeType",iTween.EaseType.linear,"time",1f));
						}
						else 
						{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - ObjdistanceX, Ist [i].transform.position.y,Ist [i].transform.position.z);
						}
						ObjdistanceX = ObjdistanceX + Objdistance;
					}
					float ObjdistanceZ = Objdistance;
					// Starts after the middle item and steps right by whole spacings.
					for (int i = Ist.Count/2+1; i <= Ist.Count-1; i++) 
					{
						if (IsTween) 
						{
							iTween.MoveTo (Ist [i],iTween.Hash("x", this.transform.position.x + ObjdistanceZ,"easeType",iTween.EaseType.linear,"time",1f));
						}
						else 
						{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + ObjdistanceZ, Ist [i].transform.position.y,Ist [i].transform.position.z);
						}
						ObjdistanceZ = ObjdistanceZ + Objdistance;
					}
				}
				break;
			// Same rules as the horizontal case, applied to y.
			case ArrangeType.CentreArrangeVertical:
				if (Ist.Count == 1) 
				{
					return;
				}
				if (Ist.Count % 2 == 0) 
				{
					float ObjdistanceY = Objdistance / 2;
					for (int i = Ist.Count/2-1; i >= 0; i--) 
					{
						if (i == Ist.Count/2 - 1) 
						{
							if (IsTween) 
							{
								iTween.MoveTo (Ist [Ist.Count/2 - 1], iTween.Hash ("y", Ist [Ist.Count/2 - 1].transform.position.y - ObjdistanceY, "time", 1f,"easeType",iTween.EaseType.linear));
							}
							else 
							{
								Ist [Ist.Count/2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count/2 - 1].transform.position.x, Ist [Ist.Count/2 - 1].transform.position.y - ObjdistanceY, Ist [Ist.Count/2 - 1].transform.position.z);
							}
							ObjdistanceY = ObjdistanceY + Objdistance;
						}
						else 
						{
							if (IsTween) 
							{
								iTween.MoveTo (Ist [i],iTween.Hash("y", Ist [i].transform.position.y - ObjdistanceY,"easeType",iTween.EaseType.linear,"time",1f));
							}
							else 
							{
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - ObjdistanceY, Ist [i].transform.position.z);
							}
							ObjdistanceY = ObjdistanceY + Objdistance;
						}
					}
					float ObjdistanceZ = Objdistance / 2;
					for (int i = Ist.Count/2; i <= Ist.Count-1; i++) 
					{
						if (i == Ist.Count/2) 
						{
							if (IsTween) 
							{
								iTween.MoveTo (Ist [Ist.Count/2],iTween.Hash("y", Ist [Ist.Count/2].transform.position.y + ObjdistanceZ,"easeType",iTween.EaseType.linear,"time",1f));
							}
							else 
							{
								Ist [Ist.Count/2].transform.localPosition = new Vector3 (Ist [Ist.Count/2].transform.position.x, Ist [Ist.Count/2].transform.position.y + ObjdistanceZ, Ist [Ist.Count/2].transform.position.z);

							}
							ObjdistanceZ = ObjdistanceZ + Objdistance;
						}
						else 
						{
							if (IsTween) 
							{
								iTween.MoveTo (Ist [i],iTween.Hash("y", Ist [i].transform.position.y + ObjdistanceZ,"easeType",iTween.EaseType.linear,"time",1f));
							}
							else 
							{
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + ObjdistanceZ, Ist [i].transform.position.z);
							}
							ObjdistanceZ = ObjdistanceZ + Objdistance;
						}
					}
				}
				else 
				{
					float ObjdistanceY = Objdistance;
					for (int i = Ist.Count/2-1; i >= 0; i--) 
					{
						if (IsTween) 
						{
							iTween.MoveTo (Ist [i],iTween.Hash("y", this.transform.position.y - ObjdistanceY,"easeType",iTween.EaseType.linear,"time",1f));
						}
						else 
						{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - ObjdistanceY, Ist [i].transform.position.z);
						}
						ObjdistanceY = ObjdistanceY + Objdistance;
					}
					float ObjdistanceZ = Objdistance;
					for (int i = Ist.Count/2+1; i <= Ist.Count-1 ; i++) 
					{
						if (IsTween) 
						{
							iTween.MoveTo (Ist [i],iTween.Hash("y", this.transform.position.y + ObjdistanceZ,"easeType",iTween.EaseType.linear,"time",1f));
						}
						else 
						{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + ObjdistanceZ, Ist [i].transform.position.z);
						}
						ObjdistanceZ = ObjdistanceZ + Objdistance;
					}
				}
				break;
			}
		} 
		else 
		{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	#endregion

	#region 鼠标操作事件
	/// <summary>
	/// Rebuilds the current round without changing m_currentTest, after resetting the confirm
	/// button and the correctness flag.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest ();
		}
	}
			
	/// <summary>
	/// Tablet input. Hovering a count button selects it and enables the confirm button, and
	/// pressing confirm commits the count. A shape needs "down" and then "up" on the same button.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		switch (eventString) 
		{
		case "enter":
			if (sender != p_iOSConfirmButton)
			{
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") 
				{
					m_buttonNumber = int.Parse (m_buttonName.name);
					// Hides the panel and clears every highlight first, so a new hover replaces
					// the previous selection instead of adding to it.
					m_IsRefurbish = false;
					m_ELASNumberPanel.SetActive (false);
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
					for (int i = 0; i < m_SelectTargetIst.Count; i++) 
					{
						m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
					}
					m_IsRefurbish = true;
					m_ELASNumberPanel.SetActive (true);
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
					// Highlights every button up to the chosen one, so picking 4 lights buttons 1
					// to 4.
					for (int i = 0; i < m_buttonNumber; i++) 
					{
						m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					}
					// Confirm is enabled only once a count, possibly 0, has been hovered.
					ChangeiOSConfirmButton (true);
				}
			}
			break;
		case "exit":
			if (sender != p_iOSConfirmButton)
			{
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
				{
					// Leaving the pressed shape button cancels the press and clears every rim.
					if (m_IsSelectButtonClick == m_buttonName) 
					{
						m_IsSelectButtonClick = null;
						for (int i = 0; i < m_TargetButtonIst.Count; i++) 
						{
							m_TargetButtonIst [i].transform.Find ("Rim").gameObject.SetActive (false);
						}
					}
				}
			}
			break;
		case "down":
			if (sender == p_iOSConfirmButton) 
			{
				// Confirm commits the last stored m_buttonNumber with the same steps as the
				// desktop "down" branch.
				RefurbishNumPanel (m_buttonNumber);
				m_ELASNumberPanel.SetActive (true);
				iTween.ColorTo (m_ELASNumberPanel, iTween.Hash ("a", 0, "time", 0.5f));
				m_ELASCancelButton.SetActive (false);
				for (int i = 0; i < m_buttonNumber; i++) 
				{
					m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					m_SelectTargetIst [i].transform.Find ("Idle").gameObject.SetActive (false);
				}
				m_duringAnimation = true;
				HideUnnecessaryTarget ();
				// A count of 0 has no pieces to place; the round goes straight to ErrorDropOut,
				// whose first branch drops the shape because no pieces were placed.
				if (m_buttonNumber == 0) 
				{
					iTween.ColorTo (m_ELASelectTargetPanel, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
					ErrorDropOut (m_CurrentType [m_currentTest]);
				} 
				else 
				{
					HideSelectTargetPanelAndMoveTarget ();
				}
				ChangeiOSConfirmButton (false);
			}
			else if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
			{
				// Records the press and shows the rim; the pick itself happens only on "up".
				m_IsSelectButtonClick = m_buttonName;
				m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
			}
			break;
		case "up":
			if (sender != p_iOSConfirmButton) 
			{
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
				{
					// Only a press that began on this same button and was not cancelled by leaving
					// it counts as a pick.
					if (m_IsSelectButtonClick) 
					{
						m_IsSelectButtonClick = null;
						m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
						m_duringAnimation = true;
						// The 0.3 s delay lets the rim show before the other buttons shrink.
						Invoke ("HideBtn", 0.3f);
					}
				}
			}
			break;
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) 
	{
		// All input is ignored while an answer animates, including redo, so a round cannot be
		// started twice.
		if (m_duringAnimation) return;
		base.MouseActions (sender, eventString);
		if (p_blocked) return;
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Status bar buttons are handled by the base class only and must not become m_buttonName.
		if (sender.transform.parent == p_statusBar.transform) return;
		// The confirm button is never stored as the selection, so confirming keeps the last chosen
		// count button.
		if (sender != p_iOSConfirmButton) 
		{
			m_buttonName = sender;
		}
		// The tablet path replaces the desktop handling entirely for every event.
		if (ResourceManager.Instance.isTablet) 
		{
			iOSMouseActions(sender,eventString);
		} 
		else 
		{
			switch (eventString) 
			{
			case "enter":
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
				{
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") 
				{
						// Desktop hover selects and highlights buttons 1 to the hovered count at
						// once, and Update moves the panel along with it.
						m_buttonNumber = int.Parse (m_buttonName.name);
						m_IsRefurbish = true;
						m_ELASNumberPanel.SetActive (true);
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
						for (int i = 0; i < m_buttonNumber; i++) 
						{
							m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						}
				}
				break;
			case "exit":
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
				{
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				}
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") 
				{
						// Leaving a count button hides the panel and clears every highlight.
						m_buttonNumber = int.Parse (m_buttonName.name);
						m_IsRefurbish = false;
						m_ELASNumberPanel.SetActive (false);
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
						for (int i = 0; i < m_SelectTargetIst.Count; i++) 
						{
							m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
						}
				}
				break;
			case "down":
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") 
				{
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
					// A desktop click on a shape commits it at once, with no down/up pairing.
					m_duringAnimation = true;
					Invoke ("HideBtn", 0.3f);
				}
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") 
				{
					// A desktop click on a count button commits it immediately, with no confirm
					// step.
					m_buttonNumber = int.Parse (m_buttonName.name);
					RefurbishNumPanel (m_buttonNumber);
					m_ELASNumberPanel.SetActive (true);
					// Fades the panel to transparent over 0.5 s after showing the final count.
					iTween.ColorTo (m_ELASNumberPanel, iTween.Hash ("a", 0, "time", 0.5f));
					// The cancel option disappears once a count is committed.
					m_ELASCancelButton.SetActive (false);
					for (int i = 0; i < m_buttonNumber; i++) 
					{
						m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						m_SelectTargetIst [i].transform.Find ("Idle").gameObject.SetActive (false);
					}
					m_duringAnimation = true;
					HideUnnecessaryTarget ();
					// Only levels 0 and 2 reach this with 0, since the cancel button is hidden in
					// the choose-shape levels.
					if (m_buttonNumber == 0) 
					{
						iTween.ColorTo (m_ELASelectTargetPanel, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
						ErrorDropOut (m_CurrentType [m_currentTest]);
					} 
					else 
					{
						HideSelectTargetPanelAndMoveTarget ();
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Example: count 4 out of 10 buttons shrinks buttons 5 to 10 over 0.5 s and deactivates them
	/// through Hide.
	/// </summary>
	private void HideUnnecessaryTarget()
	{
		// Buttons above the chosen count shrink away; for count 0 all of them go.
		for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++) 
		{
			iTween.ScaleTo (m_SelectTargetIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst [i], "oncompletetarget", this.gameObject));
		}
	}

	/// <summary>
	/// Runs 0.3 s after a shape pick. Every other shape button shrinks away, and the picked one is
	/// moved to the centre or used where it stands.
	/// </summary>
	private void HideBtn()
	{
		for (int i = 0; i < m_TargetButtonIst.Count; i++) 
		{
			if (m_TargetButtonIst[i] != m_buttonName) 
			{
				iTween.ScaleTo (m_TargetButtonIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst [i], "oncompletetarget", this.gameObject));
			} 
			else 
			{
				m_CurrentClickTarget = m_TargetButtonIst [i];
				// The name holds shape index plus m_IndexOffset, as set in InitTargetButton.
				m_CurrentClickTargetNumber = int.Parse (m_CurrentClickTarget.name);
				m_CurrentClickTarget.transform.Find ("Rim").gameObject.SetActive (false);
				// A shape not already at the centre slides there first; the count buttons only
				// appear after it arrives.
				if (m_CurrentClickTarget.transform.position.x != 0) 
				{
					// After a one-second delay the button moves at speed 6; from x -5 that takes
					// about 0.83 s before MoveCurrentNumberButton runs.
					iTween.MoveTo (m_CurrentClickTarget, iTween.Hash ("x", 0, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", this.gameObject));
				} 
				else 
				{
					MoveCurrentNumberButton (m_CurrentClickTarget);
				}
			}
		}
	}

	/// <summary>
	/// Used as an iTween oncomplete target, which passes the finished object as the parameter.
	/// </summary>
	private void Hide(GameObject I)
	{
		I.SetActive (false);
	}

	/// <summary>
	/// Fades and hides the picked button's Idle sprite after a 0.5 s delay, then continues to
	/// HideSelectTargetPanelAndMoveTarget one second later.
	/// </summary>
	private void MoveCurrentNumberButton(GameObject I)
	{
		iTween.ColorTo (I.transform.Find ("Idle").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find ("Idle").gameObject, "oncompletetarget", this.gameObject));
		Invoke ("HideSelectTargetPanelAndMoveTarget", 1);
	}

	/// <summary>
	/// Common step after a count is committed, reached directly for levels 0 and 2 and via
	/// MoveCurrentNumberButton for levels 1 and 3. It fades the panel, finds the dots, adds angle
	/// pieces and starts the placement.
	/// </summary>
	void HideSelectTargetPanelAndMoveTarget()
	{
		iTween.ColorTo (m_ELASelectTargetPanel, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams",m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
		if (m_currentLevel == 1 || m_currentLevel == 3) 
		{
			// The outline is the shape inside the picked button, not the last shape created by
			// InitTargetButton.
			m_ELASTargetObject = m_CurrentClickTarget.transform.Find ("Target/CurrentTarget").gameObject;
			ErgodicTargetDot (m_ELASTargetObject, m_CurrentType[m_currentTest]);
			// Levels 1 and 3 have no count to pick: all buttons created for the chosen shape's
			// count are used, so m_buttonNumber becomes the full list size.
			m_buttonNumber = m_SelectTargetIst.Count;
		}
		// The last three target dots are left out, so with n outline dots the piece index is n-3;
		// this index also selects the angle prefab and the side length from m_SideLong, so a shape
		// with n dots must have at least four and m_SideLong needs an entry for each n-3 used.
		m_FinalTarget = m_AllTargetDotIst.Count-3;
		// Angle pieces are created even for side rounds; only ShowRelativelyTargetAngle makes
		// their Target child visible.
		InitAngle (m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
		Distinguish_Right_Error_Dot ();
		// Distinguish_Right_Error_Dot must run first, because the coroutine moves
		// m_RightTargetIst.
		StartCoroutine (MoveToTargetRelativelyTargetDot ());
	}

	private void Distinguish_Right_Error_Dot()
	{
		// Pieces beyond the number of outline dots go to the error list; for example with 5 dots
		// and 7 pieces, pieces 0 to 4 are right and pieces 5 and 6 are wrong.
		if (m_buttonNumber <= m_AllTargetDotIst.Count) 
		{
			for (int i = 0; i < m_buttonNumber; i++) 
			{
				m_RightTargetIst.Add (m_SelectTargetIst[i]);
			}
		} 
		else 
		{
			for (int i = 0; i < m_AllTargetDotIst.Count; i++) 
			{
				m_RightTargetIst.Add (m_SelectTargetIst[i]);
			}
			for (int i = m_AllTargetDotIst.Count; i < m_buttonNumber; i++) 
			{
				m_ErrorTargetIst.Add (m_SelectTargetIst[i]);
			}
		}
	}

	IEnumerator MoveToTargetRelativelyTargetDot()
	{		
		yield return new WaitForSeconds(1f);
		// The one-second wait lets the panel fade before pieces move onto the outline.
		MoveRightTargetList (m_RightTargetIst,m_AllTargetDotIst, m_CurrentType [m_currentTest]);
	}

	/// <summary>
	/// Pairs Ist[i] with targetIst[i], so targetIst needs at least Ist.Count entries, which the cap
	/// in Distinguish_Right_Error_Dot provides. For example 4 pieces start at 0.5, 0.6, 0.7 and 0.8
	/// s, and the last arrives at 1.8 s.
	/// </summary>
	private void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst, int StateType)
	{
		for (int i = 0; i < Ist.Count; i++) 
		{			
			// Only the last piece carries the completion callback, so the next step starts once,
			// after the longest delay; each piece starts 0.1 s after the one before.
			if (i == Ist.Count - 1) 
			{
				if (StateType == 0) 
				{
					iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", this.gameObject));
				}
				else if (StateType == 1) 
				{
					iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", this.gameObject));
				}
			}
			else 
			{
				iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
			}
			// Each piece also turns to its dot's rotation so it lies along the outline.
			iTween.RotateTo(Ist[i],iTween.Hash("rotation",targetIst[i].transform.eulerAngles,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Stretches each side piece's Enter sprite on y to m_SideLong[m_FinalTarget], for example 3.31
	/// when m_FinalTarget is 1. The last piece's tween starts MoveToTargetRelativelyCloseDot.
	/// </summary>
	private void ShowRelativelyTargetSide()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++) 
		{
			if (i == m_RightTargetIst.Count-1) 
			{
				iTween.ScaleTo (m_RightTargetIst [i].transform.Find("Enter").gameObject, iTween.Hash ("y", m_SideLong[m_FinalTarget], "time", 1f, "delay", 0.5f,"easetype", iTween.EaseType.linear,"oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			} 
			else 
			{
				iTween.ScaleTo (m_RightTargetIst [i].transform.Find("Enter").gameObject, iTween.Hash ("y", m_SideLong[m_FinalTarget], "time", 1f, "delay", 0.5f,"easetype", iTween.EaseType.linear));
			}
		}
	}

	/// <summary>
	/// Fades each piece's Enter sprite out and fades its angle child in through ColorFrom; the last
	/// piece's tween continues the chain.
	/// </summary>
	private void ShowRelativelyTargetAngle()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++) 
		{		
			iTween.ColorTo (m_RightTargetIst [i].transform.Find("Enter").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f,"easetype", iTween.EaseType.linear));
			m_RightTargetIst [i].transform.Find ("Target").gameObject.SetActive (true);
			if (i == m_RightTargetIst.Count-1) 
			{
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find("Target").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f,"easetype", iTween.EaseType.linear,"oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			} 
			else 
			{
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find("Target").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f,"easetype", iTween.EaseType.linear));
			}
		}
	}

	void MoveToTargetRelativelyCloseDot()
	{
		// Pieces move on from the outline dots to the close dots; the indices pair with the right
		// list, so there must be at least as many close dots as right pieces.
		for (int i = 0; i < m_RightTargetIst.Count; i++) 
		{			
			if (i == m_RightTargetIst.Count - 1) 
			{
				// Only the last move passes the round's type on to TargetJudge, so judging happens
				// once.
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge","oncompleteparams",m_CurrentType[m_currentTest], "oncompletetarget", this.gameObject));
			} 
			else 
			{
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo(m_RightTargetIst[i],iTween.Hash("rotation",m_AllCloseDotIst[i].transform.eulerAngles,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear));
		}
	}

	private void TargetJudge(int StateType)
	{
		// Equal counts mean the outline is complete; fewer means the child picked too few and the
		// placed pieces flash red before dropping. More pieces than close dots cannot reach this
		// branch, because Distinguish_Right_Error_Dot caps the right list at the dot count.
		if (m_RightTargetIst.Count == m_AllCloseDotIst.Count) 
		{
			// Shows the shape's Target and Fill by fading them in from transparent, then fades the
			// rim and the placed pieces to transparent.
			m_ELASTargetObject.transform.Find ("Target").gameObject.SetActive (true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find ("Target").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",0.5f));
			m_ELASTargetObject.transform.Find ("Fill").gameObject.SetActive (true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find ("Fill").gameObject, iTween.Hash ("a",0, "time",1f,"delay",2,"easeType",iTween.EaseType.linear));
			iTween.ColorTo(m_ELASTargetObject.transform.Find ("Rim").gameObject, iTween.Hash ("a", 0, "time",0.5f,"delay",1,"oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find ("Rim").gameObject, "oncompletetarget", this.gameObject));
			for(int i = 0;i<m_RightTargetIst.Count;i++)
			{
				iTween.ColorTo (m_RightTargetIst [i], iTween.Hash ("a", 0, "time", 0.5f,"delay",1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", this.gameObject));
			}
			// The wrong pieces are checked only after the fill animation has had time to play, so
			// a complete outline with extras still counts as a failure.
			Invoke ("ErrorJudge",3.5f);
		}
		else if(m_RightTargetIst.Count < m_AllCloseDotIst.Count)
		{			
			if (StateType == 0) 
			{
				StartCoroutine (ErrorFlicker(m_RightTargetIst,"Enter",0.25f));
			}
			else if(StateType == 1)
			{
				StartCoroutine (ErrorFlicker (m_RightTargetIst, "Target/AngleTarget", 0.25f));
			}
		}
	}

	/// <summary>
	/// After a complete outline, extra pieces make the round fail with a flash and a drop; with no
	/// extras the round is marked correct and finishes.
	/// </summary>
	private void ErrorJudge()
	{
		if (m_ErrorTargetIst.Count > 0) 
		{
			StartCoroutine (ErrorFlicker (m_ErrorTargetIst,"Enter",0.25f));
		} 
		else 
		{
			m_currentTestIsCorrect = true;
			InvokeFinish ();
		}
	}

	/// <summary>
	/// Flashes error colour, base colour, error colour, each held FlickerTime, after a 1.5 s pause,
	/// then drops the pieces.
	/// </summary>
	private IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
	{
		yield return new WaitForSeconds (1.5f);
		for (int i = 0; i < Ist.Count; i++) 
		{
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = 0; i < Ist.Count; i++) 
		{
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetChangeColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = 0; i < Ist.Count; i++) 
		{
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		ErrorDropOut (m_CurrentType[m_currentTest]);
	}

	private void ErrorDropOut(int type)
	{
		float OpenPageOut;
		// The round is marked wrong before any branch runs, so every drop ends with a failure in
		// Finish.
		m_currentTestIsCorrect = false;
		// Too few pieces: the whole shape and the selection group fall to the ground together; the
		// group's y is offset by the target dot height because the group was placed at origin
		// while the shape sits at TargetGoalDot.
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count) 
		{
			// The beacon goes to the shape's left edge at y 0.
			m_ErrorGoalDot.transform.position = new Vector3 (m_ELASTargetObject.transform.Find ("Target").GetComponent<SpriteRenderer> ().bounds.min.x, 0,0);
			// Example: ground centre at -5 and a shape half-height of 1.5 give a landing y of
			// -3.5.
			OpenPageOut =  m_ELASGround.transform.position.y+m_ELASTargetObject.transform.Find ("Target").GetComponent<SpriteRenderer> ().bounds.extents.y;
			iTween.MoveTo (m_ELASTargetObject, iTween.Hash ("y", OpenPageOut, "time", 1,"delay",0.5f,"easeType",iTween.EaseType.easeInBack));
			iTween.MoveTo (m_SelectTargetGroup, iTween.Hash ("y", OpenPageOut - m_TargetGoalDot.transform.position.y, "time", 1,"delay",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
		} 
		else if (type == 0) 
		{
			// This branch needs at least one error piece; index 0 is read without a check, so it
			// relies on the earlier branch catching every case with no extras.
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst [0].transform.position;
			OpenPageOut =  m_ELASGround.transform.position.y+m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.extents.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++) 
			{
				if (i == 0) {
					// With a single error piece the first piece is also the last, so it alone
					// carries the InvokeFinish callback; exactly one tween per drop must finish
					// the round.
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", OpenPageOut, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", OpenPageOut, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				} else if (i == m_ErrorTargetIst.Count - 1) {
					iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", OpenPageOut, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
				} else {
					iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", OpenPageOut, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
				}
			}
		} 
		else if (type == 1) 
		{
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst [0].transform.position;
			// Angle pieces drop by full height while side pieces drop by half height, since their
			// pivots sit at different points of the sprite.
			OpenPageOut = m_ELASGround.transform.position.y+m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.size.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++) 
			{
				if (i == 0) 
				{
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", OpenPageOut, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", OpenPageOut, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				} 
				else if (i == m_ErrorTargetIst.Count - 1) {
					iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", OpenPageOut, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
				} else {
					iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", OpenPageOut, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
				}
			}
		}
	}

	/// <summary>
	/// Every finishing path comes through here, and Finish runs half a second later.
	/// </summary>
	private void InvokeFinish()
	{
		Invoke ("Finish",0.5f);
	}

	/// <summary>
	/// Shows the player again. Only success advances m_currentTest and updates progress, and
	/// failure also shows the beacon at m_ErrorGoalDot. NewTest is not called from here.
	/// </summary>
	void Finish()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			// Progress counts finished rounds out of m_maxTest, for example 3 correct rounds give
			// 3/7, about 0.43.
			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} 
		else 
		{
			UpdatePlayerOnSuccess ();
			p_beaconMiddle.SetActive (true);
			FailedEffect ();
			UpdateStatusBarOnFailure ();
		}
	}
		
	/// <summary>
	/// m_ErrorGoalDot must already be set, which ErrorDropOut does before any failing round
	/// finishes.
	/// </summary>
	private void FailedEffect()
	{
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}

	/// <summary>
	/// Destroying the groups also destroys the buttons and angle pieces parented under them. The
	/// ground, background and goal-dot holder are kept, and the lists are cleared because they
	/// would otherwise still hold destroyed objects.
	/// </summary>
	private void ClearALLTarget()
	{
		if (m_ELASTargetObject != null)
		{
			Destroy(m_ELASTargetObject);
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
		m_SelectTargetIst.Clear ();
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		m_RightTargetIst.Clear ();
		m_ErrorTargetIst.Clear ();
		m_TargetButtonIst.Clear ();
	}


	protected override void NewTest() 
	{
		// Old objects and lists are cleared before the new round is built, since BuildSectionUI
		// adds to the same lists.
		ClearALLTarget ();
		// Input is re-enabled and any half-finished tablet press is forgotten before the new round
		// is built.
		m_duringAnimation = false;
		m_IsSelectButtonClick = null;
		BuildSectionUI ();
	}
}
#endregion
