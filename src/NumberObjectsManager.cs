/*
 * Runs one counting section: each test shows either a number whose strokes must be matched to a
 * row of objects, or a row of objects whose count must be matched to one of five number buttons.
 * Start builds the scene once, then BuildSectionUI builds each test from per-test random choices
 * made in InitGameVariables. Levels 0 and 2 have the player pick how many objects; levels 1, 3 and
 * 4 have the player pick a number. After a choice, HideBtn or HideUnnecessaryFenceTarget splits
 * strokes and objects into matched pairs and errors, and a chain of tweens, Invokes and coroutines
 * animates them and ends in Finish. NewTest clears the shared lists and rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Levels 0 and 2 go through InitNumTarget and HideUnnecessaryFenceTarget; levels 1, 3 and 4 go
/// through InitNumButton, HideBtn and MoveToInvoke. Both paths share the pair and error lists and
/// the animation chain.
/// </summary>
public class NumberObjectsManager : SectionManager {
	private GameObject m_buttonName;
	private GameObject m_receivebuttonName;
	private GameObject m_receiveNumTarget;
	
	/// <summary>
	/// Also the step between error objects in MoveTargetList and ClickAndStartErrorAI, and the
	/// offset ErrorDot adds past the last matched object.
	/// </summary>
	private float m_distance = 1.5f;  //对象之间的间距
	private int m_buttonNumber = 0;
	/// <summary>
	/// Parsed from the clicked object's name. In levels 0 and 2 it is how many objects were chosen,
	/// with 0 for the cancel button. In button levels it is the button's number, which is its
	/// package index plus one.
	/// </summary>
	private int m_selectedNum = 0;
	/// <summary>
	/// Used only in the tablet flow: "down" on a number button sets it, "exit" clears it, and "up"
	/// commits the choice only while it is still set.
	/// </summary>
	private bool m_IsSelectButtonClick = false;
	
	/// <summary>
	/// Number buttons of the current test, in creation order. Filled by InitNumButton and emptied
	/// by ClearALLTarget.
	/// </summary>
	private List<GameObject>  m_buttonIst = new List<GameObject>();
	/// <summary>
	/// Slot 0 is the cancel button named "0"; slot k holds the object named k. Handlers rely on
	/// this when they parse names and index the list with them.
	/// </summary>
	private List<GameObject>  m_targetIst = new List<GameObject>();
	
	private List<GameObject>  m_tempTweenIst = new List<GameObject>();
	
	private List<GameObject>  m_tempStrokeTweenIst = new List<GameObject>();
	private List<GameObject>  m_tempStrokeIst = new List<GameObject>();
	
	/// <summary>
	/// Filled once in InitBackGround from the prefab's children. Package index i is treated as the
	/// value i+1, because buttons are named index+1 and the object row in button levels holds
	/// index+1 objects.
	/// </summary>
	private List<GameObject>  m_NumTargetPackageIst = new List<GameObject>();  //数字对象列表
	private List<GameObject>  m_NumTargetTweenPackageIst = new List<GameObject>();  //数字动画列表
	private List<GameObject>  m_ObjectTargetPackageIst = new List<GameObject>();   //数字物体列表
	private List<GameObject>  m_ObjectTargetTweenPackageIst = new List<GameObject>();   //数字物体动画列表
	
	/// <summary>
	/// One entry per stroke of the shown number, so its count is the correct answer the selection
	/// is compared with.
	/// </summary>
	private List<GameObject> m_getStrokeIst = new List<GameObject>();   //正确数量的对象列表
	private List<GameObject> m_getStrokeCountIst = new List<GameObject>();   //计算正确数量的对象列表
	private List<GameObject> m_getSelectTargetCountIst = new List<GameObject>();  //生成的正确数量的对象列表
	private List<GameObject> m_errorCountIst = new List<GameObject>();   //计算错误数量的对象列表
	
	/// <summary>
	/// 10000 marks "not found" in InitFramesTween's name searches.
	/// </summary>
	private int m_targetTweenIndex = 0;
	private int m_spriteTweenIndex = 0;
	
	private float m_errorelayMoveTime = 0f;
	private float m_delayMoveTime = 0f;
	
	private int m_currentLevel;
	private int m_currentTest;
	/// <summary>
	/// Number of tests per session. It sizes the per-test arrays and is the divisor for progress in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private bool m_IsTargetClick = false;
	private bool m_IsButtonClick = false;
	/// <summary>
	/// Per-test index into m_NumTargetPackageIst. Two consecutive tests never get the same index.
	/// </summary>
	private int[] m_objectNumbers;
	private int[] m_spriteTypes;
	/// <summary>
	/// Per-test list of five package indices, one per button. Only levels 1, 3 and 4 fill it; in
	/// other levels the entries stay null.
	/// </summary>
	private List<int>[] m_btnTexts;
	private int m_objectNumbersTemp;
	private int m_spriteTypesTemp;
	
	private UnityEngine.GameObject m_numberObjectsFunctionGotPrefab;
	private UnityEngine.GameObject m_numberObjectsObjectTargetPackagePrefab;
	private UnityEngine.GameObject m_numberObjectsObjectTargetTweenPackagePrefab;
	private UnityEngine.GameObject m_numberObjectsNumTargetPackagePrefab;
	private UnityEngine.GameObject m_numberObjectsNumTargetTweenPackagePrefab;
	private UnityEngine.GameObject m_numberObjectsButtonPrefab;
	private UnityEngine.GameObject m_numberObjectsButtonCancePrefab;
	private UnityEngine.GameObject m_NumberObjectsTablePrefab;
	private UnityEngine.GameObject m_NumberObjectsGreenGroundPrefab;
	private UnityEngine.GameObject m_NumberObjectsGroundPrefab;
	private GameObject m_NumberObjectsGround;
	private GameObject m_NumberObjectsTable;
	private GameObject m_NumberObjectsGreenGround;
	private GameObject m_numberObjectsButtonCance;
	private GameObject m_numberObjectsButton;
	private GameObject m_numberObjectsFunctionGot;
	private GameObject m_numberObjectsObjectTargetPackage;
	private GameObject m_numberObjectsObjectTargetTweenPackage;
	private GameObject m_numberObjectsNumTargetPackage;
	private GameObject m_numberObjectsNumTargetTweenPackage;
	private GameObject m_target;
	private GameObject m_targetGroup;
	private GameObject m_buttonGroup;
	private GameObject m_waitInitStroke;
	private GameObject m_tempNumState;
	private GameObject m_selectButtonGoalDot; //选择数字按钮的位置点
	private GameObject m_selectTargetGoalDot;  //选择数量的摆放位置点
	private GameObject m_numberGoalDot;   //数字目标的位置点
	private GameObject m_errorGoalDot;   //错误目标的位置点
	
	private string m_InitTargetName;
	
	
	private Color32 m_ButtonRimColor = new Color32(15, 97,145,255);
	
	/// <summary>
	/// The order is required. LoadAssetBundle supplies the prefabs. InitBackGround fills the
	/// package lists, and InitGameVariables uses their counts as random bounds. BuildSectionUI
	/// needs both.
	/// </summary>
	private void Start() {
		
		base.BuildCommonUI();
		
		m_currentTest = 0;
		
		LoadAssetBundle();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}
	
	/// <summary>
	/// Prefabs are looked up by name in the inherited p_assetBundle.
	/// </summary>
	override protected void LoadAssetBundle()
	{
		m_numberObjectsButtonCancePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjects_ButtonCance");
		m_numberObjectsFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjects_FunctionGot");
		m_numberObjectsObjectTargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjects_ObjectTargetPackage");
		m_numberObjectsObjectTargetTweenPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjects_ObjectTargetTweenPackage");
		m_numberObjectsNumTargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjects_NumTargetPackage");
		m_numberObjectsNumTargetTweenPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticks_NumTargetTweenPackage");
		m_numberObjectsButtonPrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticks_Button");
		
		m_NumberObjectsGroundPrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjects_Ground");
		m_NumberObjectsGreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjects_GreenGround");
		m_NumberObjectsTablePrefab = p_assetBundle.LoadAsset<GameObject>("NumberObjects_Table");
		
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_16");
		
	}
	
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	/// <summary>
	/// Copies the sprite onto the scene's "Background" object. If the prefab has a "Top" child, an
	/// overlay at sorting order 90 is added above most content, with its upper edge placed at 6
	/// units in the background's local space.
	/// </summary>
	private void ChangeBackGround(GameObject BG)
	{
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
			m_BackGroundTop.transform.localPosition = new Vector3(0,6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	
	/// <summary>
	/// Treats y = 6 as the top of the view and y = -6 as the bottom. The status bar hangs from the
	/// top, the ground rests on the bottom, and the table and green ground are stacked on the
	/// ground. Run only once: the package lists are appended to, not reset.
	/// </summary>
	private void InitBackGround()
	{
		ChangeBackGround(m_BackGroundPrefab);
		float Height = 6f;
		GameObject.Find("StatusBar").transform.position = new Vector3(0,Height - GameObject.Find("StatusBar").GetComponent<Renderer>().bounds.extents.y,0);
		//面板上的对象列表
		foreach(Transform trans in m_numberObjectsNumTargetPackagePrefab.transform)
		{
			m_NumTargetPackageIst.Add(trans.gameObject);
		}	
		foreach(Transform trans in m_numberObjectsNumTargetTweenPackagePrefab.transform)
		{
			m_NumTargetTweenPackageIst.Add(trans.gameObject);
		}	
		foreach(Transform trans in m_numberObjectsObjectTargetPackagePrefab.transform)
		{
			m_ObjectTargetPackageIst.Add(trans.gameObject);
		}	
		foreach(Transform trans in m_numberObjectsObjectTargetTweenPackagePrefab.transform)
		{
			m_ObjectTargetTweenPackageIst.Add(trans.gameObject);
		}	
		
		m_NumberObjectsGround = GameObject.Instantiate(m_NumberObjectsGroundPrefab);
		m_NumberObjectsGround.name = "GreenGround";
		m_NumberObjectsGround.transform.localScale = new Vector3(1f, 1f, 1f);
		// Placing the centre at -6 plus the half-height puts the ground's bottom edge exactly at
		// -6.
		m_NumberObjectsGround.transform.position = new Vector3(0, -Height + m_NumberObjectsGround.GetComponent<Renderer>().bounds.extents.y , 0);
		
		m_NumberObjectsTable = GameObject.Instantiate(m_NumberObjectsTablePrefab);
		m_NumberObjectsTable.name = "Table";
		m_NumberObjectsTable.transform.localScale = Vector3.one;
		// Table centre = ground top + table half-height + 0.3, so there is a 0.3-unit gap above
		// the ground.
		m_NumberObjectsTable.transform.position = new Vector3(0, m_NumberObjectsGround.GetComponent<Renderer>().bounds.max.y + m_NumberObjectsTable.GetComponent<Renderer>().bounds.extents.y + 0.3f , 0);

		m_NumberObjectsGreenGround = GameObject.Instantiate(m_NumberObjectsGreenGroundPrefab);
		m_NumberObjectsGreenGround.name = "GreenGround";
		m_NumberObjectsGreenGround.transform.localScale = Vector3.one;
		m_NumberObjectsGreenGround.transform.position = new Vector3(0, m_NumberObjectsGround.GetComponent<Renderer>().bounds.max.y + m_NumberObjectsGreenGround.GetComponent<Renderer>().bounds.extents.y , 0);

		m_numberObjectsFunctionGot = GameObject.Instantiate(m_numberObjectsFunctionGotPrefab);
		m_numberObjectsFunctionGot.name = "NumberObjectsFunctionGot";
		m_numberObjectsFunctionGot.transform.position = Vector3.zero;
	}
	
	/// <summary>
	/// Draws all seven tests up front. Each test gets a number index and an object type that differ
	/// from the previous test's, redrawing until they do. Each package list needs at least two
	/// entries, or the redraw loop cannot end.
	/// </summary>
	protected override void InitGameVariables()
	{	
		m_currentLevel = GameController.Instance.currentLevel;
		m_objectNumbers = new int[m_maxTest];
		m_spriteTypes = new int[m_maxTest];
		
		m_btnTexts = new List<int>[m_maxTest];
		
		bool ani = false;
		bool btn = false;
		for (int i = 0; i < m_maxTest; i++)
		{
			ani = true;
			while(ani)
			{
				// The integer Random.Range excludes its upper bound, so the result is a valid
				// index from 0 to Count-1.
				m_objectNumbersTemp = Random.Range(0, m_NumTargetPackageIst.Count);
				if(i == 0)
				{
					m_objectNumbers[i] = m_objectNumbersTemp;
					ani = false;
				}
				else if(m_objectNumbers[i-1] != m_objectNumbersTemp)
				{
					m_objectNumbers[i] = m_objectNumbersTemp;
					ani = false;
				}
			}
			
			btn = true;
			while(btn)
			{
				m_spriteTypesTemp = Random.Range(0, m_ObjectTargetPackageIst.Count);
				if(i == 0)
				{
					m_spriteTypes[i] = m_spriteTypesTemp;
					btn = false;
				}
				else if(m_spriteTypes[i-1] != m_spriteTypesTemp)
				{
					m_spriteTypes[i] = m_spriteTypesTemp;
					btn = false;
				}
			}
			
	
			// Levels 1 and 3 show the buttons in fixed order 0..4, labelled 1..5.
			if(m_currentLevel == 1 || m_currentLevel == 3)
			{
				m_btnTexts[i] = new List<int>();
				for(int _i=0; _i<5; _i++)
				{
					m_btnTexts[i].Add(_i);
				}	
			}
			else if(m_currentLevel == 4)
			{
				m_btnTexts[i] = new List<int>();
				// Level 4 builds a shuffled order by rejection. Draws are 0..4 and a duplicate is
				// discarded, so draws 2,2,0,4,0,1,3 give the list 2,0,4,1,3.
				while(m_btnTexts[i].Count < 5)
				{
					int Ran = Random.Range(0, 5);
					if(m_btnTexts[i].Count == 0)
					{
						m_btnTexts[i].Add(Ran);
					}
					else
					{
						bool tempBool = false;
						for(int j=0; j<m_btnTexts[i].Count; j++)
						{
							if(Ran == m_btnTexts[i][j])
							{
								tempBool = true;
							}
						}
						if(!tempBool)
						{
							m_btnTexts[i].Add(Ran);
						}
					}
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// The four dots are looked up only on test 0 and kept for later tests. Their local positions
	/// are reset on every build; the error dot is placed later by ErrorDot.
	/// </summary>
	private void InitPritAndAllDot()
	{
		if(m_currentTest == 0)
		{
			m_selectButtonGoalDot = m_numberObjectsFunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_selectTargetGoalDot = m_numberObjectsFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_numberGoalDot = m_numberObjectsFunctionGot.transform.Find("NumberGoalDot").gameObject;
			m_errorGoalDot = m_numberObjectsFunctionGot.transform.Find("ErrorGoalDot").gameObject;
		}
		
		m_selectButtonGoalDot.transform.localPosition = new Vector3(-4, 3.5f, 0);
		m_selectTargetGoalDot.transform.localPosition = new Vector3(-4.5f, -1.6f, 0);
		m_numberGoalDot.transform.localPosition = new Vector3(0, 3.5f, 0);
	}
	
	/// <summary>
	/// Gives animators to the number package templates before any copies are made, so each instance
	/// carries them. For the current object type, each stroke's matching child gets the type's
	/// "Tween" frames, and each package's "Number" child gets that package's own "Tween" frames.
	/// </summary>
	private void InitFramesTween()
	{
		m_waitInitStroke = m_ObjectTargetPackageIst[m_spriteTypes[m_currentTest]];

		m_spriteTweenIndex = 10000;
		m_tempStrokeTweenIst.Clear();
		for(int i=0; i<m_ObjectTargetTweenPackageIst.Count; i++)
		{
			// Matching is by name plus "Tween"; if several match, the last one wins.
			if(m_ObjectTargetTweenPackageIst[i].name.Equals(m_waitInitStroke.name + "Tween"))
			{
				m_spriteTweenIndex = i;
			}
		}
		if(m_spriteTweenIndex == 10000)
		{
			Debug.LogError("未超找到对应动画帧，请查看物体名称是否对应！！！");
		}
		else
		{
			foreach(Transform trans in m_ObjectTargetTweenPackageIst[m_spriteTweenIndex].transform)
			{
				m_tempStrokeTweenIst.Add(trans.gameObject);
			}
		}
		for(int i=0; i<m_NumTargetPackageIst.Count; i++)
		{
			m_tempStrokeIst.Clear();
			foreach(Transform trans in m_NumTargetPackageIst[i].transform.Find("Stroke"))
			{
				m_tempStrokeIst.Add(trans.gameObject);
			}
			for(int j=0; j<m_tempStrokeIst.Count; j++)
			{
				// Each stroke must hold a child named exactly like the current object prefab, or
				// Find returns null here.
				m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.AddComponent<SpriteAnimator>();
				m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_tempStrokeTweenIst.Count];
				
				for(int k=0; k<m_tempStrokeTweenIst.Count; k++)
				{
					m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.GetComponent<SpriteAnimator>().sprites[k] = m_tempStrokeTweenIst[k].GetComponent<SpriteRenderer>().sprite;
					m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;
					m_tempStrokeIst[j].transform.Find(m_waitInitStroke.name).gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
				}
			}
			
			m_targetTweenIndex = 10000;
			for(int t=0; t<m_NumTargetTweenPackageIst.Count; t++)
			{
				if(m_NumTargetTweenPackageIst[t].name.Equals(m_NumTargetPackageIst[i].name + "Tween"))
				{
					m_targetTweenIndex = t;
				}
			}
			m_tempTweenIst.Clear();
			if(m_targetTweenIndex == 10000)
			{
				Debug.LogError("\"" + m_numberObjectsNumTargetPackagePrefab.name + "\"的第—" + (i+1) + "—物体查找不到对应动画帧！！！查看是否名字错误！！");
			}
			else
			{
				foreach(Transform trans in m_NumTargetTweenPackageIst[m_targetTweenIndex].transform)
				{
					m_tempTweenIst.Add(trans.gameObject);
				}
						
				m_NumTargetPackageIst[i].transform.Find("Number").gameObject.AddComponent<SpriteAnimator>();
				m_NumTargetPackageIst[i].transform.Find("Number").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_tempTweenIst.Count];
				for(int j=0; j<m_tempTweenIst.Count; j++)
				{
					m_NumTargetPackageIst[i].transform.Find("Number").gameObject.GetComponent<SpriteAnimator>().sprites[j] = m_tempTweenIst[j].GetComponent<SpriteRenderer>().sprite;
				}
			}
			
		}
	}
	
	//根据具体情况重置
	override protected void BuildSectionUI()
	{
		//人物掉落
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		p_player.SetActive(false);
		p_player.transform.position = new Vector3(-8.6f, m_NumberObjectsGround.transform.position.y + p_player.GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;	
		
		
		InitPritAndAllDot();
		InitFramesTween();
		
		if(m_currentLevel == 0 || m_currentLevel == 2)
		{
			InitNumTarget();
			InitTarget();
			InitTargetState();
		}
		else if(m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
		{
			InitNumButton();
			InitTarget();
			InitTargetState();
		}
			
	}
	
	//初始化数字对象
	private void InitNumTarget()
	{
		m_numberObjectsNumTargetPackage = GameObject.Instantiate(m_NumTargetPackageIst[m_objectNumbers[m_currentTest]]);
		m_numberObjectsNumTargetPackage.name = "NumTarget";
		m_numberObjectsNumTargetPackage.transform.position = m_numberGoalDot.transform.position;
		m_numberObjectsNumTargetPackage.transform.localScale = Vector3.one;
		
		foreach(Transform trans in m_numberObjectsNumTargetPackage.transform.Find("Stroke"))
		{
			m_getStrokeIst.Add(trans.Find(m_waitInitStroke.name).gameObject);
		}
	}
	
	//初始化选择数字按钮组
	private void InitNumButton()
	{
		m_buttonGroup = new GameObject("ButtonGroup");
		m_buttonGroup.transform.position = m_selectButtonGoalDot.transform.position;
		for(int i=0; i<5; i++)
		{
			m_numberObjectsButton = GameObject.Instantiate(m_numberObjectsButtonPrefab);
			m_numberObjectsButton.transform.parent = m_buttonGroup.transform;
			m_numberObjectsButton.transform.localPosition = Vector3.zero;
			m_numberObjectsButton.name = (m_btnTexts[m_currentTest][i]+1).ToString();
			m_numberObjectsButton.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_ButtonRimColor;
			
			GameObject ButtonSprite = m_numberObjectsButton.transform.Find("Button").gameObject;

			// The cast uses Unity's object-to-bool conversion, which is true only when the
			// collider exists.
			if((bool)m_numberObjectsButton.GetComponent<BoxCollider2D>())
			{
				m_numberObjectsButton.GetComponent<BoxCollider2D>().size = new Vector2(ButtonSprite.GetComponent<SpriteRenderer>().bounds.size.x, ButtonSprite.GetComponent<SpriteRenderer>().bounds.size.y);
			}
			else
			{
				m_numberObjectsButton.AddComponent<BoxCollider2D>();
				m_numberObjectsButton.GetComponent<BoxCollider2D>().size = new Vector2(ButtonSprite.GetComponent<SpriteRenderer>().bounds.size.x, ButtonSprite.GetComponent<SpriteRenderer>().bounds.size.y);
			}
			
			m_numberObjectsButton.AddComponent<OnMouseAction>();
			
			m_numberObjectsNumTargetPackage = GameObject.Instantiate(m_NumTargetPackageIst[m_btnTexts[m_currentTest][i]]);
			m_numberObjectsNumTargetPackage.name = "NumTarget";
			m_numberObjectsNumTargetPackage.transform.parent = m_numberObjectsButton.transform.Find("Number");
			m_numberObjectsNumTargetPackage.transform.localPosition = Vector3.zero;
			m_numberObjectsNumTargetPackage.transform.localScale = Vector3.one;
			m_buttonIst.Add(m_numberObjectsButton);
		}
		ArrangeTarget(m_buttonIst, 2f);
	}
	
	//初始化选择物体按钮组
	private void InitTarget()
	{
		m_targetGroup = new GameObject("TargetGroup");
		m_targetGroup.transform.position = m_selectTargetGoalDot.transform.position;
		
		m_numberObjectsButtonCance = GameObject.Instantiate(m_numberObjectsButtonCancePrefab);
		m_numberObjectsButtonCance.transform.parent = m_targetGroup.transform;
		m_numberObjectsButtonCance.transform.localPosition = Vector3.zero;
		m_numberObjectsButtonCance.name = 0.ToString();
		
		m_numberObjectsButtonCance.AddComponent<OnMouseAction>();
		
		m_targetIst.Add(m_numberObjectsButtonCance);
		
		if(m_currentLevel == 0 || m_currentLevel == 2)
		{
			for(int i=0; i<5; i++)
			{
				m_target = GameObject.Instantiate(m_ObjectTargetPackageIst[m_spriteTypes[m_currentTest]]);
				m_target.transform.parent = m_targetGroup.transform;
				m_target.transform.localPosition = Vector3.zero;
				
				m_target.name = (i+1).ToString();
				m_target.AddComponent<OnMouseAction>();
				m_targetIst.Add(m_target);
			}
		}
		else if(m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4) 
		{	
			m_numberObjectsButtonCance.SetActive(false);
			
			for(int i=0; i<m_objectNumbers[m_currentTest] + 1; i++)
			{
				m_target = GameObject.Instantiate(m_ObjectTargetPackageIst[m_spriteTypes[m_currentTest]]);
				m_target.transform.parent = m_targetGroup.transform;
				m_target.transform.localPosition = Vector3.zero;

				m_target.name = (i+1).ToString();
				m_target.AddComponent<OnMouseAction>();
				m_targetIst.Add(m_target);
			}
		}
		ArrangeTarget(m_targetIst, m_distance);
		// Moved only after arranging, so the objects' spacing counts from the group origin. Object
		// k ends up k × 1.5 units to the right of that origin.
		m_numberObjectsButtonCance.transform.localPosition = new Vector3(4.5f, -1.2f, 0);
	}
	
	//排列对象显示的位置
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX)
	{
		if(Ist.Count > 0)
		{
			for(int i=1; i<Ist.Count; i++)
			{
				Ist[i].transform.position = Ist[i-1].transform.position + new Vector3(ObjdistanceX,0,0);
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+ Ist.Count);
		}
	}
	//初始化对象状态选中状态
	private void InitTargetState()
	{
		if(m_currentLevel == 0)
		{
			m_numberObjectsNumTargetPackage.transform.Find("Number").gameObject.SetActive(true);
			m_numberObjectsNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(false);
			for(int i=0; i<m_getStrokeIst.Count; i++)
			{
				m_getStrokeIst[i].SetActive(false);
			}
			Invoke("DelayTween", 1f);
		}
		else if(m_currentLevel == 1)
		{
			for(int i=1; i<m_targetIst.Count; i++)
			{
				m_targetIst[i].transform.Find("Click").gameObject.SetActive(true);
			}
			for(int j=0; j<m_buttonIst.Count; j++)
			{
				// One coroutine per button; each one schedules ButtonClickLock, which only sets a
				// flag, so repeating it has no further effect.
				StartCoroutine(AllDelayTween(m_buttonIst[j].transform.Find("Number/NumTarget").gameObject));
			}
			
		}
		else if(m_currentLevel == 2)
		{
			m_numberObjectsNumTargetPackage.transform.Find("Number").gameObject.SetActive(true);
			m_numberObjectsNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(false);
			for(int i=0; i<m_getStrokeIst.Count; i++)
			{
				m_getStrokeIst[i].SetActive(false);
			}
			TargetClickLock();
		}
		else if(m_currentLevel == 3 || m_currentLevel == 4)
		{
			for(int i=1; i<m_targetIst.Count; i++)
			{
				m_targetIst[i].transform.Find("Click").gameObject.SetActive(true);
			}
			ButtonClickLock();
		}
	}
	
	
	/// <summary>
	/// Plays the number once at 8 frames per second and unlocks object clicks 1 s later. In level 2
	/// it is also reached from TargetShow after the choice, where the unlock is already set.
	/// </summary>
	private void DelayTween()
	{
		if(m_currentLevel == 0 || m_currentLevel == 2)
		{
		
			m_numberObjectsNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 8;
			m_numberObjectsNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
			
			m_numberObjectsNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;
			Invoke("TargetClickLock", 1f);
		}
	}
	
	private IEnumerator AllDelayTween(GameObject Obj)
	{
		yield return new WaitForSeconds(1);
	
		Obj.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 8;
		Obj.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
		
		Obj.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;
		Invoke("ButtonClickLock",1f);
	}
	
	private void TargetClickLock()
	{
			m_IsTargetClick = true;
	}
	
	private void ButtonClickLock()
	{
			m_IsButtonClick = true;
	}
	//成功后数字替换
	private void DelayShow()
	{
		if(m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
		{
			m_tempNumState = m_receiveNumTarget;
		}
		else
		{
			m_tempNumState = m_numberObjectsNumTargetPackage;
		}
		
		for(int i=0; i<m_getStrokeIst.Count; i++)
		{
			m_getStrokeIst[i].SetActive(true);
		}
		m_tempNumState.transform.Find("Baseplate").gameObject.SetActive(true);
		iTween.ColorFrom(m_tempNumState.transform.Find("Baseplate").gameObject, iTween.Hash("a", 0, "time", 0.5f));

		Invoke("TempDelayHide", 0.1f);
	}
	
	private void TempDelayHide()
	{
		m_tempNumState.transform.Find("Number").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Rebuilds the same test, since m_currentTest only changes in Finish, and drops any correct
	/// result.
	/// </summary>
	private void RedoCurrentTest()
	{
		if(! m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	
	/// <summary>
	/// On tablets, "enter" and "down" on an object only preview the choice and enable the confirm
	/// button; the confirm press commits it. For number buttons, "down" arms the choice and "up"
	/// commits it unless an "exit" came between.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		switch(eventString)
		{
		case "enter":
			if(m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
			{
				
				m_selectedNum = int.Parse(m_buttonName.name);
				m_numberObjectsButtonCance.transform.Find("ButtonOn").gameObject.SetActive(false);
				
				for(int i=1; i<m_targetIst.Count; i++)
				{
					m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				if(m_buttonName.name == "0")
				{
					m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
				}
				else
				{
					for(int i=1; i<=m_selectedNum; i++)
					{
						m_targetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
				}
				ChangeiOSConfirmButton(true);
			}
			break;
		case "exit":
			if(m_buttonName.transform.parent.name =="ButtonGroup")
			{
				m_IsSelectButtonClick = false;
				for(int i=0; i<m_buttonIst.Count; i++)
				{
					m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);
				}
			}
			break;
		case "down":
			// The confirm button is never stored in m_buttonName, so here it still names the
			// object previewed before the press. Only levels 0 and 2 act on the confirm press.
			if(sender == p_iOSConfirmButton)
			{
				if(m_currentLevel == 0 || m_currentLevel == 2)
				{
					if(m_buttonName.name == "0")
					{
						m_buttonName.gameObject.SetActive(false);
					}
					else
					{
						m_targetIst[0].SetActive(false);
						for(int i=1; i<=m_selectedNum;i++)
						{
							m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_targetIst[i].transform.Find("Click").gameObject.SetActive(true);
						}
					}
					TargetShow();
					HideUnnecessaryFenceTarget();
					
					// Read after HideUnnecessaryFenceTarget has filled the error list: the test
					// counts as correct only when nothing was left over.
					m_currentTestIsCorrect = m_errorCountIst.Count == 0;
	
					// Choosing cancel gives no pairs, so AIMoveTo can never reach delayEnd. The
					// error animation is therefore started directly. Otherwise the strokes move;
					// in level 2 they wait 1 s for the number animation started by TargetShow.
					if(m_buttonName.name == "0")
					{
						ErrorDot();
						ErrorStartAI();
					}
					else
					{	
						
						ErrorDot();
						if(m_currentLevel == 0)
						{
							Invoke("InvokeStartAI", 0f);
						}
						else if(m_currentLevel == 2)
						{
							Invoke("InvokeStartAI", 1f);
						}
					}
				}
				ChangeiOSConfirmButton(false);
			}
			else
			{
				if(m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
				{
					m_selectedNum = int.Parse(m_buttonName.name);
					m_numberObjectsButtonCance.transform.Find("ButtonOn").gameObject.SetActive(false);
					
					for(int i=1; i<m_targetIst.Count; i++)
					{
						m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}
					if(m_buttonName.name == "0")
					{
						m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
					}
					else
					{
						for(int i=1; i<=m_selectedNum; i++)
						{
							m_targetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
					ChangeiOSConfirmButton(true);
				}
				if(m_buttonName.transform.parent.name == "ButtonGroup" && m_IsButtonClick)
				{
					m_IsSelectButtonClick = true;
					m_receivebuttonName = m_buttonName;
					m_selectedNum = int.Parse(m_receivebuttonName.name);
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
			}
			break;
		case "up":
			if(m_buttonName.transform.parent.name =="ButtonGroup" && m_IsSelectButtonClick)
			{
				m_receivebuttonName.transform.Find("Click").gameObject.SetActive(true);
				m_receiveNumTarget = m_receivebuttonName.transform.Find("Number/NumTarget").gameObject;
				
				HideBtn();
				TargetShow();
			}
			break;
		}
	}
	
	/// <summary>
	/// Input is dropped while an animation runs and when the base class reports p_blocked. Status
	/// bar children are left to the base class. The sender is remembered as m_buttonName, except
	/// for the confirm button.
	/// </summary>
	override protected void MouseActions(GameObject sender, string eventString) {
		// If an animation is currently playing, ignore mouse actions.
		if(m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions(sender, eventString);
	
		if(p_blocked)
		{
			return;
		}
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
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
			switch(eventString)
			{
			case "enter":
				if(m_buttonName.transform.parent.name =="ButtonGroup" && m_IsButtonClick)
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
				if(m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
				{
					if(m_buttonName.name == "0")
					{
						m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
					}
					else
					{
						// Hovering object k lights the Enter state of objects 1 through k,
						// previewing a count of k.
						for(int i=1; i<=int.Parse(m_buttonName.name); i++)
						{
							m_targetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
				}
				break;
			case "exit":
				if(m_buttonName.transform.parent.name == "ButtonGroup" && m_IsButtonClick)
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				}
				if(m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
				{
					if(m_buttonName.name == "0")
					{
						m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(false);
					}
					else
					{
						for(int i=1; i<m_targetIst.Count; i++)
						{
							m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						}
					}
				}
				break;
			case "down":
				if(m_buttonName.transform.parent.name =="ButtonGroup" && m_IsButtonClick)
				{
					m_receivebuttonName = m_buttonName;
					m_selectedNum = int.Parse(m_receivebuttonName.name);
					m_receivebuttonName.transform.Find("Click").gameObject.SetActive(true);
					m_receiveNumTarget = m_receivebuttonName.transform.Find("Number/NumTarget").gameObject;
					
					HideBtn();
					TargetShow();
				}
				if(m_buttonName.transform.parent.name == "TargetGroup" && m_IsTargetClick)
				{
					// On desktop the click commits at once; the steps match the tablet confirm
					// path.
					m_selectedNum = int.Parse(m_buttonName.name);
					if(m_buttonName.name =="0")
					{
						m_buttonName.gameObject.SetActive(false);
					}
					else
					{
						m_targetIst[0].SetActive(false);
						for(int i=1; i<=m_selectedNum;i++)
						{
							m_targetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_targetIst[i].transform.Find("Click").gameObject.SetActive(true);
						}
					}
					TargetShow();
					HideUnnecessaryFenceTarget();
					
					m_currentTestIsCorrect = m_errorCountIst.Count == 0;

					if(m_buttonName.name == "0")
					{
						ErrorDot();
						ErrorStartAI();
					}
					else
					{	
						
						ErrorDot();
						if(m_currentLevel == 0)
						{
							Invoke("InvokeStartAI", 0f);
						}
						else if(m_currentLevel == 2)
						{
							Invoke("InvokeStartAI", 1f);
						}
					}
				}
				break;
			}	
		}
	}

	/// <summary>
	/// Level 0 reveals the strokes at once, and level 2 first plays the number. Button levels
	/// detach the chosen package before hiding its button, so that it stays visible. It then flies
	/// to the number dot and grows to full scale over 1 s, and MoveToInvoke continues from there.
	/// </summary>
	private void TargetShow()
	{
		if(m_currentLevel == 0)
		{
			DelayShow();
		}
		else if(m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
		{
			m_receiveNumTarget.transform.parent = null;
			m_receivebuttonName.SetActive(false);

			iTween.MoveTo(m_receiveNumTarget, iTween.Hash("position", m_numberGoalDot.transform.position, "time", 1, "easeType", iTween.EaseType.easeInOutExpo, "oncomplete", "MoveToInvoke", "oncompletetarget", gameObject));
			iTween.ScaleTo(m_receiveNumTarget, iTween.Hash("scale", Vector3.one, "time", 1, "easeType", iTween.EaseType.easeInOutExpo));
		}
		else if(m_currentLevel == 2)
		{
			DelayTween();
			Invoke("DelayShow", 1f);
		}
	}

	/// <summary>
	/// Levels 3 and 4 play the number first, reveal the strokes after 1 s and start the matching
	/// after 1.5 s. Level 1 played its numbers at the start, so it reveals at once and matches
	/// after 0.5 s.
	/// </summary>
	private void MoveToInvoke()
	{
		if(m_receiveNumTarget.transform.Find("Number"))
		{
			if(m_currentLevel == 3 || m_currentLevel == 4)
			{
				m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 8;
				m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
				m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;
				Invoke("ButtonTypeLevelInvoke", 1.5f);
				Invoke("DelayShow", 1f);
			}
			else
			{
				Invoke("ButtonTypeLevelInvoke", 0.5f);
				Invoke("DelayShow", 0f);
			}
		}
		else if(m_receivebuttonName.name == "0")
		{
			Invoke("ErrorDot", 0.5f);
			Invoke("ErrorStartAI", 0.5f);
		}
	}

	/// <summary>
	/// Called before TargetShow; it sets the busy flag and collects the chosen package's strokes. N
	/// = m_targetIst.Count-1 is the number of objects. The code relies on the package holding as
	/// many strokes as the button's number.
	/// </summary>
	private void HideBtn()
	{
		m_duringAnimation = true;
		foreach(Transform trans in m_receiveNumTarget.transform.Find("Stroke"))
		{
			m_getStrokeIst.Add(trans.Find(m_waitInitStroke.name).gameObject);
		}	
		
		//点击的个数>实际的个数
		if(m_selectedNum > m_targetIst.Count - 1)
		{
			for(int i=1; i<m_targetIst.Count; i++)
			{
				m_getSelectTargetCountIst.Add(m_targetIst[i]);
				m_getStrokeCountIst.Add(m_getStrokeIst[i-1]);
			}
			for(int i=m_targetIst.Count - 1; i<m_getStrokeIst.Count; i++)
			{
				m_errorCountIst.Add(m_getStrokeIst[i]);
			}
		}
		else if(m_selectedNum == 0)
		{
			for(int i=1; i<m_targetIst.Count; i++)
			{
				m_errorCountIst.Add(m_targetIst[i]);
			}
		}
		else
		{
			for(int i=1; i<=m_getStrokeIst.Count; i++)
			{
				m_getSelectTargetCountIst.Add(m_targetIst[i]);
				m_getStrokeCountIst.Add(m_getStrokeIst[i-1]);
			}
			for(int i=m_getStrokeIst.Count+1; i<m_targetIst.Count; i++)
			{
				m_errorCountIst.Add(m_targetIst[i]);
			}
		}
		
		m_currentTestIsCorrect = m_errorCountIst.Count == 0;
		
		// Other buttons are deactivated. The chosen one only loses its visuals here, because
		// TargetShow still needs its package.
		for(int i=0; i<m_buttonIst.Count; i++)
		{
			if(m_buttonIst[i] != m_receivebuttonName)
			{
				m_buttonIst[i].gameObject.SetActive(false);
			}
			else
			{
				m_buttonIst[i].transform.Find("Button").gameObject.SetActive(false);
				m_buttonIst[i].transform.Find("Click").gameObject.SetActive(false);
				m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);
			}
		}

	}
	
	//隐藏所有多余的
	private void HideUnnecessaryFenceTarget()
	{
		m_duringAnimation = true;
		if(m_selectedNum > m_getStrokeIst.Count)
		{
			for(int i=1; i<=m_getStrokeIst.Count; i++)
			{
				m_getStrokeCountIst.Add(m_getStrokeIst[i-1]);
				m_getSelectTargetCountIst.Add(m_targetIst[i]);
			}
			for(int i=m_getStrokeIst.Count + 1; i<=m_selectedNum; i++)
			{
				m_errorCountIst.Add(m_targetIst[i]);
			}
		}
		else
		{
			for(int i=1; i<=m_selectedNum; i++)
			{
				m_getStrokeCountIst.Add(m_getStrokeIst[i-1]);
				m_getSelectTargetCountIst.Add(m_targetIst[i]);
			}
			for(int i=m_selectedNum; i<m_getStrokeIst.Count; i++)
			{
				m_errorCountIst.Add(m_getStrokeIst[i]);
			}
		}
		
		for(int i=m_selectedNum+1;i<m_targetIst.Count;i++)
		{
			iTween.ScaleTo(m_targetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInOutExpo, "oncomplete", "Hide", "oncompleteparams", i, "oncompletetarget", gameObject));
		}
		
	}
	
	/// <summary>
	/// Completion callback of the shrink tween, which passes the object's index.
	/// </summary>
	private void Hide(int I)
	{
		m_targetIst[I].gameObject.SetActive(false);
	}
	
	//ButtonTypeLevel
	private void ButtonTypeLevelInvoke()
	{
		if(m_currentTestIsCorrect)
		{
			InvokeStartAI();
		}
		else
		{
			ErrorDot();
			InvokeStartAI();
		}
	}
	
	//设置错误对象的目标位置
	private void ErrorDot()
	{
		if(m_getSelectTargetCountIst.Count > 0)
		{
			m_errorGoalDot.transform.position = new Vector3(m_getSelectTargetCountIst[m_getSelectTargetCountIst.Count-1].transform.position.x + m_distance, m_NumberObjectsGround.transform.position.y + m_targetIst[1].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f,0);
		}	
		else
		{
			m_errorGoalDot.transform.position = new Vector3(m_selectTargetGoalDot.transform.position.x + (m_distance), m_NumberObjectsGround.transform.position.y + m_targetIst[1].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f,0);
		}	
	}
	
	//设置AI对象去往正确或则错误的目标位置
	private void ErrorStartAI()
	{
		if(m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
		{
			if(m_selectedNum > m_targetIst.Count-1)
			{
				ClickAndStartErrorAI(m_errorCountIst, m_errorGoalDot);
			}
			else if(m_selectedNum < m_targetIst.Count-1)
			{
				for(int i=0; i<m_errorCountIst.Count;i++)
				{
					// ScaleFrom starts the object at 1.3× and springs it back to its current
					// scale.
					iTween.ScaleFrom(m_errorCountIst[i], iTween.Hash("x", 1.3f, "y", 1.3f,"time", 0.7f, "easetype", iTween.EaseType.spring));
				}
				StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
				Invoke("Finish", 1.5f);
			}
		}
		else if(m_currentLevel == 0 || m_currentLevel == 2)
		{
			if(m_selectedNum < m_getStrokeIst.Count)
			{
				ClickAndStartErrorAI(m_errorCountIst, m_errorGoalDot);
			}
			else if(m_selectedNum > m_getStrokeIst.Count)
			{
				for(int i=0; i<m_errorCountIst.Count;i++)
				{
					iTween.ScaleFrom(m_errorCountIst[i], iTween.Hash("x", 1.3f, "y", 1.3f,"time", 0.7f, "easetype", iTween.EaseType.spring));
				}
				StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
				Invoke("Finish", 1.5f);
			}
		}
		
	}
	
	/// <summary>
	/// Waits 1 s, then moves item i over 1 s to the dot's x plus i spacings, at the dot's height.
	/// With the dot at x=2, three items go to 2, 3.5 and 5.
	/// </summary>
	private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to)
	{
		yield return new WaitForSeconds(1);
		for(int i=0; i<Ist.Count; i++)
		{
			iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i*m_distance, "y", to.transform.position.y, "time", 1));
		}
	}
	
	//触发AI
	private void InvokeStartAI()
	{
		ClickAndStartAI(m_getStrokeCountIst, m_getSelectTargetCountIst);
	}
	
	//触发正确对象移动（正确结果数量的长度）
	private void ClickAndStartAI(List<GameObject> Ist, List<GameObject> targetIst)
	{
		for(int i=0; i<Ist.Count; i++)
		{
			m_delayMoveTime += 0.2f;
			if(i < Ist.Count-1)
			{
				StartCoroutine(ColorChange(i, m_delayMoveTime-0.2f));
				iTween.MoveTo(Ist[i].gameObject, iTween.Hash("position", targetIst[i].transform.Find("Idle").position, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutExpo));
				iTween.ScaleTo(Ist[i].gameObject, iTween.Hash("scale", targetIst[i].transform.Find("Idle").localScale, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutExpo));
				// The rotate tween's completion reports index i to AIMoveTo, which uses it to
				// track progress.
				iTween.RotateTo(Ist[i].gameObject, iTween.Hash("rotation", targetIst[i].transform.Find("Idle").eulerAngles, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "AIMoveTo", "oncompleteparams", i, "oncompletetarget", gameObject));
			}
			else
			{
				StartCoroutine(ColorChange(i, m_delayMoveTime-0.2f));
				iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.Find("Idle").position, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutExpo));
				iTween.ScaleTo(Ist[i], iTween.Hash("scale", targetIst[i].transform.Find("Idle").localScale, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutExpo));
				iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.Find("Idle").eulerAngles, "time", 1, "delay", m_delayMoveTime, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "AIMoveTo", "oncompleteparams", i, "oncompletetarget", gameObject));
			}
		}
	}
	
	//错误对象的移动
	private void ClickAndStartErrorAI(List<GameObject> Ist, GameObject to)
	{
		for(int i=0; i<Ist.Count; i++)
		{
			m_errorelayMoveTime += 0.2f;
			
			StartCoroutine(ErrorChange(i, m_errorelayMoveTime-0.2f));
			iTween.MoveTo(Ist[i].gameObject, iTween.Hash("x", to.transform.position.x + i*m_distance, "y", m_selectTargetGoalDot.transform.position.y, "time", 1, "delay", m_errorelayMoveTime, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "ClickAndStartErrorAIAfter","oncompleteparams", i, "oncompletetarget", gameObject));
			iTween.ScaleTo(Ist[i].gameObject, iTween.Hash("scale", Vector3.one, "time", 1, "delay", m_errorelayMoveTime, "easeType", iTween.EaseType.easeOutExpo));
			iTween.RotateTo(Ist[i].gameObject, iTween.Hash("rotation", Vector3.zero, "time", 1, "delay", m_errorelayMoveTime, "easeType", iTween.EaseType.easeOutExpo));
		}	
	}
	
	/// <summary>
	/// Every arrival shows that item's "Error" mark and lines the whole list up again. The last
	/// arrival also schedules Finish, which runs 2.5 s later in total.
	/// </summary>
	private void ClickAndStartErrorAIAfter(int I)
	{
		m_errorCountIst[I].transform.Find("Error").gameObject.SetActive(true);
		if(I < m_errorCountIst.Count-1)
		{
			StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
		}
		else
		{
			StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
			Invoke("ErrorDelayEnd", 1.5f);
		}
	}
	
	/// <summary>
	/// After the staggered wait, the error stroke becomes opaque white and its animator plays at 6
	/// frames per second.
	/// </summary>
	private IEnumerator ErrorChange(int I, float time)
	{
		yield return new WaitForSeconds(time);
		m_errorCountIst[I].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		m_errorCountIst[I].GetComponent<SpriteAnimator>().framesPerSecond = 6;
		m_errorCountIst[I].GetComponent<SpriteAnimator>().enableAnimation = true;
	}
	
	/// <summary>
	/// Same as ErrorChange for matched strokes, at 7 frames per second.
	/// </summary>
	private IEnumerator ColorChange(int I, float time)
	{
		yield return new WaitForSeconds(time);
		m_getStrokeCountIst[I].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		m_getStrokeCountIst[I].GetComponent<SpriteAnimator>().framesPerSecond = 7;
		m_getStrokeCountIst[I].GetComponent<SpriteAnimator>().enableAnimation = true;
	}
	
	private void AIMoveTo(int targetInt)
	{
		// Stroke i pairs with object i+1, because slot 0 of m_targetIst is the cancel button.
		m_targetIst[targetInt+1].transform.Find("Enter").gameObject.SetActive(true);
		if(targetInt == m_getStrokeCountIst.Count -1)
		{
			delayEnd();
		}

	}
	
	/// <summary>
	/// Reached once the last matched stroke lands. Any leftovers then play their error animation,
	/// which ends in Finish on its own.
	/// </summary>
	private void delayEnd()
	{
		if(m_currentTestIsCorrect)
		{
			Invoke("Finish", 1f);
		}
		else
		{
			ErrorStartAI();
		}
	}
	
	private void ErrorDelayEnd()
	{
		Invoke("Finish", 1f);
	}
	
	/// <summary>
	/// Only a correct test advances the index. After the third correct test, progress is 3/7 ≈
	/// 0.43. On failure the index stays, and the beacon is shown at the error dot.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	
	private void FailedEffect()
	{
		p_beaconMiddle.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1f);
		
		p_beaconMiddle.transform.position = m_errorGoalDot.transform.transform.position;
		
	}
	
	//清除所有的对象
	private void ClearALLTarget()
	{
		if(m_buttonGroup != null)
		{
			Destroy(m_buttonGroup);
		}
		
		if(m_targetGroup != null)
		{
			Destroy(m_targetGroup);
		}
		
		if(GameObject.Find("NumTarget") != null)
		{
			Destroy(GameObject.Find("NumTarget"));
		}
		m_buttonIst.Clear();
		m_targetIst.Clear();
		m_getStrokeIst.Clear();
		m_getStrokeCountIst.Clear();
		m_getSelectTargetCountIst.Clear();
		m_errorCountIst.Clear();
	}
	
	//用变参的方式重启关卡，自动重置所需要的
	override protected void NewTest()
	{
		ClearALLTarget();
		m_selectedNum = 0;
		
		m_errorelayMoveTime = 0f;
		m_delayMoveTime = 0f;
		
		m_IsTargetClick = false;
		m_duringAnimation = false;
		m_receiveNumTarget = null;
		
		m_IsButtonClick = false;
		
		// This flag is cleared here and set on the tablet "down" event.
		m_IsSelectButtonClick = false;
		
		BuildSectionUI();
	}
}
