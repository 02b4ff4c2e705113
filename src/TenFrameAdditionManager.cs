/*
 * Runs a ten-frame addition exercise: for each of seven tests it shows two ten-cell frames and a
 * set of bees, the player fills frames or picks a bee count, and a coroutine merges the frames and
 * fits bees onto filled cells to score the answer. Start loads the prefabs, rolls every test's
 * addends and input mode up front, then builds the first test. Input flows from MouseActions into
 * MouseEnter, MouseExit and MouseDown, and MouseDown starts MoveRect, which ends in Finish. The
 * lists of cells, buttons and bees are shared state filled by BuildSectionUI and emptied by
 * NewTest before each rebuild.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TenFrameAdditionManager : SectionManager
{
	private GameObject m_parent;//父物体
	private GameObject m_tips;//提示
	private GameObject m_iosClickObj;
	private GameObject m_iosClickObj1;
	
	private List<GameObject> m_bee = new List<GameObject>();//存放蜜蜂列表
	/// <summary>
	/// Every cell of both frames in build order, so indices 0-9 are the first frame's cells 1-10
	/// and 10-19 the second's; MoveRect relies on this to slide markers into the first frame.
	/// </summary>
	private List<GameObject> m_rect = new List<GameObject>();//存放答案格子列表
	/// <summary>
	/// Active "enter1" fill markers of the first frame; after MoveRect merges the frames it holds
	/// every filled cell that a bee must cover.
	/// </summary>
	private List<GameObject> m_clickRect = new List<GameObject>();//按钮
	/// <summary>
	/// Clickable cells of the first (m_button) and second (m_button1) frame; the mouse handlers
	/// compare a sender's parent with m_button[0]'s parent to tell the frames apart.
	/// </summary>
	private List<GameObject> m_button = new List<GameObject>();//存放按钮表
	private List<GameObject> m_button1 = new List<GameObject>();//存放按钮表
	/// <summary>
	/// Fill markers of the second frame, which MoveRect moves one by one into m_clickRect.
	/// </summary>
	private List<GameObject> m_clickRect1 = new List<GameObject>();//按钮
	private List<GameObject> m_signList = new List<GameObject>();//存放加号表
	private List<GameObject> m_rectList = new List<GameObject>();//存放矩形表
	
	private int m_maxTest = 7;
	private int m_currentTest;//当前关卡
	private bool m_currentTestIsCorrect;//是否正确
	private int m_currentLevel;//当前第几个游戏
	/// <summary>
	/// Two addends per test, rolled in InitGameVariables.
	/// </summary>
	private int[][] m_Num;//存放两个蜜蜂组的数量
	/// <summary>
	/// Input mode per test: 1 = count by clicking bees, 2 = fill the first frame, 3 = fill the
	/// second frame, and any value of 4 or more = fill both frames.
	/// </summary>
	int[] m_inputNum;
	
	/// <summary>
	/// Set when MouseDown starts MoveRect and cleared only by NewTest, so all input is ignored from
	/// the answer until the next test is built.
	/// </summary>
	bool m_duringAnimation;
	/// <summary>
	/// m_paly, m_isEnd and m_time drive the bee flapping in PalyBee; BuildSectionUI resets all
	/// three for each test.
	/// </summary>
	bool m_paly;
	bool m_isEnd =true;
	float m_time=2f;
	GameObject m_BK;
	GameObject m_beePrefab;
	GameObject m_rectPrefab;
	GameObject m_addPrefab;
	GameObject m_tipsPrefab;
	void Start()
	{
		// Order matters: prefabs must be loaded before InitGameVariables copies the background
		// sprite, and m_Num and m_inputNum must exist before BuildSectionUI reads the current
		// test.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	void Update()
	{
		// Flapping runs only while the section is not blocked and m_paly is set.
		if(!p_blocked)
		{
			if(m_paly)
			{
				PalyBee();//播放蜜蜂动画
			}
		}
	}
	protected override void LoadAssetBundle()
	{
		Font tFont = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section3_BG");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_bee");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_add");
		// Font and material are set on the prefab assets themselves, so every later instance
		// inherits them.
		m_addPrefab.GetComponent<TextMesh>().font = tFont;
		m_addPrefab.GetComponent<MeshRenderer>().material = tFont.material;
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Tips");
		m_tipsPrefab.transform.Find("text").GetComponent<TextMesh>().font = tFont;
		m_tipsPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tFont.material;
		// Sorting orders are also set on the prefab, so in every instance a cell's error mark (4)
		// draws over its fill marker (3).
		for(int i=1;i<=10;i++)
		{
			m_rectPrefab.transform.Find(i.ToString()).Find("enter1").GetComponent<SpriteRenderer>().sortingOrder = 3;
			m_rectPrefab.transform.Find(i.ToString()).Find("error").GetComponent<SpriteRenderer>().sortingOrder = 4;
		}
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		//随机生成每个游戏中的蜜蜂组合数量，以及相加后的结果（保证随机出来的结果不超过10）
		m_Num = new int[m_maxTest][];
		m_inputNum = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++)
		{
			int tempArrayLength = 2;
            m_Num[i] = new int[tempArrayLength];
				// Integer Random.Range excludes its upper bound: the first addend is 1..8 and the
				// second 1..(9 - first), e.g. a first addend of 6 gives a second of 1..3, so every
				// sum lies between 2 and 9.
				m_Num[i][0] = UnityEngine.Random.Range(1,9);
				m_Num[i][1] = UnityEngine.Random.Range(1,10-m_Num[i][0]);
		// Levels 0 and 1 fix the mode, level 2 draws 1..3, and any other level uses 23, which
		// every mode check in this class sends to the both-frames branch.
		if(m_currentLevel == 0)
			{
				m_inputNum[i] = 1;
			}
			else if(m_currentLevel == 1)
			{
				m_inputNum[i] = 3;
			}
			else if(m_currentLevel == 2)
			{
				m_inputNum[i] = UnityEngine.Random.Range(1,4);
			}
			else
			{
				m_inputNum[i] = 23;
			}
		int tempNumTotal = 0;
			for(int j=0;j<m_Num[i].Length;j++) 
			{
				tempNumTotal += m_Num[i][j];
			}
		// Decrementing i reruns this test's roll; on level 2 it repeats until the mode differs
		// from the previous test's, so no two consecutive tests share a mode.
		if(tempNumTotal > 10 || m_currentLevel == 2&&i>0&&m_inputNum[i]==m_inputNum[i-1])
	{
				i--;
			}
		}
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

	}
		
	protected override void BuildSectionUI()//创建组合面板
	{
		m_parent = new GameObject("Parent");
		m_paly = false;
		m_isEnd=true;
		m_time=2f;
		m_iosClickObj = null;
		m_iosClickObj1 = null;
		// Each m_Num row holds two addends, so the scale is 1 and the two-frame layout applies:
		// frames at x=-4 and 4, plus signs at x=0 and 8.
		float tempScale = m_Num[m_currentTest].Length>2?0.5f:1f;
		GameObject temp = null;
		GameObject temp1 = null;
		for(int j=0;j<m_Num[m_currentTest].Length;j++)
		{
			temp = Instantiate(m_rectPrefab);
			temp.transform.SetParent(m_parent.transform);
			temp.transform.localScale = new Vector3(tempScale, tempScale);
			
			temp1 = Instantiate(m_addPrefab);
			temp1.transform.localScale = new Vector3(tempScale, tempScale);
			temp1.transform.SetParent(m_parent.transform);
			if(m_Num[m_currentTest].Length == 1)
			{
				temp.transform.position = new Vector3(0,1.75f,0);
			}
			else if(m_Num[m_currentTest].Length == 2)
			{
				temp.transform.position = new Vector3(-4+j*(8),1.75f,0);
				temp1.transform.position = new Vector3(-4+j*(8)+4,1.75f,0);
			}
			else if(m_Num[m_currentTest].Length == 3)
			{
				temp.transform.position = new Vector3(-5+j*(5),1.75f,0);
				temp1.transform.position = new Vector3(-5+j*(5)+2.5f,1.75f,0);
			}
			else
			{
				temp.transform.position = new Vector3(-6+j*(4),1.75f,0);
				temp1.transform.position = new Vector3(-6+j*(4)+2,1.75f,0);
			}
			// Cells are found by child names "1".."10"; MouseEnter and MouseDown later parse these
			// names as the count to fill.
			for(int i=1;i<=10;i++)
			{
				m_rect.Add(temp.transform.Find(i.ToString()).gameObject);
				// A prefilled frame shows its addend as active markers in the list MoveRect reads;
				// a frame the player fills gets a collider and OnMouseAction on all ten cells.
				if(m_inputNum[m_currentTest] == 1)
				{
					if(j == 0)
					{
						if(i<= m_Num[m_currentTest][j])
				{
						m_rect[m_rect.Count-1].transform.Find("enter1").gameObject.SetActive(true);
						m_clickRect.Add(m_rect[m_rect.Count-1].transform.Find("enter1").gameObject);
				}
					}
					else
					{
						if(i<= m_Num[m_currentTest][j])
						{
							m_rect[m_rect.Count-1].transform.Find("enter1").gameObject.SetActive(true);
							m_clickRect1.Add(m_rect[m_rect.Count-1].transform.Find("enter1").gameObject);
						}
					}
				}
				else if(m_inputNum[m_currentTest] == 2)
				{
					if(j == 0)
					{
						m_button.Add(temp.transform.Find(i.ToString()).gameObject);
						m_button[m_button.Count-1].transform.Find("enter").gameObject.SetActive(true);
						m_button[m_button.Count-1].AddComponent<PolygonCollider2D>();
						m_button[m_button.Count-1].AddComponent<OnMouseAction>();
					}
					else
					{
						if(i<= m_Num[m_currentTest][j])
						{
							m_rect[m_rect.Count-1].transform.Find("enter1").gameObject.SetActive(true);
							m_clickRect1.Add(m_rect[m_rect.Count-1].transform.Find("enter1").gameObject);
						}
					}
				}
				else if(m_inputNum[m_currentTest] == 3)
				{
					if(j == 0)
					{
						if(i<= m_Num[m_currentTest][j])
				{
						m_rect[m_rect.Count-1].transform.Find("enter1").gameObject.SetActive(true);
						m_clickRect.Add(m_rect[m_rect.Count-1].transform.Find("enter1").gameObject);
				}
					}
					else
					{
						m_button.Add(temp.transform.Find(i.ToString()).gameObject);
						m_button[m_button.Count-1].transform.Find("enter").gameObject.SetActive(true);
						m_button[m_button.Count-1].AddComponent<PolygonCollider2D>();
						m_button[m_button.Count-1].AddComponent<OnMouseAction>();
					}
				}
				else
				{
					if(j == 0)
					{
						m_button.Add(temp.transform.Find(i.ToString()).gameObject);
						m_button[m_button.Count-1].transform.Find("enter").gameObject.SetActive(true);
						m_button[m_button.Count-1].AddComponent<PolygonCollider2D>();
						m_button[m_button.Count-1].AddComponent<OnMouseAction>();
					}
					else
					{
						m_button1.Add(temp.transform.Find(i.ToString()).gameObject);
						m_button1[m_button1.Count-1].transform.Find("enter").gameObject.SetActive(true);
						m_button1[m_button1.Count-1].AddComponent<PolygonCollider2D>();
						m_button1[m_button1.Count-1].AddComponent<OnMouseAction>();
					}
				}
			}
			m_rectList.Add(temp);
			m_signList.Add(temp1);
		}
		// Hides the trailing sign after the last frame (x=8), leaving only the one between the
		// frames.
		temp1.SetActive(false);
		// In mode 1 ten clickable bees sit in two rows of five: bee i is at x = -2.2 + (i%5)*1.1,
		// y = -2.8 - (i/5)*1.3, so bee 7 is at (0, -4.1); names 1..10 let a hover or click pick
		// the first n bees.
		if(m_inputNum[m_currentTest] == 1)
		{
		for(int i=0;i<10;i++)
		{
			m_bee.Add(Instantiate(m_beePrefab));
			
			m_bee[i].name = (i+1).ToString();
			m_bee[i].transform.position = new Vector3(-2.2f+i%5*1.1f,-2.8f-i/5*1.3f,0);
			m_bee[i].transform.SetParent(m_parent.transform);
			m_bee[i].AddComponent<BoxCollider2D>().size = new Vector2(1.1f, 1.3f);
			m_bee[i].AddComponent<OnMouseAction>();
			}	
		}
		else
		{
			// Otherwise the sum's worth of bees lies in one row centred on 0, e.g. 5 bees at x =
			// -2.6, -1.3, 0, 1.3, 2.6, and the tip above the last bee shows the sum.
			for(int i=0;i<m_Num[m_currentTest][0]+m_Num[m_currentTest][1];i++)
			{
				m_bee.Add(Instantiate(m_beePrefab));		
			
				m_bee[i].name = (i+1).ToString();
				m_bee[i].transform.position = new Vector3(-((m_Num[m_currentTest][0]+m_Num[m_currentTest][1]-1)*1.3f)/2f+i*1.3f,-3.5f,0);
				m_bee[i].transform.SetParent(m_parent.transform);
			}
			m_tips = Instantiate(m_tipsPrefab);
			m_tips.transform.SetParent(m_parent.transform);
			m_tips.transform.Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest][0]+m_Num[m_currentTest][1]).ToString();
			m_tips.transform.position = new Vector3(m_bee[m_bee.Count-1].transform.position.x,m_bee[m_bee.Count-1].transform.position.y+m_bee[m_bee.Count-1].GetComponent<Renderer>().bounds.size.y/2f+0.2f);
		}
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		// Starts the flapping; m_currentTestIsCorrect starts true and MoveRect sets it from the
		// result.
		m_paly=true;
		m_currentTestIsCorrect = true;
		p_player.transform.position = new Vector3(-9f, -3.55f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	/// <summary>
	/// Ignores events while MoveRect runs, then applies base handling, blocking and redo. On
	/// tablets a touch only selects and highlights a choice and the confirm button commits it
	/// through MouseDown; otherwise enter, exit and down map straight to MouseEnter, MouseExit and
	/// MouseDown.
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
		
		// To preserve functionality for components on the status bar
		if(sender.transform.parent == p_statusBar.transform)
			return;
		
		if (ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{ 
				if (eventString == "enter" || eventString == "down")
				{
					// Modes below 4 keep one selection, so the earlier selection's highlight is
					// cleared before the new one is stored.
					if(m_inputNum[m_currentTest] < 4)
					{
						if (m_iosClickObj)
						{
							MouseExit(m_iosClickObj);
						}
						m_iosClickObj = sender;
					}
					else
					{
					// With both frames clickable one selection is kept per frame, chosen by the
					// sender's parent, and that frame's highlight is cleared before MouseEnter
					// redraws it.
					if(sender.transform.parent == m_button[0].transform.parent)
					{
						m_iosClickObj = sender;
					}
					else
					{
						m_iosClickObj1 = sender;
					}
					if(m_iosClickObj&&sender.transform.parent == m_button[0].transform.parent)
					{
						MouseExit(m_iosClickObj);
					}
					if(m_iosClickObj1&&sender.transform.parent == m_button1[0].transform.parent)
					{
						MouseExit(m_iosClickObj1);
					}
					}
					MouseEnter(sender);

					// Confirm appears once there is a selection, or in both-frames mode once each
					// frame has one.
					if(m_inputNum[m_currentTest] < 4 || (m_iosClickObj&&m_iosClickObj1))
					{
					ChangeiOSConfirmButton(true);
					}
				}
			}
			
			if(sender == p_iOSConfirmButton && eventString == "down")
			{
				// In both-frames mode MouseDown reads both stored selections itself, so passing
				// the first is enough.
				MouseDown(m_iosClickObj);
				ChangeiOSConfirmButton(false);
			}
		}
		else
		{
			if (eventString == "enter")
				MouseEnter(sender);
			
			if (eventString == "exit")
				MouseExit(sender);
			
			if (eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}
	/// <summary>
	/// Previews a choice by lighting the first n bees or cells, where n is the hovered object's
	/// name, e.g. hovering cell "4" lights cells 1-4 of that frame.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		int tempNum = Int32.Parse(sender.name);
		if(m_inputNum[m_currentTest] < 4)
		{
			
		for(int i=0;i<tempNum;i++)
		{
			if(m_inputNum[m_currentTest] == 1)
			{
		m_bee[i].transform.Find("enter").gameObject.SetActive(true);
			}
			else
			{
		m_button[i].transform.Find("enter1").gameObject.SetActive(true);
			}
		}
		}
	else
	{
		for(int i=0;i<tempNum;i++)
		{
			if(sender.transform.parent == m_button[0].transform.parent)
			{
			m_button[i].transform.Find("enter1").gameObject.SetActive(true);
			}
			else
			{
			m_button1[i].transform.Find("enter1").gameObject.SetActive(true);
			}
		}
		}
	}
	/// <summary>
	/// Clears every preview in modes 1-3; in both-frames mode only the sender's frame, so the other
	/// frame's preview stays.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		if(m_inputNum[m_currentTest] == 1)
		{
			for(int i=0;i<m_bee.Count;i++)
			{
				m_bee[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
		else if(m_inputNum[m_currentTest] < 4)
		{
			for(int i=0;i<m_button.Count;i++)
			{
				m_button[i].transform.Find("enter1").gameObject.SetActive(false);
			}
		}
		else
		{
			if(sender.transform.parent == m_button[0].transform.parent)
			{
				for(int i=0;i<m_button.Count;i++)
				{
					m_button[i].transform.Find("enter1").gameObject.SetActive(false);
				}
			}
			else
			{
				for(int i=0;i<m_button1.Count;i++)
				{
					m_button1[i].transform.Find("enter1").gameObject.SetActive(false);
				}
			}
		}
	}
	void MouseDown(GameObject sender)
	{	
		// n is the chosen count, taken from the clicked bee's or cell's name.
		int num = Int32.Parse(sender.name);
		
		if(m_inputNum[m_currentTest] == 1)
		{
		// The first n bees stay but lose their collider; the rest are destroyed and removed, with
		// i-- because Remove shifts the next bee into slot i. Clicking bee 3 of 10 leaves m_bee
		// with 3.
		for(int i=0;i<m_bee.Count;i++)
		{
			if(i<num)
			{
				Destroy(m_bee[i].GetComponent<BoxCollider2D>());
				Destroy(m_bee[i].GetComponent<OnMouseAction>());
				m_bee[i].transform.Find("enter").gameObject.SetActive(false);
			}
			else
			{
				Destroy(m_bee[i]);
				m_bee.Remove(m_bee[i]);
				i--;
			}
		}
	}
		else if(m_inputNum[m_currentTest] < 4)
		{
			// Every cell of the clickable frame is locked, and its first n markers join
			// m_clickRect in mode 2 or m_clickRect1 in mode 3; that list starts empty in that
			// mode, so index i is the marker just added.
			for(int i=0;i<m_button.Count;i++)
			{
				Destroy(m_button[i].GetComponent<PolygonCollider2D>());
				Destroy(m_button[i].GetComponent<OnMouseAction>());
				m_button[i].transform.Find("enter").gameObject.SetActive(false);
				if(i<num)
				{
					if(m_inputNum[m_currentTest] == 2)
				{
					m_clickRect.Add(m_button[i].transform.Find("enter1").gameObject);
					m_clickRect[i].SetActive(true);
				}
					else
					{
						m_clickRect1.Add(m_button[i].transform.Find("enter1").gameObject);
					m_clickRect1[i].SetActive(true);
					}
				}
			}
		}
		else
		{
			// On tablets both frames are committed together from the two stored selections.
			if (ResourceManager.Instance.isTablet)
			{
				int num1 = Int32.Parse(m_iosClickObj.name);
				int num2 = Int32.Parse(m_iosClickObj1.name);
			
			for(int i=0;i<m_button.Count;i++)
			{
				Destroy(m_button[i].GetComponent<PolygonCollider2D>());
				Destroy(m_button[i].GetComponent<OnMouseAction>());
				m_button[i].transform.Find("enter").gameObject.SetActive(false);
				if(i<num1)
				{
					m_clickRect.Add(m_button[i].transform.Find("enter1").gameObject);
					m_clickRect[i].SetActive(true);
				}
			}
			
			for(int i=0;i<m_button1.Count;i++)
			{
				Destroy(m_button1[i].GetComponent<PolygonCollider2D>());
				Destroy(m_button1[i].GetComponent<OnMouseAction>());
				m_button1[i].transform.Find("enter").gameObject.SetActive(false);
				if(i<num2)
				{
					m_clickRect1.Add(m_button1[i].transform.Find("enter1").gameObject);
					m_clickRect1[i].SetActive(true);
				}
			}
			}
			else
			{
				// Otherwise each click commits one frame and records its sender, so the check
				// below waits until both frames are set.
				if(sender.transform.parent == m_button[0].transform.parent)
				{
					m_iosClickObj = sender;
					int num1 = Int32.Parse(sender.name);
					for(int i=0;i<m_button.Count;i++)
					{
						Destroy(m_button[i].GetComponent<PolygonCollider2D>());
						Destroy(m_button[i].GetComponent<OnMouseAction>());
						m_button[i].transform.Find("enter").gameObject.SetActive(false);
						if(i<num1)
						{
							m_clickRect.Add(m_button[i].transform.Find("enter1").gameObject);
							m_clickRect[i].SetActive(true);
						}
					}
				}
				if(sender.transform.parent == m_button1[0].transform.parent)
				{
					m_iosClickObj1 = sender;
					int num2 = Int32.Parse(sender.name);
					for(int i=0;i<m_button1.Count;i++)
					{
						Destroy(m_button1[i].GetComponent<PolygonCollider2D>());
						Destroy(m_button1[i].GetComponent<OnMouseAction>());
						m_button1[i].transform.Find("enter").gameObject.SetActive(false);
						if(i<num2)
						{
							m_clickRect1.Add(m_button1[i].transform.Find("enter1").gameObject);
							m_clickRect1[i].SetActive(true);
						}
					}
				}
			}	
		}
		// Scoring starts once the answer is complete, and m_duringAnimation locks input until
		// NewTest.
		if(m_inputNum[m_currentTest] < 4 ||(m_iosClickObj&&m_iosClickObj1))
		{
		m_duringAnimation = true;

		StartCoroutine(MoveRect());
		}
	}

	protected override void NewTest()
	{
		// Destroying m_parent removes every cell, sign, tip and bee of the test, so the lists are
		// emptied to drop dead references before BuildSectionUI refills them for m_currentTest;
		// input is re-enabled only after the rebuild.
		Destroy(m_parent);
		m_bee.Clear();
		m_rect.Clear();
		m_clickRect.Clear();
		m_button.Clear();
		m_button1.Clear();
		m_clickRect1.Clear();
		m_rectList.Clear();
		m_signList.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Rebuilds the same test, since m_currentTest advances only in Finish.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// On success advances to the next test and reports progress, e.g. after the third correct test
	/// 3/7 ≈ 0.43.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float tempProgress = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(tempProgress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// m_time swings between about 0 and 3 at 10 units a second, starting at 2 and falling;
	/// (int)m_time % 3 picks which child, "1", "2" or "3", shows, e.g. m_time 1.7 gives 1 and shows
	/// "2". Bees with their "enter" highlight on are held on "3".
	/// </summary>
	void PalyBee()
	{
		if(m_paly)
		{
			if(m_isEnd)
			{
			m_time-=Time.deltaTime*10f;
			}
			else
			{
			m_time+=Time.deltaTime*10f;
			}
			for(int i=0;i<m_bee.Count;i++)
			{
				if(!m_bee[i].transform.Find("enter").gameObject.active)
				{
				if((int)m_time%3==2)
				{
				m_bee[i].transform.Find("3").gameObject.SetActive(true);
				m_bee[i].transform.Find("2").gameObject.SetActive(false);
				m_bee[i].transform.Find("1").gameObject.SetActive(false);
				}
				else if((int)m_time%3==1)
				{
				m_bee[i].transform.Find("3").gameObject.SetActive(false);
				m_bee[i].transform.Find("2").gameObject.SetActive(true);
				m_bee[i].transform.Find("1").gameObject.SetActive(false);
				}
				else 
				{
				m_bee[i].transform.Find("3").gameObject.SetActive(false);
				m_bee[i].transform.Find("2").gameObject.SetActive(false);
				m_bee[i].transform.Find("1").gameObject.SetActive(true);
					}
				}
				else
				{
					m_bee[i].transform.Find("3").gameObject.SetActive(true);
				}
			}
			if(m_time>3)
			{
				m_isEnd=true;
			}
			if(m_time<0)
			{
				m_isEnd=false;
			}
		}
		
	}
	
	
	/// <summary>
	/// Scores the answer: merges the frames, fits bees onto filled cells one to one and flags any
	/// surplus, then calls Finish.
	/// </summary>
	IEnumerator MoveRect()
	{
		// Moves second-frame markers, last first, into the next empty cell of the first frame
		// until it holds 10. E.g. 3 + 4 fills cells 4-7 and leaves m_clickRect1 empty.
		while(m_clickRect.Count < 10&&m_clickRect1.Count>0)
		{
			m_clickRect.Add(m_clickRect1[m_clickRect1.Count-1]);
			m_clickRect1.Remove(m_clickRect1[m_clickRect1.Count-1]);
			m_clickRect[m_clickRect.Count-1].transform.SetParent(m_rect[m_clickRect.Count-1].transform);
			m_clickRect[m_clickRect.Count-1].transform.localScale = new Vector3(1,1,1);
			iTween.MoveTo(m_clickRect[m_clickRect.Count-1], iTween.Hash("x",m_rect[m_clickRect.Count-1].transform.position.x,"y",m_rect[m_clickRect.Count-1].transform.position.y,"easeType","linear","time",1));
		}
		yield return new WaitForSeconds(1.1f);
		// Markers that did not fit stay in the second frame but are appended, so m_clickRect
		// counts every filled cell.
		for(int i=0;i<m_clickRect1.Count;i++)
		{
			m_clickRect.Add(m_clickRect1[i]);
		}
		// The tip exists only outside mode 1.
		if(m_inputNum[m_currentTest] != 1)
		{
			m_tips.SetActive(false);
		}
		m_paly = true;
		for(int i=0;i<m_signList.Count;i++)
		{
		m_signList[i].SetActive(false);
		}
		
		// Up to 10 filled cells need only the first frame, centred at x=0; up to 20 keep two
		// frames, at x=-3 and 3 when their scale is 1.
		if(m_clickRect.Count <= 10)
		{
			for(int i=0;i<m_rectList.Count;i++)
			{
				if(i == 0)
				{
			iTween.MoveTo(m_rectList[i], iTween.Hash("x",0,"easeType","linear","time",0.5f));
				}
				else
			{
				m_rectList[i].SetActive(false);
			}
			}
			yield return new WaitForSeconds(0.55f);
		}
		else if(m_clickRect.Count <= 20)
		{
			for(int i=0;i<m_rectList.Count;i++)
			{
				if(i < 2)
				{
			iTween.MoveTo(m_rectList[i], iTween.Hash("x",-3f*m_rectList[i].transform.localScale.x+i*6f*m_rectList[i].transform.localScale.x,"easeType","linear","time",0.5f));
				}
				else
			{
				m_rectList[i].SetActive(false);
			}
			}
			yield return new WaitForSeconds(0.55f);
		}
		else
		{
			for(int i=0;i<m_rectList.Count;i++)
			{
				if(i < 3)
				{
			iTween.MoveTo(m_rectList[i], iTween.Hash("x",-3f*m_rectList[i].transform.localScale.x+i*(3f),"easeType","linear","time",0.5f));
				}
				else
			{
				m_rectList[i].SetActive(false);
			}
			}
			yield return new WaitForSeconds(0.55f);
		}
		if(m_clickRect.Count > 10&&m_bee.Count > 10)
		{
		for(int i=0;i<10;i++)
		{
		iTween.ScaleTo(m_bee[i],iTween.Hash("x",(m_clickRect[i].transform.parent.parent.localScale.x)*0.6f,"y",(m_clickRect[i].transform.parent.parent.localScale.y)*0.6f,"easeType","linear","time",1));
		iTween.MoveTo(m_bee[i], iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
		}
		}
		yield return new WaitForSeconds(1.1f);
		List<GameObject> error = new List<GameObject>();
		// Bee i flies to cell i, shrunk to 0.6 of its frame's scale (the marker's grandparent);
		// extra bees are errors, and equal counts score correct.
		if(m_bee.Count >= m_clickRect.Count)
		{
		for(int i=0;i<m_bee.Count;i++)
		{
			if(i < m_clickRect.Count)
			{
		iTween.ScaleTo(m_bee[i],iTween.Hash("x",(m_clickRect[i].transform.parent.parent.localScale.x)*0.6f,"y",(m_clickRect[i].transform.parent.parent.localScale.y)*0.6f,"easeType","linear","time",1));
		iTween.MoveTo(m_bee[i], iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
			}
			else
			{
				error.Add(m_bee[i]);
			}
		}
		yield return new WaitForSeconds(1.1f);
		// Errors flash three times at 0.1 s on and off, then p_beaconMiddle moves to the leftmost
		// error's x.
		if(error.Count>0)
		{
			m_currentTestIsCorrect = false;
				for(int i=0;i<3;i++)
{
					for(int j=0;j<error.Count;j++)
					{
			error[j].transform.Find("error").gameObject.SetActive(true);
					}
			yield return new WaitForSeconds(0.1f);
					for(int j=0;j<error.Count;j++)
					{
			error[j].transform.Find("error").gameObject.SetActive(false);
					}
			yield return new WaitForSeconds(0.1f);
}
			float tempX = error[0].transform.position.x;
			for(int i=0;i<error.Count;i++)
			{
				if(tempX > error[i].transform.position.x)
				{
					tempX = error[i].transform.position.x;
				}
			}
			p_beaconMiddle.transform.position = new Vector3(tempX,0,0);

		}
		else
		{
			m_currentTestIsCorrect = true;
		}
		}
		else
		{
		// With fewer bees than filled cells the unmatched cells are the errors, and the error mark
		// is found on each marker's parent cell.
		for(int i=0;i<m_clickRect.Count;i++)
		{
			if(i < m_bee.Count)
			{
		iTween.ScaleTo(m_bee[i],iTween.Hash("x",(m_clickRect[i].transform.parent.parent.localScale.x)*0.6f,"y",(m_clickRect[i].transform.parent.parent.localScale.y)*0.6f,"easeType","linear","time",1));
		iTween.MoveTo(m_bee[i], iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
			}
			else
			{
				error.Add(m_clickRect[i]);
			}
		}
		yield return new WaitForSeconds(1.1f);
		if(error.Count>0)
		{
			m_currentTestIsCorrect = false;
				for(int i=0;i<3;i++)
				{
					for(int j=0;j<error.Count;j++)
					{
			error[j].transform.parent.Find("error").gameObject.SetActive(true);
					}
			yield return new WaitForSeconds(0.1f);
					for(int j=0;j<error.Count;j++)
					{
			error[j].transform.parent.Find("error").gameObject.SetActive(false);
					}
			yield return new WaitForSeconds(0.1f);
				}
			float tempX = error[0].transform.position.x;
			List<float> tempY = new List<float>();
			List<GameObject> errorList = new List<GameObject>();
			// Errors within 1 unit in x of the previous error are parented to the current group
			// head, and tempY keeps each group's lowest y.
			for(int i=0;i<error.Count;i++)
			{
				if(tempX > error[i].transform.position.x)
				{
					tempX = error[i].transform.position.x;
				}
				if(i>0)
				{
					if(Mathf.Abs(error[i].transform.position.x - error[i-1].transform.position.x)<1)
						{
					error[i].transform.SetParent(errorList[errorList.Count-1].transform);
					if(tempY[tempY.Count-1] > error[i].transform.position.y)
					{
						tempY[tempY.Count-1]= error[i].transform.position.y;
					}
					continue;
						}
				}
				
				errorList.Add(error[i]);
				tempY.Add(error[i].transform.position.y);
				
			}
			for(int i=0;i<errorList.Count;i++)
			{
			// Each group drops by -5.1 + half a marker's height - its lowest y, so its lowest
			// marker ends with its bottom edge near y = -5.1; the parented markers move with the
			// head.
			iTween.MoveBy(errorList[i], iTween.Hash("y",-5.1f+ m_clickRect[i].GetComponent<Renderer>().bounds.size.y/2f - tempY[i],"easeType","linear","time",1));
			}
			yield return new WaitForSeconds(1.1f);
			p_beaconMiddle.transform.position = new Vector3(tempX,0,0);

		}
		else
		{
			m_currentTestIsCorrect = true;
		}
		}
		// Stops the flapping before Finish reports the result.
		m_paly = false;
		Finish();
	}
}
