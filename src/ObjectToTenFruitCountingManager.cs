/*
 * Runs a counting exercise in a Unity scene: for each of eight tests it spawns two to ten
 * clickable targets in two centered rows, and each click or tap numbers a target, disables it and
 * flies it to a goal point. Start loads prefabs, sets fonts on them, lays out background, ground,
 * wall and the anchor-dot container, draws the eight counts, then builds the first test; that
 * order matters because each step reads objects made by the ones before it. Input goes through
 * MouseActions, which splits into a desktop hover/press path and a tablet press/release or
 * confirm-button path, both ending in RightClickEvent and MoveTarget. When the last target is
 * counted, the chain EndMove, InvokeFinish and Finish updates progress, and NewTest clears and
 * rebuilds the targets for the next count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-test state lives in fields shared by the build, input and animation methods; the p_ members
/// used here (player, status bar, redo and confirm buttons, blocked flag, beacon) are inherited.
/// </summary>
public class ObjectToTenFruitCountingManager : SectionManager
{
	//--------------
	// assets
	//--------------
	
	// text
	private GameObject m_TextMeshPrefab;
	
	private GameObject m_WallPrefab;

	//ground
	private GameObject m_GroundPrefab;

	//功能取得
	private GameObject m_FunctionGotPrefab;
	
	private GameObject m_TargetPrefab;

	//选择框
	private GameObject m_NumberPanelPrefab;

	// pencil
	private GameObject m_PencilPrefab;

	//Target被选中时的动画
	private GameObject m_TargetTweenPrefab;
	
	// ground
	private GameObject m_Ground;
	
	// text
	private GameObject m_TextMesh;
	
	/// <summary>
	/// Scratch reference to the most recently instantiated target; the live set of targets is kept
	/// in m_TargetIst.
	/// </summary>
	private GameObject m_Target;

	//当目标物体被选中时的动画
	private GameObject m_TargetTween;

	//功能取得资源容器
	private GameObject m_FunctionGot;

	//墙壁资源容器
	private GameObject m_Wall;
	
	//选择器物体
	private GameObject m_NumberPanel;
	private GameObject m_NumberPanelText;
	
	//笔刷
	private GameObject m_Pencil;
	/// <summary>
	/// Parent of all targets of the current test, created at the origin; destroying it in
	/// ClearALLTarget removes every target at once.
	/// </summary>
	private GameObject m_TargetGroup;
	
	//固定节点
	private GameObject m_EndGoalDot;
	/// <summary>
	/// Anchor dots found under the FunctionGot instance; the up and down dots give the start points
	/// of the two target rows.
	/// </summary>
	private GameObject m_fixProduceARowDot;
	private GameObject m_fixProduceTwoRowUpDot;
	private GameObject m_fixProduceTwoRowDownDot;

	//背景资源相关
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	
	// variables
	private int m_maxResult = 11;
	/// <summary>
	/// Number of tests per session; it sizes m_objectNumbers and is the divisor for the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 8;
	/// <summary>
	/// Read from GameController; only at level 1 does RightClickEvent also flash the running count
	/// on the target's panel.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Index into m_objectNumbers; only a correct Finish advances it, and while it is zero
	/// InitPritAndAllDot looks the anchor dots up again.
	/// </summary>
	private int m_currentTest;
	private float percentage;
	private int m_selectedNum;//当前选择目标的值
	/// <summary>
	/// Target count per test, drawn with Random.Range(2, m_maxResult); the int upper bound is
	/// exclusive, so each value is 2 to 10.
	/// </summary>
	private int[] m_objectNumbers;
	private int m_objectNumbersTemp;
	/// <summary>
	/// Candidate coordinates of RandomTarget, held in fields across its retry loop.
	/// </summary>
	private float m_positionXTemp;
	private float m_positionYTemp;
	
	//当前点击物体与响应操作Obj
	private GameObject m_currentClickSendr;
	/// <summary>
	/// On tablets, the target that was pressed and not yet left; a release only counts a target
	/// while this is set, and exit clears it.
	/// </summary>
	private GameObject m_IsTouchClick;
	
	//位置坐标变量
	private float m_TargetBorderX;
	/// <summary>
	/// Both borders follow m_TargetSize, which BuildSectionUI sets per test.
	/// </summary>
	private float m_TargetborderY;
	private float m_TargetSize;
	
	private float m_GoundYValue;

	//数字期望和
	private float m_currentNumber;
	
	// flags
	private bool m_IsAccord = true;
	/// <summary>
	/// Set only when the last target of a test is counted; Finish branches on it, and redo and
	/// NewTest clear it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops every event, including redo, until NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	
	// colors
	private Color32 m_LineColor = new Color32(30, 32, 137, 255);
	
	private List<GameObject> m_fixProduceTwoRowUpIst = new List <GameObject>();//固定节点上排集合
	private List<GameObject> m_fixProduceTwoRowDownIst = new List <GameObject>();//固定节点下排集合
	
	/// <summary>
	/// Size of the upper row, count / 2 rounded down; the lower row takes the rest, so an odd count
	/// puts the extra target below.
	/// </summary>
	int targetNumHalf;
	
	private List<GameObject> m_TargetIst = new List<GameObject>();
	/// <summary>
	/// Counted targets in click order; EndMove animates them and hooks the finish callback to the
	/// last one.
	/// </summary>
	List<GameObject> m_TargetArrangeIst = new List<GameObject>();
	
	/// <summary>
	/// Children of the tween prefab; their sprites become the End animation frames of every target,
	/// in child order.
	/// </summary>
	List<GameObject> m_TargetTweenIst = new List<GameObject>();
	
	/// <summary>
	/// Fonts are set on prefabs that LoadAssetBundle loaded, and BuildSectionUI uses the ground,
	/// FunctionGot instance and frame list from InitBackGround plus the counts from
	/// InitGameVariables, so these calls must stay in this order.
	/// </summary>
	private void Start() 
	{
		BuildCommonUI();

		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		//new  修改背景
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}

	private void Update() 
	{
	}



	protected override void LoadAssetBundle() 
	{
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
	
	/// <summary>
	/// Changes the prefabs themselves, so every copy made later by Instantiate already carries the
	/// font and its material.
	/// </summary>
	private void InitAllfont()
	{
		//更改Munber_Panel的number的文字

		//注意：这些的font不能只更改字体的资源，而需要材质和shader。
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_TargetPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TargetPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
 //修改背景--------------------
    private void ChangeBackGround(GameObject BG)
    {
        // Reuses the scene's existing Background object, swapping only its sprite and putting it
        // at sorting order 0, below the player (20) and the top layer (90).
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;//原背景替换为一分类背景图
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        //BackGround Top
        if (BG.transform.Find("Top")!=null)
        {//如果存上层就新建并放置,只一次就行了（顶部背景层）
            // The top layer draws at order 90 and is moved down by half its height, so its upper
            // edge sits at local y 6.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0,6-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
        }else
            {
                Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
            }
    }

    /// <summary>
    /// Places the status bar with its top at y 6 and the ground with its bottom at y -6, then rests
    /// the wall on the ground by adding half the wall height to the ground's top edge.
    /// </summary>
    private void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        //==改变状态栏的位置
        this.p_statusBar.transform.position = new Vector3(0, 6 - this.p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        // Frames are collected once per scene here; InitTarget copies them into every target it
        // creates.
        foreach (Transform item in m_TargetTweenPrefab.transform)
        {
            m_TargetTweenIst.Add(item.gameObject);
        }

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        m_Ground.transform.position = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_Wall = Instantiate(m_WallPrefab);
        m_Wall.name = "Wall";
        m_Wall.transform.position = new Vector3(0, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + m_Wall.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        // Placed at the origin so the anchor dots' local positions set in InitPritAndAllDot also
        // serve as world positions.
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;
    }
    


	protected override void InitGameVariables() 
	{
        m_currentLevel = GameController.Instance.currentLevel;
       
        m_objectNumbers = new int[m_maxTest];
       
		bool isSame = false;
		// A draw that equals the previous test's count is redrawn, so neighbouring tests always
		// differ, e.g. 4, 7, 4 is possible but 4, 4 is not; the first test takes its first draw.
		for (int i = 0; i < m_maxTest; i++) 
		{
			isSame = true;
			while (isSame) 
			{
				m_objectNumbersTemp = UnityEngine.Random.Range(2,m_maxResult);
				if (i == 0) 
				{
					m_objectNumbers[i] = m_objectNumbersTemp;
					isSame = false;
				}
				else if (m_objectNumbers[i-1] != m_objectNumbersTemp) 
				{
					m_objectNumbers[i] = m_objectNumbersTemp;
					isSame = false;
				}
			}
		}
	}

	/// <summary>
	/// Lookups run only when m_currentTest is 0 and are cached; every build still resets the local
	/// positions: upper row y 3, lower row y -0.5, goal (6.5, 3.5).
	/// </summary>
	private void InitPritAndAllDot()
	{
		if (m_currentTest==0)
		{
			m_EndGoalDot =m_FunctionGot.transform.Find("EndGoalDot").gameObject;
			m_fixProduceARowDot = m_FunctionGot.transform.Find("FixProduceARowDot").gameObject;
			m_fixProduceTwoRowUpDot =m_FunctionGot.transform.Find("FixProduceTwoRowUpDot").gameObject;
			m_fixProduceTwoRowDownDot =m_FunctionGot.transform.Find("FixProduceTwoRowDownDot").gameObject;
		}
		
		m_fixProduceARowDot.transform.localPosition = new Vector3(0f,1f,0f);
		m_fixProduceTwoRowUpDot.transform.localPosition = new Vector3(0,3,0f);
		m_fixProduceTwoRowDownDot.transform.localPosition = new Vector3(0f,-0.5f,0f);
		m_EndGoalDot.transform.localPosition = new Vector3(6.5f,3.5f,0f);
	}

	/// <summary>
	/// Counts of 9 or 10 shrink targets to 0.7; the same size also scales the row spacing in
	/// InitTarget.
	/// </summary>
	protected override void BuildSectionUI() 
	{
		//判断，修改Target_size的大小
		if (m_objectNumbers[m_currentTest]<9)
		{
			m_TargetSize =1;
		}
		else
		{
			m_TargetSize =0.7f;
		}

        m_TargetborderY = 1f * m_TargetSize;//用相对目标的大小来修改
		m_TargetBorderX = 1f * m_TargetSize;
        // InitGroup and InitPritAndAllDot must run before InitTarget, which parents targets to the
        // group and reads the dot positions.
        InitPlayer();
		InitGroup();
		InitPritAndAllDot();
        InitTarget();
    }


	/// <summary>
	/// Hides the player until Finish shows it, and stands it at x -8 with its bottom edge 0.1 below
	/// the ground's top, drawn at order 20.
	/// </summary>
	private void InitPlayer() 
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2 (1.0f,2.0f);
		p_player.gameObject.SetActive (false);

		p_player.transform.position = new Vector3 (-8f, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
	}

	/// <summary>
	/// A fresh group each test; on rebuilds, NewTest has already destroyed the previous one in
	/// ClearALLTarget.
	/// </summary>
	private void InitGroup()
	{
		m_TargetGroup = new GameObject("TargetGroup");
		m_TargetGroup.transform.position = Vector3.zero;
	}


	private void InitTarget() 
	{

		// Each target gets an OnMouseAction component and a one-cycle, 8 fps End animation that
		// stays disabled until RightClickEvent turns it on.
		for (int i = 0; i < m_objectNumbers[m_currentTest]; i++) 
		{
			
			m_Target = Instantiate(m_TargetPrefab);
			m_Target.transform.parent = m_TargetGroup.transform;
			
			m_Target.transform.localScale = new Vector3(1f*m_TargetSize,1f*m_TargetSize,1f*m_TargetSize);
			m_Target.transform.localPosition = Vector3.zero;
			m_Target.name = "target"+i;
			m_Target.AddComponent<OnMouseAction>();
			m_Target.transform.Find("End").gameObject.AddComponent<SpriteAnimator>();
			m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_TargetTweenIst.Count];
			for (int j = 0; j < m_TargetTweenIst.Count; j++) 
			{
				m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().sprites[j] = m_TargetTweenIst[j].GetComponent<SpriteRenderer>().sprite;
			}
			m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
			m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;
			m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().enableAnimation = false;
			
			m_TargetIst.Add(m_Target);
		}
		// Every target first sits on its row's anchor, then ArrangeTarget spreads each row around
		// that point with spacing 2 × size, e.g. 7 targets at size 1: 3 up at x -2, 0, 2 and 4
		// down at x -3, -1, 1, 3.
		TargetArrangeClassify(m_TargetIst);
		ArrangeTarget(m_fixProduceTwoRowUpIst,2f*m_TargetSize,true);
		ArrangeTarget(m_fixProduceTwoRowDownIst,2f*m_TargetSize,true);
	}


	/// <summary>
	/// localPosition is taken from the anchor's world position, which works because TargetGroup
	/// sits at the origin with unit scale.
	/// </summary>
	private void TargetArrangeClassify(List <GameObject> Ist)
	{
		int listCount = Ist.Count;
		
		targetNumHalf =  listCount/2;
		
		for (int i = 0; i < targetNumHalf; i++)
		{
			m_fixProduceTwoRowUpIst.Add(Ist[i]);
			Ist[i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
		}
		
		for (int i = targetNumHalf; i < Ist.Count; i++)
		{
			m_fixProduceTwoRowDownIst.Add(Ist[i]);
			Ist[i].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
		}
	}



	/// <summary>
	/// With IsAllTargetCentre false, each item goes Objdistance to the right of the one before it;
	/// with true, all items must start on one shared point and are pushed outward symmetrically.
	/// World positions are read and local ones written, so the parent must be at the origin.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsAllTargetCentre)
	{
		if (Ist.Count>0)//判断传入的列表是否有效
		{
			if (!IsAllTargetCentre)
			{
				for (int i = 1; i < Ist.Count; i++)
				{
					Ist[i].transform.position =Ist[i-1].transform.position +Objdistance * new Vector3(1f,0,0);
				}
			}
			else
			{
				// A single item already sits on the center point.
				if (Ist.Count==1)
				{
					return;
				}
				//传入列表长为偶数时
				if (Ist.Count%2==0)
				{
					//向左偏移
					float Disvalue =Objdistance/2f;
					// Even count: the middle pair sits half a step either side and each further
					// item one step farther out, e.g. 4 items, step 2: offsets -3, -1, 1, 3.
					for (int i = Ist.Count / 2 - 1; i >=0; i--)
					{
						if (i == Ist.Count / 2-1)
						{
							Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x -Disvalue, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 -1].transform.position.z);
							Disvalue +=Objdistance;
						}
						else
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x -Disvalue, Ist[i].transform.position.y, Ist[i].transform.position.z);
							Disvalue +=Objdistance;
						}
					}
					
					//向右偏移
				   float Disvalue_RightLoc =Objdistance/2f;
					for (int i = Ist.Count / 2; i < Ist.Count; i++)
					{
						if (i == Ist.Count / 2)
						{
							Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Disvalue_RightLoc, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
							Disvalue_RightLoc +=Objdistance;
						}
						else
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x +Disvalue_RightLoc, Ist[i].transform.position.y, Ist[i].transform.position.z);
                          Disvalue_RightLoc +=Objdistance;
						}
					}
				}
				else
				{
					//如果为奇数，需要固 定一个节点
					float Disvalue =Objdistance;
					// Odd count: item Count / 2 stays on the anchor and the others move out by
					// whole steps, e.g. 5 items, step 2: offsets -4, -2, 0, 2, 4.
					for (int i = Ist.Count / 2 - 1; i >=0; i--)
					{
						Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x -Disvalue, Ist[i].transform.position.y, Ist[i].transform.position.z);
						Disvalue +=Objdistance;
					}
					
					float Disvalue_RightLoc =Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
					{
						Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x +Disvalue_RightLoc, Ist[i].transform.position.y, Ist[i].transform.position.z);
						Disvalue_RightLoc +=Objdistance;
					}
				}
			}
		}else
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
	}


	/// <summary>
	/// Rejection sampling: a candidate in x [-6, 6] and y [-1, 2.85] is dropped when it lies within
	/// X_Interval horizontally and Y_Interval vertically of any earlier point, so accepted points
	/// need only differ enough on one axis. Positions are applied only after all points are
	/// accepted.
	/// </summary>
	private void RandomTarget(List<GameObject> Ist,float X_Interval,float Y_Interval)
	{
		float[] a = new float[Ist.Count];
		float[] b = new float[Ist.Count];
		bool isAccambent = false;
		for (int i = 0; i < Ist.Count; i++) 
		{
			isAccambent = true;
			while (isAccambent) 
            {
				m_IsAccord = true;
				bool calclulationResult_X = true;
                bool calclulationResult_Y = true;
                m_positionXTemp = UnityEngine.Random.Range(-6f, 6f);
                m_positionYTemp = UnityEngine.Random.Range(-1f, 2.85f);
				if (i == 0)
				{
					a[i] = m_positionXTemp;
					b[i] =m_positionYTemp;
					isAccambent = false;
				}
				else if (i > 0)
				{
					for (int j = 0; j < i; j++)
					{
						if (((a[j] + X_Interval) >= m_positionXTemp)
						    && ((a[j] - X_Interval) <= m_positionXTemp)) {
	                        calclulationResult_X = false;
	                    }

						if (((b[j] + Y_Interval) >= m_positionYTemp)
						    && ((b[j] - Y_Interval) <= m_positionYTemp)) {
	                        calclulationResult_Y = false;
	                    }
                        if (!calclulationResult_Y && !calclulationResult_X) 
						{
                            m_IsAccord = false;
                            break;
                        }
						// Flags are reset after each earlier point, so overlap is judged per point
						// and not cumulatively.
						calclulationResult_X = true;
                        calclulationResult_Y = true;
                    }
                }

                if (m_IsAccord)
				{
                    a[i] = m_positionXTemp;
                    b[i] = m_positionYTemp;
                    isAccambent = false;
                }
            }
        }

        for (int i = 0; i < Ist.Count; i++) 
		{
			Ist[i].transform.position = new Vector3(a[i],b[i], 0);
		}
	}


	/// <summary>
	/// Rebuilds the same count, since m_currentTest is untouched, and hides the confirm button.
	/// </summary>
	private void RedoCurrentTest()
    {
    	//如果没有没有动作的话，重做按钮可以满足任何情况
		if(!m_duringAnimation)
        {
				ChangeiOSConfirmButton(false);
				m_currentTestIsCorrect = false;
				NewTest();
		}
	}

	/// <summary>
	/// Tablet flow: pressing a target highlights it and stores it in m_IsTouchClick, releasing
	/// while it is still stored counts it, and sliding off cancels. Pressing the confirm button
	/// counts the last target pressed instead.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		switch(eventString)
		{
		case "enter":
			break;
		case "exit":
			// Relies on m_currentClickSendr, which MouseActions sets before calling here, and on
			// targets being direct children of TargetGroup.
			if(m_currentClickSendr.transform.parent.name == "TargetGroup")
			{
				if(sender == m_IsTouchClick)
				{
					m_IsTouchClick = null;
				}
				
				m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
			}
			break;

		case "down":
			if(sender == p_iOSConfirmButton)
			{
				RightClickEvent();
				MoveTarget(m_currentClickSendr);
				ChangeiOSConfirmButton(false);
			}
			else
			{
				if(m_currentClickSendr.transform.parent.name == "TargetGroup")
				{
					m_IsTouchClick = sender;
					m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(true);
				}
			}

			break;

		case "up":
			if(m_currentClickSendr.transform.parent.name == "TargetGroup" && m_IsTouchClick)
			{
				RightClickEvent();
				MoveTarget(m_currentClickSendr);
				m_IsTouchClick = null;
			}
			break;
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) 
	{
		// Returns before the base class sees the event, so nothing reacts during the end
		// animation.
		if(m_duringAnimation)
		{
			return;
		}

		base.MouseActions(sender,eventString);  //点击误差尽量放在这一句“前面”的代码。不然重做会出问题

		if(p_blocked) 
		{ 
			return; 

		}
		// redo button can got pressed whenever
		if(sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest();
		}
		
		//处理点击自己所在的状态栏状态
		if(sender.transform.parent == p_statusBar.transform)
		{
			return; //处理状态栏点击误差问题
		}
		
		//local
		if(sender != p_iOSConfirmButton)
		{
			m_currentClickSendr = sender;
		}

		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
				// Desktop: hover toggles the highlight and a press counts and moves the target at
				// once.
				switch(eventString) {
				case "enter":
					if (m_currentClickSendr.transform.parent.name == "TargetGroup") {
						m_currentClickSendr.transform.Find("Enter").gameObject.SetActive (true);
					}
					break;
				case "exit":
					if (m_currentClickSendr.transform.parent.name == "TargetGroup") {
						m_currentClickSendr.transform.Find("Enter").gameObject.SetActive (false);
					}
					break;

				case "down":
					if (m_currentClickSendr.transform.parent.name == "TargetGroup") {
						RightClickEvent();
						MoveTarget(m_currentClickSendr);

					}
					break;

				}
		}
	}

	//1、移动的动画 2、改变Target的层级
	private void Set_Start_MoveTarget(GameObject Obj,int AscendNum)
	{
		// Raises the order by 5 per count, so later-counted targets draw above earlier ones in the
		// pile, e.g. the third one gains 15.
		Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder +AscendNum*5;
		Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder+AscendNum*5;
		Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder =Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder+AscendNum*5;
	}

	private void Set_End_MoveTarget(GameObject Obj)
	{
		Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder;
		Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("End").GetComponent<SpriteRenderer>().sortingOrder;
		Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder =Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder;
	}

	/// <summary>
	/// Disabling the collider below stops a counted target from being counted again, so
	/// m_selectedNum rises by one per distinct target.
	/// </summary>
	private void RightClickEvent()
	{
		m_selectedNum++;
		if (m_currentLevel==1)//只有第一小部分显示计数过程
		{
			m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
			// If the panel is still showing from an earlier flash, ColorFrom animates it from
			// alpha 1 back to its current alpha; otherwise it is shown and faded to alpha 0 over
			// one second. Either way Hide runs when it completes.
			if(m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf)
			{
				iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject,iTween.Hash("a",1,
				                                                                                    "time",1,
				                                                                                    "oncomplete","Hide",
				                                                                                    "oncompleteparams", m_currentClickSendr.transform.Find("Panel").gameObject,
				                                                                                    "oncompletetarget", gameObject));
			}
			else
			{
				m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
				iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject,iTween.Hash("a",0,
				                                                                                  "time",1,
				                                                                                  "oncomplete","Hide",
				                                                                                  "oncompleteparams",m_currentClickSendr.transform.Find("Panel").gameObject,
				                                                                                  "oncompletetarget",gameObject));
			}

		}
		m_currentClickSendr.GetComponent<BoxCollider2D>().enabled = false;
		m_currentClickSendr.transform.Find("End").GetComponent<SpriteAnimator>().enableAnimation = true;
		m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
		m_currentClickSendr.transform.Find("Buttom").gameObject.SetActive (false);
		
		m_currentClickSendr.transform.Find("Text").gameObject.SetActive(true);
		m_currentClickSendr.transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
		// The order of this list sets the gathering order in EndMove.
		m_TargetArrangeIst.Add(m_currentClickSendr);
		
	}
	
	/// <summary>
	/// Resets alpha to 1 at once after hiding, so the next flash starts fully visible.
	/// </summary>
	private void Hide(GameObject Obj)
	{
		Obj.SetActive(false);
		iTween.ColorTo(Obj,iTween.Hash("a",1,
		                               "time",0));
	}

	//Target移动方法
	private void MoveTarget(GameObject Obj)
	{
		
		// Uses the count that RightClickEvent just incremented, so that call must come first.
		Set_Start_MoveTarget(Obj,m_selectedNum);
		// The flight starts after a 1 s delay and lasts 1 s; a rotation to a random whole angle
		// from -20 to 20 degrees runs alongside it.
		iTween.MoveTo(Obj,iTween.Hash("position",m_EndGoalDot.transform.position,
		                              "time",1,
		                              "delay",1f));
		
		iTween.RotateTo(Obj,iTween.Hash("rotation",new Vector3(0f,0f,UnityEngine.Random.Range(-20,21)),
		                                "time",1,
		                                "delay",1f));
		if (m_selectedNum == m_objectNumbers[m_currentTest])//当点中最后一个目标时进行判断
		{
			m_currentTestIsCorrect = true;
			// At 2.5 s EndMove starts after the last flight (1 s delay plus 1 s) has ended.
			Invoke ("EndMove",2.5f);
            m_duringAnimation = true;

		}
		
	}
	
	/// <summary>
	/// All counted targets move to (0, 1, 0) and grow 1.5 times, both after a 0.5 s delay; only the
	/// last target's move calls InvokeFinish, so Finish runs once, 0.5 s after that move ends.
	/// </summary>
	private void EndMove()
	{
		for (int i = 0; i < m_TargetArrangeIst.Count; i++)
		{
			if (i == m_TargetArrangeIst.Count-1)
			{
				
				iTween.MoveTo(m_TargetArrangeIst[i], iTween.Hash("position", new Vector3(0, 1f, 0),
				                                                 "time", 1,
				                                                 "delay",0.5f,
				                                                 "easetype", iTween.EaseType.easeInBack,
				                                                 "oncomplete","InvokeFinish",
				                                                 "oncompletetarget",gameObject));
			}
			else
			{
				iTween.MoveTo(m_TargetArrangeIst[i],iTween.Hash("position",new Vector3(0,1f,0),
				                                                "time",1,
				                                                "delay",0.5f,
				                                                "easetype",iTween.EaseType.easeInBack));
			}
			
			iTween.ScaleTo(m_TargetArrangeIst[i],iTween.Hash("scale",new Vector3(m_TargetArrangeIst[i].transform.localScale.x*1.5f,
		                                                                     m_TargetArrangeIst[i].transform.localScale.y*1.5f,
		                                                                     m_TargetArrangeIst[i].transform.localScale.z*1.5f),
		                                                 "time",1,
		                                                 "delay",0.5f,
		                                                "easetype",iTween.EaseType.easeInBack));
		}
		
	}

	private void InvokeFinish()
	{
		Invoke ("Finish",0.5f);
	}
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect) 
		{ 
			m_currentTest++;

			// Progress fraction, e.g. after the third correct test 3 / 8 = 0.375.
			percentage = (float)m_currentTest / (float)m_maxTest;
			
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
	private void FailedEffect()
	{
		p_beaconMiddle.transform.position =new Vector3(0,0,0);
	}
	/// <summary>
	/// Destroying the group removes its targets; the lists are cleared so the next build does not
	/// add to references of destroyed objects.
	/// </summary>
	private void ClearALLTarget()
	{
		if (m_TargetGroup !=null) {
			Destroy (m_TargetGroup);
		}
		
		m_fixProduceTwoRowUpIst.Clear();
		m_fixProduceTwoRowDownIst.Clear();
		m_TargetIst.Clear ();
		m_TargetArrangeIst.Clear();
	}

	/// <summary>
	/// Resets counting and input state before rebuilding from m_objectNumbers[m_currentTest], which
	/// Finish has already advanced after a correct test.
	/// </summary>
	protected override void NewTest() 
	{

		//state of test
		ClearALLTarget ();
		m_duringAnimation = false;
		m_currentTestIsCorrect = false;
		m_selectedNum = 0;
		
		m_IsTouchClick = null;
		
		BuildSectionUI();
		
		
	}
}
