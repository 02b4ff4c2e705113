/*
 * Runs a grid-route puzzle: each of seven tests draws a six-step route of up, left, right and down
 * moves on a 10×10 grid, and the player supplies directions that are animated one cell at a time
 * and checked against the route. Start loads prefabs, generates every test's route and start cell
 * up front, then builds one test's scene under a single parent object that NewTest destroys and
 * rebuilds for m_currentTest. MouseActions highlights the four direction buttons and, on a press,
 * clones the pressed button into m_moveRect and starts MoveRect. Levels 0 and 1 check one step per
 * press through MoveRect1, while level 2 and above queue choices in m_clickButton and replay them
 * through Loop and MoveRect1. m_duringAnimation blocks input while a move plays, and Finish
 * reports the result to the base SectionManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class PADOPatternDirectionsManager : SectionManager
{
	//  List of scene sections
	//
	//  1: BK
	//  2. rect
	//  3. BKL
	//  4. W
	//  5. play
	//  6. Lu
	//  7. HQ
	//  8. 1234

	GameObject m_parent;
	GameObject m_BK;
	GameObject m_rectPrefab;
	GameObject m_BKLPrefab;
	GameObject m_BKL;
	/// <summary>
	/// Flag instance parented to the route's last cell; MoveRect1 detects arrival by comparing a
	/// cell's name with this object's parent name.
	/// </summary>
	GameObject m_MuBiao;
	GameObject m_WenHaoPrefab;
	GameObject m_playPrefab;
	GameObject m_play;
	/// <summary>
	/// Question-mark marker for the next choice: on a grid cell for levels 0 and 1, or below the
	/// queued icons for level 2 and up.
	/// </summary>
	GameObject m_WenHao;
	GameObject m_LuPrefab;
	GameObject m_HongQiPrefab;
	GameObject m_directionPrefab;
	/// <summary>
	/// The animated clone of the pressed button, or a queued icon during replay; its name L, R, U
	/// or D selects the move in MoveRect1.
	/// </summary>
	GameObject m_moveRect;
	/// <summary>
	/// On tablets, the object pressed but not yet released; it stays highlighted until exit and is
	/// committed on up.
	/// </summary>
	GameObject m_iosClickObj;
	
	/// <summary>
	/// All 100 cells, named column*10 + row + 1, so +1 and -1 are one row up and down, +10 and -10
	/// one column right and left.
	/// </summary>
	List<GameObject> m_rect = new List<GameObject>();
	/// <summary>
	/// The four direction buttons in the order L, R, U, D; the hover and press code indexes them by
	/// that order.
	/// </summary>
	List<GameObject> m_Button = new List<GameObject>();
	/// <summary>
	/// The current test's route: the start cell followed by the cell reached by each of the six
	/// steps, seven cells in all.
	/// </summary>
	List<GameObject> m_path = new List<GameObject>();
	/// <summary>
	/// Level 2 and up only: the three shown step icons followed by the player's queued picks;
	/// replay begins once it holds six.
	/// </summary>
	List<GameObject> m_clickButton = new List<GameObject>();

	int m_maxTest =7;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Per test, six direction codes: 1 up, 2 left, 3 right, 4 down, matching the cell-name offsets
	/// +1, -10, +10 and -1.
	/// </summary>
	int[][] m_Num;
	/// <summary>
	/// Per test, the name of the route's start cell.
	/// </summary>
	int[]m_Num1;
	float m_rectSize = 0;
	/// <summary>
	/// Index into m_path of the cell the next move starts from; during level 2 replay it also
	/// indexes m_clickButton.
	/// </summary>
	int m_clickNum;

	// ----------------------------------------------------------------
	// Unity's interface functions
	// ----------------------------------------------------------------
	
	void Start()
	{
		BuildCommonUI();   //在基础场景管理脚本上使用
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		
		// Needs the routes and m_rectSize from InitGameVariables and m_currentTest set, so it must
		// run last.
		BuildSectionUI();
	}
	
	void Update()
	{}
	
	
	// ----------------------------------------------------------------
	// Initiation
	// ----------------------------------------------------------------
	
	protected override void LoadAssetBundle()
	{
		m_BK = p_assetBundle.LoadAsset<GameObject>("SC_BK");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("SC_rect");
		m_BKLPrefab = p_assetBundle.LoadAsset<GameObject>("SC_BKL");
		m_WenHaoPrefab = p_assetBundle.LoadAsset<GameObject>("SC_W");
		m_playPrefab = p_assetBundle.LoadAsset<GameObject>("SC_play");
		m_LuPrefab = p_assetBundle.LoadAsset<GameObject>("SC_Lu");
		m_HongQiPrefab = p_assetBundle.LoadAsset<GameObject>("SC_HQ");
		m_directionPrefab = p_assetBundle.LoadAsset<GameObject>("SC_1234");
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest];

		for ( int i = 0; i < m_maxTest; i++)
		{
			m_Num[i] = new int[6];
			// Levels 0 and 2 choose route kind 0 or 1, other levels kind 1 or 2; integer
			// Random.Range excludes its maximum.
			int shuzu = UnityEngine.Random.Range(1, 3);
			if(m_currentLevel==0||m_currentLevel==2)
			{
				shuzu = UnityEngine.Random.Range(0, 2);
			}
			switch(shuzu)
			{
				case 0:
					// Kind 0 repeats one direction six times from a start that leaves room, e.g.
					// up from 42 (column 4, row 1) ends at 48.
					int p = UnityEngine.Random.Range(1,5);
					if (p==1)
					{
						m_Num1[i] = 42;
					}
					else if (p==2)
					{
						m_Num1[i] = 75;
					}
					else if (p==3)
					{
						m_Num1[i] = 15;
					}
					else
					{
						m_Num1[i] = 48;
					}
					for(int j=0;j<6;j++)
					{
						m_Num[i][j] = p; 
					}
					break;
				case 1:
					// Kind 1 alternates two directions, with rand's parity picking which comes
					// first; three of each always ends at 45, e.g. up/left from 72 gives 72 + 3 -
					// 30 = 45.
					int rand =UnityEngine.Random.Range(0,10); //开头不确定性
					int tt = UnityEngine.Random.Range(1,5);
					switch(tt)
					{
						case 1:
							for(int j=0;j<6;j++)
							{
								if((j+rand)%2==0)
								{
									m_Num[i][j] =1;
								}
								else
								{
									m_Num[i][j] =2;
								}
							}
							m_Num1[i] = 72;
							break;
						case 2:
							for(int j=0;j<6;j++)
							{
								if((j+rand)%2==0)
								{
									m_Num[i][j] =3;
								}
								else
								{
									m_Num[i][j] =4;
								}
							}
							m_Num1[i] = 18;
							break;
						case 3:
							for(int j=0;j<6;j++)
							{
								if((j+rand)%2==0)
								{
									m_Num[i][j] =1;
								}
								else
								{
									m_Num[i][j] =3;
								}
							}
							m_Num1[i] = 12;
							break;
						case 4:
							for(int j=0;j<6;j++)
							{
								if((j+rand)%2==0)
								{
									m_Num[i][j] =2;
								}
								else
								{
									m_Num[i][j] =4;
								}
							}
							m_Num1[i] = 78;
							break;
					}
					break;
				case 2:
					// Kind 2 uses the second-listed direction at steps 2 and 5 and the other at
					// steps 0, 1, 3 and 4, e.g. case 0 from 72: four lefts and two ups give 72 -
					// 40 + 2 = 34.
					int tp = UnityEngine.Random.Range(0,8);
					switch(tp)
					{
						case 0:
							for(int j=0;j<6;j++)
							{
								if(j%3==2)
								{
									m_Num[i][j] = 1;
								}
								else
								{
									m_Num[i][j] = 2;
								}
							}
							m_Num1[i] = 72;
							break;
						case 1:
							for(int j=0;j<6;j++)
							{
								if(j%3==2)
								{
									m_Num[i][j] = 3;
								}
								else
								{
									m_Num[i][j] = 1;
								}
							}
							m_Num1[i] = 12;
							break;
						case 2:
							for(int j=0;j<6;j++)
							{
								if(j%3==2)
								{
									m_Num[i][j] = 2;
								}
								else
								{
									m_Num[i][j] = 1;
								}
							}
							m_Num1[i] = 72;
							break;
						case 3:
							for(int j=0;j<6;j++)
							{
								if(j%3==2)
								{
									m_Num[i][j] = 1;
								}
								else
								{
									m_Num[i][j] = 3;
								}
							}
							m_Num1[i] = 12;
							break;
						case 4:
							for(int j=0;j<6;j++)
							{
								if(j%3==2)
								{
									m_Num[i][j] = 4;
								}
								else
								{
									m_Num[i][j] = 3;
								}
							}
							m_Num1[i] = 18;
							break;
						case 5:
							for(int j=0;j<6;j++)
							{
								if(j%3==2)
								{
									m_Num[i][j] = 3;
								}
								else
								{
									m_Num[i][j] = 4;
								}
							}
							m_Num1[i] = 18;
							break;
						case 6:
							for(int j=0;j<6;j++)
							{
								if(j%3==2)
								{
									m_Num[i][j] = 4;
								}
								else
								{
									m_Num[i][j] = 2;
								}
							}
							m_Num1[i] = 78;
							break;
						case 7:
							for(int j=0;j<6;j++)
							{
								if(j%3==2)
								{
									m_Num[i][j] = 2;
								}
								else
								{
									m_Num[i][j] = 4;
								}
							}
							m_Num1[i] = 78;
							break;
					}
					break;
			}
			
			// When the first four steps repeat the previous test, i-- makes the loop regenerate
			// this slot; start cells are not compared.
			if (i > 0 && (
				(m_Num[i][0] == m_Num[i - 1][0]) &&
				(m_Num[i][1] == m_Num[i - 1][1]) &&
				(m_Num[i][2] == m_Num[i - 1][2]) &&
				(m_Num[i][3] == m_Num[i - 1][3])))
			{
				i--;
			}
		}

		// Cells are spaced 0.02 less than the sprite width, so neighbours overlap slightly.
		m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x-0.02f;
		// The background is not under m_parent, so it survives every NewTest.
		GameObject bottle = Instantiate (m_BK);
		bottle.transform.position = new Vector3(0f, 0.0f, 0.0f);
	}
	
	protected override void BuildSectionUI()
	{
		// Holding the whole test under one parent lets NewTest remove it with one Destroy; a new
		// parent also keeps name lookups off the old one, whose destruction is deferred.
		m_parent = new GameObject("Parent");

		m_BKL = Instantiate(m_BKLPrefab);
		m_BKL.transform.position = new Vector3 (-6.4f, 0f, 0f);
		m_BKL.transform.SetParent (m_parent.transform);

		// i is the column and j the row; the dimmed top row and right column are never reached by
		// any generated route.
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				m_rect.Add(Instantiate(m_rectPrefab));
				m_rect[m_rect.Count - 1].name = (i*10+j + 1).ToString();
				m_rect[m_rect.Count - 1].transform.position = new Vector3(-2.95f + i*m_rectSize, -5.35f + j * m_rectSize);
				m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
				if (i == 9||j==9)
				{
					m_rect[m_rect.Count - 1].GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.25f);
				}
			}
		}

		for (int i = 0; i < 4; i++)
		{
			m_Button.Add(Instantiate(m_directionPrefab));
			// 2×2 layout: i % 2 picks the column and i / 2 the row, 1.41 units apart.
			m_Button[i].transform.position = new Vector3(-7.095f + (i % 2) * 1.41f, 0.41f - (i / 2) *1.41f);
			m_Button[i].transform.SetParent(m_parent.transform);
			m_Button[i].AddComponent<BoxCollider2D>();
			m_Button[i].AddComponent<OnMouseAction>();
		}
			// Each button shows only the arrow child named by its direction code, and its name
			// drives hover tinting and the move in MoveRect1.
			m_Button[0].name = ("L");
			m_Button[0].transform.Find("2").gameObject.SetActive (true);
			m_Button[1].name = ("R");
			m_Button[1].transform.Find("3").gameObject.SetActive(true);
			m_Button[2].name = ("U");
			m_Button[2].transform.Find("1").gameObject.SetActive(true);
			m_Button[3].name = ("D");
			m_Button[3].transform.Find("4").gameObject.SetActive(true);


		m_play = Instantiate (m_playPrefab);
		m_play.transform.SetParent (m_parent.transform);
		m_play.transform.position = m_parent.transform.Find (m_Num1[m_currentTest].ToString()).position;
		m_path.Add( m_parent.transform.Find (m_Num1[m_currentTest].ToString()).gameObject);

		// Each code turns the previous cell's name into the next one, e.g. start 42 with code 1
		// adds cell 43.
		for (int i = 0; i < 6; i++)
		{
			int Num = int.Parse(m_path[i].name);
			if (m_Num[m_currentTest][i] == 1)
			{
				m_path.Add(m_parent.transform.Find((Num + 1).ToString()).gameObject);
			}
			else if (m_Num[m_currentTest][i] == 2)
			{
				m_path.Add(m_parent.transform.Find((Num - 10).ToString()).gameObject);
			}
			else if (m_Num[m_currentTest][i] == 3)
			{
				m_path.Add(m_parent.transform.Find((Num + 10).ToString()).gameObject);
			}
			else
			{
				m_path.Add(m_parent.transform.Find((Num - 1).ToString()).gameObject);
			}
		}
		m_MuBiao = Instantiate (m_HongQiPrefab);
		m_MuBiao.transform.position = m_path[m_path.Count - 1].transform.position;
		m_MuBiao.transform.SetParent (m_path[m_path.Count - 1].transform);


		// Level 2 and up shows the first three steps as a queued column of icons; level 0 marks
		// them on the grid; level 1 asks for every step.
		if(m_currentLevel>1)
		{
			m_clickNum = 3;
			GameObject D = null;
			for(int i=1;i<=3;i++)
			{
				D = Instantiate(m_directionPrefab);
				D.transform.position = new Vector3 (-4.2f, 2.5f-(i-1)*1.0f);
				D.transform.SetParent(m_parent.transform);
				// The icon name is taken from the code so the replay moves the same way the route
				// does.
				D.transform.Find(m_Num[m_currentTest][i-1].ToString()).gameObject.SetActive(true);
				if(m_Num[m_currentTest][i-1]==1)
				{
					D.name = "U";
				}
				else if(m_Num[m_currentTest][i-1]==2)
				{
					D.name = "L";
				}
				else if(m_Num[m_currentTest][i-1]==3)
				{
					D.name = "R";
				}
				else
				{
					D.name = "D";
				}
				m_clickButton.Add(D);
				D.transform.localScale = new Vector3(0.6f,0.6f);
			}
			m_WenHao = Instantiate (m_WenHaoPrefab);
			m_WenHao.transform.SetParent (m_parent.transform);
			// The question mark sits one unit below the third icon, the slot the next pick flies
			// to.
			m_WenHao.transform.position = new Vector3 (D.transform.position.x, D.transform.position.y-1f);
		}
		else if(m_currentLevel ==0)
		{
			m_clickNum = 3;
			m_WenHao = Instantiate(m_WenHaoPrefab);
			m_WenHao.transform.SetParent(m_parent.transform);
			// Steps 0 to 2 are drawn on the cells they reach and the mark goes on path[4];
			// m_clickNum 3 makes the next move start from path[3].
			m_WenHao.transform.position = m_path[4].transform.position;
			GameObject D = null;
			for(int i=1;i<=3;i++)
			{
				D = Instantiate(m_directionPrefab);
				D.transform.position = m_path[i].transform.position;
				D.transform.SetParent(m_parent.transform);
				D.transform.Find(m_Num[m_currentTest][i-1].ToString()).gameObject.SetActive(true);
				D.transform.localScale = new Vector3(0.6f,0.6f);
			}
		}
		else
		{
			// The player supplies all six steps, starting from the start cell with the mark on the
			// first step's cell.
			m_clickNum=0;
			m_WenHao = Instantiate (m_WenHaoPrefab);
			m_WenHao.transform.SetParent (m_parent.transform);
			m_WenHao.transform.position = m_path[1].transform.position;
		}


		SetLine (m_Num[m_currentTest]);
		GameObject Lu = Instantiate (m_LuPrefab);
		Lu.transform.position = new Vector3(0f, -7.55f);
		Lu.transform.SetParent (m_parent.transform);
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f,0.0f);
		p_player.transform.position = new Vector3 (-9f, -4.7f, 0.0f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignores all input while a move animates.
		if (m_duringAnimation) return;

		base.MouseActions(sender, eventString);

		if (p_blocked) return;

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status bar objects are left to the base handler.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// On tablets a press only highlights, leaving the object cancels it, and releasing commits
		// it, so dragging off a button does nothing.
		if (ResourceManager.Instance.isTablet)
		{
			if (sender != p_iOSConfirmButton)
			{
				if(eventString == "down")
				{
					// Clears the earlier highlight so only one button is gray.
					if(m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter(sender);
				}
				if(eventString == "exit")
				{
					if(m_iosClickObj && sender == m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
				if(eventString == "up")
				{
					if(m_iosClickObj)
					{
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}
		}
		else
		{
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			if (eventString == "exit")
			{
				MouseExit(sender);
			}
			if (eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}
	/// <summary>
	/// Grays the arrow of the button whose name matches; other names change nothing.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		if (sender.name == "L")
		{
			m_Button[0].transform.Find("2").GetComponent<SpriteRenderer>().color = Color.gray;
		}
		if (sender.name == "R")
		{
			m_Button[1].transform.Find ("3").GetComponent<SpriteRenderer> ().color = Color.gray;
		}
		if (sender.name == "U")
		{
			m_Button[2].transform.Find ("1").GetComponent<SpriteRenderer> ().color = Color.gray;
		}
		if (sender.name == "D")
		{
			m_Button[3].transform.Find ("4").GetComponent<SpriteRenderer> ().color = Color.gray;
		}
	}
	/// <summary>
	/// Restores the arrow tint that MouseEnter grayed.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		if (sender.name == "L")
		{
			m_Button[0].transform.Find("2").GetComponent<SpriteRenderer>().color = Color.white;
		}
		if (sender.name == "R")
		{
			m_Button[1].transform.Find ("3").GetComponent<SpriteRenderer> ().color = Color.white;
		}
		if (sender.name == "U")
		{
			m_Button[2].transform.Find ("1").GetComponent<SpriteRenderer> ().color = Color.white;
		}
		if (sender.name == "D")
		{
			m_Button[3].transform.Find ("4").GetComponent<SpriteRenderer> ().color = Color.white;
		}
	}

	private void MouseDown(GameObject sender)
	{    /////判断开始/////
		// Stays set until MoveRect or MoveRect1 clears it after the move.
		m_duringAnimation = true;
		for (int i = 0; i < m_Button.Count; i++) {
			m_Button [i].GetComponent<BoxCollider2D> ().enabled = true;
			m_Button [i].transform.Find ("enter").gameObject.SetActive (false);
		} 
		m_Button[0].transform.Find("2").GetComponent<SpriteRenderer>().color = Color.white;
		m_Button[1].transform.Find ("3").GetComponent<SpriteRenderer> ().color = Color.white;
		m_Button[2].transform.Find ("1").GetComponent<SpriteRenderer> ().color = Color.white;
		m_Button[3].transform.Find ("4").GetComponent<SpriteRenderer> ().color = Color.white;

		// The clone keeps the pressed button's look; the name is reset because Instantiate appends
		// "(Clone)" and MoveRect1 selects the move by name.
		m_moveRect = Instantiate (sender);
		m_moveRect.name = sender.name;
		m_moveRect.transform.SetParent (m_parent.transform);

		// The moving copy must not receive clicks itself.
		Destroy(m_moveRect.GetComponent<BoxCollider2D>());
		Destroy(m_moveRect.GetComponent<OnMouseAction>());
		StartCoroutine(MoveRect());
	}
	
	// ----------------------------------------------------------------
	// Next Actions
	// ----------------------------------------------------------------
	
	protected override void NewTest()
	{
		// Removes every object of the test, including the flag and marker under it.
		Destroy(m_parent);
		// The lists still hold the destroyed objects and BuildSectionUI indexes them from 0, so
		// they must be emptied first.
		m_rect.Clear ();
		m_Button.Clear ();
		m_path.Clear ();
		m_clickButton.Clear ();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Rebuilds the same test, since m_currentTest is not changed.
	/// </summary>
	void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	void Finish()
	{
		p_player.SetActive(true);

		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress fraction, e.g. after the third success 3 / 7 ≈ 0.43.
			float percent = m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percent);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Outlines the route: each cell after the start shows three edge lines, all but the side it
	/// was entered from.
	/// </summary>
	void SetLine(int[] num)
	{
		for (int i = 1; i < m_path.Count; i++)
		{
			if (num[i - 1] == 1)
			{
				m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
			}
			else if (num[i - 1] == 2)
			{
				m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
			}
			else if (num[i - 1] == 3)
			{
				m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
			}
			else
			{
				m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
			}
			// Hides the previous cell's edge facing the step so consecutive cells join into one
			// open strip.
			if (i > 1)
			{
				if (num[i - 1] == 1)
				{
					m_path[i - 1].transform.Find("lineU").Find("L").gameObject.SetActive(false);
				}
				else if (num[i - 1] == 2)
				{
					m_path[i - 1].transform.Find("lineL").Find("L").gameObject.SetActive(false);
				}
				else if (num[i - 1] == 3)
				{
					m_path[i - 1].transform.Find("lineR").Find("L").gameObject.SetActive(false);
				}
				else
				{
					m_path[i - 1].transform.Find("lineD").Find("L").gameObject.SetActive(false);
				}
			}
		}
	}
	
	IEnumerator MoveRect()
	{
		// Levels 0 and 1 check the pressed move at once from the current cell.
		if (m_currentLevel < 2)
		{
			StartCoroutine(MoveRect1());
		}
		else
		{
			// Level 2 and up queues the pick, shrinks it and flies it to the question mark.
			m_clickButton.Add(m_moveRect);
			iTween.ScaleTo(m_moveRect, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_moveRect, iTween.Hash("x", m_WenHao.transform.position.x, "y", m_WenHao.transform.position.y, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			// With fewer than six icons queued, input is reopened and the mark steps down one unit
			// to the next slot.
			if (m_clickButton.Count < 6)
			{
				m_duringAnimation = false;
				m_WenHao.transform.position = new Vector3(m_WenHao.transform.position.x, m_WenHao.transform.position.y - 1f);
			}
			else
			{
				m_WenHao.SetActive (false);
				// With six queued, replay restarts from the start cell.
				m_clickNum = 0;
				Loop();
			}
		}
	}
	
	void Loop()
	{
		// Plays the queued icon matching the current step; running past the queue without reaching
		// the flag counts as failure.
		if (m_clickNum < m_clickButton.Count)
		{
			m_moveRect = m_clickButton[m_clickNum];
			StartCoroutine(MoveRect1());
		}
		else
		{
			m_currentTestIsCorrect = false;
			Finish();
		}
	}
	
	IEnumerator MoveRect1()
	{
		// The target name follows the same offsets as the route, e.g. at cell 42 a U move expects
		// 43.
		int num = int.Parse(m_path[m_clickNum].name);
		iTween.ScaleTo(m_moveRect, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 1f));
		if (m_moveRect.name == "U")
		{
			num = num + 1;
			iTween.MoveTo(m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x, "y", m_path[m_clickNum].transform.position.y + (m_rectSize), "easeType", "linear", "time", 1f));
		}
		else if (m_moveRect.name == "D")
		{
			num = num - 1;
			iTween.MoveTo(m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x, "y", m_path[m_clickNum].transform.position.y - (m_rectSize), "easeType", "linear", "time", 1f));
		}
		else if (m_moveRect.name == "L")
		{
			num = num - 10;
			iTween.MoveTo(m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x - (m_rectSize), "y", m_path[m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
		}
		else
		{
			num = num + 10;
			iTween.MoveTo(m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x + (m_rectSize), "y", m_path[m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
		}
		// Waits a little past the one-second tween so the move has landed before checking.
		yield return new WaitForSeconds(1.1f);
		m_clickNum++;
		// Any mismatch with the next route cell fails the test.
		if (m_path[m_clickNum].name != num.ToString())
		{
			m_currentTestIsCorrect = false;
		}
		if (m_currentLevel < 2)
		{
			// After a correct step in levels 0 and 1 the mark moves to the following route cell,
			// unless the next step is the last.
			if (m_clickNum + 1 < m_path.Count )
			{
				if(m_currentTestIsCorrect)
				{
					m_WenHao.transform.position = m_path[m_clickNum + 1].transform.position;
				}
			}
		}
		if (m_currentTestIsCorrect == false)
		{
			// On failure the grid slides up while m_play is detached so it moves on its own, then
			// it is reattached and the beacon placed beside it.
			iTween.MoveTo(m_parent, iTween.Hash("y", 1.75f , "easeType", "linear", "time", 0.5f));
			m_play.transform.parent = null;
			iTween.MoveTo (m_play, iTween.Hash ("y", -5.06f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			m_play.transform.SetParent (m_parent.transform);
			p_beaconMiddle.transform.position = new Vector3 (m_play.transform.position.x-0.1f, 0f);
			Finish();
		}
		else if (m_path[m_clickNum].name == m_MuBiao.transform.parent.name)
		{
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = true;
			for (int i = 1; i < m_path.Count; i++)
			{
				iTween.MoveTo(m_play, iTween.Hash("x", m_path[i].transform.position.x, "y", m_path[i].transform.position.y, "easeType", "linear", "time", 0.25f));
				yield return new WaitForSeconds(0.25f);
			}
			iTween.MoveTo(m_parent, iTween.Hash("y", 1.75f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			Finish();
		}
		else
		{
			// Mid-route and correct: levels 0 and 1 wait for the next press, higher levels replay
			// the next queued icon.
			if (m_currentLevel < 2)
			{
				m_duringAnimation = false;
			}
			else
			{
				Loop();
			}
		}
	}
}
