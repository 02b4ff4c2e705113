/*
 * Runs one counting exercise: the strokes of a numeral are matched one to one against fences the
 * player picks, and the answer is scored. Start loads the prefabs, lays out the background and
 * ground, and draws a numeral index for each of seven tests. BuildSectionUI then builds either a
 * numeral with ten fences or nine number buttons with a matching fence row, depending on the
 * level. A committed click splits strokes and fences into matched pairs and surplus items, which
 * are held in shared lists. Chained Invoke calls and iTween completion callbacks animate those
 * lists until Finish scores the test, and NewTest clears every per-test list and lock before
 * rebuilding.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// The overridden hooks are LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and
/// NewTest. Once a click is committed, m_duringAnimation stays true until NewTest, and MouseActions
/// drops all input while it is set.
/// </summary>
public class NumbersToTenNumberSticksManager : SectionManager
{
	//组
	GameObject m_buttonName;
	/// <summary>
	/// The committed selection, whose name is parsed into m_selectedNum. It is kept apart from the
	/// hovered object so that a later press on the confirm button still knows what was chosen.
	/// </summary>
	GameObject m_receivebuttonName;
	/// <summary>
	/// The numeral found inside the chosen level 4 button. TargetShow detaches it and flies it to
	/// m_numberGoalDot, then DelayTween and DelayShow animate it there.
	/// </summary>
	GameObject m_receiveNumTarget;
	/// <summary>
	/// Set by a tablet press on a number button and cleared when the pointer exits the button
	/// group, so a release counts only if the press stayed on a button.
	/// </summary>
	bool m_IsSelectButtonClick = false;
	/// <summary>
	/// Found by name in InitFramesTween; if no tween package name matches, the previous value is
	/// reused.
	/// </summary>
	int m_targetTweenIndex = 0;
	/// <summary>
	/// Height of the fence prefab's Enter sprite; ErrorDot uses it to lift the error marker about
	/// half a fence above the ground.
	/// </summary>
	float m_targetBorderY;
	List<GameObject> m_buttonIst = new List<GameObject>();			//点击框List
	/// <summary>
	/// Index 0 is the cancel button named "0" and index k is fence k. Because names equal list
	/// indices, the selection loops can use m_selectedNum directly as an index.
	/// </summary>
	List<GameObject> m_fenceIst = new List<GameObject>();			//栅栏List
	List<GameObject> m_tempTweenIst = new List<GameObject>();		//临时Tween List
	/// <summary>
	/// Children of the numeral package prefab, one per numeral. InitGameVariables draws indices
	/// into this list, and InitFramesTween gives each entry an animator that later instances copy.
	/// </summary>
	List<GameObject> m_NumTargetPackageIst = new List<GameObject>();		//NumberTargetPackageIst List
	List<GameObject> m_NumTargetTweenPackageIst = new List<GameObject>();	//NumberTargetTweenPackageIst List
	/// <summary>
	/// Strokes of the current numeral. In levels 0 to 3 the answer is correct exactly when the
	/// picked fence count equals this list's Count.
	/// </summary>
	List<GameObject> m_getStrokeIst = new List<GameObject>();		//目标物件List
	/// <summary>
	/// Matched pairs by index: stroke i here flies onto fence i in m_getSelectFenceCountIst, so the
	/// two lists are always filled together in the same order.
	/// </summary>
	List<GameObject> m_getStrokeCountIst = new List<GameObject>();	//目标物List（移动）
	List<GameObject> m_getSelectFenceCountIst = new List<GameObject>();	//移动目标物List（移动）
	/// <summary>
	/// Surplus after matching: unmatched strokes when too few fences were picked, or fences with no
	/// stroke when too many were. An empty list means the answer is correct.
	/// </summary>
	List<GameObject> m_errorCountIst = new List<GameObject>();	//多余目标物
	/// <summary>
	/// The number parsed from the selected object's name: the picked fence count, 0 for cancel, or
	/// a button value from 1 to 9.
	/// </summary>
	int m_selectedNum = 0;
	//变量
	int m_maxResult = 10;			//最大结果
	/// <summary>
	/// Length of m_objectNumbers and the denominator of the star ratio in Finish.
	/// </summary>
	int m_maxTest = 7;				//测试总数
	/// <summary>
	/// Read from GameController in InitGameVariables; the values 0 to 4 choose which branches build
	/// and reveal the exercise.
	/// </summary>
	int m_currentLevel = 0;			//目前关卡
	/// <summary>
	/// Index into m_objectNumbers. It advances only on a correct Finish, so a failed test rebuilds
	/// with the same numeral.
	/// </summary>
	int m_currentTest;				//目前进度
	bool m_currentTestIsCorrect;	//目前进度是否正确
	/// <summary>
	/// Running delays for the staggered error and pairing flights. Each item adds 0.2 s, and
	/// NewTest resets both.
	/// </summary>
	float m_errorelayMoveTime;
	float m_delayMoveTime;
	//锁
	bool m_duringAnimation = false;	//在动画过程中
	/// <summary>
	/// Gate for fence clicks, opened by ClickLock. Level 4 never opens it, so level 4 answers come
	/// from the number buttons.
	/// </summary>
	bool m_IsfenceClick = false;
	//组
	int[] m_objectNumbers;
	int m_objectNumbersTemp;
	/// <summary>
	/// The numeral whose baseplate DelayShow reveals; TempDelayHide reads it back 0.1 s later.
	/// </summary>
	GameObject m_tempNumState;
	//Art asset prefab
	GameObject m_greenGroundPrefab;
	GameObject m_numberSticksButtonCancePrefab;
	GameObject m_numberSticksButtonPrefab;
	GameObject m_numberSticksFencePrefab;
	GameObject m_numberSticksFunctionGotPrefab;
	GameObject m_numberSticksNumTargetPackagePrefab;
	GameObject m_numberSticksNumTargetTweenPackagePrefab;
	GameObject m_greenGround;
	GameObject m_numberSticksButtonCance;
	GameObject m_numberSticksButton;
	GameObject m_numberSticksFence;
	GameObject m_numberSticksFunctionGot;
	GameObject m_numberSticksNumTargetPackage;
	GameObject m_numberSticksNumTargetTweenPackage;
	//父物件
	GameObject m_buttonGroup;
	GameObject m_fenceGroup;
	//物件点
	GameObject m_selectButtonGoalDot;
	/// <summary>
	/// Anchor children of the NumberSticksFunctionGot instance, looked up in InitPritAndAllDot.
	/// Buttons, fences, the numeral and the error marker are positioned from them.
	/// </summary>
	GameObject m_selectFenceGoalDot;
	GameObject m_numberGoalDot;
	GameObject m_errorGoalDot;
	//button Color
	Color32 m_ButtonRimColor = new Color32 (15, 97, 145, 255);
	GameObject m_BackGroundPrefab;
	GameObject m_BackGround;
	GameObject m_BackGroundTop;

	// Use this for initialization
	void Start()
	{
		BuildCommonUI ();

		m_currentTest = 0;
		// The order matters. InitBackGround reads the prefabs loaded here, and InitGameVariables
		// draws from m_NumTargetPackageIst, which InitBackGround fills. BuildSectionUI then needs
		// the anchors, the ground and the drawn indices.
		LoadAssetBundle();
		InitBackGround ();
		InitGameVariables ();
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Each prefab is looked up by name in the section's bundle. The two package prefabs are
		// only read for their children, and BG_13 supplies the sprites that ChangeBackGround
		// applies.
		m_greenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksGround");
		m_numberSticksButtonCancePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksButtonCance");
		m_numberSticksButtonPrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksButton");
		m_numberSticksFencePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksFence");
		m_numberSticksFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksFunctionGot");
		m_numberSticksNumTargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksNumTargetPackage");
		m_numberSticksNumTargetTweenPackagePrefab = p_assetBundle.LoadAsset<GameObject>("NumberSticksNumTargetTweenPackage");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_13");
	}

	void ChangeBackGround(GameObject BG)
	{
		// Reuses the scene object named Background and copies the sprite from BG onto it, rather
		// than creating a new background.
		m_BackGround = GameObject.Find("Background");
		//换背景
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		// Order 0 keeps the background behind the player at 20 and the top strip at 90.
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		// An optional Top child gets its own sprite object at order 90, parented to the
		// background. It is placed so its upper edge sits 6 units above the background origin, the
		// same border InitBackGround uses for the status bar.
		if(BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3 (0f, 6f - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	/// <summary>
	/// 初始化各种UI提示显示
	/// </summary>
	void InitBackGround()
	{
		//换背景
		ChangeBackGround (m_BackGroundPrefab);
		//统一变量设定(边界）
		float UnifyBorder = 6f;
		//换SB
		p_statusBar.transform.position = new Vector3 (0f, UnifyBorder - p_statusBar.GetComponent<Renderer> ().bounds.extents.y, 0f);
		//扫数字贴图
		foreach(Transform child in m_numberSticksNumTargetPackagePrefab.transform)
		{
			// Filled once per scene; ClearALLTarget never empties these two lists, so every test
			// reuses them.
			m_NumTargetPackageIst.Add (child.gameObject);
		}
		// The tween packages are matched to numerals by name later, in InitFramesTween.
		foreach(Transform child in m_numberSticksNumTargetTweenPackagePrefab.transform)
		{
			m_NumTargetTweenPackageIst.Add (child.gameObject);
		}
		//创建Ground
		m_greenGround = Instantiate (m_greenGroundPrefab);
		// The ground is stretched 16 times horizontally and placed so its bottom edge sits on y =
		// -6. The player and the error marker are positioned from its top edge.
		m_greenGround.name = "GreenGround";
		//调整大小
		m_greenGround.transform.localScale = new Vector3(16,1,1);
		//调整位置
		m_greenGround.transform.position = new Vector3(0,-UnifyBorder + m_greenGround.GetComponent<Renderer>().bounds.extents.y,0);
		//创建Function提示物
		m_numberSticksFunctionGot = Instantiate (m_numberSticksFunctionGotPrefab);
		m_numberSticksFunctionGot.name = "NumberSticksFunctionGot";
		m_numberSticksFunctionGot.transform.position = Vector3.zero;
		// Read from the prefab asset, so the fence height is known before any fence exists.
		m_targetBorderY = m_numberSticksFencePrefab.transform.Find ("FenceManager/Enter").GetComponent<SpriteRenderer> ().bounds.size.y;
	}

	/// <summary>
	/// 初始化各种变量
	/// </summary>
	protected override void InitGameVariables()
	{
		// Draws m_maxTest numeral indices. Levels 0 and 1 draw from 5 to one below the list count,
		// and levels 2 to 4 draw from the whole list, since integer Random.Range excludes its
		// upper bound. A draw equal to the previous test's index is redrawn, so consecutive tests
		// differ but a value may come back later. For example, with ten numerals at level 0 the
		// draws fall in 5 to 9, and a second 7 after a 7 is redrawn.
		m_currentLevel = GameController.Instance.currentLevel;
		m_objectNumbers = new int[m_maxTest];
		bool a = false;
		for (int i = 0; i < m_maxTest; i++) 
		{
			a = true;
			while (a == true) 
			{
				if (m_currentLevel == 0 || m_currentLevel == 1)
				{
					m_objectNumbersTemp = UnityEngine.Random.Range (5, m_NumTargetPackageIst.Count);
				} 
				else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
				{
					m_objectNumbersTemp = UnityEngine.Random.Range (0, m_NumTargetPackageIst.Count);
				}

				if (i == 0) 
				{
					m_objectNumbers [i] = m_objectNumbersTemp;
					a = false;
				} 
				else 
				{
					if (m_objectNumbers [i - 1] != m_objectNumbersTemp) 
					{
						m_objectNumbers [i] = m_objectNumbersTemp;
						a = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// 更改Dot
	/// </summary>
	void InitPritAndAllDot()
	{
		// The anchors are looked up only on the first test; later rebuilds reuse the cached
		// references and just reset three positions. m_errorGoalDot is not reset here, because
		// ErrorDot places it on each wrong answer.
		if(m_currentTest == 0)
		{
			m_selectButtonGoalDot = m_numberSticksFunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_selectFenceGoalDot = m_numberSticksFunctionGot.transform.Find("SelectFenceGoalDot").gameObject;
			m_numberGoalDot = m_numberSticksFunctionGot.transform.Find("NumberGoalDot").gameObject;
			m_errorGoalDot = m_numberSticksFunctionGot.transform.Find("ErrorGoalDot").gameObject;
		}
		m_selectButtonGoalDot.transform.localPosition = new Vector3(-6f, 3.5f, 0f);
		m_selectFenceGoalDot.transform.localPosition = new Vector3(-7f, -2f, 0f);
		m_numberGoalDot.transform.localPosition = new Vector3(0f, 2f, 0f);
	}
	/// <summary>
	/// Tween的List
	/// </summary>
	void InitFramesTween()
	{
		// Pairs each numeral with the tween package whose name is the numeral's name plus "Tween".
		// The package's child sprites are copied, in order, into a SpriteAnimator on the numeral's
		// Number child. These are prefab children, so numeral instances created afterwards carry
		// the filled animator, which is why this runs before InitNumTarget and InitNumButton.
		for(int i = 0; i < m_NumTargetPackageIst.Count; i++)
		{
			for(int j = 0; j < m_NumTargetTweenPackageIst.Count; j++)
			{
				if(m_NumTargetTweenPackageIst[j].name.Equals(m_NumTargetPackageIst[i].name + "Tween"))
				{
					m_targetTweenIndex = j;
				}
			}
			// Scratch list, cleared so one numeral's frames do not leak into the next.
			m_tempTweenIst.Clear();
			foreach(Transform child in m_NumTargetTweenPackageIst[m_targetTweenIndex].transform)
			{
				m_tempTweenIst.Add (child.gameObject);
			}
			m_NumTargetPackageIst[i].transform.Find ("Number").gameObject.AddComponent<SpriteAnimator> ();
			m_NumTargetPackageIst[i].transform.Find ("Number").gameObject.GetComponent<SpriteAnimator> ().sprites = new Sprite[m_tempTweenIst.Count];
			for(int j = 0; j < m_tempTweenIst.Count; j++)
			{
				m_NumTargetPackageIst[i].transform.Find ("Number").gameObject.GetComponent<SpriteAnimator> ().sprites [j] = m_tempTweenIst [j].GetComponent<SpriteRenderer> ().sprite;
			}
		}
	}

	/// <summary>
	/// 建造section的UI
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The player is configured and hidden here; Finish shows it once the test's animations
		// end.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		p_player.gameObject.SetActive(false);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		// Places the player's centre half its height above the ground's top, lowered by 0.1 so its
		// feet overlap the ground.
		float PlayerY = m_greenGround.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f;
		p_player.transform.position = new Vector3(-7.5f, PlayerY, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

		// Anchors must be placed and animators filled before any numeral is instantiated.
		InitPritAndAllDot ();
		InitFramesTween();
		// Levels 0 to 3 show one numeral to count and ten fences. TargetHide can run before
		// InitFence here because in these levels it touches only the numeral.
		if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
		{
			InitNumTarget ();
			TargetHide ();
			InitFence ();
		}
		else if(m_currentLevel == 4)
		{
			// Level 4 offers nine numeral buttons instead. InitFence must come before TargetHide
			// here, because TargetHide hides the cancel button and lights every fence.
			InitNumButton ();
			InitFence ();
			TargetHide ();
		}
	}

	/// <summary>
	/// 建造目标提示物
	/// </summary>
	void InitNumTarget()
	{
		// Instantiates the current test's numeral at the number anchor and records its Stroke
		// children, whose count is the answer to match.
		m_numberSticksNumTargetPackage = Instantiate (m_NumTargetPackageIst [m_objectNumbers [m_currentTest]]);
		m_numberSticksNumTargetPackage.name = "NumTarget";
		m_numberSticksNumTargetPackage.transform.position = m_numberGoalDot.transform.position;
		m_numberSticksNumTargetPackage.transform.localScale = Vector3.one;
		//Stroke列表
		foreach(Transform child in m_numberSticksNumTargetPackage.transform.Find ("Stroke"))
		{
			m_getStrokeIst.Add (child.gameObject);
		}
	}

	/// <summary>
	/// 建造按钮和按钮提示物
	/// </summary>
	void InitNumButton()
	{
		// Builds nine buttons named 1 to 9. Button k holds an instance of numeral package k - 1
		// under its Number child, which ClickButton later finds by the path Number/NumTarget.
		m_buttonGroup = new GameObject ("ButtonGroup");
		m_buttonGroup.transform.position = m_selectButtonGoalDot.transform.position;
		for(int i = 0; i < 9; i++)
		{
			m_numberSticksButton = Instantiate (m_numberSticksButtonPrefab);
			m_numberSticksButton.transform.parent = m_buttonGroup.transform;
			m_numberSticksButton.transform.localPosition = Vector3.zero;
			m_numberSticksButton.name = (i + 1).ToString ();
			m_numberSticksButton.transform.Find ("Rim").GetComponent<SpriteRenderer> ().color = m_ButtonRimColor;
			GameObject Button = m_numberSticksButton.transform.Find ("Button").gameObject;
			// The collider is sized to the Button sprite's bounds whether the prefab already had
			// one or not, so hover and press cover the visible button.
			if (m_numberSticksButton.GetComponent<BoxCollider2D> ()) 
			{
				m_numberSticksButton.GetComponent<BoxCollider2D> ().size = new Vector2 (Button.GetComponent<SpriteRenderer> ().bounds.size.x, Button.GetComponent<SpriteRenderer> ().bounds.size.y);
			}
			else
			{
				m_numberSticksButton.AddComponent<BoxCollider2D> ();
				m_numberSticksButton.GetComponent<BoxCollider2D> ().size = new Vector2 (Button.GetComponent<SpriteRenderer> ().bounds.size.x, Button.GetComponent<SpriteRenderer> ().bounds.size.y);
			}
			m_numberSticksButton.AddComponent<OnMouseAction> ();
			//生成数字箱
			m_numberSticksNumTargetPackage = Instantiate (m_NumTargetPackageIst[i]);
			m_numberSticksNumTargetPackage.name = "NumTarget";
			m_numberSticksNumTargetPackage.transform.parent = m_numberSticksButton.transform.Find("Number");
			m_numberSticksNumTargetPackage.transform.localPosition = Vector3.zero;
			m_numberSticksNumTargetPackage.transform.localScale = Vector3.one;


			m_buttonIst.Add (m_numberSticksButton);
		}
		// Every button starts at the group origin; ArrangeTarget then spaces them 1.5 apart to the
		// right of the first.
		ArrangeTarget (m_buttonIst, 1.5f);
	}

	/// <summary>
	/// 初始化栅栏
	/// </summary>
	void InitFence()
	{
		// Cancel (index 0) comes first, then fences from 1 upward. All are created at the group
		// origin and spread out by GroupArrangeTarget.
		m_fenceGroup = new GameObject ("FenceGroup");
		m_fenceGroup.transform.position = m_selectFenceGoalDot.transform.position;
		m_numberSticksButtonCance = Instantiate (m_numberSticksButtonCancePrefab);
		m_numberSticksButtonCance.transform.parent = m_fenceGroup.transform;
		m_numberSticksButtonCance.transform.localPosition = Vector3.zero;
		m_numberSticksButtonCance.name = "0";
		m_numberSticksButtonCance.AddComponent<OnMouseAction> ();
		m_fenceIst.Add (m_numberSticksButtonCance);
		if(m_currentLevel == 4)
		{
			// Level 4 builds the drawn index plus one fences; for example, index 4 gives fences 1
			// to 5.
			for(int i = 0; i < m_objectNumbers [m_currentTest] + 1; i++)
			{
				m_numberSticksFence = Instantiate (m_numberSticksFencePrefab);
				m_numberSticksFence.transform.parent = m_fenceGroup.transform;
				m_numberSticksFence.transform.localPosition = Vector3.zero;
				m_numberSticksFence.name = (i + 1).ToString ();
				m_numberSticksFence.AddComponent<OnMouseAction> ();
				m_fenceIst.Add (m_numberSticksFence);
			}
		}
		else
		{
			// The other levels always build ten fences, so any count from 0 to 10 can be picked.
			for (int i = 0; i < 10; i++) 
			{
				m_numberSticksFence = Instantiate (m_numberSticksFencePrefab);
				m_numberSticksFence.transform.parent = m_fenceGroup.transform;
				m_numberSticksFence.transform.localPosition = Vector3.zero;
				m_numberSticksFence.name = (i + 1).ToString ();
				m_numberSticksFence.AddComponent<OnMouseAction> ();
				m_fenceIst.Add (m_numberSticksFence);
			}
		}
		// Spacing is 1.2, with an extra 1 before fence 6, so ten fences form two groups of five.
		// Cancel sits at 0, fence 5 at 6.0 and fence 6 at 8.2.
		GroupArrangeTarget (m_fenceIst, 1.2f, 5, 1f);
	}

	/// <summary>
	/// 按关卡隐藏或显示目标提示物
	/// </summary>
	void TargetHide()
	{
		// Level 0 shows the baseplate and all strokes without the numeral and unlocks the fences
		// at once. Level 1 shows only the numeral and unlocks after DelayTween plays it. Levels 2
		// and 3 show only the numeral and unlock at once.
		if(m_currentLevel == 0)
		{
			m_numberSticksNumTargetPackage.transform.Find ("Number").gameObject.SetActive (false);
			m_numberSticksNumTargetPackage.transform.Find ("StrokeNum").gameObject.SetActive (false);
			m_numberSticksNumTargetPackage.transform.Find ("Baseplate").gameObject.SetActive (true);
			for(int i = 0; i < m_getStrokeIst.Count; i++)
			{
				m_getStrokeIst[i].SetActive (true);
			}
			ClickLock ();
		}
		else if(m_currentLevel == 1)
		{
			m_numberSticksNumTargetPackage.transform.Find ("Number").gameObject.SetActive (true);
			m_numberSticksNumTargetPackage.transform.Find ("StrokeNum").gameObject.SetActive (false);
			m_numberSticksNumTargetPackage.transform.Find ("Baseplate").gameObject.SetActive (false);
			for(int i = 0; i < m_getStrokeIst.Count; i++)
			{
				m_getStrokeIst[i].SetActive (false);
			}
			Invoke ("DelayTween", 1f);
		}
		else if(m_currentLevel == 2 || m_currentLevel == 3)
		{
			m_numberSticksNumTargetPackage.transform.Find ("Number").gameObject.SetActive (true);
			m_numberSticksNumTargetPackage.transform.Find ("StrokeNum").gameObject.SetActive (false);
			m_numberSticksNumTargetPackage.transform.Find ("Baseplate").gameObject.SetActive (false);
			for(int i = 0; i < m_getStrokeIst.Count; i++)
			{
				m_getStrokeIst[i].SetActive (false);
			}
			ClickLock ();
		}
		else if(m_currentLevel == 4)
		{
			// Level 4 hides the cancel button and lights every fence's Enter state, showing how
			// many fences there are.
			m_fenceIst[0].SetActive (false);
			for(int i = 1; i < m_fenceIst.Count; i++)
			{
				m_fenceIst[i].transform.Find ("FenceManager/Enter").gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// 播放数字动画
	/// </summary>
	void DelayTween()
	{
		// Plays a numeral's Number animation once. In level 4 this runs as the completion callback
		// of the flight in TargetShow; it schedules DelayShow at 1 s and the outcome at 1.5 s, or
		// the error path when cancel was chosen. In the other levels it plays the numeral instance
		// and unlocks the fences 1 s later.
		if(m_currentLevel == 4)
		{
			if(m_receiveNumTarget.transform.Find ("Number") != null && m_selectedNum != 0)
			{
				m_receiveNumTarget.transform.Find ("Number").GetComponent<SpriteAnimator> ().framesPerSecond = 8;
				m_receiveNumTarget.transform.Find ("Number").GetComponent<SpriteAnimator> ().totalCycles = 1;
				m_receiveNumTarget.transform.Find ("Number").GetComponent<SpriteAnimator> ().enableAnimation = true;
				Invoke ("FifthInvoke", 1.5f);
				Invoke ("DelayShow", 1f);
			}
			else if(m_receivebuttonName.name == "0")
			{
				Invoke ("ErrorDot", 0.5f);
				Invoke ("ErrorStartAI", 0.5f);
			}
		}
		else
		{
			m_numberSticksNumTargetPackage.transform.Find ("Number").GetComponent<SpriteAnimator> ().framesPerSecond = 10;
			m_numberSticksNumTargetPackage.transform.Find ("Number").GetComponent<SpriteAnimator> ().totalCycles = 1;
			m_numberSticksNumTargetPackage.transform.Find ("Number").GetComponent<SpriteAnimator> ().enableAnimation = true;
			Invoke ("ClickLock", 1f);
		}
	}

	/// <summary>
	/// 允许点击栅栏
	/// </summary>
	void ClickLock()
	{
		// Only NewTest closes this gate again.
		m_IsfenceClick = true;
	}

	/// <summary>
	/// 显示目标物和底板
	/// </summary>
	void DelayShow()
	{
		// In level 4, m_getStrokeIst already holds the chosen numeral's strokes, collected by
		// HideBtn. The baseplate fades in from alpha 0 over 0.5 s, and TempDelayHide then hides
		// Number and StrokeNum on the same object.
		if(m_currentLevel == 4)
		{
			m_tempNumState = m_receiveNumTarget;
		}
		else
		{
			m_tempNumState = m_numberSticksNumTargetPackage;
		}
		for(int i = 0; i < m_getStrokeIst.Count; i++)
		{
			m_getStrokeIst[i].SetActive (true);
		}
		m_tempNumState.transform.Find ("Baseplate").gameObject.SetActive (true);
		iTween.ColorFrom (m_tempNumState.transform.Find ("Baseplate").gameObject, iTween.Hash ("a", 0, "time", 0.5f));
		Invoke ("TempDelayHide", 0.1f);
	}

	void TempDelayHide()
	{
		m_tempNumState.transform.Find ("Number").gameObject.SetActive (false);
		m_tempNumState.transform.Find ("StrokeNum").gameObject.SetActive (false);
	}

	/// <summary>
	/// 对点阵图排序
	/// </summary>
	/// <param name="Ist">物件序列</param>
	/// <param name="ObjdistanceX">物件间间距.</param>
	void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
	{
		// Chains each item to the right of the one before it, starting from item 0's current
		// position. The extra GroupObjdistanceX is added when i leaves remainder 1 on division by
		// SeveralGroup and i > 1; with SeveralGroup 5 that is i = 6 and 11. An empty list only
		// logs an error.
		if(Ist.Count > 0)
		{
			for(int i = 1; i < Ist.Count; i++)
			{
				if (i == (i / SeveralGroup) * SeveralGroup + 1  && i > 1) 
				{
					Ist [i].transform.position = Ist [i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * (new Vector3 (1, 0, 0));
				}
				else 
				{
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
				}
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// 一字排开物件
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX)
	{
		// Item 0 stays where it is; each later item lands ObjdistanceX to the right of the
		// previous one.
		if(Ist.Count > 0)
		{
			for(int i = 1; i < Ist.Count; i++)
			{
				Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}

	}

	/// <summary>
	/// iOS平板的确定按钮还原
	/// </summary>
	void RedoCurrentTest()
	{
		// Redo is refused while an answer is animating. Otherwise the test is rebuilt with the
		// same numeral, since m_currentTest does not change.
		if (!m_duringAnimation) 
		{
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest ();
		}
	}

	/// <summary>
	/// iOS的点击事件
	/// </summary>
	/// <param name="sender">物件名称.</param>
	/// <param name="eventString">Event string.</param>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		// Tablet fences work in two steps. Touching an unlocked fence (enter or down) only
		// previews the choice and enables confirm, and pressing confirm commits it through
		// ClickFence. A number button is picked on release: down marks it and lights its rim, exit
		// from the button group clears the mark, and up calls ClickButton only if the mark
		// survived.
		switch (eventString) 
		{
		//enter
		case "enter": {
				if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick) {
					m_selectedNum = int.Parse (m_buttonName.name);
					m_receivebuttonName = m_buttonName;
					// Clearing the cancel highlight and every fence's Enter state first means each
					// new preview replaces the last one instead of adding to it.
					m_numberSticksButtonCance.transform.Find ("ButtonOn").gameObject.SetActive (false);
					for (int i = 1; i < m_fenceIst.Count; i++) {
						m_fenceIst [i].transform.Find ("FenceManager/Enter").gameObject.SetActive (false);
					}
					if (m_buttonName.name == "0") {
						m_buttonName.transform.Find ("ButtonOn").gameObject.SetActive (true);

					} else {
						// Lights fences 1 up to the selected number; touching fence 4, for
						// example, lights fences 1 to 4.
						for (int i = 1; i <= m_selectedNum; i++) {
							m_fenceIst [i].transform.Find ("FenceManager/Enter").gameObject.SetActive (true);
						}
					}
					ChangeiOSConfirmButton (true);
				}
			}
			break;
		//exit
		case "exit":
			if (m_buttonName.transform.parent.name == "ButtonGroup") 
			{
				m_IsSelectButtonClick = false;
				for (int i = 0; i < m_buttonIst.Count; i++) 
				{
					m_buttonIst [i].transform.Find ("Rim").gameObject.SetActive (false);
				}
			}
			break;
			//down
		case "down":
			if (sender == p_iOSConfirmButton) 
			{
				// Confirm commits m_receivebuttonName from the last preview, because MouseActions
				// never stores the confirm button as m_buttonName.
				ClickFence ();
				ChangeiOSConfirmButton (false);

			} 
			else 
			{
				if (m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick) 
				{
					m_selectedNum = int.Parse (m_buttonName.name);
					m_receivebuttonName = m_buttonName;
					m_numberSticksButtonCance.transform.Find ("ButtonOn").gameObject.SetActive (false);
					for (int i = 1; i < m_fenceIst.Count; i++) 
					{
						m_fenceIst [i].transform.Find ("FenceManager/Enter").gameObject.SetActive (false);
					}
					if (m_buttonName.name == "0") 
					{
						m_buttonName.transform.Find ("ButtonOn").gameObject.SetActive (true);

					} 
					else 
					{
						for (int i = 1; i <= m_selectedNum; i++) 
						{
							m_fenceIst [i].transform.Find ("FenceManager/Enter").gameObject.SetActive (true);
						}
					}
					ChangeiOSConfirmButton (true);

				}

				if (m_buttonName.transform.parent.name == "ButtonGroup") 
				{

					m_IsSelectButtonClick = true;
					m_receivebuttonName = m_buttonName;
					m_selectedNum = int.Parse (m_receivebuttonName.name);
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);

				}

			}
			break;
		//up
		case "up":
			if (m_buttonName.transform.parent.name == "ButtonGroup" && m_IsSelectButtonClick) 
			{
				ClickButton ();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Mouses the actions.
	/// </summary>
	/// <param name="sender">物件名称.</param>
	/// <param name="eventString">Event string.</param>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is dropped while an answer is animating, and also after the base handling when
		// p_blocked is set.
		if (m_duringAnimation) 
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked)
			return;
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		//当前点击的爷物件是top bar? 是就返回
		if (sender.transform.parent == p_statusBar.transform)
			return;
		// The confirm button is not stored, so m_buttonName keeps the previewed fence and the
		// parent checks below keep working.
		if (sender != p_iOSConfirmButton) 
		{
			m_buttonName = sender;
		}
		// The tablet flag chooses the preview-and-confirm flow; otherwise hovering previews and a
		// press commits at once.
		if (ResourceManager.Instance.isTablet) 
		{
			iOSMouseActions (sender, eventString);
		}
		else 
		{
			switch (eventString) 
			{
			//enter
			case "enter":
				//当前点击的父物件是“点击框们”吗？
				if (m_buttonName.transform.parent.name == "ButtonGroup") 
				{
					// Hovering a number button lights its rim, and leaving it hides the rim again.
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
				//当前点击的父物件是“栅栏们”
				if (m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick) 
				{
					//点击的物件是返回
					if (m_buttonName.name == "0") 
					{
						m_buttonName.transform.Find ("ButtonOn").gameObject.SetActive (true);
					} 
					else 
					{
						// Hovering fence k lights fences 1 to k as a preview of that count; exit
						// clears every fence's preview.
						for (int i = 1; i <= int.Parse (m_buttonName.name); i++) 
						{
							m_fenceIst [i].transform.Find ("FenceManager/Enter").gameObject.SetActive (true);
						}
					}
				}
				break;
			//exit
			case "exit":
				//当前点击的父物件是“点击框们”吗？
				if (m_buttonName.transform.parent.name == "ButtonGroup") 
				{
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				}
				//当前点击的父物件是“栅栏们”
				if (m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick) 
				{
					//点击的物件是返回
					if (m_buttonName.name == "0") 
					{
						m_buttonName.transform.Find ("ButtonOn").gameObject.SetActive (false);
					} 
					else 
					{
						for(int i = 1; i < m_fenceIst.Count; i++)
						{
							m_fenceIst[i].transform.Find ("FenceManager/Enter").gameObject.SetActive (false);
						}
					}
				}
				break;
			//down
			case "down":
				// On desktop a press commits immediately. A number button goes to ClickButton, and
				// an unlocked fence or cancel goes to ClickFence, with the number parsed from the
				// object's name.
				if (m_buttonName.transform.parent.name == "ButtonGroup") 
				{
					m_receivebuttonName = m_buttonName;
					m_selectedNum = int.Parse (m_receivebuttonName.name);
					ClickButton ();
				}
				if (m_buttonName.transform.parent.name == "FenceGroup" && m_IsfenceClick) 
				{	
					m_receivebuttonName = m_buttonName;
					m_selectedNum = int.Parse (m_buttonName.name);
					ClickFence ();
				}
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// 点击按钮
	/// </summary>
	void ClickButton()
	{
		// Level 4 commit. Input is locked and the Click state shown. HideBtn at 0.2 s builds the
		// pair and surplus lists, and TargetShow at 0.5 s flies the numeral to the number anchor,
		// after which the sequence continues from DelayTween.
		m_duringAnimation = true;
		m_receivebuttonName.transform.Find("Click").gameObject.SetActive(true);
		m_receiveNumTarget = m_receivebuttonName.transform.Find("Number/NumTarget").gameObject;
		Invoke("HideBtn", 0.2f);
		if(m_currentLevel == 4)
		{
			Invoke("TargetShow", 0.5f);
		}
	}

	/// <summary>
	/// 点击栅栏
	/// </summary>
	void ClickFence()
	{
		// Cancel hides itself; any other pick hides cancel and switches fences 1 to n from preview
		// to clicked.
		if(m_receivebuttonName.name == "0")
		{
			m_receivebuttonName.gameObject.SetActive (false);
		}
		else
		{
			m_fenceIst [0].gameObject.SetActive (false);
			for(int i = 1; i <= m_selectedNum; i++)
			{

				m_fenceIst [i].transform.Find("FenceManager/Enter").gameObject.SetActive (false);
				m_fenceIst [i].transform.Find ("FenceManager/Click").gameObject.SetActive (true);
			}
		}
		// Levels 0 to 3 reveal the numeral as TargetShow describes. HideUnnecessaryFenceTarget
		// then fills the pair and surplus lists that decide correctness.
		if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
		{
			TargetShow ();
		}
		HideUnnecessaryFenceTarget ();
		//点击后判断正确与否
		if (m_errorCountIst.Count == 0) 
		{
			m_currentTestIsCorrect = true;
		} 
		else 
		{
			m_currentTestIsCorrect = false;
		}
		// A correct answer animates the pairing after 1.5 s. A wrong non-zero answer also runs the
		// pairing, and delayEnd hands it on to ErrorStartAI. Cancel leaves the pair list empty,
		// and ClickAndStartAI then never reaches delayEnd, so cancel starts ErrorStartAI directly.
		if(m_currentTestIsCorrect)
		{
			Invoke ("InvokeStartAI", 1.5f);
		}
		else
		{
			if (m_receivebuttonName.name == "0") {
				Invoke ("ErrorDot", 1.5f);
				Invoke ("ErrorStartAI", 1.5f);
			} else {
				Invoke ("ErrorDot", 1.5f);
				Invoke ("InvokeStartAI", 1.5f);
			}
		}

	}

	void TargetShow()
	{
		// Level 0 already shows the strokes, so nothing more is revealed. Level 1 shows the
		// baseplate at once. Levels 2 and 3 play the numeral and reveal the baseplate 1 s later.
		if(m_currentLevel == 0)
		{
			//什么都不做
		}
		else if(m_currentLevel == 1)
		{
			DelayShow ();
		}
		else if(m_currentLevel == 3 || m_currentLevel == 2)
		{
			DelayTween ();
			Invoke ("DelayShow", 1f);
		}
		else if(m_currentLevel == 4)
		{
			// The chosen numeral is detached first, because deactivating its button would
			// otherwise hide it too. It then moves to the number anchor and scales to one over 1
			// s, with DelayTween as the completion callback.
			m_receiveNumTarget.transform.parent = null;
			m_receivebuttonName.SetActive (false);
			iTween.MoveTo (m_receiveNumTarget, 
				iTween.Hash (
					"position", m_numberGoalDot.transform.position,
					"time", 1,
					"easeType", iTween.EaseType.easeOutQuad,
					"oncomplete", "DelayTween",
					"oncompletetarget", gameObject)
			);
			iTween.ScaleTo (m_receiveNumTarget, 
				iTween.Hash (
					"scale", Vector3.one,
					"time", 1,
					"easeType", iTween.EaseType.easeOutQuad)
			);
		}
	}

	void HideBtn()
	{
		// Counts the strokes of the chosen button's numeral and pairs them against the fences,
		// where F = m_fenceIst.Count - 1 leaves out cancel.
		foreach(Transform child in m_receiveNumTarget.transform.Find("Stroke"))
		{
			m_getStrokeIst.Add (child.gameObject);
		}
		for (int i = 1; i < m_fenceIst.Count; i++)
		{
			m_fenceIst [i].transform.Find ("FenceManager/Enter").gameObject.SetActive (false);
			m_fenceIst [i].transform.Find ("FenceManager/Click").gameObject.SetActive (true);
		}
		//设定要移动的栅栏数量List
		//移动的按钮数大于实际栅栏数，我要让除了0的按钮背后都有栅栏
		if(m_selectedNum > m_fenceIst.Count - 1)
		{
			// When the pick is above F, fences 1 to F take strokes 0 to F - 1, and strokes from
			// index F onward are surplus. For example, with F = 5 and button 7 there are five
			// pairs, and strokes 5 and later go to m_errorCountIst.
			for (int i = 1; i < m_fenceIst.Count; i++) 
			{
				m_getSelectFenceCountIst.Add (m_fenceIst [i]);
				m_getStrokeCountIst.Add (m_getStrokeIst [i - 1]);
			}
			for (int i = m_fenceIst.Count - 1; i < m_getStrokeIst.Count; i++) 
			{
				m_errorCountIst.Add (m_getStrokeIst [i]);
			}
		} 
		else if (m_selectedNum == 0) 
		{
			// A pick of 0 leaves no pairs and marks every fence as surplus.
			for (int i = 1; i < m_fenceIst.Count; i++) 
			{
				m_errorCountIst.Add (m_fenceIst [i]);
			}
		}
		else 
		{
			// Otherwise each stroke gets the fence of the same number, and fences beyond the
			// stroke count are surplus; three strokes with F = 5 leave fences 4 and 5 surplus.
			for (int i = 1; i <= m_getStrokeIst.Count; i++) 
			{
				m_getSelectFenceCountIst.Add (m_fenceIst [i]);
				m_getStrokeCountIst.Add (m_getStrokeIst [i - 1]);
			}
			for (int i = m_getStrokeIst.Count + 1; i < m_fenceIst.Count; i++) 
			{
				m_errorCountIst.Add (m_fenceIst [i]);
			}
		}
		// For level 4 the result is decided here; FifthInvoke, delayEnd and Finish read it later.
		if(m_errorCountIst.Count == 0)
		{
			m_currentTestIsCorrect = true;
		} 
		else 
		{
			m_currentTestIsCorrect = false;
		}
		// All other buttons disappear, and the chosen one keeps only its numeral, which TargetShow
		// detaches shortly after.
		for(int i = 0; i < m_buttonIst.Count; i++)
		{
			if (m_buttonIst[i] != m_receivebuttonName) 
			{
				m_buttonIst[i].gameObject.SetActive (false);
			} 
			else 
			{
				m_buttonIst[i].transform.Find ("Button").gameObject.SetActive (false);
				m_buttonIst[i].transform.Find ("Click").gameObject.SetActive (false);
				m_buttonIst[i].transform.Find ("Rim").gameObject.SetActive (false);
			}
		}

	}
	/// <summary>
	/// 隐藏多余的栅栏和目标物
	/// </summary>
	void HideUnnecessaryFenceTarget()
	{
		// Locks input, then matches the n picked fences against the s strokes. If n > s, strokes
		// and fences 1 to s pair and fences s + 1 to n are surplus. If n ≤ s, the first n strokes
		// pair with fences 1 to n and strokes n to s - 1 are surplus. For example, with s = 7,
		// picking 9 leaves fences 8 and 9 surplus, picking 5 leaves strokes 5 and 6 surplus, and
		// picking 7 leaves nothing.
		m_duringAnimation = true;
		//大于Target数
		if (m_selectedNum > m_getStrokeIst.Count) 
		{
			for (int i = 1; i <= m_getStrokeIst.Count; i++) 
			{
				m_getStrokeCountIst.Add (m_getStrokeIst [i - 1]);
				m_getSelectFenceCountIst.Add (m_fenceIst [i]);
			}
			for (int i = m_getStrokeIst.Count + 1; i <= m_selectedNum; i++) 
			{
				m_errorCountIst.Add (m_fenceIst [i]);
			}
		} 
		else 
		{
			for (int i = 1; i <= m_selectedNum; i++) 
			{
				m_getStrokeCountIst.Add (m_getStrokeIst [i - 1]);
				m_getSelectFenceCountIst.Add (m_fenceIst [i]);

			}
			for (int i = m_selectedNum; i < m_getStrokeIst.Count; i++) 
			{
				m_errorCountIst.Add (m_getStrokeIst [i]);
			}
		}

		// Fences after the pick shrink to zero over 0.5 s and are then deactivated by Hide with
		// their index; for cancel, n = 0, so all of them go.
		for (int i = m_selectedNum + 1; i < m_fenceIst.Count; i++) 
		{
			iTween.ScaleTo(m_fenceIst[i], 
				iTween.Hash(
					"scale", Vector3.zero,
					"time", 0.5f,
					"easeType", iTween.EaseType.easeOutQuad,
					"oncomplete", "Hide",
					"oncompleteparams", i,
					"oncompletetarget", gameObject)
			);
		}
	}

	void Hide(int I)
	{
		// iTween calls this with the fence's list index as the completion parameter.
		m_fenceIst[I].gameObject.SetActive (false);
	}

	/// <summary>
	/// Level 4 outcome, scheduled 1.5 s after the numeral lands. Both cases run the pairing; a
	/// wrong answer places the error marker first, and delayEnd later routes it to ErrorStartAI.
	/// </summary>
	void FifthInvoke()
	{
		if(m_currentTestIsCorrect)
		{
			InvokeStartAI ();
		}
		else
		{
			ErrorDot ();
			InvokeStartAI ();
		}
	}
	/// <summary>
	/// 显示差一点的标志
	/// </summary>
	void ErrorDot()
	{
		// Puts the error marker at ground top plus half a fence height, less 0.2. It goes 1.5 to
		// the right of the last paired fence, or 2 to the right of the fence anchor when nothing
		// was paired, as after cancel.
		if (m_getSelectFenceCountIst.Count > 0) 
		{
			m_errorGoalDot.transform.position = new Vector3 (m_getSelectFenceCountIst [m_getSelectFenceCountIst.Count - 1].transform.position.x + 1.5f, m_greenGround.GetComponent<SpriteRenderer> ().bounds.max.y + m_targetBorderY / 2 - 0.2f, 0f);
		}
		else
		{
			m_errorGoalDot.transform.position = new Vector3 (m_selectFenceGoalDot.transform.position.x + 2f, m_greenGround.GetComponent<SpriteRenderer> ().bounds.max.y + m_targetBorderY / 2 - 0.2f, 0f);
		}

	}

	/// <summary>
	/// 错误后AI(处理)
	/// </summary>
	void ErrorStartAI()
	{
		//点击的按钮0
		if(m_currentLevel == 4)
		{
			// Surplus strokes fly one by one through ClickAndStartErrorAI. In level 4 these come
			// from a pick above the fence count; in other levels, from a pick below the stroke
			// count. Surplus fences, the opposite case, show their Error state and pulse down from
			// 1.3 times their scale. They move to the error marker after 1 s, and Finish follows
			// at 1.5 s.
			if(m_selectedNum > m_fenceIst.Count - 1)
			{
				ClickAndStartErrorAI (m_errorCountIst, m_errorGoalDot);
			}
			else if(m_selectedNum < m_fenceIst.Count - 1)
			{
				for(int i = 0; i < m_errorCountIst.Count; i++)
				{
					m_errorCountIst[i].transform.Find ("FenceManager/Error").gameObject.SetActive (true);
					iTween.ScaleFrom(m_errorCountIst[i], iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.7f, "easetype", iTween.EaseType.easeOutCirc));
				}
				StartCoroutine (MoveTargetList (m_errorCountIst, m_errorGoalDot));
				Invoke ("Finish", 1.5f);
			}
		}
		else
		{
			if(m_selectedNum < m_getStrokeIst.Count)
			{
				ClickAndStartErrorAI (m_errorCountIst, m_errorGoalDot);
			}
			else if(m_selectedNum > m_getStrokeIst.Count)
			{
				for (int i = 0; i < m_errorCountIst.Count; i++) 
				{
					m_errorCountIst [i].transform.Find ("FenceManager/Error").gameObject.SetActive (true);
					iTween.ScaleFrom (m_errorCountIst [i], iTween.Hash ("x", 1.3f, "y", 1.3f, "time", 0.7f, "easetype", iTween.EaseType.easeOutCirc));
				}
				StartCoroutine (MoveTargetList (m_errorCountIst, m_errorGoalDot));
				Invoke ("Finish", 1.5f);
			}
		}
	}

	/// <summary>
	/// 正确后AI
	/// </summary>
	void InvokeStartAI()
	{
		// Runs the pairing for the current pair lists; correct answers and wrong non-zero ones
		// share it.
		ClickAndStartAI (m_getStrokeCountIst, m_getSelectFenceCountIst);
	}

	/// <summary>
	/// 移动错误栅栏到错误区
	/// </summary>
	/// <param name="Ist">栅栏队列.</param>
	/// <param name="to">移动位置.</param>
	IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to)
	{
		// The 1 s wait outlasts the 0.7 s Error pulse started just before. The items are then
		// lined up 1.5 apart from the target's x, at its height.
		yield return new WaitForSeconds (1f);
		for(int i = 0; i < Ist.Count; i++)
		{
			iTween.MoveTo (Ist [i], iTween.Hash ("x", to.transform.position.x + i * 1.5f,
				"y", to.transform.position.y,
				"time", 1));
		}
	}

	/// <summary>
	/// 正确后开始AI
	/// </summary>
	/// <param name="Ist">Ist.</param>
	/// <param name="targetIst">目标栅栏队列.</param>
	void ClickAndStartAI(List<GameObject> Ist, List<GameObject> targetIst)
	{
		// Flies stroke i onto fence i's FenceManager, copying its position, scale and rotation
		// over 1 s. Delays build up in m_delayMoveTime by 0.2 per stroke, and ColorChange turns
		// each stroke white 0.2 s before its flight. For example, three strokes fly at 0.2, 0.4
		// and 0.6 s and whiten at 0, 0.2 and 0.4 s. Only the last rotation has a callback, so
		// delayEnd runs once, after the final flight.
		for (int i = 0; i < Ist.Count; i++) 
		{
			m_delayMoveTime += 0.2f;
			if (i < Ist.Count - 1) 
			{
				StartCoroutine (ColorChange (i, m_delayMoveTime - 0.2f));
				iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.Find ("FenceManager").position, 
					"time", 1, 
					"delay", m_delayMoveTime, 
					"easeType", iTween.EaseType.easeOutCirc));
				iTween.ScaleTo (Ist [i], iTween.Hash ("scale", targetIst [i].transform.Find ("FenceManager").localScale,
					"time", 1, 
					"delay", m_delayMoveTime, 
					"easeType", iTween.EaseType.easeOutCirc));
				iTween.RotateTo (Ist [i], iTween.Hash ("rotation", targetIst [i].transform.Find ("FenceManager").eulerAngles, 
					"time", 1, 
					"delay", m_delayMoveTime, 
					"easeType", iTween.EaseType.easeOutCirc));
			} 
			else 
			{
				StartCoroutine (ColorChange (i, m_delayMoveTime - 0.2f));
				iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.Find("FenceManager").position,
					"time", 1,
					"delay", m_delayMoveTime, 
					"easeType", iTween.EaseType.easeOutCirc));
				iTween.ScaleTo (Ist [i], iTween.Hash ("scale", targetIst [i].transform.Find("FenceManager").localScale,
					"time", 1,
					"delay", m_delayMoveTime, 
					"easeType", iTween.EaseType.easeOutCirc));
				iTween.RotateTo (Ist [i], iTween.Hash ("rotation", targetIst [i].transform.Find ("FenceManager").eulerAngles, 
					"time", 1, 
					"delay", m_delayMoveTime, 
					"easeType", iTween.EaseType.easeOutCirc,
					"oncomplete", "delayEnd",
					"oncompletetarget", gameObject));
			}
		}
	}


	/// <summary>
	/// 栅栏错误后AI
	/// </summary>
	/// <param name="Ist">物件队列.</param>
	void ClickAndStartErrorAI(List<GameObject> Ist, GameObject to)
	{
		// Surplus items fly 0.2 s apart to a row starting at the error marker's x, 1.5 apart, at
		// the fence anchor's height, returning to unit scale and no rotation. ErrorChange shows
		// each Error child 0.2 s before its flight, and each finished rotation calls
		// ClickAndStartErrorAIAfter with the item's index.
		for(int i = 0; i < Ist.Count; i++)
		{
			m_errorelayMoveTime += 0.2f;
			StartCoroutine (ErrorChange (i, m_errorelayMoveTime - 0.2f));
			iTween.MoveTo (Ist [i], iTween.Hash ("x", to.transform.position.x + i * 1.5f, 
				"y", m_selectFenceGoalDot.transform.position.y, 
				"time", 1, 
				"delay", m_errorelayMoveTime, 
				"easeType", iTween.EaseType.easeOutExpo));
			iTween.ScaleTo (Ist [i], iTween.Hash ("scale", Vector3.one,
				"time", 1,
				"delay", m_errorelayMoveTime,
				"easeType", iTween.EaseType.easeOutExpo));
			iTween.RotateTo (Ist [i], iTween.Hash ("rotation", Vector3.zero,
				"time", 1,
				"delay", m_errorelayMoveTime,
				"oncomplete", "ClickAndStartErrorAIAfter",
				"oncompleteparams", i,
				"oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// 栅栏错误后AI之后操作
	/// </summary>
	/// <param name="I">错误队列的传出值.</param>
	void ClickAndStartErrorAIAfter(int I)
	{
		m_errorCountIst[I].transform.Find ("Error").gameObject.SetActive (true);
		// Only the last index moves the whole row to the error marker after 1 s and reaches Finish
		// 2.5 s from now, through ErrorDelayEnd.
		if(I >= m_errorCountIst.Count - 1)
		{
			StartCoroutine (MoveTargetList (m_errorCountIst, m_errorGoalDot));
			Invoke ("ErrorDelayEnd", 1.5f);
		}
	}

	/// <summary>
	/// The index refers to m_errorCountIst, which is the list both callers of ClickAndStartErrorAI
	/// pass.
	/// </summary>
	IEnumerator ErrorChange(int I, float time)
	{
		yield return new WaitForSeconds (time);
		m_errorCountIst[I].transform.Find ("Error").gameObject.SetActive (true);
	}
	/// <summary>
	/// The index refers to m_getStrokeCountIst, the same list ClickAndStartAI iterates.
	/// </summary>
	IEnumerator ColorChange(int I, float time)
	{
		yield return new WaitForSeconds (time);
		m_getStrokeCountIst[I].GetComponent<SpriteRenderer> ().color = new Color (1f,1f,1f,1f);
	}
	/// <summary>
	/// 正确后AI结束
	/// </summary>
	void delayEnd()
	{
		// End of the pairing flight: a correct answer finishes after 1 s, and a wrong one goes on
		// to the surplus animation.
		if(m_currentTestIsCorrect)
		{
			Invoke ("Finish", 1f);
		}
		else
		{
			ErrorStartAI ();
		}
	}

	void ErrorDelayEnd()
	{
		Invoke ("Finish", 1f);
	}
	/// <summary>
	/// 结束字面意思
	/// </summary>
	void Finish()
	{
		// Shows the player, then scores. A correct answer advances m_currentTest, and the stars
		// are tests passed over m_maxTest, for example 3 / 7 ≈ 0.43. A wrong answer keeps the
		// index and shows the middle beacon at the error marker.
		p_player.gameObject.SetActive (true);
		if (m_currentTestIsCorrect) 
		{
			m_currentTest += 1;
			float newStars = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (newStars);
		}
		else
		{
			UpdatePlayerOnSuccess ();
			p_beaconMiddle.gameObject.SetActive (true);
			FailedEffect ();
			UpdateStatusBarOnFailure ();
		}
	}
	/// <summary>
	/// 错误特效
	/// </summary>
	void FailedEffect()
	{
		p_beaconMiddle.transform.position = m_errorGoalDot.transform.position;
	}

	/// <summary>
	/// 还原物件
	/// </summary>
	void ClearALLTarget()
	{
		// Destroys this test's objects. The lookup by name also catches the level 4 numeral that
		// TargetShow detached, which no longer lies under m_buttonGroup.
		if (m_buttonGroup != null) 
		{
			Destroy (m_buttonGroup);
		}
		if (m_fenceGroup != null)
		{
			Destroy (m_fenceGroup);
		}
		if (m_numberSticksNumTargetPackage != null) 
		{
			Destroy (m_numberSticksNumTargetPackage);
		}
		if (GameObject.Find ("NumTarget") != null) 
		{
			Destroy (GameObject.Find ("NumTarget"));
		}
		//Clear各种List
		m_buttonIst.Clear ();
		m_fenceIst.Clear ();
		m_getStrokeIst.Clear ();
		m_getStrokeCountIst.Clear ();
		m_getSelectFenceCountIst.Clear ();
		m_errorCountIst.Clear ();
	}
	/// <summary>
	/// 新测试
	/// </summary>
	protected override void NewTest()
	{
		// Clears objects and lists, then resets the flags and both delay totals. Otherwise the
		// next test's flights would start later and input would stay locked.
		ClearALLTarget ();
		m_selectedNum = 0;
		m_errorelayMoveTime = 0;
		m_delayMoveTime = 0f;
		m_IsfenceClick = false;
		m_duringAnimation = false;
		m_IsSelectButtonClick = false;
		BuildSectionUI();
	}
}
